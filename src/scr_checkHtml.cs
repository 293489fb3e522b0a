using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Does nothing in Start or Update.
/// </summary>
public class scr_checkHtml : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
