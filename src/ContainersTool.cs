/*
 * Extension method that shuffles a list in place with a Fisher–Yates pass drawing from
 * cryptographic random bytes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
using System.Security.Cryptography;

public static class ContainersTool
{
	
	/// <summary>
	/// Shuffles the specified list.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)  
	{  
		RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
		    int n = list.Count;  
	    while (n > 1) {  
			
			byte[] box = new byte[1];
			do {
				provider.GetBytes(box);
			}
			while (!(box[0] < n * (System.Byte.MaxValue/ n)));  
			int k = (box[0] % n);
	 		n--;  
	    	T value = list[k];  
	    	list[k] = list[n];  
	    	list[n] = value;  
	    }  
	}
}
