/*
 * Listens to the sibling LapsCounter's progress reports. The first time a reported value reaches
 * numLaps, it sends achievement to the ChallengeManager, as a checkpoint or as challenge
 * completion depending on checkpoint.
 */
using UnityEngine;

[RequireComponent(typeof(LapsCounter))]
public class LineAchievement : MonoBehaviour
{
    public float numLaps = 1;

    public string achievement;

    public bool checkpoint;

    private bool once;

    private void Start()
    {
        this.GetComponent<LapsCounter>().UpdatedLapsCount += this.HandleLineCount;
        this.once = false;
    }

    private void HandleLineCount(float numLaps)
    {
        // Progress is fractional: numLaps 0.5 fires once half of a lap's lines have been crossed.
        // The once flag makes this fire only a single time.
        if (!this.once && numLaps >= this.numLaps)
        {
            if (this.checkpoint)
            {
                ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).Checkpoint(this.achievement);
            }
            else
            {
                ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).CompletedChallenge(this.achievement);     
            }

            this.once = true;
        }
    }
}
