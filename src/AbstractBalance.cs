/*
 * Keeps one float balance in the encrypted save file under "balance_" plus the subclass's
 * balanceName. The constructor reads the stored value, defaulting to 0, through the Amount setter.
 * That setter saves and then raises BalanceChanged on every change, the first load included.
 */
using UnityEngine;
using SYMETRO.SaveX.SaveFactory;

public abstract class AbstractBalance : IBalance {
    public float Amount { get { return _amount; }
        private set {
            _amount = value;
            saveBalance();
            fireBalanceChanged();
        }
    }
    private float _amount;

    public event System.Action<float> BalanceChanged;

    public void AddAmount(float amount) {
        Amount += amount;
    }

    protected abstract string balanceName();

    protected AbstractBalance() {
        loadEarnings();
    }

    private void loadEarnings() {
        Amount = CryptedSaveFile.GetFloat(balanceKey(), 0);
    }

    private string balanceKey() {
        return "balance_" + balanceName();
    }

    private void saveBalance() {
        CryptedSaveFile.SetFloat(balanceKey(), Amount);
    }

    private void fireBalanceChanged() {

        BalanceChanged?.Invoke(Amount);
    }
}
