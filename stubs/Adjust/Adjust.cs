// Stand-in for the Adjust Unity SDK 3.x's Adjust (install attribution and event tracking): a plain service
// that records the events and revenues it is sent, for tests to read. Nothing is sent anywhere.
using System.Collections.Generic;

public static class Adjust
{
	// Stand-in only: one tracked event or revenue.
	public class TrackedEvent
	{
		public string Token;
		public Dictionary<string, string> Parameters;
		// The revenue in cents for trackRevenue; null for trackEvent.
		public double? RevenueInCents;
	}

	// Stand-in only: every event and revenue tracked, in order.
	public static readonly List<TrackedEvent> TrackedEvents = new List<TrackedEvent>();

	public static void trackEvent(string eventToken, Dictionary<string, string> parameters)
	{
		TrackedEvents.Add(new TrackedEvent { Token = eventToken, Parameters = parameters });
	}

	public static void trackRevenue(double cents, string eventToken, Dictionary<string, string> parameters)
	{
		TrackedEvents.Add(new TrackedEvent { Token = eventToken, Parameters = parameters, RevenueInCents = cents });
	}
}
