/*
 * Builds the paged kitchen goods grid from the server's element list and answers count lookups.
 * initGoodsRoot stores the full list globally and keeps only elements that have a compose recipe.
 * It sorts those by unlock level, computes the page count and hooks item-creation and page-change
 * callbacks into the PageView. It then lays out 3 rows by 2 columns. Lookups by type search only
 * the filtered list.
 */
using System.Collections.Generic;
using DebugLog_AllPlatform;
using SlotsProto;
using UnityEngine;
using UnityEngine.UI;

public class KinchenGoodsRoot : MonoBehaviour {

    
    public PageView m_pageView;
    public GameObject m_pageParentObj;
    public GameObject m_pageTempObj;
    public KinchenGoods m_gridGoodsTempObj;
    public Text m_pageShowText;

    /// <summary>
    /// Rows and columns per page, giving 6 cells per page.
    /// </summary>
    private int m_rowCount = 3;
    private int m_columnCount = 2;
    private int m_maxPageCount;
    private List<OneElementInfoSt> m_valuableElmList = new List<OneElementInfoSt>();

    public System.Action<int> m_onPageChangeAct;


    public void initGoodsRoot(List<OneElementInfoSt> elementsInfo)
    {
        // The unfiltered list goes to GameGlobal; KinchenMakeMaterial indexes it by element type.
        GameGlobal.att_elementInfoList = elementsInfo;
        m_valuableElmList = elementsInfo;
        // Replaces the assignment on the line above with the filtered copy.
        m_valuableElmList = getValuableElmInfo(elementsInfo);
        // List.Sort is not stable, so elements with equal unlock levels may come out in any order.
        m_valuableElmList.Sort(dataCompareByLevel);
        // Integer division of the count by 6, plus one. For example, 7 items gives 1 + 1 = 2
        // pages, and 0 items gives 1 page.
        m_maxPageCount = Mathf.FloorToInt(m_valuableElmList.Count / (m_rowCount * m_columnCount)) + 1; 
        m_pageView.CreateItemCall = initGoods;
        m_pageView.OnPageChanged = onPageChanged;
        // Sets the label to "1/N" before the view is built.
        onPageChanged(0);
        m_pageView.InitPage(m_pageTempObj, m_pageParentObj, m_maxPageCount, m_valuableElmList.Count);
        m_pageView.LayoutGrid(m_gridGoodsTempObj.gameObject, m_rowCount, m_columnCount);
    }


    /// <summary>
    /// 通过type返回对应的元素（列表已按解锁等级排序，按type查找）
    /// </summary>
    public OneElementInfoSt getValuableElmInfoByType(ELaoHuJiElementType type)
    {
        if (m_valuableElmList.Count == 0)
        {
            DebugLog.LogWarning("元素数据为空");
            return null;
        }
        // Returns the first match, or null if no filtered element has that type.
        return m_valuableElmList.Find(elm => elm.m_elementType == type);
    }

    
    public int getElmCountByType(ELaoHuJiElementType type)
    {
        if (m_valuableElmList.Count <= 0)
        {
            DebugLog.LogWarning("元素数据为空");
            return 0;
        }
        // Reads the count of the first filtered element with that type.
        return m_valuableElmList.Find(elm => elm.m_elementType == type).m_count;
    }

    /// <summary>
    /// 测试用
    /// </summary>
    public void setSmooth(float value)
    {
        m_pageView.smooting = value;
    }

    int dataCompareByLevel(OneElementInfoSt data1, OneElementInfoSt data2)
    {
        return data1.m_unlockLevel.CompareTo(data2.m_unlockLevel);
    }


    private List<OneElementInfoSt> getValuableElmInfo(List<OneElementInfoSt> elementsInfo)
    {
        List<OneElementInfoSt> valuableElm = new List<OneElementInfoSt>();
        for (int i = 0; i < elementsInfo.Count; i++)
        {
            // Elements with an empty recipe list are left out of the grid.
            if (elementsInfo[i].m_compNeedList.Count > 0)
            {
                valuableElm.Add(elementsInfo[i]);
            }
        }
        return valuableElm;
    }

    private void initGoods(GameObject item, int id)
    {
        // The page view's item id indexes the sorted, filtered list, so grid order follows unlock
        // level.
        item.GetComponent<KinchenGoods>().initGoods(m_valuableElmList[id]);
    }

    private void onPageChanged(int currentPage)
    {
        // Pages are zero-based internally and shown one-based, e.g. page 0 of 2 shows "1/2".
        m_pageShowText.text = string.Format("{0}/{1}", currentPage+1, m_maxPageCount);
    }

    private void Start()
    {
    }

}
