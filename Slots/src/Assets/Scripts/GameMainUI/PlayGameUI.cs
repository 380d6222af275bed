/*
 * Runs the spin panel: the pull button's start, stop and auto display, the bet count buttons, the
 * free-ten counter, the rolling win total and the collected-element fly-outs. Spins start through
 * ClientSample.pullRodFunc and stops go to RollerGroupII.stopAllWheel, while callers report each
 * spin's progress through setPullBtnState. In auto mode or during free-ten, a rollable state
 * schedules autoPullWait, which after cm_autoPullWaitTime re-checks the shared flags and starts
 * the next spin, so spins keep repeating as long as each stop is reported. m_isPullValid and
 * m_isInteractive are set from outside and block both manual and automatic spins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SlotsProto;

/// <summary>
/// 转轴游戏界面：筹码加减、转动/停止按钮、自动转、免费十轮次数、本次赢钱、收集元素飞出
/// </summary>
public class PlayGameUI : MonoBehaviour
{
    /// <summary>
    /// Rollable means the next spin click starts a spin; stopable means it stops the turning
    /// wheels.
    /// </summary>
    public enum EPullBtnState
    {
        e_rollable,
        e_stopable,
    }

    public PullBtn m_pullBtn;
    // GameSpinBtn 点击时触发显示中的那个按钮
    public Button m_spinBtn;
    public Button m_stopBtn;
    public Button m_autoBtn;
    public Button m_addPullBtn;
    public Button m_reducePullBtn;
    public Button m_maxPullBtn;
    public Text m_pullCountText;
    public RollNumber m_gainCoinsRollNum;
    public Text m_freeSpinCountText;
    public GameCollectElm m_collectElmTemp;

    /// <summary>
    /// The last state given to setPullBtnState; it decides whether a spin click spins or stops.
    /// </summary>
    private EPullBtnState m_pullBtnState = EPullBtnState.e_rollable;
    /// <summary>
    /// Flipped by the auto button; while true, the button keeps its auto display and each rollable
    /// state schedules another spin.
    /// </summary>
    private bool m_isAutoPour = false;
    private bool m_isPullValid = true;
    private bool m_isInteractive = true;

    // 自动转、免费十轮时，停下后等多久再转
    const float cm_autoPullWaitTime = 1f;
    const float cm_gainCoinsRollTime = 1f;

    /// <summary>
    /// Resets to manual, rollable and unblocked, hides the free-spin counter, zeroes the win
    /// display and shows the current bet from GameController.
    /// </summary>
    public void initGameUI()
    {
        m_isAutoPour = false;
        m_isPullValid = true;
        m_isInteractive = true;
        m_pullBtnState = EPullBtnState.e_rollable;
        m_pullBtn.setState(PullBtn.EStateDisplay.e_startDisp);
        m_freeSpinCountText.gameObject.SetActive(false);
        m_gainCoinsRollNum.setValue(0f);
        m_pullCountText.text = GameController.Instance.getCurrentPullCount().ToString();
    }

    public void showFreeSpinCounts(int remain, int total)
    {
        m_freeSpinCountText.gameObject.SetActive(true);
        // For example remain 3 and total 10 display "3/10".
        m_freeSpinCountText.text = remain + "/" + total;
    }

    public void finishFreeTen()
    {
        m_freeSpinCountText.gameObject.SetActive(false);
    }

    /// <summary>
    /// In auto or free-ten mode the button display is left as it is, and only a rollable state
    /// schedules the next spin; StartCoroutine is skipped on an inactive object because Unity
    /// cannot run coroutines there. A stopable state in those modes is only recorded.
    /// </summary>
    public void setPullBtnState(EPullBtnState state)
    {
        m_pullBtnState = state;

        if (m_isAutoPour || GameGlobal.att_gameState == EGameState.e_freeTen_gs)
        {
            if (state == EPullBtnState.e_rollable && gameObject.activeInHierarchy)
            {
                StartCoroutine(autoPullWait());
            }
            return;
        }
        m_pullBtn.setState(state == EPullBtnState.e_rollable ? PullBtn.EStateDisplay.e_startDisp : PullBtn.EStateDisplay.e_stopDisp);
    }

    public void setPullBtnInteractiveState(bool state)
    {
        m_isInteractive = state;
    }

    public void reSetPullBtnState(PullBtn.EStateDisplay state)
    {
        m_pullBtn.setState(state);
    }

    /// <summary>小游戏之前是否在自动转</summary>
    public PullBtn.EStateDisplay getLittleGameBeforeState()
    {
        // Returns a value that reSetPullBtnState accepts directly.
        return m_isAutoPour ? PullBtn.EStateDisplay.e_autoDisp : PullBtn.EStateDisplay.e_startDisp;
    }

    public bool getIsAutoPour()
    {
        return m_isAutoPour;
    }

    public void pullBtnInvalid()
    {
        m_isPullValid = false;
    }

    public void pullBtnRecover()
    {
        m_isPullValid = true;
    }

    public void updateGainCoins(double coins, float startCoins)
    {
        // Setting the value first makes the roll start from startCoins instead of whatever was
        // shown before; coins is narrowed to float for display.
        m_gainCoinsRollNum.setValue(startCoins);
        m_gainCoinsRollNum.rollTo((float)coins, cm_gainCoinsRollTime);
    }

    /// <summary>本次收集到的元素飞出</summary>
    public void elmFlyFunc()
    {
        // A null list shows nothing; each entry gets its own clone of m_collectElmTemp under this
        // panel, activated before initElm, and nothing here destroys the clones.
        List<ElementAndCountSt> elmList = GameController.Instance.getLaohujiPullResElmInfoList();
        if (elmList == null)
        {
            return;
        }

        foreach (ElementAndCountSt info in elmList)
        {
            GameCollectElm elm = Instantiate(m_collectElmTemp, transform);
            elm.gameObject.SetActive(true);
            elm.initElm(info);
        }
    }

    /// <summary>
    /// Waits first, then re-checks every flag because during that second a stop, an auto toggle, an
    /// opened dialog or a new spin may have changed things. It spins only in free-ten, or in auto
    /// mode during the normal state, so e_wheel_gs never starts an auto spin.
    /// </summary>
    IEnumerator autoPullWait()
    {
        yield return new WaitForSeconds(cm_autoPullWaitTime);

        // 升级、小游戏界面打开时不转，关闭后由 GameController 接着转
        if (!m_isPullValid || !m_isInteractive || m_pullBtnState != EPullBtnState.e_rollable || RollerGroupII.Instance.getIsRolling())
        {
            yield break;
        }
        if (GameGlobal.att_gameState == EGameState.e_freeTen_gs || (m_isAutoPour && GameGlobal.att_gameState == EGameState.e_none_gs))
        {
            ClientSample.Instance.pullRodFunc();
        }
    }

    void onSpinClick()
    {
        // While the wheels can be stopped, the spin button acts as the stop button.
        if (m_pullBtnState == EPullBtnState.e_stopable)
        {
            onStopClick();
            return;
        }
        // Manual spins are refused during free-ten, whose spins come from autoPullWait.
        if (!m_isPullValid || !m_isInteractive || RollerGroupII.Instance.getIsRolling() || GameGlobal.att_gameState == EGameState.e_freeTen_gs)
        {
            return;
        }
        ClientSample.Instance.pullRodFunc();
    }

    void onStopClick()
    {
        // Clicks while rollable are ignored.
        if (m_pullBtnState == EPullBtnState.e_stopable)
        {
            RollerGroupII.Instance.stopAllWheel();
        }
    }

    /// <summary>长按开始自动转，自动中点击则停止自动</summary>
    void onAutoClick()
    {
        // Turning auto off restores the start or stop display for the current state. Turning it on
        // shows the auto display and calls onSpinClick at once: if stopable this stops the wheels,
        // and if blocked no spin starts until the next rollable state is reported.
        m_isAutoPour = !m_isAutoPour;
        if (!m_isAutoPour)
        {
            m_pullBtn.setState(m_pullBtnState == EPullBtnState.e_rollable ? PullBtn.EStateDisplay.e_startDisp : PullBtn.EStateDisplay.e_stopDisp);
            return;
        }

        m_pullBtn.setState(PullBtn.EStateDisplay.e_autoDisp);
        onSpinClick();
    }

    void showPullCount(double pullCount)
    {
        // Shows the bet that GameController returned after changing it and plays the click sound.
        m_pullCountText.text = pullCount.ToString();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }

    void Start()
    {
        m_spinBtn.onClick.AddListener(onSpinClick);
        m_stopBtn.onClick.AddListener(onStopClick);
        m_autoBtn.onClick.AddListener(onAutoClick);
        // GameController changes the bet and returns the new value; this panel only displays it.
        m_addPullBtn.onClick.AddListener(() => showPullCount(GameController.Instance.addPullCount()));
        m_reducePullBtn.onClick.AddListener(() => showPullCount(GameController.Instance.reducePullCount()));
        m_maxPullBtn.onClick.AddListener(() => showPullCount(GameController.Instance.maxPullCount()));
    }
}
