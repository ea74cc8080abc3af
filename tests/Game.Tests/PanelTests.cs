/*
 * Exercises the in-level panels (level complete, level fail and pause), the objective screen, the
 * rate-us panel and the tap-to-play screen. The results are read from PlayerPrefs, Time.timeScale,
 * the host's list of loaded scenes and the ad calls MelrovikAds records. ShowPanel builds Level3
 * and stores its Canvas in root, and tests count click sounds from root's AudioSource. The
 * constructor registers a Loading scene, so loads that pass through it reach their target, and it
 * turns on the three AlternateAdCall switches that the ad assertions rely on.
 */
using System;
using System.Linq;
using SelteMex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class PanelTests : Play
	{
		GameObject root;

		public PanelTests()
		{
			// These switches are static, so each test instance sets all three again.
			AlternateAdCall.Pause = AlternateAdCall.LevelSuccess = AlternateAdCall.LevelFail = true;
			// Registered once per test, so the main-menu and next-level loads can pass through
			// Loading.
			Host.Scene("Loading", () => Make("Loading").AddComponent<LoadingScript>());
		}

		/// <summary>
		/// A bare Text object, used for the objective and XP fields.
		/// </summary>
		static Text Label(string name) { return Make(name, typeof(Text)).GetComponent<Text>(); }

		// Level3 (build index 6) holds the bus and a canvas whose AudioSource plays the click, with the panel hidden
		// under it; the game shows the panel (the pause button calls PauseButtonClick), then a frame runs.
		MonoBehaviour ShowPanel(Type type)
		{
			MonoBehaviour panel = null;
			// panel is assigned only when Host.Load builds Level3, which is why it is used only
			// after that call.
			Host.Scene("Level3", () =>
			{
				Make("Bus").tag = "Bus";
				root = Make("Canvas", typeof(AudioSource));
				GameObject go = Make(type.Name);
				go.transform.parent = root.transform;
				go.SetActive(false);
				// The component is added while its object is inactive, so its Awake waits until
				// the panel is shown below, after its Text fields are set.
				panel = (MonoBehaviour)go.AddComponent(type);
				// Only the complete and fail panels have text fields; they are wired before
				// activation so the panel fills them on show.
				if (panel is GameCompleteScript complete) { complete.objText = Label("Objective"); complete.xpText = Label("XP"); }
				if (panel is GameFailScript fail) fail.objText = Label("Objective");
			});
			Host.Load("Level3");
			if (panel is PauseScript pause) pause.PauseButtonClick(); else panel.gameObject.SetActive(true);
			Host.Step();
			return panel;
		}

		// The objective screen (kept music, the screen with its text and one dialog per level) over the level selection.
		static ObjectiveScript ObjectiveScreen()
		{
			ObjectiveScript screen = null;
			Host.Build(() =>
			{
				// Music is kept across scene loads, and the start test checks it is gone once the
				// level has loaded.
				UnityEngine.Object.DontDestroyOnLoad(Make("Music"));
				screen = Make("Objective Screen", typeof(AudioSource)).AddComponent<ObjectiveScript>();
				Make("Objective Text", typeof(Text)).transform.parent = screen.transform;
				screen.objectiveDialogs = Make("Dialogs").transform;
				// Ten dialogs, one per level. For selected level 3, the screen leaves only index 2
				// active.
				for (int i = 0; i < 10; i++)
					Make("Dialog" + i).transform.parent = screen.objectiveDialogs;
			});
			return screen;
		}

		/// <summary>
		/// Selected level 3 gives the objective "Kill 4 Hunters", 4 bus stops and 0 passengers.
		/// Start plays one click and loads Loading, then Level3. The Music object is gone after
		/// that, the HUD text is set, and MelrovikAds logs "Level 6", the build index.
		/// </summary>
		[Fact]
		public void ObjectiveScreenShowsTheLevelsObjectiveAndStartGoesThroughLoadingIntoTheLevel()
		{
			PlayerPrefs.SetInt("Selected Level", 3);
			ObjectiveScript screen = ObjectiveScreen();
			Text hud = null;
			GameObject popup = null;
			Host.Scene("Level3", () =>
			{
				hud = Label("Objective");
				Make("HUD").AddComponent<ShowObjectiveText>().objText = hud;
				popup = Make("Objectives Popup", typeof(ObjectivesPopup));
			});
			Host.Step();

			Assert.Equal("Kill 4 Hunters", screen.transform.FindChild("Objective Text").GetComponent<Text>().text);
			Assert.Equal(4, PlayerPrefs.GetInt("Bus Stops Count"));
			Assert.Equal(0, PlayerPrefs.GetInt("Passengers Count"));
			Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => screen.objectiveDialogs.GetChild(i).gameObject.activeSelf));

			screen.StartButtonClick();
			Assert.Single(screen.audio.played);
			Host.Step(3);
			Assert.Equal(new[] { "Loading", "Level3" }, Host.LoadedScenes);
			Assert.Null(GameObject.Find("Music"));
			Assert.Equal("Kill 4 Hunters", hud.text);
			Assert.Contains("Level 6", MelrovikAds.ScreensLogged);
			// The popup is still shown at 1.9 s and hidden by 2.1 s, which brackets the moment it
			// closes.
			Host.Run(1.9f);
			Assert.True(popup.activeSelf);
			Host.Run(0.2f);
			Assert.False(popup.activeSelf);
			Assert.Empty(Host.Errors);
		}

		/// <summary>
		/// With no selected level saved, the screen behaves as level 1: the objective "Pick 10
		/// Policemen" and 10 passengers.
		/// </summary>
		[Fact]
		public void ObjectiveScreenOfLevelOneStoresItsTenPickupsAndBackReturnsToLevelSelection()
		{
			ObjectiveScript screen = ObjectiveScreen();
			Host.Step();
			Assert.Equal("Pick 10 Policemen", PlayerPrefs.GetString("Objective"));
			Assert.Equal(10, PlayerPrefs.GetInt("Passengers Count"));
			screen.BackButtonClick();
			Host.Step();
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		}

		[Theory]
		[InlineData(3, "Level9")]              // the next level's scene, by the level just won
		[InlineData(5, "LevelSelectionScene")] // past the levels that have a scene of their own
		public void LevelCompletePanelUnlocksNextLevelAddsXpFreezesTimeAsksAdAndNextGoesOn(int level, string next)
		{
			// Won level 3 with 3 unlocked and 500 XP. Levels Unlocked becomes 4 and XP becomes 500
			// + 1000 = 1500, shown with thousands grouping. Time is frozen at 0.000001 and one
			// LevelSuccess interstitial is requested.
			PlayerPrefs.SetInt("Selected Level", level);
			PlayerPrefs.SetInt("Levels Unlocked", 3);
			PlayerPrefs.SetInt("XP", 500);
			PlayerPrefs.SetString("Objective", "Kill 4 Hunters");
			var panel = (GameCompleteScript)ShowPanel(typeof(GameCompleteScript));

			Assert.Equal("Kill 4 Hunters", panel.objText.text);
			Assert.Equal(4, PlayerPrefs.GetInt("Levels Unlocked"));
			Assert.Equal(1500, PlayerPrefs.GetInt("XP"));
			Assert.Equal(1500.ToString("n0"), panel.xpText.text);
			Assert.Equal(0.000001f, Time.timeScale);
			Assert.Equal(new[] { "LevelSuccess" }, MelrovikAds.Interstitials);
			Assert.Contains("Level 6 Complete", MelrovikAds.ScreensLogged);

			// Next restores time to 1, saves level + 1, sets wasInGamePlay and plays one click. It
			// then loads Loading, followed by the scene for that level.
			panel.NextButtonClick();
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(level + 1, PlayerPrefs.GetInt("Selected Level"));
			Assert.True(GameConstants.wasInGamePlay);
			Assert.Single(root.audio.played);
			Host.Step(2);
			Assert.Equal(new[] { "Level3", "Loading", next }, Host.LoadedScenes);
		}

		[Theory]
		[InlineData(3, 3, 4)]    // the newest level won: the next one opens
		[InlineData(3, 5, 5)]    // an older level won again: nothing more opens
		[InlineData(10, 10, 10)] // the last level has no next
		[InlineData(1, 0, 2)]    // nothing saved yet (level 1 open): level 2 opens
		public void LevelCompleteOpensTheNextLevelOnlyOnce(int level, int unlocked, int expected)
		{
			// XP is not set here, so the 1000 read back is the award alone. In these cases a win
			// opens at most the level after it and nothing past 10.
			PlayerPrefs.SetInt("Selected Level", level);
			if (unlocked > 0)
				PlayerPrefs.SetInt("Levels Unlocked", unlocked);
			ShowPanel(typeof(GameCompleteScript));
			Assert.Equal(expected, PlayerPrefs.GetInt("Levels Unlocked"));
			Assert.Equal(1000, PlayerPrefs.GetInt("XP"));
		}

		[Fact]
		public void LevelFailPanelShowsTheObjectiveFreezesTimeAndAsksTheLevelFailAd()
		{
			PlayerPrefs.SetString("Objective", "Kill 4 Hunters");
			var panel = (GameFailScript)ShowPanel(typeof(GameFailScript));
			Assert.Equal("Kill 4 Hunters", panel.objText.text);
			// The fail panel freezes time at 0.00001 and logs "Level 6 failed" with a LevelFail
			// interstitial.
			Assert.Equal(0.00001f, Time.timeScale);
			Assert.Equal(new[] { "LevelFail" }, MelrovikAds.Interstitials);
			Assert.Contains("Level 6 failed", MelrovikAds.ScreensLogged);
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void PausePanelFreezesTimeAsksAdAndResumeHidesIt()
		{
			var panel = (PauseScript)ShowPanel(typeof(PauseScript));
			Assert.True(panel.gameObject.activeSelf);
			Assert.Equal(0.000001f, Time.timeScale);
			Assert.Equal(new[] { "Pause" }, MelrovikAds.Interstitials);

			// Resume hides the panel and restores time to 1. By then two clicks are recorded, one
			// from PauseButtonClick and one from resume.
			panel.ResumeButtonClick();
			Assert.False(panel.gameObject.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(2, root.audio.played.Count);
		}

		[Theory]
		[InlineData(typeof(GameCompleteScript))]
		[InlineData(typeof(GameFailScript))]
		[InlineData(typeof(PauseScript))]
		public void PanelsAskNoAdOnceAdsAreRemoved(Type type)
		{
			// With Ads saved as 1, each panel still freezes time but requests no interstitial. The
			// bound of 0.001 covers both freeze values.
			PlayerPrefs.SetInt("Ads", 1);
			ShowPanel(type);
			Assert.True(Time.timeScale < 0.001f);
			Assert.Empty(MelrovikAds.Interstitials);
		}

		[Theory]
		[InlineData(typeof(GameCompleteScript), "MainMenu", "Loading,MainMenu")]
		[InlineData(typeof(GameCompleteScript), "Restart", "Level3")]
		[InlineData(typeof(GameFailScript), "MainMenu", "Loading,MainMenu")]
		[InlineData(typeof(GameFailScript), "Restart", "Level3")]
		[InlineData(typeof(PauseScript), "MainMenu", "Loading,MainMenu")]
		[InlineData(typeof(PauseScript), "Restart", "Level3")]
		public void PanelButtonsRestoreTimeAndLoadTheirScene(Type type, string button, string scenes)
		{
			MonoBehaviour panel = ShowPanel(type);
			Assert.True(Time.timeScale < 0.001f);
			// Cleared so that the single click counted afterward belongs to the button, not to
			// showing the panel.
			root.audio.played.Clear();

			// The button name becomes "<name>ButtonClick". MainMenu passes through Loading, while
			// Restart reloads Level3 directly. Level3 heads the expected list because ShowPanel
			// already loaded it.
			panel.SendMessage(button + "ButtonClick");
			Assert.Equal(1f, Time.timeScale);
			Assert.Single(root.audio.played);
			Host.Step(2);
			Assert.Equal(("Level3," + scenes).Split(','), Host.LoadedScenes);
		}

		[Theory]
		[InlineData("likeItButton", 1, "Like It Button Click")]
		[InlineData("notNowButton", 0, "Not Now Button Click")]
		[InlineData("bugButton", 0, "Bug Button Click ")]
		public void RateUsButtonsSaveTheAnswerHideThePanelAndOpenTheStoreOrTheMail(string button, int rateus, string logged)
		{
			Host.Platform = RuntimePlatform.Android;
			RateusScript panel = null;
			Host.Build(() =>
			{
				root = Make("Canvas", typeof(AudioSource));
				panel = Make("RateUs").AddComponent<RateusScript>();
				panel.transform.parent = root.transform;
			});
			Host.Step();

			// The handler named "<button>_OnClickListener" is sent by message, so one test body
			// covers all three buttons. The -1 default on the read proves rateus was written.
			panel.SendMessage(button + "_OnClickListener");
			Assert.Equal(rateus, PlayerPrefs.GetInt("rateus", -1));
			Assert.False(panel.gameObject.activeSelf);
			Assert.Single(root.audio.played);
			Assert.Equal(new[] { logged }, MelrovikAds.ScreensLogged);
			// Only Like It opens the store page for PACKAGE_NAME, and only Bug makes one Android
			// sendEmail call.
			Assert.Equal(button == "likeItButton" ? new[] { "market://details?id=" + AdNetworkID_Android.PACKAGE_NAME } : new string[0], Host.OpenedUrls);
			Assert.Equal(button == "bugButton" ? 1 : 0, Host.AndroidCalls.Count(c => c.EndsWith(".sendEmail(Feedback, com.example.busgame, 1.0, feedback@studio.example)")));
		}

		[Fact]
		public void TapToPlayOpensLevelSelection()
		{
			// A bare PlayClick object, with no collider or camera in the scene, is clicked at
			// (400, 240) and opens level selection.
			Host.Build(() => Make("Tap To Play", typeof(PlayClick)));
			Host.Step();
			Host.Click(400, 240);
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
			Assert.Empty(Host.Errors);
		}
	}
}
