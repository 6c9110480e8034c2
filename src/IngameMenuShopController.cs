using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class IngameMenuShopController : MenuShop {

    void Start() {
        base.Initialize();
        // Store and remove-ads events reach this menu through MenuShop's OnEnable. The balance is
        // read once here and shown with a "$" suffix, e.g. "250$".
        goldBalance = SoomlaManager.Instance.GetBalance();
        totalCoin.text = goldBalance + "$";
    }

    /// <summary>
    /// Overridden so that closing goes back through the shared menu manager.
    /// </summary>
    public override void OnCloseBtnClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }
}
