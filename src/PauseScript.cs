/*
 * Drives the pause panel. Pausing plays the root's click sound, nearly stops time, shows this
 * panel and, unless the Ads preference is 1, requests an interstitial. Every other button first
 * resets timeScale to 1, because that value stays set across scene loads.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void PauseButtonClick()
	{
		transform.root.audio.Play ();
		Time.timeScale=0.000001f;
		transform.gameObject.SetActive(true);

		if(PlayerPrefs.GetInt("Ads",0)!=1)
			AlternateAdCall.CallInterstitialAd("Pause");
	}

	public void ResumeButtonClick()
	{
		transform.root.audio.Play ();
				Time.timeScale=1;
		transform.gameObject.SetActive(false);
	}
	public void MainMenuButtonClick()
	{
		transform.root.audio.Play ();
				Time.timeScale=1;
		GameConstants.sceneToLoad="MainMenu";		
		Application.LoadLevel("Loading");
	}
	public void RestartButtonClick()
	{
		transform.root.audio.Play ();
				Time.timeScale=1;
		Application.LoadLevel(Application.loadedLevel);
	}
}
