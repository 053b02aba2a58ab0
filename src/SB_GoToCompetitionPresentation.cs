using UnityEngine;

/// <summary>
/// Button that shows the competition presentation or final via UIController.
/// </summary>
public class SB_GoToCompetitionPresentation : SimpleButton {

    protected override void Action()
    {
        UIController.Instance.m_Competition.ShowPresentationOrFinal();
    }
}
