using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class UnityAdsSample : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ShowUnityVideo()
	{
		StartCoroutine (ShowAdWhenReady ());
	}

	IEnumerator ShowAdWhenReady() {
		while (!Advertisement.isReady ())
			yield return null;

		Advertisement.Show ();
	}

}
