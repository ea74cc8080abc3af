/*
 * Runs a gameplay interval timer from Time.timeSinceLevelLoad: elapsed seconds are now minus start
 * minus total paused time. Pause and Resume grow the paused total, Increment and Decrement shift
 * start, and reset or StartTime restart the count at zero. OnGUI polls Toggle, and once a full
 * timeDelay has passed it flags game over and sends SetGameOverWithCrash with 2 to the object
 * tagged GamePlay.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {
    bool isStarted;

    double start = -1;
    double startTime = -1;
    double seconds = -1;

    double start_paused_seconds = -1;
    /// <summary>
    /// Stays at -1 until reset, which the Resume guard relies on: a first Resume at 3 s gives -1 +
    /// (3 - (-1)) = 3, so those first 3 seconds are not counted.
    /// </summary>
    double paused_seconds = -1;

    public bool isPaused;

    float timeDelay;

	float offsetx;

    public Texture2D texture_gameplay_timebar_clock, texture_gameplay_timebar,
                            texture_gameplay_timerbar_back;

    Rect timebar_rect;

    void Awake()
    {
        this.texture_gameplay_timebar_clock = (Texture2D)Resources.Load("GamePlay/timebar_clock", typeof(Texture2D));
        this.texture_gameplay_timebar = (Texture2D)Resources.Load("GamePlay/timebar", typeof(Texture2D));
        this.texture_gameplay_timerbar_back = (Texture2D)Resources.Load("GamePlay/timebar_back", typeof(Texture2D));

        timebar_rect = new Rect(Utils.getX(350), Utils.getY(582.5f), Utils.getX(texture_gameplay_timebar.width), Utils.getX(texture_gameplay_timebar.height));
    }

    public void ResetTime() {
        timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
        start = Time.timeSinceLevelLoad;
    }

    void OnGUI()
    {
        GUI.depth = 2;

        if (Toggle()) {
            if (!GamePlayScript.isGameOver)
            {
                GamePlayScript.isGameOver = true;

                GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 2);
            }
        }
    } 

    public void reset()
    {
        ResetTime();

        isStarted = false;
        isPaused = false;
        start_paused_seconds = 0;
        paused_seconds = 0;
        start = Time.timeSinceLevelLoad;
        startTime = 0;
    }

    public void StartTime()
    {
        reset();

        startTime = 0;
        start = Time.timeSinceLevelLoad;
        isStarted = true;
    }

    public void Pause()
    {
        // A second Pause before Resume moves this mark, so the earlier part of the pause counts as
        // play. Example: Pause at 10, Resume at 14 adds 4 to paused_seconds.
        start_paused_seconds = Time.timeSinceLevelLoad;

        isPaused = true;
    }

    public void Resume()
    {
        // Only a paused timer, or the first Resume at the level start, takes off time.
        if (!isPaused && paused_seconds != -1) return;
        isPaused = false;

        paused_seconds += (Time.timeSinceLevelLoad - start_paused_seconds);
    }

    public void SetTimeDuration(float t)
    {
        timeDelay = t;

		// Example: a 400-pixel bar and t = 50 give 400 / 60 ≈ 6.67.
		offsetx = texture_gameplay_timebar.width / (timeDelay * 1.2f);
    }

    public void Increment(float t)
    {
        // A later start means less elapsed time: now 10, start 2, Increment(5) leaves 3 s.
        // Increment(10) would push start past now and trigger reset.
        start += t;

        if (start > Time.timeSinceLevelLoad)  {
            reset();
        }
    }

    public void Decrement(float t)
    {
        start -= t;

        if (start < 0)  {
            reset();
        }
    }

    public int GetElapsedTime()
    {

        if (!isPaused)
        {
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;

            return (int)seconds;
        }

        return (int)seconds;
    }

    public bool Toggle()
    {
        if (!isPaused)
        {
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;

            if (seconds - startTime >= this.timeDelay)
            {
                // The next interval is measured from the check that noticed this one, so with
                // timeDelay 30 a check at 30.4 fires and the next fires at 60.4 or later.
                startTime = seconds;

                return true;
            }

            return false;
        }

        return false;
    }
}
