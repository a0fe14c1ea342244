/*
 * Sets a checkpoint once the HeldObject has an owner, but only when the DummyHook reported no arm
 * at Start.
 */
using UnityEngine;

public class NXTDummy : MonoBehaviour
{
    public DummyHook dHook; 
    public HeldObject hj;
    public string slug;
    public GameObject activateCheckPoint;
    private bool nxt;

	void Start () 
	{
        if (dHook.armFound == false)
        {
            nxt = true;
        }
	}
	
	void Update () 
	{
        if (nxt == true)
        {
            // Runs on every frame in which hj.owner is set, showing the badge and calling
            // Checkpoint each time.
            if (hj.owner != null)
            {
                activateCheckPoint.active = true;
                (FindObjectOfType(typeof(ChallengeManager)) as ChallengeManager).Checkpoint(slug);

            }
        }
	}
}
