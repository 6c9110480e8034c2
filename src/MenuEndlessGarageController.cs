/*
 * Garage screen for endless mode: the player steps through the car list, sees each car's name,
 * price, top speed and weapon count, and starts the action scene with it. Start and ReloadData
 * both run LateInit, which waits 0.1 s, then reads the saved selection and coin balance from the
 * shared singletons and fills the labels. NextCar and BackCar wrap the index around the car array
 * and redraw through loadCarInfo. The buy handler writes the viewed index back into
 * playerInfo.selectedCarIndex, which is how the choice reaches the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;
public class MenuEndlessGarageController : BaseMenuController
{

    /// <summary>
    /// Index into playerInfo.carInfo of the car on display; it starts from the saved selection and
    /// becomes the selection only when Buy is pressed.
    /// </summary>
    private int currentCarIndex;
    public Text maxSpeed;
    public Text price;
    public Text header;
    public Text coinText;
    public Text weapons;
    private CarInfo currentCar;

    void Start()
    {
        base.Initialize();
        StartCoroutine(LateInit());
    }
   public void ReloadData()
    {
        StartCoroutine(LateInit());
    }
    IEnumerator LateInit()
    {
        yield return new WaitForSeconds(0.1f);

        currentCarIndex = GameHelper.Instance.playerInfo.selectedCarIndex;
        currentCar = GameHelper.Instance.playerInfo.carInfo[currentCarIndex];
        coinText.text = SoomlaManager.Instance.GetBalance() + string.Empty;
        loadCarInfo();
    }
    public override void HandleMenuState(MenuState state)
    {
        base.HandleMenuState(state);
        coinText.text = SoomlaManager.Instance.GetBalance() + string.Empty;
    }
    void Update()
    {
    }
    public void NextCar()
    {
        // Wraps forward: with three cars the index goes 2, then 3, then back to 0.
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
        currentCarIndex--;
        // Wraps backward: with three cars, stepping back from 0 gives -1, which becomes 2.
        if (currentCarIndex < 0)
        {
            currentCarIndex = GameHelper.Instance.playerInfo.carInfo.Length-1;
        }
        currentCar = GameHelper.Instance.playerInfo.carInfo[currentCarIndex];
        loadCarInfo();
    }
   
    private void loadCarInfo()
    {
        // A null entry leaves the labels and showcase showing the previous car.
        if (currentCar != null)
        {
            header.text = currentCar.carname + string.Empty;
            price.text = currentCar.price + "$";
            maxSpeed.text = currentCar.maxSpeed + "km/h";
            // The showcase is driven by index, not by the CarInfo object, so its car order must
            // follow carInfo.
            ShowCaseController.Instance.ShowCar(currentCarIndex);
            weapons.text = currentCar.weapon.Length + string.Empty;
        }
    }
    public void OnWeaponButtonClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        ShowCaseController.Instance.ShowWeaponShowcase();
        // The weapon menu gets the viewed index, which can differ from the saved selection.
        MainMenuManager.Instance.weaponMenu.LoadCarInfo(currentCarIndex);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.MenuWeaponController, false);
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
            Debug.Log("GameHelper.Instance.playerInfo.selectedCarIndex:" + GameHelper.Instance.playerInfo.selectedCarIndex + "currentCarIndex:"+currentCarIndex);
            // The viewed car becomes the selection with no balance or unlock check, and the action
            // scene is loaded.
            GameHelper.Instance.playerInfo.selectedCarIndex = currentCarIndex;
            ShowCaseController.Instance.HideAll();
            Utils.PlaySound(GameConst.GameSound.sfx_button);
            Utils.LoadLevel(GameConst.SCENE.ActionPhase);
        }
    }
    IEnumerator TakeItem(int value)
    {
        int startBalance = SoomlaManager.Instance.GetBalance();
        coinText.text = startBalance + string.Empty;
        // The display counts down in 100 steps of value/100, at least 1 s in all; integer division
        // drops the remainder, e.g. 250 gives steps of 2, ends 200 below the start, and the final
        // balance read corrects it.
        int decrease = value / 100;
        for (int i = 0; i < 100; i++)
        {
            startBalance -= decrease;
            coinText.text = startBalance + string.Empty;
            yield return new WaitForSeconds(0.01f);
        }
        coinText.text = SoomlaManager.Instance.GetBalance() + string.Empty;
    }
}
