using System;

/// <summary>
/// The level a badge shows; BadgeLevelChanged fires after BadgeLvl changed.
/// </summary>
public interface IBadgeLevel {
    int BadgeLvl { get; }

    event Action BadgeLevelChanged;
}
