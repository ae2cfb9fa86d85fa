// Stand-in for the A* Pathfinding Project: an agent that goes straight to the nearest walkable point of its destination.
using System;
using UnityEngine;

namespace Pathfinding
{
    public interface IAstarAI
    {
        Vector3 destination { get; set; }
        Action onSearchPath { get; set; }
        bool targetReached { get; }
        bool pathPending { get; }
        float maxSpeed { get; set; }
        bool isStopped { get; set; }
        void SearchPath();
    }

    public struct NNInfo
    {
        /// <summary>The nearest walkable point.</summary>
        public Vector3 position;
    }

    /// <summary>
    /// Searches a path every repathRate seconds (and on SearchPath): raises onSearchPath, and the path is
    /// ready on the next frame. The world is open, so with a path it goes straight to the walkable point
    /// nearest its destination: each frame at maxSpeed (in x/y, keeping its z) unless stopped.
    /// </summary>
    public class AIPath : MonoBehaviour, IAstarAI
    {
        public float maxSpeed = 1;
        public float repathRate = 0.5f;
        public float endReachedDistance = 0.2f;
        public bool canSearch = true;
        public bool canMove = true;

        public Vector3 destination { get; set; } = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        public Action onSearchPath { get; set; }
        public bool pathPending { get; private set; }
        public bool isStopped { get; set; }
        public bool reachedEndOfPath { get; private set; }
        public bool targetReached => reachedEndOfPath;
        float IAstarAI.maxSpeed { get => maxSpeed; set => maxSpeed = value; }

        bool hasPath;
        int searchFrame;
        float lastRepath = float.NegativeInfinity;

        public void SearchPath()
        {
            lastRepath = Time.time;
            onSearchPath?.Invoke();
            searchFrame = Time.frameCount;
            pathPending = true;
        }

        void Update()
        {
            if (canSearch && Time.time >= lastRepath + repathRate)
                SearchPath();
            if (pathPending && Time.frameCount > searchFrame)
            {
                pathPending = false;
                hasPath = true;
            }
            if (!hasPath || float.IsInfinity(destination.x) || float.IsInfinity(destination.y))
                return;
            var p = transform.position;
            var nearest = AstarPath.active.GetNearest(destination).position;
            var end = new Vector3(nearest.x, nearest.y, p.z);
            if (canMove && !isStopped)
                transform.position = p = Vector3.MoveTowards(p, end, maxSpeed * Time.deltaTime);
            reachedEndOfPath = !pathPending && Vector3.Distance(p, end) <= endReachedDistance;
        }
    }
}

/// <summary>
/// The pathfinding world: everything is walkable, or only the walkable rectangle (x/y) when one is set.
/// </summary>
public class AstarPath
{
    static AstarPath instance;

    static AstarPath() { EngineHost.OnReset += () => instance = null; }

    public static AstarPath active => instance ?? (instance = new AstarPath());

    public Rect? walkableArea;

    public Pathfinding.NNInfo GetNearest(Vector3 position)
    {
        if (walkableArea is Rect r)
            position = new Vector3(Mathf.Clamp(position.x, r.xMin, r.xMax), Mathf.Clamp(position.y, r.yMin, r.yMax), position.z);
        return new Pathfinding.NNInfo { position = position };
    }
}
