/*
 * Main sets the invariant culture and sends the engine log to the console. It then starts the
 * level named by the first argument, or MainMenu, and prints one screenshot. After that it echoes
 * each non-blank input line and prints either Run's message or a fresh Screenshot. Commands act on
 * the engine only through Input state, Button listeners and Frames, which calls Engine.Step.
 * Screenshot only reads Engine.objects and their components. The loop ends when input runs out or
 * a frame sets Engine.quit.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

// The host: loads a level, reads one command a line, runs frames and prints what the screen shows.
public static class Program {

	/// <summary>
	/// Names of marker objects that Screenshot lists under "shown" while they are active.
	/// </summary>
	static readonly string[] marks = { "Gate", "Barrier", "BossDoor", "ExitPortal" };

	public static void Main (string[] args) {
		// With the invariant culture, float.Parse in Run and the vectors printed by Screenshot use
		// '.' as the decimal point on any machine.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.onLog = line => Console.WriteLine("  log: " + line);
		Start(args.Length > 0 ? args[0] : "MainMenu");
		Console.WriteLine(Screenshot());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			if (line.Trim() == "") continue;
			Console.WriteLine("> " + line);
			// Run returns null when a command worked, so a screenshot follows; otherwise its
			// message is printed instead.
			Console.WriteLine(Run(line) ?? Screenshot());
		}
	}

	// Loads the level and runs its first frame.
	public static void Start (string level) {
		// The builders are registered before Load, which logs an error for a level with no
		// builder.
		Scenes.Register();
		Engine.Reset();
		Engine.Load(level);
		Frames(1);
	}

	public static void Frames (int n) {
		// Stops early once a frame sets quit, so the remaining frames are not run.
		for (int i = 0; i < n && !Engine.quit; i++) Engine.Step();
	}

	// Keys joined by '+'; Mouse0, Mouse1 and Mouse2 are the mouse buttons. The next frame sees
	// the release.
	public static void Hold (string keys, int frames) {
		// For example, "hold W+Mouse0 10" presses W and the left button, runs 10 frames, then
		// releases both. Down flags are set only for the first of those frames.
		foreach (string k in keys.Split('+')) {
			// "Mouse1" gives button 1 through Substring(5). A bad index or an unknown key name
			// throws, and Run turns that into its usage message.
			if (k.StartsWith("Mouse")) Input.PressMouse(int.Parse(k.Substring(5)));
			else Input.Press(Enum.Parse<KeyCode>(k, true));
		}
		Frames(frames);
		foreach (string k in keys.Split('+')) {
			if (k.StartsWith("Mouse")) Input.ReleaseMouse(int.Parse(k.Substring(5)));
			else Input.Release(Enum.Parse<KeyCode>(k, true));
		}
	}

	// Puts the cursor over a point of the ground plane.
	public static void Aim (float x, float z) {
		// The stub camera turns the point at height 0 into pixel coordinates, so scripts that cast
		// a ray from mousePosition hit that spot.
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
	}

	public static bool Click (string label) {
		// Takes the first active object with this exact name and a Button, and fires its listeners
		// at once without running a frame. The list is copied first so a listener may change
		// Engine.objects during the search.
		foreach (GameObject go in Engine.objects.ToArray()) {
			if (go.name == label && go.activeInHierarchy && go.GetComponent<Button>() != null) {
				go.GetComponent<Button>().onClick.Invoke();
				return true;
			}
		}
		return false;
	}

	// Runs a command; returns a message when it can't.
	static string Run (string line) {
		// Empty entries are dropped, so extra spaces don't shift the arguments. An unknown first
		// word falls through the switch to the usage text.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w[0]) {
				case "hold": Hold(w[1], int.Parse(w[2])); return null;
				case "wait": Frames(int.Parse(w[1])); return null;
				case "cursor": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0); return null;
				case "aim": Aim(float.Parse(w[1]), float.Parse(w[2])); return null;
				// The label is rebuilt from all remaining words, so labels with spaces work. A
				// bare "click" matches nothing, then w[1] throws, and the usage text is returned.
				case "click": return Click(string.Join(" ", w.Skip(1))) ? null : "no button " + w[1];
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException) { }
		return "commands: hold KEY[+KEY] FRAMES | wait FRAMES | cursor X Y | aim X Z | click LABEL";
	}

	public static string Screenshot () {
		List<string> lines = new List<string>();
		// The head line carries frame, level, player state, camera and the error count. An
		// optional HUD line follows, then one line per active object with health, then the
		// markers, audio and buttons.
		string head = "frame " + Engine.frame + " | " + Application.loadedLevelName;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null) {
			PlayerHealth ph = player.GetComponent<PlayerHealth>();
			PlayerControl pc = player.GetComponent<PlayerControl>();
			PlayerAttack pa = player.GetComponent<PlayerAttack>();
			// A player with no sprite prints an empty name after "facing", since sprite?.name
			// gives null.
			head += " | player " + player.transform.position + " health " + ph.health + (ph.dead ? " DEAD" : "") + (pc.pause ? " PAUSED" : "")
				+ " facing " + player.GetComponent<SpriteRenderer>().sprite?.name + " dir " + player.GetComponent<Animator>().GetInteger("Direction")
				+ " | powers " + pa.leftPower.text + " / " + pa.rightPower.text;
		}
		if (Camera.main != null) head += " | camera " + Camera.main.transform.position + " offset " + Camera.main.transform.localPosition;
		lines.Add(head + " | errors " + Engine.errors);
		// The HUD line appears only while the health bar is active.
		GameObject hud = Engine.objects.Find(o => o.name == "HealthBar" && o.activeInHierarchy);
		if (hud != null) {
			Text left = Engine.objects.Find(o => o.name == "LeftPower").GetComponent<Text>();
			lines.Add("  hud: health bar " + hud.GetComponent<Slider>().value + " at " + hud.transform.position + " size " + ((RectTransform)hud.transform).sizeDelta
				+ " | power texts " + left.fontSize + "pt at " + left.transform.position + (GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<RadialMenu>().menuActive ? " | radial menu open" : ""));
		}

		// Maps each enemy to its health bar. All objects are searched, active or not, so each bar
		// can be printed on its enemy's line.
		Dictionary<EnemyHealth, EnemyHealthBar> bars = new Dictionary<EnemyHealth, EnemyHealthBar>();
		foreach (GameObject go in Engine.objects) {
			EnemyHealthBar b = go.GetComponent<EnemyHealthBar>();
			if (b != null && b.eh != null) bars[b.eh] = b;
		}
		foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy)) {
			string what = null;
			// The health types are tried in this order, so an object with several is reported only
			// as the first one found.
			if (go.GetComponent<EnemyHealth>() is EnemyHealth eh) {
				what = "health " + eh.health + Flags(eh.burning, eh.electric, eh.flung, eh.dead);
				if (bars.TryGetValue(eh, out EnemyHealthBar bar) && bar.GetComponent<Slider>() != null) {
					what += " | bar " + bar.GetComponent<Slider>().value + " at " + bar.transform.position + " " + bar.color.GetComponent<Image>().color;
				}
			} else if (go.GetComponent<BossHealth>() is BossHealth bh) {
				what = "boss health " + bh.health + Flags(bh.burning, bh.electric, false, bh.dead) + (go.GetComponent<BossObjectiveManager>().opening ? " open" : " guarded");
			} else if (go.GetComponent<BossObjectiveHealth>() is BossObjectiveHealth boh) {
				what = "weak point health " + boh.health + Flags(boh.burning, boh.electric, false, boh.dead);
			} else if (go.GetComponent<PropHealth>() is PropHealth prop) {
				what = "prop health " + prop.health + (prop.enabled ? " damageable" : " shielded");
			}
			if (what != null) lines.Add("  " + go.name + " " + go.transform.position + " " + what);
		}
		IEnumerable<GameObject> shown = Engine.objects.Where(o => marks.Contains(o.name) && o.activeInHierarchy);
		// Only sources whose isPlaying holds are listed; in the stub that is until the clip's
		// length has passed since Play.
		IEnumerable<GameObject> playing = GameObject.FindGameObjectsWithTag("Audio").Where(o => o.audio.isPlaying);
		IEnumerable<GameObject> buttons = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Button>() != null);
		lines.Add("  shown: " + string.Join(", ", shown.Select(o => o.name)) + " | audio: " + string.Join(", ", playing.Select(o => o.name))
			+ " | buttons: " + string.Join(", ", buttons.Select(o => o.name)));
		return string.Join("\n", lines);
	}

	/// <summary>
	/// Each true flag adds a word with a leading space; all false gives an empty string.
	/// </summary>
	static string Flags (bool burning, bool electric, bool flung, bool dead) {
		return (burning ? " burning" : "") + (electric ? " shocked" : "") + (flung ? " flung" : "") + (dead ? " dead" : "");
	}
}
