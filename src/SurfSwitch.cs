/*
 * Switches between a surf version and a bodyboard version of an object by activating one and
 * deactivating the other, starting on the surf version; both actions do nothing unless both
 * objects are assigned.
 */
using UnityEngine;

public class SurfSwitch : MonoBehaviour {

	public GameObject m_BodyboardVersion;
	public GameObject m_SurfVersion;

	// Use this for initialization
	void Start () {

		SurfAction();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public virtual void SurfAction()
	{
		if(m_BodyboardVersion != null && m_SurfVersion != null)
		{
			m_BodyboardVersion.SetActive(false);
			m_SurfVersion.SetActive(true);
		}		
	}

	public virtual void BodyBoardAction()
	{
		if(m_BodyboardVersion != null && m_SurfVersion != null)
		{
			m_BodyboardVersion.SetActive(true);
			m_SurfVersion.SetActive(false);
		}		
	}

}
