   /*
    * Singleton MonoBehaviour that reads the wave controller's tube sections and either draws them
    * as debug rays or answers depth queries. Both map section boundary indexes onto a fixed z
    * segment from +6 to -6 by dividing by 40, so index 20 lands at z = 0 and index 10 at z = 3.
    * Each Update fetches the wave and rider controllers from YREngineController if needed, takes
    * the controller's current tubeEnds and tubeSections lists and draws every tube section.
    * GetTubeDeepness reads the same lists, so it depends on Update having run at least once.
    */
   using UnityEngine;
using System.Collections.Generic;

public class YRTubeTool : MonoBehaviour 
{
    private static YRTubeTool mInstance;
    
    private RidingScoreGlobalConfigs tubeConfigs;

    private YRWaveCtrl waveCtrl;
    private YRRiderCtrl riderCtrl;

    private List<int> tubeEnds;
    private List<bool> tubeSections;

	// display debug info in the scene
    [Header("Debug")]
    public bool hidden = false;
    private bool init = false;


    public float tubeState = 4.5f; // 0-air; 4.5-6-inside; 6-wave
	private Vector3 start = new Vector3(0, 0, 6);
	private Vector3 end = new Vector3(0, 0, -6);

	private Vector3 posStart;
	private Vector3 startDeep;
	private Vector3 startSuperDeep;

	private Vector3 posEnd;
	private Vector3 endDeep;
	private Vector3 endSuperDeep;

    /// <summary>
    /// Returns the cached instance, or else finds one in the scene. Failing that, it attaches a new
    /// component to a GameObject named after the type, creating that object if none exists.
    /// </summary>
    public static YRTubeTool Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(YRTubeTool)) as YRTubeTool;

                if (mInstance == null)
                {
                    string targetName = typeof(YRTubeTool).ToString();
                    GameObject target = GameObject.Find(targetName);
                    if (target == null)
                    {
                        target = new GameObject();
                        target.name = targetName;
                    }

                    mInstance = target.AddComponent<YRTubeTool>();
                }
            }
            return mInstance;
        }
    }

    public void Start()
    {
        // tubeConfigs supplies the deep and super-deep offsets, which only the debug drawing uses.
        tubeConfigs = GlobalConfigs.Instance.ridingScoreConfigs;
    }

    public void Setup()
    {
        waveCtrl = YREngineController.Instance.waveCtrl;
        riderCtrl = YREngineController.Instance.riderCtrl;

        init = true;
    }

	public void Update()
	{
        // Setup runs again on each frame while the rider controller is missing. With no wave
        // controller, nothing is drawn.
        if (riderCtrl == null)
        {
            Setup();
        }
        if (waveCtrl == null)
        {
            return;
        }

		int tubeStart = 0;
        string tubeDeepness = string.Empty;
		// Refers to the wave controller's lists, fetched again on each frame.
		tubeEnds = waveCtrl.tubeEnds;
		tubeSections = waveCtrl.tubeSections;
		bool isVisible = false;

		DebugIndexes();
    }

	private void DebugIndexes()
	{
		// Section i runs from tubeEnds[i] to tubeEnds[i+1] and is drawn only when tubeSections[i]
		// is true.
		for (int i = 0; i < tubeSections.Count; ++i)
		{
			if(tubeSections[i])
			{
				int start = tubeEnds[i];
				int end = 0;
				if(tubeSections.Count < i)
				{
					end = tubeEnds[tubeEnds.Count-1];
				}
				else
				{
					end = tubeEnds[i+1];
				}

				posStart = Vector3.Lerp(this.start, this.end, start/40.0f);
				// A section starting at index 1 or ending at 39 draws its deep lines at the
				// section edge. Otherwise they are moved inward: with deepDistance 1, section
				// 10..30 spans z 3 to -3 and its deep line spans z 2 to -2.
				if(start == 1)
				{
					startDeep = posStart;
					startSuperDeep = posStart;
				}
				else
				{
					startDeep = posStart - Vector3.forward * tubeConfigs.deepDistance;
					startSuperDeep = posStart - Vector3.forward * tubeConfigs.superDeepDistance;
				}

				posEnd = Vector3.Lerp(this.start, this.end, end/40.0f);
				if(end == 39)
				{
					endDeep = posEnd;
					endSuperDeep = posEnd;
				}
				else
				{
					endDeep = posEnd + Vector3.forward * tubeConfigs.deepDistance;
					endSuperDeep = posEnd + Vector3.forward * tubeConfigs.superDeepDistance;
				}

				// Magenta marks the whole section, green the deep part and red the super-deep
				// part.
				Debug.DrawRay(posStart, Vector3.up*5, Color.magenta);
				Debug.DrawRay(posEnd, Vector3.up*5, Color.magenta);
				Debug.DrawRay(posStart + Vector3.up, posEnd - posStart, Color.magenta);

				// Deep lines are drawn only while their start stays above their end in z, which
				// happens when the section is longer than twice the offset.
				if(startDeep.z > endDeep.z) // The barrel is only displayed backward
				{
					Debug.DrawRay(startDeep, Vector3.up*5, Color.green);
					Debug.DrawRay(startDeep + Vector3.up*1.1f, endDeep - startDeep, Color.green);
					Debug.DrawRay(endDeep, Vector3.up*5, Color.green);
				}
				if(startSuperDeep.z > endSuperDeep.z) // The barrel is only displayed backward
				{
					Debug.DrawRay(startSuperDeep, Vector3.up*5, Color.red);
					Debug.DrawRay(startSuperDeep + Vector3.up*1.2f, endSuperDeep - startSuperDeep, Color.red);
					Debug.DrawRay(endSuperDeep, Vector3.up*5, Color.red);
				}
			}
		}
	}

	/// <summary>
	/// Returns the depth of the barrel at the scene coordinates
	/// </summary>
	/// <returns>The tube deepness.</returns>
	/// <param name="sceneZ">Scene z.</param>
	public float GetTubeDeepness(float sceneZ)
	{
		// Returns the distance from sceneZ to the nearer end of the first tube section whose z
		// span strictly contains it, or 0 outside every section. It writes to posStart and posEnd,
		// the same fields DebugIndexes uses.
		int tubeStart = 0;
		int tubeEnd;
		
		for (int i = 0; i < tubeSections.Count; ++i)
		{
			if(tubeSections[i])
			{
				tubeStart = tubeEnds[i];
				tubeEnd = tubeEnds[i + 1];
				
				posStart = Vector3.Lerp(this.start, this.end, tubeStart/40.0f);
				posEnd = Vector3.Lerp(this.start, this.end, tubeEnd/40.0f);

				// Example: section 10..30 spans z 3 to -3, so sceneZ 1 gives min(2, 4) = 2.
				if(sceneZ < posStart.z && sceneZ > posEnd.z)
				{
					float distanceToStart = Mathf.Abs(sceneZ-posStart.z);
					float distanceToEnd = Mathf.Abs(sceneZ-posEnd.z);

					return Mathf.Min(distanceToStart, distanceToEnd);
				}
			}
		}
		return 0;
	}

}
