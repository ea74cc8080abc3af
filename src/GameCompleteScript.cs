/*
 * Handles the level-complete screen: it shows the stored objective, unlocks the next level up to
 * 10, adds 1000 XP, and shows an interstitial unless "Ads" is 1. It then resets the bus and nearly
 * freezes time. Each button restores a time scale of 1 before changing scenes. Next and Main Menu
 * go through the "Loading" scene, with `GameConstants.sceneToLoad` naming the target.
 */
using UnityEngine;

using UnityEngine.UI;
using SelteMex;

public class GameCompleteScript : MonoBehaviour
{
    public Text objText;
    public Text xpText;

    void Start()
    {
        objText.text = PlayerPrefs.GetString("Objective");

        // Unlocks only on first completion; for example, selected 3 with 3 unlocked gives 4 > 3,
        // so 4 become unlocked, while replaying level 1 changes nothing.
        if(PlayerPrefs.GetInt("Selected Level") < 10 && PlayerPrefs.GetInt("Selected Level")+1 > PlayerPrefs.GetInt("Levels Unlocked"))
        {
            PlayerPrefs.SetInt("Levels Unlocked", PlayerPrefs.GetInt("Levels Unlocked", 1) + 1);
        }

        MelrovikAds.logScreen("Level " + Application.loadedLevel + " Complete");
        PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP") + 1000);
        xpText.text = PlayerPrefs.GetInt("XP", 0).ToString("n0");

        if (PlayerPrefs.GetInt("Ads",0) != 1)
        {
            ShowAds();
        }
        GameObject.FindGameObjectWithTag("Bus").SendMessage("ResetValues");
        // The near-zero scale halts gameplay while the screen is shown; the buttons set it back to
        // 1.
        Time.timeScale = 0.000001F;
    }



    public void NextButtonClick()
    {
        transform.root.audio.Play();
        GameConstants.wasInGamePlay = true;
        Time.timeScale = 1;

        
        if (PlayerPrefs.GetInt("Selected Level") < 10)
        {
          
            PlayerPrefs.SetInt("Selected Level", PlayerPrefs.GetInt("Selected Level") + 1);

        }
        else
        {
            
              Application.LoadLevel("LevelSelectionScene");

        }
        MelrovikAds.logScreen("Next Level Button Click");

        print("selected level name from next ??" + PlayerPrefs.GetInt("Selected Level"));

        // After the increment, `temp` is the level just finished; finishing level 2 makes the
        // selection 3, so `temp` is 2 and maps to "Level6". Higher values go to level selection.
        int temp = PlayerPrefs.GetInt("Selected Level");

        temp--;

        if (temp == 1)
            GameConstants.sceneToLoad = "Level1";

        else if (temp == 2)
            GameConstants.sceneToLoad = "Level6";

        else if (temp == 3)
            GameConstants.sceneToLoad = "Level9";
        else
            GameConstants.sceneToLoad = "LevelSelectionScene";


        Application.LoadLevel("Loading");
    }

    public void MainMenuButtonClick()
    {
        Time.timeScale = 1;
        transform.root.audio.Play();
        GameConstants.sceneToLoad = "MainMenu";
        Application.LoadLevel("Loading");
    }

    public void RestartButtonClick()
    {
        Time.timeScale = 1;
        MelrovikAds.logScreen("Level " + Application.loadedLevel+ " Restart");
        transform.root.audio.Play();

        // Time is restored first so the reloaded scene does not start frozen.
        Application.LoadLevel(Application.loadedLevel);
        
    }

    public void ShowAds()
    {
        AlternateAdCall.CallInterstitialAd("LevelSuccess");
    }

}
