/// <summary>
/// A survivor's data: who it is and its stats. It deals damage under its full name.
/// </summary>
public class Character : IDamageDealer {
    public Character(CharacterIdentity identity, CharacterStats stats) {
        Identity = identity;
        Stats = stats;
    }

    public CharacterIdentity Identity { get; private set; }

    public CharacterStats Stats { get; private set; }

    public string Name => Identity.Fullname;
}
