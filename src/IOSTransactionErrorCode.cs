/// <summary>
/// Transaction error codes numbered 0 to 5, with SKErrorUnknown as the zero default.
/// </summary>
public enum IOSTransactionErrorCode {
		SKErrorUnknown							= 0,
		SKErrorClientInvalid 					= 1,
		SKErrorPaymentCancelled 				= 2,
		SKErrorPaymentInvalid 					= 3,
		SKErrorPaymentNotAllowed 				= 4,
		SKErrorStoreProductNotAvailable 	    = 5
		
		
	};
