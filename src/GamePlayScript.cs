/*
 * Runs one level of a vehicle-driving game in Unity, from the level intro through pause menus to
 * the end-of-level screen. Start reads the loaded scene index and the "selected_car" preference,
 * builds per-level time tables, loads sounds, creates timer objects and attaches its button
 * handlers to new dialog objects. Each frame, Update refreshes the countdown text, turns the
 * camera for the inside views, sends Escape to the pause handler and raycasts mouse clicks against
 * the end-screen buttons. SetGameOverWithCrash ends the level as a crash (0), a completion (1) or
 * a time-out (2), and writes cash, stars, best time and unlock progress to PlayerPrefs. Pausing
 * and resuming change Time.timeScale, the game timer, every AudioListener and a Pause message sent
 * to the selected vehicle.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;



public class GamePlayScript : MonoBehaviour {
	public GameObject ObjRoller;
	public GameObject ObjPainter;

	/// <summary>
	/// Car1, Car2 and DummyEx are the vehicles that CarChange switches between. When boat1 is
	/// switched out, DummyEx is placed at Car1's last position and rotation.
	/// </summary>
	public GameObject Car1;
	public GameObject Car2;
	public GameObject DummyEx;

	/// <summary>
	/// Static pause flag. It is set by the pause-button handler and cleared by ResumeGame. While it
	/// is true, both camera-button handlers ignore clicks and the pause handler refuses a second
	/// pause.
	/// </summary>
	public static bool GamePaused;
	/// <summary>
	/// Activated by StartCameraHelp two seconds after Start.
	/// </summary>
	public GameObject CameraMovement;
	/// <summary>
	/// isDocked selects which camera-toggle branch runs. isDockedInside makes Update copy Base's
	/// rotation onto the camera instead of the vehicle's.
	/// </summary>
	public bool isDocked;
	public bool isDockedInside;
	public GameObject Base;

	public Vector3 OutsidePosition;

	/// <summary>
	/// Rebuilt in Start. Its OnGUI runs first in this class's OnGUI, and its pause-button event is
	/// routed to MainMenu_Button_Pause_OnClick.
	/// </summary>
	public GameGUI gameGUI;
	/// <summary>
	/// Set to 1 in Awake.
	/// </summary>
	public int AnimationMode;
	
	/// <summary>
	/// Countdown created by CreateGameTimer in Start with a duration of four times the level's
	/// worst time. It is paused and resumed with the game, and its elapsed time drives the timer
	/// text and the end-of-level scoring.
	/// </summary>
	private GameTimer gameTimer;

	/// <summary>
	/// Template objects that Start creates and then deactivates. CreateGameTimer clones the
	/// game-timer template, and DecreaseLife passes the plain timer template to the life-bar
	/// animation.
	/// </summary>
	private GameObject prefab_timer;
	private GameObject prefab_game_timer;

	private GUISkin skin_font;


	/// <summary>
	/// These flags are static, so they keep their values when LoadLevel reloads the same scene.
	/// ResetGame clears them at the start of each Start. isGameOver blocks Escape-to-pause and
	/// stops the timer text updates.
	/// </summary>
	public static bool isGameOver;
	public static bool isGamePaused;
	public static bool isCrashed;

	/// <summary>
	/// The vehicle whose object name matches the "selected_car" preference among objects tagged
	/// "Boats". All pause, start and stop messages go to its components.
	/// </summary>
	public GameObject selectedCar;

	public Camera MainCamera;
	private SmoothFollow smoothFollowScript;

	private Boat boat;

	ArrayList cars_array;

	/// <summary>
	/// After ResetGame, totalcash comes from "cash", but Start overwrites it with "score".
	/// totalcoins holds the latest count reported through Coin_Tick. isGameStarted becomes true in
	/// f2 and gates the pause button.
	/// </summary>
	private int totalcash;
	int totalcoins;
	private int highscore;
	private int level;
	private bool isGameStarted;

	/// <summary>
	/// True while the inside camera view is active. Each camera toggle flips it.
	/// </summary>
	public bool CameraClick;

	private GamePauseDialog pauseDialog;
	private GameOverDialog gameOverDialog;
	private ConfirmationExitDialog exitDialog;
	private ConfirmationRestartDialog restartDialog;
	/// <summary>
	/// SpritesheetAnimation component added to this object. While it is active, OnGUI draws "x"
	/// followed by the life count next to it.
	/// </summary>
	private SpritesheetAnimation lifebar;
	private Texture2D bg_transparent;

	/// <summary>
	/// Static life count. Its default of 5 is replaced in setup for scenes 9 to 23, and
	/// DecreaseLife lowers it.
	/// </summary>
	public static int life = 5;
	public GameObject loading;
	public GameObject CameraButton;
    public GameObject InsideCamera;

	public GameObject GameOverDialogue;
	public Sprite timeup;
	public Sprite crashed;
	public Sprite Completed;
	public GameObject Cashshow;
	public GameObject Timeshow;
	public GameObject Mainmenu;
	public GameObject Restart;
	public GameObject Next;
	public Camera hcamera;
	/// <summary>
	/// Raycast result reused each frame by Update's click test.
	/// </summary>
	RaycastHit hit;
	/// <summary>
	/// The first ignition in f1 goes through the PlayIgnition coroutine, which clears this flag.
	/// Later calls play the clip directly.
	/// </summary>
	public bool Car1Ignition = true;
	private int totalCars = 5 ;

	/// <summary>
	/// Popup that CalculateMoney scales up and then hides when cash is deducted.
	/// </summary>
	public GameObject deductionMoney;

	[HideInInspector] public static bool StopSteer;

	private Texture2D levelName;
	private GameObject coin;
	private CoinScript coinScript;
	private GameObject ObjTar;

	/// <summary>
	/// Start calls this first so that a reloaded level does not inherit game-over, paused or
	/// crashed state from the static fields. The totalcash read here from "cash" is replaced later
	/// in Start by the "score" value.
	/// </summary>
	private void ResetGame()
	{
		isGameOver = false;
		isGamePaused = false;
		isCrashed = false;
		totalcash = PlayerPrefs.GetInt("cash", 0);
		totalcoins = 0;
		isGameStarted =	false;
	}
    public GameObject leaderBoard;
    public GameObject submitScore;
    public Camera Maincam;
    /// <summary>
    /// After four seconds, activates ObjTar, switches the preference to boat2, enables Car2's
    /// CarController, sets Detection.TruckDone on Car2 and hides the pause button.
    /// </summary>
    IEnumerator Level5Boat2()
    {
        yield return new WaitForSeconds(4);
        ObjTar.SetActive(true);
        PlayerPrefs.SetString("selected_car", "boat2");
        Car2.GetComponent<CarController>().enabled = true;
        Car2.GetComponent<Detection>().TruckDone = true;
        GameGUI.HidePauseButton();
    }



    /// <summary>
    /// Ends after a four-second wait without doing anything else.
    /// </summary>
    IEnumerator Level6Boat2()
    {
        yield return new WaitForSeconds(4);
    }
    /// <summary>
    /// Awake runs before Start, so "selected_car" is always "boat1" when Start looks up the
    /// vehicle. Both branches store boat1, and scenes Level5, Level8 and Level11 also start
    /// Level6Boat2. It also stores 1 in "MMCB".
    /// </summary>
    private void Awake()
    {
        if (UnityEngine.Application.loadedLevelName == "Level5" || UnityEngine.Application.loadedLevelName == "Level8" || 
            UnityEngine.Application.loadedLevelName == "Level11")
        {
            PlayerPrefs.SetString("selected_car", "boat1");
            StartCoroutine(Level6Boat2());
        }

        else
        {
            PlayerPrefs.SetString("selected_car", "boat1");
        }


        AnimationMode = 1;
        PlayerPrefs.SetInt("MMCB", 1);
    }
    /// <summary>
    /// After a zero-second wait, deactivates the object named "GameTimer(Clone)", which is the name
    /// Instantiate gives the copy made in CreateGameTimer.
    /// </summary>
    IEnumerator Kill_GP_Timer()
    {
        yield return new WaitForSeconds(0);
        GameObject.Find("GameTimer(Clone)").SetActive(false);
    }
	/// <summary>
	/// Repeats most of Start's setup and can be called again later. Unlike Start, it destroys the
	/// previous timer templates before recreating them, activates the found vehicle, adds an
	/// AudioSource only if none exists, creates no game timer and vibrates the device at the end.
	/// The first Level_BestTime entry here is 300, while Start uses 15.
	/// </summary>
	public void ResetAll()
    {
        PlayerPrefs.SetInt("mode", 1);
        luggageColl.rotateCam = false;
        level = UnityEngine.Application.loadedLevel;
        // All three tables are indexed by scene index minus 4, so scene 4 reads entry 0. For
        // example, scene 7 reads Level_WorstTime[3] = 32, and "gametime" becomes 4 × 32 = 128.
        Level_BestTime = new int[] { 300, 18, 20, 23, 18, 18, 25, 20, 26, 19, 34, 42, 30, 42, 42, 32, 23, 28, 44, 34 };
        Level_WorstTime = new int[] { 40, 25, 37, 32, 32, 65, 70, 38, 22, 70, 50, 50, 60, 120, 120, 120, 60, 60, 120, 120 };
        CoinDelay_Array = new int[] { 10, 10, 10, 10, 10, 17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27 };
        
        string car = PlayerPrefs.GetString("selected_car");
        UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
        PlayerPrefs.SetFloat("gametime", 4 * Level_WorstTime[level - 4]);
        sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));//car1 sound
        sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
        sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
        sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
        sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
        sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
        sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

        // GameObject.Find returns an active object with the given name. The loop only assigns
        // selectedCar when a tagged object has that exact name.
        GameObject[] boats = GameObject.FindGameObjectsWithTag("Boats");
        foreach (GameObject Element in boats)
        {
            if (Element.name == car)
            {
                print("name ??  of car" + car);
                selectedCar = GameObject.Find(car);
            }
        }
        selectedCar.SetActive(true);

        // Moves this object to the vehicle's position so the AudioSource, set to linear rolloff
        // below, plays from where the vehicle is.
        this.transform.position = selectedCar.transform.position;

        if (!GetComponent<AudioSource>())
            this.gameObject.AddComponent(typeof(AudioSource));
        this.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;

        cars_array = new ArrayList();
        totalcash = PlayerPrefs.GetInt("score", 0);
        totalcoins = 0;
        PlayerPrefs.SetInt("car1", 1);


        // The old templates are destroyed so repeated setup calls do not leave extra timer objects
        // in the scene.
        Destroy(prefab_timer);
        Destroy(prefab_game_timer);
        prefab_timer = new GameObject("Timer");
        prefab_timer.AddComponent("Timer");

        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");
        prefab_game_timer.SetActive(false);
        prefab_timer.SetActive(false);


        // Each dialog is a new instance with fresh handler subscriptions. Replacing the fields
        // means earlier instances are no longer drawn or updated through them.
        gameGUI = new GameGUI();
        gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);


        gameOverDialog = new GameOverDialog();
        gameOverDialog.Button_Restart_OnClick += new GameOverDialog.OnClickEvent(Button_Restart_OnClick);
        gameOverDialog.Button_MainMenu_OnClick += new GameOverDialog.OnClickEvent(Button_MainMenu_OnClick);
        gameOverDialog.Button_Next_OnClick += new GameOverDialog.OnClickEvent(Button_Next_OnClick);
        gameOverDialog.Audio_Star += new GameOverDialog.OnClickEvent(Audio_Star);

        pauseDialog = new GamePauseDialog();
        pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
        pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
        pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);

        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
        exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);

        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
        restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);

        // The component is added only if the field is still empty, and then read back into the
        // field.
        if (!lifebar)
            this.transform.gameObject.AddComponent("SpritesheetAnimation");
        lifebar = (SpritesheetAnimation)this.transform.gameObject.GetComponent("SpritesheetAnimation");
        lifebar.SetActive(false);

        // Scenes 9 to 13 get 5 lives and scenes 14 to 23 get 3; other scenes keep the current
        // static value. For example, scene 15 gives life = 3.
        if (level > 8 && level <= 23)
        {
            life = 5;
            if (level > 13)
            {
                life = 3;
            }
        }


        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
        this.transform.tag = "GamePlay";
        // The level-name label slides to getX(0.2). When the tween finishes, iTween calls f1 on
        // this object, which starts the ignition and the timer.
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX(.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", this.transform.gameObject));
        skin_font.label.fontSize = (int)Utils.getY(20);

        // Scales the loading object's x position by 480/800 and the screen aspect. For example, x
        // = 100 on a 1920×1080 screen gives 100 × 480 / 800 = 60, and 60 × 1920 / 1080 ≈ 106.7.
        float tx = loading.transform.localPosition.x * 480 / 800 * Screen.width / Screen.height;
        loading.transform.localPosition = new Vector3(tx, loading.transform.localPosition.y, loading.transform.localPosition.z);

        iPhoneUtils.Vibrate();
    }


    /// <summary>
    /// Same setup as ResetAll. CarChange calls it after switching the preference to boat3 or boat4,
    /// so the new vehicle becomes selectedCar and the dialogs and timers are rebuilt. The boat1
    /// check has an empty body.
    /// </summary>
    public void Roller()
    {

        PlayerPrefs.SetInt("mode", 1);
        luggageColl.rotateCam = false;
        level = UnityEngine.Application.loadedLevel;
        Level_BestTime = new int[] { 300, 18, 20, 23, 18, 18, 25, 20, 26, 19, 34, 42, 30, 42, 42, 32, 23, 28, 44, 34 };
        Level_WorstTime = new int[] { 40, 25, 37, 32, 32, 65, 70, 38, 22, 70, 50, 50, 60, 120, 120, 120, 60, 60, 120, 120 };
        CoinDelay_Array = new int[] { 10, 10, 10, 10, 10, 17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27 };
        string car = PlayerPrefs.GetString("selected_car");
        UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
        PlayerPrefs.SetFloat("gametime", 4 * Level_WorstTime[level - 4]);
        sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));//car1 sound
        sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
        sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
        sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
        sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
        sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
        sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

        if (PlayerPrefs.GetString("selected_car").Equals("boat1"))
        {
        }

        GameObject[] boats = GameObject.FindGameObjectsWithTag("Boats");
        foreach (GameObject Element in boats)
        {
            if (Element.name == car)
            {
                selectedCar = GameObject.Find(car);
            }
        }
        selectedCar.SetActive(true);

        this.transform.position = selectedCar.transform.position;

        if (!GetComponent<AudioSource>())
            this.gameObject.AddComponent(typeof(AudioSource));
        this.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;

        cars_array = new ArrayList();
        totalcash = PlayerPrefs.GetInt("score", 0);
        totalcoins = 0;
        PlayerPrefs.SetInt("car1", 1);


        Destroy(prefab_timer);
        Destroy(prefab_game_timer);
        prefab_timer = new GameObject("Timer");
        prefab_timer.AddComponent("Timer");

        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");
        prefab_game_timer.SetActive(false);
        prefab_timer.SetActive(false);


        gameGUI = new GameGUI();
        gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);


        gameOverDialog = new GameOverDialog();
        gameOverDialog.Button_Restart_OnClick += new GameOverDialog.OnClickEvent(Button_Restart_OnClick);
        gameOverDialog.Button_MainMenu_OnClick += new GameOverDialog.OnClickEvent(Button_MainMenu_OnClick);
        gameOverDialog.Button_Next_OnClick += new GameOverDialog.OnClickEvent(Button_Next_OnClick);
        gameOverDialog.Audio_Star += new GameOverDialog.OnClickEvent(Audio_Star);

        pauseDialog = new GamePauseDialog();
        pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
        pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
        pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);

        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
        exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);

        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
        restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);

        if (!lifebar)
            this.transform.gameObject.AddComponent("SpritesheetAnimation");
        lifebar = (SpritesheetAnimation)this.transform.gameObject.GetComponent("SpritesheetAnimation");
        lifebar.SetActive(false);

        if (level > 8 && level <= 23)
        {
            life = 5;
            if (level > 13)
            {
                life = 3;
            }
        }


        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
        this.transform.tag = "GamePlay";
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX(.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", this.transform.gameObject));
        skin_font.label.fontSize = (int)Utils.getY(20);

        float tx = loading.transform.localPosition.x * 480 / 800 * Screen.width / Screen.height;
        loading.transform.localPosition = new Vector3(tx, loading.transform.localPosition.y, loading.transform.localPosition.z);

        iPhoneUtils.Vibrate();
    }

    /// <summary>
    /// Same setup as Roller, except that it first deactivates the object named "trailer0" before
    /// looking up the vehicle.
    /// </summary>
    public void Tipper()
    {

        PlayerPrefs.SetInt("mode", 1);
        luggageColl.rotateCam = false;
        level = UnityEngine.Application.loadedLevel;
        Level_BestTime = new int[] { 300, 18, 20, 23, 18, 18, 25, 20, 26, 19, 34, 42, 30, 42, 42, 32, 23, 28, 44, 34 };
        Level_WorstTime = new int[] { 40, 25, 37, 32, 32, 65, 70, 38, 22, 70, 50, 50, 60, 120, 120, 120, 60, 60, 120, 120 };
        CoinDelay_Array = new int[] { 10, 10, 10, 10, 10, 17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27 };
        string car = PlayerPrefs.GetString("selected_car");
        UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
        PlayerPrefs.SetFloat("gametime", 4 * Level_WorstTime[level - 4]);
        sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));//car1 sound
        sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
        sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
        sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
        sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
        sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
        sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

        if (PlayerPrefs.GetString("selected_car").Equals("boat1"))
        {
        }
        GameObject.Find("trailer0").SetActive(false);
        GameObject[] boats = GameObject.FindGameObjectsWithTag("Boats");
        foreach (GameObject Element in boats)
        {
            if (Element.name == car)
            {
                selectedCar = GameObject.Find(car);
            }
        }
        selectedCar.SetActive(true);

        this.transform.position = selectedCar.transform.position;

        if (!GetComponent<AudioSource>())
            this.gameObject.AddComponent(typeof(AudioSource));
        this.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;

        cars_array = new ArrayList();
        totalcash = PlayerPrefs.GetInt("score", 0);
        totalcoins = 0;
        PlayerPrefs.SetInt("car1", 1);


        Destroy(prefab_timer);
        Destroy(prefab_game_timer);
        prefab_timer = new GameObject("Timer");
        prefab_timer.AddComponent("Timer");

        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");
        prefab_game_timer.SetActive(false);
        prefab_timer.SetActive(false);


        gameGUI = new GameGUI();
        gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);


        gameOverDialog = new GameOverDialog();
        gameOverDialog.Button_Restart_OnClick += new GameOverDialog.OnClickEvent(Button_Restart_OnClick);
        gameOverDialog.Button_MainMenu_OnClick += new GameOverDialog.OnClickEvent(Button_MainMenu_OnClick);
        gameOverDialog.Button_Next_OnClick += new GameOverDialog.OnClickEvent(Button_Next_OnClick);
        gameOverDialog.Audio_Star += new GameOverDialog.OnClickEvent(Audio_Star);

        pauseDialog = new GamePauseDialog();
        pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
        pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
        pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);

        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
        exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);

        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
        restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);

        if (!lifebar)
            this.transform.gameObject.AddComponent("SpritesheetAnimation");
        lifebar = (SpritesheetAnimation)this.transform.gameObject.GetComponent("SpritesheetAnimation");
        lifebar.SetActive(false);

        if (level > 8 && level <= 23)
        {
            life = 5;
            if (level > 13)
            {
                life = 3;
            }
        }


        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
        this.transform.tag = "GamePlay";
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX(.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", this.transform.gameObject));
        skin_font.label.fontSize = (int)Utils.getY(20);

        float tx = loading.transform.localPosition.x * 480 / 800 * Screen.width / Screen.height;
        loading.transform.localPosition = new Vector3(tx, loading.transform.localPosition.y, loading.transform.localPosition.z);

        iPhoneUtils.Vibrate();
    }

    /// <summary>
    /// Waits two seconds, then activates CameraMovement.
    /// </summary>
    IEnumerator StartCameraHelp(){
        yield return new WaitForSeconds(2);
        CameraMovement.SetActive(true);
    }
    /// <summary>
    /// After four seconds, enables the Rotation component on the object named boat4.
    /// </summary>
    IEnumerator SteeringDelayBoat3()
    {
        yield return new WaitForSeconds(4);
        GameObject.Find("boat4").GetComponent<Rotation>().enabled = true;
    }

    /// <summary>
    /// Advances the selected vehicle by one step per call, because the checks form an else-if chain
    /// starting at boat4. boat1 swaps Car1 for DummyEx without changing the preference. boat2
    /// becomes boat3 and boat3 becomes boat4, both followed by Roller. boat4 only disables both
    /// vehicles' controls.
    /// </summary>
    public void CarChange()
    {
        if (PlayerPrefs.GetString("selected_car").Equals("boat4"))
        {

            Car1.GetComponent<Rotation>().enabled = false;
            Car1.GetComponent<CarController>().enabled = false;
            Car2.GetComponent<Rotation>().enabled = false;
            Car2.GetComponent<CarController>().enabled = false;
            MainCamera.SendMessage("CameraSwitchBoat4");

        }
        else if (PlayerPrefs.GetString("selected_car").Equals("boat3"))
        {

            Car1.GetComponent<Rotation>().enabled = false;
            Car1.GetComponent<CarController>().enabled = false;
            Car2.GetComponent<Rotation>().enabled = false;
            Car2.GetComponent<CarController>().enabled = false;
            MainCamera.SendMessage("CameraSwitchBoat4");
            PlayerPrefs.SetString("selected_car", "boat4");
            Roller();
        }
        else if (PlayerPrefs.GetString("selected_car").Equals("boat2"))
        {
            
            Car1.GetComponent<Rotation>().enabled = false;
            Car1.GetComponent<CarController>().enabled = false;
            Car2.GetComponent<Rotation>().enabled = false;
            Car2.GetComponent<CarController>().enabled = false;
            // Car2 is made kinematic so physics no longer moves it once its controls are off.
            Car2.rigidbody.isKinematic = true;
            DummyEx.SetActive(false);
            PlayerPrefs.SetString("selected_car", "boat3");
            MainCamera.SendMessage("CameraSwitchBoat3");
            Roller();

        }
        else if (PlayerPrefs.GetString("selected_car").Equals("boat1"))
        {
            Car1.GetComponent<Rotation>().enabled = false;
            Car1.GetComponent<CarController>().enabled = false;
            Car2.GetComponent<Rotation>().enabled = false;
            Car2.GetComponent<CarController>().enabled = false;
            MainCamera.SendMessage("CameraSwitchBoat4");
            Car1.SetActive(false);
            // DummyEx is activated and given Car1's position and rotation, so it appears where
            // Car1 was hidden.
            DummyEx.SetActive(true);
            DummyEx.transform.position = Car1.transform.position;
            DummyEx.transform.eulerAngles = Car1.transform.eulerAngles;
        }
    }
    /// <summary>
    /// Toggles Time.timeScale between 0 and 1. Unlike the pause handlers, it does not touch the
    /// game timer, the audio listeners or the pause flags.
    /// </summary>
    public void PauseCheck()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;

        }
        else
        {
            Time.timeScale = 0;
        }
    }
    /// <summary>
    /// Cleared in Start and set true when a crash ends the level.
    /// </summary>
    bool TalvonorGameover=false;
    /// <summary>
    /// ResetGame must run before anything reads the static flags. The coin subscription is made
    /// only if a CoinScript exists in the scene. The scene index sets the level, the label texture
    /// and the timer length, and isGameOver is cleared again at the end.
    /// </summary>
    private void Start()
    {
        TalvonorGameover = false;
        ResetGame();
        coinScript = FindObjectOfType<CoinScript>();
        if (coinScript)
            coinScript.Coin_Tick += Coin_Tick;
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        StartCoroutine(StartCameraHelp());
        PlayerPrefs.SetInt("mode", 1);
        luggageColl.rotateCam = false;
        level = UnityEngine.Application.loadedLevel;
        label = GameObject.Find("Label");
        print("current level ??"+level);
        GUITexture tt = (GUITexture)label.GetComponent(typeof(GUITexture));
        // The name texture is "Names/l" plus the scene index minus 3, so scene 5 loads "Names/l2".
        tt.texture = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));
        Level_BestTime = new int[] { 15, 18, 20, 23, 18, 18, 25, 20, 26, 19, 34, 42, 30, 42, 42, 32, 23, 28, 44, 34 };
        Level_WorstTime = new int[] { 40, 25, 37, 32, 32, 65, 70, 38, 22, 70, 50, 50, 60, 120, 120, 120, 60, 60, 120, 120 };
        CoinDelay_Array = new int[] { 10, 10, 10, 10, 10, 17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27 };
        levelName = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));
        string car = PlayerPrefs.GetString("selected_car");
        UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
        PlayerPrefs.SetFloat("gametime", 4 * Level_WorstTime[level - 4]);
        sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));//car1 sound
        sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
        sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
        sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
        sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
        sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
        sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

        

        GameObject[] boats = GameObject.FindGameObjectsWithTag("Boats");
        foreach (GameObject Element in boats)
        {
            if (Element.name == car)
            {
                selectedCar = GameObject.Find(car);
            }
        }

        // Adds an AudioSource without checking for an existing one, unlike ResetAll.
        this.gameObject.AddComponent(typeof(AudioSource));
        this.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;

        cars_array = new ArrayList();
        totalcash = PlayerPrefs.GetInt("score", 0);
        totalcoins = 0;
        PlayerPrefs.SetInt("car1", 1);


        prefab_timer = new GameObject("Timer");
        prefab_timer.AddComponent("Timer");

        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");
        // The template is deactivated only after cloning, so the clone made here starts active
        // while the template stays idle. For scene 4, Level_WorstTime[0] = 40 gives a 160-second
        // duration.
        gameTimer = CreateGameTimer(4 * Level_WorstTime[level - 4]);
        prefab_game_timer.SetActive(false);
        prefab_timer.SetActive(false);


        gameGUI = new GameGUI();
        gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);


        gameOverDialog = new GameOverDialog();
        gameOverDialog.Button_Restart_OnClick += new GameOverDialog.OnClickEvent(Button_Restart_OnClick);
        gameOverDialog.Button_MainMenu_OnClick += new GameOverDialog.OnClickEvent(Button_MainMenu_OnClick);
        gameOverDialog.Button_Next_OnClick += new GameOverDialog.OnClickEvent(Button_Next_OnClick);
        gameOverDialog.Audio_Star += new GameOverDialog.OnClickEvent(Audio_Star);

        pauseDialog = new GamePauseDialog();
        pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
        pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
        pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);

        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
        exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);

        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
        restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);

        // Added unconditionally, then read back into lifebar.
        this.transform.gameObject.AddComponent("SpritesheetAnimation");
        lifebar = (SpritesheetAnimation)this.transform.gameObject.GetComponent("SpritesheetAnimation");
        lifebar.SetActive(false);

        if (level > 8 && level <= 23)
        {
            life = 5;
            if (level > 13)
            {
                life = 3;
            }
        }


        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
        this.transform.tag = "GamePlay";
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX(.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", this.transform.gameObject));
        skin_font.label.fontSize = (int)Utils.getY(20);

        float tx = loading.transform.localPosition.x * 480 / 800 * Screen.width / Screen.height;
        loading.transform.localPosition = new Vector3(tx, loading.transform.localPosition.y, loading.transform.localPosition.z);

        isGameOver = false;
    }
	/// <summary>
	/// Extends the current level's worst time by a quarter of the whole seconds since load, then
	/// resets the timer to four times the new value. For example, worst 40 at 30.7 seconds gives
	/// (int)30.7 / 4 = 7, so the worst time becomes 47 and the duration 188. Update's countdown and
	/// the star thresholds read the same array entry, so they change too.
	/// </summary>
	public void setTime()
	{
		print ("Before : " + Level_WorstTime [level - 4]);
		Level_WorstTime [level - 4] = Level_WorstTime [level - 4] + (int)Time.timeSinceLevelLoad/4;
		gameTimer.SetTimeDuration(4 * Level_WorstTime[level - 4]);
		print ("After : " + Level_WorstTime [level - 4]);
	}
	/// <summary>
	/// Only acts while the inside view is on. It restores the follow camera and stops Update from
	/// copying Base's rotation.
	/// </summary>
	public void CameraChange()
	{
        if (CameraClick)
        {
            isDockedInside = false;
            MainCamera.SendMessage("EnableSmoothFollow");
            CameraClick = false;
        }
	}
    /// <summary>
    /// Only acts while the inside view is off. It jumps the camera to InsideCamera, stops following
    /// and marks the view as docked-inside.
    /// </summary>
    public void InsideViewSwitchOn()
    {
        if (!CameraClick)
        {
            isDockedInside = true;
            MainCamera.transform.position = InsideCamera.transform.position;
            MainCamera.SendMessage("DisableSmoothFollow");
            CameraClick = true;
        }
    }
	/// <summary>
	/// Toggles between the inside and follow views while not paused. The docked branch also sets
	/// isDockedInside, so Update aligns the camera to Base instead of to the vehicle.
	/// </summary>
	public void MyCameraButtonClicked()
	{
        if (!GamePaused)
        {
            if (isDocked == false)
            {
                if (CameraClick == false)
                {
                    MainCamera.transform.position = InsideCamera.transform.position;
                    MainCamera.SendMessage("DisableSmoothFollow");
                    CameraClick = true;
                }
                else
                {
                    MainCamera.SendMessage("EnableSmoothFollow");
                    CameraClick = false;
                }

            }
            else if (isDocked == true)
            {
                if (CameraClick == false)
                {
                    isDockedInside = true;
                    MainCamera.transform.position = InsideCamera.transform.position;
                    MainCamera.SendMessage("DisableSmoothFollow");
                    CameraClick = true;
                }
                else
                {
                    isDockedInside = false;
                    MainCamera.SendMessage("EnableSmoothFollow");
                    CameraClick = false;
                }
            }
        }
	}
	/// <summary>
	/// Same toggle as MyCameraButtonClicked, but it only acts when the selected vehicle is boat1.
	/// </summary>
	public void CameraButtonClickListener()
	{

        if (isDocked == false && !GamePaused && PlayerPrefs.GetString("selected_car").Equals("boat1"))
        {
            if(CameraClick == false)
            {
                MainCamera.transform.position = InsideCamera.transform.position;
                MainCamera.SendMessage("DisableSmoothFollow");
                CameraClick = true;
            }
            else
			{
                MainCamera.SendMessage("EnableSmoothFollow");
				CameraClick = false;
			}

        }
        else if (isDocked == true && !GamePaused && PlayerPrefs.GetString("selected_car").Equals("boat1"))
        {
            if(CameraClick == false)
			{
				isDockedInside = true;
                MainCamera.transform.position = InsideCamera.transform.position;
                MainCamera.SendMessage("DisableSmoothFollow");
				CameraClick = true;
			}
			else
			{
				isDockedInside = false;
                MainCamera.SendMessage("EnableSmoothFollow");
				CameraClick = false;
			}
        }
	}
	/// <summary>
	/// Turns off smooth follow three seconds after starting. The final two-second wait has no
	/// effect afterwards.
	/// </summary>
	IEnumerator Disable_SFforDock()
	{
        yield return new WaitForSeconds(3);
        MainCamera.SendMessage("DisableSmoothFollow");
        yield return new WaitForSeconds(2);
		
	}
	/// <summary>
	/// Called by iTween when the label arrives. It sends the label off-screen after a two-second
	/// delay, with f2 as the callback. Until then, the vehicle is told the game has not started.
	/// ResumeGame starts the timer and re-enables the audio listeners.
	/// </summary>
	public void f1()
	{
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX(2), "easetype", "easeInOutBack", "delay", 2f, "oncomplete", "f2", "oncompletetarget", this.transform.gameObject));
		if (Car1Ignition == true)
		{
			StartCoroutine(PlayIgnition());
		}
		else {
			this.audio.PlayOneShot(sound_ignition);		
		}
		

		selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);
		ResumeGame();


	}
	/// <summary>
	/// Plays the ignition clip after a zero-second wait and clears Car1Ignition, so later calls to
	/// f1 play the clip directly.
	/// </summary>
	IEnumerator PlayIgnition()
	{
		yield return new WaitForSeconds(0);
		this.audio.PlayOneShot(sound_ignition);
		Car1Ignition = false;

	}
	/// <summary>
	/// Called when the label leaves the screen. It lets the vehicle start, allows steering and sets
	/// isGameStarted, which enables the pause button.
	/// </summary>
	private void f2()
	{
		selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
		Rotation.stopsteer = true;
		isGameStarted = true;
	}

	/// <summary>
	/// Stores the count reported by CoinScript, replacing the old value instead of adding to it. At
	/// least one coin is needed for the box reward in SetGameOverWithCrash.
	/// </summary>
	private void Coin_Tick(int coins)
	{
		totalcoins = coins;
	}

	/// <summary>
	/// Called by the game-over dialog's star event to play the star clip.
	/// </summary>
	private void Audio_Star()
	{
		this.audio.PlayOneShot(sound_star);
	}

	/// <summary>
	/// Only scenes 9 to 23 use lives. A positive count is lowered by one and the life bar is
	/// animated. The method returns true once the count is zero or less. For example, life 1
	/// becomes 0 and returns true, and life 0 stays 0 and also returns true. Other scenes return
	/// false and leave life unchanged.
	/// </summary>
	private bool DecreaseLife()
	{
		if (level > 8 && level <= 23)
		{
			if (life > 0)
			{
				life--;
				lifebar.Animate(4, prefab_timer);
			}
			if (life <= 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The local level shadows the field and holds the "Selected Level" preference. A value of 3
	/// goes to MainMenu. Any other value is raised by one before LevelSelectionScene loads.
	/// </summary>
	private void Button_Next_OnClick()
	{
		Time.timeScale = 1;
		loading.SetActive(true);
		Play_ButtonClickSound();
		gameOverDialog.Hide();
        isGameOver = false;
        print("level name is !!! " + UnityEngine.Application.loadedLevelName);
		int level = PlayerPrefs.GetInt("Selected Level");
		if (level == 3)
		{
            UnityEngine.Application.LoadLevel("MainMenu");
		}
		else
		{
			PlayerPrefs.SetInt("Selected Level", PlayerPrefs.GetInt("Selected Level") + 1);
            UnityEngine.Application.LoadLevel("LevelSelectionScene");
		}
	}
    /// <summary>
    /// After game over, it reloads the current scene. Time.timeScale is reset to 1 first because
    /// the value carries over into the loaded scene. During a pause, it swaps the pause dialog for
    /// the restart confirmation instead.
    /// </summary>
    private void Button_Restart_OnClick()
    {
        Play_ButtonClickSound();
        if (isGameOver)
        {
            Time.timeScale = 1;
            loading.SetActive(true);
			gameOverDialog.Hide();
            gameTimer.Pause();
            StopGameObjects(false);
			isGameOver = false;
            isGameStarted = true;
            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
        }
        else
        {
            restartDialog.Show();
			pauseDialog.Hide();
            
        }

    }

	/// <summary>
	/// Confirmed restart. It restores time scale and steering, then reloads the current scene.
	/// </summary>
	private void Restart_Button_Yes_OnClick()
	{
        Time.timeScale = 1;
        loading.SetActive(true);
        Rotation.stopsteer = true;
		Play_ButtonClickSound();
        UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
	}
	
	/// <summary>
	/// Declined restart. It returns to the pause dialog.
	/// </summary>
	private void Restart_Button_No_OnClick()
	{
		Play_ButtonClickSound();
		restartDialog.Hide();
		pauseDialog.Show();
	}

    /// <summary>
    /// After game over, it updates the "rateus" counter, sets "ad_flag" to 2, saves and loads
    /// MainMenu. During a pause, it swaps the pause dialog for the exit confirmation.
    /// </summary>
    private void Button_MainMenu_OnClick()
    {
        Play_ButtonClickSound();
        if (isGameOver)
        {
            Time.timeScale = 1;
            loading.SetActive(true);

            // A stored value of -1 stops the counter. Any other value, including the default 0, is
            // increased by one.
            if (PlayerPrefs.GetInt("rateus", 0) != -1)
            {
                PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
            }

            PlayerPrefs.SetInt("ad_flag", 2);
            PlayerPrefs.Save();

            isGameOver = false;
            UnityEngine.Application.LoadLevel("MainMenu");
        }
        else
        {
            exitDialog.Show();
            pauseDialog.Hide();
        }
    }

	/// <summary>
	/// Reverses MainMenu_Button_Pause_OnClick. It restores time scale and steering, unpauses the
	/// vehicle, hides the dialog, and then ResumeGame restarts the timer, re-enables listeners and
	/// clears GamePaused.
	/// </summary>
	private void Button_Resume_OnClick()
	{
        Time.timeScale = 1;
		Play_ButtonClickSound();
        Rotation.stopsteer = true;
		StopGameObjects(false);
		pauseDialog.Hide();
        isGamePaused = false;
		ResumeGame();
	}
    /// <summary>
    /// Only acts after f2 has started the game and while not already paused; Escape in Update also
    /// comes here. It requests an interstitial ad, disables every AudioListener to silence the
    /// scene, pauses the timer and vehicle, and freezes time.
    /// </summary>
    private void MainMenu_Button_Pause_OnClick()
    {
        if (isGameStarted && !GamePaused)
        {
            SelteMex.MelrovikAds.logScreen("GamePaused");
            AlternateAdCall.CallInterstitialAd("Pause");
            Rotation.stopsteer = false;
            Play_ButtonClickSound();
			pauseDialog.Show();

            AudioListener[] _audioListener = (AudioListener[])FindObjectsOfType(typeof(AudioListener));
             foreach (AudioListener comp in _audioListener)
             {
                 comp.enabled = false;
             }

			isGamePaused = false;
			GamePaused = true;
		PauseGame();
        Time.timeScale = 0;
        }
    }

	/// <summary>
	/// Confirmed exit. It follows the same path as the game-over branch of Button_MainMenu_OnClick:
	/// it updates "rateus", sets "ad_flag" to 2, saves and loads MainMenu.
	/// </summary>
	private void Exit_Button_Yes_OnClick()
	{
        Time.timeScale = 1;
        loading.SetActive(true);
		Play_ButtonClickSound();
        if (PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
        }

        PlayerPrefs.SetInt("ad_flag", 2);
        PlayerPrefs.Save();

        isGameOver = false;
		UnityEngine.Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Declined exit. It returns to the pause dialog.
	/// </summary>
	private void Exit_Button_No_OnClick()
	{
		Play_ButtonClickSound();
		exitDialog.Hide();
		pauseDialog.Show();
	}
	
	/// <summary>
	/// Stops the countdown and sends Pause(true) to the vehicle's steering and controller
	/// components.
	/// </summary>
	private void PauseGame()
	{
        gameTimer.Pause();
        StopGameObjects(true);
	}
	/// <summary>
	/// Shows one child sprite of "Stars" per earned star, 0.4 seconds apart. For example, two stars
	/// reveal children 0 and 1 at 0.4 and 0.8 seconds.
	/// </summary>
	private IEnumerator ShowStars()
	{
		GameObject starsearned = GameObject.Find("Stars");
		int noOfStars = StarClass.numberOfStars;
		print(noOfStars + " : " + StarClass.numberOfStars);
		for (int i = 0; i < noOfStars; i++)
		{
			yield return new WaitForSeconds(0.4f);
			starsearned.transform.GetChild(i).transform.GetComponent<SpriteRenderer>().enabled = true;
		}

	}	
	/// <summary>
	/// Restarts the countdown, re-enables every AudioListener found and clears GamePaused.
	/// </summary>
	private void ResumeGame()
	{
        gameTimer.Resume();

        AudioListener[] _audioListener = (AudioListener[])FindObjectsOfType(typeof(AudioListener));
         foreach (AudioListener comp in _audioListener)
         {
             comp.enabled = true;
         }

		GamePaused = false;
	}

	/// <summary>
	/// The Pause message carries the flag to both the Rotation and CarController components on
	/// selectedCar.
	/// </summary>
	private void StopGameObjects(bool stop)
	{
		selectedCar.GetComponent("Rotation").SendMessage("Pause", stop);
		selectedCar.GetComponent("CarController").SendMessage("Pause", stop);
	}
	
	
	/// <summary>
	/// Only plays the click sound.
	/// </summary>
	private void RateUs_Button_Sure_OnClick()
	{
		Play_ButtonClickSound();
	}
	
	/// <summary>
	/// Only plays the click sound.
	/// </summary>
	private void Button_Continue_OnClick()
	{
		Play_ButtonClickSound();
	}
	/// <summary>
	/// The level-name object, found by the name "Label" in Start. Its arrival tween calls f1 and
	/// its departure tween calls f2.
	/// </summary>
	public GameObject label;

    /// <summary>
    /// Crash screen, shown three seconds after the crash. The cash text is
    /// (StarClass.timeOfMissionCompleted + 1) × 20, so a stored time of 4 shows 100. The time text
    /// shows whole seconds since the level loaded.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
        Cashshow.SetActive(true);
        GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
        GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);
        GameOverDialogue.transform.GetChild(2).transform.localPosition = new Vector3(1.1f, -0.9703928f, -0.01385f);
        GameOverDialogue.GetComponent<SpriteRenderer>().sprite = crashed;
        Cashshow.GetComponent<TextMesh>().text = ((StarClass.timeOfMissionCompleted+1) * 20) + "";
        Cashshow.GetComponent<TextMesh>().color = Color.black;
        Timeshow.SetActive(true);
        Timeshow.GetComponent<TextMesh>().text = (int)Time.timeSinceLevelLoad + " sec";
        Timeshow.GetComponent<TextMesh>().color = Color.black;

    }

	/// <summary>
	/// Plays the audio on the scene object named "LevelComplete".
	/// </summary>
	private void GameWinSound()
	{
		GameObject.Find("LevelComplete").audio.Play();
	}
    
    /// <summary>
    /// Plays the audio on the scene object named "LevelFail".
    /// </summary>
    void GameOverSound()
    {
		GameObject.Find("LevelFail").audio.Play();
    }
    /// <summary>
    /// formula is the cash basis computed at game over. A completion adds formula × 10 to "cash".
    /// The time tables are filled in setup and indexed by scene index minus 4.
    /// </summary>
    int formula;
    int[] Level_BestTime;
    int[] Level_WorstTime;
    int[] CoinDelay_Array;

    /// <summary>
    /// val selects the outcome: 0 crash, 1 completion, 2 time-out. Every call first records the
    /// elapsed time and computes formula. Any other value only records that time and saves.
    /// </summary>
    public void SetGameOverWithCrash(int val)
    {
        
        Rotation.stopsteer = false;
        GameOverDialogue.SetActive(true);
        // For example, 135 elapsed seconds store "135 sec", mm = 2 and ss = 15.
        int timeForStar = gameTimer.GetElapsedTime();
        PlayerPrefs.SetString("time", timeForStar + " sec");
        PlayerPrefs.SetInt("mm", timeForStar / 60);
        PlayerPrefs.SetInt("ss", timeForStar % 60);
        Handheld.Vibrate();

        // formula is (scene − 3) × 100, plus seconds left out of four times the worst time scaled
        // by 100/60, plus "carscore", plus a heart bonus from scene 9 on. For example, scene 8
        // with worst 32 gives 128 − 68 = 60 seconds left, so 500 + 100 + carscore.
        int constant_ = (UnityEngine.Application.loadedLevel - 3) * 100;
        float timer = ((4 * Level_WorstTime[UnityEngine.Application.loadedLevel - 4] - timeForStar) / 60f) * (100);
        int carCash = PlayerPrefs.GetInt("carscore");
        // The heart bonus is indexed by lives minus one, so 1 life gives 25 and 3 lives give 100.
        // Zero lives fall back to hearts[0].
        int[] hearts = new int[] { 25, 50, 100, 100, 100, 100 };
        if (UnityEngine.Application.loadedLevel - 4 <=4)
        {
            formula = constant_ + (int)timer + carCash;
        }
        else if(life > 0)
        {
            formula = constant_ + (int)timer + hearts[life-1] + carCash;
        }
        else
        {
            formula = constant_ + (int)timer + hearts[0] + carCash;
        }

		bool gameOverP = false;
        // 0 is cranshed
        if (val == 0)
        {
            TalvonorGameover = true;
            SwitchCarScript[] allcars = FindObjectsOfType<SwitchCarScript>();
            foreach (SwitchCarScript AllChildsOfCars in allcars)
            {
                AllChildsOfCars.LeftBase.SetActive(false);
                AllChildsOfCars.RightBase.SetActive(false);
                AllChildsOfCars.UpBeam.SetActive(false);
                AllChildsOfCars.DownBeam.SetActive(false);
                AllChildsOfCars.Up2.SetActive(false);
                AllChildsOfCars.Down2.SetActive(false);
            }
            SelteMex.MelrovikAds.logScreen("Level " + PlayerPrefs.GetInt("level") + " Failed");
            // DontRequireReceiver avoids an error if the "UnityAds" object has no ShowUnityVideo
            // method.
            GameObject.Find("UnityAds").SendMessage("ShowUnityVideo", SendMessageOptions.DontRequireReceiver);

            audio.PlayOneShot(sound_crash);
            iTween.ShakeRotation(this.transform.gameObject, iTween.Hash(
				"x", 1,
				"y", 1,
				"time", 1));

			iTween.ShakePosition(this.transform.gameObject, iTween.Hash("x", .1, "y", .1, "time", 0.5));
            selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);
			iTween.PunchPosition (Maincam.gameObject, iTween.Hash (
				"amount", new Vector3 (0, 0, 10),
				"time", 3));
			// The camera loses its SmoothFollow component here, and this class never adds it back.
			Destroy (Maincam.gameObject.GetComponent <SmoothFollow>());

            GameOverSound();
            StartCoroutine("wait");
            selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
            StopGameObjects(true);
            isCrashed = true;
			isGameOver = true;
            this.audio.PlayOneShot(sound_fail);
            PlayerPrefs.SetInt("cash_level" + (UnityEngine.Application.loadedLevel - 4), 0);
			PlayerPrefs.Save();
			gameOverP = true;
        }
        else if (val == 1)
        {
            // Completion path. It hides the switch parts, computes stars, shows the completed
            // screen, awards cash, unlocks the next level and records the best time and rewards.
            SwitchCarScript[] allcars = FindObjectsOfType<SwitchCarScript>();
            foreach (SwitchCarScript AllChildsOfCars in allcars)
            {
                AllChildsOfCars.LeftBase.SetActive(false);
                AllChildsOfCars.RightBase.SetActive(false);
                AllChildsOfCars.UpBeam.SetActive(false);
                AllChildsOfCars.DownBeam.SetActive(false);
                AllChildsOfCars.Up2.SetActive(false);
                AllChildsOfCars.Down2.SetActive(false);
            }

            SelteMex.MelrovikAds.logScreen("Level " + PlayerPrefs.GetInt("level") + " Completed");
            GameObject.Find("UnityAds").SendMessage("ShowUnityVideo", SendMessageOptions.DontRequireReceiver);
            // StarClass is given the whole seconds since load before starMethod runs. ShowStars
            // then reads the resulting star count.
            StarClass.timeOfMissionCompleted = (int)Time.timeSinceLevelLoad;
            StarClass.starMethod();
            GameWinSound();
            StartCoroutine(ShowStars());
            StopGameObjects(true);
            selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);
            GameOverDialogue.GetComponent<SpriteRenderer>().sprite = Completed;
            GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
            GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);
            // Child 1 is shown only for scenes below 23. The last scene instead moves child 2 to
            // the same spot the crash screen uses.
            if (UnityEngine.Application.loadedLevel < 23)
            {
                GameOverDialogue.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                GameOverDialogue.transform.GetChild(2).transform.localPosition = new Vector3(1.1f, -0.9703928f, -0.01385f);
            }

            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + (formula*10));
            int check_level =  PlayerPrefs.GetInt("levels", 1);
            print ("Current Level is : "+check_level);
            // "levels" only grows when this level number (scene − 3) has reached the stored value.
            // For example, stored 2 on scene 5 becomes 3, but replaying scene 4 leaves it at 2.
            if(check_level <= (UnityEngine.Application.loadedLevel - 3))
            {
                check_level ++;
                PlayerPrefs.SetInt("levels", check_level);
            }
            PlayerPrefs.SetInt("cash_level" + (UnityEngine.Application.loadedLevel - 4), (formula*10));
            PlayerPrefs.Save();
            
            isGameOver = true;
            isCrashed = false;
            // Star thresholds come from four times the table values. For scene 4 after Start, best
            // is 60 and worst 160, so up to 60 seconds gives three stars, up to 60 + 50 = 110
            // gives two, and more gives one.
            int BestTime_ = 4 * Level_BestTime[level - 4];
            int WorstTime_ = 4 * Level_WorstTime[level - 4];
            // The first completion stores its time. After that, only a lower elapsed time replaces
            // the record.
            if (PlayerPrefs.GetInt("time_level" + (UnityEngine.Application.loadedLevel - 4), -1) == -1)
            {
                PlayerPrefs.SetInt("time_level" + (UnityEngine.Application.loadedLevel - 4), timeForStar);
                PlayerPrefs.Save();
            }
            if (timeForStar < PlayerPrefs.GetInt("time_level" + (UnityEngine.Application.loadedLevel - 4), 0))
            {
                PlayerPrefs.SetInt("time_level" + (UnityEngine.Application.loadedLevel - 4), timeForStar);
                PlayerPrefs.Save();
            }
            
            if (timeForStar <= BestTime_)
            {
				Cashshow.SetActive(true);
                Cashshow.GetComponent<TextMesh>().text = ((StarClass.timeOfMissionCompleted+1) * 20) + "";
                Cashshow.GetComponent<TextMesh>().color = Color.black;
                Timeshow.SetActive(true);
                Timeshow.GetComponent<TextMesh>().text = (int)Time.timeSinceLevelLoad + " sec";
                Timeshow.GetComponent<TextMesh>().color = Color.black;

                // From scene 9 on, if this level's box tier is below 3 and at least one coin was
                // collected, the tier becomes 3, and 300 is recorded for the level and added to
                // "coins".
                if (level - 4 >= 5 && PlayerPrefs.GetInt("box_level" + (UnityEngine.Application.loadedLevel - 4), 0) < 3)
                {
                    if (totalcoins >= 1)
                    {
                        PlayerPrefs.SetInt("box_level" + (UnityEngine.Application.loadedLevel - 4), 3);
                        PlayerPrefs.SetInt("coins_level" + (UnityEngine.Application.loadedLevel - 4), (100 * 3));
                        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + (100 * 3));
                    }
                }
                // Stars for a level are only ever raised, never lowered.
                if (PlayerPrefs.GetInt("level_star" + (UnityEngine.Application.loadedLevel - 4), 0) < 3)
                {
                    PlayerPrefs.SetInt("level_star" + (UnityEngine.Application.loadedLevel - 4), 3);
                }
            }
            else if (timeForStar <= BestTime_ + (WorstTime_ - BestTime_) / 2)
            {
				Cashshow.SetActive(true);
                Cashshow.GetComponent<TextMesh>().text = ((StarClass.timeOfMissionCompleted+1) * 20) + "";
                Cashshow.GetComponent<TextMesh>().color = Color.black;
                Timeshow.SetActive(true);
                Timeshow.GetComponent<TextMesh>().text = (int)Time.timeSinceLevelLoad + " sec";
                Timeshow.GetComponent<TextMesh>().color = Color.black;
                // Same box rule for tier 2, with 200 coins.
                if (level - 4 >= 5 && PlayerPrefs.GetInt("box_level" + (UnityEngine.Application.loadedLevel - 4), 0) < 2)
                {
                    if (totalcoins >= 1)
                    {
                        PlayerPrefs.SetInt("box_level" + (UnityEngine.Application.loadedLevel - 4), 2);
                        PlayerPrefs.SetInt("coins_level" + (UnityEngine.Application.loadedLevel - 4), (100 * 2));
                        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + (100 * 2));
                    }
                }
                if (PlayerPrefs.GetInt("level_star" + (UnityEngine.Application.loadedLevel - 4), 0) < 2)
                {
                    PlayerPrefs.SetInt("level_star" + (UnityEngine.Application.loadedLevel - 4), 2);
                }

            }
            else if (timeForStar > BestTime_ + (WorstTime_ - BestTime_) / 2)
            {
                Cashshow.SetActive(true);
                Cashshow.GetComponent<TextMesh>().text = ((StarClass.timeOfMissionCompleted+1) * 20) + "";
                Cashshow.GetComponent<TextMesh>().color = Color.black;
                Timeshow.SetActive(true);
                Timeshow.GetComponent<TextMesh>().text = (int)Time.timeSinceLevelLoad + " sec";
                Timeshow.GetComponent<TextMesh>().color = Color.black;
                // Same box rule for tier 1, with 100 coins.
                if (level - 4 >= 5 && PlayerPrefs.GetInt("box_level" + (UnityEngine.Application.loadedLevel - 4), 0) < 1)
                {
                    if (totalcoins >= 1)
                    {
                        PlayerPrefs.SetInt("box_level" + (UnityEngine.Application.loadedLevel - 4), 1);
                        PlayerPrefs.SetInt("coins_level" + (UnityEngine.Application.loadedLevel - 4), (100 * 1));
                        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + (100 * 1));
                    }
                }
                if (PlayerPrefs.GetInt("level_star" + (UnityEngine.Application.loadedLevel - 4), 0) < 2)
                {
                    PlayerPrefs.SetInt("level_star" + (UnityEngine.Application.loadedLevel - 4), 1);
                }
            }
            PlayerPrefs.Save();
			gameOverP = true;
            this.audio.PlayOneShot(sound_win);

        	
        }
        else if (val == 2)
        {
            // Time-out path. It stops the vehicle, shows the time-up sprite, sets this level's
            // cash to 0 and forces the timer text to "00 : 00".
            selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);
            GameOverDialogue.GetComponent<SpriteRenderer>().sprite = timeup;
            GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
            GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);
            StopGameObjects(true);
            PlayerPrefs.SetInt("cash_level" + (UnityEngine.Application.loadedLevel - 4), 0);
			PlayerPrefs.Save();
            this.audio.PlayOneShot(sound_fail);
            print("hereeeee");
            GameObject.Find("NewTimeText").GetComponent<Text>().text = toMinuteSeconds(0);
            GameObject.Find("NewTimeText").GetComponent<Text>().color = Color.black;
			Cashshow.SetActive(true);
            Cashshow.GetComponent<TextMesh>().text = ((StarClass.timeOfMissionCompleted+1) * 20) + "";
            Cashshow.GetComponent<TextMesh>().color = Color.black;
            Timeshow.SetActive(true);
            Timeshow.GetComponent<TextMesh>().text = (int)Time.timeSinceLevelLoad + " sec";
            Timeshow.GetComponent<TextMesh>().color = Color.black;
			gameOverP = true;
        }
        // Saves the preferences whatever the outcome, including values of val that match no
        // branch.
        PlayerPrefs.Save();
    }
    void Update()
    {
        // The countdown shown is computed from time since level load, not from gameTimer. For
        // example, worst 40 at 35.5 seconds gives 160 − 35.5 = 124.5, shown as "02 : 04".
        float gameTimer_ = (Level_WorstTime[level - 4]*4) - Time.timeSinceLevelLoad;
        // In these scenes, the timer text only updates once ObjScript.isGameStart is set. In all
        // other scenes, it updates as long as the timer has not run out and the game is not over.
        if (UnityEngine.Application.loadedLevelName == "Level3" || UnityEngine.Application.loadedLevelName == "Level4" || UnityEngine.Application.loadedLevelName == "Level5"
            || UnityEngine.Application.loadedLevelName == "Level6" || UnityEngine.Application.loadedLevelName == "Level9" || UnityEngine.Application.loadedLevelName == "Level10")
        {
            if (ObjScript.isGameStart && gameTimer.GetElapsedTime() <= ((Level_WorstTime[level - 4] * 4) ) && !isGameOver)
            {

                GameObject.Find("NewTimeText").GetComponent<Text>().text = toMinuteSeconds(gameTimer_);
                GameObject.Find("NewTimeText").GetComponent<Text>().color = Color.black;
            }

        }
        else if (gameTimer.GetElapsedTime() <= (Level_WorstTime[level - 4]*4) && !isGameOver)
        {
            GameObject.Find("NewTimeText").GetComponent<Text>().text = toMinuteSeconds(gameTimer_);
            GameObject.Find("NewTimeText").GetComponent<Text>().color = Color.black;
        }

        // While the inside view is on, the camera copies the vehicle's rotation each frame. If the
        // view is docked-inside, the next block copies Base's rotation instead.
        if (CameraClick && isDockedInside != true)
		{
            MainCamera.transform.eulerAngles = new Vector3(selectedCar.transform.eulerAngles.x,
                selectedCar.transform.eulerAngles.y,
                selectedCar.transform.eulerAngles.z);
        }
        if (isDockedInside == true)
        {
            MainCamera.transform.eulerAngles = new Vector3(Base.transform.eulerAngles.x,
                Base.transform.eulerAngles.y,
                Base.transform.eulerAngles.z);
        }

		// The game-over dialog gets its own Update only while it is shown.
		if (gameOverDialog.isShown)
		{
			gameOverDialog.Update();
		}
        if (!isGameOver && Input.GetKeyDown(KeyCode.Escape))
        {
            MainMenu_Button_Pause_OnClick();
        }
        // Each frame, a ray from hcamera through the mouse position tests the end-screen buttons.
        // A click on the hit collider calls the handler of the button whose object it is.
        Ray ray_1 = hcamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray_1, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (hit.collider.gameObject == Restart)
                {
                    Button_Restart_OnClick();
                }
                if (hit.collider.gameObject == Mainmenu)
                {
                    Button_MainMenu_OnClick();
                }
                if (hit.collider.gameObject == Next)
                {
                    Button_Next_OnClick();
                }
                if (hit.collider.gameObject == leaderBoard)
                {
                    Play_ButtonClickSound();
                    button_Leaderboard();
                }
            }
        }

    }

	/// <summary>
	/// Only checks for an Android device outside the editor. The branch body is empty.
	/// </summary>
	private void button_Leaderboard()
    {
		if (UnityEngine.Application.platform == RuntimePlatform.Android && !UnityEngine.Application.isEditor){
		}
	}

    
    /// <summary>
    /// Clones the plain timer template and sets the clone's duration in seconds.
    /// </summary>
    private Timer CreateTimer(int delay_)
    {
        GameObject timer = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer timer_ = (Timer)timer.GetComponent("Timer");
        timer_.SetTimeDuration(delay_);
        return timer_;
    }
    
    /// <summary>
    /// Clones the game-timer template and returns its GameTimer with the given duration. The clone
    /// is named "GameTimer(Clone)", the name Kill_GP_Timer searches for.
    /// </summary>
    private GameTimer CreateGameTimer(int delay_)
    {
        GameObject timer = (GameObject)Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
        GameTimer timer_ = (GameTimer)timer.GetComponent("GameTimer");
        timer_.SetTimeDuration(delay_);
        return timer_;
    }
    /// <summary>
    /// Only acts when stored cash is above 500 and Parking.Isparked is false. Cash 501 drops to 1,
    /// and cash of exactly 500 is left alone. The popup tweens to scale 0.4, then Disappear tweens
    /// it to 0.6 and resetScale hides it.
    /// </summary>
    public void CalculateMoney()
    {
        if (PlayerPrefs.GetInt("cash") > 500 && !Parking.Isparked)
        {
            audio.PlayOneShot(sound_crash);
            deductionMoney.SetActive(true);
            iTween.ScaleTo(deductionMoney.gameObject, iTween.Hash("scale", new Vector3(.4f, .4f, .4f), "time", 0.5f, "oncomplete", "Disappear", "oncompletetarget", this.transform.gameObject));
            totalcash = totalcash - 500;
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - 500);

        }
    }
    void resetScale()
    {
        deductionMoney.SetActive(false);
    }
    /// <summary>
    /// Second stage of the deduction popup. Its completion callback hides the popup.
    /// </summary>
    void Disappear()
    {
        iTween.ScaleTo(deductionMoney.gameObject, iTween.Hash("scale", new Vector3(.6f, .6f, .6f), "time", 0.5f, "oncomplete", "resetScale", "oncompletetarget", this.transform.gameObject));
    }
    /// <summary>
    /// Draw order: the game GUI, the life count while the life bar is active, then each shown
    /// dialog over a full-screen transparent backdrop, then the unlock dialog and finally the hint
    /// dialog. The label font size is recomputed from the screen width every call.
    /// </summary>
    private void OnGUI()
	{
		gameGUI.OnGUI();
		GUI.skin = skin_font;
        skin_font.label.fontSize = (int)Utils.getX(13);


		if (lifebar.IsActive())
		{
			GUI.Label(new Rect(Utils.getX(630), Utils.getY(57), 200, 100), "x " + life);
		}
		
		GUI.depth = 1;
		
		if (pauseDialog.isShown)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			pauseDialog.OnGUI();
		}
		
		if (exitDialog.isShown)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			exitDialog.OnGUI();
		}
		
		if (restartDialog.isShown)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			restartDialog.OnGUI();
		}

		// While an unlock dialog object exists, it draws itself when shown. Otherwise,
		// GUI_CarUnlock draws whenever showUnlockDialog is above 0.
		if (unlockCarDialog != null)
		{
			if (unlockCarDialog.isShown)
			{
				unlockCarDialog.OnGUI();
			}

			else
			{
				if (showUnlockDialog > 0)
					GUI_CarUnlock();
			}
		}



		
		if (showHintDialog)
			GUI_CarHint();
	}
	
	/// <summary>
	/// 0 draws no unlock screen, 1 draws the unlock offer and 2 draws the use-it offer in
	/// GUI_CarUnlock.
	/// </summary>
	private int showUnlockDialog = 0;
	private bool showHintDialog = false;
	private Texture2D texture_dialog_carUnlock;
	private Texture2D texture_dialog_carHint;
	private Texture2D texture_Bike;
	private Texture2D texture_dialog_sureUnlock;
	private Texture2D texture_dialog_useit;
	private GUISkin button_Ok;
	private GUISkin button_Dismiss;
	private GUISkin button_UnlockIt;
	private GUISkin button_GetIt;
	private GUISkin button_UseIt;
	private GUISkin button_Later;
	private GUISkin skin_font_hint; 
	private int unlockedCash;
	private int unlockedCoins;
	private string unlockedName;
	private UnlockCarDialog unlockCarDialog = null;
	/// <summary>
	/// The vehicle index is the last character of its name, so "boat1" gives 1; a name not ending
	/// in a digit makes int.Parse throw. For example, boat1 in scene 10 (level 6) matches the first
	/// range and loads the bus2 hint. With no hint, the label slide restarts the f1 chain.
	/// </summary>
	private void LoadHintDialog()
	{
        texture_Bike = null;
        skin_font_hint = (GUISkin)Resources.Load("GUISkins/Hint/Skin_Font", typeof(GUISkin));
        skin_font_hint.label.fontSize = (int)Utils.getX(20);
		
		int currentLevel = UnityEngine.Application.loadedLevel - 4;
        int selectedCarIndex = int.Parse(selectedCar.name[selectedCar.name.Length - 1].ToString());
		
        if (selectedCarIndex < 2 && currentLevel > 4 && currentLevel <= 9)
		{
            texture_Bike = (Texture2D)Resources.Load("Help/bus2", typeof(Texture2D));
			showHintDialog = true;
		}
        else if (selectedCarIndex < 3 && currentLevel > 9)
		{
            texture_Bike = (Texture2D)Resources.Load("Help/bus3", typeof(Texture2D));   
			showHintDialog = true;			
		}
        else if (selectedCarIndex < 4 && currentLevel > 16)
        {
            texture_Bike = (Texture2D)Resources.Load("Help/bus4", typeof(Texture2D));   
			showHintDialog = true;			
        }

		if (showHintDialog)
		{
			button_Ok = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_Ok", typeof(GUISkin));
			button_GetIt = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_GetIt", typeof(GUISkin));
			texture_dialog_carHint = (Texture2D)Resources.Load("Help/dialog_can_hint", typeof(Texture2D));			
			// The game stays paused until GUI_CarHint's OK button slides the label, which leads to
			// f1 and ResumeGame.
			PauseGame();
			PlayerPrefs.SetInt("level_play_count" + level, 0);
		}
		else
		{
			PauseGame();
			float tx = 0.2f;
			label.transform.localPosition = new Vector3(tx, label.transform.localPosition.y, label.transform.localPosition.z);
			iTween.MoveTo(label, iTween.Hash("x", Utils.getX(tx), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", this.transform.gameObject));
		}
	}
	
	/// <summary>
	/// Centres the dialog by subtracting half its scaled size from half the screen size. In both
	/// modes, Dismiss loads the next scene index.
	/// </summary>
	private void GUI_CarUnlock()
	{
		float dialogX = Screen.width/2 - Utils.getX(texture_dialog_carUnlock.width)/2;
		float dialogY = Screen.height/2 - Utils.getY(texture_dialog_carUnlock.height)/2;
		
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
		if (showUnlockDialog == 1)
		{
			GUI.DrawTexture(new Rect(dialogX, dialogY, Utils.getX(texture_dialog_carUnlock.width), Utils.getY(texture_dialog_carUnlock.height)), texture_dialog_carUnlock);
			GUI.DrawTexture(new Rect(dialogX + Utils.getX(40), dialogY + Utils.getY(70), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);
			
			GUI.skin = button_Dismiss;
			if (GUI.Button(new Rect(dialogX + Utils.getX(230), dialogY + Utils.getY(280), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), ""))
			{
				Play_ButtonClickSound();
				UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel + 1);
			}
			
			GUI.skin = button_UnlockIt;
			if (GUI.Button(new Rect(dialogX + Utils.getX(80), dialogY + Utils.getY(280), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), ""))
			{
				Play_ButtonClickSound();
				showHintDialog = false;
				unlockCarDialog.Show();
			}
			
			GUI.skin = skin_font_hint;
			GUI.Label(new Rect(dialogX + Utils.getX(280), dialogY + Utils.getY(100), 200, 100), unlockedCash + "");
			GUI.Label(new Rect(dialogX + Utils.getX(280), dialogY + Utils.getY(145), 200, 100), unlockedCoins + "");
		}
		else if (showUnlockDialog == 2)
		{
			GUI.DrawTexture(new Rect(dialogX, dialogY, Utils.getX(texture_dialog_useit.width), Utils.getY(texture_dialog_useit.height)), texture_dialog_useit);
			
			GUI.skin = button_Dismiss;
			if (GUI.Button(new Rect(dialogX + Utils.getX(240), dialogY + Utils.getY(270), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), ""))
			{
				Play_ButtonClickSound();
				UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel + 1);
			}
			
			GUI.skin = button_UseIt;
			if (GUI.Button(new Rect(dialogX + Utils.getX(70), dialogY + Utils.getY(270), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), ""))
			{
				Play_ButtonClickSound();
				showHintDialog = false;
				
                Debug.Log(PlayerPrefs.GetInt("checkCarUnlock_car"));
                // Use-it copies the stored "checkCarUnlock_" values into the active steer, engine,
                // carscore and fourwheeldrive preferences before loading the next scene.
                PlayerPrefs.SetInt("steer", PlayerPrefs.GetInt("checkCarUnlock_steer"));
                PlayerPrefs.SetInt("engine", PlayerPrefs.GetInt("checkCarUnlock_engine"));
                PlayerPrefs.SetInt("carscore", PlayerPrefs.GetInt("checkCarUnlock_carscore"));
                PlayerPrefs.SetInt("fourwheeldrive", PlayerPrefs.GetInt("checkCarUnlock_fourwheeldrive"));                
                
                PlayerPrefs.Save();
                UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel + 1);
			}
		}
	}
	
	/// <summary>
	/// Draws the hint over a transparent backdrop. OK clears both dialog states and slides the
	/// label back in, so f1 then starts the level.
	/// </summary>
	private void GUI_CarHint()
	{
		float dialogX = Screen.width/2 - Utils.getX(texture_dialog_carHint.width)/2;
		float dialogY = Screen.height/2 - Utils.getY(texture_dialog_carHint.height)/2;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
		GUI.DrawTexture(new Rect(dialogX, dialogY, Utils.getX(texture_dialog_carHint.width), Utils.getY(texture_dialog_carHint.height)), texture_dialog_carHint);
		GUI.DrawTexture(new Rect(dialogX + Utils.getX(100), dialogY + Utils.getY(170), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);
		
		GUI.skin = button_Ok;
		if (GUI.Button(new Rect(Screen.width/2 - Utils.getX(button_Ok.button.active.background.width)/2, dialogY + Utils.getY(240), Utils.getX(button_Ok.button.active.background.width), Utils.getY(button_Ok.button.active.background.height)), ""))
		{
			Play_ButtonClickSound();
			showHintDialog = false;
			showUnlockDialog = 0;
			
			iTween.MoveTo(label, iTween.Hash("x", Utils.getX(0.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", this.transform.gameObject));
		}
	}
	
	/// <summary>
	/// The cast applies to time before dividing. For example, 125.9 gives minute 125 / 60 = 2 and
	/// second 5, shown as "02 : 05". The leading "0" is always added, so 600 seconds shows "010 :
	/// 00".
	/// </summary>
	private string toMinuteSeconds(float time)
	{
		int minute = (int) time/60;
		int second = ((int) time)%60;
		
		if (second >= 10)
		{
			return "0" + minute + " : " + second;
		}
		else
		{
			return "0" + minute + " : 0" + second;
		}
	}
	
	
	/// <summary>
	/// Plays the click clip once through this object's AudioSource.
	/// </summary>
	private void Play_ButtonClickSound()
	{
		this.audio.PlayOneShot(sound_touch);
	}
	
	/// <summary>
	/// Loaded from Resources in Start and in each setup method.
	/// </summary>
	private AudioClip sound_ignition;
	private AudioClip sound_win;
	private AudioClip sound_fail;
	private AudioClip sound_star;
	private AudioClip sound_touch;
	private AudioClip sound_crash;
	private AudioClip sound_coinMixer;

	/// <summary>
	/// Forwards application quit to the ads helper's quit hook.
	/// </summary>
	void OnApplicationQuit() {
		SelteMex.MelrovikAds.onApplicationQuit();
	}

	void onApplicationPause(bool isPaused) {
	}

	void onApplicationResume(bool isPaused) {
	}
}
