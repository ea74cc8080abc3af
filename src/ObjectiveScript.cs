/*
 * Sets up the objective screen for the 1-based level stored in PlayerPrefs. It shows that level's
 * text and dialog, and stores the objective text and counts for later scenes, such as the fail
 * screen. Start sets GameConstants.sceneToLoad and goes through the Loading scene, while Back
 * returns to level selection.
 */
using UnityEngine;
using UnityEngine.UI;
public class ObjectiveScript : MonoBehaviour {

	private int selectedLevel = 0;

	public Transform objectiveDialogs;
	private string[] missionObjectives = {"Pick 10 Policemen", "Find Gold Chest", "Kill 4 Hunters", "Kill 6 Fishermen", "Find 3 Gold Chest", "Destroy 3 Boats", "Destroy 6 Boats", "Destroy 6 Jet Skis", "Destroy 9 Jet Skis", "Kill 15 Fishermen"};
	/// <summary>
	/// These arrays are indexed in step with missionObjectives, so all three need one entry per
	/// level, ten in all.
	/// </summary>
	private int[] busStops = {1,1,4,6,3,3,6,6,9,15};
	private int[] passengers = {10,0,0,0,0,0,0,0,0,0};

	// Use this for initialization
	void Start () {

		Text objectiveText = transform.FindChild ("Objective Text").GetComponent<Text>();
		selectedLevel = PlayerPrefs.GetInt("Selected Level",1);
		// Level 3 maps to index 2, which gives "Kill 4 Hunters" with 4 bus stops and 0 passengers;
		// a level outside 1 to 10 throws.
		objectiveText.text = missionObjectives[selectedLevel-1];

		PlayerPrefs.SetString("Objective", missionObjectives[selectedLevel-1]);

		PlayerPrefs.SetInt("Bus Stops Count", busStops[selectedLevel-1]);
		PlayerPrefs.SetInt("Passengers Count", passengers[selectedLevel-1]);

		ShowObjDialog();
		SelteMex.MelrovikAds.logScreen("ObjectiveScene");
	}
	
	public void ShowObjDialog()
	{	
		// Hides every dialog except the one at selectedLevel-1, which keeps whatever active state
		// the scene gave it.
		for(int i=0;i<objectiveDialogs.childCount;i++)
		{
			if(selectedLevel-1 != i)
				objectiveDialogs.GetChild(i).gameObject.SetActive(false);
		}		
	}

	public void StartButtonClick()
	{
		audio.Play();
		Destroy(GameObject.Find("Music"));
		GameConstants.sceneToLoad="Level"+selectedLevel;
		SelteMex.MelrovikAds.logScreen("Load Level "+GameConstants.sceneToLoad);
		Application.LoadLevel("Loading");
	}
	public void BackButtonClick()
	{
		audio.Play();
		Application.LoadLevel("LevelSelectionScene");
	}
	void OnApplicationQuit() 
	{
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		SelteMex.MelrovikAds.onApplicationQuit ();
	
	}	
}
