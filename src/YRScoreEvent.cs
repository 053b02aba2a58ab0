/*
 * Carries one score event: a type plus named parameters in a Hashtable, set by the producer and
 * read back by name. The typed getters cast or format the stored object. getStringParam returns an
 * empty string for a missing name or for any type other than float, int or string.
 */
using System.Collections;

/* Generic class to push events specific to "YRScoreManager" code
 * Events contains parameters to access (tricksIndex, tubeIndex, etc .. )
 **/
public class YRScoreEvent
{
	protected YRScoreEventType __typeEvent;
	protected Hashtable __params;

	public YRScoreEvent(YRScoreEventType _type)
	{
		__typeEvent = _type;
		__params = new Hashtable();
	}

	public void setParam(string _name, object _value)
	{
		// Hashtable.Add throws on a name already set, so each name can be set only once per event.
		__params.Add(_name, _value);
	}
	
	public YRScoreEventType GetEventType()
	{
		return __typeEvent;
	}

	public object getParam(string _name)
	{
		return __params[_name];
	}

	public float getFloatParam(string _name)
	{
		// Unboxing needs a stored float exactly; a boxed int or a missing name throws.
		return (float)__params[_name];
	}

	public string getStringParam(string _name)
	{
		string res = string.Empty;
		if (__params[_name] is float)
		{
			res = ((float)__params[_name]).ToString();
		}
		else if (__params[_name] is int)
		{
			res = ((int)__params[_name]).ToString();
		}
		else if (__params[_name] is string)
		{
			res = (string)__params[_name];
		}
		return res;
	}
}
