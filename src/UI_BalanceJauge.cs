using UnityEngine;

/// <summary>
/// Keeps a clamped 0..1 copy of the gameplay balance each frame.
/// </summary>
public class UI_BalanceJauge : MonoBehaviour
{
	//
	// Members
	//
	protected float	m_Balance;
	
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
	}
	
	void GetBalance()
	{
		Balance = GameplayManager.Instance.CurrentBalance;
	}
}
