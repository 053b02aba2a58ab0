/*
 * Holds one booster's id, display name, sprite, price and float bonuses as public fields, which
 * XmlSerializer reads and writes and which OverrideBySwrveResource can replace from a remote
 * resource.
 */
using UnityEngine;

public class Booster 
{
	public string BoosterId;
	public string BoosterName;
	
	public string SpriteName;
	
	public int Price;
	
	public float BOOST_TUBE;
	public float BOOST_TRICK;
	
	public float SKILL_ACCEL;
	public float SKILL_BALANCE;
	public float SKILL_CONTROL;
	public float SKILL_TUBE;
	public float SKILL_TAKEOFF;
	public float SKILL_PROJECTION;
	public float SKILL_TECHNIQUE;
	public float SKILL_ALL;
	
	public string BoosterStat; 

	/// <summary>
	/// XmlSerializer needs this parameterless constructor, so a deserialized booster starts at
	/// price 10 until its XML supplies a price.
	/// </summary>
	public Booster()
	{
		Price = 10;
	}
	public Booster(string boosterId)
	{
		BoosterId = boosterId;
		Price = 10;
	}
	public Booster(string boosterId, string spriteName)
	{
		BoosterId = boosterId;
		SpriteName = spriteName;
		Price = 10;
	}
	
	/// <summary>
	/// Only this constructor takes the price from the caller; the others fix it at 10.
	/// </summary>
	public Booster(string boosterId, string spriteName, int price)
	{
		BoosterId = boosterId;
		SpriteName = spriteName;
		Price = price;
	}

	/* OVERRIDE BY SWRVE */
	
	public void OverrideBySwrveResource(Swrve.ResourceManager.SwrveResource resource)
	{
		UnityEngine.Debug.LogWarning("OVERRIDDEN BOOSTER WITH SWRVE : "+BoosterId);
		
		// Each read passes the current value as its fallback, so a resource that lacks a key
		// leaves that field unchanged. The price is read from the key defaultPrice.
		BoosterName = resource.GetAttribute<string>("BoosterName",BoosterName);
		Price = resource.GetAttribute<int>("defaultPrice",Price);

		BOOST_TUBE = resource.GetAttribute<float>("BOOST_TUBE",BOOST_TUBE);
		BOOST_TRICK = resource.GetAttribute<float>("BOOST_TRICK",BOOST_TRICK);
		SKILL_ACCEL = resource.GetAttribute<float>("SKILL_ACCEL",SKILL_ACCEL);
		SKILL_BALANCE = resource.GetAttribute<float>("SKILL_BALANCE",SKILL_BALANCE);
		SKILL_CONTROL = resource.GetAttribute<float>("SKILL_CONTROL",SKILL_CONTROL);
		SKILL_TUBE = resource.GetAttribute<float>("SKILL_TUBE",SKILL_TUBE);
		SKILL_TAKEOFF = resource.GetAttribute<float>("SKILL_TAKEOFF",SKILL_TAKEOFF);
		SKILL_PROJECTION = resource.GetAttribute<float>("SKILL_PROJECTION",SKILL_PROJECTION);
		SKILL_TECHNIQUE = resource.GetAttribute<float>("SKILL_TECHNIQUE",SKILL_TECHNIQUE);
		SKILL_ALL = resource.GetAttribute<float>("SKILL_ALL",SKILL_ALL);
	}
}
