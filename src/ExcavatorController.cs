/*
 * Drives an excavator's turning base and a three-joint dig cycle. The left and right hold flags
 * are read every frame in Update to turn base1. UpButton and DownButton each tween arm, foreArm
 * and hand in turn, and the hand's tween calls ExcavatorAnimationComplete with 1 or 2 to re-enable
 * the opposite button and clear isAnimationPlaying. SandPickedUp and ActiveDropButton arrive by
 * message from the hand collider to lock and then reopen the lift step. Once
 * isCollidingWithTrailer is set, the next lift also shows sand and particles.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExcavatorController : MonoBehaviour {
	
	public Transform base1;
	public GameObject arm,foreArm,hand;
	public float speed=10;
	private bool isLeftButtonDown=false;
	private bool isRightButtonDown=false;
	public Button upButton,downButton;
	public GameObject cam,cam1;
	public GameObject sand,sandParticles;
	public GameObject controls;
	public GameObject excavatorControls;
	public bool isCollidingWithTrailer;
	public GameObject truckSand;
	private bool isAnimationPlaying=false;
	private bool isSandpicked=false;
	// Use this for initialization
	void Start () {
	
	}

	public void EnableControls(){
		cam1.SetActive(true);
		controls.SetActive(false);
	}

	public void LeftButtonDown(){
		audio.Play ();
		isLeftButtonDown = true;
	}

	public void LeftButtonUp(){
		audio.Stop ();
		isLeftButtonDown = false;
	}

	public void RightButtonDown(){
		audio.Play ();
		isRightButtonDown = true;
	}

	public void RightButtonUp(){
		audio.Stop ();
		isRightButtonDown = false;
	}

	public void UpButton(){

		// Presses are ignored while a previous joint sequence still runs; the flag is cleared in
		// ExcavatorAnimationComplete or ActiveDropButton.
		if (isAnimationPlaying)
			return;

		if(isCollidingWithTrailer){
			sand.SetActive(true);
				
			StartCoroutine (ShowSandParticles (3.0f));
			
		}
		
		
		isAnimationPlaying=true;

		rigidbody.isKinematic = true;

		float duration = 1.0f;

		iTween.RotateTo (arm, iTween.Hash (
						"x", 329, 
						"time", duration, 
						"easetype", iTween.EaseType.easeInOutCubic, 
						"islocal", true));
		
		// Delays stagger the joints: with duration 1, foreArm starts at 1.1 s and hand at (1 +
		// 0.1) * 2 = 2.2 s, each 0.1 s after the previous joint ends.
		iTween.RotateTo (foreArm, iTween.Hash ("delay",duration+0.1f,
						"x", 346, 
						"time", duration, 
						"easetype", iTween.EaseType.easeInOutCubic, 
						"islocal", true));
		
		iTween.RotateTo (hand, iTween.Hash ("delay",(duration+0.1f)*2,
						"x", 290, 
						"time", duration, 
						"easetype", iTween.EaseType.easeInOutCubic, 
						"islocal", true,
						"oncomplete","ExcavatorAnimationComplete",
						"oncompleteparams",1,
						"oncompletetarget",gameObject));

		upButton.image.sprite = Resources.Load("up disable", typeof(Sprite)) as Sprite;



	}

	public void DownButton(){
		// Lowering is blocked while sand is held; isSandpicked is cleared only by
		// ActiveDropButton.
		if (isAnimationPlaying || isSandpicked)
			return;
		isAnimationPlaying=true;
		float duration = 1f;

		
		iTween.RotateTo (arm, iTween.Hash (
						"x", 358, 
						"time", duration, 
						"easetype", iTween.EaseType.easeInOutCubic, 
						"islocal", true));
		
		iTween.RotateTo (foreArm, iTween.Hash ("delay",duration+0.1f,
						"x", 352f, 
						"time", duration, 
						"easetype", iTween.EaseType.easeInOutCubic, 
						"islocal", true));
		
		// Here the hand delay is 1 * 2 + 0.1 = 2.1 s, the moment foreArm, starting at 1.1 s for 1
		// s, finishes.
		iTween.RotateTo (hand, iTween.Hash ("delay",duration*2+0.1f,
						"x", 40f, 
						"time", duration, 
						"easetype", iTween.EaseType.easeInOutCubic, 
						"islocal", true,
						"oncomplete","ExcavatorAnimationComplete",
						"oncompleteparams",2,
						"oncompletetarget",gameObject));



		downButton.image.sprite =  Resources.Load("down disable", typeof(Sprite)) as Sprite;
	}
	
	void SandPickedUp(){
		upButton.image.sprite = Resources.Load("up disable", typeof(Sprite)) as Sprite;
		downButton.image.sprite = Resources.Load("down disable", typeof(Sprite)) as Sprite;
		downButton.onClick.RemoveAllListeners ();
		isSandpicked = true;
		StartCoroutine(ActivateSecondCamera(2));
	}
	
	IEnumerator ActivateSecondCamera(float delay){
		yield return new WaitForSeconds(delay);
		cam1.SetActive(false);
		cam.SetActive(true);
	}
	
	void ExcavatorAnimationComplete(int num){
		
		// While sand is held, completions leave both buttons showing disabled sprites and
		// isAnimationPlaying set; ActiveDropButton resets them.
		if (isSandpicked)
			return;

		if (num == 1) {
			downButton.image.sprite = Resources.Load("down", typeof(Sprite)) as Sprite;
		} else {
			upButton.image.sprite = Resources.Load("up", typeof(Sprite)) as Sprite;
		}
		isAnimationPlaying=false;
	}
	
	void ActiveDropButton(){
		isSandpicked = false;
		upButton.image.sprite = Resources.Load("up", typeof(Sprite)) as Sprite;
		isAnimationPlaying=false;
		iTween.ScaleTo (truckSand, iTween.Hash (
						
						"delay", 3.9f, "y", 1f, "time", 2, "easetype", iTween.EaseType.easeInOutCubic));
	}
	// Update is called once per frame
	void Update () {
	
		if (isLeftButtonDown) {
			// Rotation is scaled by deltaTime, so speed 10 turns the base about 10 degrees per
			// second while the button is held.
			base1.Rotate(Vector3.down * speed * Time.deltaTime);
		}

		if (isRightButtonDown) {
			base1.Rotate(Vector3.up * speed * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Shows the particles after the given delay, then two seconds later sends ChangeTarget to the
	/// object named Main Camera.
	/// </summary>
	IEnumerator ShowSandParticles(float delay){
		yield return new WaitForSeconds(delay);
		sandParticles.SetActive(true);
		yield return new WaitForSeconds(2);
		GameObject.Find ("Main Camera").SendMessage ("ChangeTarget");
	}


}
