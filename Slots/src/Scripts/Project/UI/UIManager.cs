/*
 * Central hub that shows, hides and feeds the screen panels, reached through the static Instance
 * set in Awake. Network handlers call the rec methods, which update shared GameGlobal state such
 * as the coin total and the element list and then refresh the panels. Game flow code calls the
 * open and close pairs. Popups that interrupt spinning disable the pull button when they open and
 * restore it when they close, and several closers then run GameController's m_wheelStopNextStep so
 * the interrupted step can go on. Large panel switches show the loading screen first and swap the
 * panels after a half-second coroutine.
 */
using UnityEngine;
using GameDeclare;
using System.Collections.Generic;
using DebugLog_AllPlatform;
using UnityEngine.UI;

/// <summary>
/// UI显示界面管理器.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// 单实例.
    /// </summary>
    public static UIManager Instance { get; private set; }

    /// <summary>
    /// 主界面物体.
    /// </summary>
    [SerializeField]
    private MainUI m_mainUI;

    /// <summary>
    /// 游戏界面物体.
    /// </summary>
    [SerializeField]
    private PlayGameUI m_gamePlayUI;

    /// <summary>
    /// 设置界面物体.
    /// </summary>
    [SerializeField]
    private SettingUI m_settingUI;

    /// <summary>
    /// 商店界面物体.
    /// </summary>
    [SerializeField]
    private ShopUI m_shopUI;

    /// <summary>
    /// 获奖界面.
    /// </summary>
    [SerializeField]
    private ShowRewardsUI m_winRewardsUI;

    /// <summary>
    /// 切换场景Loading界面.
    /// </summary>
    [SerializeField]
    private LoadingUI m_loadingUI;

    /// <summary>
    /// 游戏顶部功能菜单UI.
    /// </summary>
    [SerializeField]
    private TopMenuUI m_topMenuUI;

    /// <summary>
    /// 游戏第一次加载的loading界面.
    /// </summary>
    [SerializeField]
    private FirstLoadingGame m_firstLoaingUI;

    /// <summary>
    /// 断线后弹出的界面.
    /// </summary>
    [SerializeField]
    private DisConnectUI m_disConnectUI;

    /// <summary>
    /// 升级界面.
    /// </summary>
    [SerializeField]
    private UpGradeUI m_upGradeUI;

    /// <summary>
    /// 活动开始之类的弹出界面.
    /// </summary>
    [SerializeField]
    private LittleGameTipUI m_littleGameTipUI;


    /// <summary>
    /// 厨房界面.
    /// </summary>
    [SerializeField]
    private KinchenUI m_kinchenUI;

    /// <summary>
    /// 仓库界面.
    /// </summary>
    [SerializeField]
    private StorageUI m_storageUI;

    /// <summary>
    /// 帮助界面.
    /// </summary>
    [SerializeField]
    private HelpUI m_helpUI;

    /// <summary>
    /// 金币不足界面.
    /// </summary>
    [SerializeField]
    private NotEnoughCoinsUI m_notEnoughCoinsUI;

    /// <summary>
    /// 表现力界面.
    /// </summary>
    [SerializeField]
    private ProducerUI m_producerUI;


    /// <summary>
    /// 仓库按钮.
    /// </summary>
    [SerializeField]
    private StorageIconBtn m_storageIconBtn;

    /// <summary>
    /// Server address input; Start fills it with the current login IP, and changeIP reads it back.
    /// </summary>
    [SerializeField]
    private InputField m_tempIPTestInput;

    /// <summary>
    /// Shown alongside the address input and hidden together with it by changeIP.
    /// </summary>
    [SerializeField]
    private Button m_tempeTestBtn;

    public void changeIP()
    {
        // The new address is stored globally before connecting, so later code that reads
        // att_loginSerIp sees the same server.
        GameGlobal.att_loginSerIp = m_tempIPTestInput.text;
        GameClient.Instance.startClient(GameGlobal.att_loginSerIp, GameGlobal.att_loginSerPort);
        m_tempIPTestInput.gameObject.SetActive(false);
        m_tempeTestBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开游戏界面.
    /// </summary>
    public void openGameUI()
    {
        m_gamePlayUI.gameObject.SetActive(true);
        m_gamePlayUI.initGameUI();
    }

    /// <summary>
    /// 关闭游戏院界面.
    /// </summary>
    public void closeGameUI()
    {
        m_gamePlayUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新免费十轮显示信息.
    /// </summary>
    /// <param name="remainCount"></param>
    /// <param name="totalCount"></param>
    public void updateFreeTenCount(int remainCount, int totalCount)
    {
        m_gamePlayUI.showFreeSpinCounts(remainCount, totalCount);
    }

    /// <summary>
    /// 设置游戏界面转动按键状态.
    /// </summary>
    /// <param name="state"></param>
    public void setPlayGameUIChangeSpinBtnState(PlayGameUI.EPullBtnState state)
    {
        m_gamePlayUI.setPullBtnState(state);
    }

    /// <summary>
    /// 设置转动按钮交互情况.
    /// </summary>
    /// <param name="state"></param>
    public void setPullBtnInteractiveState(bool state)
    {
        m_gamePlayUI.setPullBtnInteractiveState(state);
    }

    /// <summary>
    /// 设置三态的拉杆.
    /// </summary>
    /// <param name="state"></param>
    public void setPullBtnThreeState(PullBtn.EStateDisplay state)
    {
        m_gamePlayUI.reSetPullBtnState(state);
    }

    /// <summary>
    /// 获取当前PullBtnUI的显示状态.
    /// </summary>
    /// <returns>当前PullBtnUI显示的状态.</returns>
    public PullBtn.EStateDisplay getPullLittleGameBeforeState()
    {
        return m_gamePlayUI.getLittleGameBeforeState();
    }

    /// <summary>
    /// 获取转动按键是否是自动.
    /// </summary>
    /// <returns></returns>
    public bool getPullBtnIsAuto()
    {
        return m_gamePlayUI.getIsAutoPour();
    }

    /// <summary>
    /// 表情飞过去.
    /// </summary>
    public void elmFlyFunc()
    {
        m_gamePlayUI.elmFlyFunc();
    }

    /// <summary>
    /// 打开小游戏提示详情界面.
    /// </summary>
    public void openLittleGameTipUI()
    {
        m_littleGameTipUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭小游戏提示详情界面.
    /// </summary>
    public void closeLittleGameTipUI()
    {
        m_littleGameTipUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开小游戏检查提示.
    /// </summary>
    public void openLittleGameCheckTipUI()
    {
        // The tip opens in check mode, and the pull button stays disabled until
        // closeLittleGameCheckTip restores it.
        openLittleGameTipUI();
        m_littleGameTipUI.openLittleGameCheckUI();
        m_gamePlayUI.pullBtnInvalid();
    }

    /// <summary>
    /// 关闭小游戏
    /// </summary>
    public void closeLittleGameCheckTip()
    {
        closeLittleGameTipUI();
        // The pull button is restored here only during free spins.
        if (GameGlobal.att_gameState == SlotsProto.EGameState.e_freeTen_gs)
        {
            m_gamePlayUI.pullBtnRecover();
        }

        // Runs the continuation stored by GameController, if one is set, so it can proceed with
        // its next step after the popup.
        if (GameController.Instance.m_wheelStopNextStep != null)
        {
            GameController.Instance.m_wheelStopNextStep();
        }
    }

    /// <summary>
    /// 完成小游戏.
    /// </summary>
    /// <param name="winCoinsCount"></param>
    public void openFinishLittleGame(int winCoinsCount)
    {
        openLittleGameTipUI();
        m_littleGameTipUI.finishLittleGame(winCoinsCount);
        // Finishing also ends the free-spin display on the game panel before the pull button is
        // disabled.
        m_gamePlayUI.finishFreeTen();
        m_gamePlayUI.pullBtnInvalid();
    }

    public void closeFinishLittleGame()
    {
        // Unlike the check tip, finishing always restores the pull button and then continues
        // GameController's pending step.
        closeLittleGameTipUI();
        m_gamePlayUI.pullBtnRecover();
        if (GameController.Instance.m_wheelStopNextStep != null)
        {
            GameController.Instance.m_wheelStopNextStep();
        }
    }

    /// <summary>
    /// 取消免费十次.
    /// </summary>
    public void openCancelFreeTenTip()
    {
        // TopMenuUI's back button opens this outside the normal state, and continueLittleGame
        // dismisses it and resumes free spins.
        openLittleGameTipUI();
        m_littleGameTipUI.openCancelLittleGameTip();
        m_gamePlayUI.pullBtnInvalid();
    }

    public void continueLittleGame()
    {
        closeLittleGameTipUI();
        if (GameGlobal.att_gameState == SlotsProto.EGameState.e_freeTen_gs)
        {
            m_gamePlayUI.pullBtnRecover();
            // If the reels are idle, the next free spin is requested at once and the lever shows
            // its stop state. If the reels are still rolling, no request is made.
            if (!RollerGroupII.Instance.getIsRolling())
            {
                ClientSample.Instance.pullRodFunc();
                setPullBtnThreeState(PullBtn.EStateDisplay.e_stopDisp);
            }
        }
    }

    /// <summary>
    /// 打开主界面.
    /// </summary>
    public void openMainUI()
    {
        m_mainUI.gameObject.SetActive(true);
        m_topMenuUI.enterMainUI();

        // The storage button is shown each time the main screen opens.
        showStorageIcon();
        
    }

    /// <summary>
    /// 关闭主界面.
    /// </summary>
    public void closeMainUI()
    {
        m_mainUI.gameObject.SetActive(false);
    }

    /// <summary>
    ///查询不同类型的特产Sprite.
    /// </summary>
    /// <param name="type">特产类型.</param>
    /// <returns></returns>
    public Sprite getKinchenElmSprite(SlotsProto.ELaoHuJiElementType type)
    {
        // The kitchen panel owns the element sprites, so UpGradeUI looks up its unlock icons
        // through it.
        return m_kinchenUI.getSpritesByType(type);
    }

    /// <summary>
    /// 查询制作剩下的表情个数.
    /// </summary>
    /// <param name="type">元素类型.</param>
    /// <returns></returns>
    public int getElmCountByType(SlotsProto.ELaoHuJiElementType type)
    {
        return m_kinchenUI.getElmCountByType(type);
    }

    /// <summary>
    /// 打开厨房制作UI界面.
    /// </summary>
    /// <param name="info">特产信息.</param>
    public void openKinchenMakeUI(SlotsProto.OneElementInfoSt info)
    {
        m_kinchenUI.openMakeUI(info);
    }

    /// <summary>
    /// 关闭厨房制作UI界面.
    /// </summary>
    public void closeKinchenMakeUI()
    {
        m_kinchenUI.closenMakeUI();
    }

    /// <summary>
    /// 关闭厨房UI.
    /// </summary>
    public void closeKinchenUI()
    {
        // Clearing the request type means that later element updates only refresh panels that are
        // still open.
        GameGlobal.att_updateElmInfoReqType = EUpdateElmInfoReqType.e_none;
        openLoadingUI();
        StartCoroutine(closeKinchenWait());
    }

    System.Collections.IEnumerator closeKinchenWait()
    {
        // The half-second wait lets the loading screen cover the kitchen before its data is
        // cleared and it is hidden.
        yield return new WaitForSeconds(0.5f);
        m_kinchenUI.cleanKinchenData();
        m_kinchenUI.gameObject.SetActive(false);
        
    }

    /// <summary>
    /// 隐藏仓库按钮.
    /// </summary>
    public void hideStorageIcon()
    {
        m_storageIconBtn.hideStorageBtn();
    }

    /// <summary>
    /// 显示仓库按钮.
    /// </summary>
    public void showStorageIcon()
    {
        m_storageIconBtn.showStorageBtn();
    }

    public void toggleStorageBtnState(bool state)
    {
        m_storageIconBtn.toggleStorageState(state);
    }

    /// <summary>
    /// 打开仓库出售界面.
    /// </summary>
    /// <param name="info"></param>
    public void openStorageSellUI(SlotsProto.OneElementInfoSt info)
    {
        m_storageUI.openSellUI(info);
    }

    /// <summary>
    /// 打开仓库界面.
    /// </summary>
    public void openStorageUI()
    {
        // Nothing is shown without element data. An already open storage is not re-initialised
        // here; recUpdateElementInfo refreshes it instead.
        if (GameGlobal.att_elementInfoList == null ||
            m_storageUI.gameObject.activeSelf)
        {
            return;
        }

        m_storageUI.gameObject.SetActive(true);
        // The kitchen's fire-remaining display is hidden while storage is open, and closeStorageUI
        // shows it again.
        m_kinchenUI.hideFireRemainShow();
        m_storageUI.initStorageUI(GameGlobal.att_elementInfoList);
    }

    /// <summary>
    /// 关闭仓库界面.
    /// </summary>
    public void closeStorageUI()
    {
        // Clearing the request type stops later element updates from reopening storage.
        GameGlobal.att_updateElmInfoReqType = EUpdateElmInfoReqType.e_none;
        m_storageUI.gameObject.SetActive(false);
        m_kinchenUI.showFireRemainShow();
    }

    /// <summary>
    /// 打开设置界面.
    /// </summary>
    public void openSettingUI()
    {
        m_settingUI.gameObject.SetActive(true);
        m_settingUI.initFunc();
    }

    /// <summary>
    /// 关闭设置界面.
    /// </summary>
    public void closeSettingUI()
    {
        m_settingUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开商店界面.
    /// </summary>
    public void openShopUI()
    {
        m_shopUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭商店界面.
    /// </summary>
    public void closeShopUI()
    {
        m_shopUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 商店界面是否打开.
    /// </summary>
    /// <returns></returns>
    public bool getShopUIIsOpen()
    {
        return m_shopUI.gameObject.activeSelf;
    }

    /// <summary>
    /// 打开获奖界面.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="coinsCount"></param>
    public void openWinRewardsUI(EWinRewardsType type, float coinsCount)
    {
        m_winRewardsUI.gameObject.SetActive(true);
        m_winRewardsUI.showWinRewards(type, coinsCount);
    }

    /// <summary>
    /// 关闭获奖界面.
    /// </summary>
    public void closeWinRewardsUI()
    {
        m_winRewardsUI.gameObject.SetActive(false);
        // Closing the reward popup hands control back to GameController's pending next step, as
        // the tip and upgrade popups do.
        if (GameController.Instance.m_wheelStopNextStep != null)
        {
            GameController.Instance.m_wheelStopNextStep();
        }
    }

    /// <summary>
    /// 打开过场加载界面.
    /// </summary>
    public void openLoadingUI()
    {
        m_loadingUI.gameObject.SetActive(true);
        m_loadingUI.openLoadingUI();
    }
    
    /// <summary>
    /// 打开第一次加载游戏界面.
    /// </summary>
    public void openFirstLoadingGameUI()
    {
        m_firstLoaingUI.gameObject.SetActive(true);
        m_firstLoaingUI.startLoading();
    }

    public void notNeedLoading()
    {
        m_firstLoaingUI.notNeedLoading();
    }

    public void closeFirstLoadingGameUI()
    {
        m_firstLoaingUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开功能界面.
    /// </summary>
    public void openTopMenuUI()
    {
        m_topMenuUI.gameObject.SetActive(true);
        m_topMenuUI.enterMainUI();
    }

    /// <summary>
    /// 设置FB相关的头像.
    /// </summary>
    /// <param name="sprite"></param>
    public void setFBProtait(Sprite sprite)
    {
        m_topMenuUI.updateProtait(sprite);
    }

    public void setGuestProtait()
    {
        m_topMenuUI.setGuestProtait();
    }

    /// <summary>
    /// 打开断线界面.
    /// </summary>
    /// <param name="type"></param>
    public void openDisConnectUI(EDisConnectType type)
    {
        // Without a disconnect panel this does nothing, so the pull button keeps its current
        // state.
        if (m_disConnectUI == null)
        {
            return;
        }

        m_disConnectUI.gameObject.SetActive(true);
        m_disConnectUI.initTip(type);
        // Spinning is blocked while disconnected, and closeDisConnectUI re-enables it.
        setPullBtnInteractiveState(false);
    }

    /// <summary>
    /// 关闭断线界面.
    /// </summary>
    public void closeDisConnectUI()
    {
        m_disConnectUI.gameObject.SetActive(false);
        setPullBtnInteractiveState(true);
    }

    System.Collections.IEnumerator waitPullRod()
    {
        yield return new WaitForSeconds(0.5f);
        ClientSample.Instance.pullRodFunc();
    }

    /// <summary>
    /// 打开升级界面.
    /// </summary>
    /// <param name="res"></param>
    public void openUpGradeUI(SlotsProto.ExpUpdateRes res)
    {
        // The pull is disabled, and the experience bar restarts from 0 at the new level toward
        // m_toNextLevelPercent before the popup is filled.
        m_gamePlayUI.pullBtnInvalid();
        m_topMenuUI.expIncreaseUI(res.m_toNextLevelPercent, res.m_level, 0f);
        m_upGradeUI.gameObject.SetActive(true);
        // UpGradeUI credits res.m_rewardCoin when the player collects, not at this point.
        m_upGradeUI.initUpGrade(res);
    }

    /// <summary>
    /// 关闭升级界面.
    /// </summary>
    public void closeUpGradeUI()
    {
        m_gamePlayUI.pullBtnRecover();
        m_upGradeUI.gameObject.SetActive(false);
        if (GameController.Instance.m_wheelStopNextStep != null)
        {
            GameController.Instance.m_wheelStopNextStep();
        }
    }

    /// <summary>
    /// 打开帮助界面.
    /// </summary>
    public void openHelpUI()
    {
        m_helpUI.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// 关闭帮助界面.
    /// </summary>
    public void closeHelpUI()
    {
        m_helpUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开金币不足界面.
    /// </summary>
    public void openNotEnoughCoinsUI()
    {
        m_notEnoughCoinsUI.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭金币不足界面.
    /// </summary>
    public void closeNotEnoughCoinsUI()
    {
        m_notEnoughCoinsUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开表现力界面.
    /// </summary>
    public void openProducerUI()
    {
        m_producerUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭表现力界面.
    /// </summary>
    public void closeProducerUI()
    {
        m_producerUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// 客户端FB登录成功，获得玩家数据，需要更新UI界面信息.
    /// </summary>
    private void onLoginSuccessUI()
    {
        // Runs on the login success event subscribed in Start and refreshes only the coin total.
        changeTotalCoinShow();
    }

    /// <summary>
    /// 关闭游戏界面，回到主界面.
    /// </summary>
    public void leaveGameUI()
    {
        UIManager.Instance.openLoadingUI();
        StartCoroutine(backToMainWait());
    }

    System.Collections.IEnumerator backToMainWait()
    {
        // After the loading screen has shown for half a second, the top bar switches back to the
        // main layout and the game panel is closed behind it.
        yield return new WaitForSeconds(0.5f);

        m_topMenuUI.enterMainUI();
        changeTotalCoinShow();
        UIManager.Instance.openMainUI();
        UIManager.Instance.closeGameUI();
    }

    /// <summary>
    /// 进入游戏界面.
    /// </summary>
    public void enterGameUI()
    {
        UIManager.Instance.openLoadingUI();
        StartCoroutine(enterGameWait());
    }

    System.Collections.IEnumerator enterGameWait()
    {
        yield return new WaitForSeconds(0.5f);
        // The top bar is activated if needed before it switches to the in-game layout, which hides
        // the portrait.
        if (!m_topMenuUI.gameObject.activeSelf)
        {
            m_topMenuUI.gameObject.SetActive(true);
        }
        m_topMenuUI.enterGameUI();
        UIManager.Instance.closeMainUI();
    }

    /// <summary>
    /// 主界面掰杆成功后，改变当获总奖金.
    /// </summary>
    public void changeTotalCoinShow()
    {
        // This only refreshes the text; the shown callers update GameGlobal.att_playerInfo.m_coin
        // first.
        m_topMenuUI.updateCoin();
    }

    /// <summary>
    /// 改变本次主界面掰杆后获奖金额.
    /// </summary>
    /// <param name="coins"></param>
    /// <param name="startCoins"></param>
    public void updatePullResultCoinShow(double coins, float startCoins= 0f)
    {
        m_gamePlayUI.updateGainCoins(coins, startCoins);
    }

    /// <summary>
    /// 处理表现力增加发来的次数.
    /// </summary>
    /// <param name="res"></param>
    public void expUpdateUI(SlotsProto.ExpUpdateRes res)
    {
        // On a level-up the bar first fills to 100% under the previous level number; otherwise it
        // moves to the new percentage. Example: reaching level 6 shows level 5 filling to full,
        // and openUpGradeUI restarts the bar from 0 labelled 6.
        if (res.m_isUpgrade)
        {
            m_topMenuUI.expIncreaseUI(1f, res.m_level-1);
        }
        else
        {
            m_topMenuUI.expIncreaseUI(res.m_toNextLevelPercent, res.m_level);
        }
    }

    public void freeCoinsUpdate(SlotsProto.DrawUpdateRes res)
    {
        m_mainUI.freeCoinsUpdate(res);
    }

    public void freeCoinsCollectSuccess(SlotsProto.DrawRes res)
    {
        m_mainUI.freeCoinsResSuccess(res);
    }

    public void recUpdateElementInfo(SlotsProto.UpdateElementInfoRes res)
    {
        // The element list is stored globally first, so both panels and openStorageUI read the
        // latest data.
        GameGlobal.att_elementInfoList = res.m_elementInfoList;
        // Routing depends on which screen asked for the update. A kitchen or storage request opens
        // that panel if it is closed, while e_none only refreshes panels that are already open.
        switch (GameGlobal.att_updateElmInfoReqType)
        {
            case EUpdateElmInfoReqType.e_kitchenReq:
                if (m_kinchenUI.gameObject.activeSelf)
                {
                    m_kinchenUI.initKinchen(res);
                }
                else
                {
                    // A closed kitchen is opened behind the loading screen after half a second,
                    // through openKinchenUI.
                    openLoadingUI();
                    StartCoroutine(openKinchenUI(res));
                }
                break;
            case EUpdateElmInfoReqType.e_storageReq:
                if (m_storageUI.gameObject.activeSelf)
                {
                    m_storageUI.initStorageUI(GameGlobal.att_elementInfoList);
                }
                else
                {
                    openStorageUI();
                }
                break;
            // With no pending request, both panels are checked independently, so each open one is
            // refreshed.
            case EUpdateElmInfoReqType.e_none:
                if (m_kinchenUI.gameObject.activeSelf)
                {
                    m_kinchenUI.initKinchen(res);
                }

                if (m_storageUI.gameObject.activeSelf)
                {
                    m_storageUI.initStorageUI(GameGlobal.att_elementInfoList);
                }
                break;

        }
    }

    System.Collections.IEnumerator openKinchenUI(SlotsProto.UpdateElementInfoRes res)
    {
        yield return new WaitForSeconds(0.5f);
        // The kitchen is activated after the wait, behind the loading screen, and then filled with
        // the response captured when the coroutine started.
        m_kinchenUI.gameObject.SetActive(true);
        m_kinchenUI.initKinchen(res);
    }

    public void recComposeElmRes(SlotsProto.ComposeElementRes res)
    {
        m_kinchenUI.updateComposeUI(res);
    }

    public void recSellSuccess(SlotsProto.SaleElementRes res)
    {
        // Sale proceeds are added to the shared coin total before the top bar and the sell panel
        // refresh.
        GameGlobal.att_playerInfo.m_coin += res.m_captureCoin;
        UIManager.Instance.changeTotalCoinShow();
        m_storageUI.updateSellUI();
    }

    public void recIpaVerifySuccess(SlotsProto.IpaVerifyRes res)
    {
        // A verified purchase credits m_captureCoin to the shared coin total.
        GameGlobal.att_playerInfo.m_coin += res.m_captureCoin;
        changeTotalCoinShow();
    }

    public void recAdViewSuccess(SlotsProto.AdsViewRes res)
    {
        // Balances the increment made in TopMenuUI.watchAd when an ad finished.
        GameGlobal.att_adReqCount--;

        GameGlobal.att_playerInfo.m_coin += res.m_captureCoin;
        changeTotalCoinShow();
    }

    public void recUpdateFirePoint(SlotsProto.UpdateFirePointRes res)
    {
        m_kinchenUI.updateFirePoint(res);
    }


    void Start()
    {
        m_tempIPTestInput.text = GameGlobal.att_loginSerIp;
        if (PlayerData.GetMusicSetting() == ESoundState.e_open)
        {
            // Main background music starts only when the stored music setting is open.
            AudioMng.Instance.playClipLoopBgm(EAudioClip.e_mainBg, 0f);
        }
        // Each login success refreshes the coin display through onLoginSuccessUI.
        GameNomalLoginMsg.Instance.m_onLoginSuccess += onLoginSuccessUI;
    }

    void Awake()
    {
        // Only the first instance becomes Instance. A later one logs an error and leaves the
        // existing reference in place, but the later object stays alive.
        if ( Instance != null )
        {
            DebugLog.LogError("Instance != null");
            return;
        }
        Instance = this;
    }
}
