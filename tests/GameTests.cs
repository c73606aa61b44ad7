/*
 * xUnit tests that build level 0 with Level.Build in the stub engine and drive it at 1/60 s a
 * frame. They cover waiting before Play, lane taps, spawning, pickups, game over, retry,
 * background scrolling, camera size, the pig's impulse, Timer and PlayerTest's logging. The engine
 * keeps its scene, input and time in static state, so parallel runs are turned off, and every test
 * except the Timer one loads the level afresh. Tap clicks and then runs the frame that sees the
 * click. FramesUntil counts frames until an object appears. Logged captures what Debug.Log writes
 * to standard error.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>Loads the start's level 0 and gives its map.</summary>
	static GameObject Load () {
		Application.levels[0] = Level.Build;
		Application.LoadLevel(0);
		return GameObject.Find("map");
	}

	static void Run (int frames) {
		for (int i = 0; i < frames; i++) Application.Frame(1 / 60f);
	}

	static void Tap (float x) {
		Input.Click(new Vector3(x, Screen.height / 2, 0));
		Run(1);
	}

	static float X (string name) => GameObject.Find(name).transform.position.x;

	static GameObject Spawned () => new[] { "pig", "coin", "obstacle" }.Select(n => GameObject.Find(n + "(Clone)")).FirstOrDefault(g => g != null);

	static int FramesUntil (Func<GameObject> found) {
		int frames = 0;
		// Returns how many frames ran before the object appeared, stopping at 1000 so that an
		// object that never comes still ends the loop.
		for (; found() == null && frames < 1000; frames++) Run(1);
		return frames;
	}

	static string Logged (Action action) {
		var log = new StringWriter();
		var error = Console.Error;
		Console.SetError(log);
		action();
		Console.SetError(error);
		return log.ToString();
	}

	[Fact]
	public void GameWaitsPausedUntilPlay () {
		var map = Load();
		MetaPlayer.instance.gold = 3;
		Run(300);
		Assert.Equal(0, Time.timeScale);
		Assert.Null(Spawned());
		Assert.Equal(0, map.transform.position.y);

		MetaPlayer.instance.Play();
		// Play is expected to zero the gold that was set to 3 above.
		Assert.Equal(0, MetaPlayer.instance.gold + MetaPlayer.instance.bacon);
		Run(1);
		Assert.True(map.transform.position.y < 0);
	}

	[Fact]
	public void TapInLeftHalfMovesOnlyPlayerA () {
		Load();
		MetaPlayer.instance.Play();
		Run(1);
		// x 100 is in the left half of the 640-pixel screen. The tap's frame plus four more should
		// carry A 0.5 units from -2.5, and 60 more frames bring it to side B.
		Tap(100);
		Run(4);
		Assert.Equal(-2.0f, X("A"), 3);
		Assert.Equal(0.8f, X("B"));
		Run(60);
		Assert.Equal(-0.8f, X("A"));
	}

	[Fact]
	public void TapInRightHalfMovesPlayerBAndASecondTapTurnsItBack () {
		Load();
		MetaPlayer.instance.Play();
		Run(1);
		Tap(500);
		Run(4);
		Assert.Equal(1.3f, X("B"), 3);
		Tap(500);
		Run(60);
		Assert.Equal(0.8f, X("B"));
		Assert.Equal(-2.5f, X("A"));
	}

	[Fact]
	public void GeneratorSpawnsUnderItselfAtItsIntervals () {
		var map = Load();
		var generator = map.GetComponent<Generator>();
		generator.bridgeTimeInterval = 2;
		MetaPlayer.instance.Play();

		// An interval of 2 seconds at 60 frames a second is 120 frames, with one extra frame
		// allowed. The bridge should appear at the gap point, as a child of the map.
		Assert.InRange(FramesUntil(() => GameObject.Find("bridge(Clone)")), 120, 121);
		var bridge = GameObject.Find("bridge(Clone)").transform;
		Assert.Equal(map.transform, bridge.parent);
		Assert.Equal((0f, 6f), (bridge.position.x, bridge.position.y));

		Assert.InRange(FramesUntil(Spawned), 59, 61);
		var spawned = Spawned().transform;
		Assert.Equal(map.transform, spawned.parent);
		Assert.Equal(6f, spawned.position.y);
		Assert.Contains(spawned.position.x, new[] { -2.5f, -0.8f, 0.8f, 2.5f });
	}

	[Fact]
	public void ALaneNeverComesMoreThanAllowedRepetionsTimesInARow () {
		var generator = Load().GetComponent<Generator>();
		// An interval of 0 spawns on every frame, so 200 frames log 200 "Lane: " lines. Index 6 is
		// the letter after that prefix, and no letter may come three times running.
		generator.pigTimeInterval = 0;
		generator.pig = generator.obstacle;
		MetaPlayer.instance.Play();
		var lanes = string.Concat(Logged(() => Run(200)).Split('\n').Where(l => l.StartsWith("Lane: ")).Select(l => l[6]));
		Assert.Equal(200, lanes.Length);
		Assert.DoesNotContain("LLL", lanes);
		Assert.DoesNotContain("RRR", lanes);
	}

	[Fact]
	public void PlayerPicksUpPigsAndCoinsButNotObstacles () {
		var generator = Load().GetComponent<Generator>();
		var meta = MetaPlayer.instance;
		meta.Play();
		Run(1);
		var at = GameObject.Find("A").transform.position;
		// Spawned on A's own position, the clone is 0 apart on both axes, inside the stub's unit
		// boxes, so it triggers in the next frame.
		Object.Instantiate(generator.pig, at, Quaternion.identity);
		Run(1);
		Assert.Equal((1, "1"), (meta.bacon, meta.baconTxt.text));
		Assert.Null(GameObject.Find("pig(Clone)"));
		Assert.NotNull(GameObject.Find("sfx(Clone)"));

		Object.Instantiate(generator.coin, at, Quaternion.identity);
		Run(1);
		Assert.Equal((1, "1"), (meta.gold, meta.coinTxt.text));
		Assert.Null(GameObject.Find("coin(Clone)"));

		Object.Instantiate(generator.obstacle, at, Quaternion.identity);
		Run(1);
		Assert.Equal((1, 1), (meta.bacon, meta.gold));
		Assert.NotNull(GameObject.Find("obstacle(Clone)"));
	}

	[Fact]
	public void MissedPigEndsTheGameWithTheTotals () {
		var generator = Load().GetComponent<Generator>();
		var meta = MetaPlayer.instance;
		meta.Play();
		meta.AddGold();
		// The pig is at x 0, which is in no lane, so no player touches it. At -4/60 a frame it is
		// near -4.967 after one frame and -5.033 after two, crossing y -5, the lower edge of a
		// size-5 view centred at 0.
		Object.Instantiate(generator.pig, new Vector3(0, -4.9f, 0), Quaternion.identity);
		Run(1);
		Assert.False(meta.gameOverScreen.activeSelf);
		Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(meta.gameOverScreen.activeSelf);
		Assert.Equal(("0", "1"), (meta.overbaconTxt.text, meta.overcoinTxt.text));
	}

	[Fact]
	public void RetryBuildsTheLevelAfresh () {
		Load();
		var old = MetaPlayer.instance;
		old.Play();
		old.AddBacon();
		Run(30);
		old.Reset();
		Assert.NotSame(old, MetaPlayer.instance);
		Assert.Equal(0, MetaPlayer.instance.bacon);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, GameObject.Find("map").transform.position.y);
	}

	[Fact]
	public void BackgroundScrollsAndMovesTheLowestTileOnTop () {
		var background = Load().GetComponent<MapGenerator>();
		MetaPlayer.instance.Play();
		var lowest = background.tiles[0];
		Run(198);
		// -9.9 after 198 frames is 0.05 a frame. Six frames later the map has passed -10, a whole
		// tile height, and the lowest tile should be second in the list, placed 10 above the
		// other.
		Assert.Equal(-9.9f, background.transform.position.y, 3);
		Assert.Same(lowest, background.tiles[0]);
		Run(6);
		Assert.Same(lowest, background.tiles[1]);
		Assert.Equal(background.tiles[0].transform.position.y + 10, lowest.transform.position.y, 3);
	}

	[Fact]
	public void CameraSizeIsWholeScreenWidthIn64sHalved () {
		Load();
		Screen.width = 1000;
		var cam = Camera.main;
		Run(1);
		// 1000 / 64 = 15.625; 15 whole units, halved, give 7.5.
		Assert.Equal(7.5f, cam.orthographicSize);
	}

	[Fact]
	public void PigGetsOneDownwardImpulseOf4 () {
		var generator = Load().GetComponent<Generator>();
		MetaPlayer.instance.Play();
		var pig = (Transform)Object.Instantiate(generator.pig, new Vector3(0, 20, 0), Quaternion.identity);
		Run(3);
		Assert.Equal(-4f, pig.GetComponent<Rigidbody2D>().velocity.y);
		// 20 - 3 × 4/60 = 19.8, so the impulse has to be in place for the first frame's movement,
		// which Frame runs after Start.
		Assert.Equal(19.8f, pig.position.y, 3);
	}

	[Fact]
	public void TimerPassesOnlyOnceMoreThanItsIntervalIsGiven () {
		var timer = new Timer(1);
		timer.Update(1);
		Assert.False(timer.IsTimePassed());
		timer.Update(0.5f);
		Assert.True(timer.IsTimePassed());
		timer.Restart();
		Assert.False(timer.IsTimePassed());
		// Even with 2 seconds past a 1-second interval, a stopped timer is expected not to report
		// that its time has passed, whatever it is given afterwards.
		timer.Update(2);
		timer.Stop();
		timer.Update(2);
		Assert.False(timer.IsTimePassed());
	}

	[Theory]
	[InlineData("Pig", "Pig collision!")]
	[InlineData("Coin", "Coin collision!")]
	[InlineData("Obstacle", "Obstacle collision!")]
	public void PlayerTestLogsWhichTriggerItEnters (string tag, string logged) {
		Load();
		var probe = new GameObject("probe");
		probe.AddComponent<PlayerTest>();
		// 3D colliders take the OnTriggerEnter path. Probe and thing both sit at the origin, and
		// no other object in the level has a 3D Collider, so they form the only pair.
		probe.AddComponent<Collider>();
		new GameObject("thing") { tag = tag }.AddComponent<Collider>();
		Assert.Contains(logged, Logged(() => Run(1)));
	}
}
