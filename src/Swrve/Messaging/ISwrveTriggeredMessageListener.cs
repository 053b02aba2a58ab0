namespace Swrve.Messaging
{
	/// <summary>
	/// Implement this interface and register it as a callback to receive callbacks
	/// when SDK automatically triggers your campaign. This mean no action needs to be internally taken on your side,
	/// the SDK will figure out that there's a campaign to show and start it for you.
	/// </summary>
	public interface ISwrveTriggeredMessageListener {
		/// <summary>
		/// Callback called when the message is triggered by the SDK.
		/// </summary>
		void OnMessageTriggered(SwrveMessage message);

		/// <summary>
		/// You need to call this method when dismiss button is pressed.
		/// </summary>
		void DismissCurrentMessage();
	}
}
