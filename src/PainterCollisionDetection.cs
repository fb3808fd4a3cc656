/*
 * Reacts to the truck passing road patch triggers. Each patch triggers once, and patches named
 * roadpatch3 step a countdown through the children of targets, hiding one marker and showing the
 * next until none remain.
 */
using UnityEngine;
using System.Collections;

public class PainterCollisionDetection : MonoBehaviour {

	TruckController truckController;
	private float scaleOffset;
	private float scaleOffsetSand;
	private int roadNum;
	public Transform targets;//array of targets
	int numOfTargets;
	// Use this for initialization
	void Start () {
		truckController = gameObject.GetComponent<TruckController>();
        scaleOffset = 0.005f;
		roadNum = 1;
		numOfTargets = targets.childCount;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.name.Contains("roadpatch")){
			Destroy(other.gameObject.GetComponent<BoxCollider>());
			other.transform.GetChild(0).gameObject.SetActive(true);//child cone
			
			if (other.transform.name.Equals("roadpatch3"))
			{
				// The index is childCount minus the number remaining. With 3 targets the first
				// marker is child 0, and after the decrement child 1 is shown.
				targets.GetChild(targets.childCount - numOfTargets).GetChild(0).gameObject.SetActive(false);
				numOfTargets -= 1;
				if(numOfTargets > 0)
				{
					targets.GetChild(targets.childCount - numOfTargets).GetChild(0).gameObject.SetActive(true);
				}
				if(numOfTargets == 0)
				{
					// At zero, physics no longer moves the truck, and Main Camera receives
					// ChangeTarget one second later.
					gameObject.rigidbody.isKinematic = true;
					StartCoroutine(ResetTarget(1.0f));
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
