/*
 * In-game heads-up display. UpdateText redraws the score, health bar, run time, nuke count and
 * bullet count each time it is called, and separate methods show or hide an effect timer and a
 * countdown. Pausing freezes time and opens the in-game main menu, and the nuke button spends one
 * nuke to spawn a copter behind the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IngameHUDMenuController : BaseMenuController {

    public Text ScoreText;
    public Image TimePercent;
    public Text levelText;
    public Text countDownText;
    public Text GameTime;
    public Text NukeText;
    public GameObject nukeCopter;
    public GameObject EffectTime;
    public Image EffectTimePercent;
    public Text effectText;
    public Text bulletCount;

    void Start(){
        base.Initialize();
	}

    void Update() {
    }

    public void UpdateText(string score, float health, float originalHealth, int nukeCount, int bullet){
        ScoreText.text = score;
        // Health drives both the bar and the text, so 30 of 120 fills 0.25 of the bar and reads
        // "30/120".
        TimePercent.fillAmount = health / originalHealth;
        levelText.text = health + "/" + originalHealth;       
        GameTime.text =   Utils.ConvertTimeFormat((int)GameManager.Instance.ElapsedTime);
        NukeText.text = nukeCount + string.Empty;
        bulletCount.text = bullet + string.Empty;
    }

    public void UpdateEffectTime(float percent,string effect){
        EffectTime.SetActive(true);
        effectText.text = effect;
        EffectTimePercent.fillAmount = percent;
    }

    public void HideEffectTime(){
        EffectTime.SetActive(false);
        effectText.text = string.Empty;
        EffectTimePercent.fillAmount = 1.0f;
    }

    public void OnPauseButtonClicked() {
        // A time scale of 0 stops scaled time for the pause; the pause menu's back button sets it
        // to 1 again.
        Time.timeScale = 0;      
        Utils.PlaySound(GameConst.GameSound.sfx_button);
        GameHelper.Instance.menuManager.ShowMenu(GameConst.GameMenu.IngameMainMenuController, false);
    }

    public void ShowCountdownText(string text){
        // An empty string hides the countdown instead of showing blank text.
        if (text != string.Empty)
        {
            countDownText.gameObject.SetActive(true);
            countDownText.text = text;
        }
        else {
            countDownText.gameObject.SetActive(false);
        }
    }

    public void OnNukeClicked()
    {
        CreateNukeBomb();
    }

    private void CreateNukeBomb()
    {
        // With no nukes left, the click does nothing.
        if (GameManager.Instance.player.NukeCount > 0)
        {
            PlayerController player = GameManager.Instance.player;
            EnemyManager enemymanager = GameManager.Instance.enemyManager;

            // The copter starts at the first ground start point's x, 50 units behind the player on
            // z, at a height from Random.Range(3,5), which with ints gives 3 or 4.
            Vector3 nukepos = enemymanager.GroundStartPoint[0].transform.position;
            nukepos.z = player.ActiveTransform.position.z - 50;
            nukepos.y = Random.Range(3,5);
            Instantiate(nukeCopter, nukepos, Quaternion.identity);
            GameManager.Instance.player.NukeCount--;
        }

    }
}
