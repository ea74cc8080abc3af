/*
 * Shows an interstitial for a screen, alternating between that screen's two ad slots on successive
 * calls. CallInterstitialAd matches the caller's place string by substring and picks the primary
 * or alternate slot from that screen's static flag. It passes the slot name to
 * SelteMex.MelrovikAds.getInterestitial, records a label in PLaceToShow and flips the flag. The
 * flags are static, so the alternation carries across scenes for the life of the app.
 */
using UnityEngine;

public class AlternateAdCall
{
    /// <summary>
    /// Label of the most recently requested slot, empty until the first matching call; for some
    /// slots it differs from the slot name passed to the ad call.
    /// </summary>
    public static string PLaceToShow = string.Empty;

    /// <summary>
    /// One toggle per screen, each starting true so that the first call uses the primary slot; each
    /// screen alternates independently of the others.
    /// </summary>
    public static bool MainMenu = true;
    public static bool LevelSelection = true;
    public static bool Gameplay = true;
    public static bool Pause = true;
    public static bool LevelSuccess = true;
    public static bool LevelFail = true;
    public static bool AdFail = true;

    public static void CallInterstitialAd(string Adplace)
    {
        // The checks run in this order and the first substring hit wins. A place that matches none
        // of them requests nothing and changes no state, and a null place throws on Contains.
        if (Adplace.Contains("MainM"))
        {
            if (MainMenu)
            {
                PLaceToShow = "MainMenu";
                SelteMex.MelrovikAds.getInterestitial("MainMenu");
            }
            else
            {
                PLaceToShow = "AlternateMainMenu";
                SelteMex.MelrovikAds.getInterestitial("MainMenuAlternate");
            }
            // Example: three calls with "MainMenu" request MainMenu, then MainMenuAlternate, then
            // MainMenu again, as the flag goes from true to false to true.
            MainMenu = !MainMenu;
        }
        else if (Adplace.Contains("LevelSelect"))
        {
            if (LevelSelection)
            {
                PLaceToShow = "LEvelselect";
                SelteMex.MelrovikAds.getInterestitial("LevelSelection");
            }
            else
            {
                PLaceToShow = "AlternateLevelselect";
                SelteMex.MelrovikAds.getInterestitial("LevelSelectionAlternate");
            }
            LevelSelection = !LevelSelection;
        }
        else if (Adplace.Contains("Gamepl"))
        {
            if (Gameplay)
            {
                PLaceToShow = "Gameplay";
                SelteMex.MelrovikAds.getInterestitial("Gameplay");
            }
            else
            {
                PLaceToShow = "AlternateGameplay";
                SelteMex.MelrovikAds.getInterestitial("GameplayAlternate");
            }
            Gameplay = !Gameplay;
        }
        else if (Adplace.Contains("Paus"))
        {
            if (Pause)
            {
                PLaceToShow = "Pause";
                SelteMex.MelrovikAds.getInterestitial("Pause");
            }
            else
            {
                PLaceToShow = "AlternatePause";
                SelteMex.MelrovikAds.getInterestitial("PauseAlternate");
            }
            Pause = !Pause;
        }
        else if (Adplace.Contains("LevelSucc"))
        {
            if (LevelSuccess)
            {
                PLaceToShow = "Levelsuccess";
                SelteMex.MelrovikAds.getInterestitial("LevelSuccess");
            }
            else
            {
                PLaceToShow = "alternateLevelsucc";
                SelteMex.MelrovikAds.getInterestitial("LevelSuccessAlternate");
            }
            LevelSuccess = !LevelSuccess;
        }
        else if (Adplace.Contains("LevelFai"))
        {
            if (LevelFail)
            {
                PLaceToShow = "levelFail";
                SelteMex.MelrovikAds.getInterestitial("LevelFail");
            }
            else
            {
                PLaceToShow = "alternateLevelfail";
                SelteMex.MelrovikAds.getInterestitial("LevelFailAlternate");
            }
            LevelFail = !LevelFail;
        }
        else if (Adplace.Contains("AdFai"))
        {
            if (AdFail)
            {
                PLaceToShow = "adfail";
                SelteMex.MelrovikAds.getInterestitial("AdFail");
            }
            else
            {
                PLaceToShow = "alternateadfail";
                SelteMex.MelrovikAds.getInterestitial("AdFailAlternate");
            }
            AdFail = !AdFail;
        }
    }

}
