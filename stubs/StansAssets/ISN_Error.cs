// Stand-in for Stan's Assets iOS Native's ISN_Error (a StoreKit error): its code and description.
public class ISN_Error
{
	public ISN_Error(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public int code { get; private set; }

	public string description { get; private set; }
}
