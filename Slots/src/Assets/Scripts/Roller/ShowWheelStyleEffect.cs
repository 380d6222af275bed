/*
 * Converts reel and row to world positions inside the rectangle between m_holeSurface's corners,
 * and puts a copy of m_cellEffectTemp on each winning cell; copies pile up across showEffect calls
 * until cleanEffect destroys them all.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 转盘窗口（HoleSurface）里各格子的位置，以及中奖格子上的效果
/// </summary>
public class ShowWheelStyleEffect : MonoBehaviour
{
    public const int cm_reelCount = 5;
    public const int cm_rowCount = 3;

    public static ShowWheelStyleEffect Instance { get; private set; }

    public HoleSurface m_holeSurface;
    public GameObject m_cellEffectTemp;

    private List<GameObject> m_effectList = new List<GameObject>();

    /// <summary>
    /// 第reel列、第index行（0为最上）格子中心的世界坐标
    /// </summary>
    public Vector3 getPosByRow(int reel, int index)
    {
        Vector3 leftDown = m_holeSurface.getLeftDown();
        Vector3 rightUp = m_holeSurface.getRightUp();
        float cellWidth = (rightUp.x - leftDown.x) / cm_reelCount;
        float cellHeight = (rightUp.y - leftDown.y) / cm_rowCount;
        // With corners (0, 0) and (10, 6), cells are 2 wide and 2 high, so reel 1, row 0 is at (3,
        // 5); z comes from the lower-left corner.
        return new Vector3(leftDown.x + cellWidth * (reel + 0.5f), rightUp.y - cellHeight * (index + 0.5f), leftDown.z);
    }

    /// <summary>
    /// 在中奖格子上显示效果，pos = 行 * 5 + 列
    /// </summary>
    public void showEffect(List<int> goalPosList)
    {
        foreach (int pos in goalPosList)
        {
            GameObject effect = Instantiate(m_cellEffectTemp, transform);
            // pos 7 gives reel 2, row 1; RollerGroupII's renderers use a different order, reel * 3
            // + row.
            effect.transform.position = getPosByRow(pos % cm_reelCount, pos / cm_reelCount);
            effect.SetActive(true);
            m_effectList.Add(effect);
        }
    }

    public void cleanEffect()
    {
        foreach (GameObject effect in m_effectList)
        {
            Destroy(effect);
        }
        m_effectList.Clear();
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
