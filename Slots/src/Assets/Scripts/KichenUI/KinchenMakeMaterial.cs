/*
 * One ingredient slot on the make screen. It shows an icon and an owned/needed count in rich text,
 * green when there is enough and red otherwise. The result goes into m_isEnough, which
 * KinchenMakeRoot reads to decide whether composing is allowed. Ingredient slots read owned counts
 * from the global element list; the fire slot reads the global kitchen fire points.
 */
using UnityEngine;
using UnityEngine.UI;
using SlotsProto;
using DebugLog_AllPlatform;

public class KinchenMakeMaterial : MonoBehaviour
{

    public Image m_iconImg;
    public Text m_countText;

    /// <summary>
    /// Starts true. The e_none_oet early return leaves the previous value unchanged.
    /// </summary>
    public bool m_isEnough = true;

    public void initMakeMat(ElementAndCountSt info)
    {
        gameObject.SetActive(true);
        m_iconImg.sprite = UIManager.Instance.getKinchenElmSprite(info.m_elementType);
        if(info.m_elementType == ELaoHuJiElementType.e_none_oet)
        {
            DebugLog.LogWarning("合成元素为空");
            return;
        }
        // The element type value minus one is used as the index, so the global list must be
        // ordered by type starting at 1.
        int haveCount = GameGlobal.att_elementInfoList[((int)info.m_elementType) - 1].m_count;
        if (haveCount >= info.m_count)
        {
            m_countText.text = string.Format("<color=green>{0}</color>/{1}", haveCount, info.m_count);
            m_isEnough = true;
        }
        else
        {
            // Example: having 3 of a needed 5 shows a red "3" followed by "/5", and marks the slot
            // not enough.
            m_countText.text = string.Format("<color=red>{0}</color>/{1}", haveCount, info.m_count);
            m_isEnough = false;
        }
    }

    public void initMakeMatFire(Sprite fireIcon, int needFireCount)
    {
        gameObject.SetActive(true);
        m_iconImg.sprite = fireIcon;
        // Compared against the fire points last stored in GameGlobal by KinchenUI.
        int fireCount = GameGlobal.att_KitchenFirePoint;
        if(fireCount >= needFireCount)
        {
            m_countText.text = string.Format("<color=green>{0}</color>/{1}", fireCount, needFireCount);
            m_isEnough = true;
        }
        else
        {
            m_countText.text = string.Format("<color=red>{0}</color>/{1}", fireCount, needFireCount);
            m_isEnough = false;
        }
    }

}
