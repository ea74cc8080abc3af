// What a level scene (Level1..Level20) holds for GamePlayScript and the vehicles, named, tagged and wired as the
// scripts look them up. Load(n) registers the fill for "LevelN" and loads it by build index 3 + n, so that
// loadedLevel and loadedLevelName are right; a test that needs more objects passes them as `extra`.
// The created objects are kept in the static fields (replaced each time the scene fills, e.g. on a restart).
//
// HUD: hcamera (tag HUDCamera) is orthographic at (0, 100, 0) looking along +z; the pedals, gear, horn, camera
// button and the game-over buttons sit in front of it with box colliders. OnScreen(obj) gives an object's screen
// point for Host.MouseDown/Click. The steering wheel (Rotation) is an IMGUI rect at the bottom left.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	public static class Level
	{
		public static GamePlayScript Game;
		public static GameObject GamePlay, Label, NewTimeText, UnityAds, Loading, CameraMovement, InsideCamera, DummyEx;
		public static GameObject LevelComplete, LevelFail, Stars, DeductionMoney;
		public static GameObject GameOverDialogue, Mainmenu, Next, Restart, Cashshow, Timeshow;
		public static Camera HudCamera, MainCamera;
		public static GameObject Gas, Break, Gearlevel, Horn, CameraButton;
		/// <summary>boat1..boat4 at 0..3 (tag "Boats"), each with Rigidbody, AudioSource, CarController, Rotation;
		/// only boat1's Rotation is enabled.</summary>
		public static GameObject[] Boats;
		/// <summary>Per boat: the four wheel objects with WheelColliders, 0/1 front (steered), 2/3 rear.</summary>
		public static WheelCollider[][] Wheels;

		/// <summary>Registers the level's fill (plus `extra`, run inside the same build) and loads it now.
		/// PackSelected defaults to 1, as the bus pack click sets it before any level.</summary>
		public static void Load(int n, Action extra = null)
		{
			// A new run: the game's statics start from their initial values (a scene reload keeps them).
			GamePlayScript.GamePaused = GamePlayScript.isGamePaused = GamePlayScript.isGameOver = GamePlayScript.isCrashed = false;
			GamePlayScript.life = 5;
			Rotation.stopsteer = true;
			ObjScript.isGameStart = false;
			AlternateAdCall.MainMenu = AlternateAdCall.LevelSelection = AlternateAdCall.Gameplay = AlternateAdCall.Pause = true;
			AlternateAdCall.LevelSuccess = AlternateAdCall.LevelFail = AlternateAdCall.AdFail = true;
			Host.Scene("Level" + n, () => { Fill(); extra?.Invoke(); });
			if (!PlayerPrefs.HasKey("PackSelected"))
				PlayerPrefs.SetInt("PackSelected", 1);
			Host.Load(3 + n);
		}

		public static Vector3 OnScreen(GameObject hud) { return HudCamera.WorldToScreenPoint(hud.transform.position); }

		public static CarController Car(int boat) { return Boats[boat - 1].GetComponent<CarController>(); }

		static GameObject Hud(string name, float x, float y, float z = 10f)
		{
			GameObject g = new GameObject(name, typeof(BoxCollider));
			g.transform.position = new Vector3(x, 100f + y, z);
			return g;
		}

		static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			GameObject g = new GameObject(name, components);
			g.transform.SetParent(parent.transform, false);
			return g;
		}

		public static void Fill()
		{
			HudCamera = new GameObject("hcamera", typeof(Camera)) { tag = "HUDCamera" }.GetComponent<Camera>();
			HudCamera.orthographic = true;
			HudCamera.transform.position = new Vector3(0f, 100f, 0f);
			Gas = Hud("Gas", 7f, -3f);
			Break = Hud("Break", 1f, -3f);
			Gearlevel = Hud("Gearlevel", -3f, 3f);
			Gearlevel.AddComponent<Animation>();
			Horn = Hud("Horn", -5f, -4f);
			CameraButton = Hud("CameraButton", 5f, 4f);

			GameObject main = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener)) { tag = "MainCamera" };
			main.transform.position = new Vector3(0f, 5f, -10f);
			MainCamera = main.GetComponent<Camera>();

			Boats = new GameObject[4];
			Wheels = new WheelCollider[4][];
			for (int b = 0; b < 4; b++)
			{
				GameObject boat = new GameObject("boat" + (b + 1), typeof(Rigidbody), typeof(AudioSource)) { tag = "Boats" };
				boat.transform.position = new Vector3(20f * b, 0f, 0f);
				boat.GetComponent<Rigidbody>().mass = 1000f;
				if (b == 0)
				{
					// PackSelected picks child PackSelected - 1 of boat1; the tyre meshes are found by name.
					for (int p = 1; p <= 3; p++)
						Child(boat, "Pack" + p).SetActive(false);
					GameObject tyres = Child(boat, "tyres");
					Child(tyres, "disk_l");
					Child(tyres, "disk_r");
					for (int t = 1; t <= 4; t++)
						Child(boat, "tyre_" + t + "t");
					InsideCamera = Child(boat, "InsideCamera");
					InsideCamera.transform.localPosition = new Vector3(0f, 1.5f, 0.5f);
					Child(boat, "Base");
				}
				if (b == 3)
					foreach (string copy in new[] { "Boat3_BackLeftCopy", "Boat3_BackRightCopy", "Boat3_BackLeftCopy2", "Boat3_BackRightCopy2" })
						Child(boat, copy);
				Wheels[b] = new WheelCollider[4];
				Transform[] wheels = new Transform[4];
				for (int w = 0; w < 4; w++)
				{
					Wheels[b][w] = Child(boat, "Wheel" + w, typeof(WheelCollider)).GetComponent<WheelCollider>();
					wheels[w] = Wheels[b][w].transform;
				}
				CarController car = boat.AddComponent<CarController>();
				car.wheels = wheels;
				car.frdisks = new Transform[2];
				car.tyre = new Transform[4];
				car.gas = Gas;
				car.breakpad = Break;
				car.gear = Gearlevel;
				car.realgear = Gearlevel;
				car.hornButton = Horn;
				car.hornSound = Resources.Load<AudioClip>("Sounds/horn");
				car.crashsound = Resources.Load<AudioClip>("Sounds/crash");
				Rotation rotation = boat.AddComponent<Rotation>();
				rotation.hcamera = HudCamera;
				// Every vehicle's CarController starts with the level (it idles until GamePlayScript starts it);
				// only boat1 steers from the start, and the scripts hand the wheel to the others.
				rotation.enabled = b == 0;
				Boats[b] = boat;
			}
			main.AddComponent<SmoothFollow>().target = Boats[0].transform;

			Label = new GameObject("Label", typeof(GUITexture));
			Label.transform.position = new Vector3(-1f, 0.8f, 0f);
			NewTimeText = new GameObject("NewTimeText", typeof(Text));
			// Stands in for the kept UnityAds object of the menus, which receives ShowUnityVideo.
			UnityAds = new GameObject("UnityAds");
			UnityAds.AddComponent<UnityAdsSample>();
			Loading = new GameObject("Loading");
			Loading.SetActive(false);
			CameraMovement = new GameObject("CameraMovement");
			CameraMovement.SetActive(false);
			DummyEx = new GameObject("DummyEx");
			DummyEx.SetActive(false);
			LevelComplete = new GameObject("LevelComplete", typeof(AudioSource));
			LevelFail = new GameObject("LevelFail", typeof(AudioSource));
			Stars = new GameObject("Stars");
			for (int s = 0; s < 3; s++)
				Child(Stars, "Star" + s, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
			DeductionMoney = new GameObject("DeductionMoney");
			DeductionMoney.SetActive(false);

			// The game-over panel: child 0 main menu, 1 next, 2 restart, shown by SetGameOverWithCrash.
			GameOverDialogue = new GameObject("GameOverDialogue", typeof(SpriteRenderer));
			GameOverDialogue.transform.position = new Vector3(0f, 100f, 5f);
			Mainmenu = Hud("Mainmenu", -3f, 1f, 5f);
			Next = Hud("Next", 0f, 1f, 5f);
			Restart = Hud("Restart", 3f, 1f, 5f);
			foreach (GameObject button in new[] { Mainmenu, Next, Restart })
			{
				button.transform.SetParent(GameOverDialogue.transform, true);
				button.SetActive(false);
			}
			GameOverDialogue.SetActive(false);
			Cashshow = new GameObject("Cashshow", typeof(TextMesh));
			Cashshow.SetActive(false);
			Timeshow = new GameObject("Timeshow", typeof(TextMesh));
			Timeshow.SetActive(false);

			GamePlay = new GameObject("GamePlay") { tag = "GamePlay" };
			Game = GamePlay.AddComponent<GamePlayScript>();
			Game.hcamera = HudCamera;
			Game.MainCamera = MainCamera;
			Game.Maincam = MainCamera;
			Game.InsideCamera = InsideCamera;
			Game.Car1 = Boats[0];
			Game.Car2 = Boats[1];
			Game.DummyEx = DummyEx;
			Game.Base = Boats[0].transform.Find("Base").gameObject;
			Game.CameraMovement = CameraMovement;
			Game.CameraButton = CameraButton;
			Game.loading = Loading;
			Game.label = Label;
			Game.GameOverDialogue = GameOverDialogue;
			Game.Mainmenu = Mainmenu;
			Game.Next = Next;
			Game.Restart = Restart;
			Game.Cashshow = Cashshow;
			Game.Timeshow = Timeshow;
			Game.deductionMoney = DeductionMoney;
			Texture2D blank = new Texture2D(128, 128);
			Game.timeup = Sprite.Create(blank, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
			Game.crashed = Sprite.Create(blank, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
			Game.Completed = Sprite.Create(blank, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
		}
	}
}
