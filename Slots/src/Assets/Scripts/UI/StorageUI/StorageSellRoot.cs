/*
 * Drives the panel for selling one storage element. initSellUI fills it from an element record,
 * and the minus and plus buttons step a sell count between 1 and the owned count. The sell button
 * sends a one-entry sell request through ClientSample. After a sale, updateSellUI rereads the
 * owned count from GameGlobal.att_elementInfoList and resets the sell count. All of these steps
 * share m_info, the sell count and its limits, and Start wires the four buttons.
 */
using SlotsProto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StorageSellRoot : MonoBehaviour
{
    public Text m_nameText;
    public Image m_iconImg;
    public Text m_elmCountText;
    public Text m_sellCoinCountText;
    public Button m_reduceCountBtn;
    public Button m_addCountBtn;
    public Button m_sellBtn;
    public Button m_closeBtn;

    /// <summary>
    /// Element shown by the panel; initSellUI sets it and every later step reads it, so initSellUI
    /// must run before updateSellUI or any button handler.
    /// </summary>
    private OneElementInfoSt m_info;

    private int m_currentSellCount;
    /// <summary>
    /// Lower bound for the sell count; the panel resets to this value and the minus button stops at
    /// it.
    /// </summary>
    private int m_minCount = 1;
    private int m_maxCount = 1;

    /// <summary>
    /// 初始化出售UI
    /// </summary>
    public void initSellUI(OneElementInfoSt info)
    {
        m_info = info;
        // Example: owning 5 of an element starts the count at 1 with an upper limit of 5.
        m_currentSellCount = m_minCount;
        m_maxCount = info.m_count;

        m_nameText.text = info.m_name_en;
        // Turns the sell button back on, since updateTextShow may have turned it off when an
        // earlier element's count reached zero.
        m_sellBtn.enabled = true;

        m_iconImg.sprite = UIManager.Instance.getKinchenElmSprite(info.m_elementType);
        updateTextShow();
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void updateSellUI()
    {
        StartCoroutine(updateInfoWait());
    }

    private IEnumerator updateInfoWait()
    {
        // Waits 0.5 seconds before reading the owned count, the same length as the sell button's
        // lockout.
        yield return new WaitForSeconds(0.5f);
        // The global list is indexed by the element type's integer value minus one, so type value
        // 1 reads entry 0.
        m_currentSellCount = GameGlobal.att_elementInfoList[(int)m_info.m_elementType - 1].m_count;
        m_maxCount = m_currentSellCount;

        // Example: 3 left gives a count of 1 and a limit of 3; none left gives a count of 0, which
        // turns the sell button off.
        if (m_currentSellCount >= m_minCount)
        {
            m_currentSellCount = m_minCount;
        }
        else
        {
            m_currentSellCount = 0;
        }
        updateTextShow();
    }

    /// <summary>
    /// 增减物品数量
    /// </summary>
    private void reduceCountFunc()
    {
        if (m_currentSellCount <= m_minCount) { return; }
        m_currentSellCount--;
        updateTextShow();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }

    private void addCountFunc()
    {
        if (m_currentSellCount >= m_maxCount) { return; }
        m_currentSellCount++;
        updateTextShow();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }

    private void updateTextShow()
    {
        m_elmCountText.text = m_currentSellCount.ToString();
        // Coins shown are unit price times count; for example, price 20 with count 3 shows 60.
        m_sellCoinCountText.text = (m_info.m_priceCoin * m_currentSellCount).ToString();

        // The button is only turned off here; initSellUI or sellBtnDisableWait turn it back on.
        if (m_currentSellCount <= 0)
        {
            m_sellBtn.enabled = false;
        }
    }

    /// <summary>
    /// 请求出售食材
    /// </summary>
    private void reqSellElm()
    {
        if (m_currentSellCount <= 0)
        {
            return;
        }

        var sellList = new List<ElementAndCountSt>();
        var sellInfo = new ElementAndCountSt();
        sellInfo.m_count = m_currentSellCount;
        sellInfo.m_elementType = m_info.m_elementType;
        sellList.Add(sellInfo);
        // The request carries a single entry holding the element type and the chosen count.
        ClientSample.Instance.sellElmReq(sellList);

        StartCoroutine(sellBtnDisableWait());
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }

    private IEnumerator sellBtnDisableWait()
    {
        // Turning the button off for 0.5 seconds blocks repeated sell clicks in that time.
        m_sellBtn.enabled = false;
        yield return new WaitForSeconds(0.5f);
        m_sellBtn.enabled = true;
    }

    private void closeSellUI()
    {
        // Only hides the panel; its count and element stay until the next initSellUI.
        this.gameObject.SetActive(false);
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }

    private void Start()
    {
        m_reduceCountBtn.onClick.AddListener(reduceCountFunc);
        m_addCountBtn.onClick.AddListener(addCountFunc);
        m_sellBtn.onClick.AddListener(reqSellElm);
        m_closeBtn.onClick.AddListener(closeSellUI);

    }
}
