/*
 * Runs the level-failed screen: on start it logs, requests one interstitial and nearly freezes
 * time. Its buttons reset the time scale to 1, then either go to the main menu through the Loading
 * scene or reload the current level. Ad choice uses the same persisted Ads counter and modulo-5
 * rotation as the completion screen, so failures and completions advance one shared sequence.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour {

    private bool displayAdsOnce;

	// Use this for initialization
    void Start()
    {
        SelteMex.MelrovikAds.logScreen("Level " + Application.loadedLevel + " failed");
        print("game fail ads call");
        ShowAds();
        // Time is slowed to just above zero rather than stopped, and each button must reset it to
        // 1 before loading.
        Time.timeScale = 0.00001f;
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
        SelteMex.MelrovikAds.logScreen("Level " + Application.loadedLevel + " Failed Restart");
        transform.root.audio.Play();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ShowAds()
    {
        // Here AdShowTime is incremented only inside the guard, so a repeated call adds nothing.
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            int adsCounter = PlayerPrefs.GetInt("Ads");

            // A counter of 4 requests GamePlay3 and stores 5, so the next screen starts again at
            // AppLovinTag.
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

            GameConstants.AdShowTime += 1;
        }
    }
}
