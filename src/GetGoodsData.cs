/*
 * Counts goods resting in this trigger in the static CheckCount and sets LevelEnabler.inTrainBool
 * on each counted entry and exit. GoodsItem entries and exits also move LevelData's NumberOfGoods
 * and GoodsController's GoodsCount. Start zeroes CheckCount and publishes Instance.
 */
using UnityEngine;

public class GetGoodsData : MonoBehaviour {


	// Use this for initialization
	public static int CheckCount;
    public static GetGoodsData Instance = null;
	void Start () {
		CheckCount = 0;
        Instance = this;
	}
	
	void OnTriggerEnter(Collider Col)
	{
		if(Col.gameObject.tag == "BG")
		{
			CheckCount++;
            // Clamped to 1..4, so a first entry from 0 gives 1 and a fifth object still reads 4;
            // exits clamp to 0..4 instead.
            CheckCount = Mathf.Clamp(CheckCount, 1, 4);
            LevelEnabler.inTrainBool = true;
			Debug.Log(" -- na count entha ?::"+CheckCount);
		}
		if(Col.gameObject.tag == "GoodsItem")
		{
			LevelData.Instance.NumberOfGoods ++;
			GoodsController.Instance.GoodsCount ++;
			CheckCount++;
            LevelEnabler.inTrainBool = true; 
            CheckCount = Mathf.Clamp(CheckCount, 1, 4);
			// After this retag, the item's later exits and entries take the BG branches and leave
			// the level totals alone.
			Col.gameObject.tag = "BG";
			Debug.Log(LevelData.Instance.TotalTarget+" : "+CheckCount+" On triger "+LevelData.Instance.NumberOfGoods);
		}
		if(Col.gameObject.tag == "BG_c")
		{
			LevelEnabler.inTrainBool = true;
			Debug.Log("after drop all "+CheckCount);
		}
	}
	
	void OnTriggerExit(Collider Col)
	{
		if(Col.gameObject.tag == "GoodsItem")
		{
			LevelData.Instance.NumberOfGoods --;
			GoodsController.Instance.GoodsCount --;
			LevelEnabler.inTrainBool = false;
			CheckCount--;
            CheckCount = Mathf.Clamp(CheckCount, 0, 4);
			Debug.Log("GoodsCount:::::"+GoodsController.Instance.GoodsCount);		
		}
		if(Col.gameObject.tag == "BG")
		{			
			CheckCount--;
			LevelEnabler.inTrainBool = false;
			CheckCount = Mathf.Clamp(CheckCount, 0, 4);
			Debug.LogError(" na count entha ?::"+CheckCount);
		}
	}
}
