// Stand-in for the Swrve Unity SDK's SwrveLog (the SDK's own logging switch): the stand-in logs nothing, so the
// switch is only held.
public static class SwrveLog
{
	public static bool Verbose;
}
