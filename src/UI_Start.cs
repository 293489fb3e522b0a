/*
 * Startup screen that clears the "ads" preference and sets up Appodeal banner, interstitial and
 * video ads on Android, iPhone or the macOS editor. It then loads the next level after five
 * seconds.
 */
using UnityEngine;
using System.Collections;
using AppodealAds.Unity.Api;

public class UI_Start : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("ads", 0);
		// Other platforms skip ad setup but still get the timed level load.
		if (Application.platform == RuntimePlatform.Android) {

			string appKey = "YOUR_ANDROID_APP_KEY";//ANDROID
			Appodeal.initialize(appKey,Appodeal.BANNER | Appodeal.INTERSTITIAL | Appodeal.VIDEO );

		}else{
			if (Application.platform == RuntimePlatform.IPhonePlayer||Application.platform == RuntimePlatform.OSXEditor) {

				// Only the iOS and macOS-editor path turns off this one ad network before setup.
				Appodeal.disableNetwork("yandex",Appodeal.BANNER | Appodeal.INTERSTITIAL | Appodeal.VIDEO );
				string appKey = "YOUR_IOS_APP_KEY";	 //IOS		
				Appodeal.initialize(appKey, Appodeal.BANNER | Appodeal.INTERSTITIAL | Appodeal.VIDEO );
			
			}
		}
		StartCoroutine (ads());
	}

	IEnumerator ads() {
				// WaitForSeconds uses scaled time, so a zero time scale delays the load.
				yield return new WaitForSeconds (5);

		Application.LoadLevel ("room_name");
		
		}

	public void Btn_Start () {

				}

}
