/*
 * Shows and hides a layout by toggling its own GameObject active.
 */
using UnityEngine;

public class YRInputlayout : MonoBehaviour
{
	private GameObject myGameObject;

	public void Awake()
	{
		CheckMyGameObject ();
	}

	public void Show()
	{
		CheckMyGameObject();	
		myGameObject.SetActive( true);
	}

	public void Hide()
	{
		CheckMyGameObject();
		myGameObject.SetActive( false);
	}

	/// <summary>
	/// Unity does not run Awake on an inactive object, so Show and Hide fill the cache themselves
	/// when needed.
	/// </summary>
	private void CheckMyGameObject()
	{
		if (myGameObject == null)
		{
			myGameObject = gameObject;
		}
	}
}
