using UnityEngine;

public class InputHandler : MonoBehaviour {

	public Player playerA;
	public Player playerB;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		HandleLanes();
	}

	public void HandleLanes() {
		if (Input.GetMouseButtonDown(0)) {
			// World x below zero is the left half, assuming the camera is centred on x = 0.
			if(Camera.main.ScreenToWorldPoint(Input.mousePosition).x < 0) {
				playerA.HandleInput();
				Debug.Log("PLAYER A");
			} else {
				playerB.HandleInput();
				Debug.Log("PLAYERB");
			}
		}	
	}

	void Move(Vector3 position) {

	}
}
