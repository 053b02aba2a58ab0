/*
 * Loading screen that, each time it is pushed, finds its Challenge Displayer child and calls
 * DisplayChallenges on it with false.
 */
using UnityEngine;





public class UIScreenLoading : UIScreen 
{
    protected UIChallengeDisplayer m_ChallengeDisplayer;

    public override void PushScreen()
    {
        base.PushScreen();

        try
        {
            m_ChallengeDisplayer = transform.Find("Challenge Displayer").GetComponent<UIChallengeDisplayer>();
            if (m_ChallengeDisplayer == null)
            {
                Debug.Log("Challenge Displayer null");
                throw new System.NullReferenceException("Challenge Displayer null");
            }
        }
        catch
        {
            throw new System.NullReferenceException("Challenge Displayer null");
        }
        // Looks the displayer up again after the check; a missing one has already thrown above.
        m_ChallengeDisplayer = transform.Find("Challenge Displayer").GetComponent<UIChallengeDisplayer>();
        m_ChallengeDisplayer.DisplayChallenges(false);
    }
}
