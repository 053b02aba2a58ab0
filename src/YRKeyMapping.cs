/*
 * Maps keys to input channels and throttles polling. Subclasses write values in Update, which
 * Update(deltatime) calls at most once per 0.01 s of accumulated time.
 */
using System.Collections.Generic;

public abstract class YRKeyMapping
{
	public Dictionary<YRKey, YRInput> mapping;
	private YRInput notSetKey;
	
	public YRKeyMapping()
	{
		mapping = new Dictionary<YRKey, YRInput>();
	}

	public YRInput GetKey(YRKey key)
	{
		// Unmapped keys return notSetKey, which this class never assigns, so the result is null.
		if (mapping.ContainsKey(key))
		{
			return mapping[key];
		}
		else
		{
			return notSetKey;
		}
	}

	public void AddButton(YRKey keyName)
	{
		// Dictionary.Add throws on a key that is already mapped.
		mapping.Add (keyName, new YRInput());
	}

	public void AddAnalogic(YRKey keyName)
	{
		AddAnalogic(keyName, 0.01f);
	}

	public void AddAnalogic(YRKey keyName, float deadZone)
	{
		mapping.Add (keyName, new YRAnalogicInput(deadZone));
	}
	
	public abstract void Update();
	/// <summary>
	/// Starting at infinity makes the first Update(deltatime) run at once.
	/// </summary>
	private float lastUpdate = float.PositiveInfinity;
	public void Update(float deltatime) {
		lastUpdate += deltatime;
		// With 0.004 s frames, runs happen on every third call (0.012 s); the excess is discarded
		// when the counter resets.
		if (lastUpdate > 0.01f) {
			this.Update ();
			this.lastUpdate = 0;
		}
	}

	public void Reset()
	{
		foreach (KeyValuePair<YRKey, YRInput> row in mapping)
		{
			row.Value.Reset();
		}
	}
	
    public void ResetInputValues()
    {
        Reset();
	}
	
}
