/*
 * Separates a tap from a long press on the spin control. Pointer down records the time, and Update
 * fires the long-press action once the hold passes m_pressTime. Release fires a tap only if no
 * long press has fired yet. Moving the pointer off the control cancels both.
 */
using DebugLog_AllPlatform;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameSpinBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private bool m_isDown;
    private bool m_pressTriggered;
    private float m_lastIsDownTime;

    /// <summary>
    /// Hold threshold in seconds. Update uses a strict greater-than, so a hold of exactly 1.5 s
    /// does not yet count as a press.
    /// </summary>
    private float m_pressTime = 1.5f;

    [SerializeField] private Button m_spinObj;
    [SerializeField] private Button m_stopObj;
    [SerializeField] private Button m_autoObj;




    public void OnPointerDown(PointerEventData eventData)
    {
        m_isDown = true;
        m_lastIsDownTime = Time.time;
        m_pressTriggered = false;
    }


    public void OnPointerExit(PointerEventData eventData)
    {
        m_isDown = false;
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        // After OnPointerExit, m_isDown is false, so releasing after dragging off the control does
        // nothing.
        if (m_isDown && !m_pressTriggered)
        {
            clickFunc();
        }

        m_isDown = false;
    }


    /// <summary>
    /// Checks in priority order: auto, then stop, then spin.
    /// </summary>
    private void clickFunc()
    {
        // 点的是显示中的那个按钮
        Button shown = m_autoObj.gameObject.activeSelf ? m_autoObj : (m_stopObj.gameObject.activeSelf ? m_stopObj : m_spinObj);
        shown.onClick.Invoke();
    }


    private void pressFunc()
    {
        DebugLog.Log("----- press");
        m_autoObj.onClick.Invoke();
    }

    private void Update()
    {
        if (m_isDown && !m_pressTriggered)
        {
            if (Time.time - m_lastIsDownTime > m_pressTime)
            {
                pressFunc();
                // Set after firing, so the press runs once per hold and the release that follows
                // is not also treated as a click.
                m_pressTriggered = true;
            }
        }
    }

}
