/*
 * On-screen player display. Start records the singleton and shows the touch-control overlay only
 * on Android or iPhone. Each frame the box and score counts are copied from the assigned player.
 * The end panel later disconnects from Photon after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class UI_Player  : MonoBehaviour {

	/// <summary>
	/// This stays null until Start runs, and In simply returns it.
	/// </summary>
	public static UI_Player instance;
	public static UI_Player In
	{
		get{return instance;}
	}
	public Player_Control player;
	
	public GameObject panel_end;
	public Text txt_score;
	public Text txt_box;
	public Text txt_ping;
	public Text txt_scoreE;
	public  Text box_map;
	public GameObject obj_Rebox;

	public bool mobile;

	void Start () {
		instance = this;

		// The overlay is found by tag, so it must be active at startup for FindGameObjectWithTag
		// to find it.
		if (Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.IPhonePlayer) {
			GameObject.FindGameObjectWithTag("UICOntrol").active=true;
			mobile=true;
		}else{
			GameObject.FindGameObjectWithTag("UICOntrol").active=false;
			mobile=false;
		}
	}

	public  void delayReBox()
	{

				In.obj_Rebox.active=true ;
	
	}


	private void getEnd()
	{
		panel_end.active=true ;
		// Invoke finds getout by name, so renaming that method stops the disconnect without an
		// error.
		Invoke("getout",60);
	}
	private void getout()
	{
		PhotonNetwork.Disconnect();
	}



	// Update is called once per frame
	void Update () {
	if (player != null) {

						txt_box.text = player.player_box.ToString ();
						txt_score.text = player.player_score.ToString ();
						
						// The same score also fills the end-panel text.
						txt_scoreE.text = player.player_score.ToString ();
				} else {
						}
	}
}
