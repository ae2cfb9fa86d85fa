/*
 * Checks small scene components and data helpers: weapon categories chosen by level, PixelTexture
 * storage, particle bursts, plane shadows, height-based sorting, nested prefabs, and singletons
 * kept across scene loads. Scenes are built through EngineHost.RegisterScene and loaded with
 * SceneManager, with private fields filled by Set before the first frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameScene;

public class SmallPartsTests : EngineTest
{
    /// <summary>
    /// Empty singleton subclass, used to see how GameObjectSingleton handles a placed instance and
    /// a duplicate.
    /// </summary>
    class Keeper : Syrolin.GameObjectSingleton<Keeper> { }


    // A category gives the weapon of the highest step at or below the level (below 1 counts as 1); pixels are kept row by row.
    [Fact]
    public void WeaponCategoryGivesTheHighestStepReachedAndPixelTexturesKeepTheirPixels()
    {
        // Weapons keyed by their upgrade level and given out of order (5, 1, 10), so the lookup
        // cannot rely on array order.
        var weapons = new[] { 5, 1, 10 }.ToDictionary(l => l, l => ScriptableObject.CreateInstance<WeaponItem>());
        var category = Asset<WeaponCategory>("progressionDefinition", weapons.Select(w => new WeaponProgressionLevel { upgradeLevel = w.Key, weaponItem = w.Value }).ToArray());
        // Traced: -3 and 0 count as 1 and give the level-1 weapon; 4 is below 5 so still level 1;
        // 5 and 9 give level 5; 10 and 99 give level 10.
        Assert.Equal(new[] { 1, 1, 1, 5, 5, 10, 10 }.Select(l => weapons[l]), new[] { -3, 0, 4, 5, 9, 10, 99 }.Select(category.WeaponForLevel));
        // With a single step at level 3, level 2 has no step at or below it and gives null.
        Set(category, "progressionDefinition", new[] { new WeaponProgressionLevel { upgradeLevel = 3, weaponItem = weapons[5] } });
        Assert.Null(category.WeaponForLevel(2));

        var texture = new PixelTexture(4, 3);
        // Pixel (2, 1) in a texture 4 wide lands at index 1 * 4 + 2 = 6 of the flat array.
        texture.SetPixel(2, 1, new PixelTexture.Pixel(0.5f, 1));
        Assert.Equal(0.5f, texture.texture[6].val);
        // A pixel never set reads as Pixel(0, 0).
        Assert.Equal(new PixelTexture.Pixel(0, 0), texture.GetPixel(3, 2));
        // A sized texture is not null; a parameterless one is.
        Assert.True(!texture.isNull && new PixelTexture().isNull);
    }

    // Bursts every 2 s, the shadow shifts once by its offset, sprites sort by height, nested prefabs sit at their anchor at their own scale.
    [Fact]
    public void ScenePartsShapeTheirObjects()
    {
        var prefab = EngineHost.CreatePrefab("Nested");
        // Prefab scale 2 differs from the anchor's scale 3, so the check shows which scale the
        // instance keeps.
        prefab.transform.localScale = new Vector3(2, 2, 1);
        List<ParticleSystem> systems = null;
        Transform shadow = null, anchor = null;
        SpriteRenderer sprite = null;
        EngineHost.RegisterScene("Parts", () =>
        {
            systems = new List<ParticleSystem> { new GameObject("A").AddComponent<ParticleSystem>(), new GameObject("B").AddComponent<ParticleSystem>() };
            new GameObject("Bursts").AddComponent<BurstController>().particleSystems = systems;
            shadow = new GameObject("Shadow").transform;
            shadow.position = new Vector3(1, 1, 0);
            Set(shadow.gameObject.AddComponent<PlaneShadow>(), "offset", new Vector3(0.5f, -2, 0));
            sprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
            // A y of 1.25 is expected to give sorting order -1250.
            sprite.transform.position = new Vector3(0, 1.25f, 0);
            sprite.gameObject.AddComponent<AdjustLayerFromYPosition>();
            anchor = new GameObject("Anchor").transform;
            anchor.position = new Vector3(4, 5, 0);
            anchor.localScale = new Vector3(3, 3, 1);
            var nested = new GameObject("Holder").AddComponent<NestedPrefabWithPositionReset>();
            Set(nested, "attachTo", anchor);
            // The null entry must be skipped: the anchor ends with exactly one child.
            Set(nested, "prefabs", new[] { prefab, null });
        });
        SceneManager.LoadScene("Parts");
        // Checked straight after load, before any frame runs.
        Assert.True(anchor.childCount == 1 && anchor.GetChild(0).position == new Vector3(4, 5, 0) && anchor.GetChild(0).localScale == new Vector3(2, 2, 1));
        // Timing traced: at 1.9 s no burst yet; by 2.1 s each system has one particle and plays;
        // by 4.1 s each has two.
        EngineHost.Run(1.9f);
        Assert.Equal(-1250, sprite.sortingOrder);
        // The shadow moved once: (1, 1) + (0.5, -2) = (1.5, -1), and not again over 1.9 s.
        Assert.Equal(new Vector3(1.5f, -1, 0), shadow.position);
        Assert.All(systems, p => Assert.Equal(0, p.particleCount));
        EngineHost.Run(0.2f);
        Assert.All(systems, p => Assert.True(p.particleCount == 1 && p.isPlaying));
        EngineHost.Run(2);
        Assert.All(systems, p => Assert.Equal(2, p.particleCount));
    }

    // Each singleton keeps its first instance across scene loads: made when missing, taken from the scene when placed, duplicates removed.
    [Fact]
    public void SingletonsKeepTheirFirstInstanceAcrossScenes()
    {
        GameObject holder = null;
        Keeper second = null;
        // Scene A places a Keeper under a parent; it is expected to become the instance and be
        // detached from that parent.
        EngineHost.RegisterScene("A", () => new GameObject("Keeper").AddComponent<Keeper>().transform.SetParent(new GameObject("Parent").transform));
        // Scene B adds a duplicate Keeper and a SoundSpawner on a holder that also has an
        // AudioSource, to see what gets removed.
        EngineHost.RegisterScene("B", () =>
        {
            holder = new GameObject("Holder");
            holder.AddComponent<SoundSpawner>();
            holder.AddComponent<AudioSource>();
            second = new GameObject("Keeper2").AddComponent<Keeper>();
        });
        SceneManager.LoadScene("A");
        var keeper = Keeper.Instance;
        // No SoundSpawner is placed in scene A, so asking for one creates a new object named
        // [SoundSpawner] (Singleton).
        var sound = SoundSpawner.Instance;
        Assert.True(keeper.name == "Keeper" && keeper.transform.parent == null);
        Assert.Equal("[SoundSpawner] (Singleton)", sound.name);
        SceneManager.LoadScene("B");
        // One frame runs so the duplicates removed on load are gone before the checks.
        EngineHost.Frame();
        Assert.True(keeper == Keeper.Instance && sound == SoundSpawner.Instance);
        // The duplicate Keeper's whole object is gone, while on the holder only the SoundSpawner
        // is removed and the AudioSource stays.
        Assert.True(second == null && holder != null && holder.GetComponent<SoundSpawner>() == null && holder.GetComponent<AudioSource>() != null);
        Assert.Single(Object.FindObjectsOfType<Keeper>());
    }
}
