/*
 * Garage screen for browsing, buying and selecting cars, with unlock state taken from store good
 * balances. After a 0.1 s delay LateInit loads the saved selection, shows the balance and
 * subscribes to good-balance changes. Next and Back wrap the index, and loadCarInfo refreshes the
 * labels, showcase and buy button. For a locked car, Buy asks the store for good 2 or 3 by car
 * name if the balance covers the price, or else opens the shop. The store's answer arrives in
 * onGoodBalanceChanged, which rewrites the unlock flags, saves and animates the coins. For an
 * unlocked car, Buy makes it the selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Soomla.Store;
public class MenuGarageController : BaseMenuController
{

    private int currentCarIndex;
    public Text maxSpeed;
    public Text price;
    public Text header;
    public Text coinText;
    public Button buyButton;
    public Button buyweapon;
    public Text weapons;
    /// <summary>
    /// Entry of playerInfo.carInfo on view; loadCarInfo and the store handler both write its
    /// IsUnlocked.
    /// </summary>
    private CarInfo currentCar;

    void Start()
    {
        base.Initialize();
        StartCoroutine(LateInit());
    }
    IEnumerator LateInit()
    {
        // Deferred by 0.1 s; the balance-change handler is attached here, after the delay, and
        // only once because Start runs once. OnDestroy removes it.
        yield return new WaitForSeconds(0.1f);

        currentCarIndex = GameHelper.Instance.playerInfo.selectedCarIndex;
        currentCar = GameHelper.Instance.playerInfo.carInfo[currentCarIndex];
        coinText.text = SoomlaManager.Instance.GetBalance() + "$";
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        loadCarInfo();
    }
    public override void HandleMenuState(MenuState state)
    {
        base.HandleMenuState(state);
        coinText.text = SoomlaManager.Instance.GetBalance() + "$";
    }
    void OnDestroy()
    {
        StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
    }
    void Update()
    {
    }
    public void NextCar()
    {
        // Wraps forward past the last car to index 0.
        currentCarIndex++;

        if (currentCarIndex >= GameHelper.Instance.playerInfo.carInfo.Length)
        {
            currentCarIndex = 0;
        }
        currentCar = GameHelper.Instance.playerInfo.carInfo[currentCarIndex];
        loadCarInfo();
    }
    public void BackCar()
    {
        // Wraps backward from index 0 to the last car.
        currentCarIndex--;
        if (currentCarIndex < 0)
        {
            currentCarIndex = GameHelper.Instance.playerInfo.carInfo.Length - 1;
        }
        currentCar = GameHelper.Instance.playerInfo.carInfo[currentCarIndex];
        loadCarInfo();
    }

    private void loadCarInfo()
    {
        if (currentCar != null)
        {

            // Only these two names are rechecked against their store good; any other car keeps the
            // IsUnlocked it already has.
            if (currentCar.carname == "White_Batmobile")
            {
                currentCar.IsUnlocked = (SoomlaManager.Instance.GetBalance(SoomlaManager.VirtualG.CAR_WHITE_BATMOBILE) > 0);
            }
            else if (currentCar.carname == "Batmobile_Tumbler")
            {
                currentCar.IsUnlocked = (SoomlaManager.Instance.GetBalance(SoomlaManager.VirtualG.CAR_BATMOBILE_TUMBLE) > 0);
            }

            header.text = currentCar.carname + string.Empty;
            price.text = currentCar.price + "$";
            maxSpeed.text = currentCar.maxSpeed + "km/h";
            weapons.text = currentCar.weapon.Length + string.Empty;
            ShowCaseController.Instance.ShowCar(currentCarIndex);
            // Unlocked shows Select and enables the weapon button; locked shows Buy and disables
            // it, and OnWeaponButtonClicked also gates on IsUnlocked.
            if (currentCar.IsUnlocked && buyButton != null)
            {
                buyButton.GetComponentInChildren<Text>().text = "Select";
                buyweapon.interactable = true;
            }
            else
            {
                buyButton.GetComponentInChildren<Text>().text = "Buy";
                buyweapon.interactable = false;
            }
        }
    }
    public void OnWeaponButtonClicked()
    {
        if (currentCar.IsUnlocked)
        {
            Utils.PlaySound(GameConst.GameSound.sfx_button);
            ShowCaseController.Instance.ShowWeaponShowcase();
            MainMenuManager.Instance.weaponMenu.LoadCarInfo(currentCarIndex);
            GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuWeaponController, false);
        }
        else
        {
            // A locked car only plays the denied sound here; the weapon menu is not opened.
            Utils.PlaySound(GameConst.GameSound.denied);
        }
    }
    public void OnHomeButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        ShowCaseController.Instance.HideAll();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MainMenu, false);
    }
    public void OnBackButtonClicked()
    {
        BackCar();
    }
    public void OnNextButtonClicked()
    {
        NextCar();
    }
    public void OnBuyButtonClicked()
    {
        if (currentCar != null)
        {
            if (currentCar.IsUnlocked)
            {
                Utils.PlaySound(GameConst.GameSound.sfx_button);
                // The selection changes only here, and only for an unlocked car; then the menu
                // returns to the main menu.
                GameHelper.Instance.playerInfo.selectedCarIndex = currentCarIndex;
                ShowCaseController.Instance.HideAll();
                GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MainMenu, false);
            }
            else
            {
                int balance = SoomlaManager.Instance.GetBalance();
                // Local price check, e.g. balance 5000 and price 8000 plays the denied sound and
                // opens the shop instead of buying.
                if (balance >= currentCar.price)
                {
                    if (currentCar.carname == "White_Batmobile")
                    {
                        // Good indices 2 and 3 are the ones onGoodBalanceChanged reads back to set
                        // the unlock flags of carInfo 1 and 2; a car with any other name sends no
                        // purchase.
                        SoomlaManager.Instance.BuyItemWithGoods(2);
                    }
                    else if (currentCar.carname == "Batmobile_Tumbler")
                    {
                        SoomlaManager.Instance.BuyItemWithGoods(3);
                    }
                }
                else
                {
                    Utils.PlaySound(GameConst.GameSound.denied);
                    MainMenuManager.Instance.ShowMenuShop();
                }
            }
        }
    }
    IEnumerator TakeItem(int value)
    {
        int startBalance = SoomlaManager.Instance.GetBalance();
        coinText.text = startBalance + "$";
        // The display drops by value/100 per step over 100 steps, then is reset to the real
        // balance; e.g. a price of 8050 steps by 80.
        int decrease = value / 100;
        for (int i = 0; i < 100; i++)
        {
            startBalance -= decrease;
            coinText.text = startBalance + "$";
            yield return new WaitForSeconds(0.01f);
        }
        coinText.text = SoomlaManager.Instance.GetBalance() + "$";
    }

    /// <summary>
    /// Reacts only to goods 2 and 3. It recomputes both unlock flags from the store, saves, and, if
    /// the viewed car is now unlocked, animates the coin drop by its price and switches the button
    /// to Select. Exceptions are logged and dropped.
    /// </summary>
    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        try
        {
            if (good.ID == StoreInfo.Goods[2].ItemId || good.ID == StoreInfo.Goods[3].ItemId)
            {
                GameHelper.Instance.playerInfo.carInfo[1].IsUnlocked = (StoreInfo.Goods[2].GetBalance() > 0);
                GameHelper.Instance.playerInfo.carInfo[2].IsUnlocked = (StoreInfo.Goods[3].GetBalance() > 0);
                GameHelper.Instance.playerInfo.Save();
                // Checked after the flags are rewritten, so buying the viewed car flips its button
                // at once without calling loadCarInfo.
                if (currentCar.IsUnlocked)
                {
                    StartCoroutine(TakeItem(currentCar.price));
                    buyButton.GetComponentInChildren<Text>().text = "Select";
                    buyweapon.interactable = true;
                }
            }
            }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
}
