// Stand-in for the Parse SDK's ParseConfig (the game's backend server's app settings): a plain service kept in
// memory. The server holds only what a test sets; GetAsync fetches it at once and makes it CurrentConfig.
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseConfig
	{
		static Dictionary<string, object> s_ServerValues = new Dictionary<string, object>();
		static ParseConfig s_Current = new ParseConfig(new Dictionary<string, object>());

		readonly Dictionary<string, object> m_Values;

		ParseConfig(Dictionary<string, object> values)
		{
			m_Values = values;
		}

		// The config fetched last; empty until GetAsync runs.
		public static ParseConfig CurrentConfig
		{
			get { return s_Current; }
		}

		public static Task<ParseConfig> GetAsync()
		{
			lock (s_ServerValues)
				s_Current = new ParseConfig(new Dictionary<string, object>(s_ServerValues));
			return Task.FromResult(s_Current);
		}

		public bool TryGetValue<T>(string key, out T result)
		{
			return ParseObject.TryGetValue(m_Values, key, out result);
		}

		// Test-only (not Parse's API): sets what the server's config holds; the next GetAsync fetches it. Values
		// read from JSON (the Player's `{...}`) become plain ones, as the server sends them.
		public static void SetServerValuesForTest(IDictionary<string, object> values)
		{
			Dictionary<string, object> plain = new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> v in values)
				plain[v.Key] = v.Value is JsonElement ? ParseObject.FromJson((JsonElement)v.Value) : v.Value;
			lock (s_ServerValues)
				s_ServerValues = plain;
		}
	}
}
