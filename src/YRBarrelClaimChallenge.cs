/*
 * Builds the player-facing texts and icon name for a challenge that counts claimed barrels toward
 * a threshold. Each text method fetches a localized template and replaces $G with the threshold.
 * Where the template has $V, it is replaced with the barrels still missing, rounded to a whole
 * number. Progress and final-failure texts take that count from value; the temporary-failure text
 * takes it from tempFailValue.
 */
using UnityEngine;

public class YRBarrelClaimChallenge : YRIncrementalChallenge
{
    public YRBarrelClaimChallenge(float value, float threshold) : base(value, threshold)
    {
        this.challengeType = YRChallengeType.BARREL_CLAIM;
    }

    /*
     *  TEXT
     */
    public override string GetInactiveText()
    {
        return Localization.Localize("ingame_challenge_barrel_claim_inactive")
            .Replace("$G", threshold.ToString());
    }

    public override string GetProgressText()
    {
        // Remaining barrels are rounded to the nearest whole number: a threshold of 10 with a
        // value of 6.6 gives RoundToInt(3.4) = 3.
        int barrelCountTillEnd = Mathf.RoundToInt(threshold - value);
        return Localization.Localize("ingame_challenge_barrel_claim_progress")
            .Replace("$V", barrelCountTillEnd.ToString())
            .Replace("$G", threshold.ToString());
    }

    public override string GetSuccessText()
    {
        return Localization.Localize("ingame_challenge_barrel_claim_success")
            .Replace("$G", threshold.ToString());
    }

    public override string GetTempFailText()
    {
        // Uses tempFailValue, not value, so the count shown is the one stored for the temporary
        // failure.
        int barrelCountTillEnd = Mathf.RoundToInt(threshold - tempFailValue);
        return Localization.Localize("ingame_challenge_barrel_claim_fail")
            .Replace("$V", barrelCountTillEnd.ToString())
            .Replace("$G", threshold.ToString());
    }

    public override string GetFailedText()
    {
        int barrelCountTillEnd = Mathf.RoundToInt(threshold - value);
        return Localization.Localize("ingame_challenge_barrel_claim_fail")
            .Replace("$V", barrelCountTillEnd.ToString())
            .Replace("$G", threshold.ToString());
    }

    public static string ToStringForInterface(float goal)
    {
        return Localization.Localize("ingame_challenge_barrel_claim_location_infos")
            .Replace("$G", goal.ToString());
    }

    public override string GetIconName()
    {
        return "barrel-score";
    }

    /// <summary>
    /// Returns the same name as GetIconName but needs no instance.
    /// </summary>
    public static string GetIconeName()
    {
        return "barrel-score";
    }
}
