// Stand-in for the Facebook SDK for Unity: its callback delegates.
public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isGameShown);

public delegate void FacebookDelegate(FBResult result);
