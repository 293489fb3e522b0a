/*
 * Handles touch editing on the build screen. Drags on this UI element move Scr_InventoryCraft's
 * marker on a whole-unit grid and preview the part under it. Button handlers place, delete or
 * rotate at the marker. OnPointerDown records the point that OnDrag measures from.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger))]
public class Scr_Mobile_Tud : MonoBehaviour,IPointerDownHandler,IDragHandler {
	public static Scr_Mobile_Tud instance;
	public static Scr_Mobile_Tud In {
		get { return instance; }
	}
	public GameObject item_obj;
	private Vector3 begin_point,end_point,touchInput;// mousePosition
	public LayerMask layer;
	public LayerMask layerBox;
	public Image img_showitem;
	public Image img_showitem2;
	// Use this for initialization
	void Start () {
		instance = this;
	}

	// Update is called once per frame
	void Update () {

	}
	public void OnPointerDown (PointerEventData eventData){
		begin_point 	= eventData.position;
	}
	public void btnCraft(){
		// A part can be placed only while the marker is over a collider on layer.
		RaycastHit2D hitBorder = Physics2D.Raycast(Scr_InventoryCraft.In.draggingGameObject.transform.position,Vector2.zero,1,layer);
		if (hitBorder) {
			Debug.Log ("hit2Dborder");
			if (item_obj != null) {
				Debug.Log (item_obj.name);
				// For example, with 100 points used, a part costing 30 and a cap of 120, the total
				// would be 130, so nothing is placed.
				if (item_obj.GetComponent<ScrBox> ().point + Scr_InventoryCraft.In.point <= Scr_InventoryCraft.In.point_max) {
					// Clears any part already under the marker, so a placed part replaces the part
					// under the marker.
					btnDele ();
					Scr_InventoryCraft.In.point += item_obj.GetComponent<ScrBox> ().point;
					GameObject obj = Instantiate (Resources.Load (item_obj.name), Scr_InventoryCraft.In.draggingGameObject.transform.position, Scr_InventoryCraft.In.draggingGameObject.transform.rotation) as GameObject;
					// Passing true keeps the world position taken from the marker.
					obj.transform.SetParent (GameObject.FindGameObjectWithTag ("Player").transform.GetComponent<Player_Control> ().box, true);
					// Sets the sibling order from the whole-number distance between this object
					// and the Player, minus one.
					obj.transform.SetSiblingIndex ((int)Vector3.Distance (this.transform.position, GameObject.FindGameObjectWithTag ("Player").transform.position) - 1);
				}
			}
		}
	}
	public void btnDele(){
		RaycastHit2D hit = Physics2D.Raycast(Scr_InventoryCraft.In.draggingGameObject.transform.position,Vector2.zero,1, layerBox);
		// Removes the part under the marker unless its type is hero.
		if (hit && hit.collider.gameObject.GetComponent<ScrBox>().typebox != ScrType.type_box.hero) {
			Destroy (hit.collider.gameObject);
		}
	}
	public void btnRot(){
		// Each call turns the marker a quarter turn clockwise about z.
		Scr_InventoryCraft.In.draggingGameObject.transform.Rotate (new Vector3(0,0,-90));
	}
	public void OnDrag(PointerEventData eventData){

		if (Scr_InventoryCraft.In.mobile) {
			end_point 			= eventData.position;
			touchInput 			= Vector3.zero;
			// Moves only after a drag of more than 32 pixels. The move is the drag divided by 32,
			// and the start point then resets. For example, a 40-pixel drag to the right gives a
			// touchInput x of -1.25, so the marker moves +1.25, which rounds to 1.
			if (Vector3.Distance (begin_point, end_point) > 32) {
				touchInput 			= (begin_point - end_point) / 32;
				begin_point 		= eventData.position;
			}

			Vector3 input 		= Scr_InventoryCraft.In.draggingGameObject.transform.position - touchInput;
			RaycastHit2D hit = Physics2D.Raycast(input,Vector2.zero,1,layer);
			// The marker moves only if the new spot still lies over the build area.
			if (hit) {
				Scr_InventoryCraft.In.draggingGameObject.transform.position = new Vector3 (RoundToNearestWhole (input.x), RoundToNearestWhole (input.y), 0);
			}
			RaycastHit2D hit1 = Physics2D.Raycast(Scr_InventoryCraft.In.draggingGameObject.transform.position,Vector2.zero,1,layerBox);

			// Shows the sprite of the part under the marker, plus the sprite of its first child if
			// that child has one; otherwise both previews are hidden.
			if (hit1) {
				img_showitem.gameObject.active = true;
				img_showitem.sprite = hit1.collider.GetComponent<SpriteRenderer> ().sprite;
				if (hit1.collider.transform.childCount > 0) {
					if (hit1.collider.transform.GetChild (0).GetComponent<SpriteRenderer> () != null) {
						img_showitem2.gameObject.active = true;
						img_showitem2.sprite = hit1.collider.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite;
					} else {
						img_showitem2.gameObject.active = false;
					}
				} else {
					img_showitem2.gameObject.active = false;
				}
			}else{
				img_showitem.gameObject.active = false;
				img_showitem2.gameObject.active = false;
			}

		}
	}
	public static	float RoundToNearestWhole(float a)
	{
		return Mathf.Round(a);
	}
}
