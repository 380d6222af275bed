/*
 * Builds pages from a template, lays items out in a row and column grid across them, and shows one
 * page at a time. InitPage must run before LayoutGrid, which reads the page list and item count it
 * sets, and LayoutGrid ends by showing page 0. The buttons move one page and stop at either end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分页视图：按页模板建页，每页按行列排放物品，CreateItemCall(物品, 序号) 初始化物品
/// </summary>
public class PageView : MonoBehaviour
{
    public System.Action<GameObject, int> CreateItemCall;
    public System.Action<int> OnPageChanged;

    /// <summary>翻页的平滑系数</summary>
    public float smooting = 4f;

    public Button m_nextBtn;
    public Button m_prevBtn;

    private List<GameObject> m_pageList = new List<GameObject>();
    private int m_itemCount;
    private int m_currentPage;

    /// <summary>
    /// Destroys pages from any earlier call, clones pageCount new ones under pageParent, and hides
    /// the template only after cloning.
    /// </summary>
    public void InitPage(GameObject pageTemp, GameObject pageParent, int pageCount, int itemCount)
    {
        foreach (GameObject page in m_pageList)
        {
            Destroy(page);
        }
        m_pageList.Clear();
        m_itemCount = itemCount;
        for (int i = 0; i < pageCount; i++)
        {
            GameObject page = Instantiate(pageTemp, pageParent.transform);
            page.name = "Page_" + i;
            m_pageList.Add(page);
        }
        pageTemp.SetActive(false);
    }

    public void LayoutGrid(GameObject itemTemp, int rows, int cols)
    {
        // Item id goes to page id / perPage at slot id % perPage, placed at column slot % cols and
        // row slot / cols, rows running downward. With rows 2 and cols 3, id 7 lands on page 1,
        // slot 1, at (cell.x, 0). rows or cols of 0 divide by zero, and pageCount * perPage must
        // be at least itemCount.
        int perPage = rows * cols;
        Vector2 cell = itemTemp.GetComponent<RectTransform>().sizeDelta;
        for (int id = 0; id < m_itemCount; id++)
        {
            GameObject page = m_pageList[id / perPage];
            int index = id % perPage;
            GameObject item = Instantiate(itemTemp, page.transform);
            item.name = "Item_" + id;
            item.SetActive(true);
            item.GetComponent<RectTransform>().anchoredPosition = new Vector2((index % cols) * cell.x, -(index / cols) * cell.y);
            if (CreateItemCall != null)
            {
                CreateItemCall(item, id);
            }
        }
        itemTemp.SetActive(false);
        showPage(0);
    }

    public void showPage(int page)
    {
        if (m_pageList.Count == 0)
        {
            return;
        }
        // With no pages nothing changes; otherwise the page is clamped into range before the
        // callback gets it.
        m_currentPage = Mathf.Clamp(page, 0, m_pageList.Count - 1);
        for (int i = 0; i < m_pageList.Count; i++)
        {
            m_pageList[i].SetActive(i == m_currentPage);
        }
        if (OnPageChanged != null)
        {
            OnPageChanged(m_currentPage);
        }
    }

    void Start()
    {
        m_nextBtn.onClick.AddListener(() => showPage(m_currentPage + 1));
        m_prevBtn.onClick.AddListener(() => showPage(m_currentPage - 1));
    }
}
