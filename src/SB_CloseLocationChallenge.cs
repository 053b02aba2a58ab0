using UnityEngine;

/// <summary>
/// Close button that pops its screen, hides the leaderboard list if that screen sits under it,
/// clears gameplay data, and starts region_lives below 20 lives.
/// </summary>
public class SB_CloseLocationChallenge : SB_CloseScreen
{
    protected override void Action ()
    {
        m_ParentScreen.PopScreen ();

        if(UIScreenLeaderboard.Instance != null && UIScreenLeaderboard.Instance.UnderScreen == m_ParentScreen)
            UIScreenLeaderboard.Instance.HideScoreListInstantly();
        
        GameManager.Instance.ClearDataFromGameplay ();

        if(LifeManager.Instance.CurrentLives < 20)
            TutorialManager.StartTutorialSequence("region_lives");
    }
}
