/*
 * Button i buys product m_productIDList[i] through Store.Buy. A paid answer sends the product id
 * and receipt to the server with ipaVerifyReq; an unpaid one only logs a warning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DebugLog_AllPlatform;

/// <summary>
/// 商店：每个按钮买一个商品，应用商店付款成功后把收据交给服务器验证
/// </summary>
public class ShopUI : MonoBehaviour
{
    public List<Button> m_buyBtnList;
    // 与 m_buyBtnList 一一对应
    public List<string> m_productIDList;
    public Button m_closeBtn;

    void buy(string productID)
    {
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
        AppStoreStandIn.Store.Buy(productID, (paid, receipt) =>
        {
            if (!paid)
            {
                DebugLog.LogWarning("没有付款: " + productID);
                return;
            }
            ClientSample.Instance.ipaVerifyReq(productID, receipt);
        });
    }

    void Start()
    {
        // m_productIDList needs at least as many entries as m_buyBtnList, and the loop-local id
        // gives each listener its own product.
        for (int i = 0; i < m_buyBtnList.Count; i++)
        {
            string productID = m_productIDList[i];
            m_buyBtnList[i].onClick.AddListener(() => buy(productID));
        }
        m_closeBtn.onClick.AddListener(UIManager.Instance.closeShopUI);
    }
}
