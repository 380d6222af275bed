/*
 * Keeps a row of page-indicator toggles in step with a paged help view, and closes the help
 * screen. Start registers OnScrollPageChanged as the page view's callback. Each callback grows or
 * shrinks the toggle list to match the page count, then turns on the current page's toggle.
 * Closing goes through UIManager and plays a close sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelpUI : MonoBehaviour {

    public SimplePage m_simplePage;
    public Toggle m_togglePrefab;
    public GameObject m_toggleParentObj;
    public Button m_closeHelpBtn;

    private List<Toggle> m_toggleList = new List<Toggle>();

    private void OnScrollPageChanged(int pageCount, int currentPageIndex)
    {
        if (pageCount != m_toggleList.Count)
        {
            if (pageCount > m_toggleList.Count)
            {
                // Example: 5 pages with 3 toggles creates 2 more.
                var item_count = pageCount - m_toggleList.Count;
                for (int i = 0; i < item_count; i++)
                {
                    m_toggleList.Add(CreateToggle());
                }
            }
            else if (pageCount < m_toggleList.Count)
            {
                // Trims from the end, so the toggles that remain keep their indexes. With 3 pages
                // and 5 toggles, the last two are destroyed.
                while (m_toggleList.Count > pageCount)
                {
                    var item = m_toggleList[m_toggleList.Count - 1];
                    m_toggleList.Remove(item);
                    DestroyImmediate(item.gameObject);
                }
            }
        }

        // A negative index selects no toggle. A non-negative index must be below pageCount, since
        // the list has just been sized to it.
        if (currentPageIndex >= 0)
        {
            m_toggleList[currentPageIndex].isOn = true;
        }
    }


    private Toggle CreateToggle()
    {
        Toggle toggle = Instantiate(m_togglePrefab);
        // The instance takes the prefab's active state, so it is activated explicitly.
        toggle.gameObject.SetActive(true);
        toggle.transform.SetParent(m_toggleParentObj.transform);
        // SetParent keeps the world transform by default, so scale and local position are reset to
        // sit cleanly in the parent layout.
        toggle.transform.localScale = Vector3.one;
        toggle.transform.localPosition = Vector3.zero;
        return toggle;
    }

    private void closeHelp()
    {
        UIManager.Instance.closeHelpUI();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_closeUI);
    }


    void Start()
    {
        m_simplePage.OnPageChanged = OnScrollPageChanged;
        m_closeHelpBtn.onClick.AddListener(closeHelp);
    }

}
