/*
 * Shows the level picker. On start it makes sure one level is unlocked and shows a lock over every
 * level past the saved unlock count. Each click is raycast against the pictures, the dialog's
 * close control and the back button. An unlocked pick saves its scene index and loads it, and a
 * locked pick swaps the back and video buttons for the locked-level dialog.
 */
using UnityEngine;

public class LevelSelectionSceneScript : MonoBehaviour {

	public  AudioClip sound_touch;
	RaycastHit hit;
	public GameObject[] LevelPictures;
	public GameObject levelLockedDialogue;
	public GameObject[] Locks;
	public GameObject Backbutton;
	public GameObject loading;
	
	int totalLevels = 20;
	int unlockedLevels;
	public GameObject VideoButton;
	int selectedLevel;
	void Start ()
	{
		PlayerPrefs.SetInt("ChartBoastPart",1);

		PlayerPrefs.SetInt("ChartBoastPart",1);
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run stores 1 and level 0
		// becomes playable.
		if(PlayerPrefs.GetInt("levels")== 0)
		{
			PlayerPrefs.SetInt("levels",1);
		
		}
		unlockedLevels = PlayerPrefs.GetInt("levels");
		LevelLockDisplay(unlockedLevels);	
		
 	SelteMex.MelrovikAds.logScreen("LevelSelection");
	VideoButton.GetComponent<DialogButton>().TouchDown_Click_Event += VideoButtonClickListener;
	}

	public void VideoButtonClickListener(GameObject Sender)
	{
		SelteMex.MelrovikAds.logScreen("WatchVideo");
	}
	// Update is called once per frame
	void Update () 
	{

		
		if(Input.GetKeyUp(KeyCode.Escape)){
            
            Application.LoadLevel(0);
        }		
		
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{	
			
			if (Physics.Raycast (ray,out hit))
			{
				for(int i =0;i<LevelPictures.Length; i++)
				{
					if(hit.collider.gameObject==LevelPictures[i].gameObject)
					{	
						CheckLevelLocked(i);
					}
				}
			}	
			
			if(Physics.Raycast (ray,out hit) && hit.collider.gameObject==levelLockedDialogue.transform.GetChild(0).gameObject)
			{
				Debug.Log ("dissappear");
				audio.PlayOneShot(sound_touch);
				levelLockedDialogue.SetActive(false);
				Backbutton.SetActive(true);
				VideoButton.SetActive(true);
			}
			
			if(Physics.Raycast (ray,out hit) && hit.collider.gameObject==Backbutton)
			{
				audio.PlayOneShot(sound_touch);
				Application.LoadLevel(0);
			}	
		}
		
	}

	public void sound_click()
	{
			audio.PlayOneShot(sound_touch);
	}
	
	public void CheckLevelLocked(int temp)
	{
		audio.PlayOneShot(sound_touch);
		print("temp : " + temp + " Unlocked : " + unlockedLevels );
		// Set whenever picture 1 is clicked, even if that level turns out to be locked.
		if(temp == 1)
		{
			PlayerPrefs.SetString("selected_car", "boat2");
		}

		// Level indices start at 0, so with unlockedLevels 3 pictures 0 to 2 are playable.
		if(temp < unlockedLevels)
		{
            SelteMex.MelrovikAds.logScreen("selectedLevel" + temp);
            // The +4 maps a picture index to a build index: picture 0 loads scene 4, and picture
            // 19 loads scene 23.
            PlayerPrefs.SetInt("level",temp+4);
			PlayerPrefs.Save();
			loading.SetActive(true);

            Application.LoadLevel(PlayerPrefs.GetInt("level"));	
		}
		else
		{
			Backbutton.SetActive(false);
			VideoButton.SetActive(false);
			levelLockedDialogue.SetActive(true);
		}
	}
	public void LevelLockDisplay(int temp)
	{
		// Locks below the count are left as the scene has them, and every index from the count
		// upward is switched on.
		for(int i= temp;i<Locks.Length;i++)
		{
			Locks[i].SetActive(true);
		}	
	}	

	public void incentivizeUsers()
	{
		PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP") + 100);
	}

	void OnApplicationQuit()
	{
		SelteMex.MelrovikAds.onApplicationQuit();
	}
	
	private void onApplicationPause(bool isPaused)
	{
		
	}
	private void onApplicationResume(bool isPaused)
	{
		
	}
}
