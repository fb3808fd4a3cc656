/*
 * Drives the rate-us panel. Each button plays the root's AudioSource, saves the rateus preference
 * at once (1 after Like It, 0 otherwise), logs the click on Android and iPhone builds, then hides
 * the panel. Like It opens the Android market page for the package, and the bug button also sends
 * a feedback mail on Android.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class RateusScript : MonoBehaviour {
	
	private AudioSource buttonSound;
	private GameObject senderObj;

     [DllImport("__Internal")]
     private static extern void sendMail(string subject);
	
	
	// Use this for initialization
	void Start () {
		// Start has to run before any button is clicked, because every handler plays this sound.
		buttonSound = transform.root.GetComponent<AudioSource>();	
	}

	public void showRateUs(GameObject sender_){
		senderObj = sender_;
	}
	
	public void likeItButton_OnClickListener(){
		buttonSound.Play ();
		PlayerPrefs.SetInt("rateus",1);
		PlayerPrefs.Save();
		Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			SelteMex.MelrovikAds.logScreen("Like It Button Click");
		gameObject.SetActive(false);
	}
	public void notNowButton_OnClickListener(){
		buttonSound.Play ();
		PlayerPrefs.SetInt("rateus",0);
		PlayerPrefs.Save();
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			SelteMex.MelrovikAds.logScreen("Not Now Button Click");
		gameObject.SetActive(false);
	}
	public void bugButton_OnClickListener(){
		buttonSound.Play ();
		// The feedback mail goes through a Java activity, which only Android has.
		if(Application.platform == RuntimePlatform.Android)
			SendFeedbackMail();
		PlayerPrefs.SetInt("rateus",0);
		PlayerPrefs.Save();
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			SelteMex.MelrovikAds.logScreen("Bug Button Click ");
		gameObject.SetActive(false);
	}

	
	public void SendFeedbackMail()
	{
		// Gets the Java side's static instance and calls sendEmail with the subject, package name,
		// version and recipient. The using blocks release both Java references.
		using(AndroidJavaClass up = new AndroidJavaClass("com.oas.emailcompose.EmailActivity"))
		using(AndroidJavaObject currentActivity = up.CallStatic<AndroidJavaObject>("instance"))
			currentActivity.Call("sendEmail",AdNetworkID_Android.EMAIL_SUBJECT, AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION, "feedback@mailhost.example");
	}
}
