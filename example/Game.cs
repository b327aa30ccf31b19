// The start: builds what the game's scene would hold, runs its frames from typed commands and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game {
	public static string Build() {
		// Invariant culture makes float.Parse of commands, and the numbers printed on screen, use
		// a dot as decimal mark whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Every GameObject constructor adds itself to Engine.objects, so clearing first lets Build
		// be called again for a fresh world, as the tests do.
		Engine.Reset();
		var head = Place("wormHead", 0, 0);
		head.tag = "wormHead";
		head.transform.localScale = new Vector3(10, 10, 10);
		var worm = head.AddComponent<wormMovement>();
		head.AddComponent<SaveSystem>();
		// Each Texture2D and AudioClip field of the script gets a placeholder named after the
		// field, so screen lines and object listings show that field name.
		foreach (var field in typeof(wormMovement).GetFields()) {
			if (field.FieldType == typeof(Texture2D))
				field.SetValue(worm, new Texture2D { name = field.Name });
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(worm, new AudioClip { name = field.Name });
		}
		head.renderer = new Renderer { materials = new[] { new Material { mainTexture = worm.wormNormalTexture2 }, new Material { mainTexture = worm.wormNormalTexture } } };
		head.audio = new AudioSource();
		worm.worm1 = head;
		worm.worm2 = Place("worm2", 0, -10);
		worm.worm3 = Place("worm3", 0, -20);
		worm.worm4 = Place("worm4", 0, -30);
		worm.invisibleWall = new GameObject("wall");
		for (int i = 0; i < 7; i++) {
			// i = 0 gives astroidSpawnPoint, then astroidSpawnPoint2 to astroidSpawnPoint7; x runs
			// -36, -24, ... 36, all at z 100.
			string name = "astroidSpawnPoint" + (i == 0 ? "" : i + 1);
			typeof(wormMovement).GetField(name).SetValue(worm, Place(name, -36 + 12 * i, 100));
		}
		var astroid = new GameObject("astroid") { tag = "astroid" };
		astroid.transform.localScale = new Vector3(10, 10, 10);
		astroid.AddComponent<astroidCollide>();
		// The template leaves the live list, so it never runs behaviours or collides; only its
		// Instantiate copies, which register themselves, take part.
		Engine.objects.Remove(astroid);
		worm.astroidClone = astroid;
		worm.sparks = new GameObject("sparks");
		worm.sparks.SetActive(false);
		var sky = new GameObject("background");
		sky.transform.position = new Vector3(0, -50, 50);
		sky.AddComponent<background>();
		sky.renderer = new Renderer { materials = new[] { new Material { mainTexture = new Texture2D { name = "background" } } } };
		worm.wormNormalColor = Color.white;
		worm.wormHitColor = new Color(1, 0, 0);
		worm.styleThumb = new GUIStyle();
		// Running the first frame here makes Awake, Start and the first OnGUI happen, and returns
		// that frame's screen.
		return Frames(1);
	}

	static GameObject Place(string name, float x, float z) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	public static string Run(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line has no first word, so FirstOrDefault yields null and the help text is
		// returned.
		switch (words.FirstOrDefault()) {
		case "click":
			// Input lasts one frame: Engine.Frame clears it at the end, and a GUI button or slider
			// holding the point takes it sooner.
			Input.click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
			return Frames(1);
		case "swipe":
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(words[1]), 0) } };
			return Frames(1);
		case "key":
			Input.keyDown = Enum.Parse<KeyCode>(words[1], true);
			return Frames(1);
		case "wait":
			return Frames(int.Parse(words[1]));
		case "objects":
			return string.Concat(Engine.objects.Where(o => o.activeSelf).Select(Describe));
		default:
			return "commands: click X Y, swipe DX, key escape, wait N, objects\n";
		}
	}

	static string Frames(int count) {
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
		// GUI.drawn is cleared each frame, so after several frames only the last frame's elements
		// are printed, one per line.
		return string.Concat(GUI.drawn.Select(d => $"{d.kind} {d.rect.x} {d.rect.y} {d.rect.width} {d.rect.height} {d.content}\n"));
	}

	static string Describe(GameObject o) {
		var p = o.transform.position;
		var materials = o.renderer?.materials.Select(m => $" {m.mainTexture.name} {m.color.r},{m.color.g},{m.color.b} {m.mainTextureOffset.x},{m.mainTextureOffset.y}");
		// Objects without a renderer give null materials, which the empty fallback turns into no
		// text.
		return $"{o.name} {p.x} {p.y} {p.z}{string.Concat(materials ?? [])}\n";
	}

	static void Main() {
		Console.Write(Build());
		string line;
		// Stops once a frame has set quit, or when input ends.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}
}
