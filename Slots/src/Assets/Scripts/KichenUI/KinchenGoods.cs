/*
 * One cell in the kitchen goods grid. initGoods fills the cell from an element record and keeps
 * that record; openMakeUI later passes it to the make screen. Unlocked items show price,
 * experience gain and the owned count, with the count hidden when zero. Locked items show only
 * their unlock level.
 */
using UnityEngine;
using UnityEngine.UI;
using SlotsProto;

public class KinchenGoods : MonoBehaviour {

    public Button m_openMakeBtn;
    public Text m_nameText;
    public Image m_elmIcon;
    public GameObject m_lockObj;
    public Text m_lockLevelText;
    public GameObject m_unlockObj;
    public GameObject m_elmCountsObj;
    public Text m_countText;
    public Text m_priceText;
    public Text m_expText;

    private OneElementInfoSt m_elmInfo;


    public void initGoods(OneElementInfoSt info)
    {
        m_elmInfo = info;
        m_nameText.text = info.m_name_en;
        m_elmIcon.sprite = UIManager.Instance.getKinchenElmSprite(info.m_elementType);
        // Both panels are hidden first, so a reused cell shows only the one that matches the new
        // record.
        m_unlockObj.SetActive(false);
        m_lockObj.SetActive(false);
        if (info.m_isUnlock)
        {
            m_unlockObj.SetActive(true);
            m_priceText.text = info.m_priceCoin.ToString();
            // Experience gets a leading plus, e.g. 5 becomes "+5".
            m_expText.text = "+" + info.m_compExp.ToString();
            if (info.m_count == 0)
            {
                m_elmCountsObj.SetActive(false);
            }
            else
            {
                m_elmCountsObj.SetActive(true);
                m_countText.text = info.m_count.ToString();
            }
        }
        else
        {
            m_lockObj.SetActive(true);
            m_lockLevelText.text = info.m_unlockLevel.ToString();
        }
    }


    public void openMakeUI()
    {
        // Clicks on locked cells are ignored. initGoods must have run first, or there is no record
        // to check.
        if (!m_elmInfo.m_isUnlock)
        {
            return;
        }
        UIManager.Instance.openKinchenMakeUI(m_elmInfo);
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }
}
