// Stand-in for the Facebook Unity SDK 6.x's callback delegates: FacebookDelegate (an answer) and InitDelegate
// (initialisation done).
public delegate void FacebookDelegate(FBResult result);

public delegate void InitDelegate();
