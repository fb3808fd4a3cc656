// Stand-in for the Flurry analytics SDK, which can't be had here: each event prints one line.
using System;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void logEvent(string eventName) { Console.WriteLine("FlurryAgent.logEvent(" + eventName + ")"); }
}
