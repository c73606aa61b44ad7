using UnityEngine;

public class AutoMove : MonoBehaviour {

	public Rigidbody2D _rigidbody;

	// Use this for initialization
	void Start () {
		_rigidbody = GetComponent<Rigidbody2D>();
		// One downward impulse at start; afterward velocity comes only from the physics body.
		_rigidbody.AddForce(new Vector2(0, -4), ForceMode2D.Impulse);
	}
	// Update is called once per frame
	void Update () {	
	}
}
