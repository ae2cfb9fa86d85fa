/// <summary>
/// The two genders a character can have.
/// </summary>
public enum CharacterGender {
    MALE,
    FEMALE
}
