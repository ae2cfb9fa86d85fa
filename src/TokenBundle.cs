/*
 * Adds a set number of tokens to one persistent token category. The category saves the count
 * itself.
 */
using UnityEngine;

public sealed class TokenBundle : MonoBehaviour {
    [SerializeField] private PersistentSingleUsableTokens category;
    [SerializeField] private int numberOfTokens;

    public void addTokens(){
        category.AddTokens(numberOfTokens);
    }
}
