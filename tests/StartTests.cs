/*
 * Checks the start, name and craft scenes and several small scene scripts by opening a scene,
 * stepping frames or running clock time, then comparing what the engine printed, saved to prefs or
 * set on objects. Every test builds on the base fixture's cleared prefs, Linux player, 1920x1080
 * screen and seed 7, and changes settings before Open when start-up code must see them. Printed
 * lines are compared with carriage returns stripped, so line endings don't matter.
 */
using ExitGames.Client.GUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : SceneTest {
	[Theory]
	[InlineData(RuntimePlatform.Android, "Appodeal.initialize YOUR_ANDROID_APP_KEY 7\n")]
	[InlineData(RuntimePlatform.IPhonePlayer, "Appodeal.disableNetwork yandex 7\nAppodeal.initialize YOUR_IOS_APP_KEY 7\n")]
	[InlineData(RuntimePlatform.LinuxPlayer, "")]
	public void StartScreenSetsUpAdsAndMovesOnAfterFiveSeconds(RuntimePlatform platform, string adCalls) {
		// A nonzero counter that the start scene must reset to 0 when it opens.
		PlayerPrefs.SetInt("ads", 3);
		Application.platform = platform;
		Open("room_start");
		Assert.Equal(adCalls, Output.Replace("\r", ""));
		Assert.Equal(0, PlayerPrefs.GetInt("ads"));
		// At 4.5 seconds the scene has not changed yet; by 5.5 seconds it has moved to room_name,
		// so the switch falls in between.
		Run(4.5f);
		Assert.Equal("room_start", Application.loadedLevelName);
		Run(1);
		Assert.Equal("room_name", Application.loadedLevelName);
	}

	[Fact]
	public void MuteStartsFromTheSavedValueAndTheButtonsSwapIt() {
		// A saved "on" means muted: volume 0, the first button hidden and the second shown.
		PlayerPrefs.SetString("audiom", "on");
		Open("room_start");
		scr_audioMute mute = One<scr_audioMute>();
		Assert.Equal(new[] { false, true }, new[] { mute.btnMute[0].active, mute.btnMute[1].active });
		Assert.Equal(0, AudioListener.volume);

		mute.btnMuteOff();
		Assert.Equal(new[] { true, false }, new[] { mute.btnMute[0].active, mute.btnMute[1].active });
		// Unmuting restores volume 1 and saves "off"; btnMuteOn reverses both.
		Assert.Equal((1f, "off"), (AudioListener.volume, PlayerPrefs.GetString("audiom")));

		mute.btnMuteOn();
		Assert.Equal(new[] { false, true }, new[] { mute.btnMute[0].active, mute.btnMute[1].active });
		Assert.Equal((0f, "on"), (AudioListener.volume, PlayerPrefs.GetString("audiom")));
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, "https://play.google.com/store/apps/details?id=com.example.raftzonline")]
	[InlineData(RuntimePlatform.IPhonePlayer, "https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APP_STORE_ID&mt=8")]
	[InlineData(RuntimePlatform.LinuxPlayer, "https://play.google.com/store/apps/details?id=com.example.raftzonline")]
	public void RateOpensTheStorePageOfThePlatform(RuntimePlatform platform, string url) {
		Open("room_start");
		// The platform is set after the scene opens, so the button reads it at click time; the
		// Linux player gets the Play Store link too.
		Application.platform = platform;
		One<Scr_Rate>().btnRate();
		Assert.Equal("OpenURL " + url + "\n", Output.Replace("\r", ""));
	}

	[Fact]
	public void WebAdHooksCallThePageFunctions() {
		Open("room_name");
		New<html_adson>();
		New<html_adsoff>();
		// Both hooks make their page call in their first frame, in the order they were added.
		Engine.Step(Scenes.Frame);
		Assert.Equal("ExternalCall onVideoAds(onVideo)\nExternalCall offVideoAds(offVideo)\n", Output.Replace("\r", ""));
	}

	[Fact]
	public void GizmosDrawEachShapeWithSpheresAtHalfTheSize() {
		Color red = new Color(1, 0, 0, 1);
		foreach (GizmoType type in new[] { GizmoType.Cube, GizmoType.Sphere, GizmoType.WireCube, GizmoType.WireSphere }) {
			GizmoTypeDrawer.Draw(new Vector3(1, 2, 3), type, red, 2);
		}
		// Cubes get the size on every axis, while spheres get radius 1, half of the size 2.
		Assert.Equal(
			"Gizmos.DrawCube (1.00, 2.00, 3.00) (2.00, 2.00, 2.00) RGBA(1.000, 0.000, 0.000, 1.000)\n" +
			"Gizmos.DrawSphere (1.00, 2.00, 3.00) 1 RGBA(1.000, 0.000, 0.000, 1.000)\n" +
			"Gizmos.DrawWireCube (1.00, 2.00, 3.00) (2.00, 2.00, 2.00) RGBA(1.000, 0.000, 0.000, 1.000)\n" +
			"Gizmos.DrawWireSphere (1.00, 2.00, 3.00) 1 RGBA(1.000, 0.000, 0.000, 1.000)\n", Output.Replace("\r", ""));
	}

	class Friend : FriendInfo {
		public Friend(bool online, string room) { UserId = "ann"; IsOnline = online; Room = room; }
	}

	[Fact]
	public void FriendStatusNeedsOnlineAndARoomToBePlaying() {
		// A friend counts as playing only when online with a room; online with an empty or null
		// room is "on master".
		Assert.Equal("ann\t is: offline", new Friend(false, "r1").ToString());
		Assert.False(new Friend(false, "r1").IsInRoom);
		Assert.Equal("ann\t is: on master", new Friend(true, "").ToString());
		Assert.False(new Friend(true, null).IsInRoom);
		Assert.Equal("ann\t is: playing", new Friend(true, "r1").ToString());
		Assert.True(new Friend(true, "r1").IsInRoom);
	}

	[Fact]
	public void GetActiveIsFalseUnderAnInactiveParent() {
		GameObject parent = new GameObject();
		GameObject child = new GameObject();
		child.transform.SetParent(parent.transform, false);
		Assert.True(child.GetActive());
		// The child's own flag is untouched; only the inactive parent makes GetActive false.
		parent.active = false;
		Assert.False(child.GetActive());
	}

	[Theory]
	[InlineData(1024, 768, 0, 0.1245, 1, 0.751)]
	[InlineData(2400, 1000, 0.1302, 0, 0.7396, 1)]
	public void CraftCameraIsFittedToTheScreen(int width, int height, double x, double y, double w, double h) {
		Screen.width = width;
		Screen.height = height;
		Open("room_craft");
		Rect rect = Camera.main.rect;
		// Margins plus size sum to 1 on the narrowed axis, for example 0.1245 + 0.751 + 0.1245, so
		// the view stays centred: bars top and bottom on 4:3, at the sides on 2.4:1.
		Assert.Equal(new[] { x, y, w, h }, new double[] { rect.x, rect.y, rect.width, rect.height }, new Near(0.001));
	}

	[Fact]
	public void CameraEasesTowardItsTargetAndKeepsItsZ() {
		Open("room_name");
		FollowTarget follow = New<FollowTarget>();
		follow.transform.localPosition = new Vector3(0, 0, -10);
		follow.target = new GameObject().transform;
		follow.target.localPosition = new Vector3(10, 20, 5);
		Engine.Step(Scenes.Frame);
		Engine.Step(Scenes.Frame);
		// After two frames x is 27.75% of the way to 10 and y the same share of 20, while z stays
		// -10.
		Assert.Equal(new Vector3(2.775f, 5.55f, -10), follow.transform.position);
	}

	[Fact]
	public void SpinnersTurnAtTheirOwnRates() {
		Open("room_name");
		ScrRot rot = New<ScrRot>();
		Scr_AmmRo ammo = New<Scr_AmmRo>();
		Scr_Hole hole = New<Scr_Hole>();
		Run(1);
		// Angles after one second; the third argument compares to two decimal places.
		Assert.Equal(160f, rot.transform.eulerAngles.z, 2);
		Assert.Equal(160f, ammo.transform.eulerAngles.z, 2);
		Assert.Equal(100f, hole.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void MiniMapRendersIntoA256Texture() {
		Open("room_name");
		MiniMap map = New<MiniMap>();
		map.cam = New<Camera>("map camera");
		map.rawimage = New<RawImage>();
		Engine.Step(Scenes.Frame);
		// One 256x256 texture must be shared by the camera's target and the raw image.
		Assert.Same(map.rt, map.cam.targetTexture);
		Assert.Same(map.rt, map.rawimage.texture);
		Assert.Equal((256, 256), (map.rt.width, map.rt.height));
	}

	[Theory]
	[InlineData("42", 142, "score=42&name=ann+lee")]
	[InlineData("4 2", 100, "score=4+2&name=ann+lee")]
	public void ScoreSubmitAddsToRaftscoreAndSendsTheEscapedScoreAndName(string score, int raftscore, string query) {
		PlayerPrefs.SetInt("raftscore", 100);
		PlayerPrefs.SetString("name", "ann lee");
		Open("room_name");
		save_dataphp submit = New<save_dataphp>();
		submit.tScore = New<Text>();
		submit.tScore.text = score;
		Engine.Step(Scenes.Frame);
		// "4 2" adds nothing to the saved 100 but is still sent, with its space escaped as "+".
		Assert.Equal(raftscore, PlayerPrefs.GetInt("raftscore"));
		Assert.Contains("UnityWebRequest GET https://scores.example/save.php?" + query + "\n", Output.Replace("\r", ""));
	}
}

class Near : System.Collections.Generic.IEqualityComparer<double> {
	readonly double tolerance;
	public Near(double tolerance) { this.tolerance = tolerance; }
	public bool Equals(double a, double b) { return System.Math.Abs(a - b) <= tolerance; }
	/// <summary>
	/// Returning 0 for all values puts them in one bucket, so only Equals decides, inclusive of the
	/// tolerance.
	/// </summary>
	public int GetHashCode(double d) { return 0; }
}
