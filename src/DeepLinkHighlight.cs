using UnityEngine;

/// <summary>
/// A highlight drawn over a button that a deep link or a tutorial points at. It registers with
/// DeepLinkManager.Highlights when it wakes, starts hidden, and shows by activating its object.
/// </summary>
public class DeepLinkHighlight : MonoBehaviour
{
	// The buttons a highlight can belong to
	public enum Element
	{
		Login_To_WorldMap,
		WorldMap_To_Quiver,
		RegionBackButton,
		Tricks,
	}

	public Element ParentedElement;

	void Awake()
	{
		DeepLinkManager.Highlights.Add(this);
		Hide();
	}

	void OnDestroy()
	{
		DeepLinkManager.Highlights.Remove(this);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
