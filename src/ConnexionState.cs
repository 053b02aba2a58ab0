/*
 * IsOnline returns a stored flag that this class never changes from true, while IsOnlineNow checks
 * internetReachability on each call and returns false only for NotReachable.
 */
using UnityEngine;

public class ConnexionState : MonoBehaviour {

	static bool m_IsOnline = true;

	public static bool IsOnline
	{
		get{ return m_IsOnline;}
	}

	public static bool IsOnlineNow()
	{
		bool b = false;
		if (Application.internetReachability != NetworkReachability.NotReachable)
			b = true;

		return b;
	}
}
