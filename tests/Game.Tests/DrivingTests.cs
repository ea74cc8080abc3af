using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class DrivingTests : Play
	{
		static WheelCollider[] Wheels { get { return Level.Wheels[0]; } }
		static string HudTime { get { return Level.NewTimeText.GetComponent<Text>().text; } }

		// Loads the level and runs past the label slide (f1 at 1 s, f2 at 4 s), when the car takes the pedals.
		static void Drive(int level = 2)
		{
			Level.Load(level);
			Host.Run(4.5f);
		}

		static void Press(GameObject hud) { Vector3 p = Level.OnScreen(hud); Host.MouseDown(p.x, p.y); Host.Step(); }
		static void Release(GameObject hud) { Vector3 p = Level.OnScreen(hud); Host.MouseUp(p.x, p.y); Host.Step(); }
		// Clicks a point in GUI space (y down from the top).
		static void ClickGui(float x, float y) { Host.Click(x, Screen.height - y); }
		static bool Shown(string texture) { return Host.Drawn.Any(d => d.texture != null && d.texture.name == texture); }

		static void PauseButton()
		{
			float w = Utils.getX(128 * 0.9f), h = Utils.getY(128 * 0.9f);
			Host.ClickGUI(new Rect(Utils.getX(870), Utils.getY(90), w, h));
		}

		[Fact]
		public void LevelStartMakesTheTimerSlidesTheLabelPlaysTheIgnitionAndOnlyThenTakesThePedals()
		{
			Level.Load(2);
			Host.Step();
			Assert.Equal(100f, PlayerPrefs.GetFloat("gametime"));
			Assert.True(GameObject.Find("GameTimer(Clone)"));
			AudioSource sound = Level.GamePlay.GetComponent<AudioSource>();
			Assert.Empty(sound.played);

			Host.Run(1.1f);
			Assert.Equal(Utils.getX(.2f), Level.Label.transform.position.x, 3);
			Assert.Equal("car1", sound.played.Single().name);
			Press(Level.Gas);
			Release(Level.Gas);
			Assert.Equal(0f, Wheels[2].motorTorque);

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
			Level.Boats[0].GetComponent<Rigidbody>().isKinematic = true;
			Press(Level.Gas);
			Assert.Equal(new[] { 0f, 0f, 7.8f, 7.8f }, Wheels.Select(w => (float)System.Math.Round(w.motorTorque, 3)));
			Assert.False(Level.Boats[0].GetComponent<Rigidbody>().isKinematic);
			Host.MouseUp(400, 400);
			Host.Step();
			Assert.Equal(7.8f, Wheels[3].motorTorque, 3);
			Press(Level.Gas);
			Release(Level.Gas);
			Assert.Equal(0f, Wheels[3].motorTorque);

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

			Press(Level.Horn);
			Assert.Contains(Level.Car(1).hornSound, Level.Boats[0].GetComponent<AudioSource>().played);
		}

		[Theory]
		[InlineData(0, 0f)]
		[InlineData(1, 7.8f)]
		public void FourWheelDriveAlsoDrivesTheFrontWheels(int fourWheelDrive, float front)
		{
			PlayerPrefs.SetInt("fourwheeldrive", fourWheelDrive);
			Drive();
			Press(Level.Gas);
			Assert.Equal(front, Wheels[0].motorTorque, 3);
			Assert.Equal(front, Wheels[1].motorTorque, 3);
		}

		// Drags the steering wheel (an IMGUI rect at the bottom left, centre (70, 156.67) on screen) clockwise over
		// its top, through 143, 78 and 36 degrees (whole degrees count): 107 degrees of wheel, 107 / (270 / 15) of steer.
		const float Steer = 107f / 18f;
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

			Host.MouseUp(110, 186.67f);
			Host.Step(4);
			Assert.InRange(Wheels[0].steerAngle, 0.1f, Steer - 1f);
			Host.Step(8);
			Assert.Equal(0f, Wheels[0].steerAngle);
		}

		[Fact]
		public void WithTiltSteeringTheAccelerometerSteersInsteadOfTheWheel()
		{
			PlayerPrefs.SetInt("steering", 1);
			Drive();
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
			Host.Step();
			Assert.Equal(0f, left.motorTorque);
			Assert.Equal(300f, left.brakeTorque);
			Assert.False(fume.enableEmission);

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
			Host.Run(1f);
			Assert.Equal(new[] { "start", "idle" }, car.GetComponent<AudioSource>().played.Select(c => c.name));
		}

		[Fact]
		public void HudCountsDownAndTheLevelEndsAsTimeUp()
		{
			Drive();
			Host.Step(60, 0.1f);
			Assert.Equal("01 : 29", HudTime);
			Host.Step(850, 0.1f);
			Assert.Equal("00 : 04", HudTime);
			Assert.False(Level.GameOverDialogue.activeSelf);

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
			ObjScript.isGameStart = true;
			Host.Step(1195, 0.1f);
			Assert.Equal("00 : 27", HudTime);
		}

		[Fact]
		public void TimerScriptShowsMinutesAndSecondsAndEndsTheLevelAtZero()
		{
			PlayerPrefs.SetInt("Level Time", 125);
			Text text = null;
			GameObject dialog = null;
			Host.Build(() =>
			{
				text = Make("TimeText", typeof(Text)).GetComponent<Text>();
				dialog = Make("GameOver");
				dialog.SetActive(false);
				Make("UnityAds").AddComponent<UnityAdsSample>();
				TimerScript timer = Make("Timer").AddComponent<TimerScript>();
				timer.timerText = text;
				timer.gameOverDialog = dialog;
			});
			Host.Step();
			Assert.Equal("2:04", text.text);
			Host.Run(119f);
			Assert.Equal("0:05", text.text);
			Assert.False(dialog.activeSelf);
			Host.Run(5f);
			Assert.True(dialog.activeSelf);
			Assert.Equal(1, UnityEngine.Advertisements.Advertisement.VideosShown);
		}

		[Fact]
		public void TimerCountsTimeLessPausesAndTogglesEachInterval()
		{
			Timer timer = Script<Timer>("Timer", null);
			timer.SetTimeDuration(5);
			Host.Step();
			Host.Step(35, 0.1f);
			Assert.Equal(3, timer.GetElapsedTime());
			timer.pause();
			Host.Step(20, 0.1f);
			Assert.Equal(3, timer.GetElapsedTime());
			timer.resume();
			Host.Step(10, 0.1f);
			Assert.False(timer.Toggle());
			Host.Step(10, 0.1f);
			Assert.True(timer.Toggle());
			Assert.False(timer.Toggle());
			timer.Increment(1000);
			Assert.Equal(0, timer.GetElapsedTime());
		}
	}
}
