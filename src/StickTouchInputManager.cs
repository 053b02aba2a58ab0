/*
 * Turns screen touches, or the left mouse button on other platforms, into a virtual-stick
 * direction and an eight-way swipe gesture. Each frame Update reads the input and sorts touches by
 * screen zone into a left and a right side, and inverseSide decides which side steers and which
 * side swipes. The stick offset from its origin becomes stickDirection, with a length of at most
 * 1, and the swipe offset is classified into lastSwipe. Releasing the swipe side passes lastSwipe
 * to ActiveGesture, which updates the label and the target colour, and CheckGestureTime clears the
 * active swipe two seconds after the last one. stickTouch and trickTouch are set to -1 when no
 * input drives them, and that value makes UpdateDirection and UpdateGesture output zero.
 */
using UnityEngine;

public class StickTouchInputManager : MonoBehaviour, IYRTouchInputManager
{
	public enum MouseMode
	{
		None,
		Stick,
		Gestures
	}

	private static StickTouchInputManager mInstance;
	public static StickTouchInputManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				// An instance already in the scene is preferred; a GameObject named after the
				// class is looked up or created only when none exists.
				mInstance = FindObjectOfType(typeof(StickTouchInputManager)) as StickTouchInputManager;
				if (mInstance == null)
				{
					string className = typeof(StickTouchInputManager).ToString();

					GameObject obj = GameObject.Find(className);
					if (obj == null)
					{
						obj = new GameObject();
						obj.name = className;
					}

					// With no joystick to move, the one made here stays inactive (no Start nor
					// Update) and its values stay zero.
					obj.SetActive(false);
					mInstance = obj.AddComponent<StickTouchInputManager>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// -1 means no input drives the stick; any other value is the touch index (0 for the mouse),
	/// and only then does UpdateDirection compute a direction.
	/// </summary>
	private int stickTouch = -1;
	/// <summary>
	/// Same rule for the gesture side: UpdateGesture classifies a swipe only while this is not -1.
	/// </summary>
	private int trickTouch = -1;
	private bool leftTouch = false;
	private bool rightTouch = false;
	/// <summary>
	/// All of these positions are screen fractions from GetScreenPosition, roughly 0..1 on each
	/// axis.
	/// </summary>
	private Vector2 stickInitPosition;
	private Vector2 stickCurrentPosition;
	private Vector2 trickInitPosition;
	private Vector2 trickCurrentPosition;
	private Vector2 leftInitPosition;
	private Vector2 leftCurrentPosition;
	private Vector2 rightInitPosition;
	private Vector2 rightCurrentPosition;
	public Camera camUI;
	private int leftIndex = -1;
	private int rightIndex = -1;
	private bool mouseTouch = false;
	private Vector2 mouseInitPosition;
	private Vector2 mouseCurrentPosition;

    public YRVirtualJoystick joystick;
    public bool DebugStick = false;
    public bool Remote = false;
    public Transform colorWheel;
    public YRSwipeDirection lastSwipe;
    public YRSwipeDirection activeSwipe;

	public MouseMode mouseMode = MouseMode.Stick;

	/// <summary>
	/// When true the stick origin stays at the point Start sets; when false it moves to wherever
	/// the stick-side finger first lands.
	/// </summary>
	public bool isJoysticStatic = true;
    /// <summary>
    /// Minimum swipe length in screen fractions; UpdateGesture compares it squared against
    /// sqrMagnitude.
    /// </summary>
    public float deadZone = 0.01f;
	public float moveFactor = 75f;
	public Vector3 stickDirection;
	public Vector3 gestureDirection;
	public Transform target;
	public UILabel label;
	public bool inverseSide = false;
    protected float lastActiveSwipeTime;
	
	void Start()
	{
		if (isJoysticStatic)
		{
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.Android ||
				DebugStick || Remote)
			{
				// A fixed origin 10% across and 20% up, which lies inside the left touch zone of
				// UpdateTouches (x < 0.35, y < 0.7).
				stickInitPosition = new Vector2(0.1f, 0.2f);
                joystick.SetPosition(stickInitPosition);
                joystick.Show();
			}
			else
			{
				// (-2,-2) is outside the 0..1 range that touch positions use.
				joystick.SetPosition(new Vector2(-2, -2));
			}
		}
		else
		{
			joystick.SetPosition(new Vector2(-2, -2));
		}

        joystick.SetDirection(Vector2.zero);
	}

	void Update()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android ||DebugStick || Remote)
		{
			UpdateTouches();

			// Copies the per-side positions into the stick and swipe slots; inverseSide swaps
			// which physical side steers.
			if (!inverseSide)
			{	
				if (isJoysticStatic == false)
				{
					stickInitPosition = leftInitPosition;
				}
				stickCurrentPosition = leftCurrentPosition;
				
				trickInitPosition = rightInitPosition;
				trickCurrentPosition = rightCurrentPosition;
			}
			else
			{
				if (isJoysticStatic == false)
				{
					stickInitPosition = rightInitPosition;
				}
				stickCurrentPosition = rightCurrentPosition;
				
				trickInitPosition  = leftInitPosition;
				trickCurrentPosition = leftCurrentPosition;
			}

			// The direction is computed before UpdateJoystick so that the joystick shows this
			// frame's value.
			UpdateDirection(stickInitPosition, stickCurrentPosition);
			UpdateJoystick();
			UpdateGesture(trickInitPosition, trickCurrentPosition);
		}
		else
		{
			DebugMousePos();
		}

		if (target != null)
		{
			// stickDirection is at most unit length, so the target moves at most one unit per
			// second.
			target.Translate(stickDirection * Time.deltaTime);
		}

        // Runs on both the touch path and the mouse path, so the two-second timeout applies to
        // either.
        CheckGestureTime();
	}
	
	public void UpdateTouches()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i<Input.touchCount; i++)
			{
				Vector2 pos = GetScreenPosition(Input.GetTouch(i).position);
				
				// Zones are left = x < 0.35 and y < 0.7, right = x > 0.6; touches in the middle
				// band or the upper left are ignored. With two touches in one zone the later index
				// overwrites the index and current position, while the start position stays from
				// the first.
				if (pos.x < 0.35f && pos.y < 0.7)
				{
					HandleLeft(i, pos);
				}
				else if (pos.x > 0.6f)
				{
					HandleRight(i, pos);
				}
			}

			// With a single touch, the screen half decides instead of the zones and the opposite
			// side is released; this is how a side is let go when the count drops from two to one.
			// A touch at exactly x = 0.5 matches neither branch here.
			if (Input.touchCount == 1)
			{
				Vector2 pos = GetScreenPosition(Input.GetTouch(0).position);
				if (pos.x < 0.5f)
				{
					HandleLeft(0, pos);
					ReleaseRight();
				}
				else if (pos.x > 0.5f)
				{
					HandleRight(0, pos);
					ReleaseLeft();
				}
			}
		}
		else
		{
			// With no touches both outputs are zeroed and any held side is released, so a lifted
			// swipe finger fires ActiveGesture here.
			stickDirection = Vector2.zero;
			gestureDirection = Vector2.zero;
            if (leftTouch)
            {
                stickTouch = -1;
                ReleaseLeft();
            }

            if (rightTouch)
            {
                trickTouch = -1;
                ReleaseRight();
            }
		}
	}

	public void DebugMousePos()
	{
		if (Input.GetMouseButton(0))
		{
			Vector3 pos = GetScreenPosition(Input.mousePosition);

			if (mouseTouch == false)
			{
				// The first frame of a hold records the origin; later frames only move the current
				// point.
				mouseInitPosition = pos;
				mouseTouch = true;
			}
			
			mouseCurrentPosition = pos;
			MatchMouseWithTouch();
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			
			mouseTouch = false;
			mouseInitPosition = Vector3.zero;
            mouseCurrentPosition = Vector3.zero;
            // Setting the current point to the fixed origin, or leaving both at zero, makes the
            // next UpdateDirection return zero either way.
            if (mouseMode == MouseMode.Stick && isJoysticStatic)
            {
                mouseCurrentPosition = stickInitPosition;
            }
			mouseTouch = false;

            if (mouseMode == MouseMode.Gestures)
            {
                // The gesture fires on release, using the classification from the last frame the
                // button was held.
                ActiveGesture(lastSwipe);
            }
			
			// A second pass with the reset positions zeroes the stick, or drops the gesture under
			// the dead zone so lastSwipe becomes NONE.
			MatchMouseWithTouch();

		}
	}

	public void MatchMouseWithTouch()
	{
		if (mouseMode == MouseMode.Stick)
		{
			stickTouch = 0;
			trickTouch = -1;

			// Start sets stickInitPosition only under the same platform test that sends Update to
			// touches, so here a static origin keeps its default (0,0) unless DebugStick or Remote
			// changed after Start.
			if (isJoysticStatic == false)
			{
				stickInitPosition = mouseInitPosition;
			}
			stickCurrentPosition = mouseCurrentPosition;
			UpdateDirection(stickInitPosition, stickCurrentPosition);
			UpdateJoystick();
		}
		else if (mouseMode == MouseMode.Gestures)
		{
			stickTouch = -1;
			trickTouch = 0;
			trickInitPosition = mouseInitPosition;
			trickCurrentPosition = mouseCurrentPosition;
			UpdateGesture(mouseInitPosition, mouseCurrentPosition);
		}

	}
	
	// Left
	public void HandleLeft(int touchIndex, Vector2 touchPos)
	{
		leftIndex = touchIndex;

		// The start point is captured only while leftTouch is false, so it holds for the whole
		// touch until ReleaseLeft clears the flag.
		if (leftTouch == false)
		{
			leftTouch = true;
			leftInitPosition = touchPos;
		}
		
		leftCurrentPosition = touchPos;
		
		if (!inverseSide)
		{
			stickTouch = touchIndex;
			
			if (isJoysticStatic == false)
			{
				stickInitPosition = leftInitPosition;
			}

			stickCurrentPosition = leftCurrentPosition;
		}
		else
		{
			trickTouch = touchIndex;
			trickInitPosition = leftInitPosition;
			trickCurrentPosition = leftCurrentPosition;
			// The colour wheel is placed at the swipe start each frame the swipe side is held.
			UpdateColorWheel();
		}
	}
	
	public void HandleRight(int touchIndex, Vector2 touchPos)
	{
		rightIndex = touchIndex;
		
		if (rightTouch == false)
		{
			rightTouch = true;
			rightInitPosition = touchPos;
		}
		
		rightCurrentPosition = touchPos;
		
		if (!inverseSide)
		{
			trickTouch = touchIndex;
			trickInitPosition = rightInitPosition;
			trickCurrentPosition = rightCurrentPosition;
			UpdateColorWheel();
		}
		else
		{
			stickTouch = touchIndex;
			
			if (isJoysticStatic == false)
			{
				stickInitPosition = rightInitPosition;
			}

			stickCurrentPosition = rightCurrentPosition;
		}
	}
	
	public void ReleaseLeft()
	{
		leftTouch = false;
		leftIndex = -1;
		
		if (!inverseSide)
		{
			stickDirection = Vector2.zero;
			stickTouch = -1;
            UpdateJoystick();
		}
		else
		{
            // In inverse mode the left side swipes, so lifting it fires lastSwipe before
            // trickTouch is cleared.
            ActiveGesture(lastSwipe);
            trickTouch = -1;
		}
	}
	
	public void ReleaseRight()
	{
		rightTouch = false;
		rightIndex = -1;
		
		if (!inverseSide)
		{
            // Lifting the swipe finger fires lastSwipe; UpdateJoystick then pushes the current
            // stickDirection without changing it.
            ActiveGesture(lastSwipe);
            trickTouch = -1;
            UpdateJoystick();
		}
		else
		{

			stickDirection = Vector2.zero;
			stickTouch = -1;
		}
	}

	public void UpdateDirection(Vector2 initPosition, Vector2 currentPosition)
	{
		if (stickTouch != -1)
		{
            // Scaled by 15 and clamped to unit length: an offset of (0.05, 0) gives (0.75, 0), and
            // (0.1, 0) gives 1.5, which is normalized to (1, 0).
            stickDirection = (currentPosition - initPosition) * 15f;
            if (stickDirection.sqrMagnitude > 1)
            {
                stickDirection.Normalize();
            }
		}
		else
		{
			stickDirection = Vector3.zero;
		}
	}

    public void UpdateGesture(Vector2 initPosition, Vector2 currentPosition)
    {
        if (trickTouch != -1)
        {
            gestureDirection = currentPosition - initPosition;
            //limit gesture direction
            if (gestureDirection.sqrMagnitude < (deadZone * deadZone))
            {
                lastSwipe = YRSwipeDirection.NONE;

                return;

            }
            gestureDirection.Normalize();
            //Is gesture east ? (Direction and dot product is similar) ...
            float dotEast = Vector2.Dot(gestureDirection, Vector2.right);
            // 0.92 and 0.38 are close to cos 22.5° and cos 67.5°, so each of the eight directions
            // covers about a 45° sector. A swipe at 30° above east gives dotEast ≈ 0.87 and dotUp
            // = 0.5, which is NE.
            if (dotEast > 0.92f)
            {
                lastSwipe = YRSwipeDirection.E;
            }
            else if (dotEast < -0.92f)
            {
                lastSwipe = YRSwipeDirection.W;
            }
            else
            {

                // if it isnt east or west, we need to find the orientation of the refence to check north / south
                float dotUp = Vector2.Dot(gestureDirection, Vector2.up);

                if (dotUp > 0)
                {
                    if (dotEast > 0.38f)
                    {
                        lastSwipe = YRSwipeDirection.NE;
                    }
                    else if (dotEast < -0.38f)
                    {
                        lastSwipe = YRSwipeDirection.NW;
                    }
                    else
                    {
                        lastSwipe = YRSwipeDirection.N;
                    }
                }
                else
                {
                    if (dotEast > 0.38f)
                    {
                        lastSwipe = YRSwipeDirection.SE;
                    }
                    else if (dotEast < -0.38f)
                    {
                        lastSwipe = YRSwipeDirection.SW;
                    }
                    else
                    {
                        lastSwipe = YRSwipeDirection.S;

                    }

                }

            }

            if (lastSwipe != YRSwipeDirection.NONE)
            {
                // Holding any non-NONE swipe refreshes this stamp every frame, which keeps
                // CheckGestureTime from clearing it.
                lastActiveSwipeTime = Time.time;
            }

        }
        else
        {
            gestureDirection = Vector3.zero;
        }

    }
    public void ActiveGesture(YRSwipeDirection swipeDirection)
    {
         // Shows the chosen direction on the label and as the target colour, then hides the colour
         // wheel, so the wheel disappears each time a gesture fires.
         activeSwipe = swipeDirection;
         switch (swipeDirection)
         {
             case YRSwipeDirection.NONE:
                 label.text = "NONE";
                 ChangeTargetColor(Color.black);
                 break;
             case YRSwipeDirection.N:
                 label.text = "North";
                 ChangeTargetColor(Color.red);
                 break;
             case YRSwipeDirection.NE:
                 label.text = "North - East";
                 ChangeTargetColor(Color.red + Color.green);
                 break;
             case YRSwipeDirection.E:
                 label.text = "East";
                 ChangeTargetColor(Color.green);
                 break;
             case YRSwipeDirection.SE:
                 label.text = "South - East";
                 ChangeTargetColor(Color.green + Color.gray);
                 break;
             case YRSwipeDirection.S:
                label.text = "South";
                ChangeTargetColor(Color.white);
                break;
             case YRSwipeDirection.SW:
                label.text = "South - West";
                ChangeTargetColor(Color.blue + Color.gray);
                break;
             case YRSwipeDirection.W:
                label.text = "West";
                ChangeTargetColor(Color.blue);
                break;
             case YRSwipeDirection.NW:
                label.text = "North - West";
                ChangeTargetColor(Color.red + Color.blue);
                break;
         }

         ClearColorWheel();
     }

    private void CheckGestureTime()
    {
        // Two seconds after the last stamped swipe the active swipe, the label and the colour are
        // reset.
        if (Time.time - lastActiveSwipeTime > 2.0f)
        {
            // clear

            activeSwipe = YRSwipeDirection.NONE;
            label.text = "NONE";
            ChangeTargetColor(Color.black);
            // With the stamp at 0, the test keeps passing until a new swipe stamps it, so the
            // reset repeats each frame.
            lastActiveSwipeTime = 0;
        }

    }
    public void ConsumeGesture()
    {
        // Only the swipe state is cleared here; the label and the colour reset at the next
        // CheckGestureTime, because the zeroed stamp passes its test once Time.time is over 2.
        Debug.Log("Consume !");
        // Clear

        activeSwipe = YRSwipeDirection.NONE;
        lastActiveSwipeTime = 0;
    }
	public void ChangeTargetColor(Color color)
	{
		if (target == null)
		{
			return;
		}

		target.renderer.material.color = color;
	}
	
    public void UpdateJoystick()
    {
		if (joystick == null)
		{
			Debug.Log("Joystick is null MORON");
			return;
		}

        // A moving stick shows its origin at the finger's first contact point.
        if (isJoysticStatic == false)
        {
            joystick.SetPosition(stickInitPosition);
        }

        joystick.SetDirection(stickDirection);
	}

    public void UpdateColorWheel()
    {
        if (colorWheel == null)
        {
            return;
        }
        // GetWorldPosition turns the swipe start into pixel offsets from the screen centre.
        colorWheel.localPosition = GetWorldPosition(trickInitPosition);
    }

    public void ClearColorWheel()
    {
        if (colorWheel == null)
        {
            return;
        }
        // Moves the wheel 10000 units up, away from the touch area.
        colorWheel.localPosition = Vector3.up * 10000;
    }
    
    // GETTERS ///////////////////////////////////////////////////////////////////
    
    public Vector2 GetScreenPosition(Vector2 position)
    {
        // Pixels become about (p - 0.5) / size: on a 1000-pixel-wide screen, x = 500 gives 0.4995.
        return (new Vector2(((position.x * 2) - 1) / Screen.width, ((position.y * 2) - 1) / Screen.height)) * 0.5f;
    }
    
    public Vector2 GetWorldPosition(Vector2 screenPosition)
    {
        // Screen fractions become pixel offsets from the centre: 0.1 on a 1000-pixel width gives
        // -400.
        return new Vector2((screenPosition.x * Screen.width) - ((Screen.width) * 0.5f), (screenPosition.y * Screen.height) - ((Screen.height) * 0.5f));
    }

	public Vector2 GetDirection()
	{
		return stickDirection;
	}

	public float GetDownValue()
	{
        // Each axis getter splits one component into a 0..1 magnitude: y = -0.6 gives down 0.6 and
        // up 0.
        return Mathf.Abs( Mathf.Min(stickDirection.y, 0));
	}
	
	public float GetUpValue()
	{
        return Mathf.Max(0, stickDirection.y);
	}
	
	public float GetLeftValue()
	{
        return Mathf.Abs( Mathf.Min(stickDirection.x, 0));
	}
	
	public float GetRightValue()
	{
        return Mathf.Max(0, stickDirection.x);
	}
}
