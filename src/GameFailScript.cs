/*
 * Shows the stored objective, logs the failure and nearly freezes time. The buttons restore normal
 * time, play the root's click sound, and then either reload the current level or go to the main
 * menu through the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFailScript : MonoBehaviour {

	public Text objText;
	// Use this for initialization
	void Start () {

		objText.text = PlayerPrefs.GetString("Objective");

		SelteMex.MelrovikAds.logScreen("Level "+Application.loadedLevel+" failed");
		
		if(PlayerPrefs.GetInt("Ads",0)!=1){
			ShowAds();
		}

		Time.timeScale = 0.00001f;
			}
	
	public void MainMenuButtonClick()
	{
			// timeScale stays set across scene loads, so it is reset to 1 before leaving this
			// screen.
			Time.timeScale = 1;
		transform.root.audio.Play ();
		
		GameConstants.sceneToLoad="MainMenu";		
		Application.LoadLevel ("Loading");
	}
	public void RestartButtonClick()
	{
		Time.timeScale = 1;
		SelteMex.MelrovikAds.logScreen("Level "+Application.loadedLevel+" Failed Restart");
		transform.root.audio.Play ();
		Application.LoadLevel (Application.loadedLevel);
	}
	public void ShowAds()
	{
		AlternateAdCall.CallInterstitialAd("LevelFail");
	}
}
