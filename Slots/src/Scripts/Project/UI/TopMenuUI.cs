/*
 * Drives the top bar: the coin total, the portrait, the level and an animated experience bar, plus
 * back, shop, settings, ad and help buttons wired in Start. UIManager calls the public methods to
 * switch between the main-menu and in-game layouts and to push coin and experience changes.
 * Experience state lives in m_currentExpPercent and m_targetExpPercent. expIncreaseUI sets the
 * target and, while the bar is active, a coroutine moves the current value toward it by one
 * percent per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DebugLog_AllPlatform;
using GameDeclare;

/// <summary>
/// 游戏顶部功能菜单UI.
/// </summary>
public class TopMenuUI : MonoBehaviour
{
    [SerializeField]
    private Animator m_anima;

    [SerializeField]
    private Button m_backMainBtn;

    [SerializeField]
    private Button m_openShopShowCoinBtn;

    [SerializeField]
    private Button m_openShopBtn;

    [SerializeField]
    private Button m_openSettingBtn;

    [SerializeField]
    private Button m_openAdBtn;

    [SerializeField]
    private Button m_openHelpBtn;

    [SerializeField]
    private Text m_coinShowText;

    [SerializeField]
    private Text m_expPercentShowText;

    [SerializeField]
    private RectTransform m_expShowImg;

    [SerializeField]
    private Text m_levelShowText;

    [SerializeField]
    private Image m_protaitRoot;

    [SerializeField]
    private Image m_protaitImg;

    [SerializeField]
    private Sprite m_guestProtaitSprite;

    private SlotsProto.ExpUpdateRes m_expUpdateRes;

    private bool m_isExpFull;

    private float m_currentExpPercent;

    private float m_targetExpPercent;

    private const float cm_expImgMinWidth = 22f;

    private const float cm_expImgStepValue = 180f;

    private const float cm_expImgHeight = 33f;

    /// <summary>
    /// 返回主界面逻辑.
    /// </summary>
    private void reqBackToMainUI()
    {
        // With no special game state the client leaves at once; otherwise the player is first
        // asked to confirm cancelling the free spins.
        if (GameGlobal.att_gameState == SlotsProto.EGameState.e_none_gs)
        {
            ClientSample.Instance.leaveGameFunc();
        }
        else
        {
            UIManager.Instance.openCancelFreeTenTip();
            AudioMng.Instance.playClipOnceEffect(EAudioClip.e_clickBtn);
        }
    }

    public void enterMainUI()
    {
        m_protaitRoot.gameObject.SetActive(true);
        m_backMainBtn.enabled = true;
    }

    public void enterGameUI()
    {
        // The portrait is hidden in game, while the back button stays enabled in both layouts.
        m_protaitRoot.gameObject.SetActive(false);
        m_backMainBtn.enabled = true;
    }

    /// <summary>
    /// 打开背包界面.
    /// </summary>
    private void openBagUI()
    {

    }

    /// <summary>
    /// 打开商店界面.
    /// </summary>
    private void openShopUI()
    {
        UIManager.Instance.openShopUI();
        AudioMng.Instance.playClipOnceEffect(EAudioClip.e_clickBtn);
    }

    private void watchAD()
    {

    }

    private void settingBtnFunc()
    {
        UIManager.Instance.openSettingUI();
        AudioMng.Instance.playClipOnceEffect(EAudioClip.e_clickBtn);
    }

    public void updateCoin()
    {
        m_coinShowText.text = ((int)GameGlobal.att_playerInfo.m_coin).ToString();
    }

    public void updateProtait(Sprite sprite)
    {
        DebugLog.Log("-----fb img get");
        m_protaitImg.overrideSprite = sprite;
    }

    public void setGuestProtait()
    {
        m_protaitImg.overrideSprite = m_guestProtaitSprite;
    }

    public void expIncreaseUI(float targetExpPercent, long level, float startExpPercent = -1f)
    {
        m_targetExpPercent = targetExpPercent;
        m_levelShowText.text = level.ToString();
        // An inactive object cannot run coroutines, so in that case the bar jumps straight to the
        // target instead of animating.
        if (gameObject.activeSelf)
        {
            expIncreaseFunc(startExpPercent);
        }
        else
        {
            m_currentExpPercent = m_targetExpPercent;

            // The width is 22 plus 180 per unit of progress: 0.5 gives 112 and the text 50%.
            float width = cm_expImgMinWidth + cm_expImgStepValue * m_targetExpPercent;
            m_expPercentShowText.text = (int)(m_targetExpPercent * 100f) + "%";
            m_expShowImg.sizeDelta = new Vector2(width, cm_expImgHeight);
        }
    }

    private void expIncreaseFunc(float startPercentValue= -1f)
    {
        // A start of -1 keeps the current value. Any larger start, such as the 0 passed from
        // openUpGradeUI, restarts the bar at that value.
        m_currentExpPercent = startPercentValue > -1f ? startPercentValue : m_currentExpPercent;
        StartCoroutine(expIncreaseWait());
    }

    System.Collections.IEnumerator expIncreaseWait()
    {
        while (m_currentExpPercent < m_targetExpPercent)
        {
            yield return new WaitForEndOfFrame();
            m_currentExpPercent += 1 / 100f;

            // The last step is clamped to the target: moving from 0.30 toward 0.355 ends exactly
            // at 0.355 rather than overshooting to 0.36.
            if (m_currentExpPercent > m_targetExpPercent)
            {
                m_currentExpPercent = m_targetExpPercent;
                m_isExpFull = true;
            }

            float width = cm_expImgMinWidth + cm_expImgStepValue * m_currentExpPercent;
            m_expPercentShowText.text = (int)(m_currentExpPercent * 100f) + "%";
            m_expShowImg.sizeDelta = new Vector2(width, cm_expImgHeight);
        }
    }

    private void watchAd()
    {
        AudioMng.Instance.playClipOnceEffect(EAudioClip.e_clickBtn);
        // The ad request count is raised only when the ad finished, and then a view request is
        // sent; UIManager.recAdViewSuccess lowers the count and credits the coins.
        AdsStandIn.Advertisement.Show(finished =>
        {
            if (finished)
            {
                GameGlobal.att_adReqCount++;
                ClientSample.Instance.adViewReq();
            }
        });
    }

    /// <summary>
    /// 打开帮助界面.
    /// </summary>
    private void openHelpUI()
    {
        UIManager.Instance.openHelpUI();
        AudioMng.Instance.playClipOnceEffect(EAudioClip.e_clickBtn);
    }

    void Start()
    {
        m_backMainBtn.onClick.AddListener(reqBackToMainUI);
        // Both the coin display and the shop button open the shop.
        m_openShopShowCoinBtn.onClick.AddListener(openShopUI);
        m_openShopBtn.onClick.AddListener(openShopUI);
        m_openSettingBtn.onClick.AddListener(settingBtnFunc);
        m_openAdBtn.onClick.AddListener(watchAd);
        m_openHelpBtn.onClick.AddListener(openHelpUI);
    }

    void OnEnable()
    {
        m_anima.enabled = true;
    }

    void Update()
    {
        // Space animates the bar from 50% toward the current target, and A animates it from 0%.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            m_currentExpPercent = 0.5f;
            expIncreaseFunc();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            expIncreaseFunc(0f);
        }
    }
}
