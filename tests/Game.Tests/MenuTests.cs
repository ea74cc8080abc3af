/*
 * Drives two main-menu setups and checks what each tap does. Each test picks a fill method,
 * SpriteMenu or ThirdMenu, and Open registers it for the MainMenu scene with a saved rateus
 * counter, then loads that scene. Sprites are tapped by projecting their world position through
 * the main camera. Dialog buttons are clicked by their index among the drawn buttons. The fields
 * are set by the fill method while the scene loads and are read later by the test bodies, so Open
 * has to run before any of them is used.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The sprite main menu (MainMenuSceneScript + Button) and the third one (MainMenuSceneScript1 + MainMenuButtonScript + DialogButton).
	public class MenuTests : Play
	{
		/// <summary>
		/// The menu script and Touched share this one clip, so a lookup in the played list tells
		/// whether the menu reacted to a tap.
		/// </summary>
		readonly AudioClip touch = new AudioClip();
		GameObject play, more, rate, removeAds, settings, panel, steering, tilt, music;
		AudioSource menuAudio;

		/// <summary>
		/// disableButtons is static, so each test instance clears it instead of inheriting the
		/// value an earlier test left.
		/// </summary>
		public MenuTests() { MainMenuSceneScript.disableButtons = false; }

		static Sprite Picture() { return Sprite.Create(new Texture2D(128, 128), new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f)); }

		/// <summary>
		/// The tag is also the object's name. An orthographic camera at z = -10 faces the z = 0
		/// plane where the sprites sit, so each sprite at a distinct x/y lands on a distinct screen
		/// point.
		/// </summary>
		static void Camera(string tag)
		{
			GameObject c = Make(tag, typeof(Camera));
			c.tag = tag;
			c.GetComponent<Camera>().orthographic = true;
			c.transform.position = new Vector3(0, 0, -10);
		}

		/// <summary>
		/// Builds a tappable sprite with a box collider at (x, y) and attaches the given scripts.
		/// If one of them is a Button, both of its textures also get a picture.
		/// </summary>
		static GameObject Thing(string name, float x, float y, params System.Type[] scripts)
		{
			GameObject g = Make(name, typeof(SpriteRenderer), typeof(BoxCollider));
			g.transform.position = new Vector3(x, y, 0);
			g.GetComponent<SpriteRenderer>().sprite = Picture();
			foreach (System.Type t in scripts)
				g.AddComponent(t);
			if (g.GetComponent<Button>() != null)
				g.GetComponent<Button>().texture1 = g.GetComponent<Button>().texture2 = Picture();
			return g;
		}

		static void Tap(GameObject g)
		{
			// Camera.main is the camera tagged MainCamera, so Tap works only after a fill method
			// has made that camera.
			Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(g.transform.position);
			Host.Click(p.x, p.y);
		}

		/// <summary>
		/// The index counts only drawn entries of kind Button, in draw order. In the rate-us tests,
		/// 0 saves -1 and opens the store, while 1 saves 0 and opens nothing.
		/// </summary>
		static void ClickDialog(int button) { Host.ClickGUI(Host.Drawn.Where(d => d.kind == "Button").ElementAt(button).rect); }

		bool Touched() { return menuAudio.played.Contains(touch); }

		/// <summary>
		/// The DrivingStyle panel starts inactive, with steering and tilt under it, so those two
		/// are shown only after Settings opens the panel.
		/// </summary>
		void SpriteMenu()
		{
			Camera("MainCamera");
			play = Thing("PlayButton", 0, 3, typeof(Button));
			settings = Thing("Settings", -6, -3);
			panel = Make("DrivingStyle");
			steering = Thing("Steering", -3, 0);
			tilt = Thing("Tilt", 3, 0);
			// Both choices are parented to the panel, so deactivating it hides them too.
			steering.transform.parent = tilt.transform.parent = panel.transform;
			panel.SetActive(false);
			music = Thing("MusicButton", 6, -3);
			MainMenuSceneScript menu = Make("MainMenu").AddComponent<MainMenuSceneScript>();
			menu.sound_touch = touch;
			menu.drivingstyle = panel;
			menu.settings = settings;
			menu.steering = steering;
			menu.tilt = tilt;
			menu.MusicButton = music;
			menu.OnImage = Picture();
			menu.OffImage = Picture();
		}

		/// <summary>
		/// Each of the four buttons gets a DialogButton and is handed to MainMenuButtonScript. The
		/// in-app object offers the one SKU that the remove-ads test expects to see requested.
		/// </summary>
		void ThirdMenu()
		{
			Camera("MainCamera");
			Camera("HUDCamera");
			play = Thing("PlayButton", 0, 3, typeof(Button), typeof(DialogButton));
			more = Thing("MoreButton", -4, 0, typeof(DialogButton));
			rate = Thing("RateButton", 4, 0, typeof(DialogButton));
			removeAds = Thing("RemoveAdsButton", 0, -4, typeof(DialogButton));
			Make("MainMenu").AddComponent<MainMenuSceneScript1>().sound_touch = touch;
			MainMenuButtonScript buttons = Make("MC").AddComponent<MainMenuButtonScript>();
			buttons.PlayButton = play;
			buttons.MoreAppsButton = more;
			buttons.RateUsButton = rate;
			buttons.RemoveAdsButton = removeAds;
			Make("InApp").AddComponent<TorlaRa.AndroidInAppPurchases>().SKUs = new[] { "srb_removeads" };
		}

		/// <summary>
		/// The counter is saved before the load, and the tests read its effect right after Open;
		/// for example, a 2 is already 0 by the first assertion. Two frames run before the menu's
		/// AudioSource is kept for Touched.
		/// </summary>
		void Open(System.Action fill, int rateus)
		{
			PlayerPrefs.SetInt("rateus", rateus);
			Host.Scene("MainMenu", fill);
			Host.Load("MainMenu");
			Host.Step(2);
			menuAudio = GameObject.Find("MainMenu").audio;
		}

		/// <summary>
		/// A counter of 2 draws a two-button dialog and resets the counter to 0, and a play tap
		/// then makes no sound. Either button closes the dialog, and after that the next play tap
		/// sounds.
		/// </summary>
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void SpriteMenuRateUsDialogAtTwoBlocksTheMenuUntilSureOrLater(int button)
		{
			Open(SpriteMenu, 2);
			Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
			Assert.True(SelteMex.MelrovikAds.initialised);
			Assert.Equal(2, Host.Drawn.Count(d => d.kind == "Button"));
			Tap(play);
			Assert.False(Touched());

			ClickDialog(button);
			Host.Step();
			Assert.Empty(Host.Drawn);
			Assert.True(Touched());
			Assert.Equal(button == 0 ? -1 : 0, PlayerPrefs.GetInt("rateus"));
			Assert.Equal(button == 0 ? new[] { "market://details?id=com.example.busgame" } : new string[0], Host.OpenedUrls);
			// Clearing the list means the following assertion sees only the sound of the new tap.
			menuAudio.played.Clear();
			Tap(play);
			Assert.True(Touched());
		}

		/// <summary>
		/// Any counter other than 2 draws nothing and keeps its saved value, and a play tap sounds
		/// and loads level 1.
		/// </summary>
		[Theory]
		[InlineData(1)]
		[InlineData(3)]
		[InlineData(-1)]
		public void SpriteMenuRateUsDialogStaysClosedUnlessTheCounterIsTwo(int rateus)
		{
			Open(SpriteMenu, rateus);
			Assert.Empty(Host.Drawn);
			Assert.Equal(rateus, PlayerPrefs.GetInt("rateus"));
			Tap(play);
			Assert.True(Touched());
			Assert.Equal(1, Application.loadedLevel);
		}

		/// <summary>
		/// Tilt saves steering 1 and steering saves 0, and each choice closes the panel. The -1
		/// default on the second read tells a saved 0 apart from a missing key.
		/// </summary>
		[Fact]
		public void SpriteMenuSettingsSaveSteeringOrTiltAndMusicButtonMutesAndUnmutes()
		{
			Open(SpriteMenu, 0);
			Tap(settings);
			Assert.True(panel.activeSelf);
			// While the settings panel is open, the play button gives no touch sound.
			Tap(play);
			Assert.False(Touched());
			Tap(tilt);
			Assert.False(panel.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("steering"));
			Assert.False(MainMenuSceneScript.disableButtons);
			Tap(settings);
			Tap(steering);
			Assert.False(panel.activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt("steering", -1));

			// The music button toggles volume between 0 and 1. It shows OnImage while muted and
			// OffImage while playing.
			Assert.True(menuAudio.isPlaying);
			MainMenuSceneScript menu = menuAudio.GetComponent<MainMenuSceneScript>();
			Tap(music);
			Assert.Equal(0f, menuAudio.volume);
			Assert.Same(menu.OnImage, music.GetComponent<SpriteRenderer>().sprite);
			Tap(music);
			Assert.Equal(1f, menuAudio.volume);
			Assert.Same(menu.OffImage, music.GetComponent<SpriteRenderer>().sprite);
		}

		/// <summary>
		/// With the counter at 2, play, more and rate all do nothing: no URL opens and the scene
		/// stays. Button 1 closes the dialog; after that, more and rate open their URLs in tap
		/// order, and play loads level 1 with one vibration.
		/// </summary>
		[Fact]
		public void ThirdMenuPlayMoreAndRateActOnlyWhenTheMenuIsNotBlocked()
		{
			Open(ThirdMenu, 2);
			Tap(play);
			Tap(more);
			Tap(rate);
			Host.Step();
			Assert.Empty(Host.OpenedUrls);
			Assert.Equal("MainMenu", Application.loadedLevelName);

			ClickDialog(1);
			Host.Step();
			Tap(more);
			Tap(rate);
			Assert.Equal(new[] { AdNetworkID_Android.MORE_APPS_URL, "https://play.google.com/store/apps/details?id=com.example.busgame" }, Host.OpenedUrls);
			Tap(play);
			Host.Step();
			Assert.Equal(1, Application.loadedLevel);
			Assert.Equal(1, Host.Vibrations);
			Assert.Empty(Host.Errors);
		}

		/// <summary>
		/// Both button types are driven through reflection by their shared event and SetDisable
		/// names. A tap counts only while the button is enabled.
		/// </summary>
		[Theory]
		[InlineData(typeof(DialogButton))]
		[InlineData(typeof(DialogButton2))]
		public void ASpriteButtonClicksOnlyWhileEnabledAndOnlyForTheFingerThatPressedIt(System.Type type)
		{
			Camera("MainCamera");
			Camera("HUDCamera");
			GameObject b = Thing("Button", 0, 0, type);
			b.tag = "Button";
			int clicks = 0;
			type.GetEvent("TouchUp_Click_Event").AddEventHandler(b.GetComponent(type), (System.Action<GameObject>)(g => clicks++));
			Host.Step();
			type.GetMethod("SetDisable").Invoke(b.GetComponent(type), new object[] { true });
			Tap(b);
			Assert.Equal(0, clicks);
			type.GetMethod("SetDisable").Invoke(b.GetComponent(type), new object[] { false });
			Tap(b);
			Assert.Equal(1, clicks);

			// From here input arrives as touches. Finger 1 presses and holds on the button while
			// finger 2 begins and ends at (1, 1), which adds no click. The click comes only when
			// finger 1 lifts on the button, raising the count from 1 to 2.
			Host.Platform = RuntimePlatform.Android;
			Vector2 on = UnityEngine.Camera.main.WorldToScreenPoint(b.transform.position), off = new Vector2(1, 1);
			Host.SetTouches(new Touch { fingerId = 1, position = on, phase = TouchPhase.Began });
			Host.Step();
			Host.SetTouches(new Touch { fingerId = 1, position = on, phase = TouchPhase.Stationary }, new Touch { fingerId = 2, position = off, phase = TouchPhase.Began });
			Host.Step();
			Host.SetTouches(new Touch { fingerId = 1, position = on, phase = TouchPhase.Stationary }, new Touch { fingerId = 2, position = off, phase = TouchPhase.Ended });
			Host.Step();
			Assert.Equal(1, clicks);
			Host.SetTouches(new Touch { fingerId = 1, position = on, phase = TouchPhase.Ended });
			Host.Step();
			Assert.Equal(2, clicks);
		}

		/// <summary>
		/// Mouse down alone requests nothing, and the purchase goes out on release. Only a paid
		/// answer removes ads, saves Ads as 1 and hides the button; unpaid, all three stay as they
		/// were.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ThirdMenuRemoveAdsPurchaseHidesTheButtonOnlyWhenPaid(bool paid)
		{
			// The store answers unpaid unless this hook is set, and it is set before Open, ahead
			// of the release that sends the request.
			if (paid)
				OnePF.OpenIAB.StoreAnswersPaid = sku => true;
			Open(ThirdMenu, 0);
			Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(removeAds.transform.position);
			Host.MouseDown(p.x, p.y);
			Host.Step();
			Assert.Empty(OnePF.OpenIAB.PurchaseRequests);
			Host.MouseUp(p.x, p.y);
			Host.Step(2);

			Assert.Equal(new[] { "srb_removeads" }, OnePF.OpenIAB.PurchaseRequests);
			Assert.Equal(paid, SelteMex.MelrovikAds.areAllAdsRemoved());
			Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("Ads"));
			Assert.Equal(!paid, removeAds.activeSelf);
		}
	}
}
