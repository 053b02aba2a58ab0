using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Swrve.REST
{

	/// <summary>
	/// This interface abstracts away the details of how the network is accessed. The simplest way to
	/// implement this is to create a class that just passes all the requests along to the unity www class.
	/// 
	/// It may also be the case that for editor integration testing, and since the unity www class
	/// doesn't have it's own mock implementation, that we'd like to have a fake implementation that
	/// returns a guaranteed set of responses.
	/// </summary>
	public interface IRESTClient {
	    
		/// <summary>
		/// Abstracts away the implementation of the http get.
		/// This method is implemented as a coroutine, <link>http://docs.unity3d.com/Documentation/ScriptReference/Coroutine.html</link>
		/// The listener is notified when the request completes.
		/// </summary>
		/// <returns>enumerator to be used by a coroutine.</returns>
		/// <param name="url"></param>
		/// <param name="listener"></param>
		IEnumerator Get(string url, System.Action<RESTResponse> listener);

		/// <summary>
		/// Similar to the get method, this method implements a http post
		/// </summary>
		/// <returns>The post.</returns>
		/// <param name="encodedData">Encoded data.</param>
		/// <param name="headers">Headers.</param>
		/// <param name="listener">Listener.</param>
		IEnumerator Post(string url, byte[] encodedData, Dictionary<string, string> headers, System.Action<RESTResponse> listener);
	}
}
