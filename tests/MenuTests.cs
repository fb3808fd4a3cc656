/*
 * Tests for the main menu, its rate-us dialog, level selection and the loading scene. Each test
 * drives the scenes through button handlers, key presses and scene loads, then checks PlayerPrefs,
 * the loaded scene and the calls the game printed for ads, URLs and email.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void MainMenuKeepsOneMusicAlternatesItsAdAndOffersRatingAfterPlay()
	{
		// Coming back from play with no rateus answer shows the RateUs dialog; with rateus set to
		// 1 it stays hidden.
		GameConstants.wasInGamePlay = true;
		Load("LevelSelectionScene");
		Application.LoadLevel("MainMenu");
		Engine.Step();
		GameObject music = GameObject.Find("Music");
		Assert.NotNull(GameObject.Find("RateUs"));

		GameConstants.wasInGamePlay = true;
		PlayerPrefs.SetInt("rateus", 1);
		Application.LoadLevel("LevelSelectionScene");
		Engine.Step();
		Application.LoadLevel("MainMenu");
		Engine.Step();
		Assert.Null(GameObject.Find("RateUs"));
		// The Music object from the first visit is still the only one after reloading the menu.
		Assert.Same(music, GameObject.Find("Music"));
		Object.Destroy(music);
		Assert.Null(GameObject.Find("Music"));
		// Each menu visit asks for an interstitial, and the placement alternates between
		// "MainMenu" and "MainMenu1".
		Assert.Equal(new[] { "MainMenu", "MainMenu1" }, Calls("MelrovikAds.getInterestitial"));
	}

	[Fact]
	public void MainMenuButtonsRateOpenTheStoreAndStart()
	{
		Load("MainMenu");
		MainMenuScript menu = Find<MainMenuScript>("MainMenu");
		menu.LikeItButton_OnClickListener();
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
		menu.MoreButton_OnClickListener();
		// Liking opens the store page for the package, and More opens the more-apps link.
		Assert.Equal(new[] { "market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.MORE_APPS_URL }, Calls("Application.OpenURL"));

		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		// Only the Escape pressed after the platform is set to LinuxPlayer is expected to request
		// an exit ad.
		Assert.Equal(new[] { "MainMenu" }, Calls("MelrovikAds.getExitAd"));

		Scenes.Click("Start");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void RateUsButtonsSetTheAnswerAndClose()
	{
		Load("MainMenu");
		GameObject dialog = Find<MainMenuScript>("MainMenu").rateUsDialog;
		RateusScript rateUs = dialog.GetComponent<RateusScript>();
		dialog.SetActive(true);
		Engine.Step();
		rateUs.likeItButton_OnClickListener();
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
		Assert.False(dialog.activeInHierarchy);

		dialog.SetActive(true);
		rateUs.notNowButton_OnClickListener();
		// The default of 5 shows that Not Now writes 0 rather than leaving the key unset.
		Assert.Equal(0, PlayerPrefs.GetInt("rateus", 5));
		Assert.False(dialog.activeInHierarchy);

		PlayerPrefs.SetInt("rateus", 1);
		dialog.SetActive(true);
		rateUs.bugButton_OnClickListener();
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		Assert.False(dialog.activeInHierarchy);
		// On the default platform, reporting a bug calls the Java email activity once.
		Assert.Single(Calls("Java com.oas.emailcompose.EmailActivity.instance().sendEmail"));

		Application.platform = RuntimePlatform.IPhonePlayer;
		PlayerPrefs.SetInt("rateus", 1);
		dialog.SetActive(true);
		rateUs.bugButton_OnClickListener();
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		Assert.False(dialog.activeInHierarchy);
	}

	[Fact]
	public void LevelSelectionOpensOnlyUnlockedLevels()
	{
		PlayerPrefs.SetInt("Levels Unlocked", 3);
		Load("MainMenu");
		Scenes.Click("Start");
		Engine.Run(0.5f);
		Transform levels = GameObject.Find("Levels").transform;
		// Level n is child n-1, and its first child, the lock, shows only for levels above the 3
		// unlocked.
		for (int level = 2; level <= 10; level++)
			Assert.Equal(level > 3, levels.GetChild(level - 1).GetChild(0).gameObject.activeInHierarchy);
		// The expected heights are read after half a second of running, when these levels are
		// expected to have settled.
		Assert.Equal(new[] { 144f, -23f, -185f }, new[] { levels.GetChild(3).localPosition.y, levels.GetChild(4).localPosition.y, levels.GetChild(9).localPosition.y });

		// A locked level ignores the click and the scene stays put.
		Scenes.Click("Level 4");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		// An unlocked level stores its number, objective and time, removes the Music object, and
		// sends the loading scene to Level3.
		Scenes.Click("Level 3");
		Assert.Equal(3, PlayerPrefs.GetInt("Selected Level"));
		Assert.Equal("Flatten the Tar on Road", PlayerPrefs.GetString("Objective"));
		Assert.Equal(200, PlayerPrefs.GetInt("Level Time"));
		Assert.Null(GameObject.FindGameObjectWithTag("Music"));
		Assert.Equal("Level3", GameConstants.sceneToLoad);
		Assert.Equal("Loading", Application.loadedLevelName);

		Application.LoadLevel("LevelSelectionScene");
		Find<LevelSelectionScript>("LevelSelection").BackButtonClick();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingLoadsTheSceneAskedFor()
	{
		GameConstants.sceneToLoad = "LevelSelectionScene";
		Load("Loading");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}
}
