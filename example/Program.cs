// The start: a console host doing Unity's part. It builds the levels the scripts load by name from
// the real scripts, with blank textures for the art, and plays frames from commands on standard input.
using System;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Each builder runs inside Engine.Load after the object list has been cleared, and every
	/// GameObject it constructs joins Engine.objects through the constructor.
	/// </summary>
	public static void Register () {
		Engine.levels["MainMenu"] = () => new GameObject ("MainMenu", new MainMenu ());
		Engine.levels["Credits"] = () => new GameObject ("Credits", new Credits ());
		Engine.levels["Game"] = Game;
	}

	static GameObject Put (GameObject g, float x, float y, float z) {
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>
	/// Removing the object from Engine.objects keeps it out of every frame, out of collisions and
	/// out of GameObject.Find, so it serves only as a template for Object.Instantiate.
	/// </summary>
	static GameObject Prefab (GameObject g) {
		Engine.objects.Remove (g);
		return g;
	}

	static GameObject EnemyPrefab (string name) {
		var enemy = new Enemy { health = 4, healthBG = new Texture2D { name = "healthBG" }, healthFG = new Texture2D { name = "healthFG" } };
		var g = Prefab (new GameObject (name, new CharacterController (), new Animation (), enemy, new EnemyAI { speed = 0.05f, gravity = 0.05f }) { tag = "Enemy" });
		// This points at the prefab's own Transform; Instantiate re-points that reference at each
		// clone's Transform, so every spawned enemy's health bar follows that enemy.
		enemy.healthGUIPosition = g.transform;
		return g;
	}

	static void Game () {
		var bullet = Prefab (new GameObject ("Bullet", new Collider (), new Bullet { shootPower = 0.5f, destroyTime = 2 }));
		var sl = new SimpleLocomotion { speed = 0.1f, jumpPower = 0.5f, gravity = 0.05f, bullet = bullet };
		var player = Put (new GameObject ("Player", new CharacterController (), new Animation (), sl) { tag = "Player" }, 0, 0, -7.83f);
		sl.shootPosition = player.transform;
		Put (new GameObject ("HOUSE"), 0, 0, -7.83f);
		Put (new GameObject ("Camera", new Camera (), new CameraControl { player = player.transform }), 0, 3, -20);
		new GameObject ("GameManager", new GameManager {
			taleban = EnemyPrefab ("taleban"), mahvare = EnemyPrefab ("mahvare"), tv = EnemyPrefab ("tv"), devil = EnemyPrefab ("devil"),
			spawnPos1 = Put (new GameObject ("spawnPos1"), 20, 0, -7.83f).transform,
			spawnPos2 = Put (new GameObject ("spawnPos2"), -20, 0, -7.83f).transform
		});
	}

	static void Play (int frames) {
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame ();
	}

	/// <summary>
	/// The axis goes back to 0 afterwards, so held input never carries over into the next command,
	/// even when quitting cuts the frames short.
	/// </summary>
	static void Hold (string axis, float value, int frames) {
		Input.axes[axis] = value;
		Play (frames);
		Input.axes[axis] = 0;
	}

	/// <summary>
	/// The line is split once on its first space: "move -1 5" gives the word move and p = [-1, 5],
	/// so Horizontal is held at -1 for 5 frames; without a count, n stays 1. A command whose guard
	/// fails, such as "move x" or "show 3", falls through to the default case and is only reported.
	/// </summary>
	public static void Run (string line) {
		var a = line.Trim ().Split (' ', 2);
		var rest = a.Length > 1 ? a[1].Trim () : "";
		var p = rest.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int n = 1;
		switch (a[0]) {
		case "move" when p.Length is 1 or 2 && float.TryParse (p[0], out var axis) && (p.Length == 1 || int.TryParse (p[1], out n)):
			Hold ("Horizontal", axis, n);
			break;
		case "jump" when p.Length == 0 || p.Length == 1 && int.TryParse (p[0], out n):
			Hold ("Jump", 1, n);
			break;
		// IsDefined rejects numeric text such as "7", which Enum.TryParse accepts as a value that
		// has no name.
		case "key" when Enum.TryParse<KeyCode> (rest, true, out var key) && Enum.IsDefined (key):
			Input.keys.Add (key);
			Play (1);
			break;
		case "click" when rest != "":
			GUI.click = rest;
			Play (1);
			break;
		case "show" when rest == "":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static void Show () {
		Console.WriteLine ($"level {Engine.level}, time {Time.timeSinceLevelLoad:F2}");
		foreach (var l in GUI.lines) Console.WriteLine ("  " + l);
		foreach (var g in Engine.objects) {
			var enemy = g.GetComponent<Enemy> ();
			// TrimEnd drops the trailing spaces left when an object has no clip or no Enemy.
			Console.WriteLine ($"  {g.name} {g.transform.position} {g.GetComponent<Animation> ()?.clip} {(enemy != null ? "health " + enemy.health : "")}".TrimEnd ());
		}
	}

	public static void Main () {
		Register ();
		Engine.Load ("MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) Run (line);
	}
}
