/*
 * Works as a pausable stopwatch over Time.timeSinceLevelLoad. pausedTime holds the level time at
 * which a reading of zero would have begun, so each Start continues from the stored total.
 */
using UnityEngine;

/**
 * Time based class, which only counts up when it is running.
 */
class Timer
{
    private bool timerRunning;
    private float timer;
    private float pausedTime;

    public Timer()
    {
        timerRunning = false;
        timer = pausedTime = 0f;
    }

    public void Start()
    {
        if (timerRunning)
            return;

        // With 4 s stored and Start called at level time 10, pausedTime is 6; a reading at 12 then
        // gives 6 s.
        pausedTime = Time.timeSinceLevelLoad - timer;
        timerRunning = true;
    }

    public void Stop()
    {
        if (!timerRunning)
            return;

        timer = Time.timeSinceLevelLoad - pausedTime;
        timerRunning = false;
    }

    /// <summary>
    /// Called while running, the reading restarts from zero now. Called while stopped, it clears
    /// the stored total.
    /// </summary>
    public void Reset()
    {
        timer = 0f;
        pausedTime = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// This lets callers compare a Timer directly with seconds.
    /// </summary>
    public static implicit operator float(Timer t)
    {
        if (t.timerRunning)
        {
            return Time.timeSinceLevelLoad - t.pausedTime;
        }
		
     	return t.timer;
	}
}
