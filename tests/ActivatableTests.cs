/*
 * Checks a world activatable from click to payment in a scene built in code. A ready generator
 * that the balance can pay takes its cost from GameBalance, fires onActivate and hides its cost
 * popup. A click it cannot pay takes nothing and brings the popup back. The popup's cost texts and
 * the token's texts show the same cost. EngineHost.Frame and Run advance game time, and Click is
 * given the generator's world position.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class ActivatableTests : EngineTest
{
    /// <summary>A click on a ready activatable pays its cost and activates it; one the balance cannot pay shows its cost and takes nothing; the popup hides.</summary>
    [Fact]
    public void ClickingAReadyActivatablePaysItsCostAndActivatesIt()
    {
        // These are declared null and filled in by the scene builder, so the asserts can reach the
        // objects it creates once LoadScene has run it.
        EventBasedActivatable generator = null; Animator popup = null; Text scrap = null, parts = null, tokenScrap = null, tokenParts = null;
        int activations = 0;
        EngineHost.RegisterScene("game", () => {
            // The MainCamera tag is how Unity's Camera.main finds a camera.
            var camera = new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            new GameObject("Prestige").AddComponent<PrestigeManager>();
            new GameObject("game").AddComponent<RAGameManager>();
            var input = new GameObject("input");
            input.AddComponent<WorldMouseClicker>(); input.AddComponent<ActivatablesActivator>();
            var go = new GameObject("generator");
            go.transform.position = new Vector3(2, 1, 0);
            go.AddComponent<CircleCollider2D>();
            generator = go.AddComponent<EventBasedActivatable>();
            // The cost is 60 scrap and 2 parts against a balance of 100 and 5. The first click
            // leaves 40 and 3, and a second click then lacks 20 of the 60 scrap.
            Set(generator, "cost", new GameBalance.GameEconomyAmount { Scrap = 60, Parts = 2 });
            Set(generator, "coolDown", 1f);
            Get<UnityEvent>(generator, "onActivate").AddListener(() => activations++);
            popup = Child<Animator>(generator);
            var display = popup.gameObject.AddComponent<ActivatableCostDisplay>();
            Set(display, "scrapText", scrap = Child<Text>(popup)); Set(display, "partsText", parts = Child<Text>(popup));
            Set(display, "scrapIcon", new GameObject("s")); Set(display, "partsIcon", new GameObject("p"));
            var token = Child<TokenCostText>(generator);
            Set(token, "costProvider", generator); Set(token, "scrapText", tokenScrap = Child<Text>(token)); Set(token, "partText", tokenParts = Child<Text>(token));
        });
        SceneManager.LoadScene("game");
        GameBalance.Instance.AddAmount(new GameBalance.GameEconomyAmount { Scrap = 100, Parts = 5 });
        EngineHost.Frame();
        Assert.True(popup.GetBool("visible"));
        // The popup texts come first and the token texts after; each pair is 60 and 2.
        Assert.Equal(new[] { "60", "2", "60", "2" }, new[] { scrap.text, parts.text, tokenScrap.text, tokenParts.text });

        Click(generator.transform.position);
        Assert.Equal(1, activations);
        Assert.Equal(40, GameBalance.Instance.ScrapBalance.Amount);
        Assert.Equal(3, GameBalance.Instance.PartsBalance.Amount);
        Assert.False(popup.GetBool("visible"));

        // 1.1 seconds passes the 1 second coolDown, and the 3.1 seconds after it leave the popup
        // hidden.
        EngineHost.Run(1.1f);
        Assert.True(generator.IsReady);
        EngineHost.Run(3.1f);
        Assert.False(popup.GetBool("visible"));
        // This click finds 40 scrap, short of 60, so activations and the balance stay as they were
        // and the popup shows the cost instead.
        Click(generator.transform.position);
        Assert.Equal(1, activations);
        Assert.Equal(40, GameBalance.Instance.ScrapBalance.Amount);
        Assert.True(popup.GetBool("visible"));
        EngineHost.Run(3.1f);
        Assert.False(popup.GetBool("visible"));

        // A destroyed cost display no longer updates on a wave start.
        Object.Destroy(popup.gameObject);
        // A frame lets the deferred Destroy complete before the wave starts. The test then passes
        // only if StartWave(2) throws nothing.
        EngineHost.Frame();
        Object.FindObjectOfType<RAGameManager>().StartWave(2);
    }
}
