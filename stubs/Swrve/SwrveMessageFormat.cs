// Stand-in for the Swrve Unity SDK's Swrve.Messaging.SwrveMessageFormat (one layout of an in-app message): the
// game's listeners only receive it; the stand-in never shows a message.
namespace Swrve.Messaging
{
	public class SwrveMessageFormat
	{
	}
}
