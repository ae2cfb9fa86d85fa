/*
 * Drives two behaviours frame by frame. The first builds a zombie spawner whose SpawnPoint entries
 * are a non-public nested type, made and filled by reflection. It then follows every zombie each
 * frame to check its parent, facing, bounds, starting height and steady walk. The second counts
 * runs of the scene builder to see when a level reset reloads the level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SplatterSystem.Platformer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : EngineTest
{
    // Zombies spawn each second at a spawn point, walk its way under the parent and are gone once past their destination.
    [Fact]
    public void MenuZombiesWalkAcrossAndGoOncePastTheirDestination()
    {
        var zombie = EngineHost.CreatePrefab("Zombie").AddComponent<MenuZombie>();
        Transform parent = null;
        EngineHost.RegisterScene("Menu", () =>
        {
            parent = new GameObject("Zombies").transform;
            parent.position = new Vector3(3, 1, 0);
            var spawner = new GameObject("Spawner").AddComponent<MenuZombieSpawner>();
            // SpawnPoint is not public, so its type is found by name and the array is made with
            // Array.CreateInstance, giving the typed array the spawnPoints field holds.
            var pointType = typeof(MenuZombieSpawner).GetNestedType("SpawnPoint", BindingFlags.NonPublic);
            var points = Array.CreateInstance(pointType, 2);
            for (int i = 0; i < 2; i++)
            {
                var point = Activator.CreateInstance(pointType);
                var at = new GameObject("Spawn").transform;
                // One point sits at x = -10 and walks right; the other sits at x = 10 and walks
                // left. Each walks 25 units, so a right walker passes x = 15 and a left walker
                // passes x = -15, the bounds checked below.
                at.position = i == 0 ? new Vector3(-10, 2, 0) : new Vector3(10, -2, 0);
                Set(point, "SpawnTransform", at);
                // Only the first point varies its spawn position, which is why a right walker may
                // start anywhere from y 1.5 to 2.5 while a left walker starts at exactly -2.
                Set(point, "positionVariation", i == 0 ? 0.5f : 0);
                Set(point, "distanceToWalk", 25f);
                Set(point, "walkLeft", i == 1);
                points.SetValue(point, i);
            }
            Set(spawner, "spawnPoints", points);
            Set(spawner, "possibleZombies", new[] { zombie });
            Set(spawner, "parentTransform", parent);
            Set(spawner, "spawnRate", 1f);
        });
        SceneManager.LoadScene("Menu");
        var lastX = new Dictionary<MenuZombie, float>();
        for (int frame = 0; frame < 1000; frame++)
        {
            EngineHost.Frame();
            foreach (var z in Object.FindObjectsOfType<MenuZombie>())
            {
                var p = z.transform.position;
                Assert.Same(parent, z.transform.parent);
                // A localScale.x of -1 flips a left walker to face its way.
                Assert.Equal(z.WalkLeft ? -1 : 1, z.transform.localScale.x);
                Assert.InRange(p.x, z.WalkLeft ? -15 : -10, z.WalkLeft ? 10 : 15);
                // A zombie seen before must have moved strictly in its direction since the last
                // frame; a new one must start at its point's height.
                if (lastX.TryGetValue(z, out var x)) Assert.True(z.WalkLeft ? p.x < x : p.x > x);
                else Assert.InRange(p.y, z.WalkLeft ? -2 : 1.5f, z.WalkLeft ? -2 : 2.5f);
                lastX[z] = p.x;
            }
        }
        // Seeing 19 to 21 distinct zombies matches one spawn per second over the run.
        Assert.InRange(lastX.Count, 19, 21);
        Assert.True(lastX.Keys.Any(z => z.WalkLeft) && lastX.Keys.Any(z => !z.WalkLeft));
        // Only 5 to 8 are left at the end, so the rest were removed after passing their
        // destination.
        Assert.InRange(Object.FindObjectsOfType<MenuZombie>().Length, 5, 8);
    }

    // The level reloads on its restart key or once its target falls below minTargetY, and not otherwise.
    [Fact]
    public void LevelReloadsOnItsKeyOrWhenItsTargetFalls()
    {
        int loads = 0;
        Transform player = null;
        EngineHost.RegisterScene("Level", () =>
        {
            loads++;
            player = new GameObject("Player").transform;
            var reset = new GameObject("Reset").AddComponent<LevelReset>();
            reset.target = player;
            reset.restartKey = KeyCode.R;
        });
        SceneManager.LoadScene("Level");
        // The test puts the fall limit between -9.9 and -10.5. At -9.9, with Escape pressed rather
        // than the restart key, a second of frames must not reload.
        player.position = new Vector3(0, -9.9f, 0);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1);
        // loads counts runs of the scene builder, so 1 means only the first load.
        Assert.Equal(1, loads);
        EngineHost.PressKey(KeyCode.R);
        EngineHost.Frame();
        Assert.Equal(2, loads);
        // The reload ran the builder again and made a new player; this moves that new one below
        // the limit.
        player.position = new Vector3(0, -10.5f, 0);
        EngineHost.Frame();
        Assert.Equal(3, loads);
        EngineHost.Run(1);
        // The player made by that reload starts at the origin, above the limit, so no further
        // reload follows.
        Assert.Equal(3, loads);
    }
}
