// The Unity player's part and no more: loads the scenes built in Scenes.cs, runs frames at a fixed step, takes
// typed taps, drags and keys, and prints what is on screen. The game starts on HomePage, as on the phone.
using System;
using System.Globalization;
using UnityEngine;

public static class Host {
	///after each command, frames run for a moment so that what it started shows
	const float cMoment = 2f;

	static void Main() {
		Scenes.Register();
		Player.Load("HomePage");
		Player.Frame();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	///loads a scene for a caller behind the licence check, and runs it for a moment
	public static void Load(string scene) {
		Player.Load(scene);
		Run(cMoment);
	}

	public static void Command(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
		case "tap":
			GameObject button = Find(w[1]);
			if (button == null || button.GetComponent<tk2dButton>() == null) Console.WriteLine("no button " + w[1]);
			else button.GetComponent<tk2dButton>().Tap();
			break;
		case "drag":
			Drag(new Vector2(Num(w[1]), Num(w[2])), new Vector2(Num(w[3]), Num(w[4])));
			break;
		case "key":
			Player.Press(w[1] == "home" ? KeyCode.Home : KeyCode.Escape);
			break;
		case "wait":
			Run(Num(w[1]));
			return;
		case "show":
			Show();
			return;
		default:
			Console.WriteLine("commands: tap NAME, drag X1 Y1 X2 Y2, key escape|home, wait SECONDS, show");
			return;
		}
		Run(cMoment);
	}

	///the active object of that name
	public static GameObject Find(string name) {
		foreach (GameObject go in Player.Objects()) {
			if (go.name == name) return go;
		}
		return null;
	}

	///one finger, over a few frames
	static void Drag(Vector2 from, Vector2 to) {
		FingerGestures.Down(from);
		Player.Frame();
		for (int i = 1; i <= 5; i++) {
			FingerGestures.Move(new Vector2(from.x + (to.x - from.x) * i / 5, from.y + (to.y - from.y) * i / 5));
			Player.Frame();
		}
		FingerGestures.Up(to);
	}

	static void Run(float seconds) {
		for (float t = 0; t < seconds; t += Player.cFrame) Player.Frame();
	}

	///the camera, then each active object in its view that shows a sprite or a text
	static void Show() {
		Vector3 cam = Camera.main.transform.position;
		Console.WriteLine(Player.scene + ", camera at " + At(cam));
		foreach (GameObject go in Player.Objects()) {
			Vector3 p = go.transform.position;
			if (Math.Abs(p.x - cam.x) > 20 || Math.Abs(p.y - cam.y) > 42) continue;
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			if (sprite != null) Console.WriteLine("  " + go.name + " " + At(p) + " " + sprite.spriteName);
			if (text != null) Console.WriteLine("  " + go.name + " " + At(p) + " \"" + text.shownText + "\"");
		}
	}

	static string At(Vector3 p) { return string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#})", p.x, p.y); }

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
