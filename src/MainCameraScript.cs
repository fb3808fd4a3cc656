using UnityEngine;

/// <summary>
/// The Main Camera's script: starts the level timer, then hands the level from each machine to the
/// next as its work is done, and opens the level-complete dialog after the last.
/// </summary>
public class MainCameraScript : MonoBehaviour {

	// The level's machines in the order they work.
	public GameObject[] machines;
	public LevelTimerScript levelTimer;
	public GameObject levelCompleteDialog;
	private int currentMachine;

	// Sent by GamePlayScript when the objective is closed.
	public void EnableMachine(){
		levelTimer.StartTimer();
	}

	// Sent by the current machine when its work is done.
	public void ChangeTarget(){
		currentMachine += 1;
		if (currentMachine < machines.Length) {
			// Only the truck has a parking spot to light.
			machines[currentMachine].SendMessage("ActivateParkingSpot", SendMessageOptions.DontRequireReceiver);
		} else {
			levelCompleteDialog.SetActive(true);
		}
	}
}
