/*
 * Options screen that toggles music and sound. Each toggle flips an int flag in APIConsts, tells
 * the sound manager, plays the button sound and rewrites its label. Start sets both labels from
 * the current flags before the base initialisation. Back returns to the main menu in the MainMenu
 * scene and steps back in the ActionPhase scene; in any other scene it only plays the sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOption : BaseMenuController
{
    public Text musicButtonText;
    public Text soundButtonText;
    public MenuOption()
    {
    }

    void Start()
    {
        // Labels come from the global flags, so they show the state left by any earlier visit to
        // this screen.
        SetMusicBtnTitle();
        SetSoundBtnTitle();
        base.Initialize();
    }

    public void OnMusicBtnClicked()
    {
        // Flags are ints: exactly FALSE turns music on and any other value turns it off, while the
        // title shows ON only for TRUE.
        if (APIConsts.musicEnabled == APIConsts.FALSE)
        {
            GameHelper.Instance.soundManager.EnableSound(enmSoundType.MUSIC, true);
            APIConsts.musicEnabled = APIConsts.TRUE;
        }
        else
        {
            GameHelper.Instance.soundManager.EnableSound(enmSoundType.MUSIC, false);
            APIConsts.musicEnabled = APIConsts.FALSE;
        }
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        SetMusicBtnTitle();
    }

    public void OnSoundBtnClicked()
    {
        if (APIConsts.soundEnabled == APIConsts.FALSE)
        {
            GameHelper.Instance.soundManager.EnableSound(enmSoundType.SOUND, true);
            APIConsts.soundEnabled = APIConsts.TRUE;
        }
        else
        {
            GameHelper.Instance.soundManager.EnableSound(enmSoundType.SOUND, false);
            APIConsts.soundEnabled = APIConsts.FALSE;
        }
        SetSoundBtnTitle();
        Utils.PlaySound(GameConst.GameSound.sfx_button);
    }

    public void OnBackBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        // The scene check picks the navigation; the button sound above plays in every case.
        if (GameConst.CurrentScene == GameConst.SCENE.MainMenu)
        {
            GameHelper.Instance.menuManager.BackToMainMenu();
        }
        else if (GameConst.CurrentScene == GameConst.SCENE.ActionPhase)
        {
            GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
        }

    }
    private void SetSoundBtnTitle()
    {
        // Any value other than TRUE is shown as OFF, matching the toggle's treatment of non-FALSE
        // values only for TRUE and FALSE.
        if (APIConsts.soundEnabled == APIConsts.TRUE)
        {
            soundButtonText.text = "Sound: ON";
        }
        else
        {
            soundButtonText.text = "Sound: OFF";
        }
    }
    private void SetMusicBtnTitle()
    {
        if (APIConsts.musicEnabled == APIConsts.TRUE)
        {
            musicButtonText.text = "Music: ON";
        }
        else
        {
            musicButtonText.text = "Music: OFF";
        }
    }
}
