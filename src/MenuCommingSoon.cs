using UnityEngine;

public class MenuCommingSoon : BaseMenuController {

    // Use this for initialization
    void Start()
    {
        base.Initialize();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBackButtonClicked()
    {
        // Back goes through GameHelper's menuManager, not MainMenuManager.Instance as in
        // MenuBonus.
        GameHelper.Instance.menuManager.BackToMainMenu();
    }
}
