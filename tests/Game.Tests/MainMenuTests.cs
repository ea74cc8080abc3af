/*
 * Builds a MainMenu scene around MainMenuScript and its music, remove-ads, loading and rate-us
 * objects. It checks the menu buttons, the back key, the saved Ads flag and the remove-ads
 * purchase through what Host, SelteMex.MelrovikAds and OnePF.OpenIAB record. FillMainMenu wires
 * the scene. OpenMainMenu adds the in-app purchases object with the remove-ads SKU, loads the
 * scene and runs one frame, so the menu's start-up has run before a test reads its state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MainMenuTests : Play
	{
		MainMenuScript menu;
		GameObject loadingImage, removeAds;

		void FillMainMenu()
		{
			// Music is a prefab instance, and the start test expects this same object to live on
			// into BusSelectionScene.
			GameObject music = Host.Prefab(Make("Music", typeof(AudioSource)));
			removeAds = Make("RemoveAds");
			loadingImage = Make("LoadingImg");
			loadingImage.SetActive(false);
			menu = Make("MainMenu", typeof(AudioSource)).AddComponent<MainMenuScript>();
			menu.music = music;
			menu.removeAdsButton = removeAds;
			menu.LoadingImg = loadingImage;
			menu.rateUsDialog = Make("RateUs");
			menu.rateUsDialog.SetActive(false);
		}

		[Fact]
		public void StartShowsLoadingAndOpensBusSelectionAfterTwoSecondsKeepingTheMusic()
		{
			Host.Scene("MainMenu", FillMainMenu);
			Host.Load("MainMenu");
			Host.Step(3);
			GameObject music = GameObject.Find("Music");
			Assert.NotNull(music);

			menu.StartButtonClick();
			Assert.True(loadingImage.activeSelf);
			// StartButtonClick requests exactly one interstitial, under LevelSelection, before the
			// scene changes.
			Assert.Equal(new[] { "LevelSelection" }, SelteMex.MelrovikAds.Interstitials);
			// The scene change lands between 1.9 s and 2.1 s after the click.
			Host.Run(1.9f);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Host.Run(0.2f);

			Assert.Equal("BusSelectionScene", Application.loadedLevelName);
			Assert.Equal(2, Application.loadedLevel);
			// Unity's bool conversion says the music object survived while the loading image was
			// destroyed with the old scene.
			Assert.True(music);
			Assert.Same(music, GameObject.Find("Music"));
			Assert.False(loadingImage);
		}
			void OpenMainMenu()
		{
			Host.Scene("MainMenu", () =>
			{
				FillMainMenu();
				Make("InApp").AddComponent<TorlaRa.AndroidInAppPurchases>().SKUs = new[] { "com.example.busgame.removeads" };
			});
			Host.Load("MainMenu");
			Host.Step();
		}

		[Fact]
		public void ButtonsOpenBusSelectionAndTheStoreAndSocialPages()
		{
			OpenMainMenu();
			Assert.True(SelteMex.MelrovikAds.initialised);
			Assert.Null(SelteMex.MelrovikAds.InitData);
			menu.LikeItButton_OnClickListener();
			// Liking sets rateus to 1, which keeps the rate-us panel closed on later returns.
			Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
			menu.FBlikeButton_OnClickListener();
			menu.MoreButton_OnClickListener();
			Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.busgame", "https://www.facebook.com/ExampleStudio",
				"https://play.google.com/store/apps/developer?id=Example+Studio" }, Host.OpenedUrls);
			Assert.Equal(new[] { "MainMenu", "FBLike" }, SelteMex.MelrovikAds.ScreensLogged);

			menu.BusButton_OnClickListener();
			// Four clicks above give four played sounds.
			Assert.Equal(4, menu.audio.played.Count);
			Host.Step();
			Assert.Equal("BusSelectionScene", Application.loadedLevelName);
		}

		[Theory]
		[InlineData(true, 0, true)]
		[InlineData(true, 1, false)]
		[InlineData(false, 0, false)]
		public void RateUsPanelOpensOnReturnFromALevelUntilLiked(bool fromLevel, int rateus, bool shown)
		{
			PlayerPrefs.SetInt("rateus", rateus);
			GameConstants.wasInGamePlay = fromLevel;
			OpenMainMenu();
			Assert.Equal(shown, menu.rateUsDialog.activeSelf);
			// Opening the menu always clears the flag, shown or not.
			Assert.False(GameConstants.wasInGamePlay);
		}

		[Theory]
		[InlineData(RuntimePlatform.Android, 1)]
		[InlineData(RuntimePlatform.WindowsEditor, 0)]
		public void BackKeyAsksForTheExitAdOnAndroid(RuntimePlatform platform, int ads)
		{
			Host.Platform = platform;
			OpenMainMenu();
			// Key down alone requests nothing; the exit ad comes on key up, and only on Android.
			Host.KeyDown(KeyCode.Escape);
			Host.Step();
			Assert.Empty(SelteMex.MelrovikAds.ExitAds);
			Host.KeyUp(KeyCode.Escape);
			Host.Step();
			Assert.Equal(ads, SelteMex.MelrovikAds.ExitAds.Count(p => p == "MainMenu"));
		}

		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void SavedAdsFlagHidesTheRemoveAdsButtonAndSkipsTheScreenLog(int ads)
		{
			PlayerPrefs.SetInt("Ads", ads);
			OpenMainMenu();
			Assert.Equal(ads == 0, removeAds.activeSelf);
			// Ads = 1 hides the remove-ads button and skips logging the MainMenu screen.
			Assert.Equal(ads == 0, SelteMex.MelrovikAds.ScreensLogged.Contains("MainMenu"));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void RemoveAdsPurchaseGrantsOnlyWhenPaid(bool paid)
		{
			if (paid)
				OnePF.OpenIAB.StoreAnswersPaid = sku => true;
			OpenMainMenu();
			menu.RemoveAdsButton();

			Assert.Equal(new[] { "com.example.busgame.removeads" }, OnePF.OpenIAB.PurchaseRequests);
			Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("Ads"));
			Assert.Equal(!paid, removeAds.activeSelf);
			Assert.Equal(paid, SelteMex.MelrovikAds.areAllAdsRemoved());
			menu.StartButtonClick();
			// A paid purchase also stops the interstitial on start.
			Assert.Equal(paid ? 0 : 1, SelteMex.MelrovikAds.Interstitials.Count);
		}
	}
}
