/*
 * Tracks the robot's progress around an ordered loop of line triggers and fails the challenge when
 * a line is crossed out of order. Start subscribes to each line's LineCounter.LineCrossed event
 * and shows the line after index 0. LineCrossed then treats nextLine as the only line that
 * advances progress. Crossing that line hides it, wraps the index, shows the following line and
 * counts a lap on wrapping to 0. It also raises UpdatedLapsCount with fractional progress, which
 * LineAchievement listens to. Crossing the line just passed is tolerated; any other line fails
 * once and stops all further handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LapsCounter : MonoBehaviour
{
    private ChallengeManager challengemanager;

    public List<GameObject> Lines = new List<GameObject>();

    /// <summary>
    /// When false, recrossing the last line while nextLine is 0 (right after completing a lap)
    /// counts as a wrong line instead of being tolerated.
    /// </summary>
    public bool forgiveWrapping = true;
    
    public bool showLapsCount = false;

    private bool once;
    
    private int lapsCount;

    private int nextLine;

    public event Action<float> UpdatedLapsCount;
    
    private void Start()
    {
        this.once = false;
        if (this.Lines.Count == 0)
        {
            Debug.LogWarning("LapsCounter has no lines");
            this.enabled = false;
            return;
        }

        challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
        // Distinct keeps a line listed more than once from being subscribed twice, which would run
        // LineCrossed twice for every crossing.
        foreach (var line in this.Lines.Distinct())
        {
            line.GetComponent<LineCounter>().LineCrossed += this.LineCrossed;
        }

        this.lapsCount = 0;
        this.nextLine = 0;
        // Only the upcoming line after index 0 is made visible at start, wrapping as LineCrossed
        // does.
        if (this.Lines[(this.nextLine + 1) % this.Lines.Count].renderer)
        {
            this.Lines[(this.nextLine + 1) % this.Lines.Count].renderer.enabled = true;
        }
    }
    
    private void OnGUI()
    {
        if (showLapsCount)
        {
            GUI.Label(new Rect(10, 10, 200, 20), "Laps : " + this.lapsCount);
        }
    }

    private void LineCrossed(LineCounter line)
    {
        // Set after the first wrong line, so every later crossing is ignored.
        if (!this.once)
        {
            Debug.Log("Line Event: " + line.name); 

            if (line.gameObject == this.Lines[this.nextLine])
            {
                Debug.Log("This Line: " + this.nextLine + " " + this.Lines[this.nextLine].name);

                if (this.Lines[this.nextLine].renderer)
                {
                    this.Lines[this.nextLine].renderer.enabled = false;
                }
                
                this.nextLine = (this.nextLine + 1) % this.Lines.Count;
                
                if (this.Lines[this.nextLine].renderer)
                {
                    this.Lines[this.nextLine].renderer.enabled = true;
                }

                Debug.Log("Next Line: " + this.nextLine + " " + this.Lines[this.nextLine].name);

                // nextLine wrapping back to 0 means every line was crossed in order, which
                // completes one lap.
                if (this.nextLine == 0)
                {
                    this.lapsCount++;
                    Debug.Log("Laps: " + this.lapsCount);
                }

                if (this.UpdatedLapsCount != null)
                {
                    // Progress is laps plus the fraction of lines crossed. With 4 lines, lapsCount
                    // 1 and nextLine 2, the value is 1 + 2/4 = 1.5.
                    this.UpdatedLapsCount(this.lapsCount + (float)this.nextLine / this.Lines.Count);
                }
            }
            else
            {
                // Index of the line before nextLine, with wrap-around. Adding Count keeps the
                // value non-negative: nextLine 0 with 4 lines gives (0+4-1)%4 = 3.
                int prevLine = (this.nextLine + this.Lines.Count - 1) % this.Lines.Count;

                // Recrossing the line just passed is allowed, except right after a lap when
                // forgiveWrapping is false. A crossing of any other line fails the challenge.
                if ((this.nextLine == 0 && !this.forgiveWrapping) || line.gameObject != this.Lines[prevLine])
                {
                    Debug.Log("Wrong line: " + line.name);
                    Debug.Log("Expected " + this.nextLine + ": " + this.Lines[this.nextLine].name + (this.nextLine > 0 || this.forgiveWrapping ? " (or " + this.Lines[prevLine].name + ")" : string.Empty));
                    this.challengemanager.FailedChallenge("Your robot did not follow the intended path");
                    this.once = true;
                }
            }
        }
    }
}
