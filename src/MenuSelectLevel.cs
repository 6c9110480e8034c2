/*
 * Difficulty picker: each button stores a value in the global APIConsts.gameHardLevel (easy 10,
 * normal 20, hard 50), plays the button sound and loads the action scene, while back steps the
 * menu back. The value is set before LoadLevel in every handler, so it is in place when the scene
 * change starts.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuSelectLevel : BaseMenuController
{
    public Button easy;
    public Button normal;
    public Button hard;

    // Use this for initialization
    void Start()
    {
        base.Initialize();
    }

    public void OnButtonEasyClicked()
    {
        APIConsts.gameHardLevel = 10;
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        Utils.LoadLevel(GameConst.SCENE.ActionPhase);
    }

    public void OnButtonHardClicked()
    {
        APIConsts.gameHardLevel = 50;
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        Utils.LoadLevel(GameConst.SCENE.ActionPhase);
    }

    public void OnButtonNormalClicked()
    {
        APIConsts.gameHardLevel = 20;
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        Utils.LoadLevel(GameConst.SCENE.ActionPhase);
    }

    public void OnButtonBackClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button_back);
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }
}
