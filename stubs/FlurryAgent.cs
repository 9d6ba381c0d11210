// Stand-in for the Flurry analytics service: an event is a line in the log.
using UnityEngine;

/// <summary>
/// Analytics: logs each event.
/// </summary>
public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void logEvent(string eventName)
	{
		Debug.Log("event " + eventName);
	}
}
