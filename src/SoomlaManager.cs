using UnityEngine;
using System;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// The game's door to the Soomla store: coins, coin packs and goods (good 1 removes ads, goods 2
/// and 3 are the cars carInfo[1] and carInfo[2]). Instance is set in Awake, so the object must
/// exist before any menu reads it.
/// </summary>
public class SoomlaManager : MonoBehaviour
{
    /// <summary>
    /// The value is the index in StoreInfo.Goods.
    /// </summary>
    public enum VirtualG
    {
        CAR_WHITE_BATMOBILE = 2,
        CAR_BATMOBILE_TUMBLE = 3
    }

    public const string COIN_ID = "coin";
    public const string REMOVE_ADS_ID = "no_ads";

    public static SoomlaManager Instance;

    public event Action OnRemoveAdsFinished;

    void Awake()
    {
        Instance = this;
        // Car prices are set from the player data at purchase time.
        StoreInfo.Currencies = new List<VirtualCurrency> { new VirtualCurrency("Coins", COIN_ID) };
        StoreInfo.CurrencyPacks = new List<VirtualCurrencyPack> {
            new VirtualCurrencyPack("10000 Coins", "coins_10000", 10000, COIN_ID),
            new VirtualCurrencyPack("50000 Coins", "coins_50000", 50000, COIN_ID),
            new VirtualCurrencyPack("100000 Coins", "coins_100000", 100000, COIN_ID),
            new VirtualCurrencyPack("1000000 Coins", "coins_1000000", 1000000, COIN_ID)
        };
        StoreInfo.Goods = new List<VirtualGood> {
            new VirtualGood("Speeder", "car_speeder", COIN_ID, 0),
            new VirtualGood("Remove Ads", REMOVE_ADS_ID, null, 0),
            new VirtualGood("White Batmobile", "car_white_batmobile", COIN_ID, 0),
            new VirtualGood("Batmobile Tumbler", "car_batmobile_tumbler", COIN_ID, 0)
        };
        StoreEvents.OnItemPurchased += onItemPurchased;
    }

    void OnDestroy()
    {
        StoreEvents.OnItemPurchased -= onItemPurchased;
    }

    public int GetBalance()
    {
        return StoreInventory.GetItemBalance(COIN_ID);
    }

    public int GetBalance(VirtualG good)
    {
        return StoreInfo.Goods[(int)good].GetBalance();
    }

    /// <summary>
    /// Buys good index with coins at the price of carInfo[index - 1].
    /// </summary>
    public void BuyItemWithGoods(int index)
    {
        VirtualGood good = StoreInfo.Goods[index];
        good.Price = GameHelper.Instance.playerInfo.carInfo[index - 1].price;
        StoreInventory.BuyItem(good.ItemId);
    }

    /// <summary>
    /// Buys coin pack index (0 to 3) with real money.
    /// </summary>
    public void BuyItemWithCurrency(int index)
    {
        StoreInventory.BuyItem(StoreInfo.CurrencyPacks[index].ItemId);
    }

    public void TakeItem(int coins)
    {
        StoreInventory.TakeItem(COIN_ID, coins);
    }

    public void RemoveAds()
    {
        StoreInventory.BuyItem(REMOVE_ADS_ID);
    }

    public void RestorePurchases()
    {
        SoomlaStore.RestoreTransactions();
    }

    void onItemPurchased(PurchasableVirtualItem item)
    {
        Debug.Log("Purchased: " + item.ItemId);
        if (item.ItemId == REMOVE_ADS_ID)
        {
            APIConsts.IsRemovedAds = APIConsts.TRUE;
            if (OnRemoveAdsFinished != null)
            {
                OnRemoveAdsFinished();
            }
        }
    }
}
