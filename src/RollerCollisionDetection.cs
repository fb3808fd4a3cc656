/*
 * Counts the roller truck through targets and flattens mud. Each object named collider is counted
 * once and moves the markers to the next target. While the truck touches road mud1 with the
 * front-left wheel turning, the mud's parent loses height each physics step.
 */
using UnityEngine;
using System.Collections;

public class RollerCollisionDetection : MonoBehaviour {

	TruckController truckController;
	public Transform targets;
	private float scaleOffset;
	private float scaleOffsetSand;
	int numOfTargets;
	// Use this for initialization
	void Start () {
		truckController = gameObject.GetComponent<TruckController>();
		scaleOffset = 1f / 300f;
		numOfTargets = targets.childCount;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.name.Equals("collider")){
			Destroy(other.gameObject.GetComponent<BoxCollider>());

			numOfTargets -= 1;
			print(numOfTargets);
			if(numOfTargets > 0)
			{
				// The next index is childCount minus the number remaining. With 4 targets, 3
				// remain after the first hit, so child 1 is shown, and children 0 and 3 of the
				// collider's parent are hidden.
				targets.GetChild(targets.childCount - numOfTargets).GetChild(0).gameObject.SetActive(true);
				other.transform.parent.GetChild(0).gameObject.SetActive(false);
				other.transform.parent.GetChild(3).gameObject.SetActive(false);
			}
			if(numOfTargets == 0)
			{
				gameObject.rigidbody.isKinematic = true;
				StartCoroutine(ResetTarget(1.0f));
			}
		}
	}
	void OnTriggerStay(Collider other){
		if(other.transform.name.Equals("road mud1")){
			Transform road = other.transform.parent;
			if(truckController.wheelFL.rpm > 2){
				// The last step stops at zero height, e.g. 0.002 becomes 0, so the mesh never mirrors.
				if(road.localScale.y > 0){
					road.localScale = new Vector3(road.localScale.x,Mathf.Max(road.localScale.y - scaleOffset, 0),road.localScale.z);
				}
				
			}
		} 
	}
    private IEnumerator ResetTarget(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject.Find("Main Camera").SendMessage("ChangeTarget");
    }
	
}
