using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from no saved prefs, the desktop player, a 16:9 screen and a fixed random seed, and
/// reads what the engine printed.</summary>
public abstract class SceneTest : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest() {
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 1920;
		Screen.height = 1080;
		Input.mousePosition = Vector3.zero;
		UnityEngine.Random.InitState(7);
	}
	public void Dispose() { Console.SetOut(console); }

	protected string Output { get { return output.ToString(); } }

	/// <summary>Opens a scene through the example's builders and runs the frame in which its scripts start.</summary>
	protected static void Open(string scene) {
		Scenes.Open(scene);
		Engine.Step(Scenes.Frame);
	}
	protected static void Run(float seconds) { Engine.Run(seconds, Scenes.Frame); }
	protected static T One<T>() { return UnityEngine.Object.FindObjectsOfType<T>().First(); }
	protected static T New<T>(string name = "test") where T : Component, new() {
		return new GameObject { name = name }.AddComponent<T>();
	}
}
