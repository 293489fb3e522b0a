/*
 * Inventory button that starts a drag when pressed. It copies its item into Scr_InventoryCraft's
 * shared drag preview and into Scr_Mobile_Tud, and shows the item's point cost on its label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public class ScrBtnBox : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{

	public Image item_img;
	public Text item_point;
	public GameObject item_obj;
	public void OnPointerDown(PointerEventData eventData){
		// The shared flag and the preview object are both switched on here; ScrTempBox on the
		// preview then handles placement.
		Scr_InventoryCraft.In.draggingItem = true;
		Scr_InventoryCraft.In.draggingGameObject.active = true;
		Scr_InventoryCraft.In.draggingGameObject.GetComponent<ScrTempBox> ().item_obj = item_obj;
		Scr_InventoryCraft.In.draggingGameObject.GetComponent<ScrTempBox> ().item_spr.sprite = item_obj.GetComponent<SpriteRenderer> ().sprite;
		Scr_Mobile_Tud.In.item_obj = item_obj;
		// The preview's first child mirrors the sprite on the item's first child only when that
		// child has a SpriteRenderer; otherwise it is hidden. The preview needs at least one child
		// in every branch.
		if (item_obj.transform.childCount > 0) {
						if (item_obj.transform.GetChild (0).GetComponent<SpriteRenderer> () != null) {
							Scr_InventoryCraft.In.draggingGameObject.transform.GetChild (0).gameObject.active=true ;
				Scr_InventoryCraft.In.draggingGameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = item_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite;
			} else {
				Scr_InventoryCraft.In.draggingGameObject.transform.GetChild (0).gameObject.active=false ;

				}
		} else {
			Scr_InventoryCraft.In.draggingGameObject.transform.GetChild (0).gameObject.active=false ;

		}


	}
	public void OnPointerUp(PointerEventData eventData){

	}



	void Start ()
	{
		// The cost comes from the item's ScrBox component, so every item must carry one.
		item_point.text = item_obj.GetComponent<ScrBox> ().point.ToString ();
	}

	
	void Update ()
	{
		
	}
}
