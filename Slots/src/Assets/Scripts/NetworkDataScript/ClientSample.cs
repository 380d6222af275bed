/*
 * Central client-side request and response hub, published as a singleton through Awake. Request
 * methods build SlotsProto messages, usually fill in GameGlobal.att_playerName, and send them
 * through GameClient.sendMsgObj with the message's type ID. The on* handlers take server replies
 * and forward them to GameController and UIManager. The set*Text methods update debug status
 * labels. Logout, the login after logout and registration each wait cm_waitTime before sending. A
 * failed login with return value 102 leads to registration, and a successful registration starts
 * GameNomalLoginMsg.guestLoginWait.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Newtonsoft.Json;

/// <summary>
/// Target for deserializing the HTTP replies in getFBUserInfo; only name is read.
/// </summary>
public class IDResponse
{
    public string id;
    public string name;
}

public class ClientSample : MonoBehaviour
{
    public Image m_picImg;

    public Text m_netConnectStateText;
    public Text m_networkDelayMsText;
    public Text m_betteryVolumeText;
    public Text m_loginStateText;
    public Text m_playerInfoText;

    public Button m_disconnectTestBtn;
    public Button m_guestLoginBtn;
    public Button m_guestLoginOutBtn;
    public Button m_fbLoginBtn;

    public Dropdown m_guestSmallAccountNumberDD;

    public InputField m_ipInput;

    public static ClientSample Instance { get; private set; }

    SlotsProto.EUserType m_loginType;

    /// <summary>
    /// Delay in seconds used by every coroutine here before sending logout, login or register
    /// requests.
    /// </summary>
    const float cm_waitTime = 0.5f;

    /// <summary>
    /// A scene without the label makes this a no-op. An unknown state only logs an error.
    /// </summary>
    public void setConnectStateText(GameDeclare.ENetConnectState state)
    {
        if (m_netConnectStateText == null) return;

        switch (state)
        {
            case GameDeclare.ENetConnectState.e_connected:
                m_netConnectStateText.text = "连接状态：已连接";
                break;
            case GameDeclare.ENetConnectState.e_connecting:
                m_netConnectStateText.text = "连接状态：正在连接中...";
                break;
            case GameDeclare.ENetConnectState.e_disconnect:
                m_netConnectStateText.text = "连接状态：已断开连接连接";
                break;
            default:
                DebugLog_AllPlatform.DebugLog.LogError("ENetConnectState is error");
                break;
        }
    }

    /// <summary>
    /// GameGlobal.att_isLogin is updated before the null check, so the global flag changes even
    /// without a label.
    /// </summary>
    public void setLoginStateText(bool state)
    {
        GameGlobal.att_isLogin = state;
        DebugLog_AllPlatform.DebugLog.Log("ClientSample: globalLoginState: " + GameGlobal.att_isLogin);

        if (m_loginStateText == null) return;
        string stateStr = state ? "已登录" : "未登陆";

        m_loginStateText.text = "登陆状态：" + stateStr;
    }

    public void setPlayerInfoText(SlotsProto.PlayerInfoSt info)
    {
        if (m_playerInfoText == null) return;

        if (info == null)
        {
            m_playerInfoText.text = "玩家信息：未登陆";
            return;
        }

        string infoStr = string.Format("昵称：{0}，电话：{1}，邮件：{2}，性别：{3}，金币：{4}，经验：{5}，玩家ID：{6}，用户名：{7}", info.m_nickname, info.m_phonenumber, info.m_mail, info.m_sex, info.m_coin, info.m_exp, info.m_playerID, info.m_name);
        m_playerInfoText.text = "玩家信息：" + infoStr;

    }

    /// <summary>
    /// Positive seconds become truncated milliseconds: 0.0456 gives "45". Zero or negative values
    /// are printed as truncated seconds, so -1 gives "-1".
    /// </summary>
    public void setNetworkDelayText(float sec)
    {
        string describe = string.Empty;
        if (sec > 0)
        {
            describe = ((int)(sec * 1000)).ToString();
        }
        else
        {
            describe = ((int)(sec)).ToString();
        }
        if (m_networkDelayMsText != null)
        {
            m_networkDelayMsText.text = "网络延迟 : " + describe + " (ms)";
        }
    }

    /// <summary>
    /// vol is scaled by 100 and truncated: 0.875 shows "87%".
    /// </summary>
    public void setBetteryText(float vol)
    {
        string volStr = ((int)(vol * 100)).ToString();
        m_betteryVolumeText.text = "电池电量 : " + volStr + "%";
    }

    public SlotsProto.EUserType getLoginType()
    {
        return m_loginType;
    }

    /// <summary>
    /// Picks the handler by the requested login type; any other type does nothing.
    /// </summary>
    public void onLoginFail(SlotsProto.LoginRes res)
    {
        switch (GameGlobal.att_reqLoginUserType)
        {
            case SlotsProto.EUserType.e_Guest:
                StartCoroutine(guestLoginFail(res));
                break;
            case SlotsProto.EUserType.e_FBUser:
                StartCoroutine(normalLoginFail(res));
                break;
        }
    }

    /// <summary>
    /// Closes the switch started by GameChangeLoginMsg. It clears the nickname, then loginWait logs
    /// in as att_wantToBeType after cm_waitTime.
    /// </summary>
    public void onLogoutSuccess()
    {
        GameGlobal.att_nickName = string.Empty;
        DebugLog_AllPlatform.DebugLog.Log("----- logout success");

        StartCoroutine(loginWait());
    }

    IEnumerator loginWait()
    {
        yield return new WaitForSeconds(cm_waitTime);

        GameNomalLoginMsg.Instance.loginWantToBeUserType(GameGlobal.att_wantToBeType);
    }

    public void onLogoutFail(SlotsProto.LogoutRes res)
    {
        DebugLog_AllPlatform.DebugLog.LogWarning("----- logout fail: " + res.m_returnInfo);
    }

    /// <summary>
    /// The reply is stored in GameController before the null check. Only a reply with a round
    /// result starts the spin.
    /// </summary>
    public void onPourSuccess(SlotsProto.LaohujiPlayerPullRodRes res)
    {
        GameController.Instance.setPullResValue(res);

        if(res.m_roundResult == null)
            return;

        GameController.Instance.startPull(res.m_roundResult);

        DebugLog_AllPlatform.DebugLog.Log("mul : " + res.m_roundResult.m_mul + " && id : " + res.m_roundResult.m_resId);
    }

    /// <summary>
    /// The game state is reset to e_none_gs before GameController receives the bet limits and the
    /// UI switches.
    /// </summary>
    public void onEnterGameSuccess(SlotsProto.EnterSlotsGameRes res)
    {
        GameGlobal.att_gameState = SlotsProto.EGameState.e_none_gs;
        GameController.Instance.enterGame(res.m_laohujiPourLimitInfo);
        UIManager.Instance.enterGameUI();
    }

    public void onLeaveGameSuccess(SlotsProto.LeaveSlotsGameRes res)
    {
        GameController.Instance.leaveGame();
        UIManager.Instance.leaveGameUI();
    }

    /// <summary>
    /// The UI is updated first. GameController then decides from the same reply whether a level-up
    /// is needed.
    /// </summary>
    public void onExpUpdate(SlotsProto.ExpUpdateRes res)
    {
        UIManager.Instance.expUpdateUI(res);

        //req exp && Grade
        GameController.Instance.setIsNeedUpGrade(res);
    }

    public void onDrawUpdate(SlotsProto.DrawUpdateRes res)
    {
        UIManager.Instance.freeCoinsUpdate(res);
    }

    public void onDraw(SlotsProto.DrawRes res)
    {
        DebugLog_AllPlatform.DebugLog.Log("--------- draw: 领取到的金币：" + res.m_drawCoin);
        UIManager.Instance.freeCoinsCollectSuccess(res);
    }

    public void onUpdateElementInfo(SlotsProto.UpdateElementInfoRes res)
    {
        UIManager.Instance.recUpdateElementInfo(res);
    }

    public void onComposeElm(SlotsProto.ComposeElementRes res)
    {
        UIManager.Instance.recComposeElmRes(res);
    }

    public void onSellSuccess(SlotsProto.SaleElementRes res)
    {
        UIManager.Instance.recSellSuccess(res);
    }

    public void onIpaVerifySuccess(SlotsProto.IpaVerifyRes res)
    {
        UIManager.Instance.recIpaVerifySuccess(res);
    }

    public void onAdViewSuccess(SlotsProto.AdsViewRes res)
    {
        UIManager.Instance.recAdViewSuccess(res);
    }

    //onUpdateFirePoint
    public void onUpdateFirePoint(SlotsProto.UpdateFirePointRes res)
    {
        UIManager.Instance.recUpdateFirePoint(res);
    }

    /// <summary>
    /// Without a player name nothing is sent. Otherwise GameClient is told not to log in on connect
    /// in the same frame, before logoutWait sends the request cm_waitTime later.
    /// </summary>
    public void playerLogout()
    {
        if (string.IsNullOrEmpty(GameGlobal.att_playerName))
        {
            DebugLog_AllPlatform.DebugLog.LogWarning("用户名为空");
            return;
        }

        StartCoroutine(logoutWait());

        GameClient.Instance.setIsAllowLoginWhenConnectState(false);
    }

    IEnumerator logoutWait()
    {
        yield return new WaitForSeconds(cm_waitTime);

        SlotsProto.LogoutReq req = new SlotsProto.LogoutReq();
        req.m_playerName = GameGlobal.att_playerName;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    /// <summary>
    /// Only return value 102 triggers registration. The guest's device identifier is used as name,
    /// password and repeated password, with an empty nickname.
    /// </summary>
    IEnumerator guestLoginFail(SlotsProto.LoginRes res)
    {
        if (res.m_returnValue == 102)
        {
            string duid = SystemInfo.deviceUniqueIdentifier;

            yield return new WaitForSeconds(cm_waitTime);

            register(duid, duid, duid, string.Empty);
        }
    }

    public void enterGameFunc()
    {
        SlotsProto.EnterSlotsGameReq req = new SlotsProto.EnterSlotsGameReq();
        req.m_playerName = GameGlobal.att_playerName;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    public void leaveGameFunc()
    {
        SlotsProto.LeaveSlotsGameReq req = new SlotsProto.LeaveSlotsGameReq();
        req.m_playerName = GameGlobal.att_playerName;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    /// <summary>
    /// The pull is blocked only when coins are below the stake and the state is e_none_gs. For
    /// example, 50 coins against a stake of 100 in e_none_gs opens the not-enough-coins UI. In any
    /// other state the request is sent regardless.
    /// </summary>
    public void pullRodFunc()
    {
        if(GameGlobal.att_playerInfo.m_coin < GameController.Instance.getCurrentPullCount()
            && GameGlobal.att_gameState == SlotsProto.EGameState.e_none_gs)
        {
            UIManager.Instance.openNotEnoughCoinsUI();
            return;
        }

        SlotsProto.LaohujiPlayerPullRodReq req = new SlotsProto.LaohujiPlayerPullRodReq();
        req.m_pourCoin = (long)GameController.Instance.getCurrentPullCount();

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    public void drawReq()
    {
        SlotsProto.DrawReq req = new SlotsProto.DrawReq();

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    public void updateElementInfoReq()
    {
        SlotsProto.UpdateElementInfoReq req = new SlotsProto.UpdateElementInfoReq();
        req.m_playerName = GameGlobal.att_playerName;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    /// <summary>
    /// Each item is copied into the request's own list in order; the wanted element is set after
    /// the copy.
    /// </summary>
    public void composeElmReq(List<SlotsProto.ElementAndCountSt> needElmList, SlotsProto.ELaoHuJiElementType wantToComposeElm)
    {
        SlotsProto.ComposeElementReq req = new SlotsProto.ComposeElementReq();
        req.m_playerName = GameGlobal.att_playerName;
        for (int i = 0; i < needElmList.Count; i++)
        {
            req.m_compElementList.Add(needElmList[i]);
        }
        req.m_wantToComposeElement = wantToComposeElm;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    /// <summary>
    /// Items are copied one by one into m_saleElementList.
    /// </summary>
    public void sellElmReq(List<SlotsProto.ElementAndCountSt> sellElmList)
    {
        SlotsProto.SaleElementReq req = new SlotsProto.SaleElementReq();
        req.m_playerName = GameGlobal.att_playerName;
        for (int i = 0; i < sellElmList.Count; i++)
        {
            req.m_saleElementList.Add(sellElmList[i]);
        }

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    /// <summary>
    /// Product ID and receipt are passed through unchanged, with no player name.
    /// </summary>
    public void ipaVerifyReq(string productID, string receipt)
    {
        SlotsProto.IpaVerifyReq req = new SlotsProto.IpaVerifyReq();
        req.m_productID = productID;
        req.m_receipt = receipt;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    public void adViewReq()
    {
        SlotsProto.AdsViewReq req = new SlotsProto.AdsViewReq();
        req.m_playerName = GameGlobal.att_playerName;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    /// <summary>
    /// Returns before sending when either value is null or empty. Unlike the other requests, the
    /// type ID is set explicitly before sending.
    /// </summary>
    void fbValidate(string token, string id)
    {
        SlotsProto.FBValidateReq req = new SlotsProto.FBValidateReq();

        if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(id))
        {
            DebugLog_AllPlatform.DebugLog.LogWarning("!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(id)");
            return;
        }

        req.m_typeID = SlotsProto.MsgType.e_FBValidate;
        req.m_token = token;
        req.m_userID = id;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    /// <summary>
    /// Registers a Facebook user with att_playerName as name, the stored Facebook token as both
    /// password fields, and att_nickName as nickname. This also happens only on return value 102.
    /// </summary>
    IEnumerator normalLoginFail(SlotsProto.LoginRes res)
    {
        if (res.m_returnValue == 102)
        {
            yield return new WaitForSeconds(cm_waitTime);

            register(GameGlobal.att_playerName, PlayerData.GetFBTokenString(), PlayerData.GetFBTokenString(), GameGlobal.att_nickName);
        }
    }

    public void register(string name, string password, string repassword, string nickName)
    {
        SlotsProto.RegisterReq req = new SlotsProto.RegisterReq();
        req.m_name = name;
        req.m_password = password;
        req.m_repassword = repassword;
        req.m_nickname = nickName;

        GameClient.Instance.sendMsgObj(req, (short)req.m_typeID);
    }

    public void registerFail(SlotsProto.RegisterRes res)
    {
        DebugLog_AllPlatform.DebugLog.Log("---- " + res.m_returnInfo);
    }

    /// <summary>
    /// The reply contents are not used; only the login wait is started.
    /// </summary>
    public void registerSuccess(SlotsProto.RegisterRes res)
    {
        StartCoroutine(GameNomalLoginMsg.Instance.guestLoginWait(cm_waitTime));
    }

    public void disconnectTest()
    {
        GameClient.Instance.stopClient();
    }

    /// <summary>
    /// Changes only the stored address; nothing here reconnects.
    /// </summary>
    public void changeIP()
    {
        GameGlobal.att_loginSerIp = m_ipInput.text;
        Debug.Log(GameGlobal.att_loginSerIp);
    }

    /// <summary>
    /// Makes two GET requests through HttpHelp with timeout argument 60000 and only logs the
    /// replies. A null first reply ends the method before the picture request. The picture URL
    /// takes its user ID from PlayerData, not from the id argument.
    /// </summary>
    void getFBUserInfo(string id, string token)
    {
        string url = string.Format("https://graph.facebook.com/me/permissions?access_token={0}", token);
        string responseText = HttpHelp.CreatGetHttpResponse(url, 60000);

        DebugLog_AllPlatform.DebugLog.Log("------ get resp, result: " + responseText);
        if (responseText != null)
        {
            IDResponse idResponse = JsonConvert.DeserializeObject<IDResponse>(responseText);

            DebugLog_AllPlatform.DebugLog.Log("------ id: " + idResponse.name);
        }
        else
        {
            DebugLog_AllPlatform.DebugLog.Log("------ res == null!!");
            return;
        }

        string url2 = string.Format("https://graph.facebook.com/{0}/picture?type=large", PlayerData.GetFBUserID());
        string responseText2 = HttpHelp.CreatGetHttpResponse(url2, 60000);

        DebugLog_AllPlatform.DebugLog.Log("------ get pic resp, result: " + responseText2);
        if (responseText2 != null)
        {
            IDResponse idResponse = JsonConvert.DeserializeObject<IDResponse>(responseText2);

            DebugLog_AllPlatform.DebugLog.Log("------ id: " + idResponse.name);
        }
        else
        {
            DebugLog_AllPlatform.DebugLog.Log("------ res == null!!");
            return;
        }
    }

    /// <summary>
    /// A second instance logs an error and is not published.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            DebugLog_AllPlatform.DebugLog.LogError("Instance != null");
            return;
        }
        Instance = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }
    
}
