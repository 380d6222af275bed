/*
 * rotateTo sets a target angle, and Update eases the wheel from its current angle toward it over
 * m_rotateTime, raising the callback once it arrives.
 */
using UnityEngine;

/// <summary>
/// 转盘：转几圈后减速停在目标格，停下时回调
/// </summary>
public class Wheel : MonoBehaviour
{
    public System.Action att_dlgArrivalTargeCallback { get; set; }

    public int m_turns = 3;
    public float m_rotateTime = 3f;

    private float m_startAngle;
    private float m_targetAngle;
    private float m_angle;
    private float m_accumTime;
    private bool m_isRotating;

    public void rotateTo(int index, int count)
    {
        m_startAngle = m_angle % 360f;
        // 格子顺时针排列，转盘顺时针转：第index格要少转index格才停在指针下
        m_targetAngle = 360f * m_turns - 360f / count * index;
        m_accumTime = 0f;
        m_isRotating = true;
    }

    void Update()
    {
        if (!m_isRotating)
        {
            return;
        }

        m_accumTime += Time.deltaTime;
        float t = Mathf.Clamp01(m_accumTime / m_rotateTime);
        // 减速
        m_angle = Mathf.Lerp(m_startAngle, m_targetAngle, 1f - (1f - t) * (1f - t));
        transform.localRotation = Quaternion.AngleAxis(-m_angle, Vector3.forward);

        if (t >= 1f)
        {
            // The flag is cleared before the callback, so the callback can start another turn.
            m_isRotating = false;
            if (att_dlgArrivalTargeCallback != null)
            {
                att_dlgArrivalTargeCallback();
            }
        }
    }
}
