// Plays the host's part for the main menu: it builds what the MainMenu scene holds, runs frames, presses
// Start as the scene's UI button does, runs two seconds more and prints what the game did.
using System;
using UnityEngine;

class Program
{
	static void Main()
	{
		Host.Echo = false;
		MainMenuScript menu = null;
		Host.Scene("MainMenu", () =>
		{
			GameObject music = Host.Prefab(new GameObject("Music", typeof(AudioSource)));
			GameObject loading = new GameObject("LoadingImg");
			loading.SetActive(false);
			menu = new GameObject("MainMenu", typeof(AudioSource)).AddComponent<MainMenuScript>();
			menu.music = music;
			menu.removeAdsButton = new GameObject("RemoveAdsButton");
			menu.rateUsDialog = new GameObject("RateUsDialog");
			menu.LoadingImg = loading;
		});
		Host.Load("MainMenu");
		Host.Step(5);
		Console.WriteLine("Scene: " + Application.loadedLevelName + ", screens logged: " + string.Join(", ", SelteMex.MelrovikAds.ScreensLogged));

		menu.StartButtonClick();
		Host.Run(2f);
		Console.WriteLine("Interstitials asked: " + string.Join(", ", SelteMex.MelrovikAds.Interstitials));
		Console.WriteLine("Loaded: " + Application.loadedLevelName + " (build index " + Application.loadedLevel + ")");
		Console.WriteLine("Music kept: " + (GameObject.Find("Music") != null));
	}
}
