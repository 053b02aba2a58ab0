/// <summary>
/// Collection scope with GLOBAL 0 and FRIENDS 1, the reverse of GCCollectionType.
/// </summary>
public enum GPCollectionType {
		GLOBAL  = 0,
		FRIENDS = 1
};
