/*
 * Pickup box that, when a Player-tagged body touches it, adds one box and one point to that
 * player's Player_Control, calls AddBox, spawns an effect and removes itself.
 */
using UnityEngine;

public class ScrBoxI : MonoBehaviour
{
	public GameObject effBome;
	void Start ()
	{
	}

	void OnCollisionEnter2D (Collision2D collision)
	{

				
		if (collision.transform.tag == "Player") {

			collision.transform.GetComponent<Player_Control> ().player_box += 1;
			collision.transform.GetComponent<Player_Control> ().player_score += 1;

			collision.transform.GetComponent<Player_Control> ().AddBox ();
			Effect();
			Destroy (gameObject);
						

				}
		
	
	}


	public void Effect(){
		// The effect gets a random rotation and is destroyed one second after it spawns.
		Destroy (Instantiate (effBome, transform.position, Random.rotation),1);


	}

}
