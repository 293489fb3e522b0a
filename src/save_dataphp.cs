/*
 * Records the score shown in tScore when the object starts. It adds the score to the lifetime
 * raftscore in PlayerPrefs, which Player_Control uses for crate tiers, and sends it with the saved
 * name to a remote score endpoint, logging the reply or the error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class save_dataphp : MonoBehaviour {
    public Text tScore;
    // Use this for initialization
    void Start () {

        StartCoroutine(GetText());
        // int.Parse throws if the text is not a plain integer, and by then the request has already
        // been sent.
        PlayerPrefs.SetInt("raftscore", PlayerPrefs.GetInt("raftscore") + int.Parse(tScore.text));
        Debug.Log("point"+PlayerPrefs.GetInt("raftscore"));

    }

   IEnumerator GetText() {
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Get("https://scores.example/save.php?score=" + UnityEngine.Networking.UnityWebRequest.EscapeURL(tScore.text) + "&name=" + UnityEngine.Networking.UnityWebRequest.EscapeURL(PlayerPrefs.GetString("name")));
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError) {
            Debug.Log(www.error);
        } else {
            Debug.Log(www.downloadHandler.text);
        }
        www.Dispose();
    }
}
