/*
 * Main lobby screen with buttons to enter the slots game, open the kitchen and collect free coins.
 * freeCoinsUpdate shows either the collect button with a full-width bar, or a countdown with a bar
 * scaled by the elapsed fraction of the interval. freeCoinsResSuccess adds the drawn coins and
 * resets the bar to empty with the full interval shown. It then spawns a floating text that moves
 * from m_startPos to m_endPos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainUI : MonoBehaviour {

    public Button m_enterSlotsGameBtn;
    public Button m_openKitchenBtn;
    public Text m_remainTimeText;
    public RectTransform m_remainTimeImg;
    public Button m_collectBtn;
    public Text m_gainCoinsTextPrefab;

    /// <summary>
    /// Interval from the last update, reused to show the full wait after collecting.
    /// </summary>
    private float m_totalWaitTime;
    private const float cm_timeImgMinWidth = 228;
    private const float cm_timeImgHeight = 32;
    private Vector3 m_startPos = new Vector3(246f, -284f, 0);
    /// <summary>
    /// The floating text rises 18.4 units from the start to the end position.
    /// </summary>
    private Vector3 m_endPos = new Vector3(246f, -265.6f, 0);

    public void freeCoinsUpdate(SlotsProto.DrawUpdateRes res)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        m_totalWaitTime = res.m_intervalSec;
        if (res.m_isCanDraw)
        {
            m_collectBtn.gameObject.SetActive(true);
            m_remainTimeText.enabled = false;
            m_remainTimeImg.sizeDelta = new Vector2(cm_timeImgMinWidth, cm_timeImgHeight);
        }
        else
        {
           
            m_collectBtn.gameObject.SetActive(false);
            m_remainTimeText.enabled = true;
            // Example: 3725 seconds gives hour 1, min 2, sec 5, shown as "01:2:5".
            int hour = (int)(res.m_remainSec / 3600);
            int min = (int)((res.m_remainSec - hour * 3600) / 60);
            int sec = (int)(res.m_remainSec - hour * 3600 - min * 60);
            m_remainTimeText.text = string.Format("0{0}:{1}:{2}", hour, min, sec);
            float wait = res.m_intervalSec - res.m_remainSec;
            // Fraction of the interval already waited. Example: interval 3600 with 900 remaining
            // gives 0.75, a width of 171.
            float waitPro = wait / res.m_intervalSec;
            m_remainTimeImg.sizeDelta = new Vector2(cm_timeImgMinWidth * waitPro, cm_timeImgHeight);
        }
    }

    public void freeCoinsResSuccess(SlotsProto.DrawRes res)
    {
        m_collectBtn.gameObject.SetActive(false);
        m_remainTimeText.enabled = true;
        int hour = (int)(m_totalWaitTime / 3600);
        int min = (int)((m_totalWaitTime - hour * 3600) / 60);
        // Shows only hours and minutes. Example: 7200 gives "02:0".
        m_remainTimeText.text = string.Format("0{0}:{1}", hour, min);
        m_remainTimeImg.sizeDelta = new Vector2(0, cm_timeImgHeight);
        GameGlobal.att_playerInfo.m_coin += res.m_drawCoin;
        UIManager.Instance.changeTotalCoinShow();
        creatGainCoinsObj();
    }

    private void creatGainCoinsObj()
    {
        Text gainCoinsText = Instantiate(m_gainCoinsTextPrefab);
        // SetParent keeps the world transform by default, hence the scale reset and explicit
        // anchored position.
        gainCoinsText.transform.SetParent(transform);
        gainCoinsText.transform.localScale = UnityEngine.Vector3.one;
        gainCoinsText.rectTransform.anchoredPosition = m_startPos;
        gainCoinsText.gameObject.SetActive(true);
        List<FlyTestPathData> flyPath = new List<FlyTestPathData>();
        FlyTestPathData item = new FlyTestPathData();
        // A single-step path taking 0.2 seconds to reach m_endPos.
        item.m_flyTime = 0.2f;
        item.m_targetPos = m_endPos;
        flyPath.Add(item);
        gainCoinsText.gameObject.AddComponent<FlyTest>().initFlyPath(m_startPos, flyPath, true);
    }

    void reqFreeCoins()
    {
        ClientSample.Instance.drawReq();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_freeCoins);
    }

    void enterSlotsGame()
    {
        ClientSample.Instance.enterGameFunc();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }

    void openKitchenUI()
    {
        // The request type is stored in GameGlobal before the request is sent.
        GameGlobal.att_updateElmInfoReqType = EUpdateElmInfoReqType.e_kitchenReq;
        ClientSample.Instance.updateElementInfoReq();
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_clickBtn);
    }


    private void Start()
    {
        m_enterSlotsGameBtn.onClick.AddListener(enterSlotsGame);
        m_collectBtn.onClick.AddListener(reqFreeCoins);
        m_openKitchenBtn.onClick.AddListener(openKitchenUI);
    }

    private void Update()
    {
        // Space spawns the floating text without any collect request.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            creatGainCoinsObj();
        }
    }

}
