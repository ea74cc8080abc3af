/*
 * Wires the main menu's play, more apps, rate us and remove ads DialogButtons. Each button gets a
 * touch-down and a touch-up handler, and the work happens on touch-up, skipped while
 * MainMenuSceneScript.disableButtons is set. Update copies that same flag into every button's
 * enabled state each frame, and it hides the remove-ads button once the ads SDK reports all ads
 * removed. A finished purchase comes back through PurchaseSuccessful from the IinAppPurchaseEvents
 * interface.
 */
using TorlaRa;
using UnityEngine;
using System.Collections;

public class MainMenuButtonScript : MonoBehaviour,IinAppPurchaseEvents
{
    public GameObject PlayButton;
    public GameObject MoreAppsButton;
    public GameObject RateUsButton;

    public GameObject RemoveAdsButton;
	public GameObject Upper;
	public GameObject Lower;
	public GameObject MC;
	public bool Upper_Check;
	public bool Lower_Check;
	
    // Use this for initialization
    void Start ()
    {
        PlayButton.GetComponent<DialogButton>().TouchDown_Click_Event += PlayButtonClickListener;
        PlayButton.GetComponent<DialogButton>().TouchUp_Click_Event += PlayButtonUpClickListener;

        MoreAppsButton.GetComponent<DialogButton>().TouchDown_Click_Event += MoreAppsButtonClickListener;
        MoreAppsButton.GetComponent<DialogButton>().TouchUp_Click_Event += MoreAppsButtonUpClickListener;

        RateUsButton.GetComponent<DialogButton>().TouchDown_Click_Event += RateUsButtonClickListener;
        RateUsButton.GetComponent<DialogButton>().TouchUp_Click_Event += RateUsButtonUpClickListener;

        RemoveAdsButton.GetComponent<DialogButton>().TouchDown_Click_Event += RemoveAdsButtonClickListener;
        RemoveAdsButton.GetComponent<DialogButton>().TouchUp_Click_Event += RemoveAdsButtonUpClickListener;
    }

    void RemoveAdsButtonClickListener(GameObject Sender)
    {

    }
    void RemoveAdsButtonUpClickListener(GameObject Sender)
    {
        if (!MainMenuSceneScript.disableButtons)
        {
            // Passes this as the IinAppPurchaseEvents receiver, and PurchaseSuccessful below
            // handles a completed purchase.
            AndroidInAppPurchases.PurchaseItem("srb_removeads", this);
        }
    }

    void MoreAppsButtonClickListener(GameObject Sender)
    {

    }
    void MoreAppsButtonUpClickListener(GameObject Sender)
    {
        if (!MainMenuSceneScript.disableButtons)
        {
            Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
        }
    }

    void RateUsButtonClickListener(GameObject Sender)
    {

    }
    void RateUsButtonUpClickListener(GameObject Sender)
    {
        if (!MainMenuSceneScript.disableButtons)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + AdNetworkID_Android.PACKAGE_NAME);
        }
    }

    void PlayButtonClickListener(GameObject Sender)
    {
        
    }

    void PlayButtonUpClickListener(GameObject Sender)
    {
        if (!MainMenuSceneScript.disableButtons)
		{
			Upper_Check = true;
			Lower_Check = true;
			// The scene change goes through the Walls coroutine, which waits zero seconds and then
			// loads scene 1.
			StartCoroutine(Walls());
			iPhoneUtils.Vibrate();
		}
    }

	IEnumerator Walls()
	{
		yield return new WaitForSeconds(00);
		Application.LoadLevel(1);
	}

	
    // Update is called once per frame
    void Update ()
    {
        // One of the two branches runs every frame, so a change to the static flag made elsewhere
        // takes effect on the next Update without any event.
        if (MainMenuSceneScript.disableButtons)
        {
            PlayButton.GetComponent<DialogButton>().enabled = false;
            RateUsButton.GetComponent<DialogButton>().enabled = false;
            MoreAppsButton.GetComponent<DialogButton>().enabled = false;
            RemoveAdsButton.GetComponent<DialogButton>().enabled = false;
        }

        if (!MainMenuSceneScript.disableButtons)
        {
            PlayButton.GetComponent<DialogButton>().enabled = true;
            RateUsButton.GetComponent<DialogButton>().enabled = true;
            MoreAppsButton.GetComponent<DialogButton>().enabled = true;
            RemoveAdsButton.GetComponent<DialogButton>().enabled = true;
        }

        // This is checked every frame, so the button disappears as soon as the SDK reports
        // removal, including right after PurchaseSuccessful.
        if(SelteMex.MelrovikAds.areAllAdsRemoved())
        {
            RemoveAdsButton.SetActive(false);
        }
    }

    public void PurchaseSuccessful(string id)
    {
        // Saves "Ads" as 1 and also tells the SDK to drop all ads.
        PlayerPrefs.SetInt("Ads",1);
        SelteMex.MelrovikAds.removeAllAds();
    }
}
