/*
 * Continue-game menu holding four mode buttons. Init is empty, and closing plays the back sound
 * and steps back through the shared menu manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuContinueGame : BaseMenuController {
    public Button btnEndless;
    public Button btnTimeTrial;
    public Button btnStomped;
    public Button btnFossil;

    void Start() {
        base.Initialize();
        Init();        
    }

    public void Init() {
    }
    public void OnBtnCloseClicked() {
        Utils.PlaySound(GameConst.GameSound.sfx_menu_back);
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }
}
