/*
 * Sizes the camera from the screen width using integer division, so 1000 pixels gives 15 * 0.5 =
 * 7.5.
 */
using UnityEngine;

public class PixelPerfectCam : MonoBehaviour {

	public Camera cam;
	
	void Start () {
		cam.orthographicSize = Screen.width / 64 * 0.5f;
	}
	
	void Update () {
	}
}
