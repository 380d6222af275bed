/*
 * Pages through the children of m_pageParent, keeping only the current child active; the next and
 * previous buttons move one page and stop at either end.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 简单翻页：子物体每个一页，只显示当前页；翻页后回调 OnPageChanged(页数, 当前页)
/// </summary>
public class SimplePage : MonoBehaviour
{
    public System.Action<int, int> OnPageChanged;

    public Transform m_pageParent;
    public Button m_nextBtn;
    public Button m_prevBtn;

    private int m_currentPage;

    public void gotoPage(int page)
    {
        int count = m_pageParent.childCount;
        if (count == 0)
        {
            return;
        }
        // With no children nothing changes and no callback fires; with 4 pages, page 5 clamps to 3
        // and page -1 to 0.
        m_currentPage = Mathf.Clamp(page, 0, count - 1);
        for (int i = 0; i < count; i++)
        {
            m_pageParent.GetChild(i).gameObject.SetActive(i == m_currentPage);
        }
        if (OnPageChanged != null)
        {
            OnPageChanged(count, m_currentPage);
        }
    }

    void OnEnable()
    {
        // Each time the object is enabled it returns to the first page; on the first enable this
        // runs before Start, which calls gotoPage again.
        gotoPage(0);
    }

    void Start()
    {
        m_nextBtn.onClick.AddListener(() => gotoPage(m_currentPage + 1));
        m_prevBtn.onClick.AddListener(() => gotoPage(m_currentPage - 1));
        gotoPage(m_currentPage);
    }
}
