/*
 * Covers the screens between the main menu and a level: bus browsing and the unlock-all purchase,
 * bus packs, two kinds of level list, and car selection. Each area has a Fill method that its Open
 * method registers with Host.Scene and then loads. The tests read the objects Fill stored in
 * fields. Purchases go through an AndroidInAppPurchases object whose SKU list FillStore sets.
 * OnePF.OpenIAB records each request and answers paid only when StoreAnswersPaid is set.
 */
using System.Linq;
using System.Reflection;
using TorlaRa;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SelectionTests : Play
	{
		/// <summary>
		/// The only SKU offered in bus selection; UnlockAllBusClick has to request exactly this
		/// string.
		/// </summary>
		const string UnlockAllSku = "com.gv.threed.offroad.oilcargo.trucksim.unlock";

		BusSelectionScript busSelection;
		GameObject buses, rightButton, leftButton, unlockAllButton, lockedImg;
		UnityEngine.UI.Text xpText;
		GameObject[] pictures, locks;
		GameObject lockedDialog, backButton, videoButton, loading;
		Camera camera;

		public SelectionTests()
		{
			// a paid pack is remembered in a static for the rest of the run; each test is a new run
			typeof(busClicks).GetField("purchaseSuccess", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		}

		/// <summary>
		/// Makes the purchase object for a scene; skus is the product list it may request.
		/// </summary>
		static void FillStore(params string[] skus)
		{
			AndroidInAppPurchases iap = Make("InAppPurchases").AddComponent<AndroidInAppPurchases>();
			iap.SKUs = skus;
			iap.googlePublicKey = "key";
		}

		/// <summary>
		/// Three buses, Bus1 to Bus3, under one holder. The tests read the holder's x: 0 for bus 1,
		/// -20 for bus 2 and -40 for bus 3.
		/// </summary>
		static GameObject MakeBuses()
		{
			GameObject holder = Make("Buses");
			for (int i = 1; i <= 3; i++)
				Make("Bus" + i).transform.parent = holder.transform;
			return holder;
		}

		/// <summary>
		/// Wires every object BusSelectionScript uses. The back button is not kept in a field
		/// because only the scene loaded after Back is checked.
		/// </summary>
		void FillBusSelection()
		{
			FillStore(UnlockAllSku);
			buses = MakeBuses();
			rightButton = Make("RightButton");
			leftButton = Make("LeftButton");
			unlockAllButton = Make("UnlockAllButton");
			lockedImg = Make("LockedImg");
			xpText = Make("XPText").AddComponent<UnityEngine.UI.Text>();
			busSelection = Make("BusSelection", typeof(AudioSource)).AddComponent<BusSelectionScript>();
			busSelection.buses = buses;
			busSelection.rightButton = rightButton;
			busSelection.leftButton = leftButton;
			busSelection.backButton = Make("BackButton");
			busSelection.unlockAllButton = unlockAllButton;
			busSelection.lockedImg = lockedImg;
			busSelection.XPText = xpText;
		}

		void OpenBusSelection()
		{
			Host.Scene("BusSelectionScene", FillBusSelection);
			Host.Load("BusSelectionScene");
			Host.Step();
		}

		[Fact]
		public void BusSelectionBrowsesShowsTheLockOfALockedBusKeepsTheSavedBusAndGoesBack()
		{
			OpenBusSelection();
			// One second lets each slide finish before the holder's x is compared to three
			// decimals.
			Host.Run(1f);
			Assert.False(leftButton.activeSelf);
			Assert.False(lockedImg.activeSelf);

			// Bus 2 is not owned, so the lock and the left button show, and browsing alone saves
			// no selected bus.
			busSelection.RightNavButton_OnClick();
			Host.Run(1f);
			Assert.Equal(-20f, buses.transform.position.x, 3);
			Assert.True(lockedImg.activeSelf);
			Assert.True(leftButton.activeSelf);
			Assert.False(PlayerPrefs.HasKey("Selected Bus"));

			busSelection.RightNavButton_OnClick();
			Host.Run(1f);
			// At bus 3 (-40) the right button hides, and two left steps return to 0 with the lock
			// and the left button hidden.
			Assert.Equal(-40f, buses.transform.position.x, 3);
			Assert.False(rightButton.activeSelf);

			busSelection.LeftNavButton_OnClick();
			Host.Run(1f);
			busSelection.LeftNavButton_OnClick();
			Host.Run(1f);
			Assert.Equal(0f, buses.transform.position.x, 3);
			Assert.False(lockedImg.activeSelf);
			Assert.False(leftButton.activeSelf);
			Assert.True(rightButton.activeSelf);

			busSelection.BackButtonClick();
			Host.Step();
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		/// <summary>
		/// Presses made while a slide is running are ignored. Pressing right, then right and left
		/// again at 0.5 s, still ends at -20, and a later right press reaches -40.
		/// </summary>
		[Fact]
		public void BusSelectionIgnoresASecondPressUntilTheSlideEnds()
		{
			OpenBusSelection();
			Host.Run(1f);

			busSelection.RightNavButton_OnClick();
			Host.Run(0.5f);
			busSelection.RightNavButton_OnClick();
			busSelection.LeftNavButton_OnClick();
			Host.Run(0.5f);
			Assert.Equal(-20f, buses.transform.position.x, 3);

			busSelection.RightNavButton_OnClick();
			Host.Run(1f);
			Assert.Equal(-40f, buses.transform.position.x, 3);
			Assert.False(rightButton.activeSelf);
		}

		/// <summary>
		/// With all three buses owned and bus 3 saved, the screen opens at -40 with unlock-all, the
		/// lock and the right button hidden.
		/// </summary>
		[Fact]
		public void BusSelectionOpensOnTheSavedBusOnceEveryBusIsUnlocked()
		{
			for (int i = 1; i <= 3; i++)
				PlayerPrefs.SetInt("Bus" + i, 1);
			PlayerPrefs.SetInt("Selected Bus", 3);
			OpenBusSelection();
			Host.Run(1f);

			Assert.False(rightButton.activeSelf);
			Assert.True(leftButton.activeSelf);
			Assert.False(unlockAllButton.activeSelf);
			Assert.False(lockedImg.activeSelf);
			Assert.Equal(-40f, buses.transform.position.x, 3);
		}

		/// <summary>
		/// In both cases the request is sent while bus 2 is on show. Paid sets Bus1 to Bus3 to 1,
		/// selects bus 2 and hides the lock. Unpaid leaves all of them at 0 and keeps the lock
		/// shown.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void UnlockAllBusesGrantsNothingUnpaidAndEveryBusWhenPaid(bool paid)
		{
			OpenBusSelection();
			Host.Run(1f);
			busSelection.RightNavButton_OnClick();
			Host.Run(1f);
			if (paid)
				OnePF.OpenIAB.StoreAnswersPaid = sku => true;

			busSelection.UnlockAllBusClick();

			Assert.Equal(new[] { UnlockAllSku }, OnePF.OpenIAB.PurchaseRequests);
			for (int i = 1; i <= 3; i++)
				Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("Bus" + i));
			Assert.Equal(paid ? 2 : 0, PlayerPrefs.GetInt("Selected Bus"));
			Assert.Equal(!paid, lockedImg.activeSelf);
		}

		[Fact]
		public void WatchingTheRewardedAdAddsAHundredXpAndShowsIt()
		{
			PlayerPrefs.SetInt("XP", 250);
			OpenBusSelection();

			// incentivizeUsers is sent by hand as the reward callback, and 250 + 100 = 350 is both
			// saved and shown.
			busSelection.WatchAdButtonClick();
			busSelection.gameObject.SendMessage("incentivizeUsers");

			Assert.Contains("WatchVideo", SelteMex.MelrovikAds.ScreensLogged);
			Assert.Equal(350, PlayerPrefs.GetInt("XP"));
			Assert.Equal("350", xpText.text);
		}

		// ---- bus packs (busClicks) ----

		void FillBusPacks()
		{
			// The pack store offers one product, and pack 3 requests it.
			FillStore("YOUR_PRODUCT_ID");
			// The packs are DialogButtons at (-3, 0), (0, 0) and (3, 0), clicked through this
			// orthographic HUD camera.
			Camera hud = Make("HUDCamera", typeof(Camera)).camera;
			hud.tag = "HUDCamera";
			hud.orthographic = true;
			hud.transform.position = new Vector3(0f, 0f, -10f);
			busClicks packs = Make("Packs").AddComponent<busClicks>();
			GameObject[] pack = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				// Each pack is named by its number, so the tests find it with GameObject.Find.
				pack[i] = Make((i + 1).ToString(), typeof(SpriteRenderer), typeof(BoxCollider), typeof(DialogButton));
				pack[i].transform.position = new Vector3(3f * (i - 1), 0f, 0f);
			}
			packs.Pack1 = pack[0];
			packs.Pack2 = pack[1];
			packs.Pack3 = pack[2];
			packs.buses = MakeBuses();
			packs.lockedImg = Make("LockedImg");
		}

		/// <summary>
		/// Clicks the screen point under the object's centre, as projected by cam.
		/// </summary>
		static void ClickObject(GameObject target, Camera cam)
		{
			Vector3 point = cam.WorldToScreenPoint(target.transform.position);
			Host.Click(point.x, point.y);
		}

		void OpenBusPacks()
		{
			Host.Scene("BusSelectionScene", FillBusPacks);
			Host.Load("BusSelectionScene");
			Host.Step();
		}

		/// <summary>
		/// Pack 1 is free: it saves PackSelected as 1, requests nothing and goes to level
		/// selection.
		/// </summary>
		[Fact]
		public void TheFreePackOpensLevelSelection()
		{
			OpenBusPacks();
			ClickObject(GameObject.Find("1"), GameObject.Find("HUDCamera").camera);

			Assert.Equal(1, PlayerPrefs.GetInt("PackSelected"));
			Assert.Empty(OnePF.OpenIAB.PurchaseRequests);
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		}

		/// <summary>
		/// Pack 3 saves PackSelected as 3, requests the product and stays on bus selection. A paid
		/// answer grants Bus1 to Bus3 and 5 unlocked levels, so a second tap goes on to level
		/// selection. An unpaid answer leaves everything at 0, and the second tap stays put.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void APaidPackUnlocksTheBusesAndFiveLevelsAndAnUnpaidOneNothing(bool paid)
		{
			if (paid)
				OnePF.OpenIAB.StoreAnswersPaid = sku => true;
			OpenBusPacks();
			Camera hud = GameObject.Find("HUDCamera").camera;

			ClickObject(GameObject.Find("3"), hud);

			Assert.Equal(3, PlayerPrefs.GetInt("PackSelected"));
			Assert.Equal(new[] { "YOUR_PRODUCT_ID" }, OnePF.OpenIAB.PurchaseRequests);
			Assert.Equal("BusSelectionScene", Application.loadedLevelName);
			Assert.Equal(paid ? 5 : 0, PlayerPrefs.GetInt("Levels Unlocked"));
			for (int i = 1; i <= 3; i++)
				Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("Bus" + i));

			ClickObject(GameObject.Find("3"), hud);
			Assert.Equal(paid ? "LevelSelectionScene" : "BusSelectionScene", Application.loadedLevelName);
		}

		// ---- level selection (LevelSelectionScript) ----

		void FillLevelSelection()
		{
			// The Music object is tagged so tests can check that it is destroyed when a level
			// starts and kept when a level is refused.
			Make("Music", typeof(AudioSource)).tag = "Music";
			LevelSelectionScript levels = Make("LevelSelection", typeof(AudioSource)).AddComponent<LevelSelectionScript>();
			GameObject holder = Make("Levels");
			holder.transform.parent = levels.transform;
			// Ten level entries, each with a Lock as child 0, which LockShown reads.
			for (int i = 1; i <= 10; i++)
			{
				GameObject level = Make("Level" + i);
				level.transform.parent = holder.transform;
				Make("Lock").transform.parent = level.transform;
			}
		}

		LevelSelectionScript OpenLevelSelection()
		{
			Host.Scene("LevelSelectionScene", FillLevelSelection);
			// Loading is registered so that starting a level can pass through it.
			Host.Scene("Loading", () => Make("Loading").AddComponent<LoadingScript>());
			Host.Load("LevelSelectionScene");
			Host.Step();
			return Object.FindObjectOfType<LevelSelectionScript>();
		}

		static bool LockShown(int level)
		{
			// level is 1-based, so level 2 is child index 1.
			return GameObject.Find("Levels").transform.GetChild(level - 1).GetChild(0).gameObject.activeSelf;
		}

		[Fact]
		public void AnUnlockedLevelSavesItsDataAndLoadsItsSceneThroughLoading()
		{
			// With 3 unlocked, levels 2 and 3 lose their lock and level 4 keeps it.
			PlayerPrefs.SetInt("Levels Unlocked", 3);
			LevelSelectionScript levels = OpenLevelSelection();
			Assert.False(LockShown(2));
			Assert.False(LockShown(3));
			Assert.True(LockShown(4));

			// Starting level 3 saves its data (2 bus stops, 4 passengers, 320 s) and loads
			// Loading, then Level1. The tagged music is gone by then.
			levels.LevelButtonClick(3);
			Host.Step(2);

			Assert.Equal(new[] { "LevelSelectionScene", "Loading", "Level1" }, Host.LoadedScenes);
			Assert.Null(GameObject.FindGameObjectWithTag("Music"));
			Assert.Equal(3, PlayerPrefs.GetInt("Selected Level"));
			Assert.Equal("Pick up workers and help them locate the construction area.", PlayerPrefs.GetString("Objective"));
			Assert.Equal(2, PlayerPrefs.GetInt("Bus Stops Count"));
			Assert.Equal(4, PlayerPrefs.GetInt("Passengers Count"));
			Assert.Equal(320, PlayerPrefs.GetInt("Level Time"));
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void EveryUnlockedLevelOfTheTenLosesItsLock()
		{
			// With 9 unlocked, levels 2 to 9 show no lock and level 10 keeps it.
			PlayerPrefs.SetInt("Levels Unlocked", 9);
			OpenLevelSelection();
			for (int level = 2; level <= 9; level++)
				Assert.False(LockShown(level));
			Assert.True(LockShown(10));
		}

		[Fact]
		public void LevelListWatchAdLogsTheVideoAndItsRewardAddsAHundredXp()
		{
			PlayerPrefs.SetInt("XP", 250);
			LevelSelectionScript levels = OpenLevelSelection();

			// Same reward flow as in bus selection: sending incentivizeUsers raises 250 to 350.
			levels.WatchAdButtonClick();
			levels.gameObject.SendMessage("incentivizeUsers");

			Assert.Contains("WatchVideo", SelteMex.MelrovikAds.ScreensLogged);
			Assert.Equal(350, PlayerPrefs.GetInt("XP"));
		}

		[Fact]
		public void ALockedLevelIsRefusedAndBackReturnsToTheMainMenu()
		{
			// With nothing saved only level 1 is open, so level 2 is refused, no selected level is
			// written and the music stays.
			LevelSelectionScript levels = OpenLevelSelection();
			Assert.True(LockShown(2));

			levels.LevelButtonClick(2);
			Host.Step();
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
			Assert.False(PlayerPrefs.HasKey("Selected Level"));
			Assert.NotNull(GameObject.FindGameObjectWithTag("Music"));

			levels.BackButtonClick();
			Host.Step();
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		// ---- level selection by picture (LevelSelectionSceneScript) ----

		static GameObject Box(string name, float x, float y)
		{
			// A collider-only object, clickable by its position without any sprite.
			GameObject box = Make(name, typeof(BoxCollider));
			box.transform.position = new Vector3(x, y, 0f);
			return box;
		}

		void FillPictures()
		{
			// An orthographic main camera at z = -10, so the pictures at (-3, 1), (0, 1) and (3,
			// 1) map to distinct screen points.
			camera = Make("Main Camera", typeof(Camera)).camera;
			camera.tag = "MainCamera";
			camera.orthographic = true;
			camera.transform.position = new Vector3(0f, 0f, -10f);
			pictures = new GameObject[3];
			locks = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				pictures[i] = Box("Picture" + i, 3f * (i - 1), 1f);
				locks[i] = Make("Lock" + i);
				// The locks start hidden, and the script shows the ones for locked levels.
				locks[i].SetActive(false);
			}
			lockedDialog = Make("LevelLockedDialog");
			// The Ok box is the dialog's child 0, and clicking it dismisses the dialog.
			Box("Ok", 0f, -3f).transform.parent = lockedDialog.transform;
			lockedDialog.SetActive(false);
			backButton = Box("Back", -6f, -3f);
			videoButton = Box("Video", 6f, -3f);
			// Only the video button is a DialogButton, and it is given this camera directly; the
			// other boxes are plain colliders.
			videoButton.AddComponent<SpriteRenderer>();
			videoButton.AddComponent<DialogButton>();
			videoButton.GetComponent<DialogButton>().cam = camera;
			loading = Make("Loading");
			loading.SetActive(false);
			LevelSelectionSceneScript script = Make("LevelSelection", typeof(AudioSource)).AddComponent<LevelSelectionSceneScript>();
			script.LevelPictures = pictures;
			script.Locks = locks;
			script.levelLockedDialogue = lockedDialog;
			script.Backbutton = backButton;
			script.VideoButton = videoButton;
			script.loading = loading;
		}

		void OpenPictures()
		{
			Host.Scene("LevelSelectionScene", FillPictures);
			Host.Load("LevelSelectionScene");
			Host.Step();
		}

		[Fact]
		public void AnUnlockedPictureSavesTheLevelAndLoadsItsScene()
		{
			// With levels at 2, picture 2's lock shows and picture 1's does not. Clicking picture
			// 1 saves 5 under level, loads Level2 and logs "selectedLevel1".
			PlayerPrefs.SetInt("levels", 2);
			OpenPictures();
			Assert.True(locks[2].activeSelf);
			Assert.False(locks[1].activeSelf);

			ClickObject(pictures[1], camera);

			Assert.Equal(5, PlayerPrefs.GetInt("level"));
			Assert.Equal("Level2", Application.loadedLevelName);
			Assert.Contains("selectedLevel1", SelteMex.MelrovikAds.ScreensLogged);
		}

		[Fact]
		public void ALockedPictureShowsTheLockedDialogWhichAClickDismisses()
		{
			// With nothing saved, the script writes 1 to levels. Picture 1 then opens the locked
			// dialog, hides back and video, and writes no level. Clicking Ok restores them without
			// leaving the scene.
			OpenPictures();
			Assert.Equal(1, PlayerPrefs.GetInt("levels"));

			ClickObject(pictures[1], camera);
			Assert.True(lockedDialog.activeSelf);
			Assert.False(backButton.activeSelf);
			Assert.False(videoButton.activeSelf);
			Assert.False(PlayerPrefs.HasKey("level"));

			ClickObject(lockedDialog.transform.GetChild(0).gameObject, camera);
			Assert.False(lockedDialog.activeSelf);
			Assert.True(backButton.activeSelf);
			Assert.True(videoButton.activeSelf);
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		}

		[Fact]
		public void PicturesVideoButtonLogsTheVideoAndItsRewardAddsAHundredXp()
		{
			PlayerPrefs.SetInt("XP", 250);
			OpenPictures();

			// The video button click logs WatchVideo, and the reward message raises 250 to 350
			// without leaving the scene.
			ClickObject(videoButton, camera);
			Object.FindObjectOfType<LevelSelectionSceneScript>().gameObject.SendMessage("incentivizeUsers");

			Assert.Contains("WatchVideo", SelteMex.MelrovikAds.ScreensLogged);
			Assert.Equal(350, PlayerPrefs.GetInt("XP"));
			Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void EscapeOrTheBackButtonReturnsFromThePicturesToTheMainMenu(bool escape)
		{
			OpenPictures();
			// Escape and the back button both lead to a MainMenu load.
			if (escape)
				Host.PressKey(KeyCode.Escape);
			else
				ClickObject(backButton, camera);
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		// ---- car selection (CarSelectionSceneScript) ----

		void FillCarSelection()
		{
			// The buy button gets a camera of its own through its DialogButton.
			GameObject buy = Make("BuyButton", typeof(SpriteRenderer), typeof(DialogButton));
			buy.GetComponent<DialogButton>().cam = Make("Camera", typeof(Camera)).camera;
			Make("Timer", typeof(Timer));
			CarSelectionSceneScript cars = Make("CarSelection", typeof(AudioSource)).AddComponent<CarSelectionSceneScript>();
			// Three vehicles, boat1 to boat3. With level 6 saved, opening the scene saves boat1's
			// values and loads Level3.
			cars.cars = new[] { Make("boat1"), Make("boat2"), Make("boat3") };
			cars.skin_button_play = new GUISkin();
			cars.skin_button_back = new GUISkin();
			cars.texture_loading = Make("Loading");
			cars.texture_loading2 = Make("Loading2");
		}

		void OpenCarSelection()
		{
			Host.Scene("CarSelectionScene", FillCarSelection);
			Host.Load("CarSelectionScene");
			Host.Step();
		}

		[Fact]
		public void CarSelectionSavesTheVehicleValuesAndLoadsTheChosenLevel()
		{
			PlayerPrefs.SetInt("level", 6);
			OpenCarSelection();

			Assert.Equal("Level3", Application.loadedLevelName);
			Assert.Equal("boat1", PlayerPrefs.GetString("selected_car"));
			Assert.Equal(0, PlayerPrefs.GetInt("trailer"));
			// boat1's values are steer 20, engine 22 and car score 250, with no trailer and no
			// four-wheel drive, and car1 is marked as owned.
			Assert.Equal(20, PlayerPrefs.GetInt("steer"));
			Assert.Equal(22, PlayerPrefs.GetInt("engine"));
			Assert.Equal(250, PlayerPrefs.GetInt("carscore"));
			Assert.Equal(0, PlayerPrefs.GetInt("fourwheeldrive"));
			Assert.Equal(1, PlayerPrefs.GetInt("car1"));
			Assert.Empty(Host.Errors);
		}

		[Theory]
		[InlineData(31000, 0, "", "bus2", 23)]
		[InlineData(70000, 1200, "", "bus3", 28)]
		[InlineData(70000, 1199, "", "bus2", 23)]
		[InlineData(70000, 1200, "3", "bus2", 23)]
		[InlineData(30999, 5000, "", "", 0)]
		[InlineData(70000, 1200, "23", "", 0)]
		public void CheckCarUnlockNamesTheCarThatCashAndCoinsUnlock(int cash, int coins, string unlockedCars, string car, int steer)
		{
			// Cash of 31000 unlocks bus2 (steer 23), and 70000 with 1200 coins unlocks bus3 (steer
			// 28). One coin short, or with car3 already owned, the result falls back to bus2.
			// Below 31000 cash, or with cars 2 and 3 owned, the result is empty with steer 0.
			OpenCarSelection();
			// Each digit marks car<digit> as owned before the check runs.
			foreach (char unlocked in unlockedCars)
				PlayerPrefs.SetInt("car" + unlocked, 1);

			Assert.Equal(car, CarSelectionSceneScript.checkCarUnlock(cash, coins));
			// The result is also saved under checkCarUnlock_Name and checkCarUnlock_steer.
			Assert.Equal(car, PlayerPrefs.GetString("checkCarUnlock_Name"));
			Assert.Equal(steer, PlayerPrefs.GetInt("checkCarUnlock_steer"));
		}
	}
}
