/*
 * Places image pairs on the child tiles. Each pass picks an unused image number from 1 to 4 and
 * loads path plus that number. It then gives the texture to two distinct tiles drawn at random.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileRandomizer : MonoBehaviour {

	private List<int> assignedTiles = new List<int>();
	private List<int> usedImages = new List<int>();

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RandomizeImages(string path) {
		// Clearing both lists lets repeated shuffles start fresh.
		assignedTiles.Clear();
		usedImages.Clear();

		// One image per pair of tiles. The child count should be even and at most 8, because the
		// draw only has four image numbers; with 8 tiles, i runs 0, 2, 4, 6 and uses all four.
		for(int i = 0; i < transform.childCount; i += 2) {
			int random = Random.Range(1, 5);
			// Rejection sampling: redraws until it finds a number not used yet.
			while(usedImages.Contains(random)) {
				random = Random.Range(1, 5);
			}
			usedImages.Add(random);


			Texture tex = Resources.Load<Texture>(path + random.ToString());
			int tileNumber = Random.Range(0, transform.childCount);

			while(assignedTiles.Contains(tileNumber)) {
				tileNumber = Random.Range(0, transform.childCount);
			}
			assignedTiles.Add(tileNumber);
			transform.GetChild(tileNumber).GetComponent<TileHandler>().hiddenImage = tex;

			// The second tile is drawn from the tiles still free, so the two halves of a pair
			// always land on different tiles.
			tileNumber = Random.Range(0, transform.childCount);
			
			while(assignedTiles.Contains(tileNumber)) {
				tileNumber = Random.Range(0, transform.childCount);
			}
			assignedTiles.Add(tileNumber);
			transform.GetChild(tileNumber).GetComponent<TileHandler>().hiddenImage = tex;
		}
	}
}
