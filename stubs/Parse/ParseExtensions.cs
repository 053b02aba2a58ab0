// Stand-in for the Parse SDK's ParseExtensions (fetching objects from the backend server): a plain service
// that reads the in-memory store of ParseObject. Fetching an object the server doesn't have fails, as in Parse.
// Tasks complete at once.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseExtensions
	{
		public static Task<T> FetchAsync<T>(this T obj) where T : ParseObject
		{
			if (!obj.FetchFromStore())
				return Task.FromException<T>(new InvalidOperationException("Object not found."));
			return Task.FromResult(obj);
		}

		public static Task<IEnumerable<T>> FetchAllAsync<T>(this IEnumerable<T> objects) where T : ParseObject
		{
			foreach (T obj in objects)
			{
				if (!obj.FetchFromStore())
					return Task.FromException<IEnumerable<T>>(new InvalidOperationException("Object not found."));
			}
			return Task.FromResult(objects);
		}
	}
}
