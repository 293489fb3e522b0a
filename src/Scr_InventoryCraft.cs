/*
 * Runs the part-building screen. It sums the point cost of parts under the hero's Player_Control
 * box and checks the sum against a cap. It also fills the inventory panel with buttons for one
 * part category, and it saves or restores the layout in PlayerPrefs under slot0. Start computes
 * the cap, shows category 0, and either rebuilds the saved layout or clones the Car1 layout, then
 * recounts points every second. Update refreshes the slider and label and, when mobile is false,
 * snaps the marker to the mouse and deletes a part on Fire2. Scr_Mobile_Tud reads point,
 * point_max, mobile and draggingGameObject through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scr_InventoryCraft : MonoBehaviour {
	public static Scr_InventoryCraft instance;
	public static Scr_InventoryCraft In {
		get { return instance; }
	}
	[SerializeField]
	public int point = 0, point_max = 0;
	public Slider slider_point;
	public Text txt_point;
	public bool draggingItem = false;
	public GameObject draggingGameObject;
	public int draggedItemInt;

	public Transform hero;
	public Transform tranform_inven;
	public Button btnBox;
	public Button btnJet;
	public Button btnGun;
	public Button btnArmor;
	public Transform Car1;
	public GameObject help;
	public GameObject panel_mobi;
	/// <summary>
	/// Start sets this to true, so the mouse branches in Update run only if something else sets it
	/// back to false.
	/// </summary>
	public bool mobile = false;
	public LayerMask layerBox;
	// Use this for initialization
	void Start () {
		draggingGameObject.active = true;
		draggingItem = true;
		mobile = true;
		help.active = false;
		getPointMax ();
		instance = this;
		getItemCraft (0);
		// A positive slot0 count means a saved layout exists; otherwise the Car1 layout is used.
		if (PlayerPrefs.GetInt ("slot0") > 0) {
			Play_Load_Begin ();
		} else {
			CarBegin ();
		}
		// Recounts the cap and the point total every second, starting after one second.
		InvokeRepeating("getPointRe", 1, 1);
	}
	void getPointMax(){
		// The cap is 120 plus the stored pointmax, clamped to 500. For example, a pointmax of 300
		// gives 420, and a pointmax of 450 gives 570, which clamps to 500.
		point_max = 120;
		if (!PlayerPrefs.HasKey ("exp")) {
			// Creates the exp key with value 0 the first time.
			PlayerPrefs.SetInt ("exp", 0);
		}
		point_max += PlayerPrefs.HasKey ("pointmax")? PlayerPrefs.GetInt("pointmax") : 0;
		if (point_max > 500) {
			point_max = 500;
		}
		// The purchase bonuses are added after the 500 clamp, so here the cap can reach 670 until
		// LateUpdate or Play_Save clamps it again.
		if (PlayerPrefs.HasKey ("buy50") && PlayerPrefs.GetInt ("buy50") == 1) {
			point_max += 50;
		}
		if (PlayerPrefs.HasKey ("buy120") && PlayerPrefs.GetInt ("buy120") == 1) {
			point_max += 120;
		}
	}
	void getPointRe(){
		getPointMax ();
		point = 0;
		// Rebuilds the total from scratch, so parts added or removed elsewhere show up on the next
		// tick.
		for (int i = 0; i < hero.GetComponent<Player_Control> ().box.childCount; i++) {
			point += hero.GetComponent<Player_Control> ().box.GetChild (i).GetComponent<ScrBox> ().point;
		}
	}
	void LateUpdate(){
		// Clamps the cap every frame, so a value above 500 from getPointMax lasts only until the
		// end of that frame.
		if(point_max > 500){
			point_max = 500;
		}
	}
	//======================== save load ===============================
	void CarBegin(){
		for (int i = 0; i < Car1.childCount; i++) {
			// Each Car1 child's name must match a prefab in Resources. The clone takes the child's
			// local position and rotation, and SetParent with false keeps those values as the
			// clone's local values under box.
			GameObject a = Resources.Load (Car1.GetChild (i).name) as GameObject;
			GameObject b = Instantiate (a, Car1.GetChild (i).transform.localPosition, Car1.GetChild (i).transform.rotation) as GameObject;
			b.transform.SetParent (hero.GetComponent<Player_Control> ().box, false);
		}
		setPoint ();
	}
	void setPoint(){
		point = 0;
		for (int i = 0; i < hero.GetComponent<Player_Control> ().box.childCount; i++) {
			point += hero.GetComponent<Player_Control> ().box.GetChild (i).GetComponent<ScrBox> ().point;
		}
	}

	public void Play_Save(){
		getPointRe ();
		if (point_max > 500) {
			point_max = 500;
		}
		// An over-budget layout is not saved and the scene stays loaded.
		if (point > point_max) {
			return;
		}
		string PlayerDataName = "slot0";
		// Writes the part count first, then seven keys per part, such as slot0_2px. These hold the
		// local position but the world Euler angles.
		PlayerPrefs.SetInt (PlayerDataName, hero.GetComponent<Player_Control> ().box.childCount);

		for (int i = 0; i < hero.GetComponent<Player_Control> ().box.childCount; i++) {
			PlayerPrefs.SetString (PlayerDataName + "_" + i + "name", hero.GetComponent<Player_Control> ().box.transform.GetChild (i).name);
			PlayerPrefs.SetFloat (PlayerDataName + "_" + i + "px", hero.GetComponent<Player_Control> ().box.transform.GetChild (i).transform.localPosition.x);
			PlayerPrefs.SetFloat (PlayerDataName + "_" + i + "py", hero.GetComponent<Player_Control> ().box.transform.GetChild (i).transform.localPosition.y);
			PlayerPrefs.SetFloat (PlayerDataName + "_" + i + "pz", hero.GetComponent<Player_Control> ().box.transform.GetChild (i).transform.localPosition.z);
			PlayerPrefs.SetFloat (PlayerDataName + "_" + i + "rx", hero.GetComponent<Player_Control> ().box.transform.GetChild (i).transform.eulerAngles.x);
			PlayerPrefs.SetFloat (PlayerDataName + "_" + i + "ry", hero.GetComponent<Player_Control> ().box.transform.GetChild (i).transform.eulerAngles.y);
			PlayerPrefs.SetFloat (PlayerDataName + "_" + i + "rz", hero.GetComponent<Player_Control> ().box.transform.GetChild (i).transform.eulerAngles.z);
		}
		// Saving ends by loading the room_name scene.
		Application.LoadLevel ("room_name");
	}


	public void Play_Load_Begin(){
		//เคลียร์
		for (int i = 0; i < hero.GetComponent<Player_Control> ().box.childCount; i++) {
			Destroy (hero.GetComponent<Player_Control> ().box.GetChild (i).gameObject);
		}
		string PlayerDataName = "slot0";
		// Each part is spawned from its saved name, turned from identity by the saved Euler
		// angles, and parented with false so the saved position becomes its local position.
		if (PlayerPrefs.GetInt (PlayerDataName) > 0) {
			for (int i = 0; i < PlayerPrefs.GetInt (PlayerDataName); i++) {
				string name = PlayerPrefs.GetString (PlayerDataName + "_" + i + "name");
				float px = PlayerPrefs.GetFloat (PlayerDataName + "_" + i + "px");
				float py = PlayerPrefs.GetFloat (PlayerDataName + "_" + i + "py");
				float pz = PlayerPrefs.GetFloat (PlayerDataName + "_" + i + "pz");
				float rx = PlayerPrefs.GetFloat (PlayerDataName + "_" + i + "rx");
				float ry = PlayerPrefs.GetFloat (PlayerDataName + "_" + i + "ry");
				float rz = PlayerPrefs.GetFloat (PlayerDataName + "_" + i + "rz");
				Debug.Log ("Load:" + name);
				GameObject a = Resources.Load (name) as GameObject;
				GameObject b = Instantiate (a, new Vector3 (px, py, pz), Quaternion.identity) as GameObject;
				b.transform.Rotate (new Vector3 (rx, ry, rz));
				b.transform.SetParent (hero.GetComponent<Player_Control> ().box, false);
			}
		}
		setPoint ();
	}
	public void getGG(string s){
		Debug.Log (s);
	}
	/// <summary>
	/// Mathf.Round sends halves to the even number, so 2.5 gives 2 and 3.5 gives 4.
	/// </summary>
	public static	float RoundToNearestWhole(float a)
	{
		return Mathf.Round(a);
	}
	// Update is called once per frame
	void Update () {
		// For example, 90 points with a cap of 120 shows a fill of 0.75 and the text "90/120".
		slider_point.value = ((float)point/(float)point_max);
		txt_point.text = point+"/"+point_max;
		if (draggingItem) {
			if (!mobile) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				// Snaps the marker to whole-unit x and y taken from the mouse ray's origin, with z
				// set to 0.
				draggingGameObject.transform.position = new Vector3 (RoundToNearestWhole (ray.origin.x), RoundToNearestWhole (ray.origin.y), 0);
			}
		}
		if (Input.GetButtonDown ("Fire2")) {
			if (!mobile) {
				draggingItem = false;
				draggingGameObject.active = false;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				// A zero-direction ray only finds colliders on layerBox at that point. Parts of
				// type hero are never removed.
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, Vector2.zero, 1f, layerBox);
				if (hit.collider != null && hit.collider.gameObject.GetComponent<ScrBox> ().typebox != ScrType.type_box.hero) {
					Destroy (hit.collider.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Clears the current buttons, whose removal is deferred, then adds one BtnItem per entry in
	/// the chosen Scr_GameData list. Any type outside 0–3 leaves the panel empty.
	/// </summary>
	public void getItemCraft(int type){//type item 0box 1jet 2gun 3armor
		for (int i = 0; i < tranform_inven.childCount; i++) {
			Destroy (tranform_inven.GetChild (i).gameObject);
		}
		if (type == 0) {
			for (int i = 0; i < Scr_GameData.In.itemBox.Count; i++) {
				GameObject a = Instantiate (Resources.Load ("BtnItem"), Vector3.zero, Quaternion.identity) as GameObject;//name prefab item = btnitem
				a.transform.SetParent (tranform_inven, false);
				a.transform.GetComponent<ScrBtnBox> ().item_img.sprite = Scr_GameData.In.itemBox [i].GetComponent<SpriteRenderer> ().sprite;
				a.transform.GetComponent<ScrBtnBox> ().item_obj = Scr_GameData.In.itemBox [i];
			}
		} else if (type == 1) {
			for (int i = 0; i < Scr_GameData.In.itemJet.Count; i++) {
				GameObject a = Instantiate (Resources.Load ("BtnItem"), Vector3.zero, Quaternion.identity) as GameObject;//name prefab item = btnitem
				a.transform.SetParent (tranform_inven, false);
				a.transform.GetComponent<ScrBtnBox> ().item_img.sprite = Scr_GameData.In.itemJet [i].GetComponent<SpriteRenderer> ().sprite;
				a.transform.GetComponent<ScrBtnBox> ().item_obj = Scr_GameData.In.itemJet [i];
			}
		} else if (type == 2) {
			for (int i = 0; i < Scr_GameData.In.itemGun.Count; i++) {
				GameObject a = Instantiate (Resources.Load ("BtnItem"), Vector3.zero, Quaternion.identity) as GameObject;//name prefab item = btnitem
				a.transform.SetParent (tranform_inven, false);
				a.transform.GetComponent<ScrBtnBox> ().item_img.sprite = Scr_GameData.In.itemGun [i].GetComponent<SpriteRenderer> ().sprite;
				a.transform.GetComponent<ScrBtnBox> ().item_obj = Scr_GameData.In.itemGun [i];
				// Gun buttons get an extra Image child with the sprite of the gun's first child,
				// kept at its own aspect ratio and drawn over the button.
				GameObject a1 = new GameObject ();
				a1.transform.position = Vector3.zero;
				a1.transform.SetParent (a.transform, false);
				a1.AddComponent<Image> ();
				a1.GetComponent<Image> ().sprite = Scr_GameData.In.itemGun[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
				a1.GetComponent<Image> ().preserveAspect = true;
			}
		} else if (type == 3) {
			for (int i = 0; i < Scr_GameData.In.itemArmor.Count; i++) {
				GameObject a = Instantiate (Resources.Load ("BtnItem"), Vector3.zero, Quaternion.identity) as GameObject;//name prefab item = btnitem
				a.transform.SetParent (tranform_inven, false);
				a.transform.GetComponent<ScrBtnBox> ().item_img.sprite = Scr_GameData.In.itemArmor [i].GetComponent<SpriteRenderer> ().sprite;
				a.transform.GetComponent<ScrBtnBox> ().item_obj = Scr_GameData.In.itemArmor [i];
			}
		}
	}
}
