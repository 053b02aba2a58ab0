/// <summary>
/// The in-game debug console; show says whether it is shown (the debug button toggles it).
/// </summary>
public class Console
{
	public static bool show = false;
}
