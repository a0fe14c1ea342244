/*
 * Polls each frame until every Checkpoint reports passed, then completes the slug challenge once;
 * with no checkpoints, All is true on the first frame.
 */
using UnityEngine;
using System.Linq;

public class ClearedAllCheckpoints : MonoBehaviour
{
	public string slug;
	private bool awarded;
	
	void Awake()
	{
		awarded = false;
	}
	
	void Update()
	{
		if(!awarded)
		{
			if(FindObjectsOfType(typeof(Checkpoint)).Cast<Checkpoint>().All(x => x.passed))
			{
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);				
				awarded = true;
			}
		}
	}
}
