/*
 * Country asset made in the editor that holds flag sprites, a text color and name pools, from
 * which it builds random CharacterIdentity records.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Country", menuName = "Country", order = 1)]
public class CountryInformation : ScriptableObject {
    [SerializeField] private Sprite _bigFlagSprite;
    [SerializeField] private Sprite _smallFlagSprite;
    [SerializeField] private string[] femaleFirstNames;

    [SerializeField] private string[] lastNames;

    [SerializeField] private string[] maleFirstNames;
    [SerializeField] Color gameOverNumberTextColor;

    /// <summary>
    /// Uses the asset's own object name, not a serialized field.
    /// </summary>
    public string CountryName {
        get { return name; }
    }

    public Sprite SmallFlagSprite {
        get { return _smallFlagSprite; }
    }

    public Sprite WinFlagSprite {
        get {
            return _bigFlagSprite;
        }
    }

    public Color GameOverNumberTextColor {
        get { return gameOverNumberTextColor; }
    }

    public CharacterIdentity GenerateCountrySpecificIdentity() {
        // Random.Range with ints excludes the upper bound, so this yields 0 or 1, an even chance
        // of either gender.
        var gender = Random.Range(0, 2) == 0 ? CharacterGender.MALE : CharacterGender.FEMALE;
        return GenerateCountrySpecificIdentity(gender);
    }

    public CharacterIdentity GenerateCountrySpecificIdentity(CharacterGender gender) {
        var identity = new CharacterIdentity();

        identity.Gender = gender;

        // Each pool is sampled uniformly; the chosen gender's first-name array must be non-empty,
        // and so must lastNames.
        identity.FirstName = identity.Gender == CharacterGender.MALE
            ? maleFirstNames[Random.Range(0, maleFirstNames.Length)]
            : femaleFirstNames[Random.Range(0, femaleFirstNames.Length)];

        identity.LastName = lastNames[Random.Range(0, lastNames.Length)];

        // The identity keeps a reference to this asset, so the flags and color stay reachable from
        // it.
        identity.Country = this;

        return identity;
    }
}
