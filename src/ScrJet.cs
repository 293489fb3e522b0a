/*
 * Plays the particle system while the parent player's dispSpeed is above 1 and stops it otherwise.
 */
using UnityEngine;

public class ScrJet : MonoBehaviour {

	private Player_Control player;
	public  ParticleSystem ps;
	void Start () {
	
		player = GetComponentInParent<Player_Control> ();

	}
	void FixedUpdate () {
		if (player != null) {

						if (player.dispSpeed > 1) {
				// Checking the state first avoids restarting the effect every physics step.
				if (ps.isStopped) {
					ps.Play ();
							
						
							}


						} else {
				if (ps.isPlaying) {
					ps.Stop ();
		
						}
							}

				}

		
		
	}
}
