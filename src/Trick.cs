/*
 * Holds the fixed catalogue of bodyboard tricks and answers lookups against it. The static Tricks
 * list is the single table. GetTrickFromTrickName and GetSwipeDirectionFromTrickType both scan it
 * in order for the first entry whose TrickName matches. GetTextureFromTrick turns an entry's
 * IllustrationId into a texture loaded from Resources. A lookup that finds nothing logs an error
 * and returns a fallback instead of throwing, so callers must handle null or the default
 * direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trick {

    /// <summary>
    /// This is a folder under a Resources directory. GetTextureFromTrick appends "/" and the
    /// IllustrationId, so no trailing slash belongs here.
    /// </summary>
    public static string TexturesPath = "Textures/Tricks";

    public YRTrickName TrickName;
    public string TrickDisplayName;
    public bool SpecialTrick;
    public Enumerations.RegionID UnlockedAtRegion;
    public string VideoURL;
    public YRSwipeDirection SwipeDirection;
    public string IllustrationId;

    /// <summary>
    /// Built once when the class is first used. Each of the eight entries has its own TrickName and
    /// its own swipe direction, so a scan by either value finds at most one match. Fields left out
    /// of an initializer keep their defaults, so SpecialTrick is false for every entry.
    /// </summary>
    public static List<Trick> Tricks = new List<Trick>
    {
        new Trick
        {
            TrickDisplayName = "Forward Spin",
            UnlockedAtRegion = Enumerations.RegionID.r03_usa_norcal,
            TrickName = YRTrickName.FORWARD_SPIN_BODYBOARD,
            VideoURL = "https://videos.example/channel/trick-tutorials",
            SwipeDirection = YRSwipeDirection.E,
            IllustrationId = "trick_1_forward_spin_bodyboard"
        },
        new Trick
        {
            TrickDisplayName = "El Rollo",
            UnlockedAtRegion = Enumerations.RegionID.r05_mexico,
            TrickName = YRTrickName.EL_ROLLO_BODYBOARD,
            VideoURL = "https://videos.example/channel/trick-tutorials",
            SwipeDirection = YRSwipeDirection.N,
            IllustrationId = "trick_2_el_rollo_bodyboard"
        },
        new Trick
        {
            TrickDisplayName = "Reverse Air",
            UnlockedAtRegion = Enumerations.RegionID.r07_peru,
            TrickName = YRTrickName.REVERSE_AIR_BODYBOARD,
            VideoURL = "https://videos.example/channel/trick-tutorials",
            SwipeDirection = YRSwipeDirection.NW,
            IllustrationId = "trick_3_reverse_air_bodyboard"
        },
        new Trick
        {
            TrickDisplayName = "Reverse Spin",
            UnlockedAtRegion = Enumerations.RegionID.r09_brazil,
            TrickName = YRTrickName.REVERSE_SPIN_BODYBOARD,
            VideoURL = "https://videos.example/channel/trick-tutorials",
            SwipeDirection = YRSwipeDirection.W,
            IllustrationId = "trick_4_reverse_spin_bodyboard"
        },
        new Trick
        {
            TrickDisplayName = "ARS",
            UnlockedAtRegion = Enumerations.RegionID.r12_atlantic_islands,
            TrickName = YRTrickName.ARS_BODYBOARD,
            VideoURL = "https://videos.example/channel/trick-tutorials",
            SwipeDirection = YRSwipeDirection.SE,
            IllustrationId = "trick_5_ars_bodyboard"
        },
        new Trick
        {
            TrickDisplayName = "Invert Air",
            UnlockedAtRegion = Enumerations.RegionID.r15_uk,
            TrickName = YRTrickName.INVERT_AIR_BODYBOARD,
            VideoURL = "https://videos.example/channel/trick-tutorials",
            SwipeDirection = YRSwipeDirection.S,
            IllustrationId = "trick_6_invert_air_bodyboard"
        },
        new Trick
        {
            TrickDisplayName = "Air Forward",
            UnlockedAtRegion = Enumerations.RegionID.r18_west_indo,
            TrickName = YRTrickName.FORWARD_AIR_BODYBOARD,
            VideoURL = "https://videos.example/channel/trick-tutorials",
            SwipeDirection = YRSwipeDirection.NE,
            IllustrationId = "trick_7_forward_air_bodyboard"
        },
        new Trick
        {
            TrickDisplayName = "Backflip",
            UnlockedAtRegion = Enumerations.RegionID.r21_west_oz,
            TrickName = YRTrickName.BACKFLIP_BODYBOARD,
            VideoURL = "https://videos.example/channel/trick-tutorials",
            SwipeDirection = YRSwipeDirection.SW,
            IllustrationId = "trick_8_backflip_bodyboard"
        }
    };

    /// <summary>
    /// Returns the shared list entry itself, since Trick is a class, so changes to its fields are
    /// seen by every later lookup.
    /// </summary>
    public static Trick GetTrickFromTrickName(YRTrickName trickType)
    {
        foreach (Trick trick in Tricks)
        {
            if (trick.TrickName.Equals(trickType))
            {
                return trick;
            }
        }
        Debug.LogError("[Trick] GetTrickFromTrickName : No Trick found with name : " + trickType);
        // A name that is not in the list gives null, so callers must check before reading fields.
        return null;
    }

    public static YRSwipeDirection GetSwipeDirectionFromTrickType(YRTrickName trickName)
    {
        foreach (Trick trick in Tricks)
        {
            if (trick.TrickName.Equals(trickName))
            {
                return trick.SwipeDirection;
            }
        }
        Debug.LogError("[Trick] GetTrickFromTrickName : No Trick found with name : " + trickName);
        // With no match the result is N, the same direction El Rollo uses, so a caller can only
        // tell a miss from that trick through the error log.
        return YRSwipeDirection.N;
    }

    public static Texture GetTextureFromTrick(Trick trick)
    {
        // For Forward Spin this loads "Textures/Tricks/trick_1_forward_spin_bodyboard" as a
        // Texture2D. A missing asset, or an asset of another type, gives null.
        Texture texture = Resources.Load(TexturesPath + "/" + trick.IllustrationId, typeof(Texture2D)) as Texture;
        if (texture == null)
        {
            Debug.LogError("[Trick] Error Loading Texture with ID : " + trick.IllustrationId);
            // Null is returned after logging, so the caller decides what to show in place of the
            // illustration.
            return null;
        }
        return texture;
    }
}
