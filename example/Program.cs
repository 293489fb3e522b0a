// The host's part of the game, in place of the Unity editor and player: registers the prefabs and the
// GameSetting asset, builds each scene in code when it is loaded, runs the frames and prints what the texts show.
// Usage: dotnet run --project example -- [scene] [seconds]
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scenes {
	/// <summary>The fixed frame time: 32 frames a second, exact in binary so that timers land on whole seconds.</summary>
	public const float Frame = 1 / 32f;
	static bool ready;

	public static void Main(string[] args) {
		string scene = args.Length > 0 ? args[0] : "room_start";
		int seconds = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 6;
		// What the name screen would have saved, and the mouse held right of the screen's centre.
		if (!PlayerPrefs.HasKey("name")) PlayerPrefs.SetString("name", "player");
		Input.mousePosition = new Vector3(Screen.width * 0.75f, Screen.height / 2f, 0);
		Open(scene);
		for (int s = 1; s <= seconds; s++) {
			Engine.Run(1, Frame);
			Console.WriteLine("[" + s + " s] " + Application.loadedLevelName);
			foreach (Text t in Object.FindObjectsOfType<Text>()) {
				if (t.enabled && t.text != "") Console.WriteLine("  " + t.name + ": " + t.text);
			}
		}
		Engine.Quit();
	}

	/// <summary>Loads a scene as Application.LoadLevel does, after one frame; its scripts start on the next.</summary>
	public static void Open(string scene) {
		if (!ready) {
			ready = true;
			Engine.Scene("room_start", RoomStart);
			Engine.Scene("room_craft", RoomCraft);
			Engine.Scene("room_game", RoomGame);
			Prefabs();
		}
		Application.LoadLevel(scene);
		Engine.Step(Frame);
	}

	static void RoomStart() {
		Obj("UI_Start").AddComponent<UI_Start>();
		GameObject canvas = Obj("Canvas");
		canvas.AddComponent<scr_audioMute>().btnMute = new[] { Button("BtnSoundOn", canvas), Button("BtnSoundOff", canvas) };
		canvas.AddComponent<Scr_Rate>();
	}

	// ---- helpers for repeated setup ----
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject go = new GameObject { name = name, tag = tag };
		go.transform.localPosition = new Vector3(x, y, 0);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}
	static GameObject Button(string name, GameObject parent) {
		GameObject go = Obj(name, parent);
		go.AddComponent<Button>();
		return go;
	}
	static Text Label(string name, GameObject parent) {
		return Obj(name, parent).AddComponent<Text>();
	}
	/// <summary>Sets a private [SerializeField] field, as Unity's loader does.</summary>
	static void Field(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
	static int Mask(params string[] layers) {
		int mask = 0;
		foreach (string l in layers) mask |= 1 << LayerMask.NameToLayer(l);
		return mask;
	}
}
