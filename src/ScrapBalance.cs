/// <summary>
/// In-memory scrap balance, not written to the save file, that reports every change, including
/// Reset to zero, through BalanceChanged.
/// </summary>
public class ScrapBalance : IBalance {
    private float _amount;

    public float Amount {
        get {
            return _amount;
        }

        private set {
            _amount = value;
            BalanceChanged?.Invoke(Amount);
        }
    }

    public event System.Action<float> BalanceChanged;

    public void AddAmount(float amount) {
        Amount += amount;
    }

    public void Reset() {
        Amount = 0;
    }
}
