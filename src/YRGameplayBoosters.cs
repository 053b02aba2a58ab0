using System.Collections.Generic;

/// <summary>
/// The boosters active for one gameplay session, in percent: BOOST_TRICK cuts the speed and balance
/// lost on tricks, BOOST_TUBE the balance lost in the tube (a value of 25 keeps 75% of the loss).
/// Only these two are read by the rider; the SKILL_* totals of the values given to Init are not
/// used here.
/// </summary>
public class YRGameplayBoosters
{
	public float BOOST_TRICK;
	public float BOOST_TUBE;

	public void Init(Dictionary<string, float> boosterValues)
	{
		// A missing key reads as 0.
		boosterValues.TryGetValue("BOOST_TRICK", out BOOST_TRICK);
		boosterValues.TryGetValue("BOOST_TUBE", out BOOST_TUBE);
	}

	public void Reset()
	{
		BOOST_TRICK = 0f;
		BOOST_TUBE = 0f;
	}
}
