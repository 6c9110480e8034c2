/*
 * Coin shop that buys coin packs, removes ads and restores purchases through SoomlaManager, with
 * an animated coin total. Store handlers are attached in OnEnable and detached in OnDisable, so
 * results update this screen only while it is active. A coin purchase raises
 * onCurrencyBalanceChanged, which counts the total up by the amount added. A restore copies the ad
 * and car goods into player info and saves, and both restore and remove-ads completions step the
 * menu back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;
public class MenuShop : BaseMenuController
{
    public Text totalCoin;

    /// <summary>
    /// Shown balance: read at Start, counted up during an animation and reset to the store balance
    /// at its end.
    /// </summary>
    protected int goldBalance;

    public bool IsTesting = false;
    public MenuShop()
    {

    }
    void Start()
    {
        base.Initialize();

        goldBalance = SoomlaManager.Instance.GetBalance();
        totalCoin.text = goldBalance + "$";
    }

    // These four handlers are added each time the shop is enabled and removed in OnDisable.
    void OnEnable()
    {
        StoreEvents.OnRestoreTransactionsFinished += OnRestorePerchaseFinished;
        SoomlaManager.Instance.OnRemoveAdsFinished += OnRemoveAdFinished;
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
    }

    void OnDisable()
    {
        StoreEvents.OnRestoreTransactionsFinished -= OnRestorePerchaseFinished;
        SoomlaManager.Instance.OnRemoveAdsFinished -= OnRemoveAdFinished;
        StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
        if (IsTesting)
        {
            // With IsTesting set, disabling the shop passes the full current balance to TakeItem.
            SoomlaManager.Instance.TakeItem(SoomlaManager.Instance.GetBalance());
        }
    }
    public virtual void OnCloseBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }

    public void OnRemoveAdsBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        // The flag is set before the store request, whatever the purchase outcome.
        GameConst.isRemoveAdsFromIAP = true;
        SoomlaManager.Instance.RemoveAds();
    }

    public void OnRestoreBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        SoomlaManager.Instance.RestorePurchases();
    }

    protected void OnRestorePerchaseFinished(bool success)
    {
        // when purchases are restored and find myself has been purchased car

        if (success)
        {
            // Goods[1] balance is stored as is in IsRemovedAds; goods 2 and 3 map to carInfo 1 and
            // 2, as in the garage handler.
            APIConsts.IsRemovedAds = StoreInfo.Goods[1].GetBalance();
            GameHelper.Instance.playerInfo.carInfo[1].IsUnlocked = (StoreInfo.Goods[2].GetBalance() > 0);
            GameHelper.Instance.playerInfo.carInfo[2].IsUnlocked = (StoreInfo.Goods[3].GetBalance() > 0);
            GameHelper.Instance.playerInfo.Save();
        }

        // The menu steps back whether or not the restore succeeded.
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }
    protected void OnRemoveAdFinished()
    {
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }

    public void On10000CointClicked()
    {
        // Each pack button passes its pack index to the manager, from 0 for the first to 3 for the
        // last.
        SoomlaManager.Instance.BuyItemWithCurrency(0);
    }

    public void On50000CointClicked()
    {
        SoomlaManager.Instance.BuyItemWithCurrency(1);
    }

    public void On100000CointClicked()
    {
        SoomlaManager.Instance.BuyItemWithCurrency(2);
    }

    public void On1000000CointClicked()
    {
        SoomlaManager.Instance.BuyItemWithCurrency(3);
    }

    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        try
        {
            Debug.Log("onCurrencyBalanceChanged: " + virtualCurrency.ItemId + "," + balance + "," + amountAdded);
            // Only amountAdded drives the animation; the balance argument is not used, and the end
            // of the coroutine rereads the store.
            StartCoroutine(UpdateTotalCoin(amountAdded));
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        try
        {
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
    protected IEnumerator UpdateTotalCoin(int amount)
    {
        // The amount is spread over 10 steps of amount/10, 0.01 s apart; e.g. 10005 adds 1000 per
        // step, and the final store read fixes the 5 left over.
        int factor = amount / 10;
        totalCoin.text = goldBalance.ToString();
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.01f);
            goldBalance += factor;
            totalCoin.text = goldBalance + "$";
        }
        goldBalance = SoomlaManager.Instance.GetBalance();
        totalCoin.text = goldBalance + "$";
    }
}
