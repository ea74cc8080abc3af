/*
 * Shows the saved objective text on start, logs the current level index as a screen name, and
 * reports application quit to the same helper.
 */
using UnityEngine;
using UnityEngine.UI;
using SelteMex;

public class ShowObjectiveText : MonoBehaviour {
	public Text objText;
	// Use this for initialization
	void Start () {
		objText.text = PlayerPrefs.GetString ("Objective");
		MelrovikAds.logScreen("Level " + Application.loadedLevel);
	}

  void OnApplicationQuit() 
    {
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
        MelrovikAds.onApplicationQuit();
    }
}
