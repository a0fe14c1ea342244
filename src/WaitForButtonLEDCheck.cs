/*
 * Checks a two-step LED sequence against CubeDisposal's timer. While the timer still reads the
 * value it had in Awake, seeing firstColor passes step one. Once the timer changes, the challenge
 * fails if step one never passed. Otherwise each frame starts a one-second coroutine that checks
 * for secondColor, and the challenge fails once a coroutine has finished without seeing it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class WaitForButtonLEDCheck : MonoBehaviour
{
    public LEDCurrentColor cc;

    public string firstColor = "red";

    public string secondColor = "green";

    public CubeDisposal cd;


    private float timer;

    private float activeTimer;

    private bool colorPassOne;

    private bool colorPassTwo;

    private bool waited;

    private bool failed;

    private void Awake()
    {
        this.colorPassOne = false;
        this.colorPassTwo = false;
        this.waited = false;
        // Baseline value. While GetTimer still returns it the first colour may be set, and any
        // change in the value ends that window.
        this.timer = this.cd.GetTimer();
    }

    private void Update()
    {

        // Nothing is checked once both colours passed or a failure was reported.
        if (this.colorPassOne && this.colorPassTwo || this.failed) 
        {    
        }
        else
        {
            this.activeTimer = this.cd.GetTimer();
            if (this.activeTimer == this.timer)
            {
                if (this.cc.SendColor() == this.firstColor)
                {
                    this.colorPassOne = true;
                }
            }
            else if (!this.colorPassOne)
            {
                ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not set the LED to red.");
                this.failed = true;
            }
            else 
            {
                // A new coroutine starts on every frame of this branch. The first one to finish, a
                // second after the change, sets waited, and any coroutine that sees secondColor
                // sets colorPassTwo.
                this.StartCoroutine(this.OneSecondDelay());
                if (this.waited && !this.colorPassTwo)
                {
                    ((ChallengeManager)FindObjectOfType(typeof(ChallengeManager))).FailedChallenge("You did not set the LED to green.");
                    this.failed = true;
                }                
            }
        }
    }

    private IEnumerator OneSecondDelay()
    {
        yield return new WaitForSeconds(1f);
        if (this.cc.SendColor() == this.secondColor)
        {
            this.colorPassTwo = true;
        }
        this.waited = true;
    }
}
