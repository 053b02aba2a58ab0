/*
 * Unity component whose Start does nothing and which holds no state.
 */
using UnityEngine;

public class UserBalanceUpdater : MonoBehaviour
{

	void Start ()
	{
	}
}
