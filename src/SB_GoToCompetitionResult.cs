using UnityEngine;

/// <summary>
/// Button that shows the competition result screen through UIController.
/// </summary>
public class SB_GoToCompetitionResult : SimpleButton {

    protected override void Action()
    {
        UIController.Instance.m_Competition.ShowResult();
    }
}
