using UnityEngine;

/// <summary>
/// Button that ends the current competition through the heat screen.
/// </summary>
public class SB_EndCompetition : SimpleButton {

    protected override void Action()
    {
        UIScreenCompetitionHeat.Instance.EndCompetition ();
    }    
}
