/*
 * Covers several small components: query escaping, RemoveTimer, the back key and the native parent
 * that survives a scene load. The timer tests build each object inactive, configure RemoveTimer,
 * then activate it, so the settings are in place before the component is enabled.
 */
using UnityEngine;
using Xunit;

public class SmallBehavioursTests : EngineTest
{
    [Fact]
    public void QueriesEscapePlusAndAmpersandOnly()
    {
        // Only '+' and '&' become lowercase percent codes; '=', the space and the lone '%' stay as
        // they are.
        Assert.Equal("a%2bb%26c=d e%", new FastEscaper().Escape("a+b&c=d e%"));
    }

    /// <summary>
    /// Builds the object inactive so DisableOnly and Timer are set before activation starts the
    /// countdown.
    /// </summary>
    private static RemoveTimer Timed(bool disableOnly, bool pooled, float seconds)
    {
        GameObject go = new GameObject("Effect");
        go.SetActive(false);
        if (pooled)
        {
            go.AddComponent<PoolObject>();
        }
        RemoveTimer timer = go.AddComponent<RemoveTimer>();
        timer.DisableOnly = disableOnly;
        timer.Timer = seconds;
        go.SetActive(true);
        return timer;
    }

    [Fact]
    public void TimedObjectsAreRemovedWhenTheirTimeRunsOut()
    {
        RemoveTimer destroyed = Timed(false, false, 2f);
        RemoveTimer disabled = Timed(true, false, 2f);
        RemoveTimer pooled = Timed(false, true, 2f);

        // At 1.9 s of 2 nothing has been removed yet.
        EngineHost.Run(1.9f);
        Assert.True(destroyed.gameObject.activeSelf && destroyed != null);

        // By 2.1 s the plain one is destroyed. The DisableOnly one and the pooled one are only
        // deactivated, and the pooled one still exists.
        EngineHost.Run(0.2f);
        Assert.True(destroyed.gameObject == null);
        Assert.False(disabled.gameObject.activeSelf);
        Assert.False(pooled.gameObject.activeSelf);
        Assert.True(pooled.gameObject != null);
    }

    [Fact]
    public void TheTimerStartsAgainAfterARemoval()
    {
        RemoveTimer disabled = Timed(true, false, 0.5f);

        // After the first removal, reactivating restarts the full 0.5 s: still active at 0.3 s,
        // off by 0.6 s.
        EngineHost.Run(0.6f);
        disabled.gameObject.SetActive(true);
        EngineHost.Run(0.3f);

        Assert.True(disabled.gameObject.activeSelf);
        EngineHost.Run(0.3f);
        Assert.False(disabled.gameObject.activeSelf);
    }

    [Fact]
    public void TheBackKeyIsSeenInTheFrameItGoesDown()
    {
        BackButtonHelper.Blocked = false;
        Assert.False(BackButtonHelper.IsBackDown());

        // The Escape press counts only in the frame it goes down. Blocked hides it unless
        // IsBackDown is passed true.
        EngineHost.PressKey(KeyCode.Escape);
        Assert.True(BackButtonHelper.IsBackDown());
        BackButtonHelper.Blocked = true;
        Assert.False(BackButtonHelper.IsBackDown());
        Assert.True(BackButtonHelper.IsBackDown(true));
        BackButtonHelper.Blocked = false;
        // One frame later the press is no longer reported.
        EngineHost.Frame(0.1f);

        Assert.False(BackButtonHelper.IsBackDown());
    }

    [Fact]
    public void TheNativeParentIsActiveAndSurvivesASceneLoad()
    {
        GameObject parent = new GameObject("AndroidNativeParent");
        GameObject other = new GameObject("Other");
        parent.AddComponent<AndroidNativeParent>();

        // Loading a level destroys the ordinary object but keeps the one carrying
        // AndroidNativeParent, still active.
        Application.LoadLevel("CreationMap");

        Assert.True(parent != null && parent.activeSelf);
        Assert.True(other == null);
    }
}
