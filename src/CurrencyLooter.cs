/*
 * Lets the player loot by clicking and keeps the per-round count of found scrap. A left click
 * becomes a world point, and a zero-length 2D raycast finds any loot collider under it. Looting an
 * item that gives scrap increments the count, as do calls to ScrapLooted from AI looters. The
 * count resets to zero each time the currency spawner finishes a wave, and LootInformationUpdated
 * fires on every change.
 */
using System;
using UnityEngine;

public class CurrencyLooter : MonoBehaviour, IScrapLootStats {
    CurrencyItemSpawner _currencyItemSpawner;

    public event Action LootInformationUpdated;
    public int ScrapAvailableInRound { get { return _currencyItemSpawner.AvailableScrap; } }

    public int AlreadyFoundScrap {
        get; private set;
    }

    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            clickToLootCurrency();
        }
    }

    void clickToLootCurrency() {
        var clickedPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var lootElement = LootAtPosition(clickedPosition);
        if (lootElement == null) return;
        if (lootElement.Loot() && lootElement is ScrapItem && ((ScrapItem)lootElement).GivesScrap) ScrapLooted();
    }

    public void ScrapLooted() {
        AlreadyFoundScrap++;
        if (LootInformationUpdated != null) LootInformationUpdated();
    }

    void Start() {
        _currencyItemSpawner = FindObjectOfType<CurrencyItemSpawner>();
        _currencyItemSpawner.CurrencyItemsSpawned += CurrencyItemsSpawned;
    }

    void CurrencyItemsSpawned() {
        AlreadyFoundScrap = 0;
        if (LootInformationUpdated != null) LootInformationUpdated();
    }

    public AbstractCurrencyLoot LootAtPosition(Vector3 pos) {
        // A raycast with a zero direction returns the collider that covers the point itself, if
        // there is one.
        var raycast = Physics2D.Raycast(pos, Vector2.zero);
        if (raycast.collider == null) return null;

        var scrapItem = raycast.collider.GetComponent<AbstractCurrencyLoot>();
        return scrapItem;
    }
}
