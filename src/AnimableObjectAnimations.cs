/*
 * Plays curve-driven transform animations on named children of animated objects. PlayAnimation
 * finds the category, child and curve set, backs up the child's pose in the shared static
 * InitialTransformByGo and queues a RunningAnimation. Each Update resets every animated object to
 * that pose and applies non-additive channels. A second pass then applies additive channels, and
 * in it each animation advances and is dropped once finished. The stop methods either remove
 * animations at once or let them end after the current cycle.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimableObjectAnimations : MonoBehaviour
{
    /// <summary>
    /// Copy of a transform's local position, rotation and scale at construction; later changes to
    /// the transform don't alter it.
    /// </summary>
    public class StoreTransform
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale;

        public StoreTransform(Transform reference)
        {
            localPosition = reference.localPosition;
            localRotation = reference.localRotation;
            localScale = reference.localScale;
        }
    }

    public List<ObjectAnimationCategory> Categories;

    private static Color s_color = Color.blue;
    /// <summary>
    /// Static, so it is shared by all instances and read directly by RunningAnimation; it holds the
    /// pose each frame restarts from.
    /// </summary>
    public static Dictionary<GameObject, StoreTransform> InitialTransformByGo = new Dictionary<GameObject, StoreTransform>();
    /// <summary>
    /// Quarter turn about world up, which turns a heading of (0,0,1) into (1,0,0).
    /// </summary>
    private static Quaternion s_up90 = Quaternion.AngleAxis(90, Vector3.up);
    List<RunningAnimation> m_currentAnimations = new List<RunningAnimation>();

    void Update()
    {
        //first pass to init all component and be sure that there is no offset when animation override animation, and to apply rotation before additive rotation
        for (int i = m_currentAnimations.Count - 1; i > -1; i--)
        {
            RunningAnimation runningAnim = m_currentAnimations[i];
            GameObject go = runningAnim.GameObject;
            // The reset runs once per animation, so when several animations share one object only
            // the non-additive result of the lowest-index one survives this pass.
            go.transform.localPosition = InitialTransformByGo[go].localPosition;
            go.transform.localRotation = InitialTransformByGo[go].localRotation;
            go.transform.localScale = InitialTransformByGo[go].localScale;

            runningAnim.InternalUpdate();
        }

        //second pass for additive manipulation
        for (int i = m_currentAnimations.Count - 1; i > -1; i--)
        {
            RunningAnimation runningAnim = m_currentAnimations[i];
            // Returns true once the animation has finished or its object is null, and Update then
            // removes it.
            if (runningAnim.InternalUpdate(true))
            {
                m_currentAnimations.RemoveAt(i);
                runningAnim = null;
            }
        }
    }

    public void PlayAnimation(ObjectAnimationDescriptor anim, string eventName)
    {
        // Each category whose name matches queues its own animation.
        for (int i = 0; i < Categories.Count; i++)
        {
            if (Categories[i].CategoryName == anim.Category)
            {
                Transform childTransform = GenericTool.FindInChildren(anim.GameObject.transform, anim.ChildrenName);
                if (childTransform == null)
                {
                    // A missing child aborts silently, whereas StopAnimation logs this case.
                    return;
                }
                GameObject go = childTransform.gameObject;
                if (go != null)
                {
                    // While another animation still runs on the object its backup is kept, so the
                    // new animation starts from the original pose rather than a displaced one.
                    if (!InitialTransformByGo.ContainsKey(go) || !AnimationRunningOnGameObject(go))
                    {
                        //Backup initial transform to allow override 
                        InitialTransformByGo[go] = new StoreTransform(go.transform);
                    }
                }

                if (anim.Unit != null)
                {
                    // Axis perpendicular to the unit's flat heading toward its destination;
                    // without a unit, world up is used.
                    Vector3 orthogonalOfDirection = s_up90 * (anim.Unit.WantedDestination - anim.Unit.Position).normalized;
                    m_currentAnimations.Add(new RunningAnimation(go, FindPartAnimable(anim.Animation, Categories[i]), anim.Speed, orthogonalOfDirection, anim.Delay, anim.Amplitude));
                }
                else
                {
                    m_currentAnimations.Add(new RunningAnimation(go, FindPartAnimable(anim.Animation, Categories[i]), anim.Speed, Vector3.up, anim.Delay, anim.Amplitude));
                }
                // Tags the new animation so AnimationRunning and StopAnimation can find it.
                m_currentAnimations[m_currentAnimations.Count - 1].EventName = eventName;
            }
        }
    }

    public void StopEveryAnimations(GameObject go)
    {
        // Includes the object and its descendants, so animations on any child stop.
        List<Transform> allTransforms = new List<Transform>(go.GetComponentsInChildren<Transform>());
        allTransforms.Add(go.transform);
        for (int i = m_currentAnimations.Count - 1; i > -1; i--)
        {
            RunningAnimation runningAnim = m_currentAnimations[i];
            if (allTransforms.Contains(runningAnim.TransformAnimable))
            {
                // These keep playing until their timer passes 1 and are then removed by Update;
                // the others are removed now, leaving the object in its last applied pose.
                if (runningAnim.AnimationAllowedToFinish)
                {
                    runningAnim.StopAsked = true;
                }
                else
                {
                    m_currentAnimations.RemoveAt(i);
                    runningAnim = null;
                }
            }
        }
    }

    public bool AnimationRunningOnGameObject(GameObject go)
    {
        foreach (RunningAnimation runningAnim in m_currentAnimations)
        {
            if (runningAnim.GameObject.Equals(go))
            {
                return true;
            }
        }
        return false;
    }

    public bool AnimationRunning(ObjectAnimationDescriptor anim, string eventName)
    {
        Transform childTransform = GenericTool.FindInChildren(anim.GameObject.transform, anim.ChildrenName);
        if (childTransform == null)
        {
            return false;
        }

        GameObject go = childTransform.gameObject;
        for (int i = m_currentAnimations.Count - 1; i > -1; i--)
        {
            RunningAnimation current = m_currentAnimations[i];
            // Matches only the resolved child itself plus the event name given at PlayAnimation;
            // animations already asked to stop still count as running.
            if (current.TargetIs(go) && current.EventName.Equals(eventName))
            {
                return true;
            }
        }

        return false;
    }

    public void StopAnimation(ObjectAnimationDescriptor anim, string eventName)
    {
        Transform childTransform = GenericTool.FindInChildren(anim.GameObject.transform, anim.ChildrenName);
        if (childTransform == null)
        {
            UnityEngine.Logger.LogError("no child found for Event: " + anim.ChildrenName);
            return;
        }

        GameObject go = childTransform.gameObject;
        for (int i = m_currentAnimations.Count - 1; i > -1; i--)
        {
            RunningAnimation current = m_currentAnimations[i];
            if (current.TargetIs(go) && current.EventName.Equals(eventName))
            {
                if (current.AnimationAllowedToFinish)
                {
                    current.StopAsked = true;
                }
                else
                {
                    m_currentAnimations.RemoveAt(i);
                    current = null;
                }
            }

        }
    }

    /// <summary>
    /// Returns the first animation with that name, or null.
    /// </summary>
    private ObjectPartAnimable FindPartAnimable(string animationName, ObjectAnimationCategory category)
    {
        for (int i = 0; i < category.Animations.Count; i++)
        {
            if (animationName == category.Animations[i].AnimationName)
            {
                return category.Animations[i].AnimationPart;
            }
        }
        return null;
    }
}
