// Stand-in for the Swrve Unity SDK's Swrve.ResourceManager.SwrveResourceManager (A/B-tested resources from the
// analytics service): a plain service that has no resource until a test adds one.
using System.Collections.Generic;

namespace Swrve.ResourceManager
{
	public class SwrveResourceManager
	{
		readonly Dictionary<string, SwrveResource> m_Resources = new Dictionary<string, SwrveResource>();

		// The resource with that id, or null.
		public SwrveResource GetResource(string resourceId)
		{
			SwrveResource resource;
			m_Resources.TryGetValue(resourceId, out resource);
			return resource;
		}

		// Test-only (not the SDK's API): a resource as the service would send it, its attributes as text.
		public void AddResourceForTest(string resourceId, Dictionary<string, string> attributes)
		{
			m_Resources[resourceId] = new SwrveResource(attributes);
		}
	}
}
