/*
 * Fires projectiles from a weapon object placed under a Player_Control and turns that weapon
 * toward the player's aim angle. Each frame, while the player's attack flag is set and the
 * cooldown has run out, it spawns Objamm at the muzzle, which is the first child of the first
 * child. The shot gets a velocity, a damage value and an owner, and it is destroyed after two
 * seconds.
 */
using UnityEngine;

public class Gun_Control : MonoBehaviour {
	public float atk;
	public float reload;
	/// <summary>
	/// The next Time.time at which a shot is allowed. It starts at 0, so the first shot can fire at
	/// once.
	/// </summary>
	private float time;
	public GameObject Objamm;
	private Player_Control player;
	void Start () {
		player = this.GetComponentInParent<Player_Control> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (player != null) {
			if (player.player_atk) {
				if (Time.time > time) {
					// For example, with reload 0.5 and a shot at 10.2 s, the next shot can fire
					// after 10.7 s.
					time = Time.time + reload;
					GameObject amm = Instantiate (Objamm, this.transform.GetChild (0).transform.GetChild (0).transform.position, this.transform.GetChild(0).transform.rotation) as GameObject;
					// Random.Range with int arguments returns -2, -1, 0 or 1, which adds a
					// whole-number vertical spread on top of the forward speed.
					amm.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, Random.Range(-2,2), 0) + amm.transform.right * amm.gameObject.GetComponent<ScrAmm> ().speed;
					amm.gameObject.GetComponent<ScrAmm> ().player_ref = player.gameObject;
					amm.gameObject.GetComponent<ScrAmm> ().atk = atk;
					// Shots spawned by a player copy whose photonView is not locally owned go on
					// the amm_kill layer.
					if (!player.photonView.isMine) {
						amm.gameObject.layer = LayerMask.NameToLayer ("amm_kill");
					}
					Destroy (amm, 2);
				}
			}
		}
		if (player != null) {
			// Turns the weapon's first child toward angel_move, with a factor of 7 × deltaTime
			// each frame.
			this.transform.GetChild(0).rotation = Quaternion.Lerp (this.transform.GetChild(0).rotation, Quaternion.Euler (new Vector3 (0, 0, player.angel_move)), 7 * Time.deltaTime);
		}
	}
}
