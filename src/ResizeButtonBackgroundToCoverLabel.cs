/*
 * Sizes a sliced background sprite to enclose its sibling label, then adds a widget collider. It
 * runs in Start, OnEnable and the first Update, after which the component destroys itself.
 */
using UnityEngine;

public class ResizeButtonBackgroundToCoverLabel : MonoBehaviour 
{

	public static float Margin = 5f;
	
	private UILabel m_Label; 
	private UISlicedSprite m_Background;
	
	void Awake()
	{
		m_Label = transform.Find("Region Name").GetComponent<UILabel>(); 
		m_Background = transform.Find("Background").GetComponent<UISlicedSprite>(); 	
	}
	
	void Start()
	{
		ResizeBackground();
	}
	
	void OnEnable()
	{
		ResizeBackground();
	}
		
	void Update()
	{
		ResizeBackground();
		Destroy(this); 
	}
	
	public void ResizeBackground()
	{
		Transform spriteTrans = m_Background.transform; 
		
		Vector3 spriteNewScale = m_Label.transform.localScale;
		Transform labelTrans = m_Label.transform; 
		Vector3 labelLocalPosition = labelTrans.localPosition; 
		Vector3 labelScale = labelTrans.localScale; 
		
		spriteNewScale = m_Label.relativeSize; 
		spriteNewScale.x *= labelScale.x; 
		spriteNewScale.y *= labelScale.y; 
		
		// The width adds both side borders, twice the label's inset past the left border, and
		// Margin. For example, a label 80 wide at x 15 with 10-pixel borders gives 80+10+10+10+5 =
		// 115.
		spriteNewScale.x += m_Background.border.x + m_Background.border.z + (labelLocalPosition.x - m_Background.border.x) * 2 + Margin; 
		spriteNewScale.y += m_Background.border.y + m_Background.border.w + (-labelLocalPosition.y - m_Background.border.y) * 2 + Margin;
		spriteNewScale.z = 1f;
		
		spriteTrans.localScale = spriteNewScale; 

		NGUITools.AddWidgetCollider(gameObject);

	}
	
	
}
