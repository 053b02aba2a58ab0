/// <summary>
/// Input device choices, where Auto is 0 and therefore the default.
/// </summary>
public enum YRInputDevice
{
	Auto,
	Keyboard,
	Touch,
	GamePad
}
