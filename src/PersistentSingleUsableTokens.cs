/*
 * Keeps a token count in a ScriptableObject and stores it in the encrypted save under
 * "singleusable_" plus ID. Every write through AvailableTokens saves the value and raises
 * AvailableTokensChanged. AddTokens and UseTokens both go through that setter.
 */
using System;
using UnityEngine;
using SYMETRO.SaveX;

[CreateAssetMenu(menuName = "RA/Persistent Tokens")]
public class PersistentSingleUsableTokens : ScriptableObject, IUsageToken {
    private const string singleusableSaveKeyPrefix = "singleusable_";

    [SerializeField] private Sprite _icon;
    [SerializeField] private string id;
    public string ID { get { return id; } }

    public Sprite Icon
    {
        get { return _icon; }
        set { _icon = value; }
    }

    private int _availableTokens;
    public int AvailableTokens
    {
        get { return _availableTokens; }
        // Each assignment saves and notifies, including the one made by load.
        set
        {
            _availableTokens = value;
            persist();
            if (AvailableTokensChanged != null)
                AvailableTokensChanged(this);
        }
    }

    public event Action<IUsageToken> AvailableTokensChanged;

    public void AddTokens(int num)
    {
        AvailableTokens += num;
    }

    public bool UseTokens(int num)
    {
        // The spend is refused with no change when too few tokens are left. With 3 available,
        // UseTokens(5) returns false, and UseTokens(3) leaves 0 and returns true.
        if (AvailableTokens < num)
            return false;

        AvailableTokens -= num;
        return true;
    }

    private void Awake()
    {
        load();
    }

    private void load()
    {
        // A missing key reads as 0. Going through the setter writes the value back and fires the
        // event.
        AvailableTokens = SaveFactory.CryptedSaveFile.GetInt(singleusableSaveKeyPrefix + ID, 0);
    }

    private void persist() {
        SaveFactory.CryptedSaveFile.SetInt(singleusableSaveKeyPrefix + ID, AvailableTokens);
    }
}
