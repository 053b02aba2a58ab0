/// <summary>
/// Package delivery modes, with RELIABLE 0 and UNRELIABLE 1.
/// </summary>
public enum GP_RTM_PackageType {
		RELIABLE    = 0,
		UNRELIABLE  = 1
};
