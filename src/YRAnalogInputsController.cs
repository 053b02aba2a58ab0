/*
 * Tracks at most one finger on each half of the screen from Unity touches and turns a trick touch
 * into an eight-way swipe. A touch that begins on a free half claims that half's finger id. On
 * standardSide, left touches start and end tricks, and right touches start them only when no left
 * finger is held. Otherwise, right touches start and end them. Ending a trick asks YRSwipeZone for
 * the swipe vector, classifies it, and sends the result to InputManager and both indicators. Every
 * began, moved or ended touch also resends the accelerate flag.
 */
using UnityEngine;


public class YRAnalogInputsController : MonoBehaviour {

	
	public bool standardSide = true;

	public int leftFingerId = - 1;
	public int rightFingerId = - 1;
	
	protected YRSwipeZone swipeZone;
	
	public YRSwipeDirection swipeDirection;
	public GameObject SwipeTrickZone;
	private bool inTrickZone;
	
	public YRSwipeIndicator leftSwipeIndicator;
	public YRSwipeIndicator rightSwipeIndicator;
	

	public bool touchAccel;
	
	public YRGameplayInputLayout visualButtons;
	public YRGameplayInputLayout visualButtonsL;
	
	void Awake()
	{
		standardSide = true;

		leftFingerId = - 1;
		rightFingerId = - 1;
		
		// The zone receives 1% of the screen width in pixels, for example 19.2 on a 1920-wide
		// screen.
		swipeZone = new YRSwipeZone(0.01f * Screen.width);
		swipeDirection = YRSwipeDirection.NONE;
		
		touchAccel = true;
		
		leftSwipeIndicator.Init();
		rightSwipeIndicator.Init();
	}
	

	
	void Update()
	{
		UpdateTouches();
	}
	
	public void  UpdateTouches(){
		
		// Stationary and Canceled phases match no branch, so only Ended frees a claimed finger id.
		foreach (Touch touch in Input.touches) 
		{
			//Phase Began
			if(touch.phase == TouchPhase.Began)
			{
				Vector2 pos = GetScreenPosition(touch.position);
				if(IsLeftScreenSide(pos))
				{
					// A value of -1 means the side is free. A second finger on an occupied side is
					// ignored.
					if(leftFingerId == -1) BeginLeftTouch(touch);
				} else {
					
					if(rightFingerId == -1 ) BeginRightTouch(touch); 
					
				}
				SendToInputManager();
			}
			
			//Phase Moved
			if(touch.phase == TouchPhase.Moved)
			{
				if(touch.fingerId == leftFingerId){
					MoveLeftTouch(touch);
				} else
				if(touch.fingerId == rightFingerId){
					MoveRightTouch(touch);
				}
				SendToInputManager();
			}
				
			//Phase Ended
			if(touch.phase == TouchPhase.Ended)
			{
				if(touch.fingerId == leftFingerId){
					EndLeftTouch(touch);
				} else
				if(touch.fingerId == rightFingerId){
					EndRightTouch(touch);
				}
				SendToInputManager();
			}
		}
		
	}
	
	private void SendToInputManager()
	{
		InputManager.Instance.SetAccelerate(touchAccel);
	}
	

	private Vector2 GetScreenPosition(Vector2 position)
	{
		// For example, pixel (480, 540) on a 1920x1080 screen becomes (-0.5, 0).
		return new Vector2( (position.x/Screen.width - 0.5f)*2.0f, (position.y/Screen.height -0.5f)*2.0f );
	}

	public bool IsLeftScreenSide(Vector2 position)
	{
		return (position.x) < 0.0f;
	}
	public bool IsRightScreenSide(Vector2 position)
	{
		return (position.x) > 0.5f;
	}


	public void  BeginLeftTouch(Touch touch){
		
		leftFingerId = touch.fingerId;
		if(standardSide){
			// This uses raw pixel x. Any left-half touch is below 80% of the width, so on
			// standardSide every left touch starts a trick.
			if(touch.position.x < Screen.width * 0.8f ){
				inTrickZone = true;
				StartTrick(touch);
			}
		}

	}
	
	public void MoveLeftTouch(Touch touch){
		
	}
	
	public void EndLeftTouch(Touch touch){

		if(standardSide){
			EndTrick(touch);
		
		}
		leftFingerId = - 1;

	}
	

	
	public void BeginRightTouch(Touch touch){
	
		
		rightFingerId = touch.fingerId;
	
		if(standardSide){
			
			// Only right touches between 50% and 80% of the width, with no left finger held, start
			// a trick here.
			if(leftFingerId == -1 && touch.position.x < Screen.width * 0.8f ){
				
				inTrickZone = true;
				StartTrick(touch);
				
			}
		} else {
			
			if(touch.position.x < Screen.width * 0.8f ){
				
				inTrickZone = true;
				
				StartTrick(touch);
			} 

		}
		

	}
	
	public void MoveRightTouch(Touch touch){
		
	}
	
	public void EndRightTouch(Touch touch){
	
		if(standardSide){
		} else {

			EndTrick(touch);
		}
		rightFingerId = - 1;
	}
	
	protected void StartTrick(Touch touch)	{
		Debug.Log("Start Trick");
		swipeZone.StartSwipeZone(touch);
	}
	
	protected void EndTrick(Touch touch)
	{
		Debug.Log("End Trick");
		// The flag stops a swipe being sent when no trick was started, and it clears after one
		// use.
		if(inTrickZone)	{
			ConvertDirectionToSwipe(swipeZone.GetSwipeInfos(touch));
			
			inTrickZone = false;
		}
	}
	
	
	public YRSwipeDirection ConvertDirectionToSwipe(Vector2 direction)
	{
		
		if(direction == Vector2.zero)
		{
			swipeDirection = YRSwipeDirection.NONE;
		}else {
			
			// For example, (3, 3) normalizes to about (0.707, 0.707): E is 0.707, which is not
			// above 0.92, N is positive and E is above 0.38, giving NE. (0, -2) gives E = 0 and N
			// = -1, giving S.
			direction.Normalize();
			
			//	W _ E
			float E = Vector2.Dot(direction, Vector2.right);
			if(E>0.92f){
				swipeDirection = YRSwipeDirection.E;
			}
			else if(E <- 0.92f)
			{
				
				swipeDirection = YRSwipeDirection.W;
				
			}			else {
				
				float N = Vector2.Dot(direction, Vector2.up);
				if(N>0){
					//	 NE N NW
					if(E>0.38f){
						
						swipeDirection = YRSwipeDirection.NE;
						
					}else if(E < -0.38f){
						
						swipeDirection = YRSwipeDirection.NW;
						
					} else {
						swipeDirection = YRSwipeDirection.N;
						
					}
				}else {
					// 	SW S SE
					if(E>0.38f){
						
						swipeDirection = YRSwipeDirection.SE;
						
					}else if(E < -0.38f){
						
						swipeDirection = YRSwipeDirection.SW;
						
					}else {
						
						swipeDirection = YRSwipeDirection.S;
						
					}
					
				}
			}
			
		}
		
		// NONE is sent as well, and both indicators blink whichever side the trick came from.
		InputManager.Instance.SetSwipe(swipeDirection);
		leftSwipeIndicator.Blink(swipeDirection);
		rightSwipeIndicator.Blink(swipeDirection);

		return swipeDirection;
	}
	
}
