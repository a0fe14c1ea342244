/*
 * Runs a memory tile-matching game. In Awake it picks a user variable, an image folder and a
 * challenge slug by platform, then restores the tile layout from the session or makes and saves a
 * new random one. TileHandler flips report here: SetActiveTile takes the first tile of a pair, and
 * MatchTiles checks the second. A mismatch flips the earlier tile back after a delay and keeps the
 * new tile as the active one. The layout is stored as image names joined by '|', in tileHolder
 * child order, and an on-screen button reshuffles it.
 */
using UnityEngine;

public class PuzzleManager : MonoBehaviour {

	[HideInInspector]
	public GameObject activeTile;
	public GameObject tileHolder;
	/// <summary>
	/// Counts matched pairs; the challenge completes on the fourth match.
	/// </summary>
	private int correctMatches;
	private string variable;
	private string path;
	private string slug;


	/// <summary>
	/// Index 0 is used on VEX IQ, index 1 on any other platform.
	/// </summary>
	public string[] slugs = {string.Empty, string.Empty};
	public Texture2D tooltip;
	public GUIStyle randomButton;
	public Rect randomButtonRect;

	private string vexVariable = "memorygamevex";
	private string ev3Variable = "memorygameev3";

	private ChallengeManager cm;

	void Awake() {
		cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));

		if (BinderData.PlatformType == TPlatformType.VEX_IQ) {
			variable = vexVariable;
			path = "Tables/Images/Premium/MemoryPuzzle/VEX IQ/";
			slug = slugs[0];
		} else {
			variable = ev3Variable;
			path = "Tables/Images/Premium/MemoryPuzzle/EV3/";
			slug = slugs[1];
		}

		// Load depends on variable and path, so it must run after they are set above.
		Load();
	}

	// Use this for initialization
	void Start () {
		correctMatches = 0;
	}

	public void SetActiveTile(GameObject toSet)
	{
		activeTile = toSet;
	}

	public void MatchTiles(GameObject toMatch) {
		// Tiles match when their hidden textures share a name; TileRandomizer gives each loaded
		// texture to exactly two tiles.
		if(toMatch.renderer.material.mainTexture.name == activeTile.renderer.material.mainTexture.name) {
			// Checked before incrementing: with three pairs already matched, this match is the
			// fourth and wins.
			if(correctMatches == 3) {
				correctMatches++;
				Debug.Log("YOU WIN");
				cm.CompletedChallenge(slug);
			} else {
				correctMatches++;
				activeTile = null;
			}
		} else {
			activeTile.GetComponent<TileHandler>().FlipTileWithDelay(1f);
			SetActiveTile(toMatch);
		}
	}

	public void Save() {
		Session.current.SetUserVariable(variable, string.Empty);
		string memory = string.Empty;
		
		foreach(Transform tile in tileHolder.transform) {
			memory += tile.GetComponent<TileHandler>().hiddenImage.name + "|";
		}
		// Drops the trailing separator, e.g. "a|b|" becomes "a|b". At least one tile is needed
		// here, since with none the length passed would be -1.
		memory = memory.Substring(0, memory.Length - 1);
		Debug.Log("Saving... " + memory);
		Session.current.SetUserVariable(variable, memory);
	}

	public void Load() {
		// A missing or empty variable means no saved layout, so a fresh one is made and stored.
		if(string.IsNullOrEmpty(Session.current.GetUserVariable(variable))) {
			Debug.Log("THERE IS NO VARIABLE SO MAKE A NEW ONE");
			tileHolder.GetComponent<TileRandomizer>().RandomizeImages(path);
			Save();
		} else {
			string memory = Session.current.GetUserVariable(variable);					
			Debug.Log("Loading... " + memory);

			string[] array = memory.Split('|');

			for(int i = 0; i < tileHolder.transform.childCount; ++i) {
				// Names are read by child index, so the saved list must have at least childCount
				// entries in the same order.
				Texture tex = Resources.Load<Texture>(path + array[i]);
				tileHolder.transform.GetChild(i).GetComponent<TileHandler>().hiddenImage = tex;
			}
		}
	}

	void OnGUI() {
		GUILayout.BeginArea(randomButtonRect);
			// The tooltip text "toolTip" only serves as a marker, checked below to show the
			// tooltip texture.
			if(GUILayout.Button(new GUIContent(string.Empty, "toolTip"), randomButton)) {
				tileHolder.GetComponent<TileRandomizer>().RandomizeImages(path);
				Save();
				// Restarts only if play had begun, meaning a tile is face up or a pair was
				// matched.
				if(correctMatches > 0 || activeTile != null) {
					cm.RestartChallenge();
				}
			}
		GUILayout.EndArea();

		if(GUI.tooltip == "toolTip") {
			float posX;
			float posY;
			
			// Centres the tooltip on the cursor vertically, but pins it to the bottom when it
			// would overflow. For example, with height 100, screen 600 and mouse y 580, the check
			// is 630 > 600, so posY is 500.
			if(Event.current.mousePosition.y + (tooltip.height / 2) > Screen.height) {
				posY = Screen.height - tooltip.height;
			} else {
				posY = Event.current.mousePosition.y - (tooltip.height / 2);
			}
			
			// Places it 50 px right of the cursor, or 50 px to the left when it would pass the
			// right edge.
			if(Event.current.mousePosition.x + 50f + tooltip.width > Screen.width) {
				posX = Event.current.mousePosition.x - tooltip.width - 50f;
			} else {
				posX = Event.current.mousePosition.x + 50f;
			}
			GUI.Label(new Rect(posX, posY, tooltip.width, tooltip.height), tooltip, string.Empty);
		}
	}

}
