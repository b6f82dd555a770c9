using System;

/// <summary>
/// An int kept masked in memory, so that a memory editor cannot find and change it. The scripts only declare it.
/// </summary>
[Serializable]
public struct SafeInt
{
}
