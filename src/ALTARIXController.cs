/*
 * Queues server requests behind a refresh-token request. Each public request method records its
 * task id at most once while it is pending, then asks refreshToken for a token. When the token
 * response arrives, the oldest task is taken off the queue. On success that task's request starts
 * on the matching controller; on failure the failed request goes to that controller's
 * RaiseEventRequest. Responses pair with tasks in first-in, first-out order, so each token
 * response consumes exactly one task. Every request uses the same 10-second timeout.
 */
using UnityEngine;
using System;
using System.Collections;
using ALTARIX;

public class ALTARIXController : MonoBehaviour
{
    public	UserInfoController		userInfo;
    public  HighScoreController     highScore;
    public  GameConfigController    gameConfig;
    public  TopHighScoreController  topHighScore;
    public	RefreshTokenController  refreshToken;
	public	AdsController			adServer;
	
    /// <summary>
    /// Holds task ids as enum name strings, oldest first; shared by every request method and by the
    /// token callback.
    /// </summary>
    private	System.Collections.Generic.Queue<string>	taskQueue;
    private	float	timeout = 10;
    #region Mono behaviours

    void Start()
    {
        refreshToken.OnDataArrived	+= RefreshToken_OnDataArrival;
		InitTaskQueue();
		
		InitData();
    }
	
	public void	InitData()
	{
		// Assigns each Data property to itself, so every controller's setter runs once with its
		// current value.
		userInfo.Data       = userInfo.Data;
        highScore.Data      = highScore.Data;
        gameConfig.Data     = gameConfig.Data;
		topHighScore.Data   = topHighScore.Data;
		refreshToken.Data   = refreshToken.Data;
		adServer.Data		= adServer.Data;
	}
    #endregion
    #region public methods

    public void GetGameInitData()
    {
		InitTaskQueue();
        // A task that is already waiting is neither queued nor requested again. For example, two
        // calls before a reply give one queued task and one token request.
        if (!taskQueue.Contains(TASK_ID.GET_INIT_DATA.ToString()))
        {
            taskQueue.Enqueue(TASK_ID.GET_INIT_DATA.ToString());
            GetRefreshToken();
        }
    }

    public void UpdateHighScoreInServer()
    {
		InitTaskQueue();
        if (!taskQueue.Contains(TASK_ID.UPDATE_HIGH_SCORE.ToString()))
        {
            taskQueue.Enqueue(TASK_ID.UPDATE_HIGH_SCORE.ToString());
            GetRefreshToken();
        }
    }

    public void CreateUserInServer(string deviceID, string username)
    {
		InitTaskQueue();
        if (!taskQueue.Contains(TASK_ID.CREATE_USER.ToString()))
        {
            taskQueue.Enqueue(TASK_ID.CREATE_USER.ToString());
            // The user data is stored before the token request, so it is already in place when
            // CreateUser runs from the callback.
            userInfo.Data = new TKUserInfo(deviceID, username);
            GetRefreshToken();
        }
    }

    public void GetTopHighScore()
    {
		InitTaskQueue();
        if (!taskQueue.Contains(TASK_ID.GET_TOP_HIGHSCORE.ToString()))
        {
            taskQueue.Enqueue(TASK_ID.GET_TOP_HIGHSCORE.ToString());
            GetRefreshToken();
        }
    }

    /// <summary>
    /// Queues nothing itself: a reply to a direct call still dequeues whatever task is oldest.
    /// </summary>
    public void GetRefreshToken()
    {
        refreshToken.GetRefreshToken(timeout);
    }

    public void GetGameInfo()
    {
		InitTaskQueue();
        if (!taskQueue.Contains(TASK_ID.GET_GAME_INFO.ToString()))
        {
            taskQueue.Enqueue(TASK_ID.GET_GAME_INFO.ToString());
            GetRefreshToken();
        }
    }

    #endregion
    #region Private methods
    private void RefreshToken_OnDataArrival(WWW request)
    {
		try {
			if (String.IsNullOrEmpty(request.error) && request.isDone) 
			{
				// Dequeue throws on an empty queue; the catch below only logs the message.
				string taskId	=	taskQueue.Dequeue();
				// Reverses the ToString used when the task was queued.
				TASK_ID	task	=	(TASK_ID)Enum.Parse(typeof(TASK_ID), taskId);
				switch (task)
				{
				case TASK_ID.GET_INIT_DATA:
					gameConfig.GetInitData(timeout);
					adServer.GetAdsConfig(timeout);
					break;
				case TASK_ID.CREATE_USER:
					userInfo.CreateUser (timeout);
					break;
				case TASK_ID.UPDATE_HIGH_SCORE:
					highScore.UpdateHighScore(timeout);
					break;
				case TASK_ID.GET_TOP_HIGHSCORE:
					topHighScore.GetTopHighScore(APIConsts.gameMode, timeout);
					break;
				case TASK_ID.GET_GAME_INFO:
					gameConfig.GetCurrentVersion(timeout);
					break;
				}
			}
			else 
			{
				string taskId	=	taskQueue.Dequeue();
				TASK_ID	task	=	(TASK_ID)Enum.Parse(typeof(TASK_ID), taskId);
				
				switch (task)
				{
				case TASK_ID.CREATE_USER:
					userInfo.RaiseEventRequest(request);
					break;
				case TASK_ID.UPDATE_HIGH_SCORE:
					highScore.RaiseEventRequest(request);
					break;
				case TASK_ID.GET_TOP_HIGHSCORE:
					topHighScore.RaiseEventRequest(request);
					break; 
				// Both config tasks report failure to gameConfig; adServer gets no failure call.
				case TASK_ID.GET_INIT_DATA:
				case TASK_ID.GET_GAME_INFO:
					gameConfig.RaiseEventRequest(request);
					break;
				}
				Debug.Log ("Refresh Token: " + request.error);
			}
		} catch (Exception e) {
			Debug.Log (e.Message);
		}
    }

    /// <summary>
    /// Created lazily, because the public methods may run before Start.
    /// </summary>
    private void InitTaskQueue()
    {
        if (taskQueue == null)
            taskQueue = new System.Collections.Generic.Queue<string>();
    }
    #endregion
	
	private enum TASK_ID
	{
		GET_REFRESH_TOKEN		= 0,
		GET_INIT_DATA			= 1,	
		UPDATE_HIGH_SCORE		= 2,
		GET_TOP_HIGHSCORE		= 3,
		GET_GAME_INFO			= 4,
		GET_USER_INFO			= 5,
		CREATE_USER				= 6
	}
}
