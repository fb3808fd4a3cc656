/*
 * Reacts to trigger contacts by the other object's root name: touching the mud road grows the sand
 * object's local height over one second, while reaching the parking spot freezes physics, snaps
 * the excavator onto the spot and hands over control.
 */
using UnityEngine;

public class ExcavatorCollisionDetection : MonoBehaviour {

	// Use this for initialization
	public GameObject sand;
	void Start () {
	
	}

	void OnTriggerEnter(Collider other) {

		if (other.transform.root.name.Equals("road mud4")){
			iTween.ScaleTo (sand, iTween.Hash (
				"delay", 0f, "y", 0.7f, "time", 1f, "easetype", iTween.EaseType.easeInOutCubic, "islocal", true));
		}

		else if (other.transform.root.name.Equals("ExcavatorParkingSpot")) {

			gameObject.rigidbody.isKinematic=true;

			// Only x and z come from the spot; the excavator keeps its own height, and only its
			// yaw is copied on the next step.
			transform.position = new Vector3 (other.transform.position.x, transform.position.y, other.transform.position.z);

			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, other.transform.eulerAngles.y, transform.eulerAngles.z);

			gameObject.SendMessage("EnableControls");

			other.transform.root.FindChild("Target Pointer").gameObject.SetActive(false);
		}
	}
	
}
