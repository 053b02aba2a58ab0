/*
 * Each frame, moves this object to the mouse position converted to world space by a copy of the
 * main camera, shifted left by 9 and down by the texture height plus 1.5.
 */
using UnityEngine;

public class CustomMouseCursor : Singleton<CustomMouseCursor> {

	public Texture2D 		m_CustomCursorTexture;
	protected GameObject 	m_CustomCursorGameObject;
	protected Vector2 m_Offset = new Vector2(9f, 1.5f);

	protected float cursorSizeX;
	protected float cursorSizeY;

	public Camera m_TargetCamera;

	void Awake()
	{
		m_CustomCursorGameObject = transform.Find("Sprite - Custom Cursor").gameObject;

		if (m_CustomCursorTexture != null)
		{
			cursorSizeX = m_CustomCursorTexture.width;
			cursorSizeY = m_CustomCursorTexture.height;
		}

		if (m_CustomCursorTexture == null)Debug.LogWarning("NO TEXTURE FOUND");

		m_TargetCamera = Instantiate(Camera.main);
	}

	void Start () {
	}

	void Update () {

		//screen position คือ World position 
		Vector3 screenPosition = m_TargetCamera.ScreenToWorldPoint(Input.mousePosition);
		screenPosition.x -= m_Offset.x;
		// The texture must be assigned or this line throws; a texture 32 pixels high lowers the
		// position by 33.5 world units.
		screenPosition.y -= m_CustomCursorTexture.height + m_Offset.y;

		screenPosition.z = m_TargetCamera.transform.position.z + 10f;
		transform.position = screenPosition;
	}

	public void ShowCustomCursor()
	{
	}

	public void HideCustomCursor()
	{
	}
}
