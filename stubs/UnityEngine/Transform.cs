// Plain stand-in of the Unity engine for running the game's scripts on .NET: the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Transform parent { get => p; set => SetParent(value); }
		public Transform root => p == null ? this : p.root;
		public int childCount => kids.Count;
		/// <summary>
		/// An index out of range here throws the List's ArgumentOutOfRangeException, whereas Unity
		/// throws a UnityException about the child being out of bounds.
		/// </summary>
		public Transform GetChild(int index) => kids[index];
		public Vector3 position { get => p == null ? localPosition : p.TransformPoint(localPosition); set => localPosition = p == null ? value : p.InverseTransformPoint(value); }
		public Quaternion rotation { get => p == null ? localRotation : p.rotation * localRotation; set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(Vector3 v) { v = localRotation * Vector3.Scale(localScale, v) + localPosition; return p == null ? v : p.TransformPoint(v); }
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			if (p != null) v = p.InverseTransformPoint(v);
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return Div(v, localScale);
		}
		static float D(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform np, bool worldPositionStays)
		{
			if (np == p) return;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			p?.kids.Remove(this);
			p = np;
			np?.kids.Add(this);
			if (worldPositionStays) { position = wp; rotation = wr; localScale = np == null ? ws : Div(ws, np.lossyScale); }
			if (was != go.activeInHierarchy) Engine.Activation(go, !was);
		}
		public Transform Find(string name)
		{
			var t = this;
			foreach (var n in name.Split('/')) { t = t.kids.Find(k => k.go.name == n); if (t == null) return null; }
			return t;
		}
		public Transform FindChild(string name) => Find(name);
		// In the object's own axes, as Unity's default.
		public void Translate(Vector3 t) => position += rotation * t;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }
		internal void CopyFrom(Transform s) { localPosition = s.localPosition; localRotation = s.localRotation; localScale = s.localScale; }
		// Adding a UI component makes the object's transform a RectTransform, as in Unity.
		internal void Upgrade()
		{
			var r = new RectTransform { go = go, p = p, kids = kids };
			r.CopyFrom(this);
			if (p != null) p.kids[p.kids.IndexOf(this)] = r;
			foreach (var k in kids) k.p = r;
			go.comps[go.comps.IndexOf(this)] = r;
			go.transform = r;
			dead = true;
		}
	}

	public class RectTransform : Transform
	{
		// The anchored position is the local position (anchors are not laid out here).
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
	}
}
