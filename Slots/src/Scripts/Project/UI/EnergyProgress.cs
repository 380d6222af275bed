/*
 * Draws the special-point bar from a LaoHuJiSpeicalPointSt. The bar width scales the accumulated
 * points against the last of three thresholds, and three overlay sprites switch off as each
 * threshold is passed. Data with other than three thresholds is logged and ignored, and the
 * display stays unchanged.
 */
using UnityEngine;
using DebugLog_AllPlatform;

/// <summary>
/// 彩池进度UI.
/// </summary>
public class EnergyProgress : MonoBehaviour
{
    public SpriteRenderer m_energySpriteRenderer;
    public SpriteRenderer m_freeTenIFalseSp;
    public SpriteRenderer m_freeTenIIFalseSp;
    public SpriteRenderer m_wheelGameFalseSp;

    private const float cm_maxEnergyWidth= 6.41f;
    private const float cm_energySpriteHeight = 0.2f;

    public void setProgress(SlotsProto.LaoHuJiSpeicalPointSt info)
    {
        int listCount = info.m_spPointStepList.Count;
        if (listCount != 3)
        {
            DebugLog.LogWarning("能量阶段不等于3");
            return;
        }

        float maxNum = info.m_spPointStepList[listCount - 1];
        // Example: thresholds 100, 200 and 300 with 150 points give a width of 150 / 300 * 6.41 =
        // 3.205 units.
        float width = (float)info.m_accmuSpeicalPoint / maxNum * cm_maxEnergyWidth;

        m_energySpriteRenderer.size = new Vector2(width, cm_energySpriteHeight);

        // Thresholds are checked from the highest down, so only the first match applies. Passing
        // the first hides m_freeTenIFalseSp, passing the second also hides m_freeTenIIFalseSp, and
        // passing the third hides all three.
        if (info.m_accmuSpeicalPoint >= info.m_spPointStepList[2])
        {
            m_wheelGameFalseSp.gameObject.SetActive(false);
            m_freeTenIFalseSp.gameObject.SetActive(false);
            m_freeTenIIFalseSp.gameObject.SetActive(false);
        }
        else if (info.m_accmuSpeicalPoint >= info.m_spPointStepList[1])
        {
            m_wheelGameFalseSp.gameObject.SetActive(true);
            m_freeTenIFalseSp.gameObject.SetActive(false);
            m_freeTenIIFalseSp.gameObject.SetActive(false);
        }
        else if (info.m_accmuSpeicalPoint >= info.m_spPointStepList[0])
        {
            m_wheelGameFalseSp.gameObject.SetActive(true);
            m_freeTenIFalseSp.gameObject.SetActive(false);
            m_freeTenIIFalseSp.gameObject.SetActive(true);
        }
        else
        {
            m_wheelGameFalseSp.gameObject.SetActive(true);
            m_freeTenIFalseSp.gameObject.SetActive(true);
            m_freeTenIIFalseSp.gameObject.SetActive(true);
        }
    }
}
