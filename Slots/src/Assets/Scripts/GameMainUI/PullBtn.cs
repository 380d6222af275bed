/*
 * Shows one of four child objects on the pull button according to the display state given to
 * setState.
 */
using UnityEngine;

/// <summary>
/// 转动按钮的显示：开始、停止、自动、免费十轮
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

    /// <summary>
    /// Each object is active only when its state matches, so every call hides the other three, and
    /// a value outside the enum hides all four.
    /// </summary>
    public void setState(EStateDisplay state)
    {
        m_startObj.SetActive(state == EStateDisplay.e_startDisp);
        m_stopObj.SetActive(state == EStateDisplay.e_stopDisp);
        m_autoObj.SetActive(state == EStateDisplay.e_autoDisp);
        m_freeTenObj.SetActive(state == EStateDisplay.e_freeTenDisp);
    }
}
