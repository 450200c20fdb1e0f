// Does the Unity host's part and no more: builds the scene that Unity's scene file would hold, runs
// the frames (Start, FixedUpdate, Update, OnCollisionStay, OnGUI) and reads typed commands for
// touches and keys from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	public static StartMenu menu;
	public static GameObject spinner, mover, separator;
	/// <summary>
	/// Each frame hands every one to the separator's scripts as OnCollisionStay, then drops those
	/// no longer live.
	/// </summary>
	public static List<GameObject> contacts = new List<GameObject>();
	/// <summary>
	/// Scripts that have had Start; Build clears it so the new scene's scripts start on their first
	/// frame.
	/// </summary>
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	static int frames;

	// Built afresh at start and at each LoadLevel; PlayerPrefs are kept.
	public static void Build() {
		// Each GameObject adds itself to live, so clearing it drops the old scene from later
		// frames.
		GameObject.live.Clear();
		contacts.Clear();
		started.Clear();
		Time.timeSinceLevelLoad = 0;
		var menuObject = new GameObject("Menu");
		menu = menuObject.AddComponent<StartMenu>();
		menuObject.AddComponent<BombardAds>();
		menuObject.AddComponent<CallAds>();
		menuObject.AddComponent<SetEfficientResolution>();
		menuObject.AddComponent<playBgScore>();
		Fill(menu);
		// Fill sets only Texture and GUIStyle fields, so the clip and the three sensitivity steps
		// are set by hand.
		menu.soundTest = new AudioClip { name = "soundTest" };
		menu.lows = 10;
		menu.mids = 20;
		menu.highs = 30;
		menu.build_system = new GameObject("Builder");
		Fill(new GameObject("Panel").AddComponent<Settings>());
		spinner = new GameObject("Spinner");
		spinner.AddComponent<SelfRotate>();
		mover = new GameObject("Mover");
		mover.AddComponent<test>().speed = 0.5f;
		separator = new GameObject("Separator");
		separator.AddComponent<Seperate_Coins>();
	}

	// Blank placeholder textures named after their fields, and plain styles.
	static void Fill(MonoBehaviour script) {
		foreach (var field in script.GetType().GetFields()) {
			if (field.FieldType == typeof(Texture))
				field.SetValue(script, new Texture { name = field.Name });
			if (field.FieldType == typeof(GUIStyle))
				field.SetValue(script, new GUIStyle());
		}
	}

	/// <summary>
	/// Reflection finds public methods only; a script without the method is skipped.
	/// </summary>
	static void Call(MonoBehaviour script, string method, params object[] args) {
		script.GetType().GetMethod(method)?.Invoke(script, args);
	}

	public static void Frame((float x, float y)? touch = null, params KeyCode[] keys) {
		// A snapshot: objects made during this frame run from the next one.
		var scripts = GameObject.live.SelectMany(o => o.scripts).ToList();
		foreach (var script in scripts)
			if (started.Add(script))
				Call(script, "Start");
		// Delta is set after Start, so a Start that stops time freezes this very frame; each
		// running frame adds 0.02 s.
		Time.deltaTime = 0.02f * Time.timeScale;
		foreach (var script in scripts)
			Call(script, "FixedUpdate");
		foreach (var script in scripts)
			Call(script, "Update");
		// Destroy removes from live only, so contacts is not changed during this loop.
		foreach (var other in contacts)
			foreach (var script in separator.scripts)
				Call(script, "OnCollisionStay", new Collision { gameObject = other });
		contacts.RemoveAll(o => !GameObject.live.Contains(o));
		// Touch and keys are set after Update, so Update sees the previous frame's keys while
		// OnGUI sees this frame's.
		GUI.drawn.Clear();
		GUI.touch = touch;
		Input.held = new HashSet<KeyCode>(keys);
		foreach (var script in scripts)
			Call(script, "OnGUI");
		// Added after the frame, so scripts see the time at the frame's start.
		Time.timeSinceLevelLoad += Time.deltaTime;
		frames++;
		// The same scene is rebuilt whatever level was named, once the frame is done.
		if (Application.levelRequested != null) {
			Application.levelRequested = null;
			Build();
		}
	}

	static void Print() {
		Console.WriteLine($"frame {frames} time {Time.timeSinceLevelLoad:0.##} timeScale {Time.timeScale} screen {Screen.width}x{Screen.height} volume {AudioListener.volume}");
		foreach (var (kind, text, image, r) in GUI.drawn)
			Console.WriteLine($"{kind} {(image != null ? image.name : "\"" + text.Replace("\n", "\\n") + "\"")} {r.x} {r.y} {r.width} {r.height}");
		Console.WriteLine($"spinner {spinner.transform.eulerAngles.y:0.##} mover {mover.transform.position.y:0.##} contacts {string.Join(" ", contacts.Select(o => o.tag))}");
	}

	public static void Main() {
		// Float parsing and printing then use a point whatever the system locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Build();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			// A blank line leaves no words; word[0] then throws and the line is reported as
			// unknown.
			var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (word[0]) {
					case "screen":
						Screen.SetResolution(int.Parse(word[1]), int.Parse(word[2]), false);
						break;
					case "set":
						PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
						break;
					case "frames":
						for (var n = int.Parse(word[1]); n > 0 && !Application.quitRequested; n--)
							Frame();
						Print();
						break;
					case "click":
						Frame((float.Parse(word[1]), float.Parse(word[2])));
						Print();
						break;
					case "key":
						Frame(null, Enum.Parse<KeyCode>(word[1]));
						Print();
						break;
					case "hit":
						contacts.Add(new GameObject("hit") { tag = word[1] });
						break;
					case "send":
						menu.gameObject.SendMessage(word[1]);
						break;
					default:
						throw new FormatException();
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("unknown command: " + line);
			}
		}
	}
}
