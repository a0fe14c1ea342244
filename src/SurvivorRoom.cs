/*
 * The first frame the assigned RearPayLoad reports isholding, sends slug to the ChallengeManager
 * as a checkpoint and activates activateCheckpoint. The passed field keeps this from happening
 * again.
 */
using UnityEngine;

public class SurvivorRoom : MonoBehaviour
{
    
    public string slug;
    
    private bool passed;
    
    public RearPayLoad rear;
    
    public DummyHook dummyHook;
    
    public GameObject activateCheckpoint;
    
    private void Update()
    {
        if(rear != null && rear.isholding)
        {
            if (!this.passed)
            {
                this.passed = true;
                ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).Checkpoint(this.slug);

                this.activateCheckpoint.active = true;
            }
        }
    }
}
