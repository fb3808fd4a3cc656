/*
 * Tests for the Level1 dialogs: level complete, game fail and pause. Each test builds the scene
 * through Scenes, opens a dialog or clicks its buttons, then checks PlayerPrefs, Time.timeScale,
 * the scene the stub engine loaded, and the ad calls that were printed.
 */
using UnityEngine;
using Xunit;

public class DialogTests : SceneTest
{
	/// <summary>
	/// Dialogs start inactive, so GameObject.Find cannot see them. FindChild on the canvas
	/// transform reaches them anyway. One Step then runs the dialog's Start, because the stub
	/// starts only live behaviours.
	/// </summary>
	static GameObject Open(string dialog)
	{
		GameObject go = GameObject.Find("Canvas").transform.FindChild(dialog).gameObject;
		go.SetActive(true);
		Engine.Step();
		return go;
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevelOnlyWhenTheHighestIsFinished()
	{
		Scenes.AddAll();
		// Each triple is selected level, unlocked level, expected unlocked level: 3,3 → 4 because
		// the highest level was finished; 2,4 → 4 because an earlier level changes nothing; 10,10
		// → 10 because there is no eleventh level.
		foreach (int[] levels in new[] { new[] { 3, 3, 4 }, new[] { 2, 4, 4 }, new[] { 10, 10, 10 } }) {
			PlayerPrefs.SetInt("Selected Level", levels[0]);
			PlayerPrefs.SetInt("Levels Unlocked", levels[1]);
			Application.LoadLevel("Level1");
			Open("LevelComplete");
			Assert.Equal(levels[2], PlayerPrefs.GetInt("Levels Unlocked"));
		}
		Assert.Equal(0.000001f, Time.timeScale);
	}

	[Fact]
	public void LevelCompleteAndFailShareOneRotationOfFiveAds()
	{
		Scenes.AddAll();
		for (int i = 0; i < 6; i++) {
			Application.LoadLevel("Level1");
			Open(i % 2 == 0 ? "LevelComplete" : "GameFail").SendMessage("ShowAds");
		}
		// Six openings give six ads: the five tags in turn, then back to the first. The rotation
		// therefore continues across level loads and across both kinds of dialog.
		Assert.Equal(new[] { "AppLovinTag", "GamePlay", "GamePlay1", "GamePlay2", "GamePlay3", "AppLovinTag" }, Calls("MelrovikAds.getInterestitial"));
		Assert.Equal(0.00001f, Time.timeScale);
	}

	[Fact]
	public void NextLoadsTheNextLevelThroughLoadingAndAfterLevelTenTheLevelSelection()
	{
		Scenes.AddAll();
		PlayerPrefs.SetInt("Selected Level", 3);
		Application.LoadLevel("Level1");
		Open("LevelComplete").GetComponent<GameCompleteScript>().NextButtonClick();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Level4", GameConstants.sceneToLoad);
		// The Loading scene is built but no frame runs, so LoadingScript's Start has not yet
		// loaded Level4.
		Assert.Equal("Loading", Application.loadedLevelName);

		PlayerPrefs.SetInt("Selected Level", 10);
		Application.LoadLevel("Level1");
		Open("LevelComplete").GetComponent<GameCompleteScript>().NextButtonClick();
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void DialogButtonsRestoreTimeAndLoadTheMenuOrRestartTheLevel()
	{
		Scenes.AddAll();
		foreach (string dialog in new[] { "LevelComplete", "GameFail", "Pause" }) {
			Click(dialog, "MainMenuButtonClick");
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("MainMenu", GameConstants.sceneToLoad);
			Assert.Equal("Loading", Application.loadedLevelName);

			Click(dialog, "RestartButtonClick");
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("Level1", Application.loadedLevelName);
			// Restart builds a fresh Level1, where the dialog starts inactive again.
			Assert.Null(GameObject.Find(dialog));
		}
	}

	/// <summary>Opens the dialog in a new Level1 with time slowed, and clicks the button.</summary>
	static void Click(string dialog, string button)
	{
		Application.LoadLevel("Level1");
		Open(dialog);
		// Time is set to 0.5 so that the later checks for timeScale 1 prove that the button
		// restored it.
		Time.timeScale = 0.5f;
		GameObject.Find(dialog).SendMessage(button);
	}

	[Fact]
	public void PauseNearlyStopsTimeWithItsAdUnlessAdsIsOneAndResumes()
	{
		Load("Level1");
		PauseScript pause = GameObject.Find("Canvas").transform.FindChild("Pause").GetComponent<PauseScript>();
		pause.PauseButtonClick();
		Assert.Equal(0.000001f, Time.timeScale);
		Assert.NotNull(GameObject.Find("Pause"));
		pause.ResumeButtonClick();
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Pause"));
		// With Ads at 1, the second pause shows exactly one ad, the "Pause" placement.
		PlayerPrefs.SetInt("Ads", 1);
		pause.PauseButtonClick();
		Assert.Equal(new[] { "Pause" }, Calls("MelrovikAds.getInterestitial"));
	}
}
