/*
 * Converts layout values authored for a 960 by 640 reference screen to the current screen. The get
 * and perc pairs scale linearly to pixels. The MultiRes helpers multiply x by the current aspect
 * ratio over the reference 3:2, or y by its inverse.
 */
using UnityEngine;



public class Utils  {
	
	public Utils (){

	}
	
	public static float getX(float valX){
		float percValX = (valX / 960f) * 100f;
		// Example: 480 on a 1280-wide screen is 50 percent of 1280, giving 640.
		return (percValX / 100) * Screen.width;
	}

	public static float getMultiResX(float valX){
		// On 1920 by 1080, valX 1 gives 1 * 0.667 * 1.778, about 1.19.
		return ((valX * 640f) / 960f) * Screen.width / Screen.height;
	}

	public static float getMultiResY(float valY){
		return ((valY * 960f) / 640f) * Screen.height/Screen.width;
	}

	public static float getY(float valY){
		float percValY = (valY / 640f) * 100f;
		return (percValY / 100) * Screen.height;
	}
	public bool isBackKeyPressed() {
		// Returns 'true' on the frame when you press the escape key or the back button that is mapped to Esc.
		return Input.GetKeyDown(KeyCode.Escape);
	}
	public static float percX(float valX){
		float percValX = (valX / 960f) * 100f;
		return (percValX / 100) * Screen.width;
	}
	
	public static float percY(float valY){
		float percValY = (valY / 640f) * 100f;
		return (percValY / 100) * Screen.height;
	}

	public static Vector3 getVector3(Vector3 vect){
		// Vector3 is a struct, so only the returned copy carries the new x.
		vect.x = (((vect.x * 640f) / 960f) * Screen.width)/Screen.height;
		return vect;
	}
	
	
	public static void makeMultiresObject(Transform obj){
		float scaleX = obj.localScale.x;
		float x = ((scaleX * 640f) / 960f) * Screen.width/Screen.height;
		// Applies the same aspect factor to both scale and position, so calling it twice compounds
		// the factor.
		obj.localScale = new Vector3 (x, obj.localScale.y, obj.localScale.z);
		float posX = ((obj.localPosition.x * 640f) / 960f) * Screen.width / Screen.height;
		obj.localPosition = new Vector3 (posX,obj.localPosition.y,obj.localPosition.z);

	}
	public static float getMultiObjectX(Transform obj){
		return ((obj.localScale.x * 640f)/960f) * Screen.width / Screen.height;
	}
	public static float getMultiObjectY(Transform obj){
		return ((obj.localScale.y * 960f) / 640f) * Screen.height/Screen.width;
	}
	public static float getMultiObjPosX(float x){
		return ((x * 640f) / 960f) * Screen.width / Screen.height;
	}
	public static bool isInternetConnected () {
		return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
	}
}
