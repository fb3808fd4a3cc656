/*
 * Runs the sand truck's unloading at each parking spot under sandTargets. Entering a spot snaps
 * and freezes the truck, tips the container and grows the spot's sand. If spots remain, coroutines
 * tip the container back and, 5.5 seconds after the drop, activate the next spot and free the
 * truck; after the last spot, Main Camera gets ChangeTarget six seconds later.
 */
using UnityEngine;
using System.Collections;

public class TruckCollisionDetection : MonoBehaviour {

	public GameObject sand;
	public GameObject sandParticles;
	public GameObject container;
	public GameObject truckSand;
	public GameObject cam;
	public GameObject levelCompleteDialog;

    public Transform parkingSpot;
    public Transform sandTargets;
    private int numOfTargets;

	// Use this for initialization
	void Start () {
        numOfTargets = sandTargets.childCount;
        // This overwrites any inspector value with the first child, which is the first spot
        // visited.
        parkingSpot = sandTargets.GetChild(0);
	}
    
	public void ActivateParkingSpot(){
        sandTargets.gameObject.SetActive(true);
	}
	
	void OnTriggerEnter(Collider other){
        if (other.transform.parent.name.Equals("TruckParkingSpot"))
        {
			// Only x, z and heading are copied, so the truck keeps its own height and tilt.
			transform.position = new Vector3(other.transform.position.x, transform.position.y, other.transform.position.z);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,other.transform.eulerAngles.y, transform.eulerAngles.z);
			gameObject.rigidbody.isKinematic = true;
			Destroy(other.gameObject.GetComponent<BoxCollider>());
			DropSand();
			print(numOfTargets);

		}
	}
	
	void DropSand(){
		cam.SetActive(true);
		parkingSpot.GetChild (0).gameObject.SetActive (false);
		iTween.RotateTo (container, iTween.Hash ("delay", 0.5f, "x", 324, "time", 1.5f, "easetype", iTween.EaseType.linear, "islocal", true));
		sand.SetActive (true);
		iTween.ScaleTo (sand, iTween.Hash ("delay", 0.7f, "y", 1, "x", 1, "time", 3f, "easetype", iTween.EaseType.linear, "islocal", true));
		sandParticles.SetActive (true);
		sandParticles.GetComponent<ParticleSystem>().Play ();
        numOfTargets -= 1;
        if (numOfTargets > 0)
        {
            StartCoroutine(ResetTruck(3.5f));
        }
        if (numOfTargets == 0)
        {
            gameObject.rigidbody.isKinematic = true;
            // Six seconds outlasts the sand growth, which ends 0.7 + 3 = 3.7 seconds after the
            // drop.
            StartCoroutine(ResetTarget(6.0f));
        }
	}

    IEnumerator ResetTruck(float delay)
    {
        yield return new WaitForSeconds(delay);
        iTween.RotateTo(container, iTween.Hash("delay", 0.5f, "x", 0, "time", 1.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        StartCoroutine(ActiveOtherTarget(2.0f));
    }

    IEnumerator ActiveOtherTarget(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The next spot is childCount minus the number remaining. With 3 spots, 2 remain after the
        // first drop, giving child 1, and its second child becomes the sand to grow next.
        parkingSpot = sandTargets.GetChild(sandTargets.childCount - numOfTargets);
        parkingSpot.GetChild(0).gameObject.SetActive(true);
        sand = parkingSpot.GetChild(1).gameObject;
        gameObject.rigidbody.isKinematic = false;
        transform.FindChild("Camera").gameObject.SetActive(false);
    }
	
	IEnumerator ShowLevelCompleteDialog(float delay)
	{
		yield return new WaitForSeconds(delay);
		levelCompleteDialog.SetActive(true);
	}

    private IEnumerator ResetTarget(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject.Find("Main Camera").SendMessage("ChangeTarget");
    }
}
