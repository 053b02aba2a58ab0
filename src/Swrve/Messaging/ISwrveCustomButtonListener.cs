namespace Swrve.Messaging
{
	/// <summary>
	/// Implement this interface to receive callbacks when the event associated with a custom
	/// campaign button has been performed.
	/// </summary>
	public interface ISwrveCustomButtonListener {
		/// <summary>
		/// Implementing this callback will allow you to act when a custom button is clicked.
		/// </summary>
		void OnAction(string customAction);
	}
}
