/*
 * Reports in-app purchases to a payment validation server. The constructor picks the store
 * endpoint once from the running platform and a dev flag. SaveBankTransaction posts the purchase
 * as a form through SimpleDownloader, and SaveBankTransaction_callback only logs the status and
 * message it gets back.
 */
using UnityEngine;

public class ISCommunity 
{
	// ------------------------------------------------------------------------------
	// CONSTRUCTOR & FIELDS
	// ------------------------------------------------------------------------------
	
	protected string __bankValidationURL = string.Empty;
	
	public ISCommunity(bool _isDev = false)
	{
		// Resolved once here; on platforms other than iPhone and Android it is empty, so every
		// later SaveBankTransaction call just logs and returns.
		__bankValidationURL = GetBankValidationURL(_isDev);
	}
	
	
	// ------------------------------------------------------------------------------
	// BANK VALIDATION METHODS
	// ------------------------------------------------------------------------------
	
	protected static string BANK_VALIDATION_URL_GOOGLEPLAY_DEV = "http://dev.payments.example:9696/app_dev.php/bank/googlePlayStore/journey/bodyboard/callback";
	protected static string BANK_VALIDATION_URL_GOOGLEPLAY_PROD = "http://bank.payments.example/bank/googlePlayStore/journey/bodyboard/callback";
	protected static string BANK_VALIDATION_URL_IOS_DEV = "http://dev.payments.example:9696/app_dev.php/bank/appStore/journey/bodyboard/callback";
	protected static string BANK_VALIDATION_URL_IOS_PROD = "http://bank.payments.example/bank/appStore/journey/bodyboard/callback";
	
	public void SaveBankTransaction(string _userId, int _reward, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "", string _moreParam3 = "")
	{
		if(__bankValidationURL == string.Empty)
		{
			Debug.Log("[ISCOMMUNITY] Bank Validation: ERROR: URL is empty");
			return;
		}
	
        WWWForm form = new WWWForm();
        form.AddField("user_id", _userId);
		// float.ToString uses the current culture, so 4.99 may be sent as "4,99" under some device
		// locales.
		form.AddField("payout", _totalPaid.ToString());
		
		form.AddField("reward", _reward.ToString());
		
		form.AddField("currency", _currency);
		
		// The two extra parameters mean different things per store: on iPhone they are the local
		// price and the receipt, elsewhere the billing data and its signature.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			form.AddField("local_payout", _moreParam1);
			form.AddField("receipt", _moreParam2);
		}
		else
		{
			form.AddField("billing", _moreParam1);
			form.AddField("signature", _moreParam2);
		}
		
        Debug.Log("[ISCOMMUNITY] Bank Validation: Query sent to " + __bankValidationURL); 
		SimpleDownloader.Instance.Load(__bankValidationURL, form, new SimpleDownloader.callback (SaveBankTransaction_callback));
	}
	
	public void SaveBankTransaction_callback(WWW _data)
	{
		if(_data != null)
		{
			int status = 0;
			string message = "NO MESSAGE";
			
			// status and message keep their start values, 0 and "NO MESSAGE", unless GetField
			// fills them; the result is only logged, never returned to the caller.
			JSONObject d = JSONObject.Create(_data.text);
			d.GetField(ref status, "status");
			d.GetField(ref message, "message");
			
			Debug.Log("[ISCOMMUNITY] Bank Validation: return raw=" + _data.text);
			Debug.Log("[ISCOMMUNITY] Bank Validation: return=" + status.ToString() + " + message=" + message);
		}
		else
		{
			Debug.Log("[ISCOMMUNITY] Bank Validation: ERROR: Server return is null");
		}
	}
	
	protected string GetBankValidationURL(bool _isDev = false)
	{
		// Editor and desktop builds match neither branch and get an empty URL.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return (_isDev ? BANK_VALIDATION_URL_IOS_DEV : BANK_VALIDATION_URL_IOS_PROD);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			return (_isDev ? BANK_VALIDATION_URL_GOOGLEPLAY_DEV : BANK_VALIDATION_URL_GOOGLEPLAY_PROD);
		}
		
		return string.Empty;
	}
}
