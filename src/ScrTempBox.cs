/*
 * Drag preview for placing parts on desktop. R turns it a quarter turn. When the cursor is over
 * exactly one collider on the mask, tagged border, and Fire1 is pressed, the item is placed if its
 * cost fits the budget. Placement loads a prefab by item name from Resources, puts it at the
 * preview's pose and parents it under the player's box.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using UnityEngine.EventSystems;

public class ScrTempBox : MonoBehaviour {

	public GameObject item_obj;
	public SpriteRenderer item_spr;
	
	
	public int passTo;
	
	
	public LayerMask layer;
	public LayerMask layerBox;
	public Image img_showitem;
	public Image img_showitem2;


	
	// Use this for initialization
	void Start () {


	}

	/// <summary>
	/// Mathf.Round sends halves to the even integer: 2.5 gives 2.
	/// </summary>
	public static float RoundToNearestWhole (float a) {
		return Mathf.Round(a);
	}
	// Update is called once per frame

	void Update () {
		if (Scr_InventoryCraft.In.mobile) {

		} else {

						if (Input.GetKeyDown (KeyCode.R)) {
								transform.Rotate (new Vector3 (0, 0, -90));
						}

			Ray originRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			
				// A zero direction makes the cast a point test at the cursor position.
				RaycastHit2D[] hitsDown = Physics2D.RaycastAll (originRay.origin, Vector2.zero, layer);
						if (hitsDown.Length == 1 && hitsDown [0].collider.tag == "border") {
								
			
						// Cost 3 with 8 already spent against a maximum of 10 gives 11, so nothing
						// is placed.
						if (Input.GetButtonDown ("Fire1") && item_obj != null && item_obj.GetComponent<ScrBox> ().point + Scr_InventoryCraft.In.point <= Scr_InventoryCraft.In.point_max) {
				Scr_InventoryCraft.In.point += item_obj.GetComponent<ScrBox> ().point;
				GameObject b = Instantiate (Resources.Load (item_obj.name)
				                            , (transform.position)
				                            , (transform.rotation)
				                            ) as GameObject;
				

				// The second argument, true, keeps the world pose the new part was spawned with.
				b.transform.SetParent (GameObject.FindGameObjectWithTag ("Player").transform.GetComponent<Player_Control> ().box, true);

				// The distance is truncated before subtracting one, so 3.7 units gives sibling
				// index 2.
				b.transform.SetSiblingIndex ((int)Vector3.Distance (transform.position, GameObject.FindGameObjectWithTag ("Player").transform.position) - 1);


					
				
						}
				}
		}

	}


}
