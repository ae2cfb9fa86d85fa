/*
 * A prestige level; PrestigeLevelChanged passes the new level after each rise.
 */
using System;

public interface IPrestigeLevel {
    int CurrentPrestigeLevel { get; }

    event Action<int> PrestigeLevelChanged;
}
