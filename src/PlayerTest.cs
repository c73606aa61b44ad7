/*
 * Logs a message for 3D trigger contacts tagged as a pig, coin or obstacle; other tags are
 * ignored.
 */
using UnityEngine;

public class PlayerTest : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		switch (other.tag) {
			case "Pig":
				Debug.Log("Pig collision!");
				break;
			case "Coin":
				Debug.Log("Coin collision!");
				break;
			case "Obstacle":
				Debug.Log("Obstacle collision!");
				break;
		}
	}
}
