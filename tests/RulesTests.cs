/*
 * Checks the helpers the GUI and game rest on: scaled-time delayed calls, the object pool,
 * mirroring of lights and obstructors, transform refreshing, star playback speed, panel
 * preparation, easing curves with their combiners, and the event bus. Each test sets up bare
 * objects, calls one helper and asserts the state after zero, one or several frames. ReadyPanel is
 * a PreparedPanel that reports itself ready at once, so the timing of Prepare's callback can be
 * checked on its own.
 */
using System.Collections.Generic;
using PicoGames.VLS2D;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: delayed calls, pooling, mirroring, the star and panel helpers, curves and events.
/// </summary>
public class RulesTests : GameTest
{
    private class ReadyPanel : PreparedPanel
    {
        public override void StartPreparing()
        {
            // Signals readiness synchronously, so any wait seen in the test comes from Prepare
            // itself.
            Prepared();
        }
    }

    [Fact]
    public void DelayedCallsCountScaledTime()
    {
        int calls = 0;
        // A negative delay runs the call immediately, and the default delay runs it on the next
        // frame.
        TimeManager.instance.DelayedCall(() => calls++, -1);
        Assert.Equal(1, calls);
        TimeManager.instance.DelayedCall(() => calls++);
        Assert.Equal(1, calls);
        Engine.Frame(1f / 60);
        Assert.Equal(2, calls);

        TimeManager.instance.DelayedCall(() => calls++, 0.5f);
        // The second of frames at time scale zero does not count toward the 0.5 s delay. Only 0.4
        // s has passed after it, so the call fires only after a further 0.2 s.
        Time.timeScale = 0;
        Frames(1f);
        Time.timeScale = 1;
        Frames(0.4f);
        Assert.Equal(2, calls);
        Frames(0.2f);
        Assert.Equal(3, calls);
    }

    [Fact]
    public void PoolReusesRecycledObjectsAndDestroysOthers()
    {
        Transform prefab = new GameObject("Prefab").transform;
        prefab.gameObject.AddComponent<Recycler>();
        // One instance is made in advance, so the second Spawn needs a new object.
        prefab.CreatePool(1);
        Transform parent = new GameObject("Parent").transform;
        Transform a = prefab.Spawn(parent);
        Transform b = prefab.Spawn(parent);
        Assert.NotSame(a, b);
        Assert.True(a.gameObject.activeInHierarchy);
        Assert.Same(parent, a.parent);

        a.Recycle(0.5f);
        Frames(0.4f);
        Assert.True(a.gameObject.activeSelf);
        Frames(0.2f);
        Assert.False(a.gameObject.activeSelf);
        // A recycled object goes back inactive under the pool's own transform and is the next one
        // Spawn hands out.
        Assert.Same(ObjectPool.cachedTransform, a.parent);
        Assert.Same(a, prefab.Spawn(parent));

        // Clear recycles every pooled child of the parent, leaving it with no children and both
        // objects inactive.
        parent.Clear();
        Assert.Equal(0, parent.childCount);
        Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
        Transform c = prefab.Spawn();
        Assert.Contains(c, new[] { a, b });
        c.GetComponent<Recycler>().Recycle();
        Assert.False(c.gameObject.activeSelf);
        Assert.Same(c, prefab.Spawn());

        Transform loose = new GameObject("Loose").transform;
        loose.Recycle();
        Engine.Frame(1f / 60);
        // An object that never came from a pool is destroyed rather than kept. Unity destroys it
        // at frame end, after which it compares equal to null.
        Assert.True(loose == null);
    }

    [Fact]
    public void FlipXTwiceRestoresLightsAndObstructors()
    {
        GameObject piece = new GameObject("Piece");
        GameObject wall = new GameObject("Wall");
        wall.transform.parent = piece.transform;
        VLSObstructor obstructor = wall.AddComponent<VLSObstructor>();
        GameObject lamp = new GameObject("Lamp");
        lamp.transform.parent = piece.transform;
        lamp.AddComponent<VLSRadial>();
        Vector3 right = new Vector3(1, 0, 0);

        piece.transform.FlipX();
        Assert.True(obstructor.NormalsReversed);
        // One flip reverses the obstructor's normals and turns the lamp so that its local right
        // points to −x. The second flip restores both.
        Assert.Equal(-1f, (lamp.transform.localRotation * right).x, 3);
        piece.transform.FlipX();
        Assert.False(obstructor.NormalsReversed);
        Assert.Equal(1f, (lamp.transform.localRotation * right).x, 3);
    }

    [Fact]
    public void ObstructorRefresherMarksItsTransformEachFrame()
    {
        Transform tr = new GameObject("Piece").AddComponent<ObstructorRefresher>().transform;
        // The loop runs twice to show the flag is set again on each frame, not just once.
        for (int i = 0; i < 2; i++)
        {
            tr.hasChanged = false;
            Engine.Frame(1f / 60);
            Assert.True(tr.hasChanged);
        }
    }

    [Fact]
    public void StarsChangeSpeedOnlyOnAStateChange()
    {
        ParticleSystem stars = new GameObject("Stars").AddComponent<ParticleSystem>();
        StarsController controller = new StarsController(stars);
        stars.playbackSpeed = 0.3f;
        controller.PlayStars(true);
        // The controller starts out playing, so asking to play again leaves the manually set speed
        // alone. Only a change of state writes 0 or 1.
        Assert.Equal(0.3f, stars.playbackSpeed);
        controller.PlayStars(false);
        Assert.Equal(0f, stars.playbackSpeed);
        stars.playbackSpeed = 0.3f;
        controller.PlayStars(false);
        Assert.Equal(0.3f, stars.playbackSpeed);
        controller.PlayStars(true);
        Assert.Equal(1f, stars.playbackSpeed);
    }

    [Fact]
    public void PreparedPanelRequestsAnUpdateAndCallsBackLater()
    {
        ReadyPanel panel = new GameObject("Panel").AddComponent<ReadyPanel>();
        object requested = null;
        bool prepared = false;
        EventManager.Subscribe(UIEvent.TweenContainerUpdateRequest, args => requested = args[0]);
        panel.Prepare(() => prepared = true);
        // Prepare raises the update request with the panel's GameObject instance id synchronously,
        // but the callback waits one frame even though this panel is ready at once.
        Assert.Equal(panel.gameObject.GetInstanceID(), requested);
        Assert.False(prepared);
        Engine.Frame(1f / 60);
        Assert.True(prepared);
    }

    [Theory]
    [InlineData("EaseOutQuad", 0.5f, 0.75f)]
    [InlineData("EaseInOutQuad", 0.75f, 0.875f)]
    [InlineData("EaseInBackSmall", 0.9f, 1.0143f)]
    [InlineData("EaseOutBackSmall", 0.2f, -0.0465f)]
    [InlineData("EaseInExpo", 0f, 0f)]
    [InlineData("EaseOutExpo", 1f, 1f)]
    [InlineData("EaseOutBounce", 4f / 11, 1f)]
    [InlineData("EaseOutBounce", 8f / 11, 1f)]
    [InlineData("EaseOutBounce", 0.9f, 1f)]
    public void CurveValues(string curve, float x, float expected)
    {
        // Each curve is looked up by name as a public static method and called with x.
        object y = typeof(GuiTweenMethods).GetMethod(curve).Invoke(null, new object[] { x });
        Assert.Equal(expected, (float)y, 0.0005f);
    }

    [Fact]
    public void CombinersAverageTheCurves()
    {
        var none = new List<GuiTweenMethods.EaseDelegate>();
        var two = new List<GuiTweenMethods.EaseDelegate> { GuiTweenMethods.Linear, null, GuiTweenMethods.EaseInQuad };
        var dipping = new List<GuiTweenMethods.EaseDelegate> { GuiTweenMethods.EaseOutBackSmall, GuiTweenMethods.Linear };
        Assert.Equal(0.3f, GuiTweenMethods.CombineAdd(none, 0.3f));
        // 0.375 is the mean of Linear at 0.5 and EaseInQuad at 0.25, which requires the null entry
        // to be skipped. An empty list returns x unchanged.
        Assert.Equal(0.375f, GuiTweenMethods.CombineAdd(two, 0.5f), 0.0001f);
        Assert.Equal(0.3f, GuiTweenMethods.CombineMult(none, 0.3f));
        // 0.35355 is the square root of 0.5 × 0.25.
        Assert.Equal(0.35355f, GuiTweenMethods.CombineMult(two, 0.5f), 0.0001f);
        // This expected value equals the plain product −0.0465 × 0.2, not a root, since one curve
        // dips below zero at x = 0.2.
        Assert.Equal(-0.00929f, GuiTweenMethods.CombineMult(dipping, 0.2f), 0.0001f);
    }

    [Fact]
    public void EventsRunInOrderPerEnumAndAllowUnsubscribing()
    {
        var log = new List<string>();
        EventDelegate first = null;
        first = args =>
        {
            log.Add("first" + args[0]);
            // Unsubscribing while the event is being invoked does not stop the second handler in
            // the same call, and it removes this handler from later invokes.
            EventManager.Unsubscribe(UIEvent.TweenContainerUpdateRequest, first);
        };
        EventManager.Subscribe(UIEvent.TweenContainerUpdateRequest, first);
        EventManager.Subscribe(UIEvent.TweenContainerUpdateRequest, args => log.Add("second" + args[0]));
        EventManager.Subscribe(GameEvent.NewGame, args => log.Add("other"));
        EventManager.Invoke(UIEvent.TweenContainerUpdateRequest, 1);
        EventManager.Invoke(UIEvent.TweenContainerUpdateRequest, 2);
        // The handler on the other enum never runs.
        Assert.Equal(new[] { "first1", "second1", "second2" }, log);
    }
}
