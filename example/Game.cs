// The arena's content: the raft, ammo and effect prefabs, and the scene room_game.
using UnityEngine;

public static partial class Scenes {
	/// <summary>Registers the arena's prefabs and returns the ammo that guns shoot.</summary>
	static GameObject GamePrefabs() {
		GameObject ammo = Obj("amm");
		Resources.Register("amm", ammo);
		return ammo;
	}
}
