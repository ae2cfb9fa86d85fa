/*
 * Serializable record of name, gender and country; Fullname joins the first and last names with
 * one space.
 */
using System;

[Serializable]
public class CharacterIdentity {

    public CountryInformation Country;
    public string FirstName;
    public CharacterGender Gender;
    public string LastName;

    public string Fullname {
        get { return FirstName + " " + LastName; }
    }
}
