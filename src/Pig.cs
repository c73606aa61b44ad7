/*
 * A pig ends the game once below y = -5, and turns into bacon when collected.
 */
using UnityEngine;

public class Pig : MonoBehaviour {
	[HideInInspector]
	public bool crossed;

	public GameObject sfx;

	public void Update() {
		if(transform.position.y < -5) {
			MetaPlayer.instance.GameOver();
		}
	}

	public void Baconize() {
		Instantiate(sfx);
		MetaPlayer.instance.AddBacon();
		Destroy(gameObject);
	}
}
