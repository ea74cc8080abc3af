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
			GameObject music = Host.Prefab(Make("Music", typeof(AudioSource)));
			removeAds = Make("RemoveAds");
			loadingImage = Make("LoadingImg");
			loadingImage.SetActive(false);
			menu = Make("MainMenu", typeof(AudioSource)).AddComponent<MainMenuScript>();
			menu.music = music;
			menu.removeAdsButton = removeAds;
			menu.LoadingImg = loadingImage;
			menu.rateUsDialog = Make("RateUs");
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
			Assert.Equal(new[] { "LevelSelection" }, SelteMex.MelrovikAds.Interstitials);
			Host.Run(1.9f);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Host.Run(0.2f);

			Assert.Equal("BusSelectionScene", Application.loadedLevelName);
			Assert.Equal(2, Application.loadedLevel);
			Assert.True(music);
			Assert.Same(music, GameObject.Find("Music"));
			Assert.False(loadingImage);
		}
	}
}
