/// <summary>
/// Input keys, implicitly numbered 0 to 8 starting at UP.
/// </summary>
public enum YRKey
    {
        UP,
		DOWN,
		LEFT,
		RIGHT,
		ACCEL,
		NEUTRAL,
		STALL,
		CUTBACK,
		TRICK
    };
