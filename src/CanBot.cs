/*
 * The first time a Grabbable-tagged collider enters this trigger, reports the configured
 * achievement to ChallengeManager.
 */
using UnityEngine;

public class CanBot : MonoBehaviour
{
	public string achievement;
	private bool once = false;
	void OnTriggerEnter(Collider c)
	{
		if(c.CompareTag("Grabbable") && !once)
		{
			once = true;
			((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(achievement);
		}
	}
}
