// Stand-in for the Swrve Unity SDK's Swrve.Messaging.SwrveMessage (an in-app message campaign): the game only
// names the type; the stand-in never shows a message.
namespace Swrve.Messaging
{
	public class SwrveMessage
	{
	}
}
