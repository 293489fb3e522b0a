// The craft screen's content: the GameSetting asset, the part prefabs, "border", "BtnItem", and the scene room_craft.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static ScrType.type_box;

public static partial class Scenes {
	/// <summary>
	/// Piece gives this one array to every part it builds, so all parts share it: an element
	/// changed through one part's typedir changes for all of them.
	/// </summary>
	static readonly ScrType.type_dir[] allSides = {
		ScrType.type_dir.up, ScrType.type_dir.down, ScrType.type_dir.right, ScrType.type_dir.left
	};

	/// <summary>The assets Resources serves. Gun prefabs shoot "amm"; every part is named as it is loaded.</summary>
	static void Prefabs() {
		// GamePrefabs has to run first: it registers the ammo, effects and raft, and the ammo it
		// returns is the prefab each gun below is set to shoot.
		GameObject ammo = GamePrefabs();
		Scr_GameData data = new Scr_GameData { name = "GameSetting", verPhoton = "1.0" };
		// Part's two numbers are point then hp: box00 has 5 points and 10 hp, box01 has 8 points
		// and 20 hp.
		data.itemBox.Add(Part("box00", box, 5, 10));
		data.itemBox.Add(Part("box01", box, 8, 20));
		for (int i = 0; i < 3; i++) {
			data.itemJet.Add(Part("jet0" + i, jet, 10, 10, go => {
				go.AddComponent<ScrJet>().ps = go.AddComponent<ParticleSystem>();
				go.GetComponent<ScrBox>().addSpeed = 0.5f;
			}));
		}
		for (int i = 0; i < 5; i++) {
			int atk = i + 1;
			// i = 0 gives gun00 with atk 1, up to i = 4, which gives gun04 with atk 5; every gun
			// has 15 points and 10 hp.
			data.itemGun.Add(Part("gun0" + i, gun, 15, 10, go => {
				Gun_Control shooter = go.AddComponent<Gun_Control>();
				// Instantiated copies keep enabled false, so the engine sends their Gun_Control no
				// Start or Update until other code enables it.
				shooter.enabled = false;
				shooter.atk = atk;
				shooter.reload = 1;
				// Cloning remaps only references inside the copied hierarchy, so each gun copy
				// still points at the one registered "amm".
				shooter.Objamm = ammo;
				GameObject barrel = Obj("barrel", go);
				barrel.AddComponent<SpriteRenderer>().sprite = new Sprite();
				Obj("muzzle", barrel, 0.6f);
			}));
		}
		data.itemArmor.Add(Part("armor00", armor, 12, 40));
		Resources.Register("GameSetting", data);

		GameObject border = Obj("border", tag: "border");
		// Layers are numbered on first use: "box" and "box_kill" took 8 and 9 when GamePrefabs
		// built the raft, so "border" gets 10.
		border.layer = LayerMask.NameToLayer("border");
		border.AddComponent<SpriteRenderer>().sprite = new Sprite();
		border.AddComponent<Collider2D>();
		Resources.Register("border", border);

		GameObject item = Button("BtnItem", null);
		ScrBtnBox button = item.AddComponent<ScrBtnBox>();
		button.item_img = Obj("image", item).AddComponent<Image>();
		button.item_point = Label("point", item);
		Resources.Register("BtnItem", item);
	}

	/// <summary>
	/// fit must run before Register, which takes the object out of the scene along with only the
	/// children it has at that moment; a gun's barrel added afterwards would stay live in the
	/// scene. The returned object is the same one Resources now holds.
	/// </summary>
	static GameObject Part(string name, ScrType.type_box type, int point, float hp, Action<GameObject> fit = null) {
		GameObject go = Piece(name, type, point, hp);
		fit?.Invoke(go);
		Resources.Register(name, go);
		return go;
	}

	/// <summary>A raft part on layer "box": sprite, collider, PhotonView and ScrBox linking on all four sides.</summary>
	static GameObject Piece(string name, ScrType.type_box type, int point, float hp) {
		GameObject go = Obj(name);
		go.layer = LayerMask.NameToLayer("box");
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		go.AddComponent<Collider2D>();
		// PhotonNetwork.Instantiate gives this PhotonView its view ID, owner and instantiation
		// data.
		go.AddComponent<PhotonView>();
		ScrBox part = go.AddComponent<ScrBox>();
		part.typebox = type;
		part.point = point;
		part.hp = hp;
		part.typedir = allSides;
		// With box on layer 8 and box_kill on 9, the mask is 1 << 8 | 1 << 9 = 768.
		part.layerBox = Mask("box", "box_kill");
		return go;
	}

	/// <summary>A raft's hero part: its box container, the name canvas and the sensor.</summary>
	static Player_Control Raft(string name) {
		// The raft is built but not registered here: GamePrefabs registers its raft as "raft",
		// while RoomCraft keeps its "hero" live in the scene.
		GameObject go = Piece(name, hero, 0, 30);
		go.tag = "Player";
		Player_Control raft = go.AddComponent<Player_Control>();
		raft.box = Obj("box", go).transform;
		raft.ui_canvas = Obj("canvas", go, 0, 1.5f).transform;
		raft.txt_name = Label("name", raft.ui_canvas.gameObject);
		raft.AIsensor = Obj("sensor", go).AddComponent<SensorToolkit.Sensor>();
		raft.AIsensor.range = 12;
		// max_box is a private field, so Field sets it by reflection; if Player_Control has no
		// such instance field, GetField gives null and the call throws.
		Field(raft, "max_box", 20);
		return raft;
	}

	static void RoomCraft() {
		GameObject cam = Obj("Main Camera", null, 4, -1, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<FollowTarget>();
		Player_Control raft = Raft("hero");
		GameObject car = Obj("Car1");
		Obj("box00", car, 1, 0);
		Obj("box00", car, -1, 0);
		Obj("gun00", car, 0, 1);
		Obj("jet00", car, 0, -1);
		car.active = false;
		Obj("robot").AddComponent<ScrCraftRobot>().robot = Obj("grid").transform;

		GameObject marker = Obj("marker");
		ScrTempBox temp = marker.AddComponent<ScrTempBox>();
		temp.item_spr = marker.AddComponent<SpriteRenderer>();
		Obj("overlay", marker).AddComponent<SpriteRenderer>();
		temp.layer = Mask("border");
		temp.layerBox = Mask("box");

		GameObject canvas = Obj("Canvas");
		Scr_InventoryCraft inventory = canvas.AddComponent<Scr_InventoryCraft>();
		inventory.slider_point = Obj("slider", canvas).AddComponent<Slider>();
		inventory.txt_point = Label("points", canvas);
		inventory.draggingGameObject = marker;
		inventory.hero = raft.transform;
		inventory.tranform_inven = Obj("inventory", canvas).transform;
		inventory.btnBox = Button("BtnBox", canvas).GetComponent<Button>();
		inventory.btnJet = Button("BtnJet", canvas).GetComponent<Button>();
		inventory.btnGun = Button("BtnGun", canvas).GetComponent<Button>();
		inventory.btnArmor = Button("BtnArmor", canvas).GetComponent<Button>();
		inventory.Car1 = car.transform;
		inventory.help = Obj("help", canvas);
		inventory.panel_mobi = Obj("panel_mobi", canvas);
		inventory.layerBox = Mask("box");
		canvas.AddComponent<EventTrigger>();
		Scr_Mobile_Tud touch = canvas.AddComponent<Scr_Mobile_Tud>();
		touch.layer = Mask("border");
		touch.layerBox = Mask("box");
		touch.img_showitem = Obj("preview", canvas).AddComponent<Image>();
		touch.img_showitem2 = Obj("preview2", canvas).AddComponent<Image>();
	}
}
