/*
 * Keeps the mute setting in PlayerPrefs under audiom and mirrors it on two buttons: element 0
 * shows while sound is on, element 1 while muted. Awake applies the saved state, and any value
 * other than "on", including none, means sound on.
 */
using UnityEngine;
using UnityEngine.UI;

public class scr_audioMute : MonoBehaviour
{
    public GameObject[] btnMute;

    void Awake()
    {
        if (PlayerPrefs.GetString("audiom") == "on")
        {
            btnMute[0].active = false;
            btnMute[1].active = true;
            AudioListener.volume = 0;
        }
        else
        {
            btnMute[0].active = true;
            btnMute[1].active = false;
            AudioListener.volume = 1;
        }
    }

    public void btnMuteOn()
    {
        btnMute[0].active = false;
        btnMute[1].active = true;
        PlayerPrefs.SetString("audiom", "on");
        AudioListener.volume = 0;
    }

    public void btnMuteOff()
    {
        btnMute[0].active = true;
        btnMute[1].active = false;
        PlayerPrefs.SetString("audiom", "off");
        AudioListener.volume = 1;
    }
}
