/*
 * Checks tagged objects against this object's height on every physics step. Fails the challenge
 * once if any mine drops below it. Records a checkpoint once when every ball and grabbable has.
 */
using System.Linq;
using UnityEngine;

public class Minefield : MonoBehaviour
{
    private bool failOnce;
    private bool diffusedOnce;
    private ChallengeManager challengemanager;
	
    void Start()
    {
        challengemanager = FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager;
        failOnce = diffusedOnce = false;
    }

    bool KnockedOff(GameObject ball)
    {
        // Only height counts; horizontal position is ignored.
        return ball.transform.position.y < transform.position.y;
    }

    void FixedUpdate()
    { 
        if (!failOnce && GameObject.FindGameObjectsWithTag("Mine").Any(KnockedOff))
        {
            challengemanager.FailedChallenge("You set off one of the opponent's mines");
            failOnce = true;
        }

        // All() is true on an empty set, so a scene with no balls or grabbables reaches the
        // checkpoint at once.
        if (!diffusedOnce && GameObject.FindGameObjectsWithTag("Ball").All(KnockedOff) && GameObject.FindGameObjectsWithTag("Grabbable").All(KnockedOff))
        {
            challengemanager.Checkpoint("RVW-CCTV-1-MINEFIELD-2");
            diffusedOnce = true;
        }
    }
}
