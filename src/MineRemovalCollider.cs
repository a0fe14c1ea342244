/*
 * Forwards colliders tagged Ball or Grabbable to the scene's MineRemoval as they enter or leave
 * this trigger. MineRemoval uses these calls to keep its set of scored mines.
 */
using UnityEngine;

public class MineRemovalCollider : MonoBehaviour
{
    private MineRemoval mineRemoval;

    private void Start()
    {
        this.mineRemoval = (MineRemoval)FindObjectOfType(typeof(MineRemoval));
    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Ball") || c.CompareTag("Grabbable"))
        {
            this.mineRemoval.ScoreMine(c);
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Ball") || c.CompareTag("Grabbable"))
        {
            this.mineRemoval.UnscoredMine(c);
        }
    }
}
