/*
 * Runs one slot-machine session in the scene. enterGame loads the bet steps and spawns the reel
 * group, the bet methods step through that list, and startPull spins the reels. setPullResValue
 * stores the server's pull response, and onWheelStop then flies energy effects, draws winning
 * lines and starts the post-spin chain. The next step of that chain is held in
 * m_wheelStopNextStep, which judgeUpgrade, judgeTenFreeAndWheelGame and the bonus handlers keep
 * reassigning, and which showWinRewards and judgeUpgrade invoke to continue. Shared state (player
 * info, energy, att_gameState) sits in GameGlobal, and leaveGame resets it along with this
 * object's fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SlotsProto;
using DebugLog_AllPlatform;

/// <summary>
/// Scene singleton: Instance is assigned in Awake, and the login code and the reel callbacks reach
/// the controller through it.
/// </summary>
public class GameController : MonoBehaviour
{
    public GameObject m_rollerPrefab;
    public WheelGame m_wheelGameObj;
    public GameObject m_energyEffectObj;
    RollerGroupII m_rollerGroupGo;
    public System.Action<double> m_onCoinValueChange;
    /// <summary>
    /// Next step of the post-spin chain. It moves between judgeUpgrade, judgeTenFreeAndWheelGame,
    /// startFreeTen, startWheelGame and the finish handlers, and is set to null when a bonus
    /// finishes or on leaveGame.
    /// </summary>
    public System.Action m_wheelStopNextStep;
    GameObject m_lineParent;
    [SerializeField]
    GameObject m_lineObjPrefab;
    [SerializeField]
    List<Material> m_lineMatList;

    //当前的筹码数量
    double m_pullCount = 0f;
    /// <summary>
    /// Index into m_limitInfo.m_pourValueList that matches m_pullCount; the bet methods keep it
    /// between 0 and Count - 1.
    /// </summary>
    int m_currentStepIndex = 0;

    /// <summary>
    /// Latest pull response, null until setPullResValue first runs; most getters and the show
    /// methods read it directly, so they need a pull to have happened first.
    /// </summary>
    LaohujiPlayerPullRodRes m_pullRes = null;
    LaoHuJiPourLimitInfoSt m_limitInfo = null;
    ExpUpdateRes m_expUpdateRes = null;
    /// <summary>
    /// True while a level-up popup has interrupted auto play; judgeTenFreeAndWheelGame uses it to
    /// restart pulling through pullRodWait.
    /// </summary>
    bool m_isUpgradePauseAuto = false;
    /// <summary>
    /// Gates getCurrentPullCount, startPull and onWheelStop, so late reel callbacks after leaveGame
    /// do nothing.
    /// </summary>
    bool m_isEnterGame = false;

    const int cm_totalFreeTenCount = 10;
    /// <summary>
    /// -1 means not in free-ten mode; entering free-ten sets it to cm_totalFreeTenCount and each
    /// free spin lowers it.
    /// </summary>
    int m_remainFreeTenCount = -1;
    /// <summary>
    /// Running coin total of the current free-ten bonus, reset to 0 on entry and in
    /// finishWheelGame's counterpart finishFreeTen.
    /// </summary>
    int m_freeTenTotalCoins = -1;

    /// <summary>
    /// Wheel-bonus payout, set by setPullResValue when the response has no round result, shown by
    /// openfinishWheelGameUI and cleared by finishWheelGame.
    /// </summary>
    int m_wheelGameGainCoins = 0;


    public static GameController Instance
    {
        get;
        private set;
    }


    /// <summary>
    /// Starts every session at the lowest bet, entry 0, so m_pourValueList must be non-empty. Too
    /// few coins only logs a warning and does not block entry.
    /// </summary>
    public void enterGame(LaoHuJiPourLimitInfoSt limitInfo)
    {
        m_limitInfo = limitInfo;
        m_pullCount = m_limitInfo.m_pourValueList[0];
        m_currentStepIndex = 0;
        m_isEnterGame = true;
        m_wheelGameGainCoins = 0;
        StartCoroutine(creatRollGroupObj());

        if (GameGlobal.att_playerInfo.m_coin < m_pullCount)
        {
            Debug.LogWarning("玩家金钱少于最小筹码");
        }
    }
    

    /// <summary>
    /// Reuses the reel group if it still exists, hooks the stop and max-speed callbacks, then
    /// restores state from GameGlobal.att_gameState. Free-ten resumes only when the reels are idle
    /// and the remaining count lies in 0..9; wheel and none states clear the free-ten count.
    /// </summary>
    IEnumerator creatRollGroupObj()
    {
        //属性脚本Init要在游戏场景OnEnable()之前，此时停个0.5秒解耦
        yield return new WaitForSeconds(0.5f);

        if (m_rollerGroupGo == null)
        {
            m_rollerGroupGo = GameObject.Instantiate(m_rollerPrefab).GetComponent<RollerGroupII>();
        }
        // Callbacks go through the static RollerGroupII.Instance, not m_rollerGroupGo.
        RollerGroupII.Instance.att_dlgAllWheelArrivalTarget = onWheelStop;
        RollerGroupII.Instance.att_dlgAllWheelArrivalMaxSpeed = onArrivalMaxSpeedOfWheel;
        UIManager.Instance.openGameUI();


        /* 游戏内容恢复状态 */
        RollerGroupII.Instance.setEnergyProgress(GameGlobal.att_speicalPointSt);
        switch (GameGlobal.att_gameState)
        {
            case EGameState.e_freeTen_gs:
                if (!RollerGroupII.Instance.getIsRolling() && m_remainFreeTenCount >= 0 && m_remainFreeTenCount < cm_totalFreeTenCount)
                {
                    startFreeTen();
                }
                break;
            case EGameState.e_wheel_gs:
                m_remainFreeTenCount = -1;
                break;
            case EGameState.e_none_gs:
                m_remainFreeTenCount = -1;
                UIManager.Instance.setPullBtnThreeState(UIManager.Instance.getPullLittleGameBeforeState());
                break;
        }
    }

    /// <summary>
    /// Clears all session fields and global game state at once, but the reel group and lines are
    /// torn down only after the 0.5 s delay in cleanObjWait.
    /// </summary>
    public void leaveGame()
    {
        m_pullCount = 0f;
        m_limitInfo = null;
        m_pullRes = null;
        m_expUpdateRes = null;
        m_wheelStopNextStep = null;
        m_isEnterGame = false;
        m_isUpgradePauseAuto = false;
        GameGlobal.att_gameState = EGameState.e_none_gs;
        m_remainFreeTenCount = -1;
        /* 游戏声音非残留 */
        AudioMng.Instance.tempStopSound();
        AudioMng.Instance.toggleMainAudio(GameDeclare.ESoundState.e_open);


        StartCoroutine(cleanObjWait());
    }

    /// <summary>
    /// 销毁游戏场景物体
    /// </summary>
    IEnumerator cleanObjWait()
    {
        // Uses the same 0.5 s delay as creatRollGroupObj before destroying the reel group,
        // removing lines and effects and hiding the wheel game.
        yield return new WaitForSeconds(0.5f);

        if (m_rollerGroupGo != null)
        {
            GameObject.Destroy(m_rollerGroupGo.gameObject);
            m_rollerGroupGo = null;
        }

        cleanAllLine();
        hideSurface();
        UIManager.Instance.setPlayGameUIChangeSpinBtnState(PlayGameUI.EPullBtnState.e_rollable);
        m_wheelGameObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新拉杆范围
    /// </summary>
    void updatePullLimit()
    {
        // Takes the bet list from the pull response; m_pullCount is left unchanged here. Example:
        // step index 4 and a new list of 3 values gives index 2 after the clamp below.
        m_limitInfo = m_pullRes.m_pourLimitInfo;
        // 新区间变短时，步进落回区间内
        m_currentStepIndex = Mathf.Min(m_currentStepIndex, m_limitInfo.m_pourValueList.Count - 1);
    }

    /// <summary>
    /// Stores a level-up response for judgeUpgrade, which clears it after opening the popup so it
    /// is shown only once.
    /// </summary>
    public void setIsNeedUpGrade(ExpUpdateRes res)
    {
        m_expUpdateRes = res;
    }

    #region 游戏结果数据以及父层接口
    public LaoHuJiRoundResultSt getLaohujiRoundResult()
    {
        return m_pullRes.m_roundResult;
    }
    public EGameState getPullResGameState()
    {
        return m_pullRes.m_gameState;
    }
    /// <summary>
    /// Returns a new list, so callers can change it without touching m_pullRes; returns null before
    /// any pull.
    /// </summary>
    public List<ElementAndCountSt> getLaohujiPullResElmInfoList()
    {
        if (m_pullRes == null)
        {
            return null;
        }

        return new List<ElementAndCountSt>(m_pullRes.m_collectElementList);
    }
    #endregion


    /// <summary>
    /// Returns 0 outside a game instead of the stale bet.
    /// </summary>
    public double getCurrentPullCount()
    {
        if (!m_isEnterGame)
        {
            DebugLog.LogError("不在游戏中却请求当前筹码");
            return 0f;
        }

        return m_pullCount;
    }
    /// <summary>
    /// Stays put once the bet equals the last list value, otherwise moves one step up. Example:
    /// list [10, 20, 50] at index 1 goes to index 2 and returns 50; the next call sees 50 &gt;= 50
    /// and returns 50 again.
    /// </summary>
    public double addPullCount()
    {
        if (m_pullCount >= m_limitInfo.m_pourValueList[m_limitInfo.m_pourValueList.Count - 1])
        {
            return m_pullCount;
        }
        m_currentStepIndex++;

        // 越界后
        if (m_currentStepIndex >= m_limitInfo.m_pourValueList.Count)
        {
            m_currentStepIndex = m_limitInfo.m_pourValueList.Count - 1;
        }
        m_pullCount = m_limitInfo.m_pourValueList[m_currentStepIndex];

        return m_pullCount;
    }

    /// <summary>
    /// Mirror of addPullCount: stays at the first value, otherwise steps down one index, with the
    /// index clamped at 0.
    /// </summary>
    public double reducePullCount()
    {
        if (m_pullCount <= m_limitInfo.m_pourValueList[0])
        {
            return m_pullCount;
        }

        m_currentStepIndex--;

        // 越界后
        if (m_currentStepIndex < 0)
        {
            m_currentStepIndex = 0;
        }

        m_pullCount = m_limitInfo.m_pourValueList[m_currentStepIndex];

        return m_pullCount;
    }
    /// <summary>
    /// Jumps straight to the last step, keeping the index and the bet in line.
    /// </summary>
    public double maxPullCount()
    {
        m_currentStepIndex = m_limitInfo.m_pourValueList.Count - 1;
        m_pullCount = m_limitInfo.m_pourValueList[m_limitInfo.m_pourValueList.Count - 1];

        return m_pullCount;
    }


    /// <summary>
    /// Refuses to spin outside a game or when RollerGroupII.ValidateRoundResult rejects the result.
    /// The old lines are removed and m_lineQuadList is replaced, so showGameLine fills it with this
    /// round's quads only.
    /// </summary>
    public void startPull(LaoHuJiRoundResultSt result)
    {
        if (!m_isEnterGame)
        {
            DebugLog.LogError("不在游戏中却转动转盘");
            return;
        }

        if (!RollerGroupII.ValidateRoundResult(result))
        {
            return;
        }

        //清除上次
        cleanAllLine();
        hideSurface();

        //重置列表
        m_lineQuadList = new List<LineQuad>();

        //开始旋转
        RollerGroupII.Instance.startAllWheel(result);


        // 声音处理
        AudioMng.Instance.toggleMainAudio(GameDeclare.ESoundState.e_close);
        AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_slotsStartRoll);
    }

    #region show处理
    /// <summary>
    /// Two paths. A null round result is a wheel-bonus settlement: it stores the payout, syncs the
    /// player and passes the coins to the wheel, leaving m_pullRes as it was. Otherwise, outside
    /// free-ten, the bet is subtracted and shown at once, then att_playerInfo is replaced by the
    /// server's copy.
    /// </summary>
    public void setPullResValue(LaohujiPlayerPullRodRes res)
    {
        if (res.m_roundResult == null)
        {
            //小游戏结算金额
            m_wheelGameGainCoins = (int)res.m_wheelGameCoin;
            GameGlobal.att_playerInfo = res.m_gameSyncInfo.m_playerDataOwner;

            m_wheelGameObj.wheelCoins(res.m_wheelGameCoin);

            return;
        }

        if (GameGlobal.att_gameState != EGameState.e_freeTen_gs)
        {
            GameGlobal.att_playerInfo.m_coin -= m_pullCount;
            
            UIManager.Instance.changeTotalCoinShow();
        }

        m_pullRes = res;

        GameGlobal.att_playerInfo = m_pullRes.m_gameSyncInfo.m_playerDataOwner;
        //根据存量获取步进对应的区间
        updatePullLimit();
    }


    /// <summary>
    /// Shows coinChange + pourCoin as the round result outside free-ten; free-ten totals are shown
    /// by judgeTenFreeAndWheelGame instead.
    /// </summary>
    public void showGameResult()
    {
        if (GameGlobal.att_gameState != EGameState.e_freeTen_gs)
        {
            UIManager.Instance.changeTotalCoinShow();

            UIManager.Instance.updatePullResultCoinShow(m_pullRes.m_coinChange + m_pullRes.m_pourCoin, 0f);
        }
    }

    IEnumerator hideRewardsWait(float time)
    {
        yield return new WaitForSeconds(time);

        UIManager.Instance.closeWinRewardsUI();
    }
    #endregion show处理


    #region 飞屏幕元素 能量变化
    /// <summary>
    /// Does nothing during free-ten. For each wheel's three visible cells, every e_liandao_lhj
    /// symbol flies an effect to m_energyEndPos. The energy bar is set after energyIncreaseWait, so
    /// it fills as the effects arrive.
    /// </summary>
    public void gameEnergyAdd()
    {
        if (GameGlobal.att_gameState == EGameState.e_freeTen_gs)
        {
            return;
        }

        // 改变能量（能量列表和放大层次数）
        for (int row = 0; row < m_pullRes.m_roundResult.m_wheelResList.Count; row++)
        {
            for (int index = 0; index < m_pullRes.m_roundResult.m_wheelResList[row].m_wheelStyleThree.Count; index++)
            {
                //屏幕相应飞一个能量效果出来
                if (m_pullRes.m_roundResult.m_wheelResList[row].m_wheelStyleThree[index] == ELaoHuJiWheelStyle.e_liandao_lhj)
                {
                    energyFly(ShowWheelStyleEffect.Instance.getPosByRow(row, index), m_energyEndPos);
                }
            }
        }

        //统一更新能量条
        GameGlobal.att_speicalPointSt = m_pullRes.m_speicalPointInfo;
        StartCoroutine(energyIncreaseWait());
    }

    void energyFly(Vector3 startPos, Vector3 endPos)
    {
        // The effect is parented under the controller, placed 25 units lower on z than the cell,
        // and moved by a FlyToOnePlace added at runtime, given 1.5 to match the wait in
        // energyIncreaseWait.
        GameObject energyFlyObj = Instantiate(m_energyEffectObj);
        energyFlyObj.transform.SetParent(transform);
        energyFlyObj.transform.position = startPos + new Vector3(0, 0, -25);
        energyFlyObj.transform.localScale = Vector3.one;
        energyFlyObj.SetActive(true);

        FlyToOnePlace tempTo = energyFlyObj.AddComponent<FlyToOnePlace>();
        tempTo.initFunc(energyFlyObj.transform.position, endPos, 1.5f);
    }

    IEnumerator energyIncreaseWait()
    {
        // 同飞屏幕元素 时间
        yield return new WaitForSeconds(1.5f);

        m_rollerGroupGo.setEnergyProgress(m_pullRes.m_speicalPointInfo);
    }
    #endregion 飞屏幕元素 能量变化


    #region lineROLL，与WheelGame分离
    Vector3 m_lineStartPos = new Vector3(-1.32f, -0.14f, -10f);
    List<LineQuad> m_lineQuadList = new List<LineQuad>();
    /// <summary>
    /// Returns early with no winning lines. LineRoot is created lazily because cleanAllLine
    /// destroys it every round. One quad is built per goal, each 0.5 further along -z, and quads
    /// are appended in goal order.
    /// </summary>
    public void showGameLine()
    {
        int goalCount = m_pullRes.m_roundResult.m_goalInfoList.Count;
        if (goalCount == 0)
        {
            DebugLog.Log("没有中奖");
            return;
        }

        //creat lineroot obj
        if (m_lineParent == null)
        {
            GameObject lineRootGameObject = new GameObject("LineRoot");
            lineRootGameObject.transform.SetParent(transform);
            lineRootGameObject.transform.localPosition = Vector3.zero;
            lineRootGameObject.transform.localScale = Vector3.one;
            m_lineParent = lineRootGameObject;
        }

        Vector3 creatLinePos = m_lineStartPos;
        for (int i = 0; i < goalCount; i++)
        {
            // Later goals use later line sounds, capped at e_lineSound_max; the third goal (i = 2)
            // plays e_lineSound_three + 2.
            int lineAudioIndex = (int)GameDeclare.EAudioClip.e_lineSound_three + i;
            if (lineAudioIndex >= (int)GameDeclare.EAudioClip.e_lineSound_max)
            {
                lineAudioIndex = (int)GameDeclare.EAudioClip.e_lineSound_max;
            }
            StartCoroutine(playLineSoundWait((GameDeclare.EAudioClip)lineAudioIndex));

            creatLineQuad(m_pullRes.m_roundResult.m_goalInfoList[i].m_lineIndex, creatLinePos);
            creatLinePos += new Vector3(0, 0, -0.5f);
        }


        if (goalCount == 0)
        {
            return;
        }

        
        // Pairs quads with goals by position. This holds because startPull reset m_lineQuadList
        // and creatLineQuad appends even when the material index is bad.
        int lineQuadIndex = 0;
        foreach (LaoHuJiSingleLineGoalInfoSt info in m_pullRes.m_roundResult.m_goalInfoList)
        {
            //先根据中奖格数初始化名称
            if (info.m_goalPosList.Count >= 3)
            {
                m_lineQuadList[lineQuadIndex].setValuableSpine(info.m_goalPosList);
            }
            else
            {
                DebugLog.LogWarning("一条线上中的花色个数 < 3");
            }

            lineQuadIndex++;
        }
    }

    IEnumerator playLineSoundWait(GameDeclare.EAudioClip clip)
    {
        // Delays each line sound by 0.1 s after showGameLine queues it.
        yield return new WaitForSeconds(0.1f);
        AudioMng.Instance.playClipOnceEffect(clip);
    }

    //结果显示
    public void showSufaceResult()
    {
        showSurfaceResult(m_pullRes.m_roundResult.m_goalInfoList);
    }

    /// <summary>
    /// Popup tier is chosen from the win as a multiple of the bet. Example: bet 100 and win 1200 is
    /// below 1500 but at least 1000, so mega win. Any tier popup or a five-of-a-kind line returns
    /// without invoking m_wheelStopNextStep; only when neither applies is the next step called
    /// here.
    /// </summary>
    public void showWinRewards()
    {
        double winSum = m_pullRes.m_coinChange + m_pullRes.m_pourCoin;
        if (winSum > 0f)
        {
            AudioMng.Instance.playClipOnceEffect(GameDeclare.EAudioClip.e_zhongjiang);
        }

        //执行小游戏检测之前，先检测winRes要不要弹出大赢家
        if (winSum >= m_pullCount * 15f)
        {
            UIManager.Instance.openWinRewardsUI(GameDeclare.EWinRewardsType.e_surperWin, (float)winSum);
            return;
        }
        else if (winSum >= m_pullCount * 10f)
        {
            UIManager.Instance.openWinRewardsUI(GameDeclare.EWinRewardsType.e_megaWin, (float)winSum);
            return;
        }
        else if(winSum >= m_pullCount * 5f)
        {
            UIManager.Instance.openWinRewardsUI(GameDeclare.EWinRewardsType.e_bigWin, (float)winSum);
            return;
        }

        //满5个优先于大奖
        if (m_lineQuadList.Count != 0)
        {
            for (int i = 0; i < m_lineQuadList.Count; i++)
            {
                if (m_lineQuadList[i].getGoalCount() == 5)
                {
                    UIManager.Instance.openWinRewardsUI(GameDeclare.EWinRewardsType.e_fiveOfKind, 0f);
                    return;
                }
            }
        }

        if(m_wheelStopNextStep != null)
        {
            m_wheelStopNextStep();
        }
        else
        {
            DebugLog.LogWarning("------ GameController: big win 之后没有下一步操作");
        }
    }

    public const float cm_carouselWaitTime = 2f;
    public const float cm_eachLinePlayTime = 2f;
    /// <summary>
    /// 展示线
    /// </summary>
    /// <param name="goalInfoList"></param>
    void showSurfaceResult(List<LaoHuJiSingleLineGoalInfoSt> goalInfoList)
    {
        StartCoroutine(carouselLine());
    }
    public const float cm_showWinRewardsTime = 2.5f;
    /// <summary>
    /// Hides every line, shows each for cm_eachLinePlayTime, and after the last one sets i to -1 so
    /// the loop wraps and cycles on. Once cleanAllLine destroys the quads, the entries compare as
    /// null under Unity's rules, no wrap happens and the coroutine ends.
    /// </summary>
    IEnumerator carouselLine()
    {
        //隐藏所有line，激活有中奖的line，轮播
        if (m_lineQuadList.Count != 0)
        {
            for (int i = 0; i < m_lineQuadList.Count; i++)
            {
                m_lineQuadList[i].gameObject.SetActive(false);
            }

            //轮播中奖线，多个时
            for (int i = 0; i < m_lineQuadList.Count; i++)
            {
                if (m_lineQuadList[i] != null)
                {
                    m_lineQuadList[i].showLineAndSpine();

                    yield return new WaitForSeconds(cm_eachLinePlayTime);

                    if (m_lineQuadList.Count != 0 && m_lineQuadList[i] != null)
                    {
                        m_lineQuadList[i].hideLineAndSpine();

                        if (i == m_lineQuadList.Count - 1)
                        {
                            i = -1;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Skips effect cleanup while the controller's GameObject is inactive.
    /// </summary>
    public void hideSurface()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        ShowWheelStyleEffect.Instance.cleanEffect();
    }
    public void cleanAllLine()
    {
        // Destroying the parent removes every quad with it; m_lineParent then reads as null, so
        // showGameLine builds a new root.
        GameObject.Destroy(m_lineParent);
    }
    /// <summary>
    /// The quad joins m_lineQuadList before the index check, so a bad index keeps the list aligned
    /// with the goals but leaves the prefab's material and name.
    /// </summary>
    void creatLineQuad(int index, Vector3 pos)
    {
        GameObject obj = Instantiate(m_lineObjPrefab);
        obj.transform.SetParent(m_lineParent.transform);

        LineQuad quad = obj.AddComponent<LineQuad>();
        quad.initLineQuad(index);
        obj.SetActive(true);
        m_lineQuadList.Add(quad);
        obj.transform.position = pos;

        if (index < 0 || index > m_lineMatList.Count - 1)
        {
            DebugLog.LogError("index < 0 || index > m_lineMatList.Count - 1");
            return;
        }
        obj.GetComponent<MeshRenderer>().material = m_lineMatList[index];
        obj.name = "Line_" + index;
    }
    #endregion lineROLL，与WheelGame分离


    /// <summary>
    /// Ignored after leaveGame. Energy, chip tips, the spin button and line display run first. Auto
    /// play and free-ten skip the win popups and go straight to judgeUpgrade, while manual play
    /// shows the popups with judgeUpgrade queued as the next step.
    /// </summary>
    void onWheelStop()
    {
        if (!m_isEnterGame)
        {
            return;
        }

        /* 能量改变*/
        gameEnergyAdd();

        /* 增加筹码弹出tips */
        UIManager.Instance.elmFlyFunc();

        /* 转动按钮 */
        UIManager.Instance.setPlayGameUIChangeSpinBtnState(PlayGameUI.EPullBtnState.e_rollable);

        /* 声音操作 */
        AudioMng.Instance.tempStopSound();

        DebugLog.Log("可以再拉");

        /* 线旋上去 */
        /* 赢钱效果 */
        showGameLine();
        showGameResult();
        if (UIManager.Instance.getPullBtnIsAuto() || GameGlobal.att_gameState == EGameState.e_freeTen_gs)
        {
            autoShowFunc();
        }
        else
        {
            normalShowFunc();
            AudioMng.Instance.toggleMainAudio(GameDeclare.ESoundState.e_open);
        }
    }

    void autoShowFunc()
    {
        judgeUpgrade();
    }



    /// <summary>
    /// The next step is set to judgeTenFreeAndWheelGame before anything else, so a level-up popup
    /// leaves it waiting. With no stored level-up response, or no upgrade in it, the check runs at
    /// once; an upgrade pauses auto and shows the popup.
    /// </summary>
    private void judgeUpgrade()
    {
        m_wheelStopNextStep = judgeTenFreeAndWheelGame;

        if (m_expUpdateRes == null)
        {
            DebugLog.LogWarning("expUpGradeRes is null");
            judgeTenFreeAndWheelGame();
            return;
        }

        if (m_expUpdateRes.m_isUpgrade)
        {
            m_isUpgradePauseAuto = true;
            UIManager.Instance.setPullBtnThreeState(PullBtn.EStateDisplay.e_startDisp);
            UIManager.Instance.openUpGradeUI(m_expUpdateRes);
            m_expUpdateRes = null;
        }
        else
        {
            m_isUpgradePauseAuto = false;
            m_wheelStopNextStep();
        }
    }
    

    /// <summary>
    /// Compares the server's next state with the current global state. On entering free-ten, the
    /// count is set to 10, startFreeTen is queued and the pull button switches. In later free spins
    /// the running total is shown before it is added: total 300 with coinChange 50 shows 350 over
    /// 300, then becomes 350.
    /// </summary>
    void judgeTenFreeAndWheelGame()
    {
        switch (m_pullRes.m_gameState)
        {
            case EGameState.e_freeTen_gs:
                DebugLog.Log("十连... 剩余：" + m_remainFreeTenCount);
                if (GameGlobal.att_gameState != EGameState.e_freeTen_gs)
                {

                    GameGlobal.att_gameState = EGameState.e_freeTen_gs;

                    m_remainFreeTenCount = cm_totalFreeTenCount;
                    m_freeTenTotalCoins = 0;
                    DebugLog.Log("十连... 开始：" + m_remainFreeTenCount);
                    m_wheelStopNextStep = startFreeTen;

                    UIManager.Instance.setPullBtnThreeState(PullBtn.EStateDisplay.e_freeTenDisp);
                    UIManager.Instance.openLittleGameCheckTipUI();
                }
                else
                {
                    if (m_remainFreeTenCount > 0)
                    {
                        m_remainFreeTenCount--;
                        UIManager.Instance.updateFreeTenCount(m_remainFreeTenCount, cm_totalFreeTenCount);
                        UIManager.Instance.updatePullResultCoinShow(m_freeTenTotalCoins + (float)m_pullRes.m_coinChange, m_freeTenTotalCoins);
                        m_freeTenTotalCoins += (int)m_pullRes.m_coinChange;
                    }
                    else
                    {
                        DebugLog.LogWarning("次数已经为0，但是还是free ten状态");
                    }
                }
                break;

            // Wheel bonus: startWheelGame is queued and the pull button is disabled until
            // finishWheelGame.
            case EGameState.e_wheel_gs:
                DebugLog.Log("转盘----------");
                m_wheelStopNextStep = startWheelGame;

                GameGlobal.att_gameState = EGameState.e_wheel_gs;
                UIManager.Instance.openLittleGameCheckTipUI();
                UIManager.Instance.setPullBtnInteractiveState(false);
                break;
            // After free-ten the last spin's coins are added and finishFreeTen is queued; after
            // the wheel only the state is reset. In normal manual play the line carousel starts,
            // and auto play resumes here only if a level-up had paused it and the reels are idle.
            case EGameState.e_none_gs:
                if (GameGlobal.att_gameState == EGameState.e_freeTen_gs)
                {
                    GameGlobal.att_gameState = EGameState.e_none_gs;
                    m_wheelStopNextStep = finishFreeTen;

                    m_remainFreeTenCount = -1;
                    m_freeTenTotalCoins += (int)m_pullRes.m_coinChange;
                    UIManager.Instance.openFinishLittleGame(m_freeTenTotalCoins);
                }
                else if(GameGlobal.att_gameState == EGameState.e_wheel_gs)
                {
                    GameGlobal.att_gameState = EGameState.e_none_gs;
                }
                else
                {
                    if (!UIManager.Instance.getPullBtnIsAuto())
                    {
                        showSufaceResult();
                        AudioMng.Instance.toggleMainAudio(GameDeclare.ESoundState.e_open);
                    }
                    else if(m_isUpgradePauseAuto && !RollerGroupII.Instance.getIsRolling())
                    {
                        StartCoroutine(pullRodWait());
                    }
                }
                break;
        }
    }


    IEnumerator pullRodWait()
    {
        // Waits 0.5 s, restores the auto display, pulls again and clears the upgrade pause.
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.setPullBtnThreeState(PullBtn.EStateDisplay.e_autoDisp);
        ClientSample.Instance.pullRodFunc();
        m_isUpgradePauseAuto = false;
    }

    /// <summary>
    /// Refreshes coins and clears the chain. It pulls again if the button was in auto before the
    /// bonus, then restores that earlier button state.
    /// </summary>
    void finishFreeTen()
    {
        UIManager.Instance.changeTotalCoinShow();

        m_freeTenTotalCoins = 0;
        DebugLog.Log("十连结束");

        m_wheelStopNextStep = null;

        if(UIManager.Instance.getPullLittleGameBeforeState() == PullBtn.EStateDisplay.e_autoDisp)
        {
            ClientSample.Instance.pullRodFunc();
        }
        UIManager.Instance.setPullBtnThreeState(UIManager.Instance.getPullLittleGameBeforeState());
    }

    void normalShowFunc()
    {
        // Queues judgeUpgrade so the chain continues once showWinRewards calls it or its popups
        // are done.
        m_wheelStopNextStep = judgeUpgrade;

        //展示大赢家等
        showWinRewards();
    }


    void startFreeTen()
    {
        StartCoroutine(freetenWait());
    }
    /// <summary>
    /// Each free spin waits 0.5 s, lowers the remaining count, shows it and requests the next pull.
    /// </summary>
    IEnumerator freetenWait()
    {
        yield return new WaitForSeconds(0.5f);
        m_remainFreeTenCount--;
        UIManager.Instance.updateFreeTenCount(m_remainFreeTenCount, cm_totalFreeTenCount);
        ClientSample.Instance.pullRodFunc();
        UIManager.Instance.setPullBtnThreeState(PullBtn.EStateDisplay.e_stopDisp);
    }


    /// <summary>
    /// Shows the wheel game; when the wheel reaches its target, openfinishWheelGameUI queues
    /// finishWheelGame and shows the payout stored by setPullResValue.
    /// </summary>
    void startWheelGame()
    {
        DebugLog.Log("转盘游戏");
        m_wheelGameObj.gameObject.SetActive(true);
        m_wheelGameObj.m_wheel.att_dlgArrivalTargeCallback = openfinishWheelGameUI;
    }
    void openfinishWheelGameUI()
    {
        m_wheelStopNextStep = finishWheelGame;
        UIManager.Instance.openFinishLittleGame(m_wheelGameGainCoins);
    }
    /// <summary>
    /// Mirrors finishFreeTen: it hides the wheel, clears the payout, re-enables the pull button and
    /// resumes auto if it was on before the bonus.
    /// </summary>
    void finishWheelGame()
    {
        DebugLog.Log("转盘结束");

        m_wheelStopNextStep = null;
        m_wheelGameObj.gameObject.SetActive(false);
        m_wheelGameGainCoins = 0;

        UIManager.Instance.setPullBtnInteractiveState(true);
        UIManager.Instance.changeTotalCoinShow();
        
        if (UIManager.Instance.getPullLittleGameBeforeState() == PullBtn.EStateDisplay.e_autoDisp)
        {
            ClientSample.Instance.pullRodFunc();
        }
        UIManager.Instance.setPullBtnThreeState(UIManager.Instance.getPullLittleGameBeforeState());
    }

    void onArrivalMaxSpeedOfWheel()
    {
        // Reel callback: once every wheel is at full speed the player may stop the spin.
        UIManager.Instance.setPlayGameUIChangeSpinBtnState(PlayGameUI.EPullBtnState.e_stopable);

        DebugLog.Log("可以主动停止");
    }

    void Awake()
    {
        // Keeps the first instance; a later copy only logs and leaves Instance unchanged.
        if (Instance != null)
        {
            DebugLog.LogError("Instance != null");
            return;
        }

        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region feild
    /// <summary>
    /// Screen position where energy flights end.
    /// </summary>
    Vector3 m_energyEndPos = new Vector3(-4.76f, 3.46f, -25f);
    #endregion feild
}
