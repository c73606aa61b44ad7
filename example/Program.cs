// The start: does the engine's part. It builds level 0 in code and runs it on commands from standard input.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// LoadLevel clears the scene and runs the builder stored under the index, so the builder must be
// registered first.
Application.levels[0] = Level.Build;
Application.LoadLevel(0);
string line;
while ((line = Console.ReadLine()) != null) {
	// A blank line gives no words, so the switch sees an empty string, matches no case and only
	// the status is printed.
	var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	switch (word.Length > 0 ? word[0] : "") {
		case "play":
			MetaPlayer.instance.Play();
			break;
		case "retry":
			MetaPlayer.instance.Reset();
			break;
		case "tap":
			// Only x, in screen pixels, is read, and y is fixed at mid-height. The click counts as
			// down in the next frame, which this Frame runs.
			Input.Click(new Vector3(float.Parse(word[1]), Screen.height / 2, 0));
			Application.Frame(1 / 60f);
			break;
		case "wait":
			// Seconds become 60 frames each, and the bound is recomputed on every pass: "wait 0.5"
			// runs 30 frames, while "wait 0.51" runs 31, since i goes up to 30.6.
			for (int i = 0; i < float.Parse(word[1]) * 60; i++) Application.Frame(1 / 60f);
			break;
	}
	// Fetched after the command, so the status comes from whichever instance is current once
	// "retry" has run.
	var meta = MetaPlayer.instance;
	Console.Write($"bacon {meta.baconTxt.text} coins {meta.coinTxt.text} | A {X("A")} B {X("B")}");
	Console.WriteLine(meta.gameOverScreen.activeSelf ? $" | game over: bacon {meta.overbaconTxt.text} coins {meta.overcoinTxt.text}" : "");
}

static string X (string player) => GameObject.Find(player).transform.position.x.ToString("0.00");

/// <summary>
/// Level 0, built in code as the scene would hold it.
/// </summary>
public static class Level {
	public static void Build () {
		Screen.width = 640;
		Screen.height = 960;
		var cam = Make("camera", 0, 0).AddComponent<Camera>();
		cam.gameObject.AddComponent<PixelPerfectCam>().cam = cam;

		var meta = Make("meta", 0, 0).AddComponent<MetaPlayer>();
		meta.baconTxt = Label(meta.gameObject);
		meta.coinTxt = Label(meta.gameObject);
		meta.gameOverScreen = Hidden("game over");
		meta.overbaconTxt = Label(meta.gameOverScreen);
		meta.overcoinTxt = Label(meta.gameOverScreen);

		var input = Make("input", 0, 0).AddComponent<InputHandler>();
		// A's sides are x -2.5 and -0.8 and B's are 0.8 and 2.5, matching the spawn points' x
		// below. Each player starts at its side A, at y -3.
		input.playerA = MakePlayer("A", -2.5f, -0.8f);
		input.playerB = MakePlayer("B", 0.8f, 2.5f);

		var map = Make("map", 0, 0);
		var background = map.AddComponent<MapGenerator>();
		background.tilePrefab = Hidden("tile");
		background.tilePrefab.AddComponent<SpriteRenderer>().bounds.size = new Vector3(0, 10, 0);
		// The tiles are children of the map, so they move with it, one tile height apart at local
		// y 0 and 10.
		background.tiles = new List<GameObject> { Make("tile", 0, 0, map), Make("tile", 0, 10, map) };

		var generator = map.AddComponent<Generator>();
		// The spawn points are not parented to the map, so they stay at y 6 however the map moves.
		generator.left1 = Make("left1", -2.5f, 6).transform;
		generator.left2 = Make("left2", -0.8f, 6).transform;
		generator.right1 = Make("right1", 0.8f, 6).transform;
		generator.right2 = Make("right2", 2.5f, 6).transform;
		generator.gap = Make("gap", 0, 6).transform;
		var sfx = Hidden("sfx");
		var pig = Hidden("pig", "Pig");
		pig.AddComponent<Pig>().sfx = sfx;
		pig.AddComponent<Collider2D>();
		pig.AddComponent<Rigidbody2D>();
		pig.AddComponent<AutoMove>();
		var coin = Hidden("coin", "Coin");
		coin.AddComponent<Coin>().sfx = sfx;
		coin.AddComponent<Collider2D>();
		var obstacle = Hidden("obstacle", "Obstacle");
		obstacle.AddComponent<Obstacle>();
		obstacle.AddComponent<Collider2D>();
		generator.pig = pig.transform;
		generator.coin = coin.transform;
		generator.obstacle = obstacle.transform;
		generator.bridge = Hidden("bridge").transform;
	}

	static GameObject Make (string name, float x, float y, GameObject parent = null) {
		var o = new GameObject(name);
		// Setting the parent first makes x and y world coordinates, which the stub holds as an
		// offset from the parent.
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	/// <summary>
	/// An inactive object, such as a prefab.
	/// </summary>
	static GameObject Hidden (string name, string tag = null) {
		var o = new GameObject(name) { tag = tag };
		o.SetActive(false);
		return o;
	}

	static Text Label (GameObject o) {
		var text = o.AddComponent<Text>();
		text.text = "0";
		return text;
	}

	static Player MakePlayer (string name, float sideA, float sideB) {
		var player = Make(name, sideA, -3).AddComponent<Player>();
		player.gameObject.AddComponent<Collider2D>();
		player.sideA = Make(name + " side A", sideA, -3).transform;
		player.sideB = Make(name + " side B", sideB, -3).transform;
		return player;
	}
}
