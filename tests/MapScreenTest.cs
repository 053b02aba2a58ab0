// The world map of the scene folder tests/Scenes/game, reached by the new user's walk (input.txt), and what the
// tests of the lives, boosters, tutorials and catalogue screens click and read there.
public abstract class MapScreenTest : GameTest
{
	// The OK button of the tutorial's message on that side.
	protected void Ok(string side = "TOP RIGHT")
	{
		Click(UI + "GUI Tutorial/" + side + "/Button - OK");
	}
}
