/*
 * Shows and edits the saved music, sound and language settings. A music or sound change is saved
 * through PlayerData and applied to AudioMng at once, while a language change goes only to
 * GameGlobal.
 */
using GameDeclare;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面：音乐、音效开关，语言，切换账号，关闭
/// </summary>
public class SettingUI : MonoBehaviour
{
    public Toggle m_musicToggle;
    public Toggle m_soundToggle;
    public Toggle m_chineseToggle;
    public Button m_fbUserBtn;
    public Button m_guestBtn;
    public Button m_closeBtn;

    /// <summary>打开时按已保存的设置显示</summary>
    public void initFunc()
    {
        // Setting isOn raises onValueChanged when the value changes, so if this runs after Start
        // the listeners save and apply the value they were given again.
        m_musicToggle.isOn = PlayerData.GetMusicSetting() == ESoundState.e_open;
        m_soundToggle.isOn = PlayerData.GetSoundSetting() == ESoundState.e_open;
        m_chineseToggle.isOn = GameGlobal.GetSysLan() == ELanguage.e_ch;
    }

    void onMusicChanged(bool isOn)
    {
        ESoundState state = isOn ? ESoundState.e_open : ESoundState.e_close;
        PlayerData.SetMusicSetting(state);
        AudioMng.Instance.toggleMainAudio(state);
    }

    void onSoundChanged(bool isOn)
    {
        ESoundState state = isOn ? ESoundState.e_open : ESoundState.e_close;
        PlayerData.SetSoundSetting(state);
        AudioMng.Instance.toggleEffectAudio(state);
    }

    void onLanguageChanged(bool isChinese)
    {
        GameGlobal.SetSysLan(isChinese ? ELanguage.e_ch : ELanguage.e_en);
    }

    void Start()
    {
        m_musicToggle.onValueChanged.AddListener(onMusicChanged);
        m_soundToggle.onValueChanged.AddListener(onSoundChanged);
        m_chineseToggle.onValueChanged.AddListener(onLanguageChanged);
        // These method groups bind to the instances that exist when Start runs, so those
        // singletons must be set by then.
        m_fbUserBtn.onClick.AddListener(GameChangeLoginMsg.Instance.changeToFBUser);
        m_guestBtn.onClick.AddListener(GameChangeLoginMsg.Instance.changeToGuest);
        m_closeBtn.onClick.AddListener(UIManager.Instance.closeSettingUI);
    }
}
