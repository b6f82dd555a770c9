/*
 * Named group of animations; PlayAnimation matches CategoryName against a descriptor's category.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ObjectAnimationCategory
{
    public string CategoryName;
    public List<ObjectAnimation> Animations;
}
