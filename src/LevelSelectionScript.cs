/*
 * Drives the level selection screen. On start it reads how many levels are unlocked, unlocks their
 * buttons and tweens the ten buttons into three rows. Choosing an unlocked level writes its number
 * and its table entries (objective, stops, passengers, time) to PlayerPrefs, then loads it through
 * the Loading scene. GetLevelData is also called by the gameplay timer to refresh those entries.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

    private int totalUnlockedLevels;

    public GameObject watchAdsButton;

    /// <summary>
    /// Each table holds ten entries, read at index level number minus one.
    /// </summary>
    private string[] missionObjectives = {"Clear Path through Mud",
	 "Drop Tar on the marked Road Lanes",
	 "Flatten the Tar on Road",
	 "Paint the Road", 
	 "Drop Tar on the cracked Road", 
	 "Flatten the Tar on Road", 
	 "Paint the Road", 
	 "Build Complete Road", 
	 "Build Complete Road", 
	 "Build Complete Road"};
    private int[] busStops = { 1, 
								1, 
	 							2, 
	 							1, 
	 							1, 
	 							3, 
	 							1, 
	 							4, 
	 							2, 
	 							5 };
    private int[] passengers ={ 1, 
									2,
									4,
									3,
									1,
									6,
									3,
									7,
									5,
									11 };
    private int[] time = { 60,
								200,
								200,
								200,
								210,
								200,
								200,
								300,
								200,
								400 };

    public Transform objectiveDialogs;
    private int selectedLevel;

	// Use this for initialization
    void Start()
    {
        // MainMenuScript reads this flag, requests an interstitial on its next start and clears
        // it.
        PlayerPrefs.SetInt("ChartBoastPart", 1);

        totalUnlockedLevels = PlayerPrefs.GetInt("Levels Unlocked", 1);
        CheckUnlockedLevels();
        ButtonsAnimation();
        SelteMex.MelrovikAds.logScreen("Level Selection Scene");
    }
	
	// Update is called once per frame
	void Update () {
	}
    void CheckUnlockedLevels()
    {
        Transform levelButtonHolder = transform.FindChild("Levels");

        // Index 0 is skipped, as level 1 is never locked; with 3 unlocked, children 1 and 2, that
        // is levels 2 and 3, have their first child hidden.
        for (int i = 1; i < 10; i++)
        {
            if (i < totalUnlockedLevels)
            {
                Transform button = levelButtonHolder.GetChild(i);
                button.GetChild(0).gameObject.SetActive(false);
            }

        }

    }

    void ButtonsAnimation()
    {
        Transform levelButtonHolder = transform.FindChild("Levels");

        for (int i = 0; i < 10; i++)
        {
            float yEndPos = 144f;
            // Children 0 to 3 end at local y 144, 4 to 7 at -23 and 8 to 9 at -185.
            if (i <= 3)
            {
                yEndPos = 144;
            }
            else if (i <= 7)
            {
                yEndPos = -23;
            }
            else
            {
                yEndPos = -185;
            }

            iTween.MoveTo(levelButtonHolder.GetChild(i).gameObject, iTween.Hash("y", yEndPos, "time", 0.4f, "islocal", true));
        }
    }

    public void WatchAdButtonClick()
    { 
    }

    public void BackButtonClick()
    {
        audio.Play();
        Application.LoadLevel("MainMenu");
    }

    public void LevelButtonClick(int levelNum)
    {
        audio.Play();
        // A locked level only plays the click sound.
        if (levelNum > totalUnlockedLevels)
        {
            return;
        }

     
        selectedLevel = levelNum;
        PlayerPrefs.SetInt("Selected Level", levelNum);
        GetLevelData();
        // The persistent music object is destroyed before gameplay; MainMenuScript creates a new
        // one when none is found.
        Object.Destroy(GameObject.FindGameObjectWithTag("Music"));
		GameConstants.sceneToLoad = "Level" + levelNum;
		Application.LoadLevel("Loading");
    }

    public void GetLevelData()
    {
        // Reads the level back from PlayerPrefs, so a caller that never set selectedLevel, such as
        // the timer, gets the same data; the default 1 maps to index 0.
        selectedLevel = PlayerPrefs.GetInt("Selected Level", 1);
        PlayerPrefs.SetInt("Selected Level", selectedLevel);
        PlayerPrefs.SetString("Objective", missionObjectives[selectedLevel - 1]);
        PlayerPrefs.SetInt("Bus Stops Count", busStops[selectedLevel - 1]);
        PlayerPrefs.SetInt("Passengers Count", passengers[selectedLevel - 1]);
        PlayerPrefs.SetInt("Level Time", time[selectedLevel - 1]);
    }

    public void incentivizeUsers()
    {
    }

    void OnApplicationPause(bool pause)
    {
        SelteMex.MelrovikAds.onApplicationPause(pause);
    }
    
    void OnApplicationResume()
    {
        SelteMex.MelrovikAds.onApplicationResume();
    }
    
    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
        SelteMex.MelrovikAds.onApplicationQuit();
    }
}
