/*
 * Contract for objects that serialise themselves into string key/value pairs.
 */
using System.Collections.Generic;

public interface IYRLogabble {
	Dictionary<string, string> Serialised();
}
