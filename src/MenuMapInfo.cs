/*
 * Map-info menu whose close button plays the button sound and steps the menu manager back; Start
 * runs the base initialisation.
 */
using UnityEngine;

public class MenuMapInfo : BaseMenuController
{
    public MenuMapInfo()
    {
    }

    void Start()
    {
        base.Initialize();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnCloseBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }
}
