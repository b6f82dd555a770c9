/*
 * Drives AnimableObjectAnimations on a tank with a child turret. Each test builds curve-driven
 * parts, registers them under one category, plays them by descriptor and advances the engine
 * clock, then checks the turret or tank transform. Part and Curve give every channel a curve
 * object without keys, so a test only enables and keys the channels it checks. The constructor
 * first clears the static initial-transform cache, because it is shared across instances and would
 * otherwise carry a previous test's baseline into this one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AnimationTests : EngineTest
{
    private readonly GameObject m_tank;
    private readonly Transform m_turret;
    private readonly AnimableObjectAnimations m_animations;

    public AnimationTests()
    {
        AnimableObjectAnimations.InitialTransformByGo.Clear();
        m_tank = new GameObject("Tank");
        m_turret = new GameObject("Turret").transform;
        m_turret.parent = m_tank.transform;
        // The non-zero baseline lets the first test tell an absolute channel from an additive one:
        // y is replaced, not 2 plus the curve, while z ends at 3 plus the curve.
        m_turret.localPosition = new Vector3(1f, 2f, 3f);
        m_animations = m_tank.AddComponent<AnimableObjectAnimations>();
        // Starts with no categories; AddAnimation creates the single "Moves" category on first
        // use, which is the name Descriptor always asks for.
        m_animations.Categories = new List<ObjectAnimationCategory>();
    }

    /// <summary>
    /// Spreads the keys evenly over normalised time 0 to 1. Curve(0, 10) puts 0 at t=0 and 10 at
    /// t=1, and Curve(a, b, c) uses 0, 0.5 and 1. A single value sits at t=0, and no values leaves
    /// a curve without keys.
    /// </summary>
    private static ObjectPartCurveOffset Curve(params float[] values)
    {
        ObjectPartCurveOffset curve = new ObjectPartCurveOffset();
        curve.Curve = new AnimationCurve();
        for (int i = 0; i < values.Length; i++)
        {
            // The single-value branch avoids dividing by zero when Length is 1.
            curve.Curve.AddKey(values.Length == 1 ? 0f : (float)i / (values.Length - 1), values[i]);
        }
        return curve;
    }

    private static ObjectPartAnimable Part(float duration, bool loop = false, bool loopAllowFinish = false)
    {
        ObjectPartAnimable part = new ObjectPartAnimable();
        part.Duration = duration;
        part.Loop = loop;
        part.LoopAllowFinish = loopAllowFinish;
        // Every channel gets a curve object even while disabled, so a test can assign a keyed
        // curve or set Amplitude on a channel without creating it first.
        part.Position = new XYZPartCurveTranslate { CurveX = Curve(), CurveY = Curve(), CurveZ = Curve() };
        part.Rotation = new XYZPartCurveRotation { CurveX = Curve(), CurveY = Curve(), CurveZ = Curve() };
        part.Scale = new XYZPartCurve { CurveX = Curve(), CurveY = Curve(), CurveZ = Curve() };
        part.UVPosition = new UVPartCurve { CurveX = Curve(), CurveY = Curve() };
        return part;
    }

    private void AddAnimation(string name, ObjectPartAnimable part)
    {
        if (m_animations.Categories.Count == 0)
        {
            m_animations.Categories.Add(new ObjectAnimationCategory { CategoryName = "Moves", Animations = new List<ObjectAnimation>() });
        }
        m_animations.Categories[0].Animations.Add(new ObjectAnimation { AnimationName = name, AnimationPart = part });
    }

    /// <summary>
    /// The default child is the turret; passing string.Empty targets the tank itself, as the tests
    /// that read m_tank.transform rely on.
    /// </summary>
    private ObjectAnimationDescriptor Descriptor(string name, string child = "Turret")
    {
        return new ObjectAnimationDescriptor { Category = "Moves", GameObject = m_tank, ChildrenName = child, Animation = name };
    }

    [Fact]
    public void APartAnimationMovesTheChildAlongItsCurvesThenEnds()
    {
        ObjectPartAnimable slide = Part(1f);
        slide.Position.Enabled = true;
        slide.Position.CurveX = Curve(0f, 10f);
        slide.Scale.Enabled = true;
        slide.Scale.CurveY = Curve(1f, 3f);
        slide.Position.CurveY = Curve(1f, 1f);
        slide.Position.CurveY.Amplitude = 0.5f;
        AddAnimation("Slide", slide);
        ObjectPartAnimable lift = Part(1f);
        lift.Position.Enabled = true;
        lift.Position.Additive = true;
        lift.Position.CurveZ = Curve(2f, 2f);
        AddAnimation("Lift", lift);

        // Two animations run together on the same child under different ids, "Move" and "Lift", so
        // the test can check how an absolute position and an additive one combine.
        m_animations.PlayAnimation(Descriptor("Slide"), "Move");
        m_animations.PlayAnimation(Descriptor("Lift"), "Lift");
        EngineHost.Run(0.5f);

        Assert.True(m_animations.AnimationRunning(Descriptor("Slide"), "Move"));
        // These are the expectations halfway through the 1-second parts. x is near 4.5 on the
        // 0-to-10 curve, compared to one decimal. y is the constant 1 scaled by Amplitude 0.5,
        // replacing the baseline 2. z is the baseline 3 plus Lift's additive 2. Scale y lies
        // between 1 and 3 at about 1.9, and scale x stays 1 because only CurveY was keyed.
        Assert.Equal(4.5f, m_turret.localPosition.x, 1);
        Assert.Equal(0.5f, m_turret.localPosition.y, 3);
        Assert.Equal(5f, m_turret.localPosition.z, 3);
        Assert.Equal(1.9f, m_turret.localScale.y, 1);
        Assert.Equal(1f, m_turret.localScale.x, 3);

        // Another 0.6 s takes the total past the 1-second duration, so Slide must have ended,
        // nothing may still run on the turret, and x must rest on the curve's last key.
        EngineHost.Run(0.6f);
        Assert.False(m_animations.AnimationRunning(Descriptor("Slide"), "Move"));
        Assert.False(m_animations.AnimationRunningOnGameObject(m_turret.gameObject));
        Assert.Equal(10f, m_turret.localPosition.x, 3);
    }

    [Fact]
    public void DelaySpeedAndAmplitudeShapeTheTimeline()
    {
        ObjectPartAnimable slide = Part(2f);
        slide.Delay = 0.5f;
        slide.Position.Enabled = true;
        slide.Position.CurveX = Curve(0f, 10f);
        AddAnimation("Slide", slide);
        // An empty child name makes the animation move the tank's own transform.
        ObjectAnimationDescriptor descriptor = Descriptor("Slide", string.Empty);
        descriptor.Speed = 4f;
        descriptor.Delay = 0.5f;
        // Amplitude 2 doubles the curve's end value of 10 to the final 20 asserted below.
        descriptor.Amplitude = 2f;

        m_animations.PlayAnimation(descriptor, "Move");
        // The assertions pin the shaped timeline. x is still 0 after 0.4 s while the delays hold
        // it, lies between 3 and 4 after 0.65 s, and is finished at 20 after 1.15 s despite the
        // part's 2-second duration.
        EngineHost.Run(0.4f);
        Assert.Equal(0f, m_tank.transform.localPosition.x, 3);
        EngineHost.Run(0.25f);
        Assert.InRange(m_tank.transform.localPosition.x, 3f, 4f);
        EngineHost.Run(0.5f);

        Assert.Equal(20f, m_tank.transform.localPosition.x, 3);
        Assert.False(m_animations.AnimationRunning(descriptor, "Move"));
    }

    [Fact]
    public void StoppedLoopsEndTheirCycleOnlyWhenAllowed()
    {
        // Both parts loop with a 1-second cycle; only Finishing may complete its current cycle
        // after a stop.
        ObjectPartAnimable finishing = Part(1f, true, true);
        finishing.Position.Enabled = true;
        finishing.Position.CurveX = Curve(0f, 10f);
        AddAnimation("Finishing", finishing);
        ObjectPartAnimable cut = Part(1f, true, false);
        cut.Scale.Enabled = true;
        cut.Scale.CurveX = Curve(1f, 3f);
        AddAnimation("Cut", cut);
        m_animations.PlayAnimation(Descriptor("Finishing"), "A");
        m_animations.PlayAnimation(Descriptor("Cut", string.Empty), "B");
        // At 1.5 s both loops are halfway through their second cycle when they are stopped.
        EngineHost.Run(1.5f);
        Assert.True(m_animations.AnimationRunning(Descriptor("Finishing"), "A"));

        m_animations.StopAnimation(Descriptor("Finishing"), "A");
        m_animations.StopAnimation(Descriptor("Cut", string.Empty), "B");
        // Cut is expected to end at once when stopped. Finishing keeps running until its cycle
        // ends: it is still running 0.3 s later and has ended after 0.6 s, with x at the curve's
        // last key of 10.
        Assert.False(m_animations.AnimationRunning(Descriptor("Cut", string.Empty), "B"));
        EngineHost.Run(0.3f);
        Assert.True(m_animations.AnimationRunning(Descriptor("Finishing"), "A"));
        EngineHost.Run(0.3f);
        Assert.False(m_animations.AnimationRunning(Descriptor("Finishing"), "A"));
        Assert.Equal(10f, m_turret.localPosition.x, 3);

        // StopEveryAnimations on the tank is expected to clear the turret too, and the earlier
        // play request naming an unknown animation and child must not throw.
        m_animations.PlayAnimation(Descriptor("Cut"), "C");
        m_animations.PlayAnimation(Descriptor("Missing", "NoSuchChild"), "D");
        m_animations.StopEveryAnimations(m_tank);
        Assert.False(m_animations.AnimationRunningOnGameObject(m_turret.gameObject));
    }

    [Fact]
    public void AUnitsDirectionOrientsTheOrthogonalAxis()
    {
        ObjectPartAnimable tilt = Part(1f);
        tilt.Rotation.Enabled = true;
        // The constant 90 on CurveX holds the tilt for the whole part, so a single 0.1 s frame is
        // enough to read it.
        tilt.Rotation.OrthogonalIsXAxis = true;
        tilt.Rotation.CurveX = Curve(90f, 90f);
        AddAnimation("Tilt", tilt);
        ObjectAnimationDescriptor towardsZ = Descriptor("Tilt");
        // A unit heading from the origin towards +Z supplies the direction that orients the
        // orthogonal axis.
        towardsZ.Unit = new Unit { Position = Vector3.zero, WantedDestination = new Vector3(0f, 0f, 5f) };

        m_animations.PlayAnimation(towardsZ, "Tilt");
        EngineHost.Frame(0.1f);
        Vector3 withUnit = m_turret.rotation * Vector3.forward;
        m_animations.StopEveryAnimations(m_tank);
        // Resetting the rotation makes the second reading start from the same pose as the first.
        m_turret.localRotation = Quaternion.identity;
        m_animations.PlayAnimation(Descriptor("Tilt"), "Tilt");
        EngineHost.Frame(0.1f);
        Vector3 withoutUnit = m_turret.rotation * Vector3.forward;

        // With the unit, the turret's forward is expected to point straight down; without it,
        // forward points along +X. The unit's heading therefore changes the axis the 90-degree
        // tilt turns about.
        Assert.Equal(-1f, withUnit.y, 3);
        Assert.Equal(1f, withoutUnit.x, 3);
    }
}
