/*
 * Plays the arena scene and checks steering, the arena edge, crate pickup, guns, kills, the local
 * death, holes, bots, the leaderboard and disconnects. OpenGame is the shared setup: it names the
 * player, removes the scene's floating crates, steps frames, then parks the local raft at the
 * origin and the bots at far corners with their speeds zeroed. Helpers build crates, attach
 * networked parts to a raft by its view id, and spawn shots owned by a raft with a given atk.
 * Tests advance time with Run or single frames and read results from fields, PlayerPrefs,
 * reflection and log output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : SceneTest {
	Player_Control local;
	Player_Control[] bots;

	/// <summary>Opens the arena with no floating crates, the local raft at the origin and the bots far away.</summary>
	void OpenGame() {
		PlayerPrefs.SetString("name", "ann");
		Scenes.Open("room_game");
		// Crates are deactivated as well as destroyed because Destroy only takes effect at the end
		// of the frame.
		foreach (ScrBoxI crate in Object.FindObjectsOfType<ScrBoxI>()) {
			crate.gameObject.active = false;
			Object.Destroy(crate.gameObject);
		}
		// Both steps come before the lookups below, which need UI_Player.In.player and the bots to
		// exist.
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		local = UI_Player.In.player;
		bots = Object.FindObjectsOfType<Player_Control>().Where(p => p.ai).ToArray();
		local.transform.position = Vector3.zero;
		// FollowTarget's distance to a raft decides whether that raft's crates show, as the
		// visibility test relies on.
		FollowTarget.In.transform.position = new Vector3(0, 0, -10);
		for (int i = 0; i < bots.Length; i++) {
			// Bot 0 goes to (-60,60), bot 1 to (60,60) and bot 2 to (60,-60).
			bots[i].transform.position = new Vector3(i == 0 ? -60 : 60, i == 2 ? -60 : 60, 0);
			Hold(bots[i]);
		}
		Engine.Step(Scenes.Frame);
	}
	static void Hold(Player_Control raft) {
		// Zeroes base and added speed and rotation, so the raft neither moves nor turns by itself.
		raft.player_speed = raft.player_Addspeed = raft.player_rotate = raft.player_Addrotate = 0;
	}
	/// <summary>Takes the bots out, so that no idle bot trips the afk check over a long run.</summary>
	void RemoveBots() {
		foreach (Player_Control bot in bots) Object.Destroy(bot.gameObject);
	}
	static GameObject Crate(Vector3 at) {
		// A bare object needs the BoxI tag and a collider to be touched, and its effBome loaded
		// from Resources.
		GameObject crate = new GameObject { tag = "BoxI" };
		crate.transform.position = at;
		crate.AddComponent<Collider2D>();
		crate.AddComponent<ScrBoxI>().effBome = (GameObject)Resources.Load("Eff_bome");
		return crate;
	}
	static GameObject Part(string part, Player_Control raft, float x, float y) {
		// The instantiation data carries the raft's view id, which ties the part to that raft; an
		// id with no raft is tested further down.
		return PhotonNetwork.Instantiate(part, new Vector3(x, y, 0), Quaternion.identity, 0, new object[] { raft.photonView.viewID });
	}
	static ScrAmm Shot(Player_Control from, Vector3 at, float atk) {
		ScrAmm shot = ((GameObject)Object.Instantiate(Resources.Load("amm"), at, Quaternion.identity)).GetComponent<ScrAmm>();
		shot.player_ref = from.gameObject;
		shot.atk = atk;
		return shot;
	}
	static float Hp(Player_Control raft) { return raft.GetComponent<ScrBox>().hp; }
	/// <summary>
	/// Reads every leaderboard row in order, empty ones included.
	/// </summary>
	static string[] Rows() { return One<Table>().info_player_obj.Select(o => o.GetComponent<Text>().text).ToArray(); }

	[Fact]
	public void JoiningBringsTheNamedRaftAndBotsAndTheUiFollowsIt() {
		OpenGame();
		Assert.Equal(("ann", "ann", false), (local.player_name, local.txt_name.text, local.ai));
		Assert.Equal(new[] { "bot1", "bot2", "bot3" }, bots.Select(b => b.txt_name.text));
		Assert.All(bots, b => Assert.InRange(b.player_score, 0, 99));
		Assert.Same(local.transform, FollowTarget.In.target);
		local.player_score = 4;
		Run(3);
		Assert.Equal(("4", "0", "0/20", "ping:0"), (UI_Player.In.txt_score.text, UI_Player.In.txt_box.text, UI_Player.In.box_map.text, UI_Player.In.txt_ping.text));
	}

	[Fact]
	public void OnTheDesktopTheRaftTurnsTowardTheMouseAndMovesForward() {
		OpenGame();
		// With the mouse straight above the screen centre, after one second the raft faces 90
		// degrees and has moved 1 to 3 units up.
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height, 0);
		Run(1);
		Assert.Equal(90f, local.transform.eulerAngles.z, 0);
		Assert.InRange(local.transform.position.y, 1, 3);
	}

	[Theory]
	[InlineData("left", 1, 179)]
	[InlineData("right", 181, 359)]
	public void OnMobileTheButtonsTurnTheRaft(string button, float from, float to) {
		// The platform is set before opening so the HUD starts in mobile mode.
		Application.platform = RuntimePlatform.Android;
		OpenGame();
		Assert.True(UI_Player.In.mobile);
		UltimateButton held = Object.FindObjectsOfType<UltimateButton>().Single(b => b.buttonName == button);
		held.OnPointerDown(new PointerEventData());
		Run(0.5f);
		held.OnPointerUp(new PointerEventData());
		Assert.InRange(local.transform.eulerAngles.z, from, to);
	}

	[Fact]
	public void NoRaftLeavesTheArena() {
		OpenGame();
		// Driving right from x 74 for a second ends exactly at 75, the arena limit.
		Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
		local.transform.position = new Vector3(74, 0, 0);
		FollowTarget.In.transform.position = new Vector3(74, 0, -10);
		Run(1);
		Assert.Equal(75, local.transform.position.x);
	}

	[Fact]
	public void TouchingACrateAddsABoxAPointAndAPartAtTheFirstFreeRingCellUpToMaxBox() {
		OpenGame();
		Hold(local);
		local.transform.rotation = Quaternion.identity;
		// max_box is private, so reflection sets it to 1: the first crate adds a part, the second
		// only raises player_box.
		typeof(Player_Control).GetField("max_box", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(local, 1);
		GameObject crate = Crate(new Vector3(-0.6f, 0, 0));
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		// Destroyed Unity objects compare false, so this checks the crate is gone.
		Assert.False(crate);
		Assert.Equal((1, 1), (local.player_box, local.player_score));
		// Parts are named after their cell; unrotated, the first free cell is (1,0) even though
		// the crate touched from the left.
		Assert.Equal("box1,0 (1.00, 0.00, 0.00)", local.box.GetChild(0).name + " " + local.box.GetChild(0).localPosition);
		Crate(new Vector3(-0.6f, 0, 0));
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		Assert.Equal((2, 1), (local.player_box, local.box.childCount));
	}

	[Theory]
	[InlineData(0, "aaaaa0")]
	[InlineData(700, "aaaaa500")]
	[InlineData(2500, "aaaaa2500")]
	[InlineData(5000, "aaaaa5000")]
	[InlineData(9000, "aaaaa8000")]
	public void SavedRaftscorePicksTheItemTier(int raftscore, string tier) {
		// AddBox logs the tier chosen by raftscore: 700 picks the 500 tier and 9000 the 8000 tier.
		PlayerPrefs.SetInt("raftscore", raftscore);
		OpenGame();
		local.AddBox();
		Assert.Contains(tier + "\n", Output.Replace("\r", ""));
	}

	[Fact]
	public void GunsFireAtAnEnemyInRangeOncePerReloadWithTheirAtk() {
		OpenGame();
		Hold(local);
		// After 2 s the bot reads hp 30; 2.5 s more land three shots of atk 3, leaving 21.
		Part("gun02", local, 1, 0);
		bots[0].transform.position = new Vector3(4, 0, 0);
		Run(2);
		Assert.Equal(30, Hp(bots[0]));
		Run(2.5f);
		Assert.Equal(30 - 3 * 3, Hp(bots[0]));
	}

	[Fact]
	public void KillingABotCreditsTheShooterAndRaisesPointmaxWhenExpIsFull() {
		PlayerPrefs.SetInt("pointmax", 20);
		PlayerPrefs.SetInt("exp", 3);
		OpenGame();
		Hold(local);
		Player_Control bot = bots[0];
		// With hp 4, the atk 3 shot at 9.5 hits the hull and leaves 1, while the atk 10 shot at
		// 11.6 destroys the bot's only part without scoring.
		Part("box00", bot, 1, 0);
		bot.transform.position = new Vector3(10, 0, 0);
		bot.GetComponent<ScrBox>().hp = 4;
		Engine.Step(Scenes.Frame);
		Shot(local, new Vector3(9.5f, 0, 0), 3);
		Shot(local, new Vector3(11.6f, 0, 0), 10);
		Engine.Step(Scenes.Frame);
		Assert.Equal(1, Hp(bot));
		Assert.Equal(0, bot.box.childCount);
		Assert.Equal(0, local.player_score);

		// This kill removes the bot and all its parts, gives the shooter 10 score and 10 boxes,
		// and turns the full exp 3 into pointmax 21 with exp reset to 0.
		Shot(local, new Vector3(10.5f, 0, 0), 3);
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		Assert.False(bot);
		Assert.DoesNotContain(Object.FindObjectsOfType<ScrBox>(), b => b.player == bot.gameObject);
		Assert.Equal((10, 10), (local.player_score, local.player_box));
		Assert.Equal((21, 0), (PlayerPrefs.GetInt("pointmax"), PlayerPrefs.GetInt("exp")));
		// A bot's death does not open the end panel.
		Assert.False(UI_Player.In.panel_end.active);
	}

	[Fact]
	public void TheLocalRaftsDeathOpensTheEndPanelSavesTheScoreAndDisconnectsLater() {
		PlayerPrefs.SetInt("raftscore", 100);
		OpenGame();
		Hold(local);
		local.player_score = 7;
		int botScore = bots[0].player_score;
		local.GetComponent<ScrBox>().hp = 2;
		// The raft's own shot does no damage; a bot's atk 5 shot then kills it at hp 2 and credits
		// that bot with 10.
		Shot(local, new Vector3(0.5f, 0, 0), 5);
		Engine.Step(Scenes.Frame);
		Assert.Equal(2, Hp(local));

		Shot(bots[0], new Vector3(0.5f, 0, 0), 5);
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		Assert.False(local);
		Assert.Equal(botScore + 10, bots[0].player_score);
		RemoveBots();
		// The end panel opens between 1.9 and 2.1 s after death, raftscore becomes 100 plus the
		// score 7, and the room is left 60 s later.
		Run(1.9f);
		Assert.False(UI_Player.In.panel_end.active);
		Run(0.2f);
		Assert.True(UI_Player.In.panel_end.active);
		Engine.Step(Scenes.Frame);
		Assert.Equal(107, PlayerPrefs.GetInt("raftscore"));
		Run(59);
		Assert.True(PhotonNetwork.inRoom);
		Run(1);
		Assert.False(PhotonNetwork.inRoom);
	}

	[Fact]
	public void AHoleSinksACrateButNeverTheHero() {
		OpenGame();
		Hold(local);
		Part("box00", local, 1, 0);
		Engine.Step(Scenes.Frame);
		// At (19,20) the hole sinks the box00 part, but at (20,20) the raft itself survives.
		local.transform.position = new Vector3(19, 20, 0);
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		Assert.Equal(0, local.box.childCount);
		local.transform.position = new Vector3(20, 20, 0);
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		Assert.True(local);
	}

	/// <summary>
	/// Records each aiscore RPC sent to the bot's object, so the periodic score messages can be
	/// counted.
	/// </summary>
	class ScoreSpy : MonoBehaviour {
		public readonly List<int> sent = new List<int>();
		[PunRPC]
		void aiscore(int score) { sent.Add(score); }
	}

	[Fact]
	public void BotsHeadForTheNearestCrateElseARandomPointAndSendTheirScoreEvery5s() {
		OpenGame();
		// AI_move is private; it holds the point a bot heads for.
		FieldInfo aim = typeof(Player_Control).GetField("AI_move", BindingFlags.Instance | BindingFlags.NonPublic);
		Player_Control bot = bots[0];
		ScoreSpy spy = bot.gameObject.AddComponent<ScoreSpy>();
		// The crate 8 units right is nearer than the one 11 units down, so bot 0 aims at it.
		Crate(bot.transform.position + new Vector3(8, 0, 0));
		Crate(bot.transform.position + new Vector3(0, -11, 0));
		Run(2);
		Assert.Equal(bot.transform.position + new Vector3(8, 0, 0), (Vector3)aim.GetValue(bot));

		// Bot 2 has no crate near, so it picks a random point within -60 to 59 on each axis; over
		// the 9 s bot 0 sends its score twice.
		Player_Control far = bots[2];
		Run(7);
		Vector3 point = (Vector3)aim.GetValue(far);
		Assert.InRange(point.x, -60, 59);
		Assert.InRange(point.y, -60, 59);
		Assert.Equal(new[] { bot.player_score, bot.player_score }, spy.sent);
	}

	[Fact]
	public void LeaderboardListsPlayersAndBotsByScoreUpToTopRows() {
		OpenGame();
		local.player_score = 50;
		bots[0].player_score = 10;
		bots[1].player_score = 70;
		bots[2].player_score = 20;
		Run(6);
		// Rows sort by score descending and pad with empty strings; top 2 keeps two, and a
		// disconnect puts Disconnected in the first row.
		Assert.Equal(new[] { " bot2 - 70", " ann - 50", " bot3 - 20", " bot1 - 10", "" }, Rows());
		One<Table>().top = 2;
		Run(3);
		Assert.Equal(new[] { " bot2 - 70", " ann - 50", "", "", "" }, Rows());
		PhotonNetwork.Disconnect();
		Run(3);
		Assert.Equal("Disconnected", Rows()[0]);
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void ACrateCutOffFromTheHeroIsDestroyedUnlessReBox(bool reBox, bool stays) {
		OpenGame();
		Hold(local);
		local.reBox = reBox;
		// The empty cell (2,0) cuts the part at (3,0) off from the hero; it survives the 2 s only
		// with reBox on.
		local.ins_box(1, 0);
		local.ins_box(3, 0);
		Run(2);
		Assert.True(local.box.Find("box1,0"));
		Assert.Equal(stays, (bool)local.box.Find("box3,0"));
	}

	[Fact]
	public void ACrateWhoseRaftIsNotFoundIsLookedUpAgainAfter5sThenRemoved() {
		OpenGame();
		// View id -1 matches no raft: the crate survives 4 s and is gone by 6 s, after the 5 s
		// lookup.
		GameObject crate = PhotonNetwork.Instantiate("box00", Vector3.zero, Quaternion.identity, 0, new object[] { -1 });
		Run(4);
		Assert.True(crate);
		Run(2);
		Assert.False(crate);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void AnIdleRaftIsDisconnectedByTheMasterClient(bool idle, bool inRoom) {
		OpenGame();
		// With the bots gone only the local raft can trip the idle check; held, it is disconnected
		// within 61 s, while speed 1 keeps it in the room.
		RemoveBots();
		local.player_speed = 1;
		if (idle) Hold(local);
		Run(61);
		Assert.Equal(inRoom, PhotonNetwork.inRoom);
	}

	[Fact]
	public void JetsRunWhileTheRaftMovesAndFarRaftsHideTheirCrates() {
		OpenGame();
		ParticleSystem jet = Part("jet00", local, -1, 0).GetComponent<ParticleSystem>();
		Run(2);
		Assert.True(jet.isPlaying);
		Hold(local);
		Run(2);
		Assert.False(jet.isPlaying);

		// Clearing the target stops FollowTarget following, so it can stay 41 units away, far
		// enough to hide the raft's box.
		FollowTarget.In.target = null;
		FollowTarget.In.transform.position = local.transform.position + new Vector3(41, 0, -10);
		Run(1);
		Assert.False(local.box.gameObject.active);
	}

	[Fact]
	public void ReboxShowsItsPanel() {
		OpenGame();
		UI_Player.In.delayReBox();
		Assert.True(UI_Player.In.obj_Rebox.active);
	}
}
