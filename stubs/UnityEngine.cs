// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here: only the members
// that src/ calls, doing what Unity does with them, and the frame loop (PlayerLoop) that
// stubs/Host.cs drives. It draws nothing: each frame's GUI calls are recorded as text lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components) {
				copy.Attach((Component)component.MemberwiseClone());
			}
			return copy;
		}

		public static void Destroy(Object obj) {
			GameObject.scene.Remove((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		// Every live object, in the order it was made.
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal bool active = true;
		public Transform transform = new Transform();

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public static GameObject Find(string name) {
			return scene.Find(o => o.active && o.name == name);
		}

		public void SetActive(bool value) {
			active = value;
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component {
			return (T)components.Find(c => c is T);
		}

		/// <summary>
		/// Awake runs at once, as in Unity, except while a scene is built: then it runs once the
		/// scene's objects are all made and their fields filled.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				if (PlayerLoop.waking != null) {
					PlayerLoop.waking.Add(behaviour);
				} else {
					behaviour.Call("Awake");
				}
			}
			return component;
		}

		internal void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return gameObject.GetComponent<AudioSource>(); }
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Unity calls these methods by name, private ones too.
		internal void Call(string method) {
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) {
				info.Invoke(this, null);
			}
		}
	}

	/// <summary>
	/// The engine's frame loop: a level asked for by LoadLevel is swapped in at the start of the
	/// next frame, then Start, FixedUpdate (once per 0.02 s of game time), Update and OnGUI run.
	/// </summary>
	internal static class PlayerLoop {
		internal static List<MonoBehaviour> waking;
		internal static string levelToLoad;
		static Action<string> buildScene;
		static float fixedTime;

		internal static void Reset(Action<string> sceneBuilder) {
			buildScene = sceneBuilder;
			levelToLoad = null;
			fixedTime = 0;
			Time.time = 0;
			GameObject.scene.Clear();
			PlayerPrefs.Load();
			AudioListener.volume = 1;
			Social.Active = new Local();
		}

		internal static void Frame() {
			if (levelToLoad != null) {
				GameObject.scene.RemoveAll(o => !o.kept);
				waking = new List<MonoBehaviour>();
				buildScene(levelToLoad);
				levelToLoad = null;
				List<MonoBehaviour> woken = waking;
				waking = null;
				woken.ForEach(b => b.Call("Awake"));
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Call("Start");
			}
			while (fixedTime + 0.02f <= Time.time) {
				fixedTime += 0.02f;
				Behaviours().ForEach(b => b.Call("FixedUpdate"));
			}
			Behaviours().ForEach(b => b.Call("Update"));
			GUI.Begin();
			Behaviours().ForEach(b => b.Call("OnGUI"));
			Time.time += 1f / Application.targetFrameRate;
			Input.keyDown = null;
			Input.touches = new Touch[0];
		}

		static List<MonoBehaviour> Behaviours() {
			return GameObject.scene.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}

	public class Transform {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Quaternion rotation;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity {
			get { return new Quaternion { w = 1 }; }
		}
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class Application {
		public static int targetFrameRate = 30;

		public static void LoadLevel(string name) {
			PlayerLoop.levelToLoad = name;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("open URL: " + url);
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Input {
		internal static string keyDown;
		internal static Touch[] touches = new Touch[0];

		public static bool GetKeyDown(string name) {
			return name == keyDown;
		}

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began }

	public static class Mathf {
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>The int range leaves max out.</summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		/// <summary>The float range takes max in.</summary>
		public static float Range(float min, float max) {
			return min + (max - min) * random.Next(0x1000001) / 0x1000000f;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class AudioClip : Object { }

	public static class Resources {
		/// <summary>
		/// A texture for an image shipped under Resources/ (in the build's output), else null.
		/// </summary>
		public static Object Load(string path) {
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) {
				return null;
			}
			return new Texture2D { name = Path.GetFileName(path) };
		}
	}

	/// <summary>
	/// Kept in a plain file in the working directory, written on each set and read at launch.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		internal static void Load() {
			values = new Dictionary<string, string>();
			if (File.Exists(file)) {
				foreach (string line in File.ReadAllLines(file)) {
					string[] pair = line.Split('\t');
					values[pair[0]] = pair[1];
				}
			}
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static string GetString(string key) {
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) {
			values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key) {
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Component {
		// Names of the clips heard since the host last printed the screen.
		internal static List<string> played = new List<string>();

		public void PlayOneShot(AudioClip clip) {
			if (AudioListener.volume > 0) {
				played.Add(clip.name);
			}
		}
	}

	public class ParticleSystem : Component {
		// Particles are not drawn here.
		public void Emit(int count) { }
	}

	public class Material {
		internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string name, Texture value) {
			textures[name] = value;
		}
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }

		public static Color operator *(Color c, float f) {
			return new Color(c.r * f, c.g * f, c.b * f, c.a * f);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public enum TextAnchor { UpperRight, MiddleLeft, MiddleCenter, LowerLeft, LowerRight }
	public enum ScaleMode { StretchToFill }

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public bool wordWrap;
		public TextAnchor alignment;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other) {
			font = other.font;
			fontSize = other.fontSize;
			wordWrap = other.wordWrap;
			alignment = other.alignment;
		}

		/// <summary>The style of that name in the current skin.</summary>
		public static implicit operator GUIStyle(string name) {
			return (GUIStyle)typeof(GUISkin).GetField(name).GetValue(GUI.skin);
		}
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>
	/// Immediate-mode GUI: each call of a frame is recorded as a line of text ("(dimmed)" when
	/// GUI.color is see-through). A button returns true in the frame the host clicks it.
	/// </summary>
	public static class GUI {
		public static Color color = Color.white;
		public static GUISkin skin;
		internal static List<string> drawn = new List<string>();
		internal static List<string> buttons = new List<string>();
		// "CAPTION #N": the Nth button with that caption is clicked in this frame.
		internal static string click;

		internal static void Begin() {
			drawn.Clear();
			buttons.Clear();
			color = Color.white;
		}

		static string Draw(string kind, string text) {
			string shown = text.Replace("\n", "\\n");
			drawn.Add(kind + (color.a < 1f ? " (dimmed)" : "") + ": " + shown);
			return shown;
		}

		public static void Box(Rect position, string text, GUIStyle style) {
			Draw("box", text);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Draw("label", text);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			string shown = Draw("button", text);
			buttons.Add(shown);
			return click == shown + " #" + buttons.Count(b => b == shown);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) {
			if (image == null) {
				Console.WriteLine("null texture passed to GUI.DrawTexture");
				return;
			}
			Draw("texture", image.name);
		}
	}

	/// <summary>
	/// Handed to the active platform; until another is activated that is Local, whose user is not
	/// signed in.
	/// </summary>
	public static class Social {
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	public class Local : ISocialPlatform, ILocalUser {
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public void ShowLeaderboardUI() { Console.WriteLine("no leaderboards: not signed in"); }
	}
}
