/*
 * Runs the main menu scene: it starts looping menu music, may show a rate-us dialog, handles
 * raycast clicks on the settings, steering, tilt and music objects, and sets up the ads SDK from
 * the network handler callbacks. The static disableButtons flag is shared with
 * MainMenuButtonScript. It is raised while the rate-us dialog or the driving-style panel is open
 * and lowered when either one closes. OnGUI draws the dialog while it is shown.
 */
using SelteMex;
using UnityEngine;
using TorlaRa;

public class MainMenuSceneScript : PELDERIXNetworkHandlerDelegate
{	
    /// <summary>
    /// Static, so its value outlives a scene load. Start clears it, so a new menu opens unblocked
    /// unless the rate-us dialog is shown.
    /// </summary>
    public static bool disableButtons = false;
	
    private RateUsDialog rateusDialog;

    public Texture2D background_mainMenu, mainMenu_logo;
	public GUISkin skin_mainmenu_music;
	public GUISkin skin_mainmenu_sound;
	public GUISkin skin_mainmenu_play;
	public GUISkin skin_mainmenu_coinshop;
	public GUISkin skin_mainmenu_help;
    public GUISkin skin_mainmenu_more;
    public GUISkin skin_mainmenu_topapps;
	public GUISkin skin_mainmenu_feedback;
	bool trig;
	public AudioClip sound_touch;
	public AudioSource mainmenuSource;
	public Texture2D light1;
	public AudioClip Menubackground;
	public AudioClip soundvocal;
	private float time;
	private GameObject PlayButton;
	private GameObject FeedbackButton;
	private GameObject MoreButton;
	private GameObject TopappsButton;
	private GameObject leaderboard;
	public GameObject drivingstyle;
	public GameObject tilt;
	public GameObject steering;
	public GameObject settings;

    public GameObject MusicButton;
	public Sprite OffImage;
	public Sprite OnImage;
	private bool musicMuted;
    private int HeyZap;
	
	
	


	RaycastHit hit;
	
	private void UnlockAll()
	{
		// 20 matches the level count in LevelSelectionSceneScript, so every picture index from 0
		// to 19 passes its unlock check.
		PlayerPrefs.SetInt("levels", 20);
		
		// Marks car1 through car4 as owned.
		for(var i = 1; i <= 4; i++)
			PlayerPrefs.SetInt("car" + i, 1);
		
		PlayerPrefs.SetInt("unlock_all", 1);
		PlayerPrefs.Save();
	}
	
	void Start() {
		print ("object name "+ gameObject.name);
        HeyZap = PlayerPrefs.GetInt("Heyzap", 0);
		if(PlayerPrefs.GetInt("steering") == 0){
			PlayerPrefs.SetInt("steering",0);}
		
		if(PlayerPrefs.GetInt("steering") == 1) {
			PlayerPrefs.SetInt("steering",1);}

		mainmenuSource = transform.gameObject.AddComponent<AudioSource>();
		mainmenuSource.clip = Menubackground;
		mainmenuSource.loop=true;
		mainmenuSource.playOnAwake=true;
		mainmenuSource.rolloffMode=AudioRolloffMode.Linear;
		audio.Play();
		
		disableButtons = false;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        rateusDialog = null;
        rateusDialog = new RateUsDialog();
        rateusDialog.RateUs_Button_Later_OnClick += RateUs_Button_Later_OnClick;
        rateusDialog.RateUs_Button_Sure_OnClick += RateUs_Button_Sure_OnClick;

        // The dialog appears only when the saved value is exactly 2. The value is set back to 0
        // here, so the next menu load does not show it again unless the value returns to 2.
        if(PlayerPrefs.GetInt("rateus", 0) == 2 && PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            PlayerPrefs.SetInt("rateus", 0);
            time = Time.time;
            rateusDialog.Show();
            disableButtons = true;
        }

        PlayerPrefs.SetInt("ads",1);
        PlayerPrefs.Save();


		// Only the Button's touch-down event is hooked here, so Play_ButtonClick loads scene 1 the
		// moment the play button is pressed.
		GameObject.Find("PlayButton").GetComponent<Button>().TouchDown_Click_Event+=Play_ButtonClick;
		PlayButton = GameObject.Find("PlayButton");
		FeedbackButton = GameObject.Find("FeedbackButton");
		MoreButton = GameObject.Find("MoreButton");
		TopappsButton = GameObject.Find("TopappsButton");
		leaderboard = GameObject.Find("LeaderBoard");

		// Ping-pongs the play button's alpha toward 0.5 over one second per leg, with no end.
		iTween.FadeTo(PlayButton,iTween.Hash("alpha",0.5f,"time",1.0f,"looptype",iTween.LoopType.pingPong));
	}

	public void f1()
	{
			iTween.RotateTo((PlayButton.transform).gameObject,iTween.Hash("rotation",new Vector3(0,0,10),"time",2.0f,"easetype",iTween.EaseType.easeInOutBounce,"looptype",iTween.LoopType.pingPong));
	}
	
	void Play_ButtonClick()
	{
		print ("check click");
        audio.PlayOneShot(sound_touch);
		Application.LoadLevel(1);
	}
	
	void Feedback_ButtonClick()
	{
        audio.PlayOneShot(sound_touch);
	}

	void button_Leaderboard()
	{
		Play_ButtonClickSound();
	}

	void More_ButtonClick()
	{
		Play_ButtonClickSound();
		Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
	}
	
	void Store_ButtonClick()
	{
        Play_ButtonClickSound();
		Application.LoadLevel(3);
	}
	
	void Topapps_ButtonClick()
	{
		 Play_ButtonClickSound();              	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            MelrovikAds.getExitAd("MainMenu");
		}
		
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast (ray,out hit))
			{
				// The settings object opens the driving-style panel and blocks the menu buttons.
				// Steering stores 0 and tilt stores 1 in the "steering" pref, and either choice
				// closes the panel and unblocks the buttons.
				if (hit.collider.gameObject==settings) {
									drivingstyle.SetActive(true);
									disableButtons = true;
							}

							if (hit.collider.gameObject==steering) {
									PlayerPrefs.SetInt ("steering", 0);
									disableButtons = false;
									drivingstyle.SetActive(false);
							}

							if (hit.collider.gameObject==tilt) {
									PlayerPrefs.SetInt ("steering", 1);
									disableButtons = false;
									drivingstyle.SetActive(false);
							}

						    if (hit.collider.gameObject==MusicButton) {
						        // musicMuted starts false, so the first click silences the
						        // AudioSource returned by GetComponent and shows OnImage. The next
						        // click restores volume 1 and OffImage.
						        if (!musicMuted) {
						                    MusicButton.GetComponent<SpriteRenderer>().sprite=OnImage;
						                    GetComponent<AudioSource> ().volume = 0;
						                    musicMuted = true;					
						        }
						        else
						            {
						                   MusicButton.GetComponent<SpriteRenderer>().sprite=OffImage;
						                    GetComponent<AudioSource> ().volume = 1;
						                    musicMuted = false;	
						            }
						    }
				}
		
		}
	}

    void OnGUI()
    {
        if (rateusDialog != null && rateusDialog.isShown == true)
        {
            GUI.enabled = false;
        }

        if (rateusDialog != null && rateusDialog.isShown == true)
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
        // -1 is stored and saved before the market page opens, so the choice is kept even though
        // the app leaves for the store.
        PlayerPrefs.SetInt("rateus", -1);
        PlayerPrefs.Save();
        rateusDialog.Hide();
        Play_ButtonClickSound();
        disableButtons = false;

        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
    }

    void RateUs_Button_Later_OnClick()
    {
        // Later only hides the dialog and unblocks the buttons, and "rateus" stays at the 0
        // written in Start.
        rateusDialog.Hide();
        Play_ButtonClickSound();
        disableButtons = false;
    }


    /// <summary>
    /// A failed call still initialises the ads SDK, passing null in place of the fetched data.
    /// </summary>
    public override void NetworkCallFailure(string errorMsg)
    {
        MelrovikAds.init(null);
    }

    public override void NetworkCallSuccess(string data)
    {
        MelrovikAds.init(data);
    }

    void OnApplicationQuit()
    {
        MelrovikAds.onApplicationQuit();
    }

    private void onApplicationPause(bool isPaused)
    {

    }
    private void onApplicationResume(bool isPaused)
    {

    }
}
