/*
 * Picks which interstitial ad key to request for a screen, alternating between a primary and an
 * alternate key on successive calls for the same screen. CallInterstitialAd tests the place name
 * for substrings in a fixed order, and the first match selects one of seven static flags. That
 * flag decides the key passed to MelrovikAds.getInterestitial and the label stored in PlaceToShow,
 * and then it flips. The flags and PlaceToShow are static, so the alternation carries across all
 * callers for the life of the app domain.
 */
using SelteMex;
using System;
using System.Linq;
using UnityEngine;


public class AlternateAdCall
{
   /// <summary>
   /// Holds a label for the last requested place. The labels differ from the keys sent, for example
   /// "AlternateMainMenu" against "MainMenuAlternate", and the field stays empty until a call
   /// matches.
   /// </summary>
   public static  string PlaceToShow = string.Empty;
    /// <summary>
    /// Each flag starts true, so the first call for a place requests the primary key.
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
       // Matching uses Contains in this order, so names such as "MainMenu" or "PauseMenu" match. A
       // name that matches none of the substrings does nothing, and a null name throws
       // NullReferenceException. Trace: the first "MainMenu" call sends "MainMenu", the second
       // sends "MainMenuAlternate", and the third sends "MainMenu" again.
       if (Adplace.Contains("MainM"))
        {
            if (MainMenu)
            {
                PlaceToShow = "MainMenu";
                MelrovikAds.getInterestitial("MainMenu");
            }
            else
            {
                PlaceToShow = "AlternateMainMenu";
                MelrovikAds.getInterestitial("MainMenuAlternate");
            }
            MainMenu = !MainMenu;
       }

       else if (Adplace.Contains("LevelSelect"))
        {
            if (LevelSelection)
            {
                PlaceToShow = "LEvelselect";
                MelrovikAds.getInterestitial("LevelSelection");
            }
            else
            {
                PlaceToShow = "AlternateLevelselect";
                MelrovikAds.getInterestitial("LevelSelectionAlternate");
            }
            LevelSelection = !LevelSelection;
        }

        else if (Adplace.Contains("Gamepl"))
        {
            if (Gameplay)
            {
                PlaceToShow = "Gameplay";
                MelrovikAds.getInterestitial("Gameplay");
            }
            else
            {
                PlaceToShow = "AlternateGameplay";
                MelrovikAds.getInterestitial("GameplayAlternate");
            }
            Gameplay = !Gameplay;
        }

        else if (Adplace.Contains("Paus"))
        {
            if (Pause)
            {
                PlaceToShow = "Pause";
                MelrovikAds.getInterestitial("Pause");
            }
            else
            {
                PlaceToShow = "AlternatePause";
                MelrovikAds.getInterestitial("PauseAlternate");
            }
            Pause = !Pause;
        }

        else if (Adplace.Contains("LevelSucc"))
        {
            if (LevelSuccess)
            {
                PlaceToShow = "Levelsuccess";
                MelrovikAds.getInterestitial("LevelSuccess");
            }
            else
            {
                PlaceToShow = "alternateLevelsucc";
                MelrovikAds.getInterestitial("LevelSuccessAlternate");
            }
            LevelSuccess = !LevelSuccess;
        }

        else if (Adplace.Contains("LevelFai"))
        {
            if (LevelFail)
            {
                PlaceToShow = "levelFail";
                MelrovikAds.getInterestitial("LevelFail");
            }
            else
            {
                PlaceToShow = "alternateLevelfail";
                MelrovikAds.getInterestitial("LevelFailAlternate");
            }
            LevelFail = !LevelFail;
        }

        else if (Adplace.Contains("AdFai"))
        {
            if (AdFail)
            {
                PlaceToShow = "adfail";
                MelrovikAds.getInterestitial("AdFail");
            }
            else
            {
                PlaceToShow = "alternateadfail";
                MelrovikAds.getInterestitial("AdFailAlternate");
            }
            AdFail = !AdFail;
        }
    }
}
