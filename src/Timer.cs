/*
 * Measures level time as Time.timeSinceLevelLoad minus a movable start point and minus any time
 * spent paused. pause and resume must alternate, because resume adds the time since the last pause
 * call. Toggle reports each time another SetTimeDuration interval has passed since it last
 * returned true.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{

    private bool isStarted;
    private bool isPaused;

    private float timeDelay;
    private double start = -1;
    private double startTime = -1;
    private double seconds = -1;

    private double start_paused_seconds = -1;
    private double paused_seconds = -1;


    /// <summary>
    /// Zeros the pause totals and the interval mark and counts from now, but leaves isStarted
    /// false.
    /// </summary>
    public void reset()
    {
        isStarted = false;
        start_paused_seconds = 0;
        paused_seconds = 0;
        isPaused = false;
        start = Time.timeSinceLevelLoad;
        startTime = 0;

    }

    public void Start()
    {
        reset();
        startTime = 0;
        start = Time.timeSinceLevelLoad;
        isStarted = true;
        isPaused = false;
    }

    public void pause()
    {
        start_paused_seconds = Time.timeSinceLevelLoad;
        isPaused = true;

    }

    public void resume()
    {
        isPaused = false;
        paused_seconds += (Time.timeSinceLevelLoad - start_paused_seconds);
    }

    public void SetTimeDuration(float t)
    {
        timeDelay = t;
    }

    /// <summary>
    /// Moving start later shortens the elapsed time, and if start would land in the future the
    /// timer restarts from now instead of going negative.
    /// </summary>
    public void Increment(float t)
    {
        start += t;
        if (start > Time.timeSinceLevelLoad)
        {
            reset();
        }
    }

    public void Decrement(float t)
    {
        start -= t;
        if ((start < 0))
        {
            reset();

        }

    }

    public int GetElapsedTime()
    {
        if (!isPaused)
        {
            // Example: with start 10, now 25 and 3 paused seconds, the elapsed time is 12; while
            // paused, the last computed value is returned unchanged.
            seconds = (Time.timeSinceLevelLoad - start - paused_seconds);
            return (int)seconds;

        }
        else
        {
            return (int)seconds;
        }
    }

    public float GetElapsedSeconds()
    {
        if (!isPaused)
        {
            seconds = (Time.timeSinceLevelLoad - start - paused_seconds);
            return (float)seconds;
        }
        else
        {
            return (float)seconds;
        }
    }

    public bool Toggle()
    {

        if (isPaused == false)
        {
            seconds = (Time.timeSinceLevelLoad - start - paused_seconds);
            // Example: with timeDelay 5, startTime 5 and seconds 12, the gap of 7 is at least 5,
            // so it returns true and the mark moves to 12.
            if ((seconds - startTime) >= timeDelay)
            {
                startTime = seconds;
                return true;
            }
            else
                return false;
        }
        return false;

    }

}
