/*
 * Spawns a random pig, coin or obstacle at one of four points each time the pig timer fires, and a
 * bridge at the gap point each time the bridge timer fires. A spawn point is drawn in two steps:
 * first a lane, then a track within that lane. Each step draws from its own bag of true/false
 * chips, which limits how often one value repeats. Spawned objects become children of this
 * generator. Start must run before Update, since it builds the points, bags and timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Generator : MonoBehaviour {
	public Transform pig;
	public Transform coin;
	public Transform obstacle;
	public Transform bridge;

	public Transform left1;
	public Transform left2;
	public Transform right1;
	public Transform right2;

	public Transform gap;

	private Vector3[] spawnPoints;

	private List<bool> laneShuffleBag;
	private List<bool> leftShuffleBag;
	private List<bool> rightShuffleBag;

	public int allowedRepetions = 2;

	public float pigTimeInterval = 3.0f;
	public float bridgeTimeInterval = 10.0f;

	private Timer pigTimer;
	private Timer bridgeTimer;

	public float difficultFactor;

	void Start () {
		// Indices 0 and 1 are the left lane's tracks and 2 and 3 the right lane's, matching the
		// values DrawSpawnPoint returns.
		spawnPoints = new Vector3[4];
		spawnPoints[0] = left1.position;
		spawnPoints[1] = left2.position;
		spawnPoints[2] = right1.position;
		spawnPoints[3] = right2.position;

		// Each bag starts with allowedRepetions chips of each value; with the default 2 that is
		// true, false, true, false.
		var chips = new List<bool>();

		for(int i = 0; i < allowedRepetions; i++) {
			chips.Add(true);
			chips.Add(false);
		}

		laneShuffleBag = new List<bool>(chips);
		leftShuffleBag = new List<bool>(chips);
		rightShuffleBag = new List<bool>(chips);

		pigTimer = new Timer(pigTimeInterval);
		bridgeTimer = new Timer(bridgeTimeInterval);
	}

	int DrawSpawnPoint() {
		// A true chip picks the left lane; the chosen track bag then picks index 0 or 1 for left,
		// or 2 or 3 for right.
		bool lane = laneShuffleBag[UnityEngine.Random.Range(0, laneShuffleBag.Count)];
		RemoveFromBag(laneShuffleBag, lane);

		// Left
		if(lane) {
			bool track = leftShuffleBag[UnityEngine.Random.Range(0, leftShuffleBag.Count)];
			RemoveFromBag(leftShuffleBag, track);
			Debug.Log("Lane: "+((lane) ? "Left" : "Right")+" Track: "+((track) ? "Left" : "Right"));
			return (track) ? 0 : 1;
		}
		// Right
		else 
		{
			bool track = rightShuffleBag[UnityEngine.Random.Range(0, rightShuffleBag.Count)];
			RemoveFromBag(rightShuffleBag, track);
			Debug.Log("Lane: "+((lane) ? "Left" : "Right")+" Track: "+((track) ? "Left" : "Right"));
			return (track) ? 2 : 3;
		}
	}

	/// <summary>
	/// Removes one chip; once the opposite value is gone, refills it allowedRepetions times, so
	/// no more than allowedRepetions draws of the same value come in a row.
	/// </summary>
	void RemoveFromBag(List<bool> bag, bool chip) {
		bag.Remove(chip);
		// Example with 2: bag [T,F,T,F]; drawing F twice leaves [T,T], and drawing T leaves [T],
		// which holds no F, so two F chips are added, giving [T,F,F].
		if(!bag.Contains(!chip)) {
			for(int i = 0; i < allowedRepetions; i++) {
				bag.Add(!chip);
			}
		}
	}

	void Update () {
		pigTimer.Update(Time.deltaTime);
		bridgeTimer.Update(Time.deltaTime);

		Transform entity = null;
		// The integer Range excludes its upper bound, so index is 0, 1 or 2; it is drawn every
		// frame but used only when the pig timer fires.
		int index = UnityEngine.Random.Range(0, 3);
		switch(index) {
			case 0:
				entity = pig;
				break;
			case 1:
				entity = coin;
				break;
			case 2:
				entity = obstacle;
				break;
		}
		// Spawning pig
		if(pigTimer.IsTimePassed()) {
			Debug.Log("Instatiate pig");
			var o = Instantiate(entity, spawnPoints[DrawSpawnPoint()], Quaternion.identity) as Transform;
			o.parent = transform;
			// Restart zeroes the elapsed time instead of subtracting the interval, so any
			// overshoot in this frame is dropped.
			pigTimer.Restart();
		}
		// Spawning bridge
		if(bridgeTimer.IsTimePassed()) {
			Debug.Log("Instatiate bridge");
			var o = Instantiate(bridge, gap.position, Quaternion.identity) as Transform;
			o.parent = transform;
			bridgeTimer.Restart();
		}
	}
}
