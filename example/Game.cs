// The arena's content: the raft, ammo and effect prefabs, and the scene room_game.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>Registers the arena's prefabs and returns the ammo that guns shoot.</summary>
	static GameObject GamePrefabs() {
		// The same blast prefab becomes the ammo's effBome here and, through Resources.Load in
		// RoomGame, every crate's effBome.
		GameObject blast = Sprite("Eff_bome");
		Resources.Register("Eff_bome", blast);
		GameObject debris = Sprite("Eff_box");
		debris.AddComponent<Rigidbody2D>();
		Resources.Register("Eff_box", debris);
		Resources.Register("Make", Sprite("Make"));

		// Tagged "Amm"; the Rigidbody2D and Collider2D let the engine's physics pair it with other
		// colliders and send it collision enters.
		GameObject ammo = Sprite("amm", "Amm");
		ammo.AddComponent<Rigidbody2D>();
		ammo.AddComponent<Collider2D>();
		ammo.AddComponent<Scr_AmmRo>();
		ScrAmm shot = ammo.AddComponent<ScrAmm>();
		shot.speed = 12;
		shot.effBome = blast;
		Resources.Register("amm", ammo);

		// Registered below as "raft", the prefab that Scr_Room spawns through
		// PhotonNetwork.Instantiate for the player and for each bot.
		Player_Control raft = Raft("raft");
		raft.gameObject.AddComponent<Rigidbody2D>();
		raft.player_speed = 3;
		raft.player_rotate = 5;
		Resources.Register("raft", raft.gameObject);
		return ammo;
	}

	/// <summary>
	/// Unlike Obj, this takes the tag before the parent and position.
	/// </summary>
	static GameObject Sprite(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = Obj(name, parent, x, y, tag);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite();
		return go;
	}

	static void RoomGame() {
		GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera");
		// Puts the camera at z -10, replacing the 0 that Obj set.
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<FollowTarget>();

		GameObject canvas = Obj("Canvas");
		UI_Player ui = canvas.AddComponent<UI_Player>();
		ui.txt_score = Label("score", canvas);
		ui.txt_box = Label("boxes", canvas);
		ui.txt_ping = Label("ping", canvas);
		ui.box_map = Label("box_map", canvas);
		ui.panel_end = Obj("panel_end", canvas);
		ui.txt_scoreE = Label("score_end", ui.panel_end);
		ui.panel_end.AddComponent<save_dataphp>().tScore = ui.txt_scoreE;
		ui.panel_end.active = false;
		ui.obj_Rebox = Obj("rebox", canvas);
		ui.obj_Rebox.active = false;
		GameObject controls = Obj("controls", canvas, 0, 0, "UICOntrol");
		Obj("left", controls).AddComponent<UltimateButton>().buttonName = "left";
		Obj("right", controls).AddComponent<UltimateButton>().buttonName = "right";
		Table table = Obj("table", canvas).AddComponent<Table>();
		table.top = 5;
		// table.top and the array both count five rows, row1 to row5.
		table.info_player_obj = new GameObject[5];
		for (int i = 0; i < 5; i++) table.info_player_obj[i] = Label("row" + (i + 1), table.gameObject).gameObject;
		MiniMap map = Obj("minimap", canvas).AddComponent<MiniMap>();
		map.rawimage = map.gameObject.AddComponent<RawImage>();
		// The minimap camera is a scene root with the default tag, so Camera.main, which wants the
		// MainCamera tag, does not pick it.
		map.cam = Obj("minimap camera", null, 0, 0).AddComponent<Camera>();

		Obj("AmmMap", null, 0, 0, "AmmMap");
		GameObject blast = (GameObject)Resources.Load("Eff_bome");
		// The int overload of Random.Range excludes its top, so each crate's coordinates run from
		// -60 to 59.
		for (int i = 0; i < 150; i++) {
			GameObject crate = Sprite("crate", "BoxI", null, Random.Range(-60, 60), Random.Range(-60, 60));
			crate.AddComponent<Collider2D>();
			crate.AddComponent<ScrBoxI>().effBome = blast;
		}
		GameObject hole = Sprite("hole", "Hole", null, 20, 20);
		hole.AddComponent<Collider2D>();
		hole.AddComponent<Scr_Hole>();

		// Built last; its Start on the next frame connects, then spawns the player's raft and, as
		// master client, 3 bots.
		Obj("room").AddComponent<Scr_Room>().bots = 3;
	}
}
