/*
 * Drives the main menu scene. Start sets up looping menu music, wires the Play button, pulses it
 * with iTween and may open the rating dialog. Update raycasts each mouse press against the scene
 * objects to open the driving-style panel, save the steering or tilt choice, or toggle music
 * volume. OnGUI draws the rating dialog only while it is shown, and its two button handlers close
 * it and release MainMenuSceneScript.disableButtons.
 */
using UnityEngine;
using ChartboostSDK;
 
public class MainMenuSceneScript1 : MonoBehaviour
{
public static bool disableButtons=false;
	
private RateUsDialog rateusDialog = null;
	void OnApplicationQuit()
	{

	}
		
	/// <summary>
	/// Writes a level count of 20, sets car1 through car4 to 1 and sets the unlock_all flag, then
	/// saves PlayerPrefs so the values persist at once.
	/// </summary>
	void UnlockAll()
	{
		PlayerPrefs.SetInt("levels", 20);

		for (int i = 1; i <=4; i++)
			PlayerPrefs.SetInt ("car"+i, 1);

		PlayerPrefs.SetInt("unlock_all", 1);
		
		PlayerPrefs.Save();
	}

	
	public Texture2D background_mainMenu;
	public Texture2D mainMenu_logo;
	public GUISkin skin_mainmenu_music, skin_mainmenu_sound;	
	public GUISkin skin_mainmenu_play, skin_mainmenu_coinshop, skin_mainmenu_help, skin_mainmenu_more, skin_mainmenu_topapps, skin_mainmenu_feedback;
	bool trig;
	float time;
	public AudioClip sound_touch;
	
	void Start()
	{
				if (Application.platform == RuntimePlatform.Android)
				{
				}
		if (PlayerPrefs.GetInt ("steering")==0){
			PlayerPrefs.SetInt ("steering",0);
		}
		if (PlayerPrefs.GetInt ("steering")==1){
			PlayerPrefs.SetInt ("steering",1);
		}
		// Looping menu music is added as a new AudioSource on this object, so this object carries
		// at least one AudioSource.
		mainmenuSource = gameObject.AddComponent<AudioSource>();
		mainmenuSource.clip = Menubackground;
		mainmenuSource.loop = true;
		mainmenuSource.playOnAwake = true;
		mainmenuSource.rolloffMode = AudioRolloffMode.Linear;
		audio.Play();
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
		{
		}
		
		MainMenuSceneScript.disableButtons=false;
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		
		rateusDialog = null;
		rateusDialog = new RateUsDialog();
		
		rateusDialog.RateUs_Button_Later_OnClick += RateUs_Button_Later_OnClick;
		rateusDialog.RateUs_Button_Sure_OnClick += RateUs_Button_Sure_OnClick;
		
		// The rating prompt appears only when the stored counter is exactly 2. It is reset to 0
		// here so the prompt shows once per time the counter reaches 2, and menu buttons stay
		// blocked until a dialog button is pressed.
		if (PlayerPrefs.GetInt("rateus", 0) == 2 && PlayerPrefs.GetInt("rateus", 0) != -1)
		{
			PlayerPrefs.SetInt("rateus", 0);
			time = Time.time;
			rateusDialog.Show();
			MainMenuSceneScript.disableButtons = true;
		}
		


		
		if (PlayerPrefs.GetInt ("music",1) == 1) {
		}

		if (PlayerPrefs.GetInt ("sound", 1) == 1) {
		}
		
		PlayerPrefs.SetInt("ads", 1);
		PlayerPrefs.Save();
		// Only the Play button gets a handler here; the other buttons are only looked up.
		GameObject.Find("PlayButton").GetComponent<Button>().TouchDown_Click_Event += Play_ButtonClick;
		PlayButton = GameObject.Find ("PlayButton");
		FeedbackButton = GameObject.Find ("FeedbackButton");
		MoreButton = GameObject.Find ("MoreButton");
		TopappsButton = GameObject.Find ("TopappsButton");
		leaderboard = GameObject.Find ("LeaderBoard");
		// Fades the Play button to half alpha over one second and back, looping without end.
		iTween.FadeTo(PlayButton,iTween.Hash("alpha", 0.5f,"time",1.0f,"looptype",iTween.LoopType.pingPong));
		
		int sk=PlayerPrefs.GetInt("MMCB");
		PlayerPrefs.SetInt("MainMenuChartboost",0);
		if(PlayerPrefs.GetInt("MainMenuChartboost")==0)
		{
			Debug.Log("No CB");
		}
		else
		if(PlayerPrefs.GetInt("MainMenuChartboost")==1){
			ChartboostSDK.CBExternal.showInterstitial(CBLocation.Default);
			PlayerPrefs.SetInt("MainMenuChartboost",0);
		}

	}
	/// <summary>
	/// Rocks the Play button to 10 degrees on z and back over two seconds with a bounce ease,
	/// looping.
	/// </summary>
	public void f1()
	{
		iTween.RotateTo(PlayButton.transform.gameObject,iTween.Hash("rotation",new Vector3(0,0,10),"time",2.0f,"easetype",iTween.EaseType.easeInOutBounce,"looptype",iTween.LoopType.pingPong));
	}
	private void Play_ButtonClick()
	{
		print("check click");
		audio.PlayOneShot(sound_touch);
		Application.LoadLevel(1);
	}
	private void Feedback_ButtonClick()
	{
		audio.PlayOneShot (sound_touch);
	}
	private void button_Leaderboard()
	{
		Play_ButtonClickSound();
	}
	private void More_ButtonClick()
	{
		Play_ButtonClickSound();
		Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
	}
	private void Store_ButtonClick()
	{
		Play_ButtonClickSound();
		Application.LoadLevel (3);
		
	}
	private void Topapps_ButtonClick()
	{
		Play_ButtonClickSound();
	}


	
	private  bool musicMuted;
	RaycastHit hit;
	 public Sprite OffImage;
public Sprite OnImage;
  public GameObject drivingstyle, tilt, steering, settings;
  public GameObject MusicButton;
    /// <summary>
    /// Each frame casts a ray from the mouse position, but it acts only on the frame the button
    /// goes down and only if the ray hits a collider.
    /// </summary>
    void Update()
	{
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hit) && Input.GetMouseButtonDown(0))
		{

			if(hit.collider.gameObject==settings)
			{
			
				drivingstyle.SetActive(true);
			MainMenuSceneScript.disableButtons=true;
			}
			if(hit.collider.gameObject==steering)
			{
				// Steering value 0 means wheel steering and 1 means tilt; both choices close the
				// panel and unblock the menu buttons.
				PlayerPrefs.SetInt("steering",0);
				MainMenuSceneScript.disableButtons=false;
				drivingstyle.SetActive(false);
			}
			if(hit.collider.gameObject==tilt)
			{
				PlayerPrefs.SetInt("steering",1);
				MainMenuSceneScript.disableButtons=false;
				drivingstyle.SetActive(false);
			}

			if(hit.collider.gameObject== MusicButton)
			{
				// The first tap shows OnImage and sets volume 0, and
				// the next tap restores volume 1 with OffImage. The first AudioSource on this
				// object is the one changed.
				if(!musicMuted)
				{
					MusicButton.GetComponent<SpriteRenderer>().sprite=OnImage;
					transform.GetComponent<AudioSource>().volume=0;
					musicMuted=true;
				}else{
					MusicButton.GetComponent<SpriteRenderer>().sprite= OffImage;
					transform.GetComponent<AudioSource>().volume=1;
					musicMuted=false;
				}
			}
		}
		
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
		}
	}
	void OnGUI(){
		
		// While the dialog is shown, the GUI is turned back on just before the dialog draws, so
		// the dialog gets input.
		if(rateusDialog != null && rateusDialog.isShown)
		{
			GUI.enabled = false;
		}
		
		if(rateusDialog != null && rateusDialog.isShown)
		{
			GUI.enabled = true;
			rateusDialog.OnGUI();
		}
	
	
	}
	
	
	void Play_ButtonClickSound()
	{
		audio.PlayOneShot(sound_touch);
	}
	
	
	void RateUs_Button_Sure_OnClick()
	{
		// A stored value of -1 marks the player as having rated; Start shows the dialog only at 2.
		PlayerPrefs.SetInt("rateus", -1);
		PlayerPrefs.Save();
		rateusDialog.Hide();
		Play_ButtonClickSound();
		MainMenuSceneScript.disableButtons=false;
		Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
		
	}


	void RateUs_Button_Later_OnClick()
	{
		rateusDialog.Hide();
		Play_ButtonClickSound();
		MainMenuSceneScript.disableButtons=false;
	}
		public AudioSource mainmenuSource;
		public Texture2D light1;
		public AudioClip Menubackground,soundvocal;

		private GameObject PlayButton;
        private GameObject FeedbackButton;
		private GameObject MoreButton;
		private GameObject TopappsButton;
		private GameObject leaderboard;
}
