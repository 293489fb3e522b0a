using UnityEngine;

public class html_adson : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Calls the hosting web page's onVideoAds function when this scene starts.
		Application.ExternalCall("onVideoAds", "onVideo");
	}
}
