using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Downloads an address with WWW in a coroutine and hands the result to a callback.
/// </summary>
public class SimpleDownloader : Singleton<SimpleDownloader>
{
	public delegate void callback(WWW _data);
	
	public void Load(string _url, callback _callback)
	{
		StartCoroutine(Download(new WWW(_url), _callback));
	}
	
	public void Load(string _url, WWWForm _form, callback _callback)
	{
		StartCoroutine(Download(new WWW(_url, _form), _callback));
	}
	
	/// <summary>
	/// Gives the downloaded image; on an error nothing is called back.
	/// </summary>
	public void GetImageFromURL(string _url, Action<Texture> _callback)
	{
		Load(_url, delegate(WWW _data) {
			if (_data != null)
				_callback(_data.texture);
		});
	}
	
	/// <summary>
	/// On an error the callback gets null (ISCommunity tests for it).
	/// </summary>
	protected IEnumerator Download(WWW _www, callback _callback)
	{
		yield return _www;
		
		if (!string.IsNullOrEmpty(_www.error))
		{
			Debug.LogWarning("[SimpleDownloader] Error while loading " + _www.url + ": " + _www.error);
			_callback(null);
		}
		else
		{
			_callback(_www);
		}
	}
}
