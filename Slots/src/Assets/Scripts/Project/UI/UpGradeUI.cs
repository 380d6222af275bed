/*
 * Fills the level-up popup from a server ExpUpdateRes and pays out its coin reward when the player
 * collects it. initUpGrade must run first: it spawns one icon per unlocked element under
 * m_unlockParentObj and stores the reward. Pressing the collect button then destroys the icons and
 * asks UIManager to hide the popup. It also adds the stored reward to the shared player coin total
 * and refreshes the coin display.
 */
using UnityEngine;
using GameDeclare;
using UnityEngine.UI;

/// <summary>
/// 升级unlock通用界面.
/// </summary>
public class UpGradeUI : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_unlockParentObj;

    [SerializeField]
    private GameObject m_unlockItemPrefab;

    [SerializeField]
    private Text m_gainCoinsText;

    [SerializeField]
    private Button m_collectBtn;

    private long m_gainCoinsCount;

    public void initUpGrade(SlotsProto.ExpUpdateRes res)
    {
        for (int i = 0; i < res.m_unlockElementTypeList.Count; i++)
        {
            creatUnlockItem(res.m_unlockElementTypeList[i]);
        }

        m_gainCoinsCount = res.m_rewardCoin;
        m_gainCoinsText.text = res.m_rewardCoin.ToString();
    }

    /// <summary>
    /// 创建unlock特产.
    /// </summary>
    /// <param name="type"></param>
    private void creatUnlockItem(SlotsProto.ELaoHuJiElementType type)
    {
        GameObject obj= Instantiate(m_unlockItemPrefab);
        obj.transform.SetParent(m_unlockParentObj.transform);
        // SetParent keeps the world transform by default, which can leave a non-unit local scale
        // under a scaled parent, so the scale is reset here.
        obj.transform.localScale = Vector3.one;
        obj.transform.GetChild(0).GetComponent<Image>().sprite = UIManager.Instance.getKinchenElmSprite(type);
        obj.SetActive(true);
    }

    void closeUpGradeUI()
    {
        cleanItem();
        UIManager.Instance.closeUpGradeUI();

        GameGlobal.att_playerInfo.m_coin += m_gainCoinsCount;
        UIManager.Instance.changeTotalCoinShow();
        AudioMng.Instance.playClipOnceEffect(EAudioClip.e_closeUI);
    }

    /// <summary>
    /// 清除unlock特产列表.
    /// </summary>
    void cleanItem()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every child is removed.
        for (int i = 0; i < m_unlockParentObj.transform.childCount; i++)
        {
            Destroy(m_unlockParentObj.transform.GetChild(i).gameObject);
        }
    }

    void Start()
    {
        m_collectBtn.onClick.AddListener(closeUpGradeUI);
    }
}
