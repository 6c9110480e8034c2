/*
 * Top-score screen that fetches the leaderboard from the AltaRix service and builds one row per
 * user returned. Start subscribes OnHighScoreDataArrived to topHighScore.OnDataArrived, and
 * OnDestroy removes it. GetTopHighScore destroys old rows, shows the loading icon and sends the
 * request. The handler then instantiates rows and fills each with a name and the score for the
 * current game mode, or shows the internet warning if the request failed.
 */
using UnityEngine;
using System.Collections;

public class MenuHighScoreController : BaseMenuController
{
    public GameObject userScoreTemplate;
    public GameObject goInternetWarning;
    public GameObject goLoadingIcon;
    /// <summary>
    /// Row objects in creation order, so entry i matches userInfos[i]; rebuilt on each data
    /// arrival.
    /// </summary>
    private ArrayList scoreCards;
    // Use this for initialization
    void Start()
    {
        base.Initialize();
        InitData();
    }

    public void InitData()
    {
        goLoadingIcon.SetActive(false);
        GameHelper.Instance.soundManager.StopSounds(enmSoundType.SOUND);
        // Leaderboard results reach this menu only through this handler, so the subscription must
        // exist before GetTopHighScore fires.
        GameHelper.Instance.AltaRix.topHighScore.OnDataArrived += OnHighScoreDataArrived;
    }

    private void CreateTopUserHighScore(int length)
    {
        if (scoreCards == null)
            scoreCards = new ArrayList();
        else
            scoreCards.Clear();

        Vector3 pos = new Vector3(0, 100, 0);
        Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
        for (int i = 0; i < length; i++)
        {

            GameObject scoreCard = (GameObject)Instantiate(userScoreTemplate);
            scoreCard.transform.parent = transform;
            scoreCard.transform.localPosition = pos;
            scoreCard.transform.localScale = scale;
            // Rows stack downward by 35 units from y = 100: 100, 65, 30 and so on.
            pos -= new Vector3(0, 35, 0);
            scoreCards.Add(scoreCard);

        }


    }

    public void GetTopHighScore()
    {
        try
        {
            // Old rows are found by their HighScoreUserController component, so rows made from the
            // template must carry it to be removed.
            Clear();
            goLoadingIcon.SetActive(true);
            goInternetWarning.SetActive(false);
            GameHelper.Instance.AltaRix.GetTopHighScore();
        }
        catch (UnityException ue)
        {
            Debug.LogError(ue.Message);
        }
    }
    void OnHighScoreDataArrived(WWW request)
    {
        try
        {
            if (string.IsNullOrEmpty(request.error))
            {
                ALTARIX.TKUserInfo[] userInfos = GameHelper.Instance.AltaRix.topHighScore.Data.GetUserInfos;
                // With zero users no rows are built, but the warning and loading icon are still
                // hidden below.
                if (userInfos.Length > 0) // has top highscore 
                {
                    CreateTopUserHighScore(userInfos.Length);
                    for (int i = 0; i < userInfos.Length; i++)
                    {
                        GameObject go = (GameObject)scoreCards[i];
                        HighScoreUserController userController = go.GetComponent<HighScoreUserController>();
                        string username = userInfos[i].UserName.ToString();
                        // Score stays 0 if the user has no entry for the current mode; if several
                        // entries match, the last one wins.
                        int score = 0;
                        foreach (ALTARIX.TKHighScore thisHighScore in userInfos[i].highScores)
                        {
                            if (thisHighScore.ModeID == APIConsts.gameMode)
                            {
                                score = thisHighScore.Score;
                            }
                        }

                        userController.UpdateText(username, score);
                    }

                }
                goInternetWarning.SetActive(false);
                goLoadingIcon.SetActive(false);
            }
            else // Interrupted Connection
            {
                Debug.Log("Internet is not Available");
                goInternetWarning.SetActive(true);
                goLoadingIcon.SetActive(false);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }

    public void OnCloseBtnClicked()
    {
        Utils.PlaySound(GameConst.GameSound.sfx_menu_back);

        // A pending request is not cancelled; only the icon is hidden before going back.
        if (goLoadingIcon.activeSelf)
        {
            goLoadingIcon.SetActive(false);
        }
        GameHelper.Instance.menuManager.Back(GameConst.GameMenu.NONE, false);
    }

    void OnDestroy()
    {
        // unregisted to event : OnHighScoreDataArrived
        GameHelper.Instance.AltaRix.topHighScore.OnDataArrived -= OnHighScoreDataArrived;
    }
    private void Clear()
    {
        HighScoreUserController[] arrHighScoreUserCon = GetComponentsInChildren<HighScoreUserController>();
        if (arrHighScoreUserCon != null)
        {
            foreach (HighScoreUserController con in arrHighScoreUserCon)
            {
                Destroy(con.gameObject);
            }
        }
    }
}
