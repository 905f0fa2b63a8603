// The engine's part, on a console: builds the scenes (0 the menu, 1 and up the play level) with blank
// placeholders for art and sound, feeds one input line at a time as frames of 0.1 s and prints what
// the screen shows after each line. The camera sits at (-20, -10, -0.8): screen point = world + (20, 10).
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main shows the menu scene and then passes each console line to Run until input ends. Run turns
/// one command into Input flags and one or more 0.1 s Engine frames, prints the screen with Show,
/// and only then loads a level that a script asked for through Application.level, so the printed
/// line still shows the old scene. Load empties Engine and rebuilds a scene through small helpers
/// that make objects, texts, buttons and clips, then fills the game scripts' fields with them. The
/// static level records the loaded scene for the printed prefix and for tests.
/// </summary>
public static class Host {
	public static int level;

	public static void Main() {
		Load(0);
		Show();
		for (string line; (line = Console.ReadLine()) != null; ) Run(line);
	}

	public static void Load(int n) {
		// Dropping every object, pending coroutine and timed destroy keeps the previous scene's
		// scripts from running again; Input and the scripts' static fields survive a load.
		Engine.Clear();
		level = n;
		GameObject cam = Obj("camera", -20, -10, typeof(Camera));
		// Colliders are one unit deep around z 0, so a ray that starts at z -0.8 enters their box
		// at distance 0.3.
		cam.transform.position.z = -0.8f;
		exSpriteFont loading = Text("loading", "loading", -1, 0);
		loading.active = false;
		// Any n other than 0 builds the same play level, so levels 2 and 3 differ only in the
		// number kept in level.
		if (n == 0) {
			cam.AddComponent(typeof(begin));
			Button("start", 0, 2, loading);
			Button("more", 0, -1, loading);
			Button("exit", 0, -4, loading);
			return;
		}
		exSpriteFont count = Text("birds", "*3", -12, -6);
		// The bird is a hidden template, so Engine.Frame skips it. A clone made from it comes out
		// active, because Instantiate builds a new GameObject.
		GameObject bird = Hidden(Obj("bird", -9, -4, typeof(Collider), typeof(Rigidbody), typeof(exSpriteAnimation), typeof(AudioSource)));
		shotjs shot = Add<shotjs>(bird);
		shot.mypas = Hidden(new GameObject("spark"));
		shot.gSound = Clip("hit");
		sling s = Add<sling>(Obj("sling", -9, -4, typeof(Collider), typeof(AudioSource)));
		s.bird = bird;
		s.SlingShotSound = Clip("stretch");
		s.flyingSound = Clip("flying");
		s.myColor = new Color { r = 0.4f, g = 0.2f, a = 1 };
		s.BirdCountText = count;
		s.myBird = Obj("idlebird", -9, -4);
		Add<WoodBonus>(Obj("wood1", 4, -4)).EffectPrefab = Hidden(Text("+100", "+100", 0, 0).gameObject);
		Add<WoodBonus>(Obj("wood2", 6, -4)).EffectPrefab = Hidden(Text("+100", "+100", 0, 0).gameObject);
		GameObject pig = Obj("pig", 8, -4);
		pig.tag = "pig";
		Add<HeightBonus>(pig).EffectPrefab = Hidden(Text("+10000", "+10000", 0, 0).gameObject);
		scoreCon board = Add<scoreCon>(Obj("board", 0, 8, typeof(AudioSource)));
		board.digit = Text("best", "", -3, 8);
		board.dedigit = Text("score", "", 3, 8);
		board.myDigit1 = Hidden(Obj("banner1", 0, 5));
		board.myDigit2 = Hidden(Obj("banner2", 0, 5));
		board.myDigit3 = Hidden(Obj("clear", 0, 0));
		board.gSound = Clip("cleared");
		Button("zhu", -18, 8, loading);
		Button("back", -15, 8, loading);
		Button("next", -12, 8, loading);
		Button("ad", 14, 8, loading).BirdCountText = count;
		MenuButton adf = Button("adf", 17, 8, loading);
		adf.gameObject.AddComponent(typeof(AudioSource));
		adf.gSound = Clip("bonus");
		adf.BonusPanel = Hidden(Obj("yu", -16, -8));
	}

	/// <summary>
	/// down X Y, up, esc, wait S or hit NAME; anything else prints the usage.
	/// </summary>
	public static void Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// was makes pressed true only on the first down of a drag: down 11 6 and then down 6 6
		// give pressed true, then false.
		bool was = Input.held;
		// Every line clears the flags first, so up, wait, esc, hit and even a rejected line
		// release the button.
		Input.held = Input.pressed = Input.escape = false;
		float x = 0, y = 0;
		switch (w.FirstOrDefault()) {
			// A guard that fails, as with down 1 or a non-number, drops to the usage message.
			case "down" when w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y):
				Input.held = true;
				Input.pressed = !was;
				Input.mousePosition = new Vector3(x, y, 0);
				Engine.Frame(0.1f);
				break;
			case "up" when w.Length == 1:
				Engine.Frame(0.1f);
				break;
			case "esc" when w.Length == 1:
				Input.escape = true;
				Engine.Frame(0.1f);
				break;
			case "wait" when w.Length == 2 && float.TryParse(w[1], out x):
				// Only whole frames run: wait 1.9 runs 19 frames, and a zero or negative time runs
				// none but still prints the screen.
				for (int i = (int)Math.Round(x / 0.1f); i > 0; i--) Engine.Frame(0.1f);
				break;
			case "hit" when w.Length == 2:
				// The physics' part: the last launched bird knocks NAME 1.5 units down.
				GameObject bird = Engine.objects.LastOrDefault(o => o.active && o.tag == "birdclone"), target = GameObject.Find(w[1]);
				if (bird == null || target == null) {
					Console.WriteLine("no launched bird, or no " + w[1] + " on the screen");
					return;
				}
				target.transform.position.y -= 1.5f;
				bird.SendMessage("OnCollisionEnter", new Collision());
				Engine.Frame(0.1f);
				break;
			default:
				Console.WriteLine("usage: down X Y | up | esc | wait S | hit NAME");
				// Returning skips Show and the level change, so a rejected line prints only the
				// usage.
				return;
		}
		Show();
		// Clearing the request before Load keeps the new scene from loading twice.
		if (Application.level is int n) {
			Application.level = null;
			Load(n);
		}
	}

	// The objects that the screen shows, then the sounds that play, from hidden objects too.
	static void Show() =>
		Console.WriteLine($"level {level}: " + string.Join(" | ", Engine.objects.Where(o => o.active && o.GetComponent(typeof(Camera)) == null).Select(Describe)
			.Concat(Engine.objects.Select(o => o.GetComponent(typeof(AudioSource)) as AudioSource).Where(a => a != null && a.isPlaying).Select(a => "plays " + a.clip.name))));

	static string Describe(GameObject o) {
		string s = o.name;
		if (o.GetComponent(typeof(exSpriteFont)) is exSpriteFont f) s += " \"" + f.text + "\"";
		// For a flying bird this gives, for example, bird(Clone) afa v(35, 0, 0).
		if (o.GetComponent(typeof(exSpriteAnimation)) is exSpriteAnimation a && a.playing != null) s += " " + a.playing;
		if (o.rigidbody is Rigidbody r) s += " v" + r.velocity;
		if (o.GetComponent(typeof(LineRenderer)) is LineRenderer l && l.enabled) s += " band";
		return s;
	}

	static GameObject Obj(string name, float x, float y, params Type[] parts) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		foreach (Type t in parts) o.AddComponent(t);
		return o;
	}

	static T Add<T>(GameObject o) where T : Component => (T)o.AddComponent(typeof(T));

	static GameObject Hidden(GameObject o) {
		o.active = false;
		return o;
	}

	static exSpriteFont Text(string name, string text, float x, float y) {
		exSpriteFont f = Add<exSpriteFont>(Obj(name, x, y));
		f.text = text;
		return f;
	}

	/// <summary>
	/// Every clip lasts 1 s, so isPlaying holds for ten 0.1 s frames after Play.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

	static MenuButton Button(string tag, float x, float y, exSpriteFont loading) {
		GameObject o = Obj(tag, x, y, typeof(Collider));
		o.tag = tag;
		MenuButton b = Add<MenuButton>(o);
		b.loads = loading;
		return b;
	}
}
