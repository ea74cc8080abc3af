/*
 * Plays levels and single scripts in the test host and checks driving controls, countdowns, pause
 * and confirmation dialogs, and camera views. Most tests save PlayerPrefs options first, load a
 * level and run simulated time through Host. They feed mouse, touch, axis and key input, then read
 * the first car's wheel colliders, the HUD time text, the textures drawn in the latest step,
 * Time.timeScale and saved prefs. Dialog buttons are hit by GUI-space points, HUD pedals by their
 * screen position. Other tests build a small scene with Host.Build to exercise one script alone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class DrivingTests : Play
	{
		/// <summary>
		/// Wheels 0 and 1 are the steered front pair, 2 and 3 the driven rear pair, as the asserts
		/// below rely on.
		/// </summary>
		static WheelCollider[] Wheels { get { return Level.Wheels[0]; } }
		static string HudTime { get { return Level.NewTimeText.GetComponent<Text>().text; } }

		// Loads the level and runs past the label slide (f1 at 1 s, f2 at 4 s), when the car takes the pedals.
		static void Drive(int level = 2)
		{
			Level.Load(level);
			Host.Run(4.5f);
		}

		/// <summary>
		/// Each press or release is followed by a step, so the frame that handles it has run before
		/// the caller asserts.
		/// </summary>
		static void Press(GameObject hud) { Vector3 p = Level.OnScreen(hud); Host.MouseDown(p.x, p.y); Host.Step(); }
		static void Release(GameObject hud) { Vector3 p = Level.OnScreen(hud); Host.MouseUp(p.x, p.y); Host.Step(); }
		// Clicks a point in GUI space (y down from the top).
		static void ClickGui(float x, float y) { Host.Click(x, Screen.height - y); Host.Step(); }
		/// <summary>
		/// Sees only what the latest step drew.
		/// </summary>
		static bool Shown(string texture) { return Host.Drawn.Any(d => d.texture != null && d.texture.name == texture); }

		static void PauseButton()
		{
			// The pause button is 115.2 by 115.2 (128 * 0.9) at (870, 90), with both size and
			// corner passed through Utils.getX and getY.
			float w = Utils.getX(128 * 0.9f), h = Utils.getY(128 * 0.9f);
			Host.ClickGUI(new Rect(Utils.getX(870), Utils.getY(90), w, h));
		}

		[Fact]
		public void LevelStartMakesTheTimerSlidesTheLabelPlaysTheIgnitionAndOnlyThenTakesThePedals()
		{
			Level.Load(2);
			Host.Step();
			// Loading saves a 100-second limit before any time has run.
			Assert.Equal(100f, PlayerPrefs.GetFloat("gametime"));
			Assert.True(GameObject.Find("GameTimer(Clone)"));
			AudioSource sound = Level.GamePlay.GetComponent<AudioSource>();
			Assert.Empty(sound.played);

			// At 1.1 s the ignition clip has played, but the pedals still give no torque.
			Host.Run(1.1f);
			Assert.Equal(Utils.getX(.2f), Level.Label.transform.position.x, 3);
			Assert.Equal("car1", sound.played.Single().name);
			Press(Level.Gas);
			Release(Level.Gas);
			Assert.Equal(0f, Wheels[2].motorTorque);

			// By about 4.1 s the label has reached getX(2) and gas drives the rear wheels; the
			// saved 100 s less about 4.1 reads 01 : 35, the fraction dropped.
			Host.Run(3f);
			Assert.Equal(Utils.getX(2), Level.Label.transform.position.x, 3);
			Press(Level.Gas);
			Assert.Equal(7.8f, Wheels[2].motorTorque, 3);
			Assert.Equal("01 : 35", HudTime);
		}

		[Fact]
		public void PedalsGearAndHornWorkThroughTheHudCamera()
		{
			Drive();
			// Made kinematic so the next assert shows that gas frees the body.
			Level.Boats[0].GetComponent<Rigidbody>().isKinematic = true;
			Press(Level.Gas);
			Assert.Equal(new[] { 0f, 0f, 7.8f, 7.8f }, Wheels.Select(w => (float)System.Math.Round(w.motorTorque, 3)));
			Assert.False(Level.Boats[0].GetComponent<Rigidbody>().isKinematic);
			// A mouse-up away from the pedal leaves the gas held; only a release on the pedal
			// clears it.
			Host.MouseUp(400, 400);
			Host.Step();
			Assert.Equal(7.8f, Wheels[3].motorTorque, 3);
			Press(Level.Gas);
			Release(Level.Gas);
			Assert.Equal(0f, Wheels[3].motorTorque);

			// After the lever, the same gas press gives reverse torque.
			Press(Level.Gearlevel);
			Release(Level.Gearlevel);
			Assert.Equal(new[] { "GearDownAnimation" }, Level.Gearlevel.GetComponent<Animation>().played);
			Press(Level.Gas);
			Assert.Equal(-7.8f, Wheels[2].motorTorque, 3);
			Release(Level.Gas);

			Press(Level.Break);
			Assert.All(Wheels, w => Assert.Equal(100f, w.brakeTorque, 3));
			Assert.Equal(0f, Wheels[2].motorTorque);
			Release(Level.Break);
			Assert.All(Wheels, w => Assert.Equal(0f, w.brakeTorque));

			// The horn clip plays on Boats[0]'s AudioSource.
			Press(Level.Horn);
			Assert.Contains(Level.Car(1).hornSound, Level.Boats[0].GetComponent<AudioSource>().played);
		}

		[Fact]
		public void SettingTheCarUpAgainSilencesItsOneIdleLoop()
		{
			Drive();
			CarController car = Level.Car(1);
			int sources = Level.Boats[0].GetComponents<AudioSource>().Length;
			// A second setup must reuse the existing sources instead of adding another idle loop,
			// and every source with the idle clip ends silent.
			car.changeCarValues();
			Assert.Equal(sources, Level.Boats[0].GetComponents<AudioSource>().Length);
			Assert.All(Level.Boats[0].GetComponents<AudioSource>().Where(a => a.clip == car.carIdle_audio.clip), a => Assert.Equal(0f, a.volume));
		}

		[Fact]
		public void OnAndroidTouchesWorkThePedalsAndLiftingEveryFingerClearsThem()
		{
			Host.Platform = RuntimePlatform.Android;
			Drive();
			Vector2 gas = Level.OnScreen(Level.Gas);
			Host.SetTouches(new Touch { position = gas, phase = TouchPhase.Began });
			Host.Step();
			Assert.Equal(7.8f, Wheels[3].motorTorque, 3);
			Host.SetTouches(new Touch { position = gas, phase = TouchPhase.Stationary });
			Host.Step(50);
			Assert.Equal(7.8f, Wheels[3].motorTorque, 3);
			// An empty touch list, every finger lifted, releases the pedal without any Ended phase
			// being sent.
			Host.SetTouches();
			Host.Step();
			Assert.Equal(0f, Wheels[3].motorTorque);
		}

		[Fact]
		public void FourWheelDriveAlsoDrivesTheFrontWheels()
		{
			PlayerPrefs.SetInt("fourwheeldrive", 1);
			Drive();
			Press(Level.Gas);
			Assert.All(Wheels, w => Assert.Equal(7.8f, w.motorTorque, 3));
		}

		// Drags the steering wheel (an IMGUI rect at the bottom left, centre (70, 156.67) on screen) clockwise over
		// its top, through 143, 78 and 36 degrees (whole degrees count): 107 degrees of wheel, 107 / (270 / 15) of steer.
		const float Steer = 107f / 18f;
		/// <summary>
		/// Offsets from the centre (70, 156.67) are (-40, 30), (10, 50) and (40, 30), at 143.13,
		/// 78.69 and 36.87 degrees; 143 - 36 gives the 107.
		/// </summary>
		static void DragWheel()
		{
			Host.MouseDown(30, 186.67f);
			Host.Step(2);
			Host.MousePosition(80, 206.67f);
			Host.Step(2);
			Host.MousePosition(110, 186.67f);
			Host.Step(3);
		}

		[Fact]
		public void SteeringWheelDragTurnsTheFrontWheelsAndSpringsBack()
		{
			Drive();
			DragWheel();
			Assert.Equal(Steer, Wheels[0].steerAngle, 3);
			Assert.Equal(Steer, Wheels[1].steerAngle, 3);
			Assert.Equal(0f, Wheels[2].steerAngle);
			Assert.Equal(Steer, Level.Car(1).frdisks[0].localEulerAngles.y, 2);

			// After release the wheel returns gradually: part way after 4 steps, centred after 12.
			Host.MouseUp(110, 186.67f);
			Host.Step(4);
			Assert.InRange(Wheels[0].steerAngle, 0.1f, Steer - 1f);
			Host.Step(8);
			Assert.Equal(0f, Wheels[0].steerAngle);
		}

		[Fact]
		public void OnAndroidTheWheelSpringsBackWhenItsOwnFingerLiftsWhileAnotherHoldsTheGas()
		{
			Host.Platform = RuntimePlatform.Android;
			Drive();
			Vector2 gas = Level.OnScreen(Level.Gas), wheel = new Vector2(80, 206.67f);
			Touch Finger(int id, Vector2 p, TouchPhase phase) { return new Touch { fingerId = id, position = p, phase = phase }; }
			Host.SetTouches(Finger(1, gas, TouchPhase.Began));
			Host.Step();
			// Finger 2 starts at DragWheel's first point and moves to its second, 143 to 78
			// degrees, so 65 degrees of wheel give 65 / 18 of steer.
			Host.SetTouches(Finger(1, gas, TouchPhase.Stationary), Finger(2, new Vector2(30, 186.67f), TouchPhase.Began));
			Host.Step();
			Host.SetTouches(Finger(1, gas, TouchPhase.Stationary), Finger(2, wheel, TouchPhase.Moved));
			Host.Step(3);
			Assert.Equal(65f / 18f, Wheels[0].steerAngle, 3);
			// The gas finger lifts and comes back, so the wheel's finger is now the first touch.
			Host.SetTouches(Finger(1, gas, TouchPhase.Ended), Finger(2, wheel, TouchPhase.Stationary));
			Host.Step();
			Host.SetTouches(Finger(2, wheel, TouchPhase.Stationary), Finger(3, gas, TouchPhase.Began));
			Host.Step();
			// The wheel's finger ends while finger 3 holds the gas; the following steps must
			// centre the wheel and keep the gas torque.
			Host.SetTouches(Finger(2, wheel, TouchPhase.Ended), Finger(3, gas, TouchPhase.Stationary));
			Host.Step();
			Host.SetTouches(Finger(3, gas, TouchPhase.Stationary));
			Host.Step(12);
			Assert.Equal(0f, Wheels[0].steerAngle);
			Assert.Equal(7.8f, Wheels[3].motorTorque, 3);
		}

		[Fact]
		public void WithTiltSteeringTheAccelerometerSteersInsteadOfTheWheel()
		{
			PlayerPrefs.SetInt("steering", 1);
			Drive();
			// With the steering pref at 1 the same drag leaves the front wheels straight; only the
			// accelerometer's x turns them.
			DragWheel();
			Assert.Equal(0f, Wheels[0].steerAngle);
			Host.SetAcceleration(new Vector3(0.5f, 0f, 0f));
			Host.Step();
			Assert.Equal(10f, Wheels[0].steerAngle, 3);
			Assert.Equal(10f, Wheels[1].steerAngle, 3);
		}

		[Fact]
		public void CarControlDrivesWithTheAxesOnlyWhileThePlayerIsInIt()
		{
			WheelCollider left = null, right = null;
			CarControl car = null;
			CharacterControl player = null;
			ParticleSystem fume = null;
			// A bare car with two front wheels, two gears and one fume emitter, plus a tagged
			// Player that is not yet driving.
			Host.Build(() =>
			{
				GameObject body = Make("Car", typeof(Rigidbody), typeof(AudioSource), typeof(Animator), typeof(ParticleSystem));
				fume = body.GetComponent<ParticleSystem>();
				left = Make("FL", typeof(WheelCollider)).GetComponent<WheelCollider>();
				right = Make("FR", typeof(WheelCollider)).GetComponent<WheelCollider>();
				car = body.AddComponent<CarControl>();
				car.FrontLeftWheel = left;
				car.FrontRightWheel = right;
				car.GearRatio = new[] { 2f, 1f };
				car.fumes = new[] { fume };
				car.engineStart = new AudioClip { name = "start", length = 1f };
				car.engineIdle = new AudioClip { name = "idle", length = 5f };
				player = Make("Player").AddComponent<CharacterControl>();
				player.tag = "Player";
			});
			Host.SetAxis("Vertical", 1f);
			Host.SetAxis("Horizontal", 0.5f);
			// With the axes already pushed, the car ignores them while the player is out: no
			// torque, a 300 brake and no fumes.
			Host.Step();
			Assert.Equal(0f, left.motorTorque);
			Assert.Equal(300f, left.brakeTorque);
			Assert.False(fume.enableEmission);

			// The car drives once the player's driving flag, currCar and a Jump press are all set.
			player.driving = true;
			player.currCar = car.gameObject;
			Host.ButtonDown("Jump");
			Host.Step();
			Assert.Equal(300f, right.motorTorque);
			Assert.Equal(12.5f, right.steerAngle);
			Assert.True(fume.enableEmission);
			Host.ButtonUp("Jump");
			Host.Step();
			Assert.Equal(0f, left.brakeTorque);
			// The 1-second start clip is followed by the idle clip within one second of run.
			Host.Run(1f);
			Assert.Equal(new[] { "start", "idle" }, car.GetComponent<AudioSource>().played.Select(c => c.name));
		}

		[Fact]
		public void HudCountsDownAndTheLevelEndsAsTimeUp()
		{
			Drive();
			// Drive's 4.5 s plus 60 steps of 0.1 s leave about 89.5 of the saved 100, read as 01 :
			// 29.
			Host.Step(60, 0.1f);
			Assert.Equal("01 : 29", HudTime);
			// 85 s more leave about 4.5 s, read as 00 : 04, and the level is still running.
			Host.Step(850, 0.1f);
			Assert.Equal("00 : 04", HudTime);
			Assert.False(Level.GameOverDialogue.activeSelf);

			// 6 s more pass zero, and the level ends as a loss with the HUD held at 00 : 00.
			Host.Step(60, 0.1f);
			Assert.True(GamePlayScript.isGameOver);
			Assert.True(Level.GameOverDialogue.activeSelf);
			Assert.Same(Level.Game.timeup, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
			Assert.True(Level.Mainmenu.activeSelf && Level.Restart.activeSelf && !Level.Next.activeSelf);
			Assert.Equal("00 : 00", HudTime);
			Assert.False(Level.Car(1).isGameStart);
			Assert.Equal(0, PlayerPrefs.GetInt("cash_level1", -1));
			Assert.Contains("fail", Level.GamePlay.GetComponent<AudioSource>().played.Select(c => c.name));
		}

		[Fact]
		public void ObjectiveLevelsCountDownTheirOwnLimitOnceTheObjectiveIsDone()
		{
			Level.Load(3);
			Host.Run(1f);
			// The objective is marked done by setting the static ObjScript.isGameStart by hand.
			ObjScript.isGameStart = true;
			Host.Step(1195, 0.1f);
			Assert.Equal("00 : 27", HudTime);
		}

		// A TimerScript counting the saved level time down, with its text and game over dialog.
		static TimerScript StartTimerScript(int levelTime)
		{
			// TimerScript takes its limit from the Level Time pref, so the pref is saved before
			// the build.
			PlayerPrefs.SetInt("Level Time", levelTime);
			TimerScript timer = null;
			Host.Build(() =>
			{
				GameObject dialog = Make("GameOver");
				dialog.SetActive(false);
				// Present because reaching zero shows one ad video, which VideosShown counts.
				Make("UnityAds").AddComponent<UnityAdsSample>();
				timer = Make("Timer").AddComponent<TimerScript>();
				timer.timerText = Make("TimeText", typeof(Text)).GetComponent<Text>();
				timer.gameOverDialog = dialog;
			});
			Host.Step();
			return timer;
		}

		[Fact]
		public void TimerScriptShowsMinutesAndSecondsAndEndsTheLevelAtZero()
		{
			TimerScript timer = StartTimerScript(125);
			Text text = timer.timerText;
			GameObject dialog = timer.gameOverDialog;
			// 125 s less the first step reads 2:04, with the minutes unpadded.
			Assert.Equal("2:04", text.text);
			// After 119 s more about 5 s remain, 0:05, and 5 s more reach zero.
			Host.Run(119f);
			Assert.Equal("0:05", text.text);
			Assert.False(dialog.activeSelf);
			Host.Run(5f);
			Assert.True(dialog.activeSelf);
			Assert.Equal(1, UnityEngine.Advertisements.Advertisement.VideosShown);
		}

		[Fact]
		public void TimerScriptStopsAtZero()
		{
			TimerScript timer = StartTimerScript(2);
			// Running 4 s past zero still counts a single video, so the timer acts only once at
			// zero.
			Host.Run(6f);
			Assert.True(timer.gameOverDialog.activeSelf);
			Assert.Equal(1, UnityEngine.Advertisements.Advertisement.VideosShown);
		}

		[Fact]
		public void TimerCountsTimeLessPausesAndTogglesEachInterval()
		{
			Timer timer = Script<Timer>("Timer", null);
			timer.SetTimeDuration(5);
			Host.Step();
			// 3.5 s of steps count as 3 whole seconds.
			Host.Step(35, 0.1f);
			Assert.Equal(3, timer.GetElapsedTime());
			timer.pause();
			// The 2 s spent paused add nothing.
			Host.Step(20, 0.1f);
			Assert.Equal(3, timer.GetElapsedTime());
			timer.resume();
			// After resume, 1 s more (about 4.5 in all) gives no toggle; 1 s later (about 5.5)
			// crosses the 5-second interval, so Toggle is true once and false on the next call.
			Host.Step(10, 0.1f);
			Assert.False(timer.Toggle());
			Host.Step(10, 0.1f);
			Assert.True(timer.Toggle());
			Assert.False(timer.Toggle());
			timer.Increment(1000);
			Assert.Equal(0, timer.GetElapsedTime());
		}

		[Fact]
		public void PauseButtonStopsCarAndTimeUntilResume()
		{
			Drive();
			PauseButton();
			Assert.True(Shown("Dialog_Pause"));
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("Pause", SelteMex.MelrovikAds.Interstitials);
			Assert.False(Level.MainCamera.GetComponent<AudioListener>().enabled);
			string hud = HudTime;
			// Input is still fed while paused, to show the car ignores it and the clock holds.
			Press(Level.Gas);
			Host.Step(30);
			Assert.Equal(0f, Wheels[2].motorTorque);
			Assert.Equal(900f, Wheels[0].brakeTorque);
			Assert.Equal(hud, HudTime);
			Release(Level.Gas);

			// (345, 350) is Resume on the pause dialog, in GUI space.
			ClickGui(345, 350);
			Assert.False(Shown("Dialog_Pause"));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Level.MainCamera.GetComponent<AudioListener>().enabled);
			Press(Level.Gas);
			Assert.Equal(7.8f, Wheels[2].motorTorque, 3);
		}

		[Fact]
		public void EscapeThenRestartAsksFirstAndNoGoesBackToPause()
		{
			Drive();
			GamePlayScript first = Level.Game;
			Host.PressKey(KeyCode.Escape);
			Assert.True(Shown("Dialog_Pause"));
			// (345, 300) is Restart on the pause dialog; on the restart confirmation (480, 400) is
			// No and (320, 400) is Yes.
			ClickGui(345, 300);
			Assert.True(Shown("Dialog_Restart"));
			Assert.False(Shown("Dialog_Pause"));
			ClickGui(480, 400);
			Assert.True(Shown("Dialog_Pause"));
			Assert.Equal(0f, Time.timeScale);
			Assert.False(Shown("Dialog_Restart"));
			ClickGui(345, 300);
			ClickGui(320, 400);
			// Level2 appears twice, for its first load and for the reload after Yes, which also
			// builds a new GamePlayScript.
			Assert.Equal(new[] { "Level2", "Level2" }, Host.LoadedScenes);
			Assert.NotSame(first, Level.Game);
		}

		[Theory]
		[InlineData(300f, "Dialog_Restart", 400f, "Level2")]
		[InlineData(200f, "Dialog_Exit", 385f, "MainMenu")]
		public void TheClockStaysFrozenBehindAConfirmationAndItsYesRunsTheNextScene(float button, string dialog, float yes, string scene)
		{
			Drive();
			PauseButton();
			string hud = HudTime;
			// button is the pause dialog row that opens the confirmation, and yes is that
			// confirmation's Yes row, both as GUI y.
			ClickGui(345, button);
			Assert.True(Shown(dialog));
			// Three seconds behind the confirmation must move neither the clock nor timeScale.
			Host.Run(3f);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(hud, HudTime);
			ClickGui(320, yes);
			// Yes loads the scene and sets timeScale back to 1.
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(1f, Time.timeScale);
		}

		[Theory]
		[InlineData(0, 1)]
		[InlineData(-1, -1)]
		public void MainMenuAsksFirstThenLeavesWithTheRateUsCounterRaised(int rateUs, int after)
		{
			// A saved 0 becomes 1 on leaving, while -1 is kept.
			PlayerPrefs.SetInt("rateus", rateUs);
			Drive();
			PauseButton();
			ClickGui(345, 200);
			Assert.True(Shown("Dialog_Exit"));
			// (480, 385) is No on the exit confirmation, leading back to the pause dialog; (320,
			// 385) is Yes.
			ClickGui(480, 385);
			Assert.True(Shown("Dialog_Pause"));
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("Level2", Application.loadedLevelName);
			ClickGui(345, 200);
			ClickGui(320, 385);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal(after, PlayerPrefs.GetInt("rateus"));
			Assert.Equal(2, PlayerPrefs.GetInt("ad_flag"));
		}

		[Fact]
		public void ViewButtonsPutTheCameraInTheCabAndBackToFollowing()
		{
			Drive();
			SmoothFollow follow = Level.MainCamera.GetComponent<SmoothFollow>();
			Transform cam = Level.MainCamera.transform;
			// The car is yawed 30 degrees so the inside view's heading can be checked.
			Level.Boats[0].transform.eulerAngles = new Vector3(0f, 30f, 0f);
			// Each call toggles: the first moves the camera into the cab and stops SmoothFollow,
			// the second restores following.
			Level.Game.MyCameraButtonClicked();
			Host.Step();
			Assert.False(follow.enabled);
			Assert.Equal(Level.InsideCamera.transform.position, cam.position);
			Assert.Equal(30f, cam.eulerAngles.y, 2);
			Level.Game.MyCameraButtonClicked();
			Assert.True(follow.enabled);

			// InsideViewSwitchOn adds Base's local yaw to the car's: 20 + 30 = 50.
			Level.Game.Base.transform.localEulerAngles = new Vector3(0f, 20f, 0f);
			Level.Game.InsideViewSwitchOn();
			Host.Step();
			Assert.False(follow.enabled);
			Assert.Equal(50f, cam.eulerAngles.y, 2);
			Level.Game.CameraChange();
			Assert.True(follow.enabled);
			Host.Step();
			// After CameraChange and one step, SmoothFollow holds the camera 10 units from the car
			// on the ground plane.
			Vector3 away = cam.position - Level.Boats[0].transform.position;
			Assert.Equal(10f, new Vector2(away.x, away.z).magnitude, 2);

			// While paused by Escape the camera button does nothing, and SmoothFollow stays on.
			Host.PressKey(KeyCode.Escape);
			Level.Game.MyCameraButtonClicked();
			Assert.True(follow.enabled);
		}

		[Fact]
		public void SmoothFollowFollowsTheVehicleItIsHandedAndStopsOnMessage()
		{
			Drive();
			GameObject cam = Level.MainCamera.gameObject;
			string[] switches = { "CameraSwitch1", "CameraSwitch", "CameraSwitchBoat3", "CameraSwitchBoat4" };
			// Each message hands SmoothFollow boat b, and after one step the camera sits at (20 *
			// b, 5, -10).
			for (int b = 0; b < 4; b++)
			{
				cam.SendMessage(switches[b]);
				Host.Step();
				Assert.Equal(new Vector3(20f * b, 5f, -10f), cam.transform.position);
			}
			// Every pairing of the two stop messages with the two start messages is tried;
			// Boats[3] is still the target from the last switch.
			foreach (string off in new[] { "DisableSF", "DisableSmoothFollow" })
				foreach (string on in new[] { "EnableSF", "EnableSmoothFollow" })
				{
					cam.SendMessage(off);
					Level.Boats[3].transform.position += Vector3.right;
					Host.Step();
					Assert.NotEqual(Level.Boats[3].transform.position.x, cam.transform.position.x);
					cam.SendMessage(on);
					Host.Step();
					Assert.Equal(Level.Boats[3].transform.position.x, cam.transform.position.x, 3);
				}
		}

		[Fact]
		public void CameraSwitchAndCameraChangeButtonsSwapTheViews()
		{
			Camera inside = null, outside = null;
			GameObject button = null, dash = null, truck = null, driver = null;
			Host.Build(() =>
			{
				Camera hud = Make("hcamera", typeof(Camera)).GetComponent<Camera>();
				hud.orthographic = true;
				button = Make("CamSwitch", typeof(BoxCollider));
				button.transform.position = new Vector3(0f, 0f, 5f);
				inside = Make("Inside", typeof(Camera)).GetComponent<Camera>();
				outside = Make("Outside", typeof(Camera), typeof(SmoothFollow)).GetComponent<Camera>();
				CameraSwitch swap = Make("Switch").AddComponent<CameraSwitch>();
				swap.hcamera = hud;
				swap.camSwitch = button;
				swap.insidecamera = inside;
				swap.outsidecamera = outside;
				truck = Make("Truck");
				driver = Make("DriverPos");
				driver.transform.SetParent(truck.transform, false);
				driver.transform.localPosition = new Vector3(0.5f, 2f, 1f);
				dash = Make("Dashboard");
				dash.SetActive(false);
			});
			// Both clicks are aimed at camSwitch through hcamera; the first leaves only the
			// outside camera on, the second only the inside one.
			Host.Click(400, 240);
			Assert.True(outside.gameObject.activeSelf && !inside.gameObject.activeSelf);
			Host.Click(400, 240);
			Assert.True(inside.gameObject.activeSelf && !outside.gameObject.activeSelf);

			outside.gameObject.SetActive(true);
			CameraChangeBtn change = Script<CameraChangeBtn>("CameraChange", c => { c.DashBoardimage = dash; c.MainCam = outside.gameObject; c.Truck = truck; });
			// The first call shows the dashboard, parents the camera to the truck at DriverPos's
			// world position and stops SmoothFollow; the second undoes all three.
			change.change();
			Assert.True(dash.activeSelf);
			Assert.Same(truck.transform, outside.transform.parent);
			Assert.Equal(driver.transform.position, outside.transform.position);
			Assert.False(outside.GetComponent<SmoothFollow>().enabled);
			change.change();
			Assert.False(dash.activeSelf);
			Assert.Null(outside.transform.parent);
			Assert.True(outside.GetComponent<SmoothFollow>().enabled);
		}

		[Theory]
		[InlineData(2, true)]
		[InlineData(4, false)]
		public void IntroCameraHidesTheControlsFliesToTheHelpPointThenHandsOver(int level, bool controlsBack)
		{
			GameObject intro = null, gp = null;
			// The extra build adds an intro camera wired to the level's controls, an inactive GP,
			// and a help point 20 units ahead on z.
			Level.Load(level, () =>
			{
				gp = Make("GP");
				gp.SetActive(false);
				GameObject help = Make("HelpPos");
				help.transform.position = new Vector3(0f, 0f, 20f);
				CameraMoveScript move = Make("IntroCamera").AddComponent<CameraMoveScript>();
				intro = move.gameObject;
				move.Gas = Level.Gas;
				move.Brake = Level.Break;
				move.Gear = Level.Gearlevel;
				move.CameraButton = Level.CameraButton;
				move.GP = gp;
				move.Car1 = Level.Boats[0];
				move.HelpPos = help;
			});
			// One second in, the controls and steering texture are hidden, and the camera is part
			// way toward HelpPos.
			Host.Run(1f);
			Rotation wheel = Level.Boats[0].GetComponent<Rotation>();
			Assert.False(Level.Gas.activeSelf || Level.Break.activeSelf || Level.Gearlevel.activeSelf || Level.CameraButton.activeSelf);
			Assert.Null(wheel.texture_steering);
			Assert.InRange(intro.transform.position.z, 4f, 5f);
			// By 3.1 s control has passed to GP; level 2 brings the controls and steering texture
			// back, level 4 does not.
			Host.Run(2.1f);
			Assert.True(gp.activeSelf);
			Assert.False(intro.activeSelf);
			Assert.Equal(controlsBack, Level.Gas.activeSelf && Level.Break.activeSelf && Level.Gearlevel.activeSelf && Level.CameraButton.activeSelf);
			Assert.Equal(controlsBack, wheel.texture_steering != null);
		}

		[Fact]
		public void MapCameraRollsWithTheBusAndThePivotTurnsToFixedAngles()
		{
			MapCameraScript map = Script<MapCameraScript>("MapCamera", m => { m.bus = Make("Bus").transform; m.transform.localEulerAngles = new Vector3(60f, 0f, 0f); });
			// The bus's yaw becomes the map camera's roll, while its 60-degree pitch stays.
			map.bus.localEulerAngles = new Vector3(0f, 40f, 0f);
			Host.Step();
			Assert.Equal(40f, map.transform.localEulerAngles.z, 2);
			Assert.Equal(60f, map.transform.localEulerAngles.x, 2);
			Pivotrotate pivot = Script<Pivotrotate>("Pivot", null);
			pivot.SetcameraFlag();
			Assert.Equal(180f, pivot.transform.localEulerAngles.y, 2);
			pivot.SetCameraSlightRight();
			Assert.Equal(195f, pivot.transform.localEulerAngles.y, 2);
			pivot.SetCameraFlagfront();
			Assert.Equal(0f, pivot.transform.localEulerAngles.y, 2);
		}
	}
}
