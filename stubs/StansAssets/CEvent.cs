// Stand-in for Union Assets' UnionAssets.FLE.CEvent (the plugins' event object): the game only names the type,
// in the DataEventHandlerFunction delegate of src/UnionAssets/FLE.
namespace UnionAssets.FLE
{
	public class CEvent
	{
	}
}
