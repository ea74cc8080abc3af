/*
 * Runs the main menu. It keeps one persistent music object alive across scenes, requests ads
 * unless ad removal was bought, opens store and social pages, and sells ad removal through the
 * in-app purchase plugin. The saved "Ads" flag links the purchase to Start: PurchaseSuccessful
 * sets it to 1, and later launches then hide the remove-ads button and skip screen logging. The
 * network callbacks initialise the ad SDK with server data or, on failure, with null.
 */
using UnityEngine;
using System.Collections;
using SelteMex;
using TorlaRa;

public class MainMenuScript : GSSNetworkHandlerDelegate, IinAppPurchaseEvents
{
	public GameObject music;
	public GameObject rateUsDialog;

	public GameObject removeAdsButton;

	public GameObject LoadingImg;
	
	void Start () 
	{

        Application.targetFrameRate = 60;



        if (!GameObject.Find("Music"))
		{
			GameObject obj=(GameObject)Instantiate(music,Vector3.zero,Quaternion.identity);
			// The copy takes the prefab's name without "(Clone)", so the Find by name on the next
			// line, and in later scenes, locates it.
			obj.name=music.name.Replace("(Clone)",string.Empty);
		}
		DontDestroyOnLoad(GameObject.Find("Music"));
		if(PlayerPrefs.GetInt("Ads",0)==1)
		{
			removeAdsButton.SetActive(false);
		}
		else{
		
		if(GameConstants.wasInGamePlay){	GameConstants.wasInGamePlay=false;	ShowRateUsDialog();}
		#region ADS
		SelteMex.TenlogixAds.logScreen("MainMenu"); //analytics..
		#endregion
		}
	}
	
	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			#region ADS
			SelteMex.TenlogixAds.getExitAd("MainMenu"); //show exit ad
			#endregion
		}
	}

	void ShowRateUsDialog()
	{
		if (PlayerPrefs.GetInt("rateus", 0) == 0)
			rateUsDialog.SetActive(true);
	
	}
	public void StartButtonClick()
	{

		audio.Play();
		LoadingImg.SetActive (true);
	    #region ADS
	    AlternateAdCall.CallInterstitialAd("LevelSelection");
	    #endregion


		// The two-second wait keeps the loading image and the interstitial on screen before the
		// bus selection scene loads.
		StartCoroutine (wait ());
	}

	IEnumerator wait (){
		yield return new WaitForSeconds (2f);
      
		Application.LoadLevel("BusSelectionScene");
	}
	   
	public void LikeItButton_OnClickListener()
	{
		audio.Play();
		// Setting rateus to 1 stops ShowRateUsDialog from opening the dialog again.
		PlayerPrefs.SetInt("rateus", 1);
		PlayerPrefs.Save();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busgame");
	}
	
	public void FBlikeButton_OnClickListener()
	{
		audio.Play();
		#region ADS
		SelteMex.TenlogixAds.logScreen("FBLike"); //analytics..
		#endregion
		Application.OpenURL("https://www.facebook.com/ExampleStudio");
	}

	public void MoreButton_OnClickListener()
	{
		audio.Play();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
			
	//car selection 			
	public void BusButton_OnClickListener()
	{
		audio.Play();
		Application.LoadLevel("BusSelectionScene");
	}

	public void RemoveAdsButton()
	{
		// The product id is the package name plus ".removeads", and this object is passed as the
		// receiver of the purchase events.
		handlerIAPItem(AdNetworkID_Android.PACKAGE_NAME+".removeads");
	}
	public void PurchaseSuccessful(string Id){
		PlayerPrefs.SetInt("Ads",1);
		removeAdsButton.SetActive(false);
		SelteMex.TenlogixAds.removeAllAds ();
	}
	public void handlerIAPItem(string id){
		TorlaRa.AndroidInAppPurchases.PurchaseItem(id,this);
	}

#region TENLOGIX_ADS
public override void NetworkCallFailure (string errorMsg)
{
    TenlogixAds.init(null); // we have a problem, proceed with default manual Id's. BE CAREFUL : Don't miss BANNER-ID !! 
}

public override void NetworkCallSuccess (string data)
{
    TenlogixAds.init(data); // We are good. init the tenlogix sdk with the IDS from server.
}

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
