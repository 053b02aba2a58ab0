namespace Swrve.Messaging
{
	/// <summary>
	/// Implement this interface to receive callbacks for Swrve's campaigns.
	/// </summary>
	public interface ISwrveMessageListener {

		/// <summary>
		/// Implement to perform actions when the message is about to be shown.
		/// </summary>
		void OnShow(SwrveMessageFormat format);

		/// <summary>
		/// Implement to perform actions when the message is about to start showing. If actions performed in onShowing() fail, onShow() will not be called.
		/// </summary>
		void OnShowing(SwrveMessageFormat format);

		/// <summary>
		/// Implement to perform actions when the message is about to be dismissed.
		/// </summary>
		/// <param name="format"></param>
		void OnDismiss(SwrveMessageFormat format);
	}
}
