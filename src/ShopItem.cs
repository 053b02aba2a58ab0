/*
 * Displays one shop product as a card with its localized title, a 3D model placed under a
 * mesh-center transform, a brand logo and one of four price badges. Awake caches the child objects
 * by path. Start hides every badge and clears the selection. SetShopProductToDisplay fills the
 * card and schedules the price badge to be chosen half a second later. While rotation is enabled,
 * FixedUpdate spins the model, and clicking the card hands it to the quiver screen as the selected
 * item.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour 
{
	// Data
	private ShopProduct m_ShopProduct;

	// Labels for nicknames and scores
	private UILabel m_ItemTitleLabel;
	private UILabel m_ItemDescriptionLabel;
	private UILocalize m_ItemTitleLocalize;
	private UILocalize m_ItemDescriptionLocalize;
	private UISprite m_ItemSprite;
	private UITexture m_BrandLogoTexture;
	private GameObject m_SelectedEffect;
	
	// Mesh center - parent of what will be our new boards
	private Transform m_MeshCenter;

	// Price labels
	private GameObject m_ItemPriceNormal;
	private UILabel   m_ItemPriceNormalLabel;
	private GameObject m_ItemPriceFree;
	private GameObject m_ItemPriceOwned;
	private GameObject m_ItemPriceEquipped;

	// Rotation management for selected item ?
	private bool m_EnableMeshRotation = false;

	public ShopProduct ShopProduct
	{
		get { return m_ShopProduct; }
	}

	// Add some color and whatever
	protected bool m_IsSelected;
	public bool IsSelected
	{
		get { return m_IsSelected; }
	}

	
	void Awake() 
	{
		m_ItemTitleLocalize = transform.Find("Label - Item Title").GetComponent<UILocalize>();
		m_ItemDescriptionLocalize = transform.Find("Label - Item Description").GetComponent<UILocalize>();

		m_ItemTitleLabel = transform.Find("Label - Item Title").GetComponent<UILabel>();
		m_ItemDescriptionLabel = transform.Find("Label - Item Description").GetComponent<UILabel>();
		m_ItemSprite = transform.Find("Sprite - Item Image").GetComponent<UISprite>();
		m_BrandLogoTexture = transform.Find("Texture - Brand Logo").GetComponent<UITexture>();

		m_SelectedEffect = transform.Find("Sprite - Selected Background").gameObject;
		if (m_SelectedEffect == null) Debug.LogError("Error getting component");

		m_MeshCenter = transform.Find("Transform - Mesh Center").transform;
		if (m_MeshCenter == null) Debug.LogError("Error getting component");

		m_ItemPriceNormal = transform.Find("Price Display Normal").gameObject;
		if (m_ItemPriceNormal == null) Debug.LogError("Error getting component");

		m_ItemPriceNormalLabel = transform.Find("Price Display Normal/Label - Price").GetComponent<UILabel>();
		if (m_ItemPriceNormalLabel == null) Debug.LogError("Error getting component");

		m_ItemPriceFree = transform.Find("Price Display Free").gameObject;
		if (m_ItemPriceFree == null) Debug.LogError("Error getting component");

		m_ItemPriceOwned = transform.Find("Price Display Owned").gameObject;
		if (m_ItemPriceOwned == null) Debug.LogError("Error getting component");

		m_ItemPriceEquipped = transform.Find("Price Display Equipped").gameObject;
		if (m_ItemPriceEquipped == null) Debug.LogError("Error getting component");
	}
	
	void Start()
	{
		ToggleSelected(false);
		m_ItemPriceFree.SetActive(false);
		m_ItemPriceNormal.SetActive(false);
		m_ItemPriceOwned.SetActive(false);
		m_ItemPriceEquipped.SetActive(false);
	}


	void FixedUpdate()
	{
		if (m_EnableMeshRotation)
		{
			// Turns 1.5 degrees about the local y axis per physics step; at a 0.02 s fixed step
			// that is 75 degrees per second.
			m_MeshCenter.Rotate(0, 1.5f, 0); 
		}
	}
	
	// Reset the mesh to the resting position
	public void ResetMeshRotation()
	{
		m_MeshCenter.localRotation = Quaternion.identity;
		m_EnableMeshRotation = false;
	}

	public void ResumeMeshRotation()
	{
		// Returning to the rest pose first means each resumed spin starts from the same angle.
		ResetMeshRotation();
		m_EnableMeshRotation = true;
	}

	public void PauseMeshRotation()
	{
		ResetMeshRotation();
		m_EnableMeshRotation = false;
	}

	// Set what this item displays
	public void SetShopProductToDisplay(ShopProduct product)
	{
		m_ShopProduct = product;

		m_ItemTitleLocalize.key = product.Name;
		m_ItemTitleLocalize.Localize();

		m_ItemDescriptionLocalize.key = string.Empty;
		m_ItemDescriptionLocalize.Localize();

		
		GameObject prefab = QuiverAssetManager.GetPrefabFromProduct(product);
		
		// Local scale and position are read before reparenting and written back afterwards, so the
		// model keeps its own offset and size relative to the mesh center rather than its previous
		// world placement.
		Vector3 prefabScale = prefab.transform.localScale;
		Vector3 prefabPosition = prefab.transform.localPosition;
		
		prefab.transform.parent = m_MeshCenter.transform;
		prefab.transform.localPosition = prefabPosition;
		prefab.transform.localScale = prefabScale;
		
		// The prefab needs a MeshPrefab component to receive the product's texture.
		prefab.GetComponent<MeshPrefab>().SetTexture(QuiverAssetManager.GetTextureFromId(product.TextureId));

		m_BrandLogoTexture.mainTexture = QuiverAssetManager.GetBrandTexture(product.BrandId);

		// Try to update price display with delay
		InvokeRepeating("TrySetPriceToDisplay", 0.5f, 0.5f);
	}

	/// <summary>
	/// Shows exactly one badge, checked in this order: equipped, then owned, then free when the
	/// price is 0, otherwise the normal badge with the price as text. An equipped item therefore
	/// never shows as merely owned. The repeat is cancelled at the end of the first pass whichever
	/// branch ran, so the badge is set once per call of SetShopProductToDisplay.
	/// </summary>
	public void TrySetPriceToDisplay()
	{
			
		// Reset
		m_ItemPriceFree.SetActive(false);
		m_ItemPriceNormal.SetActive(false);
		m_ItemPriceOwned.SetActive(false);
		m_ItemPriceEquipped.SetActive(false);
		
		// Set Price
		if (GameManager.Instance.IsUserUsesQuiverItem(m_ShopProduct.Id))
		{
			m_ItemPriceEquipped.SetActive(true);
		}
		else if (GameManager.Instance.IsUserOwnsQuiverItem(m_ShopProduct.Id))
		{
			m_ItemPriceOwned.SetActive(true);
		}
		else if (m_ShopProduct.Price == 0)
		{
			m_ItemPriceFree.SetActive(true);
		}
		else
		{
			m_ItemPriceNormalLabel.text = m_ShopProduct.Price.ToString();
			m_ItemPriceNormal.SetActive(true);
		}

		// Stop looping if price has been set
		CancelInvoke("TrySetPriceToDisplay");
	}

	// Display state
	public void ToggleSelected(bool state)
	{
		// Only the highlight background and the flag change; the mesh rotation is controlled
		// separately.
		m_SelectedEffect.SetActive(state);
		m_IsSelected = state;
	}

	// POINTER event
	public void OnClick()
	{
		// Click handler: the quiver screen receives this item as the new selection before the
		// button sound plays.
		UIScreenQuiver.Instance.SetSelectedShopItem(this);
		SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);
	}
}
