using System;

/// <summary>
/// An int kept masked in memory, so that a memory editor cannot find and change it.
/// </summary>
[Serializable]
public struct SafeInt
{
    private static readonly int s_mask = new Random().Next();

    private int m_masked;

    public SafeInt(int value)
    {
        m_masked = value ^ s_mask;
    }

    public static implicit operator int(SafeInt safe)
    {
        return safe.m_masked ^ s_mask;
    }

    public static implicit operator SafeInt(int value)
    {
        return new SafeInt(value);
    }
}
