/*
 * Stores the latest button and axis inputs in inspector-visible fields and logs each change. Each
 * public setter stores its value and then calls a private handler, which writes one Debug.Log
 * line. The axis setters clamp to -1..1, matching the Range attributes. Start resets every field
 * to false or zero, so inspector values set before play are overwritten.
 */
using UnityEngine;

public class KinectActionMapping : MonoBehaviour
{
	[Header("Buttons")]
	[SerializeField]
	private bool inputTakeOff;
	[SerializeField]
	private bool inputClaim;
	[SerializeField]
	private bool inputJump;
	[SerializeField]
	private bool inputGrab;
	
	[Header("Axes")]
	[Range(-1.0f, 1.0f)]
	[SerializeField]
	private float inputAcceleration;
	[Range(-1.0f,1.0f)]
	[SerializeField]
	private float inputRotation;
	
	public void Start()
	{
		inputTakeOff = false;
		inputClaim = false;
		inputJump = false;
		inputGrab = false;
		
		inputAcceleration = 0.0f;
		inputRotation = 0.0f;
	}
	
	/// <summary>
	/// Logs on every call, even when the value is unchanged.
	/// </summary>
	public void SetTakeOff(bool isTakeOff)
	{
		inputTakeOff = isTakeOff;
		HandleTakeOff(inputTakeOff);
	}
	
	public void SetClaim(bool isClaim)
	{
		inputClaim = isClaim;
		HandleClaim(inputClaim);
	}
	
	public void SetJump(bool isJump)
	{
		inputJump = isJump;
		HandleJump(inputJump);
	}
	
	public void SetGrab(bool isGrab)
	{
		inputGrab = isGrab;
		HandleGrab(inputGrab);
	}
	
	public void SetAcceleration(float accel)
	{
		// Out-of-range input is clamped rather than rejected. For example, 1.7 is stored and
		// logged as 1.
		inputAcceleration = Mathf.Clamp(accel, -1f, 1f);
		HandleAcceleration(inputAcceleration);
	}
	
	public void SetRotation(float rotation)
	{
		inputRotation = Mathf.Clamp(rotation, -1f, 1f);
		HandleRotation(inputRotation);
	}

	private void HandleTakeOff(bool isTakeOff)
	{
		if (isTakeOff)
		{
			Debug.Log("Take Off - [ON]");
		}
		else
		{
			Debug.Log("Take Off - [OFF]");
		}	
	}
	
	private void HandleClaim(bool isClaim)
	{
		if (isClaim)
		{
			Debug.Log("Claim - [ON]");
		}
		else
		{
			Debug.Log("Claim - [OFF]");
		}
	}
	
	private void HandleJump(bool isJump)
	{
		if (isJump)
		{
			Debug.Log("Jump - [ON]");
		}
		else 
		{
			Debug.Log("Jump - [OFF]");
		}
	}
	
	private void HandleGrab(bool isGrab)
	{
		if (isGrab)
		{
			Debug.Log("Grab - [ON]");
		}
		else
		{
			Debug.Log("Grab - [OFF]");
		}
	}
	
	private void HandleAcceleration(float accel)
	{
		Debug.Log("Acceleration : " + accel);
	}
	
	private void HandleRotation(float rotation)
	{
		Debug.Log("Rotation : " + rotation);
	}
}
