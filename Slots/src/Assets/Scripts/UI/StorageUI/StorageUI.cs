/*
 * Storage window that lists owned elements and opens the sell panel for one of them. initStorageUI
 * drops elements with a zero count before it hands the list to the goods root. openSellUI shows
 * and fills the sell panel, and updateSellUI forwards the refresh after a sale to that panel. The
 * close button leaves closing to UIManager.
 */
using DebugLog_AllPlatform;
using SlotsProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StorageUI : MonoBehaviour
{
    public Button m_closeBtn;
    public StorageGoodsRoot m_goodsRoot;
    public StorageSellRoot m_sellRoot;

    /// <summary>
    /// Sprites ordered by element type: entry i belongs to the type whose integer value is i + 1.
    /// </summary>
    public List<Sprite> m_goodsSprites;

    private List<OneElementInfoSt> m_elmInfoList;

    /// <summary>
    /// 初始化仓库UI
    /// </summary>
    public void initStorageUI(List<OneElementInfoSt> elmInfo)
    {
        // Only elements with a count above zero reach the goods root; for example, counts 0, 2, 5
        // keep the last two.
        m_elmInfoList = getValuableList(elmInfo);
        m_goodsRoot.initGoodsRoot(m_elmInfoList);
    }

    /// <summary>
    /// 出售后更新UI
    /// </summary>
    public void updateSellUI()
    {
        m_sellRoot.updateSellUI();
    }

    public void cleanKinchenData()
    {
    }

    /// <summary>
    /// 开启售卖UI
    /// </summary>
    public void openSellUI(OneElementInfoSt elmInfo)
    {
        m_sellRoot.gameObject.SetActive(true);
        m_sellRoot.initSellUI(elmInfo);
    }

    public void closenSellUI()
    {
    }

    /// <summary>
    /// 获取对应食材的图片
    /// </summary>
    public Sprite getSpritesByType(ELaoHuJiElementType type)
    {
        // The none type has no sprite, so the method logs a warning and returns null instead of
        // indexing the list.
        if (type == ELaoHuJiElementType.e_none_oet)
        {
            DebugLog.LogWarning("元素类型为空");
            return null;
        }
        return m_goodsSprites[(int)type - 1];
    }

    private List<OneElementInfoSt> getValuableList(List<OneElementInfoSt> list)
    {
        List<OneElementInfoSt> newList = new List<OneElementInfoSt>();
        for (int i = 0; i < list.Count; i++)
        {
            // Kept entries stay in their input order.
            if (list[i].m_count > 0) { newList.Add(list[i]); }
        }
        return newList;
    }

    /// <summary>
    /// 关闭储存仓库UI
    /// </summary>
    private void closeStorageUI()
    {
        UIManager.Instance.closeStorageUI();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_closeUI);
    }

    private void Start()
    {
        m_closeBtn.onClick.AddListener(closeStorageUI);
    }
}
