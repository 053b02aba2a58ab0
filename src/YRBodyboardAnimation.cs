/// <summary>
/// Holds a single member, DEPREC, whose value is 0.
/// </summary>
public enum YRBodyboardAnimation {
	DEPREC = 0
};
