/*
 * Runs when the level-complete screen starts: unlocks the next level in PlayerPrefs, logs,
 * requests an interstitial and nearly freezes time. Every button restores time scale 1 before
 * loading the next level, the main menu or the same level. ShowAds rotates through five placements
 * with a persisted counter taken modulo 5.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

    private bool displayAdsOnce;

    // Use this for initialization
    void Start()
    {
        // Unlocks only when the finished level is the newest one and below 10; selected 3 with 3
        // unlocked gives 4 > 3, so unlocked becomes 4, while replaying level 2 changes nothing.
        if (PlayerPrefs.GetInt("Selected Level") < 10 && (PlayerPrefs.GetInt("Selected Level") + 1 > PlayerPrefs.GetInt("Levels Unlocked")))
        {
            PlayerPrefs.SetInt("Levels Unlocked", PlayerPrefs.GetInt("Levels Unlocked", 1) + 1);
        }

        SelteMex.MelrovikAds.logScreen("Level " + Application.loadedLevel + " Complete");

        ShowAds();

        // A tiny non-zero scale all but stops gameplay behind the dialog; each button sets it back
        // to 1 before leaving.
        Time.timeScale = 0.000001f;
    }

    public void NextButtonClick()
    {
        transform.root.audio.Play();
		GameConstants.wasInGamePlay = true;
        Time.timeScale = 1;
        // Level 10 is the last, so from there the player goes to level selection instead.
        if (PlayerPrefs.GetInt("Selected Level") < 10)
        {
            PlayerPrefs.SetInt("Selected Level", PlayerPrefs.GetInt("Selected Level") + 1);
        }
        else
        {
            Application.LoadLevel("LevelSelectionScene");
            return;
        }
        SelteMex.MelrovikAds.logScreen("Next Level Button Click");
		// The target scene is handed to Loading through GameConstants.sceneToLoad, such as
		// "Level4" after finishing level 3.
		GameConstants.sceneToLoad = "Level" + PlayerPrefs.GetInt("Selected Level");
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
        SelteMex.MelrovikAds.logScreen("Level " + Application.loadedLevel + " Restart");
        transform.root.audio.Play();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ShowAds()
    {
        // The flag allows one ad request per object, but AdShowTime below is incremented on every
        // call.
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            int adsCounter = PlayerPrefs.GetInt("Ads");

            // A counter of 7 gives 7 % 5 = 2, so GamePlay1 is requested and 8 is saved.
            if (adsCounter % 5 == 0)
            {
                SelteMex.MelrovikAds.getInterestitial("AppLovinTag");
                SelteMex.MelrovikAds.logScreen("Applovin Interstitial");
                Debug.Log("ChartboostInterstitial");
                adsCounter += 1;
                PlayerPrefs.SetInt("Ads", adsCounter);
            }
            else if (adsCounter % 5 == 1)
            {
                SelteMex.MelrovikAds.getInterestitial("GamePlay");
                Debug.Log("Admob Interstitial");
                SelteMex.MelrovikAds.logScreen("Admob Interstitial");
                adsCounter += 1;
                PlayerPrefs.SetInt("Ads", adsCounter);
            }
            else if (adsCounter % 5 == 2)
            {
                SelteMex.MelrovikAds.getInterestitial("GamePlay1");
                SelteMex.MelrovikAds.logScreen("chartboost Interstitial");
                Debug.Log("chartboost Interstitial");
                adsCounter += 1;
                PlayerPrefs.SetInt("Ads", adsCounter);
            }
            else if (adsCounter % 5 == 3)
            {
                SelteMex.MelrovikAds.getInterestitial("GamePlay2");
                SelteMex.MelrovikAds.logScreen("Admob Interstitial");
                Debug.Log("Admob Interstitial");
                adsCounter += 1;
                PlayerPrefs.SetInt("Ads", adsCounter);
            }
            else if (adsCounter % 5 == 4)
            {
                SelteMex.MelrovikAds.getInterestitial("GamePlay3");
                Debug.Log("Admob Interstitial");
                SelteMex.MelrovikAds.logScreen("Admob Interstitial");
                adsCounter += 1;
                PlayerPrefs.SetInt("Ads", adsCounter);
            }
        }


        GameConstants.AdShowTime += 1;
    }
}
