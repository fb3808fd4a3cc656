/*
 * Detects the bucket touching sand or the tipper by collider name; picking sand swaps pointers,
 * shrinks the sand pile and messages the controller, while the tipper counts only after sand was
 * picked and opens the drop step.
 */
using UnityEngine;

public class ExcavatorHandCollider : MonoBehaviour {

	// Use this for initialization
	public GameObject sandPointer,truckPointer;
	private bool isSandInHand;
	void Start () {
	
	}
	void OnTriggerEnter(Collider other) {

		print (other.transform.name);
		if (other.name.Equals("road mud4")){
			sandPointer.SetActive(false);
			isSandInHand=true;
			truckPointer.SetActive(true);
			iTween.ScaleTo (other.transform.parent.gameObject, iTween.Hash (
				"delay", 0.7f, "y", 0.7f, "time", 1, "easetype", iTween.EaseType.easeInOutCubic));
				transform.root.SendMessage("SandPickedUp");
		}

		else if(other.name.Equals("tipper") && isSandInHand){
			transform.root.GetComponent<ExcavatorController>().isCollidingWithTrailer = true;
			transform.root.SendMessage("ActiveDropButton");
		}
	}
}
