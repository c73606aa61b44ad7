/*
 * The player toggles between two side positions on each input and glides to the chosen one at
 * speed units per second. Touching a pig or coin triggers that object's collection.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public Transform sideA;
	public Transform sideB;

	public bool isSideA;
	public bool isMoving;

	public float speed;
	private float startTime;
	private float journeyLength;

	private Vector3 target;
	private Vector3 source;

	void Start () {
		isMoving = false;
		speed = 6;
		// If isSideA is still false here, the first move goes to sideA; otherwise it goes to
		// sideB.
		SwapSide();
	}
	
	void Update () {
		if(isMoving) {
			Move();
		}
	}

	public void HandleInput() {
		SwapSide();
	}

	/// <summary>
	/// The target position is read once per swap, so later motion of the side transforms does not
	/// change an ongoing move.
	/// </summary>
	void SwapSide() {
		if(!isSideA) {
			isSideA = true;
			target = sideA.position;
		} else {
			target = sideB.position;
			isSideA = false;
		}
		isMoving = true;
	}

	/// <summary>
	/// Moves player towards the side he should be on.
	/// </summary>
	void Move() {
		// Vector2.Distance ignores z; within 0.05 units the player snaps onto the target and stops
		// moving.
		if(Vector2.Distance(target, transform.position) < 0.05f) {
			transform.position = target;
			isMoving = false;
		} else {
			float distanceCovered = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target, distanceCovered);
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
        switch(col.tag) {
            case "Pig":
                Debug.Log("PIG");
                col.GetComponent<Pig>().Baconize();
                break;
            case "Coin":
                col.GetComponent<Coin>().Pickup();
                break;
            case "Obstacle":
                break;
        }
    }
}
