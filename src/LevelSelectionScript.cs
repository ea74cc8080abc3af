/*
 * Drives the level picker. On start it reads how many levels are unlocked from PlayerPrefs and
 * reveals those level buttons. A level click saves the chosen level, then copies that level's
 * objective, stop count, passenger count and time limit from four parallel arrays into PlayerPrefs
 * before loading the Loading scene. The arrays share one index, level number minus one, so each
 * must hold one entry per level.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {
	
	int totalUnlockedLevels;
	public GameObject watchAdsButton;
	public Transform objectiveDialogs;

	int selectedLevel;

	string[] missionObjectives=new string[] {"Pick up worker and drop him at construction area.",
		"construction needed in the city , pick up the workers and lead them towards location.",
		"Pick up workers and help them locate the construction area.",
		"construction needed in the city , pick up the workers and lead them towards location.",
		"Pick up workers and help them locate the construction area. 5",
		"Pick up Cops and drop them at Police Station 6",
		"Pick up Cops and drop them at Crime Scene 7",
		"Pick up Cops and drop them at Police Station",
		"Pick up Cops and drop them at Accident Scene",
		"Pick up Cops and drop them at Police Station"};
	


	int[] busStops = new int [] {1,1,2,1,1,3,1,4,2,5}; 
	
	int[] passengers = new int[] {1,2,4,3,1,6,3,7,5,11};

	int[] time = new int[] {300,300,320,320,280,205,220,220,210,280};

	void Start ()
	{
		// Defaults to 1 when nothing is saved, so a fresh install has only the first level open.
		totalUnlockedLevels=PlayerPrefs.GetInt("Levels Unlocked",1); 
		CheckUnlockedLevels();

		#region TENLOGIX_ADS
		//  Log Screen. Mandatory for campaign analysis.
		SelteMex.TenlogixAds.logScreen("Level Selection Scene"); //analytics..

		//  Display Banner.
		SelteMex.TenlogixAds.getBanner("LevelSelection",SelteMex.TenlogixAds.BannerTopLeftPosition, true);//banner on
		#endregion

	}
	
	
	void Update () 
	{
		
	}
	
	void CheckUnlockedLevels()
	{
		Transform LevelsHolder=this.transform.FindChild("Levels");
		// Starts at child 1 and stops at child 9, and child 0 is left as is. With 3 levels
		// unlocked, children 1 and 2 have their first child hidden.
		for(int i=1; i<10; i++)
		{
			if(i<totalUnlockedLevels)
			{
				Transform Level=LevelsHolder.GetChild(i);
				Level.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
	
	void ButtonsAnimation()
	{
		Transform LevelsHolder=this.transform.FindChild("Levels");
		for(int i=0; i<10; i++)
		{
			float _yPos;
			// Lays ten buttons out in rows of four, four and two: children 0 to 3 go to local y
			// 144, children 4 to 7 to -23, and children 8 and 9 to -185.
			if(i<=3){_yPos=144;}
			else if(i<=7){_yPos=-23;}
			else{_yPos=-185;}
			iTween.MoveTo(LevelsHolder.GetChild(i).gameObject,iTween.Hash("y",_yPos, "time",0.4f,"islocal",true));
		}
	}

	public void WatchAdButtonClick()
	{
		#region LOGIX_ADS
		SelteMex.TenlogixAds.logScreen("WatchVideo");
		#endregion
	}
	
	public void BackButtonClick()
	{
		audio.Play();
		Application.LoadLevel("MainMenu");
	}

	public void LevelButtonClick(int levelNum)
	{
		
		#region TENLOGIX_ADS
		// Call Interstitial
		SelteMex.TenlogixAds.getInterestitial("Loading");//ad on
		#endregion

		audio.Play();
		// The interstitial above is requested before this check, so clicks on locked levels still
		// request it.
		if(levelNum > totalUnlockedLevels)
			return;

		print ("lecell is ?? "+levelNum);
		
		selectedLevel=levelNum;
		
		PlayerPrefs.SetInt("Selected Level",levelNum);
		
		GetLevelData();
						
		Destroy(GameObject.FindGameObjectWithTag("Music"));

		GameConstants.sceneToLoad="Level1";                  
		Application.LoadLevel("Loading");
	}
	
	public void GetLevelData()
	{
		// Reads the level back from PlayerPrefs rather than from the argument, so LevelButtonClick
		// must save it first. A level outside 1 to 10 indexes past the arrays. Level 6 gives 3
		// stops, 6 passengers and 205 seconds.
		selectedLevel=PlayerPrefs.GetInt("Selected Level",1);

		PlayerPrefs.SetInt("Selected Level",selectedLevel);
		PlayerPrefs.SetString("Objective",missionObjectives[selectedLevel-1]);
		PlayerPrefs.SetInt("Bus Stops Count",busStops[selectedLevel-1]);
		PlayerPrefs.SetInt("Passengers Count",passengers[selectedLevel-1]);
		
		PlayerPrefs.SetInt("Level Time",time[selectedLevel-1]);
	}
   
    public void incentivizeUsers()
    {
        PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP") + 100);
    }


	#region TENLOGIX_ADS

	void OnApplicationPause (bool pause)
	{  
		
	}
	
	void OnApplicationResume ()
	{
		
	}
	
	void OnApplicationQuit()
	{
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
		SelteMex.TenlogixAds.onApplicationQuit();
	}
	#endregion

  
}
