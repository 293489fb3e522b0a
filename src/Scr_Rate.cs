/*
 * Opens the game's store page from a rate button: Google Play on Android and on any platform not
 * listed, and the App Store on iPhone builds and in the macOS editor.
 */
using UnityEngine;

public class Scr_Rate : MonoBehaviour {


    public void btnRate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.raftzonline");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            Application.OpenURL("https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APP_STORE_ID&mt=8");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.raftzonline");
        }

    }
}
