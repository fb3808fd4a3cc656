/*
 * Lets the plow truck scrape mud patches. While it touches road mud1 with the front-left wheel
 * turning, the patch's parent narrows each physics step, and a fully narrowed patch counts one
 * target off sandTargets. At zero remaining, or on entering a PlowerParkingSpot child, the truck
 * freezes and Main Camera gets ChangeTarget after a second.
 */
using UnityEngine;
using System.Collections;

public class PlowerCollisionDetection : MonoBehaviour {

	TruckController truckController;
	private float scaleOffset;
	private float scaleOffsetSand;
	public Transform sandTargets;
	int numOfTargets;
	// Use this for initialization
	void Start () {
		truckController = gameObject.GetComponent<TruckController>();
		scaleOffset = GameObject.Find("road mud1").transform.localScale.y / 125;
		scaleOffsetSand = 1f / 300f;
		numOfTargets = sandTargets.childCount;
	}
	
	void OnTriggerEnter(Collider other){
		// The empty branch keeps mud patches out of the parking-spot check below.
		if (other.transform.name.Equals ("road mud1")) {
		} else if(other.transform.parent.name.Equals("PlowerParkingSpot"))
        {
            gameObject.rigidbody.isKinematic = true;
            StartCoroutine(ResetTarget(1.0f));
        }
	}
	void OnTriggerStay(Collider other){
        print(other.name);
		if (other.transform.name.Equals ("road mud1")) {
			Transform road = other.transform.parent;
			if(truckController.wheelFL.rpm > 2){
				// Each step removes 1/300 of x, so a parent at x = 1 needs about 264 steps to
				// reach 0.12.
				if(road.localScale.x > 0.12f){
					road.localScale = new Vector3(road.localScale.x - scaleOffsetSand,road.localScale.y,road.localScale.z);
					if(road.localScale.x <= 0.12f){
						gameObject.rigidbody.isKinematic = true;
						Destroy(other.gameObject.GetComponent<BoxCollider>());
						gameObject.rigidbody.isKinematic = false;
						numOfTargets -= 1;
						if(numOfTargets > 0)
						{
							sandTargets.GetChild(sandTargets.childCount - numOfTargets).GetChild(0).gameObject.SetActive(true);
							road.parent.GetChild(0).gameObject.SetActive(false);
						}
					}
				}
				
			}
			if(numOfTargets == 0)
			{
				gameObject.rigidbody.isKinematic = true;
				StartCoroutine(ResetTarget(1.0f));
			}
			
		} 
	}
    private IEnumerator ResetTarget(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject.Find("Main Camera").SendMessage("ChangeTarget");
    }
	
}
