// Stand-in for the analytics plug-in: prints what it is asked to record and sends nothing.
using System;

public class FlurryAndroid
{
	public static void onStartSession (string apiKey, bool arg1, bool arg2)
	{
		Console.WriteLine ("analytics: session started");
	}

	public static void onEndSession ()
	{
		Console.WriteLine ("analytics: session ended");
	}

	public static void logEvent (string eventName)
	{
		logEvent (eventName, false);
	}

	public static void logEvent (string eventName, bool timed)
	{
		Console.WriteLine ("analytics: " + (timed ? "timed event " : "event ") + eventName);
	}

	public static void endTimedEvent (string eventName)
	{
		Console.WriteLine ("analytics: timed event ended " + eventName);
	}
}
