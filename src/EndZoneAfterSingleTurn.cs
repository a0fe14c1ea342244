using UnityEngine;

public class EndZoneAfterSingleTurn : RobotCollisionBehaviour
{
	public string slug;

	// if the robot is not moving at all, just always check for the
	// result AFTER the initial fastforward ends
	bool initialMove;

	// the endzone turns true when the robot makes contact
	bool winZone;

	// We start checking once the initial fastforward ends and the
	// robot began moving
	bool checkWin;

	// Activate only once
	bool once;

	void Update()
	{
		// set initial flag to true WHEN the initial fastforward starts
		// this way, even if the robot does not move, the checking will still start
		if(BinderData.EmulatorState == TEmulatorState.esStopped)
		{
			initialMove = true;
		}

		// if this is the first move and we are moving...
		if(initialMove && BinderData.EmulatorState == TEmulatorState.esRunning && !once)
		{
			// if our endzone has been triggered by contact, we win
			if(winZone) {
				(FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).CompletedChallenge(slug);
			}
			// otherwise we fail! robot did not make it through the zone.
			else
			{
				(FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).FailedChallenge("You did not make it to the Target!");
			}
			// Decides only once per scene load. Later runs are not judged again.
			once = true;
		}
	}

    void OnCollisionEnter(Collision c)
	{
        OnTriggerEnter(c.collider);
	}

	void OnTriggerEnter (Collider c)
	{
        if (CollisionEnterIsBeginRobot(c))
        {
            winZone = true;
        }
	}
	
	void OnCollisionExit(Collision c)
	{
        OnTriggerExit(c.collider);
	}

	void OnTriggerExit (Collider c)
	{
        if (CollisionExitIsEndRobot(c))
        {
            // Leaving the zone again takes back the win.
            winZone = false;
        }
        CollisionExitIsRobot(c);
    }
}
