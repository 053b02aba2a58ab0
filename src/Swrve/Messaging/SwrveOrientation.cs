namespace Swrve.Messaging
{
	/// <summary>
	/// Determines the orients type.
	/// </summary>
	public enum SwrveOrientation {
		Portrait,
		Landscape,
		Both
	}
}
