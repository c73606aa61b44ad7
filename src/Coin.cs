/*
 * Pickup spawns the sound object, adds one gold, then destroys this coin.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public GameObject sfx;

	// Use this for initialization
	void Start () {
	
	}
	
	public void Pickup() {
		Instantiate(sfx);
		MetaPlayer.instance.AddGold();
		Destroy(gameObject);
	}
}
