using UnityEngine;

public class GameChangeLoginMsg : MonoBehaviour
{
    public static GameChangeLoginMsg Instance { get; private set; }

    FixedTimer m_waitFBLoginFixedTimer;

    string m_fbUserID = string.Empty;

    public void changeToFBUser()
    {

    }

    public void changeToGuest()
    {

    }

    void waitUntilConnected()
    {
        DebugLog_AllPlatform.DebugLog.Log("---- ChangeLogin: fixedTimer: 登陆状态" + GameGlobal.att_isLogin);

        if (GameGlobal.att_isLogin)
        {
            DestroyImmediate(m_waitFBLoginFixedTimer);
            ClientSample.Instance.playerLogout();
        }
    }

    void genUserInfo()
    {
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
