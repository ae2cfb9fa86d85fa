/*
 * Drives the game's UI components through scenes built in code. Each test registers a scene
 * builder with EngineHost, loads it through Load, then advances simulated time with EngineHost.Run
 * or Frame. It then checks which objects are active, their scale, sprites and texts. Private
 * serialized fields are filled with Set inside the builder, before the scene's first frame. The
 * tests cover the facade's screen switching, instruction pages and page numbers, the ticker and
 * highlight pulse, and the off-screen tracker arrow with its camera zoom.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class ScreenTests : EngineTest
{
    /// <summary>
    /// Registers a scene named after T whose builder stores the built object in a captured local,
    /// then loads that scene and runs one frame; the caller gets the object after that first frame,
    /// or null if the builder never ran.
    /// </summary>
    static T Load<T>(System.Func<T> build) where T : class
    {
        T made = null;
        EngineHost.RegisterScene(typeof(T).Name, () => made = build());
        SceneManager.LoadScene(typeof(T).Name);
        EngineHost.Frame();
        return made;
    }

    // The facade shows one screen at a time: hidden ones tween away and switch off, shown ones scale back in,
    // the instructions too once the HUD has hidden them.
    [Fact]
    public void FacadeSwitchesScreensWithItsTweens()
    {
        // Order matters: names[i] pairs with screens[i], and the field set is the name plus
        // "Transform", so "night" fills nightTransform.
        var names = new[] { "hud", "tutorial", "upgrade", "night", "crate" };
        GameObject[] screens = null;
        var ui = Load(() =>
        {
            var facade = new GameObject("UI").AddComponent<UIFacade>();
            screens = names.Select(n => new GameObject(n, typeof(RectTransform))).ToArray();
            for (int i = 0; i < names.Length; i++) Set(facade, names[i] + "Transform", screens[i].transform);
            return facade;
        });
        // Lists active screens in the order of names, so each expected value compares as plain
        // text.
        string Shown() => string.Join(",", screens.Where(s => s.activeSelf).Select(s => s.name));

        // Starting state after 0.3 s: every screen except hud is active.
        EngineHost.Run(0.3f);
        Assert.Equal("tutorial,upgrade,night,crate", Shown());
        ui.ShowUpgradeScreen();
        // Showing the HUD 0.1 s after the upgrade screen, before that tween is done, must still
        // win: 0.6 s later tutorial and upgrade are off and hud is on.
        EngineHost.Run(0.1f);
        ui.ShowHud();
        EngineHost.Run(0.6f);
        Assert.Equal("hud,night,crate", Shown());
        ui.ShowNightScreen();
        EngineHost.Run(0.3f);
        Assert.Equal("night", Shown());
        // Hiding night and showing crate in the same frame leaves crate alone, at scale one, so
        // its scale-in has finished within 0.6 s.
        ui.HideNightScreen();
        ui.ShowCrateScreen();
        EngineHost.Run(0.6f);
        Assert.Equal("crate", Shown());
        Assert.Equal(Vector3.one, screens[4].transform.localScale);
        // Instructions come back after the HUD hid them: the tutorial screen (index 1) is active
        // again at full scale next to crate.
        ui.ShowInstructions();
        EngineHost.Run(0.6f);
        Assert.Equal(("tutorial,crate", Vector3.one), (Shown(), screens[1].transform.localScale));
    }

    // Instruction pages follow their buttons, which stop at either end; the page system wraps around.
    [Fact]
    public void PagesTurnWithTheirButtonsAndWrapAround()
    {
        // Filled inside the builder so the assertions can reach the scene's objects.
        Button next = null, previous = null; GameObject[] pages = null, items = null; Transform numbers = null;
        var system = Load(() =>
        {
            var panel = new GameObject("Instructions").AddComponent<InstructionsPanel>();
            next = new GameObject("Next").AddComponent<Button>();
            previous = new GameObject("Previous").AddComponent<Button>();
            pages = Enumerable.Range(0, 3).Select(i => new GameObject("Page" + i)).ToArray();
            Set(panel, "nextButton", next); Set(panel, "previousButton", previous); Set(panel, "pages", pages);
            // Wired in the builder to the panel's NextPage and PrevoiusPage, spelled as the panel
            // declares them.
            next.onClick.AddListener(panel.NextPage);
            previous.onClick.AddListener(panel.PrevoiusPage);

            // Each page number carries a Text for its digit and an Image whose sprite switches
            // between the sprites named on and off, which the assertions read back by name.
            var prefab = EngineHost.CreatePrefab("Number");
            var nr = prefab.AddComponent<Pagenumber>();
            Set(nr, "numberText", prefab.AddComponent<Text>()); Set(nr, "bgImage", prefab.AddComponent<Image>());
            Set(nr, "activeIcon", new Sprite { name = "on" }); Set(nr, "inactiveIcon", new Sprite { name = "off" });
            var pageSystem = new GameObject("Pages").AddComponent<PageSystem>();
            // Three items per page: seven items make three pages holding 3, 3 and 1 items.
            pageSystem.MaxItemsPerPage = 3;
            Set(pageSystem, "numberPanel", numbers = new GameObject("Numbers").transform); Set(pageSystem, "numberRepresentationPrefab", prefab);
            items = Enumerable.Range(0, 7).Select(i => new GameObject("Item" + i)).ToArray();
            return pageSystem;
        });
        string Active(GameObject[] all) => string.Join(",", all.Where(g => g.activeSelf).Select(g => g.name));

        // Only the first of the three pages is active after load.
        Assert.Equal("Page0", Active(pages));
        // Three clicks of next from Page0 end on Page2, not back on Page0: the buttons stop at the
        // last page.
        next.OnPointerClick(null);
        next.OnPointerClick(null);
        next.OnPointerClick(null);
        Assert.Equal("Page2", Active(pages));
        previous.OnPointerClick(null);
        Assert.Equal("Page1", Active(pages));

        // One number per page: 7 items at 3 per page give numbers 1, 2 and 3, and the first page
        // shows Item0 to Item2.
        system.setupItems(items);
        Assert.Equal("1,2,3", string.Join(",", numbers.GetComponentsInChildren<Text>().Select(t => t.text)));
        Assert.Equal("Item0,Item1,Item2", Active(items));
        // pageDown from the first page wraps to the last, which holds only Item6, and only the
        // third number shows the on sprite.
        system.pageDown();
        Assert.Equal("Item6", Active(items));
        Assert.Equal("off,off,on", string.Join(",", numbers.GetComponentsInChildren<Image>().Select(i => i.sprite.name)));
        // pageUp from the last page wraps back to the first; Page counts from 1.
        system.pageUp();
        Assert.Equal(1, system.Page);
        Assert.Equal("Item0,Item1,Item2", Active(items));
    }

    // The ticker scrolls its messages through and hides; the highlight pulses scale and colour, and a re-enable
    // restarts both pulses rather than adding to them.
    [Fact]
    public void TickerRunsThroughAndHidesAndHighlightPulses()
    {
        // Asset holding three message strings, shared with the ticker through its messages field.
        var messages = Asset<LiveTickerMessages>("messages", new[] { "one", "two", "three" });
        Transform highlight = null;
        var ticker = Load(() =>
        {
            var go = new GameObject("Ticker", typeof(ScrollRect), typeof(Text));
            // The ticker's object is switched off before its component is added.
            go.SetActive(false);
            var t = go.AddComponent<LiveTicker>();
            Set(t, "messages", messages); Set(t, "scroll", go.GetComponent<ScrollRect>()); Set(t, "tickerText", go.GetComponent<Text>());
            highlight = new GameObject("Highlight", typeof(Image)).transform;
            Set(highlight.gameObject.AddComponent<HighlightButtonAnimation>(), "endColor", Color.red);
            return t;
        });
        // At 0.98 s the highlight is near its peak: scale about 1.1 and green near 0, since the
        // colour has moved toward the red endColor.
        EngineHost.Run(0.98f);
        Assert.Equal(1.1f, highlight.localScale.x, 2);
        Assert.Equal(0f, highlight.GetComponent<Image>().color.g, 1);
        // At 1.98 s the scale is back at 1.
        EngineHost.Run(1f);
        Assert.Equal(1f, highlight.localScale.x, 2);
        // Disabling and enabling the object, then 0.98 s more, gives green near 0 again, as a
        // restarted pulse would.
        highlight.gameObject.SetActive(false);
        highlight.gameObject.SetActive(true);
        EngineHost.Run(0.98f);
        Assert.Equal(0f, highlight.GetComponent<Image>().color.g, 1);

        // Asking for 2 messages puts exactly two of the three strings into the ticker text.
        ticker.ShowTickerMessages(2);
        Assert.Equal(2, messages.Messages.Count(ticker.GetComponent<Text>().text.Contains));
        // Still active at 10 s, inactive with empty text by 11 s: the run through the messages
        // ends between the two.
        EngineHost.Run(10f);
        Assert.True(ticker.gameObject.activeSelf);
        EngineHost.Run(1f);
        Assert.False(ticker.gameObject.activeSelf);
        Assert.Equal("", ticker.GetComponent<Text>().text);
    }

    // An off-screen survivor gets an arrow at the screen edge, coloured by health; a click zooms to it.
    [Fact]
    public void TrackerPointsAtAnOffScreenSurvivorAndZoomsToIt()
    {
        Transform arrows = null; CharacterBehaviour survivor = null;
        Load(() =>
        {
            var follow = new GameObject("Follow").transform;
            // The main-tagged camera carries ProCamera2D targeting a separate Follow transform,
            // not the survivor.
            new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" }.AddComponent<ProCamera2D>().CameraTargets.Add(new CameraTarget { TargetTransform = follow });
            var t = new GameObject("Tracker").AddComponent<Tracker>();
            // Boundaries in screen pixels: left and right at x 50 and 1870, down and up at y 50
            // and 1030, each centred on 960 or 540 on the other axis.
            foreach (var (f, x, y) in new[] { ("left", 50, 540), ("right", 1870, 540), ("down", 960, 50), ("up", 960, 1030) })
                Set(t, f + "Boundary", new GameObject(f) { transform = { position = new Vector3(x, y, 0) } }.transform);
            var prefab = EngineHost.CreatePrefab("Arrow");
            var state = prefab.AddComponent<TrackArrowState>();
            Set(state, "arrow", prefab.AddComponent<Image>());
            // One sprite per health band, named green, orange and red for the assertions.
            foreach (var c in new[] { "green", "orange", "red" }) Set(state, c + "Panel", new Sprite { name = c });
            Set(t, "pointerContainer", arrows = new GameObject("Arrows").transform); Set(t, "pointerPrefab", prefab);
            // A Button on the prefab makes each arrow clickable.
            prefab.AddComponent<Button>();
            survivor = WalkingSurvivor();
            // Survivor placed at x 20, which the arrow is expected to point at from the right
            // boundary.
            survivor.transform.position = new Vector3(20, 0, 0);
            // The TrackTarget on the survivor is what the tracker follows; Load's return value is
            // unused.
            return survivor.gameObject.AddComponent<TrackTarget>();
        });
        // One more frame after load so the tracker has made and placed its arrow.
        EngineHost.Frame();
        var arrow = arrows.GetChild(0);
        string Colour() => arrow.GetComponent<Image>().sprite.name;
        Assert.True(arrow.gameObject.activeSelf);
        // The arrow sits at the right boundary's position (1870, 540) and is rotated 270 degrees
        // about z.
        Assert.Equal(new Vector3(1870, 540, 0), arrow.position);
        Assert.Equal(270f, arrow.eulerAngles.z, 1);
        Assert.Equal("green", Colour());
        // Each 30-point hit moves the arrow one colour band down.
        survivor.DealDamage(30, null);
        Assert.Equal("orange", Colour());
        survivor.DealDamage(30, null);
        Assert.Equal("red", Colour());

        // Clicking the arrow brings the camera to the survivor's x of 20 within 0.1 s and hides
        // the arrow.
        arrow.GetComponent<Button>().OnPointerClick(null);
        EngineHost.Run(0.1f);
        Assert.Equal(20f, Camera.main.transform.position.x);
        Assert.False(arrow.gameObject.activeSelf);
    }
}
