namespace Swrve.Messaging
{
	/// <summary>
	/// Implement this interface to receive callbacks for Install Button campaigns. 
	/// </summary>
	public interface ISwrveInstallButtonListener {
		
		/// <summary>
		/// Implementing this callback will allow you to act when an install button is clicked.
		/// </summary>
		bool OnAction(string gameAppStoreUrl);
	}
}
