// A plain stand-in for the Unity engine, which is not rebuilt here: only the members that src/ calls,
// plus the little that the host (example/) and the tests need to drive them. No renderer, physics or
// sound output; the host sets the frame's time, touch and keys, and carries out Quit and LoadLevel.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		public static void Destroy(Object obj) {
			GameObject.live.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		public static List<GameObject> live = new List<GameObject>();
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public AudioSource audio = new AudioSource();
		public List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		public GameObject(string name) {
			this.name = name;
			live.Add(this);
		}
		public T AddComponent<T>() where T : MonoBehaviour, new() {
			var script = new T { gameObject = this };
			scripts.Add(script);
			return script;
		}
		// Calls the method on each script of the object that has it, as Unity does.
		public void SendMessage(string methodName) {
			var received = false;
			foreach (var script in scripts) {
				var method = script.GetType().GetMethod(methodName, Type.EmptyTypes);
				if (method == null)
					continue;
				method.Invoke(script, null);
				received = true;
			}
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class MonoBehaviour : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.audio;
	}

	public class Transform {
		public Vector3 position;
		public Vector3 eulerAngles;
		public void Rotate(Vector3 eulers, Space relativeTo) {
			eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
	}

	public enum Space { World, Self }

	public class Collision {
		public GameObject gameObject;
	}

	public static class Time {
		public static float deltaTime, timeScale = 1, timeSinceLevelLoad;
	}

	public static class Screen {
		public static int width = 800, height = 480, sleepTimeout;
		public static bool fullScreen;
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	// Kept in memory only.
	public static class PlayerPrefs {
		public static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource {
		public AudioClip clip;
		public bool isPlaying;
		public void Play() {
			isPlaying = true;
		}
	}

	// Each request is recorded; the host carries it out after the frame.
	public static class Application {
		public static bool quitRequested;
		public static string levelRequested;
		public static void Quit() {
			quitRequested = true;
			Console.WriteLine("quit");
		}
		public static void LoadLevel(string name) {
			levelRequested = name;
			Console.WriteLine("load " + name);
		}
	}

	public class Texture : Object { }

	public class GUIStyle { }

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// Records what each call drew this frame; a Button fires when this frame's touch (screen pixels
	// from the top left) lies inside it, and the first Button that the touch falls in uses it up.
	public static class GUI {
		public static List<(string kind, string text, Texture image, Rect rect)> drawn = new List<(string, string, Texture, Rect)>();
		public static (float x, float y)? touch;
		public static bool Button(Rect position, Texture image, GUIStyle style) => Press(position, null, image);
		public static bool Button(Rect position, string text, GUIStyle style) => Press(position, text, null);
		public static void Label(Rect position, string text, GUIStyle style) {
			drawn.Add(("Label", text, null, position));
		}
		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add(("DrawTexture", null, image, position));
		}
		static bool Press(Rect r, string text, Texture image) {
			drawn.Add(("Button", text, image, r));
			if (touch is not (float x, float y) || x < r.x || y < r.y || x >= r.x + r.width || y >= r.y + r.height)
				return false;
			touch = null;
			return true;
		}
	}
}
