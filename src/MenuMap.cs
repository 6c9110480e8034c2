/*
 * Map menu whose close button plays the button sound and steps the menu manager back; Start runs
 * the base initialisation.
 */
using UnityEngine;

public class MenuMap : BaseMenuController
{
    public MenuMap()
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
