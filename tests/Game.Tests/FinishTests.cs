// Level complete (stars, cash, unlock, best time, bonus box, dialog, Next), crash, collision fine and the
// parking finish, on the level scene of Level.cs plus the parts these scripts need on boat1.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test loads a level through Load and drives it with Host frames, triggers and
	/// collisions. It then checks GamePlayScript's static flags, the HUD objects kept in Level and
	/// the PlayerPrefs keys that a finish or crash writes.
	/// </summary>
	public class FinishTests : Play
	{
		/// <summary>
		/// These fields are set inside the scene fill, so they are reassigned whenever the level
		/// fills again, including after Restart reloads it. C(parking) and the others then reach
		/// the current scene's objects without another Load.
		/// </summary>
		GameObject body, part, wall, terrain, parking, parkingZone, coin;

		// boat1 (the car the level drives) gets a body tagged "Collider" and a part tagged "Collider2", both above
		// the ray that Detection casts down; Detection, Parking and DetectionMoney sit on the car as in the levels.
		void Load(int n)
		{
			Level.Load(n, () =>
			{
				GameObject car = Level.Boats[0];
				// The tag chooses the rule a part falls under: hits on the "Collider" body are
				// fined, and terrain touching the "Collider2" roof crashes the level.
				body = Part(car, "Body", "Collider", 2f);
				part = Part(car, "Roof", "Collider2", 3f);
				car.AddComponent<Detection>();
				car.AddComponent<Parking>();
				car.AddComponent<DetectionMoney>();
				// The wall is an untagged collider. It is the plain obstacle in the fine tests and
				// the trigger that must not count as the finish zone.
				wall = new GameObject("Wall", typeof(BoxCollider));
				wall.transform.position = new Vector3(0f, 0f, 50f);
				terrain = new GameObject("Terrain", typeof(BoxCollider)) { tag = "Terrain" };
				terrain.transform.position = new Vector3(0f, -50f, 0f);
				// The parking pad starts away at x = -100. The parking tests move it to (0, -1,
				// 0), right under boat1 at the origin, to put the car on it, and back out to
				// leave.
				parking = new GameObject("Parking", typeof(BoxCollider));
				parking.transform.position = new Vector3(-100f, -1f, 0f);
				// This is the GameOver trigger that FinishAt enters; Parking finishes the level
				// after the car stays inside it for two seconds.
				parkingZone = new GameObject("ParkingZone", typeof(BoxCollider)) { tag = "GameOver" };
				parkingZone.GetComponent<BoxCollider>().isTrigger = true;
				parkingZone.transform.position = new Vector3(-100f, 0f, 0f);
				coin = new GameObject("Coin", typeof(BoxCollider), typeof(CoinScript));
				coin.transform.SetParent(new GameObject("CoinHolder", typeof(Animation)).transform, false);
			});
		}

		/// <summary>
		/// The part is parented with worldPositionStays false, so y is a height in the car's own
		/// space; Part(car, "Body", "Collider", 2f) puts the body 2 units above boat1's origin.
		/// </summary>
		static GameObject Part(GameObject car, string name, string tag, float y)
		{
			GameObject g = new GameObject(name, typeof(BoxCollider)) { tag = tag };
			g.transform.SetParent(car.transform, false);
			g.transform.localPosition = new Vector3(0f, y, 0f);
			return g;
		}

		static Collider C(GameObject g) { return g.GetComponent<Collider>(); }

		// Level time passes in quarter-second frames (the HUD and timers run on), to the given time since load.
		static void WaitUntil(float levelTime)
		{
			// The frame count is truncated. From 0.1 s, waiting until 98.5 gives (int)393.6 = 393
			// frames, ending at 98.35, so the target can fall short by less than a quarter second.
			Host.Step((int)((levelTime - Time.timeSinceLevelLoad) * 4f), 0.25f);
		}

		// Drives into the GameOver trigger so that Parking ends the level half a second after `seconds`.
		void FinishAt(float seconds)
		{
			// Entering 1.5 s early plus the two seconds Parking needs parks at seconds + 0.5.
			// FinishAt(100) enters at 98.5, parks at 100.5 and returns at 100.6; the 0.1 s margin
			// covers frame truncation.
			WaitUntil(seconds - 1.5f);
			Host.Trigger("Enter", C(body), C(parkingZone));
			Host.Run(2.1f);
		}

		// The car drives through the level's coin, once the level has started.
		void GrabCoin()
		{
			Host.Step();
			Host.Trigger("Enter", C(body), C(coin));
		}

		/// <summary>
		/// Level fills Stars with three disabled renderers, so this counts 0 to 3.
		/// </summary>
		static int StarsLit() { return Level.Stars.GetComponentsInChildren<SpriteRenderer>().Count(s => s.enabled); }
		/// <summary>
		/// An inactive object reads as null, so comparing text also checks that the object is
		/// shown.
		/// </summary>
		static string Shown(GameObject g) { return g.activeSelf ? g.GetComponent<TextMesh>().text : null; }
		/// <summary>
		/// The mm and ss prefs are read as minutes and seconds, so mm 1 and ss 40 give 100.
		/// </summary>
		static int TimeForStar() { return PlayerPrefs.GetInt("mm") * 60 + PlayerPrefs.GetInt("ss"); }

		[Fact]
		public void ParkedLevelOneShowsStarsCashAndTimeSavesTheRewardAndNextOpensLevelSelectionWithItsStars()
		{
			// Starting at 1000 cash lets the saved reward be checked as a difference.
			PlayerPrefs.SetInt("cash", 1000);
			GameObject[] pictures = null;
			// This fill registers the scene that Next opens. It gives each of three level pictures
			// six disabled renderers, so only what StarScriptHandler turns on shows afterwards.
			Host.Scene("LevelSelectionScene", () =>
			{
				pictures = new GameObject[3];
				for (int i = 0; i < 3; i++)
				{
					pictures[i] = new GameObject("Level" + (i + 1));
					for (int c = 0; c < 6; c++)
						new GameObject("c" + c, typeof(SpriteRenderer)).transform.SetParent(pictures[i].transform, false);
					foreach (SpriteRenderer s in pictures[i].GetComponentsInChildren<SpriteRenderer>())
						s.enabled = false;
				}
				new GameObject("Stars").AddComponent<StarScriptHandler>().stars = pictures;
			});
			Load(1);
			FinishAt(100f);

			Assert.True(GamePlayScript.isGameOver);
			Assert.False(GamePlayScript.isCrashed);
			Assert.Same(Level.Game.Completed, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
			Assert.True(Level.Mainmenu.activeSelf && Level.Next.activeSelf && Level.Restart.activeSelf);
			// The shown cash is (seconds + 1) * 20, so 2020 for a 100 s finish; the Theory below
			// checks the same rule.
			Assert.Equal("2020", Shown(Level.Cashshow));
			Assert.Equal("100 sec", Shown(Level.Timeshow));
			Assert.NotEmpty(Level.LevelComplete.GetComponent<AudioSource>().played);
			// The stars light one at a time: none at the finish, one 0.4 s later and all three by
			// 1.2 s.
			Assert.Equal(0, StarsLit());
			Host.Run(0.4f);
			Assert.Equal(1, StarsLit());
			Host.Run(0.8f);
			Assert.Equal(3, StarsLit());

			// The saved reward is 10 times 100 + (160 - t) / 60 * 100, truncated. For t = 100 this
			// gives 100 + 100 = 200, so cash goes from 1000 to 3000. The check that formula > 100
			// needs t under about 159.4.
			int formula = 100 + (int)((160 - TimeForStar()) / 60f * 100);
			Assert.True(formula > 100);
			Assert.Equal(1000 + formula * 10, PlayerPrefs.GetInt("cash"));
			// Cash, time and box keys count levels from 0, so level 1 writes cash_level0 and
			// time_level0, while the star key is Level1Stars; levels = 2 unlocks the second level.
			Assert.Equal(formula * 10, PlayerPrefs.GetInt("cash_level0"));
			Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
			Assert.Equal(2, PlayerPrefs.GetInt("levels"));
			Assert.Equal(TimeForStar(), PlayerPrefs.GetInt("time_level0"));

			Host.Click(Level.OnScreen(Level.Next).x, Level.OnScreen(Level.Next).y);
			Host.Step();
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
			Assert.Equal(1, PlayerPrefs.GetInt("Selected Level"));
			// The test expects the stars to carry over: level 1's first three renderers are lit,
			// level 2's picture is active but unlit, and level 3's first child is hidden.
			Assert.All(pictures[0].GetComponentsInChildren<SpriteRenderer>().Take(3), s => Assert.True(s.enabled));
			Assert.True(pictures[1].transform.GetChild(0).gameObject.activeSelf);
			Assert.False(pictures[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
			Assert.False(pictures[2].transform.GetChild(0).gameObject.activeSelf);
			Assert.Empty(Host.Errors);
		}

		[Theory]
		[InlineData(1, 100, 3, "Level1Stars")]
		[InlineData(1, 135, 2, "Level1Stars")]
		[InlineData(1, 145, 1, "Level1Stars")]
		[InlineData(4, 120, 2, "Level3Stars")]
		public void StarsFollowTheLevelsTimeThresholds(int level, int seconds, int stars, string key)
		{
			Load(level);
			FinishAt(seconds);
			// The extra 1.3 s covers the 1.2 s the stars take to light.
			Host.Run(1.3f);

			Assert.Equal(stars, StarsLit());
			Assert.Equal(stars, PlayerPrefs.GetInt(key));
			// Level 4 stores its stars under Level3Stars, and 120 s earns two stars there.
			Assert.Equal((seconds + 1) * 20 + "", Shown(Level.Cashshow));
		}

		[Fact]
		public void ALevelWithNoStarRuleShowsNoStarsAfterOneWithStars()
		{
			// Level 1 is finished first with three stars, so any count left over from it must not
			// show on level 12.
			Load(1);
			FinishAt(100f);
			Load(12);
			FinishAt(100f);
			Host.Run(1.3f);
			Assert.Equal(0, StarsLit());
		}

		[Fact]
		public void ReplayingKeepsTheUnlockAndTheBestTimeAndStarsAndAddsCashEachTime()
		{
			Load(1);
			FinishAt(100f);
			int best = PlayerPrefs.GetInt("time_level0"), cash = PlayerPrefs.GetInt("cash");

			// Three seconds pass before Restart. Restart reloads the scene, so the next FinishAt
			// times from zero again.
			Host.Run(3f);
			Host.Click(Level.OnScreen(Level.Restart).x, Level.OnScreen(Level.Restart).y);
			FinishAt(140f);
			Assert.Equal(2, PlayerPrefs.GetInt("levels"));
			// A slower replay keeps the best time and the three stars, while
			// StarClass.numberOfStars shows this run earned one. Its reward in cash_level0 is
			// added to the earlier cash.
			Assert.Equal(best, PlayerPrefs.GetInt("time_level0"));
			Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
			Assert.Equal(1, StarClass.numberOfStars);
			Assert.Equal(cash + PlayerPrefs.GetInt("cash_level0"), PlayerPrefs.GetInt("cash"));

			Host.Click(Level.OnScreen(Level.Restart).x, Level.OnScreen(Level.Restart).y);
			FinishAt(60f);
			Assert.Equal(2, PlayerPrefs.GetInt("levels"));
			Assert.True(PlayerPrefs.GetInt("time_level0") < best);
			Assert.Equal(TimeForStar(), PlayerPrefs.GetInt("time_level0"));
		}

		[Fact]
		public void TheBonusBoxNeedsACoinFromLevelSixAndIsGrantedOncePerSpeedTier()
		{
			// Level 6 writes keys ending in 5. A coin plus a 60 s finish grants box 3 and 300
			// coins, and a later 200 s run changes none of it.
			Load(6);
			GrabCoin();
			FinishAt(60f);
			Assert.Equal(3, PlayerPrefs.GetInt("box_level5"));
			Assert.Equal(300, PlayerPrefs.GetInt("coins_level5"));
			Assert.Equal(300, PlayerPrefs.GetInt("coins"));
			Assert.Equal(3, PlayerPrefs.GetInt("level_star5"));

			Host.Click(Level.OnScreen(Level.Restart).x, Level.OnScreen(Level.Restart).y);
			GrabCoin();
			FinishAt(200f);
			Assert.Equal(3, PlayerPrefs.GetInt("box_level5"));
			Assert.Equal(300, PlayerPrefs.GetInt("coins"));
			Assert.Equal(3, PlayerPrefs.GetInt("level_star5"));

			// After DeleteAll, no coin means no box. Level 5 with a coin also grants nothing, as
			// it is below level six.
			PlayerPrefs.DeleteAll();
			Load(6);
			FinishAt(60f);
			Assert.Equal(0, PlayerPrefs.GetInt("box_level5"));
			Assert.Equal(0, PlayerPrefs.GetInt("coins"));

			Load(5);
			GrabCoin();
			FinishAt(60f);
			Assert.Equal(0, PlayerPrefs.GetInt("box_level4"));
			Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		}
	
		[Fact]
		public void TheLastLevelsDialogHasNoNextButton()
		{
			// Level 20 is the last level, so the Completed dialog shows Main menu and Restart but
			// keeps Next hidden.
			Load(20);
			FinishAt(30f);
			Assert.Same(Level.Game.Completed, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
			Assert.True(Level.Mainmenu.activeSelf && Level.Restart.activeSelf);
			Assert.False(Level.Next.activeSelf);
		}

		[Fact]
		public void TerrainOnACollider2PartCrashesTheLevelAndTheCrashDialogFollowsThreeSecondsLater()
		{
			PlayerPrefs.SetInt("cash", 1000);
			Load(1);
			Host.Run(5f);
			// A single "Stay" contact between the roof part and the terrain ends the level at
			// once.
			Host.Collide("Stay", C(part), C(terrain), Vector3.zero);

			Assert.True(GamePlayScript.isGameOver && GamePlayScript.isCrashed);
			Assert.Equal(0, GamePlayScript.life);
			Assert.NotEmpty(Level.LevelFail.GetComponent<AudioSource>().played);
			Assert.False(Level.Car(1).carIdle_audio.isPlaying);
			// The dialog sprite is not yet the crash one. It changes between 2.9 s and 3.1 s,
			// after the follow camera has been removed.
			Assert.NotSame(Level.Game.crashed, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
			Assert.False(Level.Restart.activeSelf);
			Host.Run(2.9f);
			Assert.False(Level.Restart.activeSelf);
			Assert.Null(Level.MainCamera.GetComponent<SmoothFollow>());
			Host.Run(0.2f);

			Assert.Same(Level.Game.crashed, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
			Assert.True(Level.GameOverDialogue.activeSelf && Level.Mainmenu.activeSelf && Level.Restart.activeSelf);
			Assert.False(Level.Next.activeSelf);
			Assert.EndsWith(" sec", Shown(Level.Timeshow));
			// A crash pays nothing and unlocks nothing, so cash stays at the 1000 set above.
			Assert.Equal(1000, PlayerPrefs.GetInt("cash"));
			Assert.Equal(0, PlayerPrefs.GetInt("cash_level0"));
			Assert.Equal(0, PlayerPrefs.GetInt("levels"));
			Assert.Equal(0, PlayerPrefs.GetInt("Level1Stars"));
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void OnlyTerrainOnACollider2PartWhileTheLevelRunsCrashes()
		{
			Load(1);
			Host.Run(5f);
			// Terrain on the body and the wall on the roof are both contacts the crash rule
			// ignores.
			Host.Collide("Stay", C(body), C(terrain), Vector3.zero);
			Host.Collide("Stay", C(part), C(wall), Vector3.zero);
			Host.Run(0.5f);
			Assert.False(GamePlayScript.isGameOver || GamePlayScript.isCrashed);

			FinishAt(20f);
			// Once the level is completed, the same roof-on-terrain contact no longer crashes it,
			// and the dialog stays Completed.
			Host.Collide("Stay", C(part), C(terrain), Vector3.zero);
			Host.Run(3.5f);
			Assert.False(GamePlayScript.isCrashed);
			Assert.Same(Level.Game.Completed, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
		}

		[Fact]
		public void AfterACrashTheRestartedLevelCanStillBeFinishedByParking()
		{
			Load(1);
			Host.Run(1f);
			Host.Collide("Stay", C(part), C(terrain), Vector3.zero);
			Host.Run(3.5f);
			Host.Click(Level.OnScreen(Level.Restart).x, Level.OnScreen(Level.Restart).y);
			Host.Step();
			// A time near zero since load shows that Restart reloaded the scene. The parking field
			// now points at that reloaded scene's pad.
			Assert.Equal(0f, Time.timeSinceLevelLoad, 1);

			Level.Boats[0].GetComponent<Detection>().TruckDone = true;
			parking.transform.position = new Vector3(0f, -1f, 0f);
			Host.Run(6f);
			Assert.Same(Level.Game.Completed, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
			Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		}

		[Fact]
		public void AHitOnAColliderPartFinesFiveHundredAndTheBadgeGrowsAndHides()
		{
			PlayerPrefs.SetInt("cash", 1200);
			Load(1);
			Host.Run(5f);
			// A hit takes 500 off, so 1200 becomes 700, and the badge shows with the "crash" clip
			// on the GamePlay source.
			Host.Collide("Enter", C(body), C(wall), Vector3.zero);

			Assert.Equal(700, PlayerPrefs.GetInt("cash"));
			Assert.True(Level.DeductionMoney.activeSelf);
			Assert.Contains(Level.GamePlay.GetComponent<AudioSource>().played, c => c.name == "crash");
			Host.Run(0.5f);
			// The badge grows from 0.4 at 0.5 s to 0.6 at 1.05 s and is hidden by then.
			Assert.Equal(0.4f, Level.DeductionMoney.transform.localScale.x, 2);
			Assert.True(Level.DeductionMoney.activeSelf);
			Host.Run(0.55f);
			Assert.Equal(0.6f, Level.DeductionMoney.transform.localScale.x, 2);
			Assert.False(Level.DeductionMoney.activeSelf);
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void NoFineAtFiveHundredOrLessOnTerrainOffColliderPartsOrOnceParked()
		{
			// Cash of 501 is just above the limit. The first two contacts miss the rule (terrain
			// on the body, a wall on the roof); the body hitting the wall takes 501 to 1.
			PlayerPrefs.SetInt("cash", 501);
			Load(1);
			Host.Run(1f);
			Host.Collide("Enter", C(body), C(terrain), Vector3.zero);
			Host.Collide("Enter", C(part), C(wall), Vector3.zero);
			Assert.Equal(501, PlayerPrefs.GetInt("cash"));
			Assert.False(Level.DeductionMoney.activeSelf);
			Host.Collide("Enter", C(body), C(wall), Vector3.zero);
			Assert.Equal(1, PlayerPrefs.GetInt("cash"));

			PlayerPrefs.SetInt("cash", 500);
			// At exactly 500 no fine is taken, so the fine needs more than 500.
			Host.Collide("Enter", C(body), C(wall), Vector3.zero);
			Assert.Equal(500, PlayerPrefs.GetInt("cash"));

			PlayerPrefs.SetInt("cash", 5000);
			FinishAt(20f);
			int rewarded = PlayerPrefs.GetInt("cash");
			// After the finish has paid out, a hit takes nothing from the reward.
			Host.Collide("Enter", C(body), C(wall), Vector3.zero);
			Assert.Equal(rewarded, PlayerPrefs.GetInt("cash"));
		}

		[Fact]
		public void StandingOnParkingWithTheTruckDoneFillsTheBarAndCompletesTheLevel()
		{
			Load(1);
			Host.Run(1f);
			Level.Boats[0].GetComponent<Detection>().TruckDone = true;
			parking.transform.position = new Vector3(0f, -1f, 0f);
			// The bar draws the loading2 texture while it fills, and it completes between 4 s and
			// 5 s on the pad.
			Host.Run(4f);
			Assert.False(GamePlayScript.isGameOver);
			Assert.Contains(Host.Drawn, d => d.texture != null && d.texture.name == "loading2");
			Host.Run(1f);

			Assert.True(GamePlayScript.isGameOver);
			Assert.Same(Level.Game.Completed, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
			Assert.Equal(2, PlayerPrefs.GetInt("levels"));
			Assert.DoesNotContain(Host.Drawn, d => d.texture != null && d.texture.name == "loading2");
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void TheParkingBarNeedsTheTruckDoneAndStartsOverWhenTheCarLeaves()
		{
			Load(1);
			Host.Run(1f);
			// Without TruckDone, standing on the pad draws no bar at all.
			parking.transform.position = new Vector3(0f, -1f, 0f);
			Host.Run(6f);
			Assert.False(GamePlayScript.isGameOver);
			Assert.DoesNotContain(Host.Drawn, d => d.texture != null && d.texture.name == "loading2");

			Level.Boats[0].GetComponent<Detection>().TruckDone = true;
			Host.Run(3f);
			// Leaving for one frame resets the bar. The 3 s on the pad afterwards is not enough,
			// but 5 s completes the level.
			parking.transform.position = new Vector3(-100f, -1f, 0f);
			Host.Step();
			parking.transform.position = new Vector3(0f, -1f, 0f);
			Host.Run(3f);
			Assert.False(GamePlayScript.isGameOver);
			Host.Run(2f);
			Assert.True(GamePlayScript.isGameOver);
		}

		[Fact]
		public void TheGameOverTriggerCompletesTheLevelAfterTwoSecondsInsideItAndOtherTriggersDoNot()
		{
			Load(1);
			Host.Run(1f);
			// The wall is a trigger without the GameOver tag, so entering it never parks.
			Host.Trigger("Enter", C(body), C(wall));
			Host.Run(3f);
			Assert.False(GamePlayScript.isGameOver);
			Host.Trigger("Enter", C(body), C(parkingZone));
			Host.Run(1f);
			// Leaving after 1 s resets the count; a later entry needs a full two seconds again.
			Host.Trigger("Exit", C(body), C(parkingZone));
			Host.Run(3f);
			Assert.False(GamePlayScript.isGameOver);

			Host.Trigger("Enter", C(body), C(parkingZone));
			Host.Run(1.9f);
			Assert.False(GamePlayScript.isGameOver);
			Assert.False(Parking.Isparked);
			Host.Run(0.2f);
			Assert.True(Parking.Isparked);
			Assert.True(GamePlayScript.isGameOver);
			Assert.Same(Level.Game.Completed, Level.GameOverDialogue.GetComponent<SpriteRenderer>().sprite);
			Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		}
}
}
