/*
 * Lets the player browse the vehicles in `cars`, shows each one's price and its steering and
 * engine bars, and unlocks a locked vehicle for cash through a confirmation dialog. It then passes
 * the chosen vehicle's stats to the next scene through PlayerPrefs. Start fills the static price
 * and stat tables, wires the dialogs and ends by calling LoadLevel. OnGUI draws the screen and
 * handles the next, previous, back and play buttons only while texture_loading2 is inactive; it
 * also draws at most one open dialog. currentIndex is the shared cursor: it selects the active car
 * object, the row read from every table and the "car"+(currentIndex+1) unlock key.
 */
using UnityEngine;
using System;

public class CarSelectionSceneScript : MonoBehaviour
{
		
		public GUISkin skin_button_buycash, skin_button_buycoins;
		public GUISkin skin_button_next, skin_button_prev, skin_button_back, skin_button_play;
		public GUISkin skin_tapToUnlock;
		public Texture2D box_coins, box_cash, box_specs;
		public Texture2D bar_steering, bar_engine, bar_steering_back, bar_engine_back;
		public Texture2D texture_lockedStrip;
		public Texture2D  texture_lock;
		public Texture2D texture_carselect;
		public Texture2D texture_background;
		
		public GameObject[] cars;
		
		/// <summary>
		/// These are per-car tables indexed by car position and allocated in Start. They are static
		/// so checkCarUnlock can read them without an instance, which means Start must have run
		/// before checkCarUnlock is called.
		/// </summary>
		public static int[] cashValues;
		public static int[] coinValues;
		public static int[] carScoreValues;
		/// <summary>
		/// carSteerValues and carEngineValues only set the length of the bars drawn in OnGUI. The
		/// stats saved for gameplay come from steerValues and engineValues.
		/// </summary>
		public static int[] carSteerValues;
		public static int[] carEngineValues;
		
		public static int[] steerValues;
		public static int[] engineValues;
		/// <summary>
		/// Start builds this array with one entry more than the other tables.
		/// </summary>
		public static int[] isFourWheelDrive;
		
		/// <summary>
		/// currentIndex picks the visible car and the row read from every table. previousIndex
		/// holds the car that is hidden when the selection moves.
		/// </summary>
		private int currentIndex;
		private int previousIndex;
		
		/// <summary>
		/// These hold the bar widths, in screen units, captured at the moment of a switch. The bars
		/// for the new car animate from these widths.
		/// </summary>
		private float oldSteerValue, oldEngineValue;
		
		private int totalCoins, totalCash;
		
		private int dialogIndex;
		
		/// <summary>
		/// This is set when PlayerPrefs "car"+(currentIndex+1) reads 0. While it is true, the play
		/// button opens the unlock dialog instead of loading the level.
		/// </summary>
		private bool isCurrentCarLocked;
		/// <summary>
		/// This is copied into GUI.enabled each OnGUI call. It is false while the unlock dialog is
		/// open, so the buttons behind the dialog cannot be pressed.
		/// </summary>
		private bool enableGUI;
		private NoCoinsDialog noCoinsDialog;
		private NotEnoughCashDialog notEnoughCashDialog;
		private NotEnoughCoinsDialog notEnoughCoinsDialog;
		private UnlockCarDialog unlockCarDialog;
		
		/// <summary>
		/// The elapsed seconds of this timer are the Lerp factor for the stat bars. It is reset on
		/// every next or previous press.
		/// </summary>
		private Timer time;
		
		public GameObject texture_loading;
		public GameObject texture_loading2;
		
		public AudioClip sound_touch, sound_carselect;
		
		private bool hasNewLevelLoaded = false;
		
		public GameObject Loading;
		
		
		private bool Car2Purchased=false;
		private bool Car3Purchased=false;
		/// <summary>
		/// While this is true, Update returns before checking Escape. Both purchase listeners set
		/// it back to false.
		/// </summary>
		private bool isInAppPurchasing = false;
		
		
		/// <summary>
		/// Scans car 3 and then car 2, but never car 1, for the most expensive car that is still
		/// locked and that the given cash and coins both cover. It stores that car's name and stats
		/// under the checkCarUnlock_* keys and returns the name, or an empty string if none
		/// qualifies. For example, with cash 40000 and coins 0, index 2 fails on 70000. Index 1
		/// passes, since 40000 ≥ 31000 and 0 ≥ 0, so if car2 is still locked the result is "bus2".
		/// </summary>
		public static string checkCarUnlock(int cash,int coins){
			string s=string.Empty;
			// The earlier result is cleared first, so a caller reading these keys after a failed
			// search finds no stale car.
			PlayerPrefs.SetString("checkCarUnlock_Name",string.Empty);
			PlayerPrefs.SetInt("checkCarUnlock_Cash",0);
			PlayerPrefs.SetString("checkCarUnlock_Coins",string.Empty);
			for(int i=2;i>0;i--){
				if(cash>=cashValues[i] && coins>=coinValues[i]){
					// GetInt returns 0 for a missing key, so a car that has never been unlocked
					// counts as locked.
					if(PlayerPrefs.GetInt("car" + (i+1))<1) {
						s="bus"+(i+1);
						PlayerPrefs.SetString("checkCarUnlock_Name",s);
						PlayerPrefs.SetInt("checkCarUnlock_Cash",cashValues[i]);
						PlayerPrefs.SetInt("checkCarUnlock_Coins",coinValues[i]);
						PlayerPrefs.SetInt("checkCarUnlock_car",(i+1));
						PlayerPrefs.SetString("checkCarUnlock_selected_car",s);
						PlayerPrefs.SetInt("checkCarUnlock_steer",steerValues[i]);
						PlayerPrefs.SetInt("checkCarUnlock_engine",engineValues[i]);
						PlayerPrefs.SetInt("checkCarUnlock_carscore",carScoreValues[i]);
						PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive",isFourWheelDrive[i]);
						PlayerPrefs.Save();
						// Breaking here keeps only the first match, which is the higher-priced car
						// because the loop counts down.
						break;
					}
				}
			}
			PlayerPrefs.Save();
			return s;
		}
		
		
		/// <summary>
		/// This callback, for a purchase that did not complete, clears the pending flag so Escape
		/// handling in Update resumes.
		/// </summary>
		public void FailPurchaseEventListener()
	    {
	        isInAppPurchasing = false;
	    }
		
		void Start() {

			PlayerPrefs.SetInt ("ChartBoastPart", 1);
		
			InitializeDialogs ();
			
			(GameObject.Find("BuyButton").GetComponent<DialogButton>()).TouchDown_Click_Event+= new System.Action<GameObject>(BuyButton_OnClick);
			
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			
			oldSteerValue = oldEngineValue = 0.0f;
			
			// Car 1 is marked unlocked on every start, so the first car never needs a purchase.
			PlayerPrefs.SetInt ("car1", 1);
			
			PlayerPrefs.Save ();
			
			isCurrentCarLocked = false;
			
			time = (Timer)GameObject.Find ("Timer").GetComponent ("Timer");                   
	        time.Start();
	    
			// All cars are hidden and then only cars[0] is shown, which matches currentIndex
			// starting at 0. Exactly one car is visible from here on.
			for (int i = 0; i < cars.Length; i++)
				cars [i].SetActive(false);
			
			cars [0].SetActive(true);
			currentIndex = previousIndex = 0;
			
			// Every table is sized for three cars while currentIndex runs up to cars.Length-1. The
			// cars array is therefore expected to hold no more than three entries.
			int length=3;
			
			cashValues = new int [length];
			coinValues = new int [length];
			carScoreValues = new int [length];
			steerValues = new int [length];
			engineValues = new int [length];
			carSteerValues = new int [length];
			carEngineValues = new int [length];
		     // Cash and coins are read once here. UnlockCar_Yes_OnClick changes these copies and
		     // writes them back.
		     totalCash = PlayerPrefs.GetInt("cash");
			totalCoins = PlayerPrefs.GetInt("coins");
			
			// Car index 0 is free, index 1 costs 31000 cash and no coins, and index 2 costs 70000
			// cash and 1200 coins.
			cashValues [0] = 0;
			cashValues [1] = 31000;
			cashValues [2] = 70000;
			
			coinValues [0] = 0;
			coinValues [1] = 0;
			coinValues [2] = 1200;
			
			steerValues[0]=20;steerValues[1]=23;steerValues[2]=28;
			engineValues[0]=22;engineValues[1]=32;engineValues[2]=33;
			
			carScoreValues[0]=250;carScoreValues[1]=500;carScoreValues[2]=1000;
			carSteerValues[0]=20;carSteerValues[1]=30;carSteerValues[2]=35;
			carEngineValues[0]=20;carEngineValues[1]=30;carEngineValues[2]=35;
			isFourWheelDrive = new int[] {0,0,0,1};
			
			// The value 22 goes through Utils.getY, the same conversion that every layout value in
			// OnGUI goes through.
			skin_button_play.label.fontSize = (int)Utils.getY(22f);
			skin_button_play.label.fontStyle = FontStyle.Normal;
			
			skin_button_back.label.fontSize = (int)Utils.getY(22f);
			skin_button_back.label.fontStyle = FontStyle.Normal;
			enableGUI = true;

			// Start ends by saving car 0's stats and loading the scene whose build index is stored
			// under "level".
			LoadLevel ();
		}
		
		/*
		 * Purchase Sucess event Listener
		 */
		public void StoreSuccessfullPurchaseEventListener(string productId)
	    {
	        // The car at currentIndex is marked unlocked whatever productId holds, so the purchase
	        // is credited to the car currently on screen.
	        isInAppPurchasing = false;
			
			PlayerPrefs.SetInt ("car" + (currentIndex + 1), 1);
			
			isCurrentCarLocked = false;
			
			
			if (currentIndex == 1){
				MonoBehaviour.print ("Truck Purchased 2.");
			}
			else if (currentIndex == 2){
				MonoBehaviour.print ("Truck Purchased 3.");
			}
			
				// Both platform branches log the same event.
				if (Application.platform == RuntimePlatform.Android)
		       {
		           FlurryAgent.Instance.logEvent("Car Purchased");
		       }else{
			           FlurryAgent.Instance.logEvent("Car Purchased");
			        }
	    }
		
		private void BuyButton_OnClick(GameObject sender)	{
		}
		 
		/// <summary>
		/// Builds the four dialogs and connects their buttons to handlers. This must run before the
		/// first OnGUI, which reads isShown on all four dialogs. The not-enough-cash OK button
		/// shares the handler used by the no-coins Later button.
		/// </summary>
		private void InitializeDialogs() {
			
			noCoinsDialog = new NoCoinsDialog ();

			noCoinsDialog.NoCoins_Button_Later_OnClick += new NoCoinsDialog.OnClickEvent (NoCoins_Button_Later_OnClick);
			
			noCoinsDialog.NoCoins_Button_Morecoins_OnClick += new NoCoinsDialog.OnClickEvent (NoCoins_Button_Morecoins_OnClick);
			
			notEnoughCashDialog = new NotEnoughCashDialog();
			notEnoughCashDialog.NoCash_Button_Ok_OnClick += new NotEnoughCashDialog.OnClickEvent (NoCoins_Button_Later_OnClick);
			
			notEnoughCoinsDialog = new NotEnoughCoinsDialog();
			
			unlockCarDialog = new UnlockCarDialog();
			unlockCarDialog.UnlockCar_Yes_OnClick += new UnlockCarDialog.OnClickEvent (UnlockCar_Yes_OnClick);
			unlockCarDialog.UnlockCar_No_OnClick += new UnlockCarDialog.OnClickEvent (UnlockCar_No_OnClick);
			
		}
		
		/// <summary>
		/// The GUI is re-enabled before build index 3 is loaded.
		/// </summary>
		private void NoCoins_Button_Morecoins_OnClick() {
			
			Play_ButtonClickSound();
			
			enableGUI = true;
			texture_loading.SetActive(true);
			Application.LoadLevel(3);
		}
		
		private void NoCoins_Button_Later_OnClick() {
			
			Play_ButtonClickSound();
			noCoinsDialog.Hide();
			//Set enable GUI True
			enableGUI = true;
		}
		
		/// <summary>
		/// Only cash is compared against the price, although coins are subtracted as well. For
		/// example, with 50000 cash on index 1, the check 50000 ≥ 31000 passes, cash drops to
		/// 19000, coins are unchanged because the coin cost is 0, and car2 is stored as 1.
		/// Otherwise the unlock dialog closes and the not-enough-cash dialog opens.
		/// </summary>
		private void UnlockCar_Yes_OnClick() {

			Play_ButtonClickSound();
				//unlock the Car
				if(totalCash >= cashValues [currentIndex])
				{
					PlayerPrefs.SetInt("car" + (currentIndex + 1), 1);
					isCurrentCarLocked = false;
					unlockCarDialog.Hide();
					enableGUI = true;
					totalCash -= cashValues [currentIndex];
					totalCoins -= coinValues [currentIndex];
					//Sets new Cash And Coin Value
					PlayerPrefs.SetInt("cash", totalCash < 0 ? 0 : totalCash);
					PlayerPrefs.SetInt("coins", totalCoins < 0 ? 0 : totalCoins);
					PlayerPrefs.Save();
				}
				else
				{
					unlockCarDialog.Hide();
					if(totalCash < cashValues [currentIndex])
					{
						notEnoughCashDialog.Show();
					}
				}
		}
		
		
		
		
		private void UnlockCar_No_OnClick() {
			//Set enable GUI True
			Play_ButtonClickSound();
			unlockCarDialog.Hide();
			enableGUI = true;
		}
		

		
		
		
		void Update () {

			// The loading overlay is switched on every frame. OnGUI draws the selection screen
			// only while this overlay is inactive.
			texture_loading2.SetActive(true);
			
		    if (isInAppPurchasing)
		            return;
			
			// Escape goes to build index 1 and shows the loading overlay, unless a purchase is
			// pending.
			if(Input.GetKeyDown(KeyCode.Escape)) {
				texture_loading.SetActive(true);
						Application.LoadLevel(1);
			}
		}
		
		
		void OnGUI() {

			// While the overlay is active, nothing is drawn. The first such call records that a
			// new level is loading.
			if(texture_loading2.activeSelf && !hasNewLevelLoaded) {
			  hasNewLevelLoaded = true;

			}
			else if(!texture_loading2.activeSelf) {
				
				// GUI.enabled applies to every control drawn after it. The dialog branches below
				// set it back to true so their own buttons still work.
				GUI.enabled = (enableGUI);	
				
				// These x positions are measured back from the right screen edge, so the boxes
				// stay anchored to that side.
				GUI.DrawTexture(new Rect(Screen.width - Utils.getX(box_cash.width+60),Utils.getY(60),Utils.getX(box_cash.width),Utils.getY(box_cash.height)),box_cash);
				GUI.DrawTexture(new Rect(Screen.width - Utils.getX(box_cash.width+550),Utils.getY(70),Utils.getX(box_cash.width),Utils.getY(box_cash.height)),box_cash);
				GUI.DrawTexture(new Rect(Utils.getX(60),Utils.getY(430),Utils.getX(bar_steering_back.width-2),Utils.getY(bar_steering_back.height)),bar_steering_back);
				GUI.DrawTexture(new Rect(Utils.getX(60),Utils.getY(380),Utils.getX(bar_engine_back.width-2),Utils.getY(bar_engine_back.height)),bar_engine_back);
				
				// The bar width is lerped from the width captured at the last switch to a target,
				// using elapsed seconds. Mathf.Lerp clamps the factor at 1, so the animation ends
				// after one second. The steering target is value×getX(width+40)/50; for
				// carSteerValues[1] = 30 that is 0.6 of getX(width+40). The engine bar uses
				// width+50 and divides by 100.
				GUI.DrawTexture(new Rect(Utils.getX(67),Utils.getY(433),Mathf.Lerp(oldSteerValue,carSteerValues[currentIndex]*(Utils.getX(bar_steering.width+40))/50,time.GetElapsedSeconds()), Utils.getY(bar_steering.height/2)),bar_steering);
				GUI.DrawTexture(new Rect(Utils.getX(67),Utils.getY(383),Mathf.Lerp(oldEngineValue,carEngineValues[currentIndex]*(Utils.getX(bar_steering.width+50))/100,time.GetElapsedSeconds()), Utils.getY(bar_steering.height/2)),bar_steering);
				
				
				if(isCurrentCarLocked) {			
					
					GUI.DrawTexture(new Rect(Utils.getX(480),Utils.getY(250),Utils.getX(texture_lock.width),Utils.getY(texture_lock.height)),texture_lock);	
		
				}
				
				
				// The next button is hidden on the last car and the previous button on the first.
				// This keeps currentIndex within 0..cars.Length-1.
				if(currentIndex != (cars.Length - 1)) {
					
					GUI.skin = skin_button_next;
					
					if(GUI.Button(new Rect(Utils.getX(680),Utils.getY(270) , Utils.getX(skin_button_next.button.normal.background.width), Utils.getY(skin_button_next.button.normal.background.height)),string.Empty)) {
						Play_ButtonClickSound();
						time.reset();
						// The outgoing car's bar widths are captured before the index changes, so
						// the new car's bars animate from them. This uses value×getX(width)/100,
						// which is a different formula from the targets.
						oldSteerValue = carSteerValues[currentIndex]*Utils.getX(bar_steering.width)/100;
						oldEngineValue = carEngineValues[currentIndex]*Utils.getX(bar_steering.width)/100;
						
						previousIndex = currentIndex;
						currentIndex ++;
					
						// The new car is shown and the old one hidden, keeping exactly one car
						// active.
						cars[currentIndex].SetActive(true);
						cars[previousIndex].SetActive(false);
						
						
						isCurrentCarLocked = false;
									
					    // An unlock key that is 0 or missing marks the newly shown car as locked.
					    if(PlayerPrefs.GetInt("car" + (currentIndex + 1), 0)==0) {
							isCurrentCarLocked = true;
					    
						}
					}
					
					
				}
				
				if(currentIndex != 0) {
					
					GUI.skin = skin_button_prev;
					if(GUI.Button(new Rect(Utils.getX(200), Utils.getY(270) , Utils.getX(skin_button_prev.button.normal.background.width), Utils.getY(skin_button_prev.button.normal.background.height)),string.Empty)) {
						Play_ButtonClickSound();
						time.reset();
						// This mirrors the next-button branch, moving the index down by one.
						oldSteerValue = carSteerValues[currentIndex]*Utils.getX(bar_steering.width)/100;
						oldEngineValue = carEngineValues[currentIndex]*Utils.getX(bar_steering.width)/100;
						
						previousIndex = currentIndex;
						
						currentIndex --;
						
						cars[currentIndex].SetActive(true);
						cars[previousIndex].SetActive(false);
									
									
						isCurrentCarLocked = false;
						
					    if(PlayerPrefs.GetInt("car" + (currentIndex + 1), 0)==0) {
							isCurrentCarLocked = true;
					    	
						}
					}
				}
				
				GUI.skin = skin_button_back;
				// The back button returns to build index 1 without saving any selection.
				if (GUI.Button (new Rect (Utils.getX(270), Screen.height - Utils.getY(110)	, Utils.getX(skin_button_back.button.normal.background.width), Utils.getY(skin_button_back.button.normal.background.height)), string.Empty)) {
					
				   Play_ButtonClickSound();
						Application.LoadLevel(1);
				}
				
				GUI.skin = skin_button_play;
				// For a locked car, the play button disables the background GUI and opens the
				// unlock dialog. Otherwise it saves the car and loads the level.
				if (GUI.Button (new Rect (Screen.width - Utils.getX(220), Screen.height - Utils.getY(110)	, Utils.getX(skin_button_play.button.normal.background.width), Utils.getY(skin_button_play.button.normal.background.height)), string.Empty)) {
					Play_ButtonClickSound();
					
					if(isCurrentCarLocked) {
						
						enableGUI = false;
						
						unlockCarDialog.Show();
						
						
					}
					else {
					LoadLevel();
					}
					
				}
				
				GUI.skin = skin_button_play;
				
				// This shows the in-memory totalCash, so an unlock is reflected immediately.
				GUI.Label(new Rect(Screen.width - Utils.getX(125), Utils.getY(60), Utils.getX(220), Utils.getY(200)), totalCash + "");
				GUI.skin = skin_button_back;
				// The Bold style is written into the shared skin asset on every call, overriding
				// the Normal style set in Start.
				skin_button_back.label.fontStyle = FontStyle.Bold;
				// This shows the price of the car currently on screen.
				GUI.Label(new Rect( Utils.getX(100),Utils.getY(70), Utils.getX(85), Utils.getY(150)), " " + cashValues[currentIndex]);
				

								// Only the first open dialog in this order is drawn. The cash,
								// coins and unlock dialogs force GUI.enabled to true so their
								// buttons stay usable while enableGUI is false.
								if(noCoinsDialog.isShown) {
									
									noCoinsDialog.OnGUI();
									
								}
								else
								if(notEnoughCashDialog.isShown) {
									
									
									
									GUI.enabled = true;
									notEnoughCashDialog.OnGUI();
									
								}
								else 
								if(notEnoughCoinsDialog.isShown)
								{
									GUI.enabled = true;
									notEnoughCoinsDialog.OnGUI();
									
								}
								else
								if(unlockCarDialog.isShown) {
									
									GUI.enabled = true;
									unlockCarDialog.OnGUI();
									
								}
			}
		}
		
		
		
		void Play_ButtonClickSound() {
			
			// This needs an AudioSource on the same GameObject.
			audio.PlayOneShot(sound_touch);
			
		}
		
		/// <summary>
		/// Saves the current car's object name, its index under "trailer" and its stats, then shows
		/// the overlay and loads the level. A missing "level" key reads as 0.
		/// </summary>
		void LoadLevel () {
			
			PlayerPrefs.SetString("selected_car", cars[currentIndex].name);
			
			PlayerPrefs.SetInt("trailer", currentIndex);
			
			PlayerPrefs.SetInt("steer",steerValues[currentIndex]);
			PlayerPrefs.SetInt("engine",engineValues[currentIndex]);
			
			PlayerPrefs.SetInt("carscore",carScoreValues[currentIndex]);
			
			PlayerPrefs.SetInt("fourwheeldrive",isFourWheelDrive[currentIndex]);
			PlayerPrefs.Save();

			texture_loading2.SetActive(true);

		 Application.LoadLevel (PlayerPrefs.GetInt("level"));
	
	    }
		
}
