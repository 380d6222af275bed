/*
 * The make (compose) screen for one element. initMakeUI shows the name and icon and hides every
 * material slot. It fills one slot per recipe entry, puts the fire-point cost in the next slot,
 * then shows the disabled overlay if any visible slot lacks enough. The make button sends a
 * compose request through ClientSample. composeSuccess plays the success animation and re-runs
 * initMakeUI 2.5 seconds later with the record it was given, refreshing the counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SlotsProto;
using DebugLog_AllPlatform;


public class KinchenMakeRoot : MonoBehaviour {

    public Text m_nameText;
    public Image m_iconImg;
    public Button m_makeBtn;
    public Image m_disableComposeImg;
    public Button m_closeMakeUIBtn;
    public Sprite m_fireIcon;
    public Animator m_composeAnimator;
    public List<KinchenMakeMaterial> m_makeNeedMatList;
    

    private OneElementInfoSt m_elmInfo;


    private void Start()
    {
        m_makeBtn.onClick.AddListener(makeElmReq);
        m_closeMakeUIBtn.onClick.AddListener(closeMakeUI);
    }


    public void initMakeUI(OneElementInfoSt elmInfo)
    {
        // A locked element leaves the screen as it was.
        if (!elmInfo.m_isUnlock)
        {
            DebugLog.LogWarning("未解锁但是进入了合成界面");
            return;
        }
        m_elmInfo = elmInfo;
        m_nameText.text = elmInfo.m_name_en;
        m_iconImg.sprite = UIManager.Instance.getKinchenElmSprite(elmInfo.m_elementType);
        // Clears slots left over from the previous element, so they neither show nor count toward
        // the enough check.
        hideNoMat();
        int needMatTimes = 0;
        // Needs at least as many slots as recipe entries.
        for (int i = 0; i < elmInfo.m_compNeedList.Count; i++)
        {
            m_makeNeedMatList[i].gameObject.SetActive(true);
            m_makeNeedMatList[i].initMakeMat(elmInfo.m_compNeedList[i]);
            // Ends holding the last recipe index. Example: 2 entries with 4 slots leaves 1, so the
            // fire cost goes into slot 2.
            needMatTimes = i;
        }           
        // If the recipe fills every slot, no fire slot is shown and only a warning is logged.
        if(needMatTimes < m_makeNeedMatList.Count - 1)
        {
            ++needMatTimes;
            m_makeNeedMatList[needMatTimes].gameObject.SetActive(true);
            m_makeNeedMatList[needMatTimes].initMakeMatFire(m_fireIcon, elmInfo.m_needFirepoint);
        }
        else
        {
            DebugLog.LogWarning("材料数量超过3");
        }
        // Only active slots are checked, because hidden ones keep m_isEnough from earlier use.
        for (int i = 0; i < m_makeNeedMatList.Count; i++)
        {
            if (m_makeNeedMatList[i].gameObject.activeSelf && !m_makeNeedMatList[i].m_isEnough)
            {
                m_disableComposeImg.gameObject.SetActive(true);
                return;
            }
        }
        m_disableComposeImg.gameObject.SetActive(false);
    }


    /// <summary>
    /// 合成成功界面显示
    /// </summary>
    public void composeSuccess(OneElementInfoSt info)
    {
        // Restarts the "MakeRoot" state on layer 0 from normalized time zero.
        m_composeAnimator.Play("MakeRoot", 0, 0);
        m_elmInfo = info;
        StartCoroutine(tempShowComposeWait());
    }

    IEnumerator tempShowComposeWait()
    {
        // The delay lets the animation play before the screen is rebuilt.
        yield return new WaitForSeconds(2.5f);
        initMakeUI(m_elmInfo);
    }


    private void makeElmReq()
    {
        ClientSample.Instance.composeElmReq(m_elmInfo.m_compNeedList, m_elmInfo.m_elementType);
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }


    private void hideNoMat()
    {
        for (int i = 0; i < m_makeNeedMatList.Count; i++)
        {
            m_makeNeedMatList[i].gameObject.SetActive(false);
        }
    }


    private void closeMakeUI()
    {
        gameObject.SetActive(false);
    }

}
