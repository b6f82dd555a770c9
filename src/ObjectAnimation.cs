/*
 * Named entry that FindPartAnimable matches by AnimationName to pick a curve set.
 */
using System;

[Serializable]
public class ObjectAnimation
{
    public string AnimationName;
    public ObjectPartAnimable AnimationPart;
}
