/*
 * Allows one spin each time the object is enabled. The first button release sends a pull request,
 * and wheelCoins turns the wheel to the cell of the prize it is given.
 */
using System.Collections.Generic;
using UnityEngine;
using DebugLog_AllPlatform;

/// <summary>
/// 转盘小游戏：点 3D 按钮向服务器要奖金，转盘转到那一格
/// </summary>
public class WheelGame : MonoBehaviour
{
    public Wheel m_wheel;
    public WheelGameBtn m_wheelBtn;
    // 转盘各格的奖金，顺时针
    public List<long> m_prizeList;

    private bool m_hasSpin;

    public void wheelCoins(long coins)
    {
        // A prize that appears twice lands on its first cell; an unknown prize lands on cell 0.
        int index = m_prizeList.IndexOf(coins);
        if (index < 0)
        {
            DebugLog.LogWarning("转盘上没有这个奖金: " + coins);
            index = 0;
        }
        m_wheel.rotateTo(index, m_prizeList.Count);
    }

    void onBtnUp()
    {
        if (m_hasSpin)
        {
            return;
        }

        m_hasSpin = true;
        m_wheelBtn.setBtnState(true);
        ClientSample.Instance.pullRodFunc();
    }

    void OnEnable()
    {
        m_hasSpin = false;
        m_wheelBtn.m_dlgUp = onBtnUp;
        m_wheelBtn.setBtnState(false);
    }
}
