/*
 * Counts the level's time limit down once a second, reading it from PlayerPrefs, and shows it as
 * minutes and seconds. At zero it opens the game over dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {

	public Text timerText;
	public GameObject gameOverDialog;
	
	float timeOfLevel;
	int currentLevel;
	bool IsGameStarted;
	// Use this for initialization
	void Start () 
	{
			// A missing key gives 1, which ends the game on the first tick.
			timeOfLevel=PlayerPrefs.GetInt("Level Time",1);
		InvokeRepeating("GameTimer",0,1);
		
	}
	
	void GameTimer()
	{
		// The first tick runs at once and subtracts before display, so a 300 second limit first
		// shows 4:59. A value of 125 seconds reads 2:05.
		timeOfLevel-=1;
		if(timeOfLevel>0){
			timerText.text = ToMiutesSeconds((int)timeOfLevel);
		}
		else if(timeOfLevel<=0)
		{
			gameOverDialog.SetActive(true);
			CancelInvoke();
		
			GameObject.Find("UnityAds").SendMessage("ShowUnityVideo",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	string ToMiutesSeconds(int time) {
        int minutes = time/ 60;
        int seconds = time % 60;
        return ""+minutes+":"+seconds.ToString("00");
    }
}
