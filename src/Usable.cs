/*
 * Abstract base for usable items whose use costs tokens. A subclass calls NotifyUse after acting,
 * which spends RequiredAmountOfTokens from TokenType and raises WasUsed.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// SerializedMonoBehaviour lets the interface-typed tokenType field be set in the inspector.
/// </summary>
public abstract class Usable : SerializedMonoBehaviour{
    [SerializeField]
    private int requiredAmountOfTokens;
    [SerializeField]
    protected IUsageToken tokenType;
    [SerializeField]
    protected UsableMeta usableMeta;

    public event Action<Usable> WasUsed;

    public int RequiredAmountOfTokens { get { return requiredAmountOfTokens; } set { requiredAmountOfTokens = value; } }
    public IUsageToken TokenType { get { return tokenType; } }
    public UsableMeta Meta { get { return usableMeta; } }

    protected void NotifyUse() {
        // The boolean returned by UseTokens is not checked here.
        TokenType.UseTokens(requiredAmountOfTokens);
        if (WasUsed != null)
            WasUsed(this);
    }
}
