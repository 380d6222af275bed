/*
 * Handles the server login reply and sends login requests for guest and FB accounts.
 * onLoginSuccess stores player and energy data in GameGlobal, routes the UI by where the server
 * places the player, then fires m_onLoginSuccess. Guest login sends the device unique id as both
 * name and password. FB login runs FB.LogIn, saves the id, token and name in PlayerData, and logs
 * in to the server at once if connected, or else polls every 0.5 s until connected with
 * login-on-connect turned off meanwhile. Each request records the requested user type and sets
 * att_wantToBeType to the other type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SlotsProto;
using DebugLog_AllPlatform;

public class GameNomalLoginMsg : MonoBehaviour
{
    public delegate void DlgLoginSuccess();
    public DlgLoginSuccess m_onLoginSuccess;


    public static GameNomalLoginMsg Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// The ad view request is delayed 0.5 s and sent only when att_adReqCount is above 0. A player
    /// outside any game gets leaveGame to clear old session state, and the first-ever open shows
    /// the first loading UI and marks the game as opened. m_onLoginSuccess runs after this routing.
    /// </summary>
    public void onLoginSuccess(LoginRes res)
    {
        DebugLog.Log("slots server login success");
        GameClient.Instance.setIsAllowLoginWhenConnectState(true);
        UIManager.Instance.closeDisConnectUI();

        GameGlobal.att_playerInfo = res.m_playerInfoSt;
        GameGlobal.att_speicalPointSt = res.m_speicalPointInfo;

        if (GameGlobal.att_adReqCount > 0)
        {
            StartCoroutine(reqAdViewWait());
        }

        PlayerData.SetLastLoginType(GameGlobal.att_reqLoginUserType);

        switch (res.m_playerInGamePlacement)
        {
            case EPlayerInGamePlacement.e_EnterNone:
                DebugLog.Log("玩家不在游戏中的任何位置");
                GameController.Instance.leaveGame();
                if (GameGlobal.GetIsFirstOpenGame())
                {
                    UIManager.Instance.openFirstLoadingGameUI();
                    GameGlobal.SetHasOpenGame();
                }
                else
                {
                    UIManager.Instance.openMainUI();
                }
                UIManager.Instance.closeGameUI();
                break;
            case EPlayerInGamePlacement.e_EnterGame:
                DebugLog.Log("玩家已经在游戏中");
                UIManager.Instance.notNeedLoading();
                UIManager.Instance.enterGameUI();
                break;
        }

        //返回成功后，登陆成功，然后才开始请求广告 
        if (m_onLoginSuccess != null)
        {
            m_onLoginSuccess();
        }

        //游客给个提示
        if(GameGlobal.att_reqLoginUserType == EUserType.e_Guest)
        {
            UIManager.Instance.setGuestProtait();
        }
    }

    const float cm_waitTime = 0.5f;
    IEnumerator reqAdViewWait()
    {
        yield return new WaitForSeconds(cm_waitTime);

        ClientSample.Instance.adViewReq();
    }


    #region 用于改变昵称的操作登陆
    /// <summary>
    /// Switching account type: FB goes through the SDK login, guest reuses the device id, and
    /// e_None only logs.
    /// </summary>
    public void loginWantToBeUserType(EUserType wantToBeType)
    {
        switch (wantToBeType)
        {
            case EUserType.e_FBUser:
                fbSDKLogin();
                break;
            case EUserType.e_Guest:
                string duid = SystemInfo.deviceUniqueIdentifier;
                guestLogin(duid, duid);
                break;
            case EUserType.e_None:
                DebugLog.Log("logout success, but none to login");
                break;
        }
    }
    #endregion 用于改变昵称的操作登陆

    /// <summary>
    /// Stores the credentials in GameGlobal and marks FB as the type to switch to next; the reply
    /// arrives later in onLoginSuccess.
    /// </summary>
    public void guestLogin(string name, string password)
    {
        GameGlobal.att_playerName = name;
        GameGlobal.att_password = password;

        DebugLog.Log("login: name: " + GameGlobal.att_playerName);

        //记录当前登录值
        GameGlobal.att_reqLoginUserType = EUserType.e_Guest;
        GameGlobal.att_wantToBeType = EUserType.e_FBUser;

        //账号登录
        LoginReq req = new LoginReq();
        req.m_name = name;
        req.m_password = password;
        req.m_userType = EUserType.e_Guest;
        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    public IEnumerator guestLoginWait(float time)
    {
        yield return new WaitForSeconds(time);
        string duid = SystemInfo.deviceUniqueIdentifier;
        guestLogin(duid, duid);
    }


    #region FB账号做为游客账号
    /// <summary>
    /// The SDK callback saves the account data, then genUserInfo decides whether the server login
    /// can go out now.
    /// </summary>
    public void fbSDKLogin()
    {
        FacebookStandIn.FB.LogIn(result =>
        {
            m_fbUserID = result.m_userID;
            PlayerData.SetFBUserID(result.m_userID);
            PlayerData.SetFBTokenString(result.m_token);
            PlayerData.SetFBNickName(result.m_name);
            genUserInfo();
        });
    }

    private void initCallback()
    {
        DebugLog.Log("FB init: " + FacebookStandIn.FB.IsInitialized);
    }


    string m_fbUserID = string.Empty;
    /// <summary>
    /// The server login uses the FB user id as name and passes the device id in m_gusetName; no
    /// password is set.
    /// </summary>
    public void fbServerLogin(string fbUserId, string deviceName)
    {
        DebugLog.Log("FB Login: userID: " + fbUserId);

        GameGlobal.att_playerName = fbUserId;

        //记录当前登录值
        GameGlobal.att_reqLoginUserType = EUserType.e_FBUser;
        GameGlobal.att_wantToBeType = EUserType.e_Guest;

        LoginReq req = new LoginReq();
        req.m_name = fbUserId;
        req.m_gusetName = deviceName;
        req.m_userType = EUserType.e_FBUser;
        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    FixedTimer m_waitFBLoginFixedTimer;
    /// <summary>
    /// Uses m_fbUserID from the last FB callback, still empty if none has arrived.
    /// </summary>
    public IEnumerator fbServerLoginWait(float time)
    {
        yield return new WaitForSeconds(time);

        DebugLog.Log("-----fbServerLoginWait: fb userID: " + m_fbUserID);
        string deviceName = SystemInfo.deviceUniqueIdentifier;
        fbServerLogin(m_fbUserID, deviceName);
    }

    /// <summary>
    /// Polled by m_waitFBLoginFixedTimer. On connection the timer is destroyed so the login is sent
    /// once, and login-on-connect is turned back on.
    /// </summary>
    void waitUntilConnected()
    {
        DebugLog.Log("---- NomalLogin: fixedTimer: 连接状态" + GameClient.Instance.getConnectState());
        if (GameClient.Instance.getConnectState())
        {
            UnityEngine.Object.DestroyImmediate(m_waitFBLoginFixedTimer);

            string deviceName = SystemInfo.deviceUniqueIdentifier;
            fbServerLogin(m_fbUserID, deviceName);
            GameClient.Instance.setIsAllowLoginWhenConnectState(true);
        }
    }

    private void genUserInfo()
    {
        if (GameClient.Instance.getConnectState())
        {
            fbServerLogin(m_fbUserID, SystemInfo.deviceUniqueIdentifier);
            return;
        }

        // 连上服务器后再登录
        GameClient.Instance.setIsAllowLoginWhenConnectState(false);
        // Polls every 0.5 s in update until the client connects.
        m_waitFBLoginFixedTimer = FixedTimer.CreateFixedTimer(0.5f, waitUntilConnected, FixedTimer.ERunUpdatePlacement.e_update, "WaitFBLogin");
    }

    private void initFB()
    {
        FacebookStandIn.FB.Init(initCallback);
    }
    #endregion


    void Awake()
    {
        if (Instance != null)
        {
            DebugLog.LogError("Instance != null");
            return;
        }

        Instance = this; 

        // FB init runs only for the first instance, after the early return above.
        initFB();
    }
}
