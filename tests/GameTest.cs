using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

///runs the game as the example joins it: its scenes, its commands, a PlayerPrefs file of the test's own
public abstract class GameTest {
	protected readonly StringWriter Out = new StringWriter();

	protected GameTest() {
		// Each test points PlayerPrefs at a fresh file, so saved stars and levels never carry from
		// one test to the next.
		Environment.SetEnvironmentVariable("ICEAGE_PREFS", Path.Combine(Path.GetTempPath(), "iceage-" + Guid.NewGuid() + ".txt"));
		// Console output is captured because tests check the "ad:" and "play:" lines written
		// there.
		Console.SetOut(Out);
		Scenes.Register();
		// Reset here, since an earlier test may have left quit set.
		Player.quit = false;
	}

	///loads a level on GamePage, then feeds the commands
	protected static void Play(int level, params string[] commands) {
		PlayerPrefs.SetInt("LavelIndex", level);
		Host.Load("GamePage");
		Run(commands);
	}

	protected static void Run(params string[] commands) {
		foreach (string c in commands) Host.Command(c);
	}

	///drags the box of a cell one cell over
	protected static string Drag(int col, int row, int dx, int dy) {
		// Cell (col, row) sits at x = -15 + 5col, y = -16 + 5row, one cell being 5 apart; Drag(3,
		// 0, -1, 0) gives "drag 0 -16 -5 -16".
		int x = -15 + col * 5, y = -16 + row * 5;
		return "drag " + x + " " + y + " " + (x + 5 * dx) + " " + (y + 5 * dy);
	}

	protected static GameObject Find(string name) { return Host.Find(name); }

	protected static string Sprite(string name) { return Find(name).GetComponent<tk2dSprite>().spriteName; }

	protected static string Text(string name) { return Find(name).GetComponent<tk2dTextMesh>().shownText; }

	///the active objects of that name
	protected static List<GameObject> All(string name) { return Player.Objects().Where(o => o.name == name).ToList(); }

	protected static int Count(string name) { return All(name).Count; }

	/// <summary>
	/// -1 means the key was never saved.
	/// </summary>
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }
}
