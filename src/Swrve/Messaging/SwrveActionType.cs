namespace Swrve.Messaging
{
	/// <summary>
	/// This is the type of action that will perform when clicking on a user message.
	/// </summary>
	public enum SwrveActionType {
		Install,
		Dismiss,
		Custom
	}
}
