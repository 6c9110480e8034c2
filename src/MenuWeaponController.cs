/*
 * Weapon screen for one car: it steps through the car's weapons, shows stats for each weapon's
 * current level and buys level upgrades with coins. LoadCarInfo must run before the screen is
 * used; it resets to the first weapon, shows the balance and loads the stats. Next and Back wrap
 * the index over the weapon array. Upgrade takes the next level's price from the store balance,
 * raises the level, saves player info and counts the coin display down from the balance before the
 * upgrade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuWeaponController : BaseMenuController {
      
    public Text coinText;
    /// <summary>
    /// Index into currentCar.weapon, also passed to ShowWeapon, so the showcase's weapon order must
    /// follow the array.
    /// </summary>
    private int currentWeaponIndex;
    public Text header;
    public Text rateOfFire;
    public Text reloadTime;
    public Text ammoCapacity;
    public Text damage;

    public Text updatePrice;
    public Button update;
    public Text currentLevel;
    


    private CarInfo currentCar;
    // Use this for initialization
    void Start () {
        base.Initialize();
    }
    public void LoadCarInfo(int carIndex)
    {
        // Every load starts at the car's first weapon, whatever was viewed before.
        currentWeaponIndex = 0;
        coinText.text = SoomlaManager.Instance.GetBalance() + "$";
        currentCar = GameHelper.Instance.playerInfo.carInfo[carIndex];
        LoadWeaponInfo();
        Debug.Log("LoadCarInfo:" + GameHelper.Instance.playerInfo.selectedCarIndex);      
    }
    public override void HandleMenuState(MenuState state)
    {
        base.HandleMenuState(state);       
    }
  
	// Update is called once per frame
	void Update () {
	
	}
    #region Button Events
    public void OnNextButtonClicked()
    {
        currentWeaponIndex++;
        // Wraps forward past the last weapon to 0; Back below wraps from 0 to the last.
        if (currentWeaponIndex >= currentCar.weapon.Length)
        {
            currentWeaponIndex = 0;
        }
        LoadWeaponInfo();
    }
    public void OnBackButtonClicked()
    {
        currentWeaponIndex--;
        if (currentWeaponIndex < 0)
        {
            currentWeaponIndex = currentCar.weapon.Length-1;
        }
        LoadWeaponInfo();
    }
    public void OnHomeButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        ShowCaseController.Instance.HideAll();
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MainMenu, false);
    }
    public void OnGarageButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        ShowCaseController.Instance.ShowCarShowcase();
        // The garage showcase shows the saved selection, not the car whose weapons were viewed
        // here.
        ShowCaseController.Instance.ShowCar(GameHelper.Instance.playerInfo.selectedCarIndex);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuGarageController, false);
    }
    public void OnUpdateButtonClicked()
    {
        if (currentCar != null && currentCar.weapon.Length>0)
        {
            int balance = SoomlaManager.Instance.GetBalance();
            tkWeapon weapon = currentCar.weapon[currentWeaponIndex];
            // Prices are indexed by the target level: at level 1 with prices [0, 500, 1200] the
            // upgrade costs 1200.
            int price = weapon.prices[weapon.currentlevel+1];
            if (price > balance)
            {
                Utils.PlaySound(GameConst.GameSound.denied);
            }
            else
            {
                // Coins are taken before the level rises and is saved; if the price exceeds the
                // balance nothing changes.
                SoomlaManager.Instance.TakeItem(price);
                weapon.currentlevel ++;
                GameHelper.Instance.playerInfo.Save();
                Utils.PlaySound(GameConst.GameSound.upgrade);
                StartCoroutine(TakeItem(price));
                LoadWeaponInfo();
            }
        }
    }
    #endregion
    private void LoadWeaponInfo()
    {     
        tkWeapon weapon = currentCar.weapon[currentWeaponIndex];
        ShowCaseController.Instance.ShowWeapon(currentWeaponIndex);       
        // A level at or past powers.Length leaves the labels showing the previous weapon's values.
        if (weapon != null && weapon.currentlevel< weapon.powers.Length)
        {
            header.text = weapon.name;
            rateOfFire.text = weapon.rateOfFire + "m/s";
            reloadTime.text = weapon.reloadTime + "s";
            ammoCapacity.text = weapon.ammoCapacity + string.Empty;
            damage.text = weapon.powers[weapon.currentlevel] + string.Empty;
            // The level is shown one-based, so internal level 0 shows as 1.
            currentLevel.text = (weapon.currentlevel+1) + string.Empty;
            // At the last level the upgrade is disabled and its price reads N/A.
            if (weapon.currentlevel == weapon.powers.Length - 1)
            {
                updatePrice.text = "N/A";
                update.interactable = false;
            }
            else
            {
                updatePrice.text = weapon.prices[weapon.currentlevel + 1] + "$";
                update.interactable = true;
            }
        }
    }
    IEnumerator TakeItem(int value)
    {
        // The coins are already taken, so the count starts from the balance before the upgrade.
        int startBalance = SoomlaManager.Instance.GetBalance() + value;
        coinText.text = startBalance + "$";
        // E.g. value 250 gives steps of 2, so the display runs from B+250 down to B+50, and the
        // final read shows B.
        int decrease = value / 100;
        for (int i = 0; i < 100; i++)
        {
            startBalance -= decrease;
            coinText.text = startBalance + "$";
            yield return new WaitForSeconds(0.01f);
        }
        coinText.text = SoomlaManager.Instance.GetBalance() + "$";
    }

}
