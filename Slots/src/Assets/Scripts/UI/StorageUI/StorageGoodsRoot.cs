/*
 * Each call destroys the previous call's items and clones m_goodsTemp once per element. Each clone
 * gets its icon and count, and its button opens the sell UI for that element.
 */
using System.Collections.Generic;
using SlotsProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仓库物品列表：每个元素一项（图标、数量），点击打开出售界面
/// </summary>
public class StorageGoodsRoot : MonoBehaviour
{
    public GameObject m_goodsTemp;
    public Transform m_goodsParent;
    public List<Sprite> m_goodsSprites;

    private List<GameObject> m_goodsList = new List<GameObject>();

    public void initGoodsRoot(List<OneElementInfoSt> elmInfoList)
    {
        foreach (GameObject goods in m_goodsList)
        {
            Destroy(goods);
        }
        m_goodsList.Clear();

        foreach (OneElementInfoSt info in elmInfoList)
        {
            GameObject goods = Instantiate(m_goodsTemp, m_goodsParent);
            goods.name = "Goods_" + info.m_elementType;
            goods.SetActive(true);
            // Element type 1 takes the first sprite, so types must start at 1 and m_goodsSprites
            // must reach the highest type.
            goods.GetComponentInChildren<Image>().sprite = m_goodsSprites[(int)info.m_elementType - 1];
            goods.GetComponentInChildren<Text>().text = info.m_count.ToString();
            OneElementInfoSt sellInfo = info;
            goods.GetComponentInChildren<Button>().onClick.AddListener(() => UIManager.Instance.openStorageSellUI(sellInfo));
            m_goodsList.Add(goods);
        }
        // The clones were activated one by one, so hiding the template here leaves them shown.
        m_goodsTemp.SetActive(false);
    }
}
