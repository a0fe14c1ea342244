/*
 * Completes the sumo challenge once, when canParent's collider leaves this trigger.
 */
using UnityEngine;


public class SumoBot : MonoBehaviour
{
	
    public Transform canParent;

    ChallengeManager challengemanager;
    private bool once;
	
	void Start()
	{
		challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
	}
    void OnTriggerExit(Collider c)
    {
        // This compares the collider's own transform, so colliders on canParent's children do not
        // match.
        if ((c.transform == canParent) && !once)
        {
            once = true;
            challengemanager.CompletedChallenge("RVW-CCTV-2-SUMOBOT-1");
        }

    }
}
