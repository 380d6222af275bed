/*
 * Static state shared across login, networking and gameplay. It holds the server address,
 * credentials, player info, the wanted and requested user types, the login flag and the game
 * state. The first-open flag starts true until SetHasOpenGame clears it. SetSysLan stores the
 * language and pushes it to language-aware UI objects.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameGlobal
{
    private static bool att_isFirstOpenGame = true;

    public static string att_loginSerIp { get; set; }

    public static int att_loginSerPort { get; set; }

    public static string att_playerName { get; set; }

    public static string att_password { get; set; }

    public static string att_nickName { get; set; }

    public static long att_playerID_WhenLogin { get; set; }

    public static SlotsProto.PlayerInfoSt att_playerInfo { get; set; }

    /// <summary>
    /// Target type of an account switch. GameChangeLoginMsg sets it, and ClientSample logs in with
    /// it after logout succeeds.
    /// </summary>
    public static SlotsProto.EUserType att_wantToBeType { get; set; }

    /// <summary>
    /// Decides which failure handler ClientSample.onLoginFail runs.
    /// </summary>
    public static SlotsProto.EUserType att_reqLoginUserType { get; set; }

    /// <summary>
    /// Written by ClientSample.setLoginStateText; GameChangeLoginMsg polls it before logging out.
    /// </summary>
    public static bool att_isLogin { get; set; }

    public static SlotsProto.EGameState att_gameState { get; set; }

    public static SlotsProto.LaoHuJiSpeicalPointSt att_speicalPointSt { get; set; }

    public static List<SlotsProto.OneElementInfoSt> att_elementInfoList { get; set; }

    public static EUpdateElmInfoReqType att_updateElmInfoReqType { get; set; }

    public static int att_adReqCount { get; set; }

    public static int att_KitchenFirePoint { get; set; }


    public static bool GetIsFirstOpenGame()
    {
        return att_isFirstOpenGame;

    }

    public static void SetHasOpenGame()
    {
        att_isFirstOpenGame = false;
    }

    /// <summary>
    /// The language starts as e_ch until SetSysLan is called.
    /// </summary>
    private static GameDeclare.ELanguage sm_sysLan = GameDeclare.ELanguage.e_ch;

    public static void SetSysLan(GameDeclare.ELanguage lan)
    {
        sm_sysLan = lan;

        //改变语言
        MultiLanImage[] mutiImageObjs = GameObject.FindObjectsOfType<MultiLanImage>();
        // FindObjectsOfType returns only active objects, so inactive MultiLanImage or MultiLanText
        // objects are not switched here. Null entries are skipped.
        for (int i = 0; i < mutiImageObjs.Length; i++)
        {
            if (mutiImageObjs[i] == null) continue;
            mutiImageObjs[i].changeLanguage(sm_sysLan);
        }

        MultiLanText[] multiTextObjs = GameObject.FindObjectsOfType<MultiLanText>();
        for (int i = 0; i < multiTextObjs.Length; i++)
        {
            if (multiTextObjs[i] == null) continue;
            multiTextObjs[i].changeLanguage(sm_sysLan);
        }
    }

    public static GameDeclare.ELanguage GetSysLan()
    {
        return sm_sysLan;
    }
}
