// Stand-in for the Swrve Unity SDK's Swrve.ResourceManager.SwrveResource (one A/B-tested resource): attributes
// held as text and converted to the type asked for, the default when missing or not convertible.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Swrve.ResourceManager
{
	public class SwrveResource
	{
		readonly Dictionary<string, string> m_Attributes;

		public SwrveResource(Dictionary<string, string> attributes)
		{
			m_Attributes = new Dictionary<string, string>(attributes);
		}

		public T GetAttribute<T>(string attributeName, T defaultValue)
		{
			string value;
			if (m_Attributes.TryGetValue(attributeName, out value))
			{
				try
				{
					return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
				}
			}
			return defaultValue;
		}
	}
}
