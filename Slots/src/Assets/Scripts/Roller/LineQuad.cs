/*
 * Represents one pay line: it loads the line's cells from ReadLineCfg and keeps the winning
 * positions. Showing it activates the line and has ShowWheelStyleEffect highlight those positions;
 * hiding it deactivates the line and clears all effects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一条中奖线：线的格子来自 ReadLineCfg，显示时点亮中奖格子
/// </summary>
public class LineQuad : MonoBehaviour
{
    private List<int> m_lineSample;
    private List<int> m_goalPosList = new List<int>();

    public void initLineQuad(int lineIndex)
    {
        m_lineSample = ReadLineCfg.Instance.getLineSample(lineIndex);
    }

    public void setValuableSpine(List<int> goalPosList)
    {
        // Copies the list, so later changes to the caller's list do not alter what is highlighted.
        m_goalPosList = new List<int>(goalPosList);
    }

    public int getGoalCount()
    {
        // Returns 0 until setValuableSpine has been called.
        return m_goalPosList.Count;
    }

    public void showLineAndSpine()
    {
        gameObject.SetActive(true);
        ShowWheelStyleEffect.Instance.showEffect(m_goalPosList);
    }

    public void hideLineAndSpine()
    {
        gameObject.SetActive(false);
        ShowWheelStyleEffect.Instance.cleanEffect();
    }
}
