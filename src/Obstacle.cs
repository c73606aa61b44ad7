using UnityEngine;

/// <summary>
/// Holds no behaviour; obstacle objects carry it as a component only.
/// </summary>
public class Obstacle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
