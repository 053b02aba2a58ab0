// Stand-in for the Swrve Unity SDK's Swrve.REST.RESTResponse (an answer from the analytics server): the game
// only names the type in IRESTClient; the stand-in sends nothing.
namespace Swrve.REST
{
	public class RESTResponse
	{
	}
}
