/*
 * A memory tile. A robot touch turns it face up to hiddenImage and reports to PuzzleManager: it
 * becomes the active tile if none is active, otherwise it is matched against that tile. Calling
 * FlipTile on a face-up tile turns it back face down.
 */
using UnityEngine;

public class TileHandler : RobotCollisionBehaviour {

	public Texture defaultImage;
	[HideInInspector]
	public Texture hiddenImage;
	public GameObject gameManager;
	private bool isFlipped;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	void OnTriggerEnter(Collider c) {
		if(IsRobotCollision(c)) {
			if(!isFlipped) {	
				FlipTile();
			}
		}
	}
	
	public void FlipTile() {
		if(!isFlipped) {
			isFlipped = true;
			// Disabling the collider stops the robot from re-triggering a tile that is already
			// face up.
			GetComponent<Collider>().enabled = false;
			renderer.material.mainTexture = hiddenImage;
			
			if(gameManager.GetComponent<PuzzleManager>().activeTile == null) {
				gameManager.GetComponent<PuzzleManager>().SetActiveTile(this.gameObject);
			} else {
				gameManager.GetComponent<PuzzleManager>().MatchTiles(this.gameObject);
			}

		
		} else {
			isFlipped = false;
			GetComponent<Collider>().enabled = true;
			renderer.material.mainTexture = defaultImage;
		}
	}
	
	public void FlipTileWithDelay(float delay) {
		// Invoke finds the method by its name string, so renaming FlipTile would silently stop
		// delayed flips.
		Invoke("FlipTile", delay);
	}
}
