/*
 * CreateFixedTimer puts the timer on a new root GameObject. From then on, FixedUpdate or Update,
 * as placement chooses, adds the elapsed time and runs the callback each time the sum reaches the
 * cycle.
 */
using UnityEngine;

/// <summary>
/// 固定周期的计时器：自带一个GameObject，每个周期回调一次；销毁它（或它的GameObject）即停止
/// </summary>
public class FixedTimer : MonoBehaviour
{
    public delegate void DlgTimerCallback();

    public enum ERunUpdatePlacement
    {
        e_fixedUpdate,
        e_update,
    }

    private float m_cycleSec;
    private float m_accumSec;
    private DlgTimerCallback m_callback;
    private ERunUpdatePlacement m_placement;

    public static FixedTimer CreateFixedTimer(float cycleSec, DlgTimerCallback callback, ERunUpdatePlacement placement, string name)
    {
        FixedTimer timer = new GameObject(name).AddComponent<FixedTimer>();
        timer.m_cycleSec = cycleSec;
        timer.m_callback = callback;
        timer.m_placement = placement;
        return timer;
    }

    void tick(float deltaSec)
    {
        m_accumSec += deltaSec;
        if (m_accumSec >= m_cycleSec)
        {
            // Resetting to 0 loses the overshoot: a 1 s cycle in 0.3 s steps fires at 1.2 s and
            // 2.4 s. A cycle of 0 or less fires on every tick.
            m_accumSec = 0;
            if (m_callback != null)
            {
                m_callback();
            }
        }
    }

    void FixedUpdate()
    {
        if (m_placement == ERunUpdatePlacement.e_fixedUpdate)
        {
            tick(Time.fixedDeltaTime);
        }
    }

    void Update()
    {
        if (m_placement == ERunUpdatePlacement.e_update)
        {
            // Unscaled time keeps these timers running while Time.timeScale is 0.
            tick(Time.unscaledDeltaTime);
        }
    }
}
