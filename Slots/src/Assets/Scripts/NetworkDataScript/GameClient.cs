/*
 * Unity-side TCP client for the slots game, built on DmClientByteStreamBase, that turns
 * protobuf-net messages into byte frames and back. Outgoing objects go from sendMsgObj to
 * serializePass and then to sendMsg. Incoming frames reach msgProcessPass, are decoded by
 * deserializePass using the same short type id, and are routed by a switch to GameNomalLoginMsg
 * and ClientSample handlers. Start connects and creates a one-second heartbeat timer, while Update
 * adds up the time since the last heartbeat reply and stops the client after six seconds without
 * one. The base-class connect and close callbacks keep the connection flag, login identity,
 * displayed state and automatic login or reconnect in step.
 */
using UnityEngine;
using ClientTcp;
using SlotsProto;
using ProtoBuf;
using System.IO;
using DebugLog_AllPlatform;
public class GameClient : DmClientByteStreamBase
{
    /// <summary>
    /// 一次loginPass（用于loginServer已返回loginPass 但是还没连接上gameServer时，还原的一些变量、状态）
    /// </summary>
    public delegate void GuestLoginPassDlg();

    public GuestLoginPassDlg att_guestLoginPassDlg
    {
        get;
        set;
    }

    /// <summary>
    /// Static access point, set by the first Awake and cleared in OnDestroy, so it is null before
    /// Awake runs and after the object is destroyed.
    /// </summary>
    public static GameClient Instance
    {
        get;
        private set;
    }

    //心跳计时
    //1、用来做心跳！
    private FixedTimer m_fixedTimerForHeartbeat;
    /// <summary>
    /// Seconds between heartbeat sends; with the six-second timeout, about six requests can go
    /// unanswered before the connection is dropped.
    /// </summary>
    private const float cm_heartbeatCycle = 1f;

    //心跳超时计时器
    private const float cm_heartbeatOvertime = 6;
    /// <summary>
    /// Grows by Time.unscaledDeltaTime each Update, so changing Time.timeScale neither stalls nor
    /// speeds it up; any heartbeat reply resets it, including one with a non-zero return value.
    /// </summary>
    private float m_accumSecForHbOvertime;  //累积时间（清0机制：连接上 || 收到心跳 || 超时断开）

    //网络延时（秒）
    private float m_delaySec = -1;

    /// <summary>
    /// 触发玩家登陆请求（和是否连接到客户端无关），触发成功后该bool值变为true，当断开连接会被置为false
    /// </summary>
    public bool att_isLogin { get; private set; }

    /// <summary>
    /// 断网时，自动重连
    /// </summary>
    private bool m_isReconnect = true;

    /// <summary>
    /// 是否处于连接状态
    /// </summary>
    private bool m_isConnected = true;

    /// <summary>
    /// Returns the flag kept by onConnectPass and onClosePass rather than checking the socket; it
    /// starts as true before the first connection callback has run.
    /// </summary>
    public bool getConnectState()
    {
        return m_isConnected;
    }

    // ---------------------------- loginPass客户端一般行为 --------------------------------
    /// <summary>
    /// 是否允许一连接上服务器，就执行登录请求（游客||FB登录）
    /// 可以根据游戏需要，该bool变量在客户端源码动态改变值
    /// 1、游戏方面：游戏的进入弹框，只允许输入用户名，不许输密码的弹框做界面业务时->设为false
    /// </summary>
    private bool m_isAllowLoginWhenConnect = true;

    /// <summary>
    /// 设置是否允许一连接上服务器，就执行登录请求（游客||FB登录）
    /// 外部修改网络状态的接口
    /// </summary>
    /// <param name="state"></param>
    public void setIsAllowLoginWhenConnectState(bool state)
    {
        // Read only in onConnectPass, so a change takes effect from the next successful connection
        // and does not log in or out by itself.
        m_isAllowLoginWhenConnect = state;
    }

    /// <summary>
    /// Last delay computed in the heartbeat handler, or -1 when there is no valid value: before any
    /// reply, after a reply with a non-zero return value, and after a disconnect.
    /// </summary>
    public float getNetworkDelaySec()
    {
        return m_delaySec;
    }

    // ---------------------------- loginPass客户端一般行为 --------------------------------
    public void sendMsgObj(object msgObj, short typeID)
    {
        // serializePass picks the protobuf type from typeID and casts msgObj to it with as, so the
        // id must belong to msgObj's own class; an id with no request case returns null, and the
        // message is then dropped after an error log.
        byte[] bs = serializePass(msgObj, typeID);

        if (bs == null)
        {
            DebugLog.LogError("序列化失败");
            return;
        }

        sendMsg(bs, typeID);
    }

    //发送消息请统一从这个函数发出
    public override void sendMsg(byte[] msg, short typeID)
    {
        {
            // 部分消息过于频繁而不方便显示
            if (typeID != (short)SlotsProto.MsgType.e_Heartbeat)
            {
                DebugLog.Log("send msg : " + (SlotsProto.MsgType)typeID);
            }
            //基类发送
            base.sendMsg(msg, typeID);
        }
    }

    /// <summary>
    /// 连接
    /// </summary>
    protected override void onConnectPass()
    {
        //连接
        m_isConnected = true;
        // Clearing the counter gives a fresh connection the full six seconds before a heartbeat
        // reply is needed; a value left over from before the drop could otherwise reach the limit
        // almost at once and call stopClient.
        m_accumSecForHbOvertime = 0;

        DebugLog.Log("---------- onConnect");
        // The GameObject name mirrors the connection state and is renamed again in onClosePass,
        // which makes the state visible in the scene hierarchy.
        this.gameObject.name = "ToLoginSerClient_IsConned[_]";
        //ClientSample显示连接情况
        ClientSample.Instance.setConnectStateText(GameDeclare.ENetConnectState.e_connected);

        // 1、如果游戏业务需要不允许一连接上服务器，就执行登录请求（游客||FB登录） --> 就需要将m_isAllowLoginWhenConnect 变量绑定修改为false
        if (!m_isAllowLoginWhenConnect)
        {
            // Returning here keeps the connection open and the connected display, but skips the
            // automatic login below.
            return;
        }


        // 2、这个只是客户端实验用的，为演示整个登录流程而做，正真游戏中的游戏活动中应该有自己的UI用来触发登录
        //注意：游戏客户端启动时的判断（FB证书、用户名）应该全部放到LoginClient的连接OnConnect事件里面
        switch (PlayerData.GetLastUserType())
        {
            //游客方式
            case EUserType.e_None:
            // e_None falls through to the guest branch, and GetLastUserType already stores e_Guest
            // when no type was saved, so a first launch logs in as a guest; a user type not listed
            // in this switch stays connected but not logged in.
            case EUserType.e_Guest:
                //使用设备标识作为游客用户名进行登录
                string guestName = SystemInfo.deviceUniqueIdentifier;
                // The device identifier is passed for both arguments, so repeated launches on one
                // device send the same pair of values.
                GameNomalLoginMsg.Instance.guestLogin(guestName, guestName);
                break;
            // 使用FB登录
            case EUserType.e_FBUser:
                // 客户端之前没有账号
                if (string.IsNullOrEmpty(GameGlobal.att_playerName))
                {
                    // With no stored player name the SDK login runs first; with a name, that step
                    // is skipped and the server is asked directly with the name and the device
                    // identifier.
                    GameNomalLoginMsg.Instance.fbSDKLogin();
                }
                else
                {
                    // 客户端之前有账号
                    string deviceID = SystemInfo.deviceUniqueIdentifier;
                    GameNomalLoginMsg.Instance.fbServerLogin(GameGlobal.att_playerName, deviceID);
                }
                break;
        }
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    protected override void onClosePass()
    {
        // Both the connection flag and the login identity (att_isLogin, and att_playerID_WhenLogin
        // set to -1) are reset, so after a reconnect the login has to go through onConnectPass
        // again.
        m_isConnected = false;

        //身份一般性的认证丢失
        att_isLogin = false;
        GameGlobal.att_playerID_WhenLogin = -1;

        this.gameObject.name = "LoginClient_IsNotConned[_]";

        // The disconnect text is shown first; when reconnecting is enabled, the connecting text
        // set below replaces it within the same call.
        ClientSample.Instance.setConnectStateText(GameDeclare.ENetConnectState.e_disconnect);
        //ClientSample显示连接情况
        ClientSample.Instance.setLoginStateText(false);
        ClientSample.Instance.setPlayerInfoText(null);


        //断线处理
        if (m_isReconnect)
        {
            //重新链接到登录服务器
            this.needReconnect();                                              //重新链接到登录服务器
            ClientSample.Instance.setConnectStateText(GameDeclare.ENetConnectState.e_connecting);  //ClientSample显示连接情况
            
            // The disconnect screen opens with the network-error type each time the connection
            // drops while reconnecting is enabled.
            UIManager.Instance.openDisConnectUI(GameDeclare.EDisConnectType.e_netError); //打开重连界面
        }

        // Reset so that getNetworkDelaySec reports -1 until a heartbeat reply arrives on the new
        // connection.
        m_delaySec = -1;
    }

    /// <summary>
    /// 收到消息，处理
    /// </summary>
    /// <param name="msgbs"></param>
    protected override void msgProcessPass(MsgTypeByteStream msgbs)
    {
        // 部分消息过于频繁而不方便显示
        short msgType = msgbs.m_shTypeID;
        if (msgType != (short)MsgType.e_Heartbeat && msgType != (short)MsgType.e_UpdateFirePoint && msgType != (short)MsgType.e_DrawUpdate)
        {
            DebugLog.Log("recv msg : " + (MsgType)msgType);
        }

        MsgTypeObject msgObj = new MsgTypeObject();
        // Decoding is keyed on the type id, and each case below casts to the class that
        // deserializePass built for that id, so the two switches must list the same ids with
        // matching response types.
        msgObj.m_kObj = deserializePass(msgbs.m_bsStream, msgbs.m_shTypeID);
        msgObj.m_shTypeID = msgbs.m_shTypeID;

        // An id with no case in deserializePass leaves the object null; such frames are logged and
        // dropped before dispatch.
        if (msgObj.m_kObj == null)
        {
            DebugLog.LogError("反序列化失败");
            return;
        }
        // Responses share one rule: m_returnValue 0 counts as success and goes to a handler, and
        // any other value logs m_returnInfo as a warning; e_Exp has no return check and is only
        // logged. Ids with no case here are ignored after decoding.
        switch ((MsgType)msgObj.m_shTypeID)
        {
            case MsgType.e_Exp:
                {
                    ExpRes expRes = (ExpRes)msgObj.m_kObj;
                    DebugLog.LogWarning(expRes.m_returnInfo);
                }
                break;
            case MsgType.e_Heartbeat:
                {
                    HeartbeatRes res = (HeartbeatRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        // The request stamps Time.unscaledTime into m_time, so when the reply
                        // carries that stamp back, the difference is the round trip: sent at 12.0
                        // s and answered at 12.3 s gives 0.3.
                        m_delaySec = Time.unscaledTime - res.m_time;
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                        m_delaySec = -1;
                    }

                    // ClientSample显示网络延时
                    ClientSample.Instance.setNetworkDelayText(m_delaySec);

                    //合法心跳回令，清0心跳间隔计数器
                    m_accumSecForHbOvertime = 0;
                }
                break;
            case MsgType.e_Login:
                {
                    LoginRes res = (LoginRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        // Only a plain login success goes through onLoginSuccess; the e_FBValidate
                        // success below updates the display without calling it.
                        GameNomalLoginMsg.Instance.onLoginSuccess(res);

                        // ClientSample显示登录情况
                        ClientSample.Instance.setLoginStateText(true);
                        ClientSample.Instance.setPlayerInfoText(res.m_playerInfoSt);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                        // Only return value 102 also calls onLoginFail; every other failure just
                        // clears the displayed login state and player info.
                        if (res.m_returnValue == 102)
                        {
                            ClientSample.Instance.onLoginFail(res);
                        }
                        ClientSample.Instance.setLoginStateText(false);
                        ClientSample.Instance.setPlayerInfoText(null);
                    }
                }
                break;
            case MsgType.e_Register:
                {
                    RegisterRes res = (RegisterRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.registerSuccess(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                        ClientSample.Instance.registerFail(res);
                    }
                }
                break;
            case MsgType.e_FBValidate:
                {
                    FBValidateRes res = (FBValidateRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {              
                        // ClientSample显示登录情况
                        ClientSample.Instance.setLoginStateText(true);
                        ClientSample.Instance.setPlayerInfoText(res.m_playerInfoSt);
                       
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);

                        ClientSample.Instance.setLoginStateText(false);
                        ClientSample.Instance.setPlayerInfoText(null);
                    }
                }
                break;
            case MsgType.e_Logout:
                {
                    LogoutRes res = (LogoutRes)msgObj.m_kObj;
                    // A successful logout only updates the display; att_isLogin and the connection
                    // stay as they are, so the socket remains open.
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.setLoginStateText(false);
                        ClientSample.Instance.onLogoutSuccess();
                    }
                    else
                    {
                        ClientSample.Instance.onLogoutFail(res);
                    }
                }
                break;
            case MsgType.e_EnterSlotsGame:
                {
                    EnterSlotsGameRes res = (EnterSlotsGameRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onEnterGameSuccess(res);                      
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_LeaveSlotsGame:
                {
                    LeaveSlotsGameRes res = (LeaveSlotsGameRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onLeaveGameSuccess(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_LaohujiPlayerPullRod:
                {
                    LaohujiPlayerPullRodRes res = (LaohujiPlayerPullRodRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        if (res.m_speicalPointInfo.m_accmuSpeicalPoint > 0)
                        {
                            DebugLog.LogWarning("---- 能量：" + res.m_speicalPointInfo.m_accmuSpeicalPoint);
                        }

                        // The game-state switch only affects logging; every successful result,
                        // whatever its state, is passed to onPourSuccess afterwards.
                        switch (res.m_gameState)
                        {
                            // 一般状态
                            case EGameState.e_none_gs:
                                {

                                }
                                break;
                            // 免费Spin玩法免费玩玩法
                            case EGameState.e_freeTen_gs:
                                {

                                }
                                break;
                            case EGameState.e_wheel_gs:
                                {
                                    Debug.Log("wheel game");
                                }
                                break;
                            default:
                                {
                                    Debug.LogError(string.Empty);
                                }
                                break;
                        }

                        ClientSample.Instance.onPourSuccess(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_ExpUpdate:
                {
                    ExpUpdateRes res = (ExpUpdateRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onExpUpdate(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_DrawUpdate:
                {
                    DrawUpdateRes res = (DrawUpdateRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onDrawUpdate(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_Draw:
                {
                    DrawRes res = (DrawRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onDraw(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_UpdateElementInfo:
                {
                    UpdateElementInfoRes res = (UpdateElementInfoRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onUpdateElementInfo(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_ComposeElement:
                {
                    ComposeElementRes res = (ComposeElementRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onComposeElm(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_SaleElement:
                {
                    SaleElementRes res = (SaleElementRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onSellSuccess(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_IpaVerify:
                {
                    IpaVerifyRes res = (IpaVerifyRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onIpaVerifySuccess(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_AdsView:
                {
                    AdsViewRes res = (AdsViewRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onAdViewSuccess(res);
                    }
                    else
                    {
                        DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
            case MsgType.e_UpdateFirePoint:
                {
                    UpdateFirePointRes res = (UpdateFirePointRes)msgObj.m_kObj;
                    if (res.m_returnValue == 0)
                    {
                        ClientSample.Instance.onUpdateFirePoint(res);
                    }
                    else
                    {
                            DebugLog.LogWarning(res.m_returnInfo);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Called by the heartbeat FixedTimer once per cm_heartbeatCycle in FixedUpdate; it returns
    /// early while isConnected() is false, so the timer can run from Start regardless of the
    /// connection.
    /// </summary>
    private void sendHeartbeatMsg()
    {
        if (!isConnected())
        {
            return;
        }

        // Time.unscaledTime is used so that the stamp, and the delay computed from the reply,
        // ignore Time.timeScale.
        HeartbeatReq req = new HeartbeatReq()
        {
            m_code = 2048,
            m_time = Time.unscaledTime,
        };
        byte[] bs = serializePass(req, (short)req.m_typeID);

        if (bs == null)
        {
            DebugLog.LogError("序列化失败");
        }

        sendMsg(bs, (short)req.m_typeID);
    }

    //心跳超时,LoginClient主动中断连接，等待底层重连LoginServer,当前行为和底层连接断开一样，触发onClosePass()
    void heartbeatOverTimeProcess()
    {
        // Called every frame from Update; with replies arriving about once a second, the counter
        // rises to about 1 and falls back to 0, and it reaches 6 only when replies stop.
        m_accumSecForHbOvertime += Time.unscaledDeltaTime;
        if (m_accumSecForHbOvertime >= cm_heartbeatOvertime)
        {
            // Reset before stopClient so the counter starts again from 0 rather than 6 and does
            // not fire a second time on the next frame.
            m_accumSecForHbOvertime = 0;
            DebugLog.LogWarning("服务器心跳回复超时,主动断开连接");
            stopClient();
        }
    }

    // ---------------------------- 序列化 --------------------------------

    public static byte[] serializePass(object obj, short typeID)
    {
        byte[] bs = null;
        // Only request types have cases here; an id without one, such as e_Exp or e_DrawUpdate,
        // returns null. Each case casts with as to the type that id names, so the caller must pair
        // the object with its own id.
        switch (typeID)
        {
            case (short)MsgType.e_Heartbeat:
                {
                    HeartbeatReq req = obj as HeartbeatReq;
                    bs = ProtoRuntimeSerialize<HeartbeatReq>(req);
                }
                break;

            case (short)MsgType.e_Login:
                {
                    LoginReq req = obj as LoginReq;
                    bs = ProtoRuntimeSerialize<LoginReq>(req);
                }
                break;

            case (short)MsgType.e_Logout:
                {
                    LogoutReq req = obj as LogoutReq;
                    bs = ProtoRuntimeSerialize<LogoutReq>(req);
                }
                break;

            case (short)MsgType.e_Register:
                {
                    RegisterReq req = obj as RegisterReq;
                    bs = ProtoRuntimeSerialize<RegisterReq>(req);
                }
                break;

            case (short)MsgType.e_PlayerInfo:
                {
                    PlayerInfoReq req = obj as PlayerInfoReq;
                    bs = ProtoRuntimeSerialize<PlayerInfoReq>(req);
                }
                break;
            case (short)MsgType.e_FBValidate:
                {
                    FBValidateReq req = obj as FBValidateReq;
                    bs = ProtoRuntimeSerialize<FBValidateReq>(req);
                }
                break;
            case (short)MsgType.e_EnterSlotsGame:
                {
                    EnterSlotsGameReq req = obj as EnterSlotsGameReq;
                    bs = ProtoRuntimeSerialize<EnterSlotsGameReq>(req);
                }
                break;
            case (short)MsgType.e_LeaveSlotsGame:
                {
                    LeaveSlotsGameReq req = obj as LeaveSlotsGameReq;
                    bs = ProtoRuntimeSerialize<LeaveSlotsGameReq>(req);
                }
                break;
            case (short)MsgType.e_LaohujiPlayerPullRod:
                {
                    LaohujiPlayerPullRodReq req = obj as LaohujiPlayerPullRodReq;
                    bs = ProtoRuntimeSerialize<LaohujiPlayerPullRodReq>(req);
                }
                break;

            case (short)MsgType.e_Draw:
                {
                    DrawReq req = obj as DrawReq;
                    bs = ProtoRuntimeSerialize<DrawReq>(req);
                }
                break;
            case (short)MsgType.e_UpdateElementInfo:
                {
                    UpdateElementInfoReq req = obj as UpdateElementInfoReq;
                    bs = ProtoRuntimeSerialize<UpdateElementInfoReq>(req);
                }
                break;
            case (short)MsgType.e_ComposeElement:
                {
                    ComposeElementReq req = obj as ComposeElementReq;
                    bs = ProtoRuntimeSerialize<ComposeElementReq>(req);
                }
                break;
            case (short)MsgType.e_SaleElement:
                {
                    SaleElementReq req = obj as SaleElementReq;
                    bs = ProtoRuntimeSerialize<SaleElementReq>(req);
                }
                break;
            case (short)MsgType.e_IpaVerify:
                {
                    IpaVerifyReq req = obj as IpaVerifyReq;
                    bs = ProtoRuntimeSerialize<IpaVerifyReq>(req);
                }
                break;
            case (short)MsgType.e_AdsView:
                {
                    AdsViewReq req = obj as AdsViewReq;
                    bs = ProtoRuntimeSerialize<AdsViewReq>(req);
                }
                break;
        }
        return bs;
    }

    /// <summary>
    /// Counterpart of serializePass for responses, including ids that only come from the server,
    /// such as e_ExpUpdate, e_DrawUpdate and e_UpdateFirePoint; an unlisted id returns null, which
    /// msgProcessPass treats as a failure.
    /// </summary>
    private static object deserializePass(byte[] bs, short typeID)
    {
        object obj = null;
        switch (typeID)
        {
            case (short)MsgType.e_Exp:
                {
                    ExpRes res = ProtoRuntimeDeserialize<ExpRes>(bs);
                    obj = res;
                }
                break;

            case (short)MsgType.e_Heartbeat:
                {
                    HeartbeatRes res = ProtoRuntimeDeserialize<HeartbeatRes>(bs);
                    obj = res;
                }
                break;

            case (short)MsgType.e_Login:
                {
                    LoginRes res = ProtoRuntimeDeserialize<LoginRes>(bs);
                    obj = res;
                }
                break;

            case (short)MsgType.e_Logout:
                {
                    LogoutRes res = ProtoRuntimeDeserialize<LogoutRes>(bs);
                    obj = res;
                }
                break;

            case (short)MsgType.e_Register:
                {
                    RegisterRes res = ProtoRuntimeDeserialize<RegisterRes>(bs);
                    obj = res;
                }
                break;

            case (short)MsgType.e_PlayerInfo:
                {
                    PlayerInfoRes res = ProtoRuntimeDeserialize<PlayerInfoRes>(bs);
                    obj = res;
                }
                break;

            case (short)MsgType.e_FBValidate:
                {
                    FBValidateRes res = ProtoRuntimeDeserialize<FBValidateRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_EnterSlotsGame:
                {
                    EnterSlotsGameRes res = ProtoRuntimeDeserialize<EnterSlotsGameRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_LeaveSlotsGame:
                {
                    LeaveSlotsGameRes res = ProtoRuntimeDeserialize<LeaveSlotsGameRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_LaohujiPlayerPullRod:
                {
                    LaohujiPlayerPullRodRes res = ProtoRuntimeDeserialize<LaohujiPlayerPullRodRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_ExpUpdate:
                {
                    ExpUpdateRes res = ProtoRuntimeDeserialize<ExpUpdateRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_DrawUpdate:
                {
                    DrawUpdateRes res = ProtoRuntimeDeserialize<DrawUpdateRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_Draw:
                {
                    DrawRes res = ProtoRuntimeDeserialize<DrawRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_UpdateElementInfo:
                {
                    UpdateElementInfoRes res = ProtoRuntimeDeserialize<UpdateElementInfoRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_ComposeElement:
                {
                    ComposeElementRes res = ProtoRuntimeDeserialize<ComposeElementRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_SaleElement:
                {
                    SaleElementRes res = ProtoRuntimeDeserialize<SaleElementRes>(bs);
                    obj = res;
                }
                break;
            case (short)MsgType.e_IpaVerify:
                {
                    IpaVerifyRes res = ProtoRuntimeDeserialize<IpaVerifyRes>(bs);
                    obj = res;
                }
                break;

            case (short)MsgType.e_AdsView:
                {
                    AdsViewRes res = ProtoRuntimeDeserialize<AdsViewRes>(bs);
                    obj = res;
                }
                break;

            case (short)MsgType.e_UpdateFirePoint:
                {
                    UpdateFirePointRes res = ProtoRuntimeDeserialize<UpdateFirePointRes>(bs);
                    obj = res;
                }
                break;
        }
        return obj;
    }

    // ---------------------------- 反序列化 --------------------------------


    /// <summary>
    /// 使用Protobuf-Net类库的“运行时序列化”对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="t"></param>
    /// <returns></returns>
    private static byte[] ProtoRuntimeSerialize<T>(T t)
    {
        byte[] result;
        // The using block disposes the stream, and ToArray copies exactly the bytes written rather
        // than the stream's larger internal buffer.
        using (MemoryStream memoryStream = new MemoryStream())
        {
            Serializer.Serialize<T>(memoryStream, t);
            result = memoryStream.ToArray();
        }
        return result;
    }

    /// <summary>
    /// 使用Protobuf-net类库的“运行时反序列化”对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="bs"></param>
    /// <returns></returns>
    private static T ProtoRuntimeDeserialize<T>(byte[] bs)
    {
        T result = default(T);
        // protobuf-net's Deserialize reads the stream to its end, so bs must hold one encoded
        // message of type T and nothing after it.
        using (MemoryStream memoryStream = new MemoryStream(bs))
        {
            result = Serializer.Deserialize<T>(memoryStream);
        }
        return result;
    }

    // Use this for initialization
    void Awake()
    {
        // The first GameClient to wake becomes Instance; a later one only logs and keeps running
        // without replacing it.
        if (Instance != null)
        {
            DebugLog.LogError("Instance != null");
            return;
        }
        Instance = this;

    }

    /// <summary>
    /// Test helper that sends a pull-rod request with m_pourCoin of 100; the reply is handled under
    /// e_LaohujiPlayerPullRod in msgProcessPass.
    /// </summary>
    public void pourTest()
    {
        LaohujiPlayerPullRodReq req = new LaohujiPlayerPullRodReq() { m_pourCoin = 100 };
        this.sendMsgObj(req, (short)req.m_typeID);
    }

    /// <summary>
    /// Test helper that asks to log out GameGlobal.att_playerName; a successful reply arrives as
    /// e_Logout and only updates the display.
    /// </summary>
    public void logoutTest()
    {
        LogoutReq req = new LogoutReq() { m_playerName = GameGlobal.att_playerName };
        this.sendMsgObj(req, (short)req.m_typeID);
    }

    void Start()
    {
        GameGlobal.att_loginSerIp = "game.example";
        GameGlobal.att_loginSerPort = 8800;
        string serverSetting = System.Environment.GetEnvironmentVariable("SLOTS_SERVER");   // 服务器地址设置（host:port），未设置时用上面的地址
        // The value is split on ':' so that the text before the first colon becomes the host and
        // the text after it is parsed as the port, replacing both defaults set above.
        if (!string.IsNullOrEmpty(serverSetting)) { GameGlobal.att_loginSerIp = serverSetting.Split(':')[0]; GameGlobal.att_loginSerPort = int.Parse(serverSetting.Split(':')[1]); }
        // Connects to whatever host and port GameGlobal holds at this point, so the environment
        // override has to be applied before this call.
        startClient(GameGlobal.att_loginSerIp, GameGlobal.att_loginSerPort);

        // ClientSample may be absent when Start runs, so the initial display is only set if it
        // exists.
        if (ClientSample.Instance != null)
        {
            ClientSample.Instance.setConnectStateText(GameDeclare.ENetConnectState.e_connecting); //ClientSample显示连接情况
            ClientSample.Instance.setLoginStateText(false);                                       //ClientSample显示连接情况
        }

        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the device screen on.
        Screen.sleepTimeout = -1;

        //50 fps
        Application.targetFrameRate = 50;

        //游戏心跳2次的时间,理想状态，1秒发送一次，6秒判断一次
        m_fixedTimerForHeartbeat = FixedTimer.CreateFixedTimer(cm_heartbeatCycle, sendHeartbeatMsg, FixedTimer.ERunUpdatePlacement.e_fixedUpdate, "sendHeartbeatMsg");
    }

    protected override void Update()
    {
        base.Update();
        // Timeout accounting runs every frame, after the base update.
        heartbeatOverTimeProcess();
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Destroying the timer's GameObject ends the periodic heartbeat calls along with this
        // client.
        if (m_fixedTimerForHeartbeat != null)
        {
            Destroy(m_fixedTimerForHeartbeat.gameObject);
            m_fixedTimerForHeartbeat = null;
        }

        // Cleared after cleanup so that a new GameClient can register itself in Awake.
        Instance = null;
    }
}
