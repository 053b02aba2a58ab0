// Tests that start from tests/Scenes/game: the game boots, the offline button logs in (the profile is a beginner's
// unless the test saved one before), and the world map comes in; the tests go on with the Player's commands.
public abstract class WorldMapTest : GameTest
{
	protected const string Challenge = UI + "Location Challenge/";

	// A click, then the frames its screens, the world map buttons' double-click wait and the camera's move take.
	protected new void Click(string path, int frames = 80)
	{
		base.Click(path, frames);
	}

	// The world map's region, then its spot's challenge screen.
	protected void OpenSpot(string region, string spot)
	{
		Click(region + "Region Pin/Unlocked/Image Button");
		Click(region + "Panel/" + spot + "/Unlocked/Image Button");
	}
}
