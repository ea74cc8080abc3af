/*
 * In Awake, before other scripts' Start, shows the selected pack's texture, moves this object to
 * the selected level's spawn point and activates that level's content; on quit it notifies the ad
 * SDK.
 */
using UnityEngine;

public class ShowSelectedBusScript : MonoBehaviour {

	public Transform textures;
	public Transform levels;
	public Transform spawns;
	private int selectedBus = 0;
	
	// Use this for initialization
	void Awake () {

		LevelSelectionScript levelSel = new LevelSelectionScript ();
		levelSel.GetLevelData ();

		// PackSelected is 1-based, so pack 2 activates textures child 1.
		selectedBus = PlayerPrefs.GetInt ("PackSelected");
		textures.GetChild (selectedBus-1).gameObject.SetActive (true);

		Transform tr = spawns.GetChild (PlayerPrefs.GetInt ("Selected Level", 1) - 1);

		transform.position = tr.position;
		transform.eulerAngles = tr.eulerAngles;

		levels.GetChild (PlayerPrefs.GetInt("Selected Level",1) - 1).gameObject.SetActive (true);
	}

	void OnApplicationPause(bool pause)
	{
	}
	void OnApplicationResume()
	{
	}


	void OnApplicationQuit() 
	{
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		SelteMex.MelrovikAds.onApplicationQuit ();
	
	}


}
