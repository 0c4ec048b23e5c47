// A level scene's driving phase: GamePlayManager with its HUD, pop-ups, timers and tutorial panels, the ten
// train prefabs, and the track along +z: speed limits, horn zone, signal, track switch, static camera, stations.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class LevelScenes
{
	static void BuildDriving(LevelData data)
	{
		int n = data.mi_Level;
		GamePlayManager gm = Add<GamePlayManager>("GamePlayManager");
		// the train starts with its wagon at the crane's goods trigger; the track runs on from there along +z
		GameObject root = Go("Track");
		root.transform.position = new Vector3(0f, 0f, GameObject.Find("GoodsTrigger").transform.position.z);
		Go("TrainPos", root);

		// the HUD
		GameObject hud = Panel("GamePlayUICanvas");
		Add<Slider>("Accelerometer", hud);
		Add<Slider>("DirectionChangeSlider", hud).minValue = -1f;
		Label("WarningText", hud);
		Label("SpeedText", hud, "0");
		Label("XPGained", hud, "0");
		for (int i = 1; i <= 3; i++)
			Picture("Star" + i, hud).enabled = false;
		Buttons(hud, "CameraButton", "Horn", "Light", "PauseButton");
		GameTimerHandler timer = Add<GameTimerHandler>("GameTimer", hud);
		timer._TimerText = timer.gameObject.AddComponent<Text>();
		TimerForLevels clock = Add<TimerForLevels>("TimerForLevels", hud);
		clock._text = clock.gameObject.AddComponent<GUIText>();

		// the pop-ups
		GameObject done = Popup("LevelComplete", null, "NextLevel", "Retry", "Home", "MoreGames", "Share");
		for (int i = 1; i <= 3; i++)
		{
			Picture("LC_Star" + i, done);
			Label("LC_XP" + i, done);
		}
		Label("LC_XPEarned", done);
		Label("LC_RewardEarned", done);
		Label("LF_Title", Popup("LevelFailed", null, "Retry", "Home"), "Level Failed");
		Label("CurrentLevel", Popup("PausePopUp", null, "Resume", "Retry", "Sound", "Home", "MoreGames"), "Level " + n);
		gm._SoundImgs = Blanks("Sound_On", "Sound_Off");
		Popup("ExitCanvas", null, "PlayOn", "Exit");
		Label("Ratetext", Popup("RateCanvas", null, "Rate", "Cancel", "Later"));
		Popup("ShareCanvas", null, "Share", "Cancel");
		Set(gm, "_cColorForNormalText", Color.white);
		Set(gm, "_cColorForWaringText", Color.red);

		// the tutorial panels, named after the instruction each explains
		GameObject ins = Panel("Instructions");
		ins.AddComponent<InstructionHandler>();
		Picture("CameraButton", ins);
		Picture("Accelration", ins);
		foreach (string s in new[] { "TimeForLevels", "Speed", "XpPoints" })
			Press("InsOkButton", Picture(s, ins).gameObject);
		// also shown by the triggers, which pause the game until InsOkButton or Halt
		foreach (string s in new[] { "SpeedLimit", "Break", "Horn", "ChangeDirection", "Signals" })
			Buttons(Picture(s, ins).gameObject, "InsOkButton", "Halt");

		// the trains the player may have picked, on rails
		GameObject[] trains = new GameObject[GlobalVariables.iTotalTrainsAvalaiable];
		for (int i = 0; i < trains.Length; i++)
		{
			GameObject t = Go("Train" + (i + 1), null, typeof(Rigidbody), typeof(BoxCollider), typeof(TrainMovementScript));
			t.GetComponent<BoxCollider>().center = new Vector3(0f, 2f, 0f);
			t.GetComponent<BoxCollider>().size = new Vector3(3f, 4f, 20f);
			t.GetComponent<TrainMovementScript>()._Lights = Go("Lights", t, typeof(Light));
			t.GetComponent<TrainMovementScript>()._Lights.SetActive(false);
			trains[i] = Host.Prefab(t);
		}
		Set(gm, "_DiffTrains", trains);

		// a box across the track at z (the train's front starts at 10): a trigger or an obstacle; it spans both
		// lines of the switch (x 0 and 4)
		GameObject Box(string name, float z, float length, bool trigger)
		{
			BoxCollider box = Add<BoxCollider>(name, root);
			box.transform.localPosition = new Vector3(2f, 2f, z);
			box.size = new Vector3(12f, 6f, length);
			box.isTrigger = trigger;
			return box.gameObject;
		}
		TriggerScript Trigger(eTRIGGER_STATE state, float z, float length = 2f)
		{
			TriggerScript t = Box(state.ToString(), z, length, true).AddComponent<TriggerScript>();
			t.mTriggerState = state;
			return t;
		}

		Trigger(eTRIGGER_STATE.SpeedLimiter, 0f).mi_SpeedLimit = 60;
		Trigger(eTRIGGER_STATE.Horn, 100f);
		Trigger(eTRIGGER_STATE.HornGateClose, 200f);
		Trigger(eTRIGGER_STATE.TrainSignalAlert, 250f).mSignal = n % 2 == 0 ? e_TRAIN_SIGNAL.Red : e_TRAIN_SIGNAL.Green;
		Trigger(eTRIGGER_STATE.DirectionChangeEnable, 280f).mDirection = eDIRECTION_TO_CHANGE.Right;
		TrackChangeHandler track = Box("TrackSwitch", 320f, 2f, true).AddComponent<TrackChangeHandler>();
		track._StraightTrack = Go("StraightTrack", root);
		track._StraightTrack.transform.localPosition = new Vector3(0f, 0f, 320f);
		track._ChangedTrack = Go("ChangedTrack", root);
		track._ChangedTrack.transform.localPosition = new Vector3(4f, 0f, 320f);
		track._ChangedTrack.SetActive(false);
		Set(gm, "_scrTrackChangeHandlerInOrder", new[] { track });
		Trigger(eTRIGGER_STATE.DirectionChangeDisable, 330f);
		Transform bridge = Go("BridgeView", root).transform;
		bridge.localPosition = new Vector3(20f, 10f, 390f);
		Trigger(eTRIGGER_STATE.StaticCameraEntry, 350f)._CameraPoint = bridge;
		Trigger(eTRIGGER_STATE.StaticCameraExit, 420f);
		Trigger(eTRIGGER_STATE.SpeedLimiter, 450f).mi_SpeedLimit = 40;

		// the stations, 400 apart: a stop trigger 60 long, then the road blocker that opens after the stop
		int stops = data.mi_NoOfStops;
		Collider[] stopTriggers = new Collider[stops];
		GameObject[] blockers = new GameObject[stops];
		for (int k = 0; k < stops; k++)
		{
			float z = 500f + 400f * k;
			Trigger(k % 2 == 0 ? eTRIGGER_STATE.LeftTrainStationTrigger : eTRIGGER_STATE.RightTrainStationTrigger, z - 20f);
			stopTriggers[k] = Trigger(eTRIGGER_STATE.StationStop, z + 30f, 60f).GetComponent<Collider>();
			blockers[k] = Box("RoadBlocker" + (k + 1), z + 62f, 2f, false);
			blockers[k].tag = "Obstacle";
			if (k < stops - 1)
			{
				Trigger(eTRIGGER_STATE.SpeedLimiter, z + 80f).mi_SpeedLimit = 60;
				Trigger(eTRIGGER_STATE.SpeedLimiter, z + 350f).mi_SpeedLimit = 40;
			}
		}
		Set(gm, "_StationTrigger", stopTriggers);
		Set(gm, "_StationRoadBlocker", blockers);

		// level 1: the triggers of the driving tutorial's hints
		if (n == 1)
		{
			e_INSTRUCTION_TRIGGER[] hints = { e_INSTRUCTION_TRIGGER.SpeedTrigger, e_INSTRUCTION_TRIGGER.HornTrigger,
				e_INSTRUCTION_TRIGGER.AITrainSignalTrigger, e_INSTRUCTION_TRIGGER.ChangeDirectionRight_Trigger, e_INSTRUCTION_TRIGGER.StationStopTrigger };
			float[] at = { 60f, 100f, 240f, 280f, 440f };
			for (int i = 0; i < hints.Length; i++)
				Box(hints[i].ToString(), at[i], 2f, true).AddComponent<InstructionTriggerScript>().mTriggerState = hints[i];
		}
	}
}
