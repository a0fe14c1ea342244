/*
 * When a collider whose name equals obj's name enters, it waits one second and then completes the
 * slug challenge if the emulator is not stopped, or fails it otherwise.
 */
using UnityEngine;
using System.Collections;

public class CheckStateWhenObjEnter : MonoBehaviour 
{
	public Transform obj;
	public string slug;
	bool once;
	
	public IEnumerator waitForPause()
	{
		yield return new WaitForSeconds(1);
		
		// Each entry starts its own coroutine, so once lets only the first to finish decide.
		if(!once)
		{
			if(BinderData.EmulatorState != TEmulatorState.esStopped)
			{
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(slug);
			}
			else
			{
				((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not complete the challenge correctly");
			}
			once = true;
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.name == obj.name)
		{
			StartCoroutine(waitForPause());
		}
	}
}
