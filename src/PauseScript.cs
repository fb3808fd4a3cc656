/*
 * Drives the pause panel's buttons, and each one plays the root's audio click. Pause shows this
 * panel and nearly stops scaled time; the other buttons restore time scale 1, which otherwise
 * persists across scene loads.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	public void PauseButtonClick() {
		transform.root.audio.Play ();
		Time.timeScale = 0.000001f;
		gameObject.SetActive (true);
		// GetInt returns 0 when the key is absent, so the interstitial is requested by default.
		if (PlayerPrefs.GetInt ("Ads") != 1)
		{
			SelteMex.MelrovikAds.getInterestitial("Pause");
		}
	}
	
	public void ResumeButtonClick() {
		transform.root.audio.Play ();
		Time.timeScale = 1f;
		gameObject.SetActive (false);
	}

	public void MainMenuButtonClick() {
		transform.root.audio.Play ();
		Time.timeScale = 1f;
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel ("Loading");
	}
	
	public void RestartButtonClick(){
		transform.root.audio.Play ();
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevel);
	}

}
