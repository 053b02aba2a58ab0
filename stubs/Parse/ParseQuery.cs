// Stand-in for the Parse SDK's ParseQuery<T> (the game's backend server): a plain service kept in memory for
// one process. It filters the objects saved with ParseObject.SaveAsync for real; like Parse's, a query is
// immutable and each Where/Order call returns a new one. Tasks complete at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string m_ClassName;
		readonly List<Func<ParseObject, bool>> m_Filters;
		readonly string m_OrderByDescending;

		public ParseQuery(string className)
			: this(className, new List<Func<ParseObject, bool>>(), null)
		{
		}

		ParseQuery(string className, List<Func<ParseObject, bool>> filters, string orderByDescending)
		{
			m_ClassName = className;
			m_Filters = filters;
			m_OrderByDescending = orderByDescending;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			return Where(key, v => ParseObject.ValuesEqual(v, value));
		}

		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			return Where(key, v => values.Any(x => ParseObject.ValuesEqual(v, x)));
		}

		public ParseQuery<T> WhereMatchesKeyInQuery<TOther>(string key, string keyInQuery, ParseQuery<TOther> query)
			where TOther : ParseObject
		{
			return Where(key, v => query.Run().Any(o =>
			{
				object other;
				return o.TryGetRaw(keyInQuery, out other) && ParseObject.ValuesEqual(v, other);
			}));
		}

		public ParseQuery<T> OrderByDescending(string key)
		{
			return new ParseQuery<T>(m_ClassName, m_Filters, key);
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return Task.FromResult<IEnumerable<T>>(Run());
		}

		// Fails, as Parse does, when nothing matches.
		public Task<T> FirstAsync()
		{
			List<T> found = Run();
			if (found.Count == 0)
				return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
			return Task.FromResult(found[0]);
		}

		ParseQuery<T> Where(string key, Func<object, bool> test)
		{
			List<Func<ParseObject, bool>> filters = new List<Func<ParseObject, bool>>(m_Filters);
			filters.Add(o =>
			{
				object v;
				return o.TryGetRaw(key, out v) && test(v);
			});
			return new ParseQuery<T>(m_ClassName, filters, m_OrderByDescending);
		}

		// The matching saved objects, each a fresh copy as the server sends it.
		internal List<T> Run()
		{
			List<T> found = new List<T>();
			lock (ParseObject.s_Store)
			{
				foreach (KeyValuePair<string, Dictionary<string, object>> row in ParseObject.Table(m_ClassName))
				{
					ParseObject o = ParseObject.FromRow(m_ClassName, row.Key, row.Value);
					if (m_Filters.All(f => f(o)))
						found.Add((T)o);
				}
			}
			if (m_OrderByDescending != null)
			{
				found = found.OrderByDescending(o =>
				{
					object v;
					o.TryGetRaw(m_OrderByDescending, out v);
					return v;
				}, Comparer<object>.Create(Compare)).ToList();
			}
			return found;
		}

		// Missing values sort lowest; numbers by value, text by ordinal, anything else as it compares.
		static int Compare(object a, object b)
		{
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			if (ParseObject.IsNumber(a) && ParseObject.IsNumber(b))
				return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
			if (a is string && b is string)
				return string.CompareOrdinal((string)a, (string)b);
			return Comparer<object>.Default.Compare(a, b);
		}
	}
}
