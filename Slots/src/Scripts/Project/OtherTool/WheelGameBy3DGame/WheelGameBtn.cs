/*
 * Turns mouse clicks on a 3D object into button events for the wheel game, because that object is
 * not part of the UI event system. Each frame Update casts a ray from m_cam through the cursor. A
 * release whose ray hits layer 14 invokes the m_dlgUp callback. setBtnState shows either the stop
 * graphic or the spin graphic.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WheelGameBtn : MonoBehaviour
{
    public delegate void BtnEvent();

    public Camera m_cam;
    public GameObject m_spinObj;
    public GameObject m_stopObj;

    private bool m_isBtnDown;

    public BtnEvent m_dlgDown;
    public BtnEvent m_dlgUp;

    private void OnPointerDown(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Update calls this with a null argument, so it must not read eventData.
    /// </summary>
    private void OnPointerUp(PointerEventData eventData)
    {
        if (m_dlgUp != null)
            m_dlgUp();
    }

    public void setBtnState(bool hasSpin)
    {
        m_stopObj.SetActive(false);
        m_spinObj.SetActive(false);

        if (hasSpin)
        {
            m_stopObj.SetActive(true);
        }
        else
        {
            m_spinObj.SetActive(true);
        }
    }

    private void Update()
    {
        if (!gameObject.activeSelf)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = m_cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // 判定是否点到了3d转盘的游戏按钮

            if (Physics.Raycast(ray, out hit, float.MaxValue, 1 << 14))
            {
                m_isBtnDown = true;
                OnPointerDown(null);
            }
            else
            {
                m_isBtnDown = false;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = m_cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, float.MaxValue, 1 << 14))
            {
                m_isBtnDown = false;
                OnPointerUp(null);
            }
        }

    }
}
