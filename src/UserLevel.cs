using System;
using SYMETRO.SaveX.SaveFactory;

/// <summary>
/// The player's level, kept in the crypted save; a new player is level 1.
/// </summary>
public class UserLevel {
    private const string userLevelKey = "user_level";

    public event Action<int> LevelChanged;

    public int Level { get; private set; }

    public UserLevel() {
        Level = CryptedSaveFile.GetInt(userLevelKey, 1);
    }

    public void AddLevels(int levels) {
        Level += levels;
        CryptedSaveFile.SetInt(userLevelKey, Level);
        LevelChanged?.Invoke(Level);
    }
}
