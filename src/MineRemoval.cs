/*
 * Scores mines pushed into a removal zone and runs a countdown for the challenge.
 * MineRemovalCollider calls ScoreMine and UnscoredMine as tagged colliders enter and leave, and
 * these keep the set of mines currently inside. Reaching 1 and 6 scored mines reports a
 * scene-specific checkpoint and completion slug. Update derives the remaining time from
 * ChallengeManager's timer. When the time runs out, Update completes the challenge if any mine is
 * scored and fails it otherwise. The once flag is shared by the six-mine completion and the
 * timeout, so only the first of the two reports a result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MineRemoval : MonoBehaviour
{
    private int timer;

    public int totalTime = 120;

    /// <summary>
    /// A set, so a mine that re-enters while already inside counts only once. It drops out when
    /// UnscoredMine is called on exit.
    /// </summary>
    private HashSet<Collider> scoredMines = new HashSet<Collider>();

    private ChallengeManager challengemanager;

    private bool once1;

    private bool once6;

    private bool once;

    private void Start()
    {
        this.scoredMines.Clear();
        this.challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
        this.timer = this.totalTime;
        this.once = this.once1 = this.once6 = false;
    }

    public void ScoreMine(Collider mine)
    {
        this.scoredMines.Add(mine);
        // After once is set, no milestone is reported again, though the set still changes as mines
        // come and go.
        if (!this.once)
        {
            if (this.scoredMines.Count >= 1 && !this.once1)
            {
                this.once1 = true;
                // Slugs depend on the loaded scene name; in any other scene only the flag is set
                // and nothing is reported.
                switch (Application.loadedLevelName)
                {
                    case "MineRemoval":
                        this.challengemanager.Checkpoint("RVW-CCTN-1-MINEREMOVAL-1");
                        break;
                    case "MineField Remote Control Challenge VEX":
                        this.challengemanager.Checkpoint("RVW-CCTV-1-MINEFIELD-1");
                        break;
                }
            }
            if (this.scoredMines.Count >= 6 && !this.once6)
            {
                this.once6 = true;
                switch (Application.loadedLevelName)
                {
                    case "MineRemoval":
                        this.challengemanager.CompletedChallenge("RVW-CCTN-2-MINEREMOVAL-2");
                        break;
                    case "MineField Remote Control Challenge VEX":
                        this.challengemanager.CompletedChallenge("RVW-CCTV-2-MINEFIELD-3");
                        break;
                }
                // This also stops Update from reporting a timeout result later.
                this.once = true;
            }
        }
    }

    public void UnscoredMine(Collider mine)
    {
        this.scoredMines.Remove(mine);
    }

    private void Update()
    {
        if (this.timer <= 0)
        {
            if (!this.once)
            {
                this.once = true;
                if (this.scoredMines.Count > 0)
                {
                    this.challengemanager.CompletedChallenge(null);
                }
                else
                {
                    this.challengemanager.FailedChallenge("You didn't collect any mines");
                }
                // Clamps a negative remainder, for example -1 after an overrun, so the countdown
                // label shows 0.
                this.timer = 0;
            }
        }
        else
        {
            // Remaining seconds with the elapsed time truncated: totalTime 120 and getTimer()
            // returning 30.7 give 120 - 30 = 90.
            this.timer = this.totalTime - (int)this.challengemanager.getTimer();
        }
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 200, 20), "CountDown : " + this.timer + " secs");
        GUI.Label(new Rect(10, 40, 200, 20), "Mines Scored : " + this.scoredMines.Count);
    }
}
