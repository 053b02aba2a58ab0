using UnityEngine;

/// <summary>
/// Simple button whose press action has an empty body.
/// </summary>
public class SB_BuyOneLife : SimpleButton {

    protected override void Action()
    {
    }    
}
