using UnityEngine;
using System;

public class Enumerations : MonoBehaviour
{
    /// <summary>
    /// Trick Type.
    /// </summary>
    public enum TrickType
    {
        FORWARD_SPIN_BODYBOARD = 0,
        REVERSE_SPIN_BODYBOARD,
        EL_ROLLO_BODYBOARD,
        BACKFLIP_BODYBOARD,
        ARS_BODYBOARD,
        INVERT_AIR_BODYBOARD,
        FORWARD_AIR_BODYBOARD,
        REVERSE_AIR_BODYBOARD,
    }

    /// <summary>
    /// Rider ID.
    /// </summary>
    public enum RiderID
    {
        NONE = 0,
    }

    // MUST BE THE SAME VALUE THAN IN SPOTRESULT.CS
    public enum RegionID
    {
        undefined = 0,
        r01_usa_eastcoast,
        r02_caribbean,
        r03_usa_norcal,
        r04_usa_socal,
        r05_mexico,
        r06_central_america,
        r07_peru,
        r08_chile,
        r09_brazil,
        r10_south_africa,
        r11_west_africa,
        r12_atlantic_islands,
        r13_portugal_spain,
        r14_france,
        r15_uk,
        r16_med_sea,
        r17_indian_ocean,
        r18_west_indo,
        r19_east_indo,
        r20_east_asia,
        r21_west_oz,
        r22_south_oz,
        r23_east_oz,
        r24_tasmania_nz,
        r25_pacific_ocean,
        r26_hawaii,
    }

    // Stored as an int in GameManager.ConnectedProfileType, where -1 means no profile is connected.
    public enum ProfileType
    {
        Facebook = 0,
    }

    public enum AdRewards
    {
        ONE_LIFE = 0,
        SKIP_BOT_WAVE,
        LIVES_2,
        LIVES_3
    }
}
