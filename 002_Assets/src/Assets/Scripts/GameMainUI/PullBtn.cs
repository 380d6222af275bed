using UnityEngine;

/// <summary>
/// 转动按钮的显示：开始、停止、自动、免费十轮；记住小游戏之前的状态
/// </summary>
public class PullBtn : MonoBehaviour
{
    public enum EStateDisplay
    {
        e_startDisp,
        e_stopDisp,
        e_autoDisp,
        e_freeTenDisp,
    }

    public GameObject m_startObj;
    public GameObject m_stopObj;
    public GameObject m_autoObj;
    public GameObject m_freeTenObj;

    private EStateDisplay m_state = EStateDisplay.e_startDisp;
    private EStateDisplay m_littleGameBeforeState = EStateDisplay.e_startDisp;

    public EStateDisplay getLittleGameBeforeState()
    {
        return m_littleGameBeforeState;
    }

    public void setState(EStateDisplay state)
    {
        // 进入免费十轮之前的状态要记住，结束后恢复
        if (state == EStateDisplay.e_freeTenDisp && m_state != EStateDisplay.e_freeTenDisp)
        {
            m_littleGameBeforeState = m_state == EStateDisplay.e_autoDisp ? EStateDisplay.e_autoDisp : EStateDisplay.e_startDisp;
        }
        m_state = state;

        m_startObj.SetActive(state == EStateDisplay.e_startDisp);
        m_stopObj.SetActive(state == EStateDisplay.e_stopDisp);
        m_autoObj.SetActive(state == EStateDisplay.e_autoDisp);
        m_freeTenObj.SetActive(state == EStateDisplay.e_freeTenDisp);
    }
}
