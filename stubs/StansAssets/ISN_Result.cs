// Stand-in for Stan's Assets iOS Native's ISN_Result (a StoreKit call's outcome): success, or the error.
public class ISN_Result
{
	public ISN_Result(bool isSucceeded, ISN_Error error = null)
	{
		IsSucceeded = isSucceeded;
		this.error = error;
	}

	public bool IsSucceeded { get; private set; }

	public ISN_Error error { get; private set; }
}
