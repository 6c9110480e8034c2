/*
 * Simple in-game message box whose OK button asks the menu manager to hide it and bring the
 * game-over menu back.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameMessageBox : BaseMenuController {

    public Text messageText;

    void Start() {
        base.Initialize();
    }

    void Update() {

    }
    public void OnOKMessageboxClicked() {
       IngameMenuManager.Instance.HideMessageBox(); 
    }
}
