using UnityEngine;

public class html_adsoff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Calls the hosting web page's offVideoAds function when this scene starts.
		Application.ExternalCall("offVideoAds", "offVideo");
	}
}
