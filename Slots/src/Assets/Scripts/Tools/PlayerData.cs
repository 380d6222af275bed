/*
 * Stores the player's login details and audio settings in Unity PlayerPrefs, one fixed key per
 * value. String values are read and written directly. The integer-backed getters treat a value
 * below 0, including the -1 returned for a missing key, as never set: they write their default on
 * that first read and return it. As a result, a fresh install reads as e_Guest, e_open or true,
 * and reading those values saves them as a side effect.
 */
using UnityEngine;

using SlotsProto;

public static class PlayerData
{
    /// <summary>
    /// These key strings are the storage identity, so renaming one makes values already saved under
    /// the old key unreachable.
    /// </summary>
    private static string m_fbTokenPath = "FBUserToken";
    private static string m_fbNickNamePath = "FBNickName";
    private static string m_fbUserIDPath = "FBValidateUserID";
    private static string m_lastUserTypePath = "LastUserType";
    private static string m_isFirstInOurGamePath = "IsFirstInOurGame";

    private static string m_musicPath = "GameMusicState";
    private static string m_soundPath = "GameSoundState";

    /// <summary>
    /// 获取本地保存的FB token
    /// </summary>
    public static string GetFBTokenString()
    {
        return PlayerPrefs.GetString(m_fbTokenPath);
    }

    public static void SetFBTokenString(string token)
    {
        PlayerPrefs.SetString(m_fbTokenPath, token);
    }

    public static string GetFBNickName()
    {
        return PlayerPrefs.GetString(m_fbNickNamePath);
    }

    public static void SetFBNickName(string token)
    {
        PlayerPrefs.SetString(m_fbNickNamePath, token);
    }

    /// <summary>
    /// 获得本地保存的FB userID
    /// </summary>
    /// <returns></returns>
    public static string GetFBUserID()
    {
        return PlayerPrefs.GetString(m_fbUserIDPath);
    }

    /// <summary>
    /// 本地保存FB userID
    /// </summary>
    /// <param name="userID"></param>
    public static void SetFBUserID(string userID)
    {
        PlayerPrefs.SetString(m_fbUserIDPath, userID);
    }

    /// <summary>
    /// 获取上一次的账户类型
    /// </summary>
    /// <returns></returns>
    public static EUserType GetLastUserType()
    {
        // On a fresh install GetInt returns -1, so e_Guest is saved and returned; after that, any
        // stored non-negative value is cast straight to EUserType.
        int intValue = PlayerPrefs.GetInt(m_lastUserTypePath, -1);
        if (intValue < 0)
        {
            PlayerPrefs.SetInt(m_lastUserTypePath, (int)EUserType.e_Guest);
            return EUserType.e_Guest; //省略-1跳对初始化,直接让其为游客类型,简化认识该函数默认为有值
        }
        else
        {
            return (EUserType)PlayerPrefs.GetInt(m_lastUserTypePath);
        }
    }

    /// <summary>
    /// 保存这次客户端登录账号的类型
    /// </summary>
    /// <param name="type"></param>
    public static void SetLastLoginType(EUserType type)
    {
        PlayerPrefs.SetInt(m_lastUserTypePath, (int)type);
    }

    public static bool GetIsFirstInOurGame()
    {
        // Returns true only on the first call against this device's prefs: that call writes 1, and
        // every later call finds a non-negative value and returns false, so a caller that needs
        // the answer again must keep the first result.
        int intValue = PlayerPrefs.GetInt(m_isFirstInOurGamePath, -1);
        if (intValue < 0)
        {
            PlayerPrefs.SetInt(m_isFirstInOurGamePath, 1);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static GameDeclare.ESoundState GetMusicSetting()
    {
        // Same sentinel pattern as GetLastUserType: a missing key stores and returns e_open,
        // otherwise the stored int is cast back to ESoundState.
        int intValue = PlayerPrefs.GetInt(m_musicPath, -1);
        if (intValue < 0)
        {
            PlayerPrefs.SetInt(m_musicPath, (int)GameDeclare.ESoundState.e_open);
            return GameDeclare.ESoundState.e_open;
        }
        else
        {
            return (GameDeclare.ESoundState)intValue;
        }
    }

    public static void SetMusicSetting(GameDeclare.ESoundState state)
    {
        PlayerPrefs.SetInt(m_musicPath, (int)state);
    }

    public static GameDeclare.ESoundState GetSoundSetting()
    {
        // Works like GetMusicSetting but under its own key, so music and sound settings are stored
        // and read independently.
        int intValue = PlayerPrefs.GetInt(m_soundPath, -1);
        if (intValue < 0)
        {
            PlayerPrefs.SetInt(m_soundPath, (int)GameDeclare.ESoundState.e_open);
            return GameDeclare.ESoundState.e_open;
        }
        else
        {
            return (GameDeclare.ESoundState)intValue;
        }
    }

    public static void SetSoundSetting(GameDeclare.ESoundState state)
    {
        PlayerPrefs.SetInt(m_soundPath, (int)state);
    }
}
