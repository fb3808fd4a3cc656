/*
 * Shows the stored level objective on an intro dialog; OK hides it, shows the controls, turns off
 * the scene camera, messages the main camera and starts the engine sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayScript : MonoBehaviour {

    public Text objText;
    public GameObject controls;
	// Use this for initialization
    void Start()
    {
        SelteMex.MelrovikAds.logScreen("Playing Level " + Application.loadedLevel);
        objText.text = PlayerPrefs.GetString("Objective");
        SelteMex.MelrovikAds.logScreen("Level " + Application.loadedLevel);
    }
	public void OkButtonClicked () {
		gameObject.SetActive (false);
		controls.SetActive (true);
		// GameObject.Find sees only active objects, so this camera must still be active when OK is
		// pressed.
		GameObject.Find ("Camera").SetActive(false);
		GameObject.Find ("Main Camera").SendMessage ("EnableMachine");
		GameObject.Find ("EngineStart").audio.Play ();
		GameObject.Find ("EngineSound").audio.Play ();
	}

    void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
        SelteMex.MelrovikAds.onApplicationQuit();
    }
}
