// Plain stand-in for the Parse server SDK (ParseObject, ParseQuery<T>): objects live in memory in this
// process only; a query finds the saved objects of its class. No server.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		static readonly List<ParseObject> store = new List<ParseObject>();
		readonly Dictionary<string, object> data = new Dictionary<string, object>();
		readonly string className;

		public ParseObject(string className) { this.className = className; }

		public object this[string key] { get { return data[key]; } set { data[key] = value; } }
		public bool ContainsKey(string key) { return data.ContainsKey(key); }
		public T Get<T>(string key) { return (T)data[key]; }
		public void Increment(string key) { data[key] = (data.ContainsKey(key) ? System.Convert.ToInt64(data[key]) : 0L) + 1L; }

		public Task SaveAsync()
		{
			lock (store)
				if (!store.Contains(this))
					store.Add(this);
			return Task.CompletedTask;
		}

		public static ParseQuery<ParseObject> GetQuery(string className) { return new ParseQuery<ParseObject>(className); }

		/// <summary>Host/test only: empties the in-memory store.</summary>
		public static void clearStoreForTest() { lock (store) store.Clear(); }

		internal static List<ParseObject> Saved(string className) { lock (store) return store.FindAll(o => o.className == className); }
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;

		internal ParseQuery(string className) { this.className = className; }

		public Task<IEnumerable<T>> FindAsync() { return Task.FromResult<IEnumerable<T>>(ParseObject.Saved(className).ConvertAll(o => (T)o)); }
	}
}
