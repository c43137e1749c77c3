// Plays the Unity player's part: builds the three scenes, feeds typed commands as mouse and button input, steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example {
	/// <summary>
	/// Maps the second word of a "click" command to its handler. Each scene builder clears and
	/// refills it, so only the buttons of the scene built last can be clicked, and Switches adds
	/// Speaker and MusicButton in every scene.
	/// </summary>
	static Dictionary<string, Action> buttons = new Dictionary<string, Action>();

	static void Main() {
		Load(0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// The scene list is filled only on the first call, in build-index order 0 start, 1 round, 2
	/// end. LoadScene only marks the index as pending, so the scene is built during the first frame
	/// of Run. The 180 frames at 1/60 s give three seconds of game time.
	/// </summary>
	public static void Load(int scene) {
		if (SceneManager.scenes.Count == 0) {
			SceneManager.scenes.AddRange(new Action[] { StartScreen, Round, EndScreen });
		}
		SceneManager.LoadScene(scene);
		Run(180);
	}

	public static void Command(string line) {
		var words = line.Split(' ');
		// The item is chosen before the command is handled. It is the first active objectScript
		// whose tag is not "Finish", so an item already placed is never picked again.
		var item = GameObject.FindObjectsOfType<objectScript>().FirstOrDefault(o => o.gameObject.tag != "Finish");
		// The target is found by name only for two-word lines, so "drop liquid" finds the beaker
		// named liquid. Inactive objects are not found.
		var target = words.Length == 2 ? GameObject.Find(words[1]) : null;
		if (line == "look") {
			Player.Look();
		} else if (words[0] == "click" && words.Length == 2 && buttons.ContainsKey(words[1])) {
			buttons[words[1]]();
		} else if (words[0] == "drop" && item != null && target != null) {
			Input.mousePosition = item.transform.position;
			Player.mouseHeld = true;
			Run(1);
			Input.mousePosition = target.transform.position;
			Run(1);
			Player.mouseHeld = false;
			Run(1);
		} else {
			Console.WriteLine("unknown: " + line);
		}
		// Every line is followed by three seconds of frames, even an unknown one, so sounds,
		// spawns and scene loads finish before the next command.
		Run(180);
	}

	static void Run(int frames) {
		for (int i = 0; i < frames; i++) {
			Player.Frame();
		}
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static Sprite Art(string name) {
		return new Sprite { name = name };
	}

	/// <summary>
	/// Each scripted object gets an AudioSource before its script, so the script's
	/// GetComponent&lt;AudioSource&gt; finds one.
	/// </summary>
	static T Script<T>(string name) where T : Component, new() {
		var g = new GameObject(name);
		g.AddComponent<AudioSource>();
		return g.AddComponent<T>();
	}

	/// <summary>
	/// The sprite takes the object's name, so "look" prints that name.
	/// </summary>
	static GameObject Shown(string name, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.AddComponent<SpriteRenderer>().sprite = Art(name);
		return g;
	}

	/// <summary>
	/// Width and height are full extents centred on (x, y).
	/// </summary>
	static void Box(GameObject g, float x, float y, float width, float height) {
		g.transform.position = new Vector3(x, y, 0);
		var box = g.AddComponent<BoxCollider2D>();
		box.width = width;
		box.height = height;
	}

	static void Switches() {
		var s = Script<speakerAndMusicController>("Switches");
		s.sound_mouseClick = Clip("mouseClick");
		s.wrong_speaker = Art("wrong_speaker");
		s.right_speaker = Art("right_speaker");
		s.wrong_music = Art("wrong_music");
		s.right_music = Art("right_music");
		var speaker = s.speakerButton = new GameObject("Speaker");
		speaker.AddComponent<Image>().sprite = s.right_speaker;
		buttons["Speaker"] = () => s.onSpeakerClicked(speaker);
		var music = s.musicButton = new GameObject("MusicButton");
		music.AddComponent<Image>().sprite = s.right_music;
		buttons["MusicButton"] = () => s.onMusicClicked(music);
	}

	static void StartScreen() {
		buttons.Clear();
		Script<MusicController>("Music").GetComponent<AudioSource>().clip = Clip("music");
		var start = Script<firstscene>("Start");
		start.sound_click = Clip("click");
		buttons["Start"] = start.OnStart;
		Switches();
	}

	static void Round() {
		buttons.Clear();
		var manager = Script<gameManager>("GameManager");
		manager.sound_click = Clip("click");
		manager.sound_alert = Clip("alert");
		manager.sound_right = Clip("right");
		manager.sound_wrong = Clip("wrong");
		// The twelve sprite names are the item names that the tests map to a state of matter.
		manager.elementsArr = new[] { "pen", "ball", "book", "hat", "water", "juice", "milk", "tea", "Helium", "watervapour", "Air", "nitrogen" }.Select(Art).ToArray();
		var item = Script<objectScript>("Item");
		item.gameObject.AddComponent<SpriteRenderer>();
		item.gameObject.AddComponent<Rigidbody2D>();
		item.gameObject.AddComponent<BoxCollider2D>();
		item.gameIns = manager;
		item.sound_right = manager.sound_right;
		item.sound_wrong = manager.sound_wrong;
		item.right_anim = Shown("right_anim");
		item.wrong_anim = Shown("wrong_anim");
		// While the item is inactive, Frame does not start it, and Find and FindObjectsOfType skip
		// it.
		item.gameObject.SetActive(false);
		manager.object1 = item.gameObject;
		manager.help_mc = Shown("Help");
		manager.help_mc.SetActive(false);
		// Each beaker is named and tagged after its state: solid, liquid or gasses. A beaker 3.5
		// high at y -1.5 spans -3.25 to 0.25. Its base, 0.5 high at -3.5, spans -3.75 to -3.25. In
		// Overlaps, the gap of 2 gives 2*2 = 4, which is not below 3.5 + 0.5, so the edges touch
		// but never collide.
		foreach (var (tag, x) in new[] { ("solid", -3.95f), ("liquid", .5f), ("gasses", 4.75f) }) {
			var beaker = Shown(tag, tag);
			beaker.AddComponent<beakerScript>();
			Box(beaker, x, -1.5f, 1.5f, 3.5f);
			Box(new GameObject("base") { tag = "base" }, x, -3.5f, 1.5f, .5f);
		}
		buttons["Home"] = manager.onHome;
		buttons["Help"] = manager.onHelp;
		buttons["Close"] = manager.onClose;
		Switches();
	}

	static void EndScreen() {
		buttons.Clear();
		var end = Script<endScreenManager>("EndScreen");
		end.sound_click = Clip("click");
		end.sound_navigation = Clip("navigation");
		end.congrats_sound = Clip("congrats");
		buttons["PlayAgain"] = end.onPlayAgain;
		buttons["MoreActivities"] = end.onMoreActivities;
		Switches();
	}
}
