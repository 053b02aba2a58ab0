// Stand-in for the Swrve Unity SDK's IapRewards (what an in-app purchase gives the player): holds the
// currencies given.
using System.Collections.Generic;

public class IapRewards
{
	// Stand-in only: currency name -> amount, for tests to read.
	public readonly Dictionary<string, long> Currencies = new Dictionary<string, long>();

	public IapRewards()
	{
	}

	public IapRewards(string currencyName, long amount)
	{
		Currencies[currencyName] = amount;
	}
}
