/*
 * Lets the player browse three buses by sliding the `buses` container sideways in 20-unit steps
 * with iTween. The shown bus is saved as the selection in PlayerPrefs only when its "Bus<n>" flag
 * is set. Awake reads the saved selection and hides the navigation button at either end, then
 * Start slides the row to that bus. `isMovingBus` blocks further clicks until the tween's
 * completion callback clears it. A successful purchase sets the unlock flag for every child of the
 * container.
 */
using UnityEngine;
using TorlaRa;
using SelteMex;
using UnityEngine.UI;

public class BusSelectionScript : MonoBehaviour , IinAppPurchaseEvents
{
    public GameObject buses;
    public GameObject rightButton;
    public GameObject leftButton;
    public GameObject backButton;
    public GameObject unlockAllButton;
    public GameObject lockedImg;
    public Text XPText;

    public Text costText;
    public int[] cost;
    private bool isMovingBus = false;
    int selectedBusNum;
   

    void Awake () {

        selectedBusNum = PlayerPrefs.GetInt("Selected Bus",1);


	   if(selectedBusNum == 3)
        {
            rightButton.SetActive(false);

        }
        else if(selectedBusNum == 1)
        {
            leftButton.SetActive(false);
        }

        // The "Bus3" flag is taken to mean everything is unlocked, since PurchaseSuccessful sets
        // it together with the others.
        if(PlayerPrefs.GetInt("Bus3",0) == 1)
        {
            unlockAllButton.SetActive(false);
            lockedImg.SetActive(false);
        }

	}

    void Start()
    {
        ShowSelectedBus();
        lockedImg.SetActive(false);
    }

    void ShowSelectedBus()
    {
        // Assumes the row starts showing bus 1, so bus n needs an offset of -20*(n-1), for example
        // -40 for bus 3.
        iTween.MoveBy(buses, iTween.Hash("x", -20f*(selectedBusNum-1), "time", 0.8f , "oncomplete", "updateBusMovingFlag", "oncompletetarget", gameObject));
        CheckForUnlock();
    }


    public void LeftNavButton_OnClick()
    {
        audio.Play();
        // Clicks during a slide are ignored, so the index cannot drift away from the bus actually
        // shown.
        if (isMovingBus == true)
            return;

        isMovingBus = true;
        iTween.MoveBy(buses, iTween.Hash("x", 20f, "time", 0.8f, "oncomplete", "updateBusMovingFlag", "oncompletetarget", gameObject));
        // A +20 move brings the previous bus into view; at bus 1 the left button hides, and
        // arriving at 2 from 3 restores the right button.
        selectedBusNum--;

        if(selectedBusNum == 1)
        {
            leftButton.SetActive(false);
        }
        if (selectedBusNum == 2)
        {
            rightButton.SetActive(true);
        }

        // A locked bus leaves the earlier selection saved, because CheckForUnlock writes "Selected
        // Bus" only for unlocked ones.
        CheckForUnlock();
        if(selectedBusNum ==1)
        {
            lockedImg.SetActive(false);
        }
    }

    public void RightNavButton_OnClick()
    {
        audio.Play();
        if (isMovingBus == true)
            return;

        isMovingBus = true;
        iTween.MoveBy(buses, iTween.Hash("x", -20f, "time", 0.8f, "oncomplete", "updateBusMovingFlag", "oncompletetarget", gameObject));
        selectedBusNum++;


        if (selectedBusNum == 3)
        {
            rightButton.SetActive(false);
        }
        if (selectedBusNum == 2)
        {
            leftButton.SetActive(true);
        }

        CheckForUnlock();
    }

    public void UnlockAllBusClick()
    {
        audio.Play();
        AndroidInAppPurchases.PurchaseItem("com.gv.threed.offroad.oilcargo.trucksim.unlock", this);

    }


    /// <summary>
    /// iTween calls this by its string name through "oncomplete", so renaming it leaves
    /// `isMovingBus` stuck at true.
    /// </summary>
    void updateBusMovingFlag()
    {
        isMovingBus = false;
    }

    public void BackButtonClick()
    {
        Application.LoadLevel("MainMenu");
    }

    public void WatchAdButtonClick()
    {
        MelrovikAds.logScreen("WatchVideo");
    }

    public void incentivizeUsers()
    {
        // A missing "XP" key reads as 0, so the first reward stores 100.
        PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP") + 100);
        XPText.text = PlayerPrefs.GetInt("XP",0).ToString("n0");
    }

    void CheckForUnlock()
    {
        // The key comes from the index, for example "Bus2"; an absent flag defaults to 0 and
        // counts as locked.
        if (PlayerPrefs.GetInt("Bus" + selectedBusNum, 0) == 0)
        {
            lockedImg.SetActive(true);  
        }
        else
        {
            lockedImg.SetActive(false);
            PlayerPrefs.SetInt("Selected Bus", selectedBusNum);

        }

    }

    #region Purchase Handlers and Ads

    public void PurchaseSuccessful(string Id)
    {
        // The loop runs from 1 to the child count to match the 1-based "Bus<n>" keys.
        for(int i = 1; i <= buses.transform.childCount; i++)
        {
            PlayerPrefs.SetInt("Bus" + i,1);
        }
        lockedImg.SetActive(false);
        PlayerPrefs.SetInt("Selected Bus", selectedBusNum);
    }
    #endregion

    public void handlerIAPItem(string id)
    {
        AndroidInAppPurchases.PurchaseItem(id, this);
    }

    void OnApplicationPause(bool pause)
    {
    }

    void OnApplicationResume()
    {
    }
    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
        MelrovikAds.onApplicationQuit();
    }
}
