using UnityEngine;

/// <summary>
/// The Loading scene's script: loads the scene its caller put in GameConstants.sceneToLoad.
/// </summary>
public class LoadingScript : MonoBehaviour {

	void Start () {
		Application.LoadLevel(GameConstants.sceneToLoad);
	}
}
