/*
 * Sets up the main menu: keeps one persistent music object, requests an interstitial only after a
 * return from level selection, shows a banner and offers a rate dialog after gameplay. The start,
 * rate and more buttons play a click, then open level selection or a link and log the action.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

    public GameObject music, rateUsDialog;

	// Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;

        // Find matches by name, so the clone's "(Clone)" suffix is stripped to keep it findable
        // and stop duplicates on later visits.
        if (!GameObject.Find("Music"))
        {
            GameObject clone = Instantiate(music, Vector3.zero, Quaternion.identity) as GameObject;
            clone.name = music.name.Replace("(Clone)", string.Empty);
        }
        
        DontDestroyOnLoad(GameObject.Find("Music"));

        // Level selection sets this flag and it is cleared here, so an ad is requested once per
        // return, alternating between the MainMenu and MainMenu1 placements.
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            SelteMex.MelrovikAds.logScreen("In Back to main menu ads");
            if (PlayerPrefs.GetInt("MM_Ad_Call") == 0)
            {
                SelteMex.MelrovikAds.getInterestitial("MainMenu");
                Debug.Log("MM AD HZ");
                print("MM AD HZ");
                PlayerPrefs.SetInt("MM_Ad_Call", 1);
            }
            else
            {
                SelteMex.MelrovikAds.getInterestitial("MainMenu1");
                Debug.Log("MM AD Unity");
                PlayerPrefs.SetInt("MM_Ad_Call", 0);
            }

            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }

        SelteMex.MelrovikAds.getBanner("MainMenu", SelteMex.MelrovikAds.BannerTopLeftPosition, true);

		// The level screens set this flag and it is cleared here, so the dialog is offered at most
		// once per return from play.
		if (GameConstants.wasInGamePlay) {
            ShowRateUsDialog();
            GameConstants.wasInGamePlay = false;
		}

        SelteMex.MelrovikAds.logScreen("MainMenu");
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            SelteMex.MelrovikAds.getExitAd("MainMenu");
        }

    }

    void ShowRateUsDialog()
    {
        // Once the like button stores 1 under this key, the dialog never shows again.
        if (PlayerPrefs.GetInt("rateus", 0) == 0) {
            rateUsDialog.SetActive(true);
        } 
    }

    public void StartButtonClick()
    {
        audio.Play();
        Application.LoadLevel("LevelSelectionScene");
        SelteMex.MelrovikAds.logScreen("Rate Button click");
    }

    public void LikeItButton_OnClickListener() {
        audio.Play();

        PlayerPrefs.SetInt("rateus", 1);
        PlayerPrefs.Save();

        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);

		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)) {
			FlurryAgent.Instance.logEvent("Like It Button Click");
			}

        SelteMex.MelrovikAds.logScreen("Rate Button click");
    }

    public void MoreButton_OnClickListener() {
        audio.Play();

        Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
        SelteMex.MelrovikAds.logScreen("More Button click");

		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)) {
			FlurryAgent.Instance.logEvent("More Button Clicked ");
		}
    }

    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
        SelteMex.MelrovikAds.onApplicationQuit();
    }
}
