// Stand-in for the Flurry analytics SDK (FlurryAgent): sends nothing and records the events it is asked to log.
using System.Collections.Generic;

public class FlurryAgent
{
    private static readonly FlurryAgent instance = new FlurryAgent();

    /// <summary>Every event id logged, in order (for tests to read).</summary>
    public static readonly List<string> Events = new List<string>();

    private FlurryAgent() { }

    public static FlurryAgent Instance { get { return instance; } }

    public static void Reset() { Events.Clear(); }

    public void logEvent(string eventId) { Events.Add(eventId); }
}
