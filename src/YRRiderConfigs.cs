using UnityEngine;

/// <summary>
/// Scene holder of the rider's outfit components: the outfit handler (shop items), the legacy
/// texture mapping and the material switcher (silhouette colour). The scene wires the fields;
/// any left unset is looked up on this object and its children in Awake.
/// </summary>
public class YRRiderConfigs : MonoBehaviour
{
	private static YRRiderConfigs mInstance;

	public YRRiderOutfitHandler outfit;
	public YROutfitMapping outfitOLD;
	public MaterialSwitcher materialSwitcher;

	/// <summary>
	/// Uses the scene instance if one exists, otherwise adds the component to a GameObject named
	/// after the class, creating that object if needed; a created one has no outfit components.
	/// </summary>
	public static YRRiderConfigs Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(YRRiderConfigs)) as YRRiderConfigs;
				if (mInstance == null)
				{
					string className = typeof(YRRiderConfigs).ToString();

					GameObject obj = GameObject.Find(className);
					if (obj == null)
					{
						obj = new GameObject();
						obj.name = className;
					}

					mInstance = obj.AddComponent<YRRiderConfigs>();
				}
			}
			return mInstance;
		}
	}

	void Awake()
	{
		if (outfit == null)
		{
			outfit = GetComponentInChildren<YRRiderOutfitHandler>();
		}
		if (outfitOLD == null)
		{
			outfitOLD = GetComponentInChildren<YROutfitMapping>();
		}
		if (materialSwitcher == null)
		{
			materialSwitcher = GetComponentInChildren<MaterialSwitcher>();
		}
	}
}
