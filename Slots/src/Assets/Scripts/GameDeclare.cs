/*
 * Declares client-side enums for connection state, disconnect reason, sound switch, language, win
 * display type and audio clip index, plus the screen an element list request is meant for.
 */
namespace GameDeclare
{
    /// <summary>网络连接状态</summary>
    public enum ENetConnectState
    {
        e_connected,
        e_connecting,
        e_disconnect,
    }

    /// <summary>断线界面的原因</summary>
    public enum EDisConnectType
    {
        e_netError,
        e_waitLogout,
    }

    /// <summary>音乐、音效开关</summary>
    public enum ESoundState
    {
        e_open,
        e_close,
    }

    /// <summary>语言</summary>
    public enum ELanguage
    {
        e_ch,
        e_en,
    }

    /// <summary>赢钱的展示类型</summary>
    public enum EWinRewardsType
    {
        /// <summary>
        /// ShowRewardsUI indexes m_rewardsItems with these values cast to int, so e_bigWin is item
        /// 0 and e_fiveOfKind item 3, and this order must match that array.
        /// </summary>
        e_bigWin,
        e_megaWin,
        e_surperWin,
        e_fiveOfKind,
    }

    /// <summary>AudioMng.m_audioClips 的下标，每个值一个音频</summary>
    public enum EAudioClip
    {
        /// <summary>
        /// Values count up from 0 in declaration order, so inserting a member shifts the index of
        /// every later one.
        /// </summary>
        e_mainBg,
        e_slotsStartRoll,
        e_zhongjiang,
        e_closeUI,
        e_clickBtn,
        e_freeCoins,
        e_lineSound_three,
        e_lineSound_four,
        e_lineSound_five,
        e_lineSound_max,
    }
}

/// <summary>请求元素列表是为了哪个界面</summary>
public enum EUpdateElmInfoReqType
{
    e_none,
    e_kitchenReq,
    e_storageReq,
}
