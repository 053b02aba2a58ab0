using UnityEngine;

/// <summary>
/// Holds the rider's state machines as Animators. cutbackFSM runs the cutback phases (Start, Top,
/// Vertical, Back, the three releases and Exit) from the bools and the Init trigger YRRiderCtrl
/// sets; its controller is the CutbackFSM resource.
/// </summary>
public class YRRiderFSMStates : MonoBehaviour
{
	private static YRRiderFSMStates mInstance;

	public Animator cutbackFSM;

	/// <summary>
	/// Uses the scene instance if one exists, otherwise adds the component to a GameObject named
	/// after the class, creating that object if needed.
	/// </summary>
	public static YRRiderFSMStates Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(YRRiderFSMStates)) as YRRiderFSMStates;
				if (mInstance == null)
				{
					string className = typeof(YRRiderFSMStates).ToString();

					GameObject obj = GameObject.Find(className);
					if (obj == null)
					{
						obj = new GameObject();
						obj.name = className;
					}

					mInstance = obj.AddComponent<YRRiderFSMStates>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Runs when the component is added, so the Animator is ready as soon as Instance returns.
	/// </summary>
	void Awake()
	{
		if (cutbackFSM == null)
		{
			cutbackFSM = GetComponent<Animator>();
			if (cutbackFSM == null)
			{
				cutbackFSM = gameObject.AddComponent<Animator>();
			}
		}
		if (cutbackFSM.runtimeAnimatorController == null)
		{
			cutbackFSM.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("CutbackFSM");
		}
	}
}
