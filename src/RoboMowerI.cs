/*
 * Completes the achievement once every distinct listed line has been crossed. Each line's
 * SectionCounter reports a crossing, and the handler unsubscribes, hides the line's mesh and
 * decrements the count. Update completes when the count reaches zero.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoboMowerI : MonoBehaviour
{
    public List<GameObject> Lines = new List<GameObject>();
	public string achievement;
	private bool once;
	private int linesLeft;

    void Start()
    {
        // Duplicate lines are subscribed once, and counted once.
        foreach (GameObject l in Lines.Distinct())
        {
            l.GetComponent<SectionCounter>().SectorCrossed += SectorCrossed;
            // Assigned only inside the loop. An empty list leaves it at 0, so Update completes at
            // once.
            linesLeft = Lines.Distinct().Count();
        }
    }

    void Update()
    {

		if(linesLeft <= 0 && !once )
		{
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(achievement);
			
		}      
    }

    void SectorCrossed(SectionCounter sector)
    {
        // Unsubscribing makes each line count only its first crossing.
        sector.SectorCrossed -= SectorCrossed;
        sector.transform.GetComponent<MeshRenderer>().enabled = false;
        linesLeft--;
    }
}
