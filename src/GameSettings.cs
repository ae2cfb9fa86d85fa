using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The survivors of the running game, each with a generated identity and starting stats.
/// </summary>
public class GameSettings {
    private readonly List<Character> characters = new List<Character>();

    /// <summary>
    /// The living survivors; the dead drop out, so they are neither counted nor spawned again.
    /// </summary>
    public Character[] Characters => characters.Where(c => !c.Stats.IsDead).ToArray();

    public void AddCharacters(int count) {
        for (int i = 0; i < count; i++) {
            var identity = CharacterIdentityFactory.Instance.GenerateCharacterInformation();
            characters.Add(new Character(identity, new CharacterStats(100, 100, 10, 10, 10, 10)));
        }
    }

    /// <summary>
    /// Removes the most recently added living survivors.
    /// </summary>
    public void RemoveCharacters(int count) {
        foreach (var character in Characters.TakeLast(count)) characters.Remove(character);
    }
}
