/// <summary>
/// Game request kinds, gift 1 and wish 2; the default 0 is unnamed.
/// </summary>
public enum GPGameRequestType {
		TYPE_GIFT = 1,
		TYPE_WISH = 2
};
