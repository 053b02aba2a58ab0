/*
 * Each frame moves this object along the line from m_Start to m_End by the balance, clamped to 0
 * to 1, keeping its own z. For example, balance 0.25 between x 0 and x 8 gives x 2.
 */
using UnityEngine;

public class UI_BalanceCursor : MonoBehaviour
{
	//
	// Members
	//
	protected float	m_Balance;
	public Transform m_Start;
	public Transform m_End;
	
	//
	// Accessors
	//
	public float Balance
	{
		get {
			return m_Balance;
		}
		set {
			m_Balance = Mathf.Clamp(value, 0.0f, 1.0f);
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		GetBalance();
		transform.position = ComputePosition();
	}
	
	void GetBalance()
	{
        Balance = GameplayManager.Instance.CurrentBalance;
	}
	
	Vector3 ComputePosition()
	{
		Vector3 ret;
		
		Vector3 vec = m_End.position - m_Start.position;
		
		ret = vec * m_Balance;
		
		ret = m_Start.position + ret;
        ret.z = transform.position.z;
		
		return ret;
	}
}
