/*
 * Kitchen screen controller tying together the goods grid, the make screen and the fire-point
 * display. initKinchen stores the server's element snapshot, updates the global fire points,
 * builds the grid and sets the slider. A compose result triggers the make screen's success display
 * after 0.5 seconds, using the snapshot's record for the captured type. Fire-point updates refresh
 * the slider and cooldown text unless the screen is inactive or the fire text was hidden by
 * hideFireRemainShow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SlotsProto;
using DebugLog_AllPlatform;


public class KinchenUI : MonoBehaviour
{
    public Slider m_testSmoothSlider;
    public Text m_testSmoothText;

    public Button m_closeBtn;
    public KinchenGoodsRoot m_goodsRoot;
    public KinchenMakeRoot m_makeRoot;
    public Slider m_fireSlider;
    public RollNumber m_fireSliderRollNum;
    public Text m_fireRemainText;
    public Text m_timeText;
    public List<Sprite> m_goodsSprites;


    private UpdateElementInfoRes m_updateElmInfoRes;
    private ComposeElementRes m_composeRes;

    /// <summary>
    /// Set by hideFireRemainShow. It blocks fire-point updates until showFireRemainShow or
    /// initKinchen clears it.
    /// </summary>
    private bool m_needHideFireText = false;

    public void initKinchen(UpdateElementInfoRes res)
    {
        m_needHideFireText = false;
        m_updateElmInfoRes = res;
        GameGlobal.att_KitchenFirePoint = res.m_firepoint;
        m_goodsRoot.initGoodsRoot(res.m_elementInfoList);
        updateFirePoint(res.m_firepoint, res.m_maxFirepoint);
    }
    
    public void updateComposeUI(ComposeElementRes res)
    {
        // The result is stored even when the make screen is closed; the success display only
        // starts when it is open.
        m_composeRes = res;
        if (m_makeRoot.gameObject.activeSelf)
        {
            StartCoroutine(updateComposeWait());
        }
    }

    IEnumerator updateComposeWait()
    {
        yield return new WaitForSeconds(0.5f);
        // Indexes the snapshot from the last initKinchen by element type minus one.
        m_makeRoot.composeSuccess(m_updateElmInfoRes.m_elementInfoList[(int)m_composeRes.m_captureElementAndCount.m_elementType - 1]);
    }

    public void hideFireRemainShow()
    {
        if (m_fireRemainText.gameObject.activeSelf)
        {
            m_fireRemainText.gameObject.SetActive(false);
            m_needHideFireText = true;
        }      
    }

    public void showFireRemainShow()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (!m_fireRemainText.gameObject.activeSelf)
        {
            m_fireRemainText.gameObject.SetActive(true);
            m_needHideFireText = false;
        }
    }

    public void updateFirePoint(int currentPoint,int maxPoint)
    {
        // Max is set before value, because Slider clamps value to its current range.
        m_fireSlider.maxValue = maxPoint;
        m_fireSlider.value = currentPoint;
        // Updates the text immediately. RollNumber also calls showFireValue when its roll
        // finishes.
        showFireValue(currentPoint);
    }

    void showFireValue(float currentPoint)
    {
        if (!m_fireRemainText.gameObject.activeSelf)
        {
            m_fireRemainText.gameObject.SetActive(true);
        }
        // Example: 3 gives "3craftsleft".
        m_fireRemainText.text = currentPoint.ToString() + "craftsleft";
    }

    public void updateFirePoint(UpdateFirePointRes res)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (m_needHideFireText)
        {
            return;
        }
        GameGlobal.att_KitchenFirePoint = res.m_firepoint;
        updateFirePoint(res.m_firepoint, res.m_maxFirepoint);
        // At or above the maximum there is no cooldown, so the timer text is disabled.
        if (res.m_firepoint >= res.m_maxFirepoint)
        {
            m_timeText.enabled = false;
            return;
        }
        // Splits the cooldown seconds. Example: 125 gives min 2 and sec 5, shown as "02:5".
        int min = res.m_cdTime / 60;
        int sec = res.m_cdTime - min * 60;
        m_timeText.gameObject.SetActive(true);
        m_timeText.enabled = true;
        m_timeText.text = string.Format("0{0}:{1}", min, sec);
    }

    public void cleanKinchenData()
    {
        
    }

    public void openMakeUI(OneElementInfoSt elmInfo)
    {
        m_makeRoot.gameObject.SetActive(true);
        m_makeRoot.initMakeUI(elmInfo);
    }


    public void closenMakeUI()
    {
        m_makeRoot.gameObject.SetActive(false);
    }


    public Sprite getSpritesByType(ELaoHuJiElementType type)
    {
        if(type == ELaoHuJiElementType.e_none_oet)
        {
            DebugLog.LogWarning("元素类型为空");
            return null;
        }
        // Sprites are indexed by type minus one; e_none_oet is rejected above.
        return m_goodsSprites[((int)type)-1];
    }

    public int getElmCountByType(ELaoHuJiElementType type)
    {
        if (type == ELaoHuJiElementType.e_none_oet)
        {
            DebugLog.LogWarning("元素类型为空");
            return 0;
        }
        return m_goodsRoot.getElmCountByType(type);
    }

    void closeKinchenUI()
    {
        // The fire text is hidden 0.5 seconds later, by a coroutine on this object.
        StartCoroutine(hideWait());
        UIManager.Instance.closeKinchenUI();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_closeUI);
    }

    IEnumerator hideWait()
    {
        yield return new WaitForSeconds(0.5f);
        m_fireRemainText.gameObject.SetActive(false);
    }



    /// <summary>
    /// 测试用
    /// </summary>
    public void testSmooth()
    {
        m_goodsRoot.setSmooth(m_testSmoothSlider.value);
        m_testSmoothText.text = m_testSmoothSlider.value.ToString();
    }

    private void Start()
    {
        m_closeBtn.onClick.AddListener(closeKinchenUI);
        // A finished number roll reuses showFireValue, so the text shows the rolled value.
        m_fireSliderRollNum.m_onFinishRoll = showFireValue;
    }




}
