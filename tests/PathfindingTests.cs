/*
 * Runs a patroller over three targets, waiting one second at each, with a faster follower chasing
 * it. Each stay at a target is recorded as a visit: the target's index, when the stay began and
 * ended, and the follower's distance at its last frame. The checks read the order of the first
 * four visits, the length of each wait and how near the follower has come.
 */
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PathfindingTests : EngineTest
{
    // A patrolling agent goes from target to target (wrapping round), waiting its delay at each; a follower keeps going to it.
    [Fact]
    public void PatrolGoesFromTargetToTargetWithItsWaitAndAFollowerKeepsGoingToIt()
    {
        Transform[] targets = null;
        Transform patroller = null, follower = null;
        EngineHost.RegisterScene("Paths", () =>
        {
            targets = new[] { new Vector3(3, 0, 0), new Vector3(3, 3, 0), new Vector3(0, 3, 0) }.Select(p =>
            {
                var t = new GameObject("Target").transform;
                t.position = p;
                return t;
            }).ToArray();
            patroller = new GameObject("Patroller").transform;
            patroller.gameObject.AddComponent<AIPath>().maxSpeed = 3;
            var patrol = patroller.gameObject.AddComponent<Patrol>();
            patrol.targets = targets;
            patrol.delay = 1;
            follower = new GameObject("Follower").transform;
            follower.position = new Vector3(-2, 0, 0);
            follower.gameObject.AddComponent<AIPath>().maxSpeed = 5;
            follower.gameObject.AddComponent<AIDestinationSetter>().target = patroller;
        });
        SceneManager.LoadScene("Paths");
        var visits = new List<(int target, float from, float to, float followerGap)>();
        for (int frame = 0; frame < 500; frame++)
        {
            EngineHost.Frame();
            // A target counts as reached within 0.01 units; frames away from every target are
            // skipped.
            int at = System.Array.FindIndex(targets, t => Vector3.Distance(t.position, patroller.position) < 0.01f);
            if (at < 0) continue;
            var gap = Vector3.Distance(follower.position, patroller.position);
            // A frame at the same target within 0.03 seconds of the visit's last frame extends
            // that visit. This way a one-second wait becomes one entry rather than one per frame.
            if (visits.Count > 0 && visits[^1].target == at && Time.time - visits[^1].to < 0.03f)
                visits[^1] = (at, visits[^1].from, Time.time, gap);
            else
                visits.Add((at, Time.time, Time.time, gap));
        }
        // The fourth visit goes back to target 0, so the patrol wraps round after the last target.
        Assert.Equal(new[] { 0, 1, 2, 0 }, visits.Take(4).Select(v => v.target));
        Assert.All(visits.Take(3), v => Assert.InRange(v.to - v.from, 0.9f, 1.05f));
        // With maxSpeed 5 against 3, the follower has come within 0.25 units by the end of each
        // wait.
        Assert.All(visits.Take(3), v => Assert.InRange(v.followerGap, 0, 0.25f));
    }
}
