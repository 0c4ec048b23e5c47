using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class CraneScratch
{
	readonly ITestOutputHelper o;
	public CraneScratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Explore()
	{
		LevelPlay.Start(2);
		o.WriteLine(Application.loadedLevelName + " t=" + Time.time + " state=" + GlobalVariables.mGameState);
		Host.Run(1f);
		o.WriteLine("ins " + GlobalVariables.mInsState + " cam " + Camera.main.transform.position);
		Host.Run(6f);
		o.WriteLine("canvas " + GameObject.Find("CraneControls").GetComponent<Canvas>().enabled + " ccc " + Camera.main.GetComponent<CraneCameraControl>().enabled + " cam " + Camera.main.transform.position);
		var m = GameObject.Find("Machine").transform;
		Host.Keys.Add(KeyCode.LeftArrow);
		for (int i = 0; i < 80; i++) { Host.Step(); if (i % 10 == 0) o.WriteLine(m.eulerAngles + " goods " + GameObject.Find("Goods_Item1").transform.position + " count " + GoodsController.Instance.GoodsCount + " state " + GlobalVariables.mGameState); }
		Host.Keys.Clear();
		Host.Run(3f);
		o.WriteLine("cam " + Camera.main.transform.position + " train " + GamePlayManager.Instance._CurrentTrainObject.transform.position);
		o.WriteLine(Host.Screen());
		o.WriteLine(string.Join("\n", Host.Log.ToArray()));
	}
}
