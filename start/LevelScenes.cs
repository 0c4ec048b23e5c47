// The level scenes "Game_Level1".."Game_Level15": the level's values, the crane phase (crane, goods, the wagon's
// goods trigger, intro camera, on-screen crane controls, level 1's crane tutorial), then the driving phase.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class LevelScenes
{
	public static void Register()
	{
		for (int i = 1; i <= GlobalVariables.iTotalLevels; i++)
		{
			int n = i;
			Host.RegisterScene("Game_Level" + n, () => Build(n));
		}
	}

	// The crane stands beside the track at x -10 and runs along z between its blockers; its arm (10 long, pointing
	// along the crane's -z) reaches the wagon at x 0 when turned left by 56..124 degrees. Lowered (2.5 degrees) the
	// goods on it are inside the wagon's trigger, lifted (9 degrees) above it.
	static void Build(int n)
	{
		LevelData data = Add<LevelData>("LevelData");
		data.mi_Level = n;
		data.mi_NoOfStops = 1 + (n - 1) / 5;
		data.mf_TimeInSec = new float[data.mi_NoOfStops];
		for (int i = 0; i < data.mi_NoOfStops; i++)
			data.mf_TimeInSec[i] = 80f + 5f * n;
		data.mi_XPRequired1 = 100 + 20 * n;
		data.mi_XPRequired2 = 300 + 40 * n;
		data.mi_XPRequired3 = 500 + 60 * n;
		data.mi_CoinReward1 = 100 * n;
		data.mi_CoinReward2 = 250 * n;
		data.mi_CoinReward3 = 500 * n;
		data.TotalTarget = 1 + (n - 1) / 4;

		// the crane
		GameObject crane = Go("Crane");
		crane.transform.position = new Vector3(-10f, 0f, 860f);
		GameObject machine = Go("Machine", crane);
		GameObject arm = Go("Hydrolics", machine);
		arm.transform.localPosition = new Vector3(0f, 3f, 0f);
		Go("CraneView", crane).transform.localPosition = new Vector3(5f, 2f, 0f);
		CranePhysics physics = crane.AddComponent<CranePhysics>();
		physics.MachineBase = machine;
		physics.Hydrolics = arm;
		physics.Colliders = new GameObject[0];
		physics.CamPoints = new Transform[4];
		Vector3[] path = { new Vector3(20f, 25f, 800f), new Vector3(-20f, 20f, 800f), new Vector3(-35f, 15f, 840f), new Vector3(-17f, 11f, 870f) };
		for (int i = 0; i < path.Length; i++)
		{
			physics.CamPoints[i] = Go("CamPoint" + (i + 1)).transform;
			physics.CamPoints[i].position = path[i];
		}
		Go("FrontBlocker").transform.position = new Vector3(-10f, 0f, 840f);
		Go("BackBlocker").transform.position = new Vector3(-10f, 0f, 870f);

		// the goods on the crane's arm, the wagon's goods trigger, the ground they may fall on
		Goods goods = null;
		for (int i = 0; i < data.TotalTarget; i++)
		{
			GameObject g = Go("Goods_Item" + (i + 1), arm, typeof(BoxCollider), typeof(MeshRenderer));
			g.tag = "GoodsItem";
			g.transform.localPosition = new Vector3(0.6f * i - 0.3f * (data.TotalTarget - 1), 0f, -10f);
			g.transform.localScale = Vector3.one * 0.5f;
			goods = g.AddComponent<Goods>();
		}
		BoxCollider wagon = Add<BoxCollider>("GoodsTrigger");
		wagon.transform.position = new Vector3(0f, 2.95f, 855f);
		wagon.size = new Vector3(3f, 1.9f, 40f);
		wagon.isTrigger = true;
		wagon.gameObject.AddComponent<GetGoodsData>();
		BoxCollider ground = Add<BoxCollider>("Ground");
		ground.transform.position = new Vector3(0f, -1f, 850f);
		ground.size = new Vector3(60f, 2f, 100f);
		ground.gameObject.AddComponent<CheckGoodsFall>();
		Add<GoodsController>("GoodsController");

		// the on-screen crane controls: colliders in front of their own camera, which the touches' rays hit
		Camera uiCam = Add<Camera>("CraneControlsCam");
		uiCam.transform.position = new Vector3(1000f, 0f, 0f);
		uiCam.enabled = false;
		GameObject controls = Panel("CraneControls");
		controls.transform.position = new Vector3(1000f, 0f, 10f);
		GameObject[] pads = new GameObject[4];
		string[] names = { "Up", "Down", "Left", "Right" };
		Vector3[] at = { new Vector3(3.5f, -1.5f, 0f), new Vector3(3.5f, -3.5f, 0f), new Vector3(-4.5f, -3f, 0f), new Vector3(-2.5f, -3f, 0f) };
		for (int i = 0; i < 4; i++)
		{
			pads[i] = Picture(names[i], controls).gameObject;
			pads[i].transform.localPosition = at[i];
			pads[i].AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1f);
		}
		Button lift = Press("Lift", controls);
		lift.transform.localPosition = new Vector3(5.5f, -1.5f, 0f);
		lift.onClick.AddListener(physics.JointPosUp);
		Button drop = Press("Drop", controls);
		drop.transform.localPosition = new Vector3(5.5f, -3.5f, 0f);
		drop.onClick.AddListener(physics.JointPosDown);
		Button reset = Press("Reset", controls);
		reset.transform.localPosition = new Vector3(5.5f, 3.5f, 0f);
		reset.onClick.AddListener(goods.ResetPostion);

		// the main camera: the intro flight, then the crane view, then the train views
		GameObject cam = Go("Main Camera", null, typeof(Camera), typeof(IntroCamera), typeof(CraneCameraControl), typeof(CameraSmoothFollowWithRotation));
		cam.tag = "MainCamera";
		cam.transform.position = path[0];
		cam.GetComponent<CameraSmoothFollowWithRotation>().enabled = false;

		// level 1: the crane tutorial, a hand over each control in turn; it goes with the crane controls
		if (n == 1)
		{
			GameObject help = Panel("CraneInstruction", controls);
			CraneInstruction ins = help.AddComponent<CraneInstruction>();
			ins.Instructions = help.GetComponent<Canvas>();
			ins.Cranins = Go("Cranins", help);
			ins.BG = Picture("BG", ins.Cranins).gameObject;
			ins.text = Label("InstructionText", ins.Cranins, "Load the goods onto the train with the crane.");
			ins.OKbtn = Press("OK", ins.Cranins).gameObject;
			ins.OKbtn.GetComponent<Button>().onClick.AddListener(ins.ExitPopup);
			ins.HandImg = Picture("Hand", ins.Cranins).gameObject;
			ins.Cranins.SetActive(false);
			ins.Controls = pads;
			ins.CraneObject = machine;
			ins.CraneObjectParent = crane;
			ins.DropBtn = drop;
			ins.reset = reset;
			ins.Pos1 = at[3];
			ins.Pos2 = lift.transform.localPosition;
			ins.Pos3 = at[0];
			ins.Pos4 = at[2];
			ins.Pos5 = drop.transform.localPosition;
		}

		BuildDriving(data);

		// the level's own texts and camera slider, on the driving HUD and the fail pop-up
		LevelEnabler level = Add<LevelEnabler>("LevelEnabler");
		GameObject hud = GameObject.Find("GamePlayUICanvas");
		level.Camslider = Add<Slider>("CameraSlider", hud).gameObject;
		level._SpeedLimitText = Label("SpeedLimit", hud, "60");
		level.LevelFailText = Label("LevelFailText", GameObject.Find("LevelFailed"));
	}
}
