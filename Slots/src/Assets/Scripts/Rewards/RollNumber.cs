/*
 * Animates a displayed whole number linearly from a start value to a target over a set time,
 * advanced in Update. setValue jumps straight to a value and stops any roll; rollTo starts from
 * the value on screen. When the time is up, finishRoll shows the exact target and passes it to the
 * optional callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字滚动显示：从当前值滚到目标值，结束时回调
/// </summary>
public class RollNumber : MonoBehaviour
{
    public delegate void DlgFinishRoll(float value);
    public DlgFinishRoll m_onFinishRoll;

    public Text m_numberText;

    private float m_startValue;
    private float m_targetValue;
    private float m_rollSec;
    private float m_accumSec;
    private bool m_isRolling;

    public void rollTo(float target, float rollSec)
    {
        // Mid-roll, the new roll starts from the value now on screen: rolling 0 to 100 over 2
        // seconds, a rollTo(200) after 1 second starts from 50. When idle, it starts from the last
        // target.
        m_startValue = m_isRolling ? currentValue() : m_targetValue;
        m_targetValue = target;
        m_rollSec = rollSec;
        m_accumSec = 0;
        m_isRolling = true;
        // A zero or negative time finishes at once, before Update could divide by it in
        // currentValue.
        if (rollSec <= 0)
        {
            finishRoll();
        }
    }

    public void setValue(float value)
    {
        m_isRolling = false;
        m_startValue = m_targetValue = value;
        showValue(value);
    }

    float currentValue()
    {
        return Mathf.Lerp(m_startValue, m_targetValue, m_accumSec / m_rollSec);
    }

    void showValue(float value)
    {
        if (m_numberText != null)
        {
            // The cast truncates toward zero, so 99.7 shows as 99.
            m_numberText.text = ((long)value).ToString();
        }
    }

    void finishRoll()
    {
        m_isRolling = false;
        showValue(m_targetValue);
        if (m_onFinishRoll != null)
        {
            m_onFinishRoll(m_targetValue);
        }
    }

    void Update()
    {
        if (!m_isRolling)
        {
            return;
        }

        m_accumSec += Time.deltaTime;
        if (m_accumSec >= m_rollSec)
        {
            finishRoll();
            return;
        }
        showValue(currentValue());
    }
}
