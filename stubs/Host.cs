// Host example: does Unity's part for this project, which has no engine here. It makes the object
// "data" (the boot scene), builds the "game" scene whenever LoadLevel asks for it, with the
// objects and blank placeholder art that the scene would give gamelogic's public fields, runs
// the frame loop, takes typed commands from standard input and prints each screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;

public static class Host {
	public static void Main() {
		Launch();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// A new launch in the working directory: only what was saved there is kept.
	/// </summary>
	public static void Launch() {
		PlayerLoop.Reset(BuildScene);
		SoomlaStore.Initialized = false;
		StoreEvents.OnMarketPurchase = null;
		Market.Pays = false;
		PlayGamesPlatform.Instance = null;
		new GameObject("data").AddComponent<data>();
		// data starts in the first frame and asks for "game", which the second frame shows.
		PlayerLoop.Frame();
		PlayerLoop.Frame();
		Print();
	}

	/// <summary>
	/// click TEXT [#N], left, right, touch X Y (origin bottom left) or wait S; then the screen.
	/// </summary>
	public static void Command(string line) {
		line = line.Trim();
		string[] words = line.Split(' ');
		Match click = Regex.Match(line, @"^click (.+?)(?: #(\d+))?$");
		if (click.Success) {
			string caption = click.Groups[1].Value;
			int n = click.Groups[2].Success ? int.Parse(click.Groups[2].Value) : 1;
			if (GUI.buttons.Count(b => b == caption) < n) {
				Console.WriteLine("no button \"" + caption + "\"" + (n > 1 ? " #" + n : "") + " on the screen");
				return;
			}
			GUI.click = caption + " #" + n;
			PlayerLoop.Frame();
			GUI.click = null;
			PlayerLoop.Frame();
		} else if (words[0] == "left" || words[0] == "right") {
			Input.keyDown = words[0];
			PlayerLoop.Frame();
		} else if (words[0] == "touch" && words.Length == 3) {
			Vector2 position = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = position } };
			PlayerLoop.Frame();
		} else if (words[0] == "wait" && words.Length == 2) {
			int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * Application.targetFrameRate);
			for (int i = 0; i < frames; i++) {
				PlayerLoop.Frame();
			}
		} else {
			Console.WriteLine("commands: click TEXT [#N], left, right, touch X Y, wait S");
			return;
		}
		Print();
	}

	static void BuildScene(string name) {
		GameObject player = new GameObject("player");
		player.AddComponent<AudioSource>();
		gamelogic game = player.AddComponent<gamelogic>();
		for (int i = 0; i < 10; i++) {
			game.GOgun[i] = new GameObject("gun" + i);
			game.GOmuzzle[i] = new GameObject("muzzle" + i);
			game.weaponTexture[i] = new Texture2D { name = "weapon" + i };
		}
		for (int i = 0; i < 5; i++) {
			game.backgroundTexture[i] = new Texture2D { name = "background" + i };
		}
		game.GOzombie = new GameObject("zombie");
		game.GObackground = new GameObject("background");
		game.GObackground.AddComponent<Renderer>();
		game.PSbulletShell = new GameObject("bulletShell").AddComponent<ParticleSystem>();
		game.PSdoublekill = new GameObject("doublekill").AddComponent<ParticleSystem>();
		game.fn = new Font { name = "font" };
		game.gsk = new GUISkin { name = "skin" };
		game.soundFire = new AudioClip { name = "fire" };
		game.soundEmpty = new AudioClip { name = "empty" };
		game.soundReload = new AudioClip { name = "reload" };
	}

	/// <summary>
	/// The last frame: its GUI, the scene's background, each zombie (the camera looks down -z,
	/// so a positive x is on the left) and the sounds heard since the last screen.
	/// </summary>
	static void Print() {
		GUI.drawn.ForEach(Console.WriteLine);
		GameObject background = GameObject.Find("background");
		Texture texture;
		if (background != null && background.renderer.material.textures.TryGetValue("_MainTex", out texture)) {
			Console.WriteLine("background: " + texture.name);
		}
		foreach (GameObject zombie in GameObject.scene.Where(o => o.name == "zombie(Clone)")) {
			float x = zombie.transform.position.x;
			Console.WriteLine("zombie x=" + x.ToString("0.00", CultureInfo.InvariantCulture) + (x > 0 ? " (left)" : " (right)"));
		}
		AudioSource.played.ForEach(clip => Console.WriteLine("sound: " + clip));
		AudioSource.played.Clear();
		Console.WriteLine("----");
	}
}
