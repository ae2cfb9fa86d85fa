/*
 * Singleton, resolved on first use, that builds random identities by picking a country asset and
 * letting that asset generate the name and gender.
 */
using UnityEngine;

public class CharacterIdentityFactory : MonoBehaviour {
    private static CharacterIdentityFactory instance;

    private CountryInformation[] countries;

    /// <summary>
    /// Looks first at the cached field, then for any instance in the scene, then creates a new
    /// GameObject that is kept across scene loads.
    /// </summary>
    public static CharacterIdentityFactory Instance {
        get {
            if (instance != null)
                return instance;

            instance = FindObjectOfType<CharacterIdentityFactory>();
            if (instance != null)
                return instance;

            var go = new GameObject("Character Generator [Singleton]");
            instance = go.AddComponent<CharacterIdentityFactory>();
            DontDestroyOnLoad(instance);

            return instance;
        }
    }

    private void LoadCountriesFromResources() {
        // The assets load on first use only and later calls reuse the cached array, so at least
        // one asset must exist for the pick below.
        if (countries == null) countries = Resources.LoadAll<CountryInformation>("Countries");
    }

    public CharacterIdentity GenerateCharacterInformation() {
        LoadCountriesFromResources();

        CountryInformation country = countries[Random.Range(0, countries.Length)];
        CharacterIdentity identity = country.GenerateCountrySpecificIdentity();

        return identity;
    }
}
