using UnityEngine;
using UnityEngine.UI;

public class MainMenuRegister : BaseMenuController{
    public InputField textbox;
    ALTARIXController API;
    void Start(){
        base.Initialize();
        API = GameHelper.Instance.AltaRix;
        // The handler is subscribed once per Start, removed in OnDestroy, and receives every user
        // info reply, not only replies to Register.
        API.userInfo.OnDataArrived += OnRegisterCompleted;
    }

    void OnDestroy()
    {
        GameHelper.Instance.AltaRix.userInfo.OnDataArrived -= OnRegisterCompleted;
    }

    /// <summary>
    /// An empty name is ignored. Otherwise the name is saved locally before the server call, and
    /// the view returns to the main menu without waiting for the reply.
    /// </summary>
    public void Register() {
        if (textbox.text != string.Empty)
        {
            Utils.PlaySound(GameConst.GameSound.sfx_button);
            APIConsts.userName = textbox.text;
            API.CreateUserInServer(APIConsts.deviceid, APIConsts.userName);
            GameHelper.Instance.menuManager.BackToMainMenu();
        }
    }

    /// <summary>
    /// On success the server's id and name overwrite the local ones. On error nothing changes, so
    /// userid keeps its old value.
    /// </summary>
    void OnRegisterCompleted(WWW request)
    {

        if (string.IsNullOrEmpty(request.error)){
            APIConsts.userid = API.userInfo.Data.ID;
            APIConsts.userName = API.userInfo.Data.UserName;
        }
    }

}
