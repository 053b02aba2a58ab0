/*
 * Measures a touch swipe as the offset from a remembered start point and returns its unit
 * direction, or zero while the offset is inside the dead zone. StartSwipeZone must set the origin
 * before GetSwipeInfos. TranslateHorizontal moves only the origin's x.
 */
using UnityEngine;

public class YRSwipeZone {
	[SerializeField] protected Vector2 startSwipePosition;
	[SerializeField] protected Vector2 currentSwipePosition;
	public Vector2  currentSwipeDirection;
	[SerializeField] protected float deadZone;

	public YRSwipeZone(float deadZone){
		this.deadZone = deadZone;
	}

	public void StartSwipeZone(Touch touchInfos){
		startSwipePosition = touchInfos.position;
	}

	public void TranslateHorizontal(Touch touchInfos){
		startSwipePosition.x = touchInfos.position.x;
	}
	
	public void ResetSwipeZone(){
		startSwipePosition		= Vector2.zero;
		currentSwipePosition	= Vector2.zero;
		currentSwipeDirection	= Vector2.zero;
	}
	
	public void ConfigSwipeZone(float deadZone){
		this.deadZone = deadZone;
	}
	
	public Vector2 GetSwipeInfos(Touch touchInfos){
		ComputeSwipeDirection( touchInfos.position );

		return ( CheckDeadZone() ) ? currentSwipeDirection.normalized : Vector2.zero;
	}
	
	protected void ComputeSwipeDirection(Vector2 position){
		currentSwipePosition 	= position;
		currentSwipeDirection 	= currentSwipePosition - startSwipePosition;  
	}
	
	protected bool CheckDeadZone(){
		// Squared lengths are compared to avoid a square root. With deadZone 10, an offset of
		// (6,8) gives 100, which is not above 100, so the swipe still reads as zero.
		return ( currentSwipeDirection.sqrMagnitude > ( deadZone * deadZone ) );
	}  
}
