/*
 * Tests how GuiManager stacks panels, tweens them in and out, dims what lies below the top panel,
 * switches scene input off and runs full-screen fades and level loads. Each test builds bare
 * panels with the Panel helper and drives them through GuiManager.instance. It then advances time
 * with Frames or Engine.Frame and checks alpha, position, scale, depth, active state and collider
 * state partway through and at the end. ButtonOn and Dim read that state back without changing it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 19: GuiManager's panel stack, its dim, the input it switches off, and its full fades.
/// </summary>
public class PanelTests : GameTest
{
    private static GuiManager Gui
    {
        get { return GuiManager.instance; }
    }

    /// <summary>
    /// An inactive panel with one button.
    /// </summary>
    private static GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.AddComponent<UIPanel>();
        GameObject button = new GameObject(name + "Button");
        button.transform.parent = panel.transform;
        button.AddComponent<BoxCollider2D>();
        // The panel starts inactive so that a show has to activate it.
        panel.SetActive(false);
        return panel;
    }

    private static bool ButtonOn(GameObject panel)
    {
        // The true argument includes inactive children, so this works on a panel that is still
        // hidden.
        return panel.GetComponentsInChildren<BoxCollider2D>(true)[0].enabled;
    }

    private float Dim
    {
        // Either fade panel can be the one carrying the dim, so the larger alpha of the two is
        // used.
        get { return System.Math.Max(Scene.Fade.mainPanel.alpha, Scene.Fade.secondaryPanel.alpha); }
    }

    [Fact]
    public void EachStyleAnimatesInWithButtonsOffUntilItEnds()
    {
        GameObject plain = Panel("Plain");
        GameObject above = Panel("Above");
        GameObject behind = Panel("Behind");
        UIPanel plainPanel = plain.GetComponent<UIPanel>();
        UIPanel behindPanel = behind.GetComponent<UIPanel>();

        Gui.ShowGui<PlainGuiTweener>(plain);
        Assert.True(plain.activeSelf);
        // At a quarter second the fade is expected to be partway, so alpha is somewhere in
        // 0.3–0.7, and the buttons stay off until it ends.
        Frames(0.25f);
        Assert.InRange(plainPanel.alpha, 0.3f, 0.7f);
        Assert.False(ButtonOn(plain));
        Frames(0.35f);
        Assert.Equal(1f, plainPanel.alpha);
        Assert.True(ButtonOn(plain));

        Gui.ShowGui<FromAboveGuiTweener>(above);
        // Showing a new panel on top switches off the buttons of the panel underneath straight
        // away.
        Assert.False(ButtonOn(plain));
        Engine.Frame(1f / 60);
        // After one frame the from-above style has placed the panel at y 720, and it then slides
        // down to rest at 0.
        Assert.Equal(720f, above.transform.localPosition.y);
        Frames(0.25f);
        Assert.True(above.transform.localPosition.y < 0);
        Assert.False(ButtonOn(above));
        Frames(0.35f);
        Assert.Equal(0f, above.transform.localPosition.y);
        Assert.True(ButtonOn(above));
        Assert.True(above.GetComponent<UIPanel>().depth > plainPanel.depth);

        Gui.ShowGui<FromBehindGuiTweener>(behind);
        Engine.Frame(1f / 60);
        // The from-behind style starts at half scale and zero alpha, and grows to full scale and
        // full alpha together.
        Assert.Equal(0.5f, behind.transform.localScale.x);
        Assert.Equal(0f, behindPanel.alpha);
        Frames(0.6f);
        Assert.Equal(1f, behind.transform.localScale.x);
        Assert.Equal(1f, behindPanel.alpha);
        Assert.True(ButtonOn(behind));
        // The button of the panel now underneath, 'above', is off again.
        Assert.False(ButtonOn(above));

        // A show started from a finish callback still reports its own finish.
        GuiTweener tweener = new GameObject("Tweener").AddComponent<PlainGuiTweener>();
        GuiTweenContainer chained = new GuiTweenContainer(Panel("Chained"), tweener);
        var finished = new System.Collections.Generic.List<bool>();
        tweener.ShowGui(chained, 300, true, 0.1f, direction =>
        {
            finished.Add(direction);
            // This second show starts with direction false from inside the first finish callback,
            // and its own finish must still be reported, giving the list {true, false}.
            tweener.ShowGui(chained, 300, false, 0.1f, finished.Add);
        });
        Frames(0.5f);
        Assert.Equal(new[] { true, false }, finished);
    }

    [Fact]
    public void HideGuiHidesOnlyTheTopPanelAndHideLastShowsTheNext()
    {
        GameObject lower = Panel("Lower");
        GameObject top = Panel("Top");
        GameObject next = Panel("Next");
        Gui.ShowGui(lower);
        Frames(0.6f);
        Gui.ShowGui(top);
        Frames(0.6f);

        // 'lower' is not the top panel, so this call leaves both panels open, and lower's button
        // stays off because 'top' is still above it.
        Gui.HideGui(lower);
        Frames(0.6f);
        Assert.True(lower.activeSelf && top.activeSelf);
        Assert.False(ButtonOn(lower));

        Gui.HideGui(top);
        // During the hide animation the top panel stays active with its button off. Once the
        // animation ends it goes inactive and the panel below regains its button.
        Frames(0.25f);
        Assert.True(top.activeSelf);
        Assert.False(ButtonOn(top));
        Frames(0.35f);
        Assert.False(top.activeSelf);
        Assert.True(ButtonOn(lower));

        Gui.HideLast(next);
        // 1.2 s allows the hide of 'lower' and then the show of 'next' to play out one after the
        // other.
        Frames(1.2f);
        Assert.False(lower.activeSelf);
        Assert.True(next.activeSelf);
        Assert.Equal(1f, next.GetComponent<UIPanel>().alpha);
        Assert.True(ButtonOn(next));
    }

    [Fact]
    public void SceneInputIsOffWhileAnyPanelIsOpen()
    {
        GameObject sceneObject = new GameObject("Ground");
        BoxCollider2D collider = sceneObject.AddComponent<BoxCollider2D>();
        sceneObject.AddComponent<SceneCollider>();
        Recycler component = new GameObject("Input").AddComponent<Recycler>();
        // The registered component is expected to be switched off with the scene colliders
        // whenever any panel is open.
        Gui.AddComponentToDisable(component);
        GameObject first = Panel("First");
        GameObject second = Panel("Second");
        Gui.ShowGui(first);
        Frames(0.6f);
        Gui.HideLast();
        Frames(0.6f);
        Assert.True(collider.enabled && component.enabled);

        Gui.ShowGui(first);
        // Input goes off the moment a show starts, not when it ends.
        Assert.False(collider.enabled || component.enabled);
        Frames(0.6f);
        Gui.ShowGui(second);
        Frames(0.6f);
        Gui.HideLast();
        Frames(0.6f);
        // 'first' is still open after 'second' closes, so input stays off.
        Assert.False(collider.enabled || component.enabled);
        Gui.HideLast();
        Frames(0.25f);
        // Input comes back only once the last panel has finished hiding.
        Assert.False(collider.enabled || component.enabled);
        Frames(0.35f);
        Assert.True(collider.enabled && component.enabled);
    }

    [Fact]
    public void GuiObjectControllerFallsBackToItsOwnObject()
    {
        GameObject panel = Panel("Own");
        // The controller has no target set, so Show and Hide act on the panel it sits on.
        GuiObjectController controller = panel.AddComponent<GuiObjectController>();
        controller.Show();
        Frames(0.6f);
        Assert.True(panel.activeSelf);
        Assert.Equal(1f, panel.GetComponent<UIPanel>().alpha);
        controller.Hide();
        Frames(0.6f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void DimSitsUnderTheTopPanelAndFadesWithTheLast()
    {
        Launch();
        GameObject menu = Scene.Menus[0];
        Assert.True(Shown(menu));
        // After Launch the first menu is open with a dim alpha of 0.6.
        Assert.Equal(0.6f, Dim, 3);

        GameObject top = Panel("Top");
        Gui.ShowGui(top);
        Frames(0.6f);
        Assert.Equal(0.6f, Dim, 3);
        UIPanel dim = Scene.Fade.mainPanel.alpha > Scene.Fade.secondaryPanel.alpha ? Scene.Fade.mainPanel : Scene.Fade.secondaryPanel;
        // The dim's depth sits one below the top panel's depth, so it covers everything except
        // that panel.
        Assert.Equal(top.GetComponent<UIPanel>().depth - 1, dim.depth);

        Gui.HideLast();
        Frames(0.6f);
        Assert.Equal(0.6f, Dim, 3);
        Gui.HideLast();
        Frames(0.6f);
        Assert.False(Shown(menu));
        // Closing the last panel fades the dim fully out.
        Assert.Equal(0f, Dim, 3);
    }

    [Fact]
    public void CallbacksRunAfterTheFullFades()
    {
        Launch();
        int fadedIn = 0;
        int fadedOut = 0;
        Gui.CallAfterFadeIn(() => fadedIn++);
        // The fade-in callback has not run at 0.7 s but has run by 0.9 s, when the dim has reached
        // full alpha.
        Frames(0.7f);
        Assert.Equal(0, fadedIn);
        Frames(0.2f);
        Assert.Equal(1, fadedIn);
        Assert.Equal(1f, Dim, 3);

        Gui.CallAfterFadeOut(() => fadedOut++);
        Frames(1f);
        // Registering a fade-out callback does not start a fade out. It runs only after FadeOut is
        // called and the fade has finished.
        Assert.Equal(0, fadedOut);
        Gui.FadeOut();
        Frames(0.3f);
        Assert.Equal(0, fadedOut);
        Frames(0.6f);
        Assert.Equal(1, fadedOut);
        Assert.Equal(0f, Dim, 3);
    }

    [Fact]
    public void LoadLevelBuildsTheLevelBehindAFullFade()
    {
        Launch();
        System.Action<string> builder = Engine.SceneBuilder;
        string built = null;
        // Scene building is replaced by a recorder, and the finally block puts the real builder
        // back for other tests.
        Engine.SceneBuilder = name => built = name;
        try
        {
            GameObject kept = new GameObject("Kept");
            Object.DontDestroyOnLoad(kept);
            GameObject late = Panel("Late");
            Gui.LoadLevel("Level");
            Gui.ShowGui(late);
            Frames(0.7f);
            Assert.Null(built);
            // A show requested during the load is held back, so 'late' stays inactive while the
            // screen is almost fully dimmed.
            Assert.False(late.activeSelf);
            Assert.True(Dim > 0.9f);
            Frames(0.2f);
            Assert.Equal("Level", built);
            // The old scene is gone after the build, while the object marked DontDestroyOnLoad
            // survives. Unity's bool conversion reports false for a destroyed object.
            Assert.True(Scene.Main == null);
            Assert.True(kept);
        }
        finally
        {
            Engine.SceneBuilder = builder;
        }
    }
}
