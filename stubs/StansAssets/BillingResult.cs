// Stand-in for Stan's Assets Android Native's BillingResult (a Google Play billing answer): its response code
// (0 is success), message and the purchase concerned, if any.
public class BillingResult
{
	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public int response { get; private set; }

	public string message { get; private set; }

	public GooglePurchaseTemplate purchase { get; private set; }

	public bool isSuccess
	{
		get { return response == 0; }
	}
}
