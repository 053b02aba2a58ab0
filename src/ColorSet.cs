/*
 * Holds the app's named UI colors as a ScriptableObject and serves one shared set through
 * Instance. Instance loads the CustomColorSet resource on first use and falls back to an
 * all-magenta set when that fails. The constructors fill fixed defaults, one color everywhere, or
 * a copy of another set.
 */
using UnityEngine;

[System.Serializable]
public class ColorSet : ScriptableObject
{
	protected static ColorSet instance; // shouldn't be used, use ColorSet.Instance instead

	// App specific
    public Color	SelectedRegionColor;
	public Color	UnlockedRegionColor;
	public Color	LockedRegionColor;
	public Color	HoverColor;
	public Color	UnlockedSpotColor;
	public Color	LatestSpotColor;
	public Color	LockedRegionPinTextColor;
	public Color	UnlockedRegionPinTextColor;
	public Color 	SelectedHelpCursor;
	public Color 	HelpCursor;

	public Color	YRGreen;
	public Color	YROrange;
	public Color	YRRed;
	public Color	YRBlue;
	public Color	YRGrey;

	public Color	ChallengeInProgress;
	public Color	ChallengeSucceeded;
	public Color	ChallengeFailed;
	public Color	ShopItemTitle;
	public Color	ShopItemTitleSelected;
	public Color	ShopLogo;
	public Color	ShopLogoSelected;

	/// <summary>
	/// YRRed and the four Shop colors are not assigned here, so they keep the Color default of zero
	/// in every channel.
	/// </summary>
	public ColorSet()
	{
		SelectedRegionColor 			= Color.white;
		UnlockedRegionColor 			= Color.white;
		LockedRegionColor 				= Color.white;
		HoverColor 						= Color.white;
		UnlockedSpotColor 				= Color.white;
		LatestSpotColor 				= Color.white;
		LockedRegionPinTextColor 		= Color.white;
		UnlockedRegionPinTextColor		= Color.white;
		ChallengeInProgress				= Color.white;
		ChallengeSucceeded				= Color.white;
		ChallengeFailed					= Color.white;
		SelectedHelpCursor				= Color.white;
		HelpCursor						= Color.white;

		YRBlue							= Color.blue;
		YRGreen							= Color.green;
		YROrange						= Color.red;
		YRGrey							= Color.grey;
	}

	/// <summary>
	/// Sets 17 of the color fields to c; YRRed and the four Shop colors stay at their defaults, so
	/// the magenta fallback has those five unset too.
	/// </summary>
	public ColorSet(Color c)
	{
		SelectedRegionColor 			= c;
		UnlockedRegionColor 			= c;
		LockedRegionColor 				= c;
		HoverColor 						= c;
		UnlockedSpotColor 				= c;
		LatestSpotColor 				= c;
		LockedRegionPinTextColor 		= c;
		UnlockedRegionPinTextColor		= c;
		ChallengeInProgress				= c;
		ChallengeSucceeded				= c;
		ChallengeFailed					= c;
		SelectedHelpCursor				= c;
		HelpCursor						= c;
		
		YRBlue							= c;
		YRGreen							= c;
		YROrange						= c;
		YRGrey							= c;
	}
	
	/// <summary>
	/// Color is a struct, so each assignment copies the value and later edits to cp do not reach
	/// this set; the same five fields as in the other constructors are not copied.
	/// </summary>
	public ColorSet(ColorSet cp)
	{
		SelectedRegionColor 			= cp.SelectedRegionColor;
		UnlockedRegionColor 			= cp.UnlockedRegionColor;
		LockedRegionColor 				= cp.LockedRegionColor;
		HoverColor 						= cp.HoverColor;
		UnlockedSpotColor 				= cp.UnlockedSpotColor;
		LatestSpotColor 				= cp.LatestSpotColor;
		LockedRegionPinTextColor 		= cp.LockedRegionPinTextColor;
		UnlockedRegionPinTextColor		= cp.UnlockedRegionPinTextColor;
		ChallengeInProgress				= cp.ChallengeInProgress;
		ChallengeSucceeded				= cp.ChallengeSucceeded;
		ChallengeFailed					= cp.ChallengeFailed;
		SelectedHelpCursor				= cp.SelectedHelpCursor;
		HelpCursor						= cp.HelpCursor;
		
		YRBlue							= cp.YRBlue;
		YRGreen							= cp.YRGreen;
		YROrange						= cp.YROrange;
		YRGrey							= cp.YRGrey;
	}

	
	public static ColorSet Instance
	{
		get
		{
			// The fallback set is cached too, so after a failed load Resources is not searched
			// again while instance holds it.
			if ( instance == null)
				instance = LoadColorSetFromAssets();
			
			return instance;
		}
	}

	// Loads the "CustomColorSet" asset from Resources and returns it as a ColorSet instance
	public static ColorSet LoadColorSetFromAssets()
	{
		ColorSet _instance = Resources.Load("CustomColorSet") as ColorSet;
		// Resources.Load gives null when no asset has that name, and the as cast gives null when
		// the asset is not a ColorSet; either case leads to the magenta set.
		if (_instance == null) 
			_instance = new ColorSet(Color.magenta);
		
		return _instance;
	}
}
