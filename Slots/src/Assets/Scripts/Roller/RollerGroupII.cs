/*
 * Runs five three-cell reels through idle, speed-up, max speed and stopping from Update.
 * startAllWheel stores the result and starts speed-up, which after m_speedUpTime becomes max speed
 * and raises att_dlgAllWheelArrivalMaxSpeed; stopAllWheel, or the end of m_maxSpeedTime, then
 * starts stopping. In every state but idle, the reels not yet stopped shift down one row each
 * m_changeStyleTime. Stopping locks the reels left to right onto the stored result, then returns
 * to idle and raises att_dlgAllWheelArrivalTarget; startAllWheel does not call
 * ValidateRoundResult.
 */
using System.Collections.Generic;
using UnityEngine;
using SlotsProto;
using DebugLog_AllPlatform;

/// <summary>
/// 5 个转轴：一起加速，都到最高速后可以停，然后一个接一个停在结果的花色上
/// </summary>
public class RollerGroupII : MonoBehaviour
{
    /// <summary>
    /// m_cellList needs 15 renderers, addressed as reel * 3 + row, so reel 2, row 1 is cell 7.
    /// </summary>
    public const int cm_reelCount = 5;
    public const int cm_rowCount = 3;

    enum ERollState
    {
        e_idle,
        e_speedUp,
        e_maxSpeed,
        e_stopping,
    }

    public static RollerGroupII Instance { get; private set; }

    public System.Action att_dlgAllWheelArrivalMaxSpeed { get; set; }
    public System.Action att_dlgAllWheelArrivalTarget { get; set; }

    // 格子：列 * 3 + 行（0 为最上）
    public List<SpriteRenderer> m_cellList;
    // 下标为 ELaoHuJiWheelStyle
    public List<Sprite> m_styleSpriteList;
    public EnergyProgress m_energyProgress;

    public float m_speedUpTime = 0.5f;
    // 到最高速后不点停止，转这么久自动停
    public float m_maxSpeedTime = 1.5f;
    /// <summary>
    /// Reel n, counting from 0, locks once n * m_eachStopTime seconds of stopping have passed, so
    /// with 0.2 that is 0, 0.2, 0.4, 0.6 and 0.8 s; at most one reel locks per frame.
    /// </summary>
    public float m_eachStopTime = 0.2f;
    public float m_changeStyleTime = 0.05f;

    private ERollState m_state = ERollState.e_idle;
    private LaoHuJiRoundResultSt m_result;
    private float m_stateTime;
    private float m_changeTime;
    /// <summary>
    /// Reels below this index are locked; it is also the next reel to lock and the first reel that
    /// rollStyles moves.
    /// </summary>
    private int m_stoppedCount;

    public static bool ValidateRoundResult(LaoHuJiRoundResultSt result)
    {
        if (result == null || result.m_wheelResList.Count != cm_reelCount)
        {
            DebugLog.LogError("转轴结果不是 5 列");
            return false;
        }
        foreach (LaoHuJiWheelResSt wheel in result.m_wheelResList)
        {
            if (wheel.m_wheelStyleThree.Count != cm_rowCount)
            {
                DebugLog.LogError("转轴结果一列不是 3 个花色");
                return false;
            }
            foreach (ELaoHuJiWheelStyle style in wheel.m_wheelStyleThree)
            {
                if (style <= ELaoHuJiWheelStyle.e_none_lhj || style > ELaoHuJiWheelStyle.e_liandao_lhj)
                {
                    DebugLog.LogError("转轴结果有未知花色: " + style);
                    return false;
                }
            }
        }
        return true;
    }

    public void startAllWheel(LaoHuJiRoundResultSt result)
    {
        if (getIsRolling())
        {
            DebugLog.LogWarning("转轴还在转");
            return;
        }

        m_result = result;
        m_stoppedCount = 0;
        setState(ERollState.e_speedUp);
    }

    /// <summary>到最高速后才能停</summary>
    public void stopAllWheel()
    {
        if (m_state == ERollState.e_maxSpeed)
        {
            setState(ERollState.e_stopping);
        }
    }

    public bool getIsRolling()
    {
        return m_state != ERollState.e_idle;
    }

    public void setEnergyProgress(LaoHuJiSpeicalPointSt info)
    {
        m_energyProgress.setProgress(info);
    }

    void setState(ERollState state)
    {
        m_state = state;
        m_stateTime = 0f;
    }

    void showStyle(int reel, int row, ELaoHuJiWheelStyle style)
    {
        m_cellList[reel * cm_rowCount + row].sprite = m_styleSpriteList[(int)style];
    }

    /// <summary>没停的列花色往下走一格</summary>
    void rollStyles()
    {
        for (int reel = m_stoppedCount; reel < cm_reelCount; reel++)
        {
            // Copying bottom-up moves each row's old value down before it is overwritten; the old
            // bottom symbol is dropped.
            for (int row = cm_rowCount - 1; row > 0; row--)
            {
                m_cellList[reel * cm_rowCount + row].sprite = m_cellList[reel * cm_rowCount + row - 1].sprite;
            }
            int top = m_styleSpriteList.IndexOf(m_cellList[reel * cm_rowCount].sprite);
            // With L the value of e_liandao_lhj, an index k from 0 to L - 1 gives k + 1 and L
            // gives 1, so the symbols cycle from 1 to L; a sprite missing from the list gives -1 %
            // L + 1 = 0.
            showStyle(reel, 0, (ELaoHuJiWheelStyle)(top % (int)ELaoHuJiWheelStyle.e_liandao_lhj + 1));
        }
    }

    void Update()
    {
        if (m_state == ERollState.e_idle)
        {
            return;
        }

        m_stateTime += Time.deltaTime;
        m_changeTime += Time.deltaTime;
        // At most one shift happens per frame, and any time beyond the interval is dropped.
        if (m_changeTime >= m_changeStyleTime)
        {
            m_changeTime = 0f;
            rollStyles();
        }

        switch (m_state)
        {
            case ERollState.e_speedUp:
                if (m_stateTime >= m_speedUpTime)
                {
                    setState(ERollState.e_maxSpeed);
                    // The state is already e_maxSpeed here, so the handler can call stopAllWheel.
                    if (att_dlgAllWheelArrivalMaxSpeed != null)
                    {
                        att_dlgAllWheelArrivalMaxSpeed();
                    }
                }
                break;
            case ERollState.e_maxSpeed:
                if (m_stateTime >= m_maxSpeedTime)
                {
                    setState(ERollState.e_stopping);
                }
                break;
            case ERollState.e_stopping:
                if (m_stateTime < m_eachStopTime * m_stoppedCount)
                {
                    break;
                }
                for (int row = 0; row < cm_rowCount; row++)
                {
                    showStyle(m_stoppedCount, row, m_result.m_wheelResList[m_stoppedCount].m_wheelStyleThree[row]);
                }
                m_stoppedCount++;
                if (m_stoppedCount == cm_reelCount)
                {
                    // Idle is set before the callback, so the handler can start the next spin.
                    setState(ERollState.e_idle);
                    if (att_dlgAllWheelArrivalTarget != null)
                    {
                        att_dlgAllWheelArrivalTarget();
                    }
                }
                break;
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
