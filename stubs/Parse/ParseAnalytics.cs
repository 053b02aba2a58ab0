// Stand-in for the Parse SDK's ParseAnalytics (the backend's event tracking): a plain service that keeps the
// events it is sent, in memory, for tests to read.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseAnalytics
	{
		// Stand-in only: every tracked event, name and dimensions, in order. Lock it to read while the game runs.
		public static readonly List<KeyValuePair<string, IDictionary<string, string>>> TrackedEvents =
			new List<KeyValuePair<string, IDictionary<string, string>>>();

		public static Task TrackEventAsync(string name, IDictionary<string, string> dimensions)
		{
			lock (TrackedEvents)
				TrackedEvents.Add(new KeyValuePair<string, IDictionary<string, string>>(name, dimensions));
			return Task.CompletedTask;
		}
	}
}
