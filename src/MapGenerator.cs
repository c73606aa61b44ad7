/*
 * Scrolls this object down at speed units per second and recycles its background tiles so the map
 * appears endless.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapGenerator : MonoBehaviour {
	private float minX, maxX, minY, maxY;
	public GameObject tilePrefab;

	public Vector3 tileSize;

	public List<GameObject> tiles;
	public int maxTiles;
	public float speed;
	
	void Start () {
		var min = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		var max = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
		
		minX = min.x;
		maxX = max.x;
		
		minY = min.y;
		maxY = max.y;

		speed = 3;

		tileSize = new Vector3(0, tilePrefab.GetComponentInChildren<SpriteRenderer>().bounds.size.y, 0);
		maxTiles = 2;
	}
	
	void Update () {
		transform.Translate(new Vector3(0, -1, 0) * speed * Time.deltaTime);
		
		// Infinite scrolling background
		if(Camera.main.WorldToViewportPoint(tiles[0].transform.position + tileSize / 2).y < 0)
		{
			tiles[0].transform.position = tiles[tiles.Count - 1].transform.position + tileSize;		
			tiles.Add(tiles[0]);
			tiles.RemoveAt(0);
		}
	}
}
