/*
 * Checks GenericTool's geometry helpers, hierarchy searches, scale-bump tweens and the fake-screen
 * fade against worked values. Each test builds its own objects and drives time through EngineHost.
 * The fade test needs scene objects with the tags, names and components that FadeAndFakeScreenIn
 * and FadeAndFakeScreenOut read. It then checks the scene after each frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GenericToolTests : EngineTest
{
    [Fact]
    public void DistancesAndAnglesFollowTheirAxes()
    {
        // The difference from one to two is (3, 4, 12), which the four distance assertions below
        // use.
        Vector3 one = new Vector3(1f, 2f, 3f);
        Vector3 two = new Vector3(4f, 6f, 15f);

        // 9 + 16 + 144 = 169. Dropping y leaves 9 + 144 = 153, and dropping z leaves sqrt(9 + 16)
        // = 5.
        Assert.Equal(169f, GenericTool.GetDistanceSq(one, two));
        Assert.Equal(153f, GenericTool.GetDistanceWithoutYSq(one, two));
        Assert.Equal(Mathf.Sqrt(153f), GenericTool.GetDistanceWithoutY(one, two));
        Assert.Equal(5f, GenericTool.GetDistanceWithoutZ(one, two));
        // The sign follows the turn about the up axis: forward to right gives +90 and the reverse
        // gives -90, both to three decimals.
        Assert.Equal(90f, GenericTool.AngleSigned(Vector3.forward, Vector3.right, Vector3.up), 3);
        Assert.Equal(-90f, GenericTool.AngleSigned(Vector3.right, Vector3.forward, Vector3.up), 3);
        Assert.Equal(-0.183f, GenericTool.GetDistanceAngle(6.2f, 0.1f), 3);
        Assert.Equal(2, GenericTool.GetNavmeshMaskFromLayer("Not Walkable"));
        // SetX(7) is overwritten by SetXZ below, while y keeps the 8 from SetY, which gives (4, 8,
        // 15).
        one.SetX(7f);
        one.SetY(8f);
        one.SetXZ(two);
        Assert.Equal(new Vector3(4f, 8f, 15f), one);
    }

    [Fact]
    public void ChildrenAreFoundAndReparentedAsTheToolsSay()
    {
        GameObject root = new GameObject("Root");
        root.transform.localScale = Vector3.one * 2f;
        GameObject arm = new GameObject("Arm");
        arm.transform.localScale = Vector3.one * 3f;
        GenericTool.SetParentNGUI(arm, root);
        GameObject hand = new GameObject("Hand");
        hand.transform.parent = arm.transform;
        GameObject hidden = new GameObject("Hidden");
        hidden.transform.parent = arm.transform;
        hidden.SetActive(false);
        UILabel rootLabel = root.AddComponent<UILabel>();
        UILabel handLabel = hand.AddComponent<UILabel>();

        Assert.Equal(Vector3.one * 3f, arm.transform.localScale);
        // An empty name returns the starting transform itself, not a child.
        Assert.Same(root.transform, GenericTool.FindInChildren(root.transform, string.Empty));
        Assert.Same(hand.transform, GenericTool.FindInChildren(root.transform, "Hand"));
        // The inactive child is not found even though its name matches.
        Assert.Null(GenericTool.FindInChildren(root.transform, "Hidden"));
        Assert.Same(handLabel, GenericTool.GetComponentInChildren<UILabel>(root.transform));
        // Order is parent first, then descendant: the root's label comes before the hand's.
        Assert.Equal(new[] { rootLabel, handLabel }, GenericTool.GetComponentsInChildren<UILabel>(root.transform));
    }

    /// <summary>
    /// Reads the time of each key on the tween's curve, so the tests can compare curve shapes as
    /// plain arrays.
    /// </summary>
    private static float[] Times(TweenScale tween)
    {
        return tween.animationCurve.keys.Select(key => key.time).ToArray();
    }

    [Fact]
    public void ScaleBumpsStartWhereTheCodeSaysAndCarryItsKeys()
    {
        GameObject bump = new GameObject("Bump");
        // The bump tweens toward the given scale, starting from 0.9 of it, which is 0.9 here
        // because the target is 2.
        GenericTool.TweenScaleBump(bump, Vector3.one * 2f);
        TweenScale tween = bump.GetComponent<TweenScale>();
        Assert.Equal(Vector3.one * 0.9f, tween.from);
        Assert.Equal(new[] { 0f, 0.6f, 0.9f, 1f }, Times(tween));
        // Partway through, the scale overshoots the target; by 0.4 s in total it settles exactly
        // on 2.
        EngineHost.Run(0.2f);
        Assert.True(bump.transform.localScale.x > 2f);
        EngineHost.Run(0.2f);
        Assert.Equal(Vector3.one * 2f, bump.transform.localScale);
        // TweenFadeOff acts on the same TweenScale component, whose curve must afterwards give 0.6
        // at time 0.6.
        GenericTool.TweenFadeOff(bump);
        Assert.Equal(0.6f, tween.animationCurve.Evaluate(0.6f), 3);

        GameObject bumpIn = new GameObject("BumpIn");
        GenericTool.TweenScaleBumpIn(bumpIn, Vector3.one * 2f);
        TweenScale tweenIn = bumpIn.GetComponent<TweenScale>();
        // Unlike the plain bump, BumpIn leaves the current scale untouched when it is called.
        Assert.Equal(Vector3.one, bumpIn.transform.localScale);
        Assert.Equal(Vector3.one * 0.9f, tweenIn.from);
        // The curve starts at 1, so the first frame shows the full from value, with keys at 0,
        // 0.3, 0.85 and 1.
        Assert.Equal(1f, tweenIn.animationCurve.Evaluate(0f));
        Assert.Equal(new[] { 0f, 0.3f, 0.85f, 1f }, Times(tweenIn));

        GameObject bounce = new GameObject("Bounce");
        bounce.transform.localScale = Vector3.one * 4f;
        // The bounce runs from zero to the object's existing scale of 4. The last argument is
        // expected to leave ignoreTimeScale false.
        TweenScale tweenBounce = GenericTool.TweenBumpBounce(bounce, 0.15f, 1f, 0.9f, false);
        Assert.Equal(Vector3.zero, tweenBounce.from);
        Assert.Equal(Vector3.one * 4f, tweenBounce.to);
        Assert.False(tweenBounce.ignoreTimeScale);
        // TweenScaleBump2 reuses the TweenScale the bounce created, since the returned tween gets
        // the new key times.
        GenericTool.TweenScaleBump2(bounce, Vector3.one);
        Assert.Equal(new[] { 0f, 0.46f, 0.7f, 1f }, Times(tweenBounce));
    }

    /// <summary>
    /// Shorthand for a GameObject that carries the given components from the start.
    /// </summary>
    private static GameObject Root(string name, params System.Type[] components)
    {
        return new GameObject(name, components);
    }

    [Fact]
    public void TheFakeScreenFadesInAndOut()
    {
        // The screen size set here becomes the fake texture's width and height once the fade-in
        // runs.
        EngineHost.SetScreenSize(1280, 720);
        Root("MainCamera", typeof(Camera)).tag = "MainCamera";
        Root("FinalCamera", typeof(Camera)).tag = "FinalCamera";
        GameObject colorWar = Root("Root_ColorWar", typeof(UIRoot));
        Root("UICamera", typeof(Camera)).transform.parent = colorWar.transform;
        UITexture fake = Root("FakeTexture", typeof(UITexture)).GetComponent<UITexture>();
        fake.enabled = false;
        Texture oldCapture = new Texture();
        fake.mainTexture = oldCapture;
        GameObject map = Root("CreationMapRoot");
        GameObject code = Root("Code", typeof(LevelCreation));
        code.transform.parent = map.transform;
        LevelCreation.Instance.BackgroundGrey = Root("BackgroundGrey", typeof(UISprite)).GetComponent<UISprite>();
        LevelCreation.Instance.BlockMapModification = true;
        LevelCreation.Instance.RealCreationMapHidden = true;
        GameObject front = Root("FrontUI");
        GameObject gameplay = Root("Root_Gameplay");
        Root("DisabledManager", typeof(DisabledManager));
        MenusManager.Instance.IsUsed = true;

        // The coroutine runs on DisabledManager. Before its first frame nothing is hidden yet, as
        // the next assertion shows.
        DisabledManager.Instance.StartCoroutine(GenericTool.FadeAndFakeScreenIn());
        Assert.True(front.activeSelf);
        // The first frame captures the screen into a RenderTexture on the fake texture and
        // destroys the old capture. It also zeroes the grey background and hides FrontUI.
        EngineHost.Frame(0.1f);
        Assert.True(LevelCreation.Instance.DarkMoney);
        Assert.True(fake.enabled);
        Assert.Equal(1280, fake.width);
        Assert.Equal(720, fake.height);
        Assert.True(fake.mainTexture is RenderTexture);
        // Unity's overloaded == reports a destroyed object as null, which is why this is not
        // Assert.Null.
        Assert.True(oldCapture == null);
        Assert.Equal(0f, LevelCreation.Instance.BackgroundGrey.alpha);
        Assert.False(front.activeSelf);
        Assert.True(code.activeSelf);
        // Only on the second frame are the level-creation code and the gameplay root deactivated.
        EngineHost.Frame(0.1f);
        Assert.False(code.activeSelf);
        Assert.False(gameplay.activeSelf);

        // The fade-out reactivates every hidden root at once, then runs in timed stages.
        GenericTool.FadeAndFakeScreenOut();
        Assert.True(code.activeSelf && gameplay.activeSelf && front.activeSelf);
        // After 0.35 s the real map is shown again. The fake texture stays on and map editing
        // stays blocked.
        EngineHost.Run(0.35f);
        Assert.False(LevelCreation.Instance.RealCreationMapHidden);
        Assert.True(fake.enabled);
        Assert.True(LevelCreation.Instance.BlockMapModification);
        // After 0.6 s in total the fake texture is transparent and disabled. Map editing and the
        // menus are released.
        EngineHost.Run(0.25f);
        Assert.Equal(0f, fake.alpha);
        Assert.False(fake.enabled);
        Assert.False(LevelCreation.Instance.BlockMapModification);
        Assert.False(MenusManager.Instance.IsUsed);
    }
}
