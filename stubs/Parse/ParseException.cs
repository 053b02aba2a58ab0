// Stand-in for the Parse SDK's ParseException (an error of the backend server): its code says what failed,
// ObjectNotFound when a query matched nothing.
using System;

namespace Parse
{
	public class ParseException : Exception
	{
		public enum ErrorCode
		{
			ObjectNotFound = 101
		}

		internal ParseException(ErrorCode code, string message)
			: base(message)
		{
			Code = code;
		}

		public ErrorCode Code { get; private set; }
	}
}
