/*
 * Drives the tip panels for bonus rounds (free-ten spins and the wheel): a check panel, a
 * leave-confirmation panel, and a finish panel with a coin reward. openLittleGameCheckUI captures
 * the game state from GameGlobal, and openCancelLittleGameTip uses that stored value to pick its
 * variant. finishLittleGame shows the reward and rolls coins for m_rollCoinsTime seconds, then
 * closes the reward. The reward's close callback hides the panel and notifies UIManager.
 * finishLittleGame also resets the stored state to none.
 */
using System.Collections;
using System.Collections.Generic;
using DebugLog_AllPlatform;
using UnityEngine;
using UnityEngine.UI;

public class LittleGameTipUI : MonoBehaviour {

    public GameObject m_littleGameTipObj;
    public GameObject m_freeSpinTipRoot;
    public GameObject m_jackpotGameTipRoot;

    public Button m_closeLittleGameCheckBtn;

    public GameObject m_finishLittleGameTipObj;
    public GameObject m_finishFreeTenTipObj;
    public RewardsItem m_littleGameSpine;
    public Button m_closeFinishLittleGameBtn;

    public GameObject m_backMainCancelLittleGameTipObj;
    public GameObject m_backMainFreeTenTipObj;
    public GameObject m_backMainJackpotGameTipObj;
    public Button m_exitLittleGameBtn;
    public Button m_continueLittleGameBtn;

    /// <summary>
    /// Set by openLittleGameCheckUI and finishLittleGame, and read by openCancelLittleGameTip.
    /// </summary>
    private SlotsProto.EGameState m_gameState;
    /// <summary>
    /// Seconds given to the coin roll, and the delay before closeReward is called.
    /// </summary>
    private float m_rollCoinsTime = 2;


    private void Start()
    {
        m_closeLittleGameCheckBtn.onClick.AddListener(closeLittleGameCheckUI);
        m_exitLittleGameBtn.onClick.AddListener(cancelFreeTenAndBackMain);
        m_continueLittleGameBtn.onClick.AddListener(continueLittleGameBtnFunc);
    }


    public void openLittleGameCheckUI()
    {
        m_littleGameTipObj.SetActive(true);
        m_finishLittleGameTipObj.SetActive(false);
        m_backMainCancelLittleGameTipObj.SetActive(false);
        // Both variants are hidden, then the switch turns on at most one. e_none_gs and states not
        // listed show neither.
        m_freeSpinTipRoot.SetActive(false);
        m_jackpotGameTipRoot.SetActive(false);
        m_gameState = GameGlobal.att_gameState;
        switch (m_gameState)
        {
            case SlotsProto.EGameState.e_freeTen_gs:
                m_freeSpinTipRoot.SetActive(true);
                break;
            case SlotsProto.EGameState.e_wheel_gs:
                m_jackpotGameTipRoot.SetActive(true);
                break;
            case SlotsProto.EGameState.e_none_gs:
                DebugLog.LogWarning("不是小游戏状态却要求打开小游戏确认界面");
                break;
        }
    }

    private void closeLittleGameCheckUI()
    {
        m_littleGameTipObj.SetActive(false);
        UIManager.Instance.closeLittleGameCheckTip();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_closeUI);
    }

    public void openCancelLittleGameTip()
    {
        m_littleGameTipObj.SetActive(false);
        m_finishLittleGameTipObj.SetActive(false);
        m_backMainCancelLittleGameTipObj.SetActive(true);
        m_backMainFreeTenTipObj.SetActive(false);
        m_backMainJackpotGameTipObj.SetActive(false);
        // Uses the stored state, not GameGlobal, so after finishLittleGame this shows no variant.
        switch (m_gameState)
        {      
            case SlotsProto.EGameState.e_freeTen_gs:     
                m_backMainFreeTenTipObj.SetActive(true);
                break;
            case SlotsProto.EGameState.e_wheel_gs:
                m_backMainJackpotGameTipObj.SetActive(true);
                break;
            case SlotsProto.EGameState.e_none_gs:
                DebugLog.LogWarning("不是小游戏状态却打开了小游戏退出提示界面");
                break;
        }
    }

    /// <summary>
    /// Continue resumes the round through UIManager and hides only the leave prompt.
    /// </summary>
    void continueLittleGameBtnFunc()
    {
        UIManager.Instance.continueLittleGame();
        m_backMainCancelLittleGameTipObj.SetActive(false);
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_closeUI);
    }

    /// <summary>
    /// Exit closes the tip UI, then asks ClientSample to leave the game.
    /// </summary>
    void cancelFreeTenAndBackMain()
    {
        UIManager.Instance.closeLittleGameTipUI();
        ClientSample.Instance.leaveGameFunc();
        m_backMainCancelLittleGameTipObj.SetActive(false);
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_closeUI);
    }

    public void finishLittleGame(int winCoinsCount)
    {
        m_littleGameTipObj.SetActive(false);
        m_finishLittleGameTipObj.SetActive(true);
        m_backMainCancelLittleGameTipObj.SetActive(false);
        m_finishFreeTenTipObj.SetActive(true);
        m_littleGameSpine.openReward(winCoinsCount, m_rollCoinsTime);
        // Reassigned on each finish, so closing the reward leads to closeFinishLittleGame.
        m_littleGameSpine.m_onFinishCloseAnima = closeFinishLittleGame;
        m_gameState = SlotsProto.EGameState.e_none_gs;
        StartCoroutine(closeUIWait());
    }

    IEnumerator closeUIWait()
    {
        yield return new WaitForSeconds(m_rollCoinsTime);
        m_littleGameSpine.closeReward();
    }

    void closeFinishLittleGame()
    {
        m_finishLittleGameTipObj.SetActive(false);
        UIManager.Instance.closeFinishLittleGame();
    }
}
