/*
 * Fills a UIGrid with one row per challenge of the mission on GameManager's current spot, each row
 * instantiated from the "Challenge" resource prefab. DisplayChallenges is the entry point and
 * keeps a fixed order: destroy the old rows, store the mode, read the mission, build rows, then
 * lay the grid out. In result mode each row also shows whether that challenge was met in the last
 * spot result. Otherwise it only presents the challenge value.
 */
using UnityEngine;

public class UIChallengeDisplayer : MonoBehaviour
{
	//
	// Properties
	//
	public UIGrid ChallengeGrid {
		get {
			return GetComponent<UIGrid>();
		}
	}

	//
	// Members
	//
	protected Mission m_MissionToDisplay;
	protected UIGrid m_ChallengeGrid;
	protected bool	m_ResultMode;
	
	//
	// Methods
	//
	void Awake()
	{
		m_ChallengeGrid = GetComponent<UIGrid>();
		if (m_ChallengeGrid == null)
		{
			Debug.LogError("Can't find challenge grid");
		}
	}

	void GetMissionToDisplayFromGameManager()
	{
        m_MissionToDisplay = GameManager.Instance.CurrentSpot.Mission;		
	}
	
	void UpdateChallenges()
	{
        Debug.Log("UPDATING CHALLENGES");

        int challengeCount = m_MissionToDisplay.ChallengesCount;
        // The loop index addresses both the mission's challenges and the result flags, so a
        // skipped HEAT_SESSION entry still uses its slot. For challenges [HEAT_SESSION, A, B],
        // rows A and B read results 1 and 2.
        for(int i = 0; i < challengeCount; ++i)
        {
            // Ignore HEAT SESSION challenges
            if(m_MissionToDisplay.m_Challenges[i].challengeType == YRChallengeType.HEAT_SESSION)
            {
                Debug.LogWarning("[UIChallengeDisplayer] Challenge type is HEAT_SESSION : We won't display it");
                continue;
            }

			// Instantiate Challenge
            Object challengeObject = Instantiate(Resources.Load("Challenge"));
            GameObject challenge = (GameObject)challengeObject;			
			
			// Check instantiation result, skip if error
			if(challenge == null)
			{
				Debug.LogError("Error instantiating Challenge prefab");
				continue;
			}
			
			// Parent it correctly and resize it to default
			challenge.transform.parent = ChallengeGrid.transform;
			challenge.transform.localScale = Vector3.one;
			
			// Set the challenge value text
			UIChallenge challengeScript = challenge.GetComponent<UIChallenge>();
			
			// Get challenge value
			string challengeValue = YRMission.GetChallengeValueForInterface(m_MissionToDisplay.m_Challenges[i]);
			
			// Get correct icon name
			string challengeIconName = YRMission.GetChallengeIconName(m_MissionToDisplay.m_Challenges[i]);
                       
            if(m_ResultMode)
            {
                // Get result for this challenge
                bool result = GameManager.Instance.LastSpotResult.Challenges[i];               
                challengeScript.DisplayResultChallenge(challengeValue, result);
            }
            else
            {
			    challengeScript.DisplayPresentationChallenge(challengeValue);
            }
            
            challengeScript.SetAtlasIconName(challengeIconName);
        }
	}

    public void DisplayChallenges(bool resultMode)
    {        
        CleanPreviousChallenges();
        m_ResultMode = resultMode;
        GetMissionToDisplayFromGameManager();		
        UpdateChallenges();
        // Destroyed rows stay in the hierarchy until the end of the frame, so this first layout
        // may still count them. RepositionGrid repeats the layout 0.2 seconds later.
        ChallengeGrid.Reposition();

        // Due to TW 3270, we need to do a delayed RepositionGrid call 
        Invoke("RepositionGrid", 0.2f);        
    }

    void RepositionGrid()
    {
        ChallengeGrid.Reposition();
    }

    protected void CleanPreviousChallenges()
    {
        // Take all children
        var children = new System.Collections.Generic.List<GameObject>();
        // Children are copied into a list first, so the destroy pass does not run inside the
        // enumeration of this transform.
        foreach (Transform child in transform) children.Add(child.gameObject);

        // Destroy all children
        children.ForEach(child => Destroy(child));
        children.Clear();

        ChallengeGrid.Reposition();
    }
	
}
