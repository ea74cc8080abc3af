using UnityEngine;

public class RateusScript : MonoBehaviour {

	// Use this for initialization
	private AudioSource buttonSound;
	private GameObject senderObj;
	void Start () {

		buttonSound = transform.root.gameObject.GetComponent<AudioSource> ();

	}
	

	public void showRateUs(GameObject sender_)
	{
		senderObj = sender_;	
	}

	public void likeItButton_OnClickListener() {
		buttonSound.Play();
		PlayerPrefs.SetInt("rateus", 1);
		PlayerPrefs.Save ();
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
		}
		#endif
		#if UNITY_IPHONE
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MelrovikAnalytics userInteraceHandler = UserInteraceHandler.getInstance();
			userInteraceHandler.logEvent("Like It Button Click",true);
			Application.OpenURL("itms-apps://itunes.apple.com/app/id"+AdNetworkID_iOS.APP_ID);
			senderObj.SetActive(false);
		}
		#endif
		#if UNITY_ANDROID || UNITY_IPHONE
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			SelteMex.MelrovikAds.logScreen("Like It Button Click");
		}
		#endif
		gameObject.SetActive (false);
		
	}


	public void notNowButton_OnClickListener() {
		buttonSound.Play();
		PlayerPrefs.SetInt("rateus", 0);
		PlayerPrefs.Save ();
		#if UNITY_IPHONE
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MelrovikAnalytics userInteraceHandler = UserInteraceHandler.getInstance();
			userInteraceHandler.logEvent("Not Now Button Click",true);
			gameObject.SetActive(false);
		}
		#endif
		#if UNITY_ANDROID || UNITY_IPHONE
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			SelteMex.MelrovikAds.logScreen("Not Now Button Click");
		}
		#endif
		gameObject.SetActive (false);
		
	}
	
	public void bugButton_OnClickListener() {
		buttonSound.Play();
		SendFeedbackMail();		
		PlayerPrefs.SetInt("rateus", 0);
		PlayerPrefs.Save ();
		
		#if UNITY_IPHONE
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MelrovikAnalytics userInteraceHandler = UserInteraceHandler.getInstance();
			userInteraceHandler.logEvent("Bug Button Click",true);
			gameObject.SetActive(false);
		}
		#endif
		#if UNITY_ANDROID || UNITY_IPHONE
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			SelteMex.MelrovikAds.logScreen("Bug Button Click " );
		}
		#endif
		gameObject.SetActive (false);
		
	}
	

	public void SendFeedbackMail() {
		
		#if UNITY_ANDROID
		AndroidJavaObject activityInstance;
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
		activityInstance = pluginClass.CallStatic<AndroidJavaObject>("instance");

		activityInstance.Call("sendEmail",AdNetworkID_Android.EMAIL_SUBJECT,AdNetworkID_Android.PACKAGE_NAME,AdNetworkID_Android.EMAIL_VERSION,"feedback@studio.example");
		#endif
		
	}
	

}
