/*
 * Switches the account type. It records the wanted type in GameGlobal and then creates a
 * FixedTimer with 0.5 that calls waitUntilConnected. Once GameGlobal.att_isLogin is true, that
 * callback removes the timer and asks ClientSample to log out. ClientSample's logout-success path
 * then logs in as the recorded type.
 */
using UnityEngine;

public class GameChangeLoginMsg : MonoBehaviour
{
    public static GameChangeLoginMsg Instance { get; private set; }

    FixedTimer m_waitFBLoginFixedTimer;

    string m_fbUserID = string.Empty;

    public void changeToFBUser()
    {
        GameGlobal.att_wantToBeType = SlotsProto.EUserType.e_FBUser;
        genUserInfo();
    }

    public void changeToGuest()
    {
        GameGlobal.att_wantToBeType = SlotsProto.EUserType.e_Guest;
        genUserInfo();
    }

    void waitUntilConnected()
    {
        DebugLog_AllPlatform.DebugLog.Log("---- ChangeLogin: fixedTimer: 登陆状态" + GameGlobal.att_isLogin);

        if (GameGlobal.att_isLogin)
        {
            // The timer is destroyed before the logout request, so this callback's work ends once
            // the player is logged in.
            DestroyImmediate(m_waitFBLoginFixedTimer);
            ClientSample.Instance.playerLogout();
        }
    }

    void genUserInfo()
    {
        // 登出成功后按 att_wantToBeType 登录；还没登录就等登录上再登出（已在等就换成这一个）
        if (m_waitFBLoginFixedTimer != null)
        {
            DestroyImmediate(m_waitFBLoginFixedTimer);
        }
        // The label and the e_update placement are passed to FixedTimer.
        m_waitFBLoginFixedTimer = FixedTimer.CreateFixedTimer(0.5f, waitUntilConnected, FixedTimer.ERunUpdatePlacement.e_update, "WaitChangeLogin");
    }

    void Awake()
    {
        if (Instance != null)
        {
            DebugLog_AllPlatform.DebugLog.LogError("Instance != null");
            return;
        }
        Instance = this;
    }
}
