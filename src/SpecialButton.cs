/*
 * Button that always passes IsActive, skipping tutorial and current-screen checks; the touch-count
 * check still applies.
 */
using UnityEngine;

public class SpecialButton : SimpleButton 
{
    public override bool IsActive()
    {
        return true;
    }
}
