/*
 * Drives the main orthographic camera over a world map and its regions. It moves the camera to
 * target points with LeanTween, steps its size toward a zoom target each frame, and keeps view and
 * position inside ActiveBounds, the world bounds or the current region's. SetTarget clamps a
 * point, replaces the queue and raises a flag; Update then starts one tween and empties the queue
 * once the camera stops tweening. Region and spot methods choose targets through WorldMap and
 * RegionMap and pass them to SetTarget. Size changes go through SetCameraSize, which refuses sizes
 * whose view would cross the bounds vertically.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class UICameraAnimator : MonoBehaviour
{
    public static UICameraAnimator Instance;

    public float CameraDefaultSizeInRegion = 500f;

    /// <summary>
    /// Raised by SetTarget and lowered by ExecuteTweenFromPath, so each new target starts exactly
    /// one tween.
    /// </summary>
    protected bool m_UpdatedPath = false;
    
    public bool InRegionMap { get; set; }
    
    /// <summary>
    /// Reads and writes GameManager's CurrentRegionMap, so any code using that value sees the same
    /// region.
    /// </summary>
    public RegionMap CurrentRegion
    {
        get
        {
            return Singleton<GameManager>.Instance.CurrentRegionMap;
        }
        set
        {
            Singleton<GameManager>.Instance.CurrentRegionMap = value;
        }
    }

    public Vector3 LastCameraPosition { get; set; }

    /// <summary>
    /// Points waiting to be tweened; SetTarget leaves at most one point in it.
    /// </summary>
    protected Queue<Vector3> m_CameraPath = new Queue<Vector3>();

    // Animation Variables
    protected Camera m_MainCamera;
    protected Spot m_CurrentSpot;
    public bool m_AnimatingZoom = false;
    public float m_TransitionTime = 1.0f;
    /// <summary>
    /// Set by DoubleTapResize; Update moves the size by m_StepZoom each frame until it is within 5
    /// units of this target.
    /// </summary>
    public float m_TargetZoom;
    public float m_StepZoom;
    public float m_CameraSizeMin = 500f;
    public float m_CameraSizeMax = 15000f;
    /// <summary>
    /// Multiplier applied by ResizeCameraTouch, including on the double-tap zoom steps, so values
    /// other than 1 scale those steps too.
    /// </summary>
    public float m_CameraZoomStepTouch = 1.0f;
    public float m_CameraZoomStepScrollWheel = 10f;
    private float m_ZoomDistanceFromTarget;

    // Curves
    public LeanTweenType m_TweenEaseMode = LeanTweenType.easeInOutQuad;

    /// <summary>
    /// Currently active bounds are either world or region
    /// </summary>
    public Bounds ActiveBounds
    {
        get
        {
            // Region bounds require CurrentRegion to be set whenever InRegionMap is true.
            if (!InRegionMap)
            {
                return WorldMap.Instance.Bounds;
            }
            else
            {
                return CurrentRegion.Bounds;
            }
        }
    }
    
    private void Awake()
    {
        Instance = this;
        m_MainCamera = Camera.main;

        InRegionMap = false;
    }

    private void OnStart()
    {
        m_MainCamera = Camera.main;
    }

    private void OnLevelWasLoaded()
    {
        // Camera.main can change when a scene loads, so the cached camera is looked up again.
        m_MainCamera = Camera.main;
    }

    private void Update()
    {
        if (m_CameraPath.Count > 0)
        {
            // Without this flag the tween would be restarted every frame while the queue is
            // non-empty.
            if (m_UpdatedPath)
            {
                ExecuteTweenFromPath();
            }

            // Once LeanTween reports no tween on the camera, the leftover points are dropped and
            // this block stops running.
            if (!LeanTween.isTweening(m_MainCamera.gameObject))
            {
                m_CameraPath.Clear();
            }
        }

        if (m_AnimatingZoom)
        {
            m_ZoomDistanceFromTarget = Mathf.Abs(m_MainCamera.orthographicSize - m_TargetZoom);

            // The zoom ends anywhere within 5 units of the target, without snapping to it exactly.
            if (m_ZoomDistanceFromTarget < 5.0f)
            {
                m_AnimatingZoom = false;
            }
            else
            {
                // Step sign is reversed because ResizeCameraTouch adds minus delta; SetCameraSize
                // may refuse a step, which ends the zoom.
                float sizeBefore = m_MainCamera.orthographicSize;
                ResizeCameraTouch(-m_StepZoom);
                // Clamping at m_CameraSizeMin or m_CameraSizeMax also leaves the size unchanged
                // and so ends the zoom here.
                if (m_MainCamera.orthographicSize == sizeBefore)
                {
                    m_AnimatingZoom = false;
                }
            }
        }
    }

    public void DoubleTapResize()
    {
        float TargetZoom;
        float Diff;

        float FarDiff = Mathf.Abs(m_MainCamera.orthographicSize - m_CameraSizeMin);
        float CloseDiff = Mathf.Abs(m_MainCamera.orthographicSize - m_CameraSizeMax);

        // Heads for whichever limit is farther from the current size, in ten steps. For example,
        // at size 3000 with the default limits 500 and 15000, FarDiff is 2500 and CloseDiff is
        // 12000, so the target is 15000 and the step is +1200.
        if (FarDiff > CloseDiff)
        {
            TargetZoom = m_CameraSizeMin;
            Diff = FarDiff;

            // A gap of exactly 10 is split into nine steps of about 1.11 instead.
            if (Diff == 10)
            {
                m_StepZoom = -Diff / 9.0f;
            }
            else
            {
                m_StepZoom = -Diff / 10.0f;
            }
        }
        else
        {
            TargetZoom = m_CameraSizeMax;
            Diff = CloseDiff;

            if (Diff == 10)
            {
                m_StepZoom = Diff / 9.0f;
            }
            else
            {
                m_StepZoom = Diff / 10.0f;
            }
        }

        m_TargetZoom = TargetZoom;
        m_AnimatingZoom = true;
    }

    public void CancelDoubleTapResize()
    {
        m_AnimatingZoom = false;
    }

    public Vector2 GetMainCameraExtents()
    {
        // These are half-extents: the orthographic size is half the view height, and the width is
        // that times the forced ratio. Size 500 with a ratio of 1.5 gives (750, 500).
        float orthoSize = Camera.main.camera.orthographicSize;
        float width = orthoSize * CameraRatioEnforcer.ForcedRatio;

        return new Vector2(width, orthoSize);
    }

    private void ExecuteTweenFromPath()
    {
        m_UpdatedPath = false;
        
        // A single point is reached with a straight move.
        if (m_CameraPath.Count == 1)
        {
            LeanTween.move(m_MainCamera.gameObject, m_CameraPath.Peek(), m_TransitionTime).setEase(m_TweenEaseMode);
        }
        else
        {
            // m_CameraPath must have twice as many points as arg provided to leanTween.move even count version of the same count
            List<Vector3> path = new List<Vector3>();
            // Starting the array at the camera's own position makes the path begin where the
            // camera already is.
            path.Add(m_MainCamera.transform.position);

            Vector3 lastVector = Vector3.zero;
            int count = m_CameraPath.Count;

            while (m_CameraPath.Count != 0)
            {
                lastVector = m_CameraPath.Dequeue();
                path.Add(lastVector);
                path.Add(lastVector);
            }

            // Trace: two points A and B give [cam, A, A, B, B], trimmed to four; three points give
            // seven plus a repeat of the last, which makes eight. The length always comes out a
            // multiple of four.
            if (count % 2 == 0)
            {
                Debug.Log("PAIR");
                path.RemoveAt(path.Count-1);
            }
            else
            {
                Debug.Log("IMPAIR");
                path.Add(lastVector);
            }

            Debug.Log("LEANTWEEN : "+path.ToArray().Length.ToString());
            LeanTween.move(m_MainCamera.gameObject, path.ToArray(), m_TransitionTime).setEase(m_TweenEaseMode);
        }
    }
    
	public void SetTarget(Vector3 target)
	{
        // Keeps the camera's own Z, so only X and Y change.
        target.z = m_MainCamera.transform.position.z;
        target = ClampVectorToBounds(target);

        // A target already in the queue leaves the queue as is; otherwise the queue is replaced by
        // this one point.
        if (!m_CameraPath.Contains(target))
        {
            m_CameraPath.Clear();
            m_CameraPath.Enqueue(target);
        }

        // Stops every LeanTween on the camera and any double-tap zoom before Update starts the new
        // move.
        LeanTween.cancel(m_MainCamera.gameObject);

        // Cancel twice :( 
        Instance.CancelDoubleTapResize();
        
        m_UpdatedPath = true;
	}
	
	#region VECTOR CLAMPING TO BOUNDS

	// Transform World coordinates to bounded coordinates
	public Vector3 ClampVectorToBounds(Vector3 target, Bounds bounds)
	{
		Vector3 ShiftedVector = target;

        float orthoSize = Camera.main.camera.orthographicSize;
		float width = orthoSize * CameraRatioEnforcer.ForcedRatio;

		// Clamps the view edges, not only the centre. With bounds x from 0 to 10000, size 500 and
		// width 750, the centre x is held within 750 to 9250.
		ShiftedVector.x = Mathf.Clamp(ShiftedVector.x, bounds.min.x + width, bounds.max.x - width);
		ShiftedVector.y = Mathf.Clamp(ShiftedVector.y, bounds.min.y + orthoSize, bounds.max.y - orthoSize);

		return ShiftedVector;
	}

    // Transform World coordinates to bounded coordinates (active)
    public Vector3 ClampVectorToBounds(Vector3 target)
    {
        return ClampVectorToBounds(target, ActiveBounds);
    }
	#endregion VECTOR CLAMPING TO BOUNDS

    public void ClearPath()
    {
        m_CameraPath.Clear();
    }

    #region REGION AND SPOT
    public void GoToNextRegion()
	{
        RegionMap CurrMap = CurrentRegion;

        // With no current region, jumps to the latest unlocked region instead of advancing.
        if (CurrMap == null)
        {
            CurrMap = WorldMap.Instance.GetLatestUnlockedRegion( );
            SetTarget(CurrMap.GetPinCenter());
            CurrMap.SelectRegion();

            CurrentRegion = CurrMap;
        }
        else
        {
            RegionMap NextMap = WorldMap.Instance.GetNextRegion(CurrMap);

            // When there is no next region, the camera and the current region stay as they are.
            if (NextMap == null)
            {
                NextMap = WorldMap.Instance.GetLatestUnlockedRegion();

                return;
            }

            SetTarget(NextMap.GetPinCenter());
            NextMap.SelectRegion();

            CurrentRegion = NextMap;
        }
	}

	public void GoToPreviousRegion()
	{
        RegionMap CurrMap = CurrentRegion;
		RegionMap PreviousMap = WorldMap.Instance.GetPreviousRegion(CurrMap);

        // At the first region, when no previous region is returned, nothing changes.
        if (PreviousMap != null)
        {
            Debug.Log("PREVIOUS Going from : " + CurrMap.m_RegionNameKey + " to " + PreviousMap.m_RegionNameKey);
            SetTarget(PreviousMap.GetPinCenter());
            PreviousMap.SelectRegion();
            CurrentRegion = PreviousMap;
        }
	}

	public void GoToRegion(RegionMap region)
	{
        if (CurrentRegion == null)
        {
            CurrentRegion = region;
            RegionMap tmp = CurrentRegion;
            tmp.SelectRegion();
            SetTarget(region.GetPinCenter());
        }
        else
        {
            // The old region's selection is cleared before the new region is selected.
            CurrentRegion.DeselectRegion();
            CurrentRegion = region;
            CurrentRegion.SelectRegion();
            SetTarget(CurrentRegion.GetPinCenter());
        }
	}

	public void GoToNextSpot()
	{
        RegionMap CurrMap = CurrentRegion;

        if (CurrMap == null)
        {
            return;
        }

        // m_CurrentSpot is set only by these spot methods, so before any spot has been visited
        // GetNextSpot receives null.
        Spot NextSpot = CurrMap.GetNextSpot(m_CurrentSpot);

        // A null next spot wraps back to the region's first spot; GoToPreviousSpot does not wrap.
        if (NextSpot == null)
        {
            NextSpot = CurrMap.GetFirstSpot();
        }

		SetTarget(NextSpot.transform.position);

        m_CurrentSpot = NextSpot;
	}

	public void GoToPreviousSpot()
	{
        RegionMap CurrMap = CurrentRegion;

        if (CurrMap == null)
        {
            return;
        }
        
        Spot SpotTarget = CurrMap.GetPreviousSpot(m_CurrentSpot);

        if (SpotTarget != null)
        {
            SetTarget(SpotTarget.transform.position);
            m_CurrentSpot = SpotTarget;
        }
	}

	public void GoToSpot(Spot spot)
	{
        // A null spot is ignored and the current spot is kept.
        if (spot != null)
        {
            m_CurrentSpot = spot;
            SetTarget(m_CurrentSpot.transform.position);
        }
	}
    #endregion

    public void SetCameraSize(float size)
    {
        // Lock size change to when it fits within the bounds
        if (IsFOVInBoundsAtSize(size))
        {
            // The bounds test uses the requested size, but the applied size is clamped: asking for
            // 20000 inside the bounds yields 15000.
            m_MainCamera.orthographicSize = Mathf.Clamp(size, m_CameraSizeMin, m_CameraSizeMax);
        }
    }

    public void SetCameraSizeNoTest(float size)
    {
        // Skips the bounds test, so the view may extend past ActiveBounds; only the size limits
        // apply.
        m_MainCamera.orthographicSize = Mathf.Clamp(size, m_CameraSizeMin, m_CameraSizeMax);
    }

    public void GoToLatestUnlockedRegionFromRegionMap()
    {
        if (SB_RegionBackButton.Instance == null)
        {
            Debug.LogError("[UICameraAnimator] GoToLatestUnlockedRegionFromRegionMap : Can't find Region Back Button. Aborting...");
            return;
        }

        // Runs the region back button's action first, then targets the latest unlocked region.
        SB_RegionBackButton.Instance.DelegateAction();

        GoToRegion(WorldMap.Instance.GetLatestUnlockedRegion());
    }

	#region RESIZE UTILITIES
	public void ResizeCameraTouch(float delta)
	{
		// A positive delta shrinks the view: delta 2 with a step of 1 lowers the size by 2.
		SetCameraSize(m_MainCamera.orthographicSize + (-1f * delta * m_CameraZoomStepTouch));
	}

	public void ResizeCameraScrollWheel(float delta)
	{
		// Same sign rule, with a step of 10: a delta of 1 lowers the size by 10.
		SetCameraSize(m_MainCamera.orthographicSize + (-1f * delta * m_CameraZoomStepScrollWheel));
	}
	#endregion


	#region TRANSLATE UTILITIES
	public void TranslateMainCamera(Vector2 neoDelta)
	{
        // The whole move is dropped if the moved view would cross any edge of ActiveBounds.
        if (IsFOVInBoundsFrom((Vector2)m_MainCamera.transform.position + neoDelta))
        {
            m_MainCamera.transform.Translate(neoDelta);
        }
	}

    public Vector2 TranslateMainCamera(Vector2 neoDelta,Bounds bounds)
    {
        Vector2 trueDelta = neoDelta;
        
        Vector2 Bottom,Right;

        float orthoSize = Camera.main.orthographicSize;
        float width = orthoSize * CameraRatioEnforcer.ForcedRatio;
        
        Vector2 NewPosition = (Vector2)Camera.main.transform.position + neoDelta;
        
        Bottom = NewPosition;
        Bottom.x -= width;
        Bottom.y -= Camera.main.camera.orthographicSize;
        
        Right = NewPosition;
        Right.x += width;
        Right.y += Camera.main.camera.orthographicSize;

        // Each axis is checked on its own, so a blocked X still lets the camera slide along Y. The
        // returned delta is the one actually applied.
        if (Bottom.x < bounds.min.x || Right.x > bounds.max.x)
        {
            trueDelta.x = 0.0f;
        }
        
        if (Bottom.y < bounds.min.y || Right.y > bounds.max.y)
        {
            trueDelta.y = 0.0f;
        }

        m_MainCamera.transform.Translate(trueDelta);
        return trueDelta;
    }
	#endregion TRANSLATE UTILITIES

	#region FOV IN BOUNDS
    public bool IsFOVInBoundsFrom(Vector2 v, Bounds bounds)
    {
        return IsFOVInBoundsComplete(v, bounds, Camera.main.camera.orthographicSize);
    }

    public bool IsFOVInBoundsFrom(Vector2 v)
    {
        return IsFOVInBoundsComplete(v, ActiveBounds, Camera.main.camera.orthographicSize);
    }

    public bool IsFOVInBoundsAtSize(float size)
    {
        // Only the vertical edges are checked, at the camera's current Y. At y 0 with bounds from
        // -1000 to 1000, size 800 passes but 1000 fails, because the comparisons are strict.
        if (Camera.main.transform.position.y + size < ActiveBounds.center.y + ActiveBounds.extents.y)
        {
            if (Camera.main.transform.position.y - size > ActiveBounds.center.y - ActiveBounds.extents.y)
            {
                return true;
            }
        }

        return false;
    }

	public bool IsFOVInBoundsComplete(Vector2 v, Bounds bounds, float camSize)
	{
		Vector2 Upper,Lower;
		 
		float orthoMapSize = camSize;
		float mainCamWidth = orthoMapSize * CameraRatioEnforcer.ForcedRatio;

		Vector2 curMapCenter = v;		

		// Upper is computed in camera coordinates ! (regular coordinates)
		Lower = curMapCenter;
		Lower.x -= mainCamWidth;
		Lower.y -= Camera.main.camera.orthographicSize;

		Upper = curMapCenter;
		Upper.x += mainCamWidth;
		Upper.y += Camera.main.camera.orthographicSize;

		// If Upper && Lower are 'outside' of World Bounds : 
		// (Convert to Lower < x < Upper to adapt to world space folks ! )
		if (Lower.x > bounds.min.x)
		{
			// Together the nested tests require all four edges strictly inside the bounds; an edge
			// lying exactly on a bound returns false.
			if (Lower.y > bounds.min.y)
			{
				if (Upper.x < bounds.max.x)
				{
					if (Upper.y < bounds.max.y)
					{
                        return true;
					}
				}
			}
		}

        return false;
	}

    public bool IsFOVInBoundsTolerant(float mod)
	{
		Vector2 Upper,Lower;
		 
        float orthoSize = Camera.main.camera.orthographicSize;
        float width = orthoSize * CameraRatioEnforcer.ForcedRatio;

		Vector2 curMapCenter = (Vector2)Camera.main.transform.position;		

		// Upper is computed in camera coordinates ! (regular coordinates)
		Lower = curMapCenter;
		Lower.x -= width;
        Lower.y -= Camera.main.camera.orthographicSize;

		Upper = curMapCenter;
		Upper.x += width;
        Upper.y += Camera.main.camera.orthographicSize;

		// If Upper && Lower are 'outside' of World Bounds : 
		// (Convert to Lower < x < Upper to adapt to world space folks ! )
		if (Lower.x > ActiveBounds.min.x - mod)
		{
			// mod widens the bounds by that amount on every side: with mod 50 the view may
			// overhang by just under 50, and a negative mod narrows the bounds.
			if (Lower.y > ActiveBounds.min.y - mod)
			{
				if (Upper.x < ActiveBounds.max.x + mod)
				{
					if (Upper.y < ActiveBounds.max.y + mod)
					{
                        return true;
					}
				}
			}
		}

        return false;
	}
    
    public bool IsFOVInBounds()
    {
        // With zero tolerance this is the same strict test as IsFOVInBoundsComplete at the
        // camera's own position and size.
        return IsFOVInBoundsTolerant(0f);
    }
    #endregion


    #region SELECTION
    public void ClearSelectedRegion()
	{
        if (CurrentRegion != null)
        {
            RegionMap tmp = CurrentRegion;
            // Deselects the region before clearing the reference, so no region is left marked as
            // selected without being current.
            tmp.DeselectRegion();
            CurrentRegion = null;
        }
	}
    #endregion

    
    public void SetCamera2DPosition(Vector3 pos)
    {
        Vector3 posWithZ = pos;
        // Unlike SetTarget, this jumps at once, with no clamping and no tween, keeping the
        // camera's own Z.
        posWithZ.z = Camera.main.transform.position.z;
        Camera.main.transform.position = posWithZ;
    }

    
}
