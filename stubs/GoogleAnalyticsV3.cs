// Stand-in for the Google Analytics plug-in (a service, not rebuilt here): it sends nothing and prints
// each hit it is given.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen (AppViewHitBuilder builder)
	{
		Console.WriteLine("analytics: screen \"" + builder.screenName + "\"");
	}

	public void LogEvent (EventHitBuilder builder)
	{
		Console.WriteLine("analytics: event \"" + builder.category + "\", \"" + builder.action + "\", \"" + builder.label + "\"");
	}
}

public class AppViewHitBuilder
{
	internal string screenName;

	public AppViewHitBuilder SetScreenName (string screenName) { this.screenName = screenName; return this; }
}

public class EventHitBuilder
{
	internal string category, action, label;

	public EventHitBuilder SetEventCategory (string category) { this.category = category; return this; }
	public EventHitBuilder SetEventAction (string action) { this.action = action; return this; }
	public EventHitBuilder SetEventLabel (string label) { this.label = label; return this; }
}
