/*
 * Plays the slot game through its UI against seeded server results, so each seed gives a fixed
 * order of wins, panels and free spins that the tests can wait for. enter builds a run with a seed
 * and starting coins, reaches the main screen and opens the game. spin clicks Spin, waits for the
 * reels to start and then stop, and returns the round result GameController holds; spinWhenReady
 * first waits for the last win panel and reels to clear. Tests combine these with Until waits and
 * clicks on tip, upgrade and wheel panels, then read coins, bet and state from texts and
 * GameGlobal.
 */
using SlotsProto;
using Xunit;
using static Slots.Tests.GameRun;

namespace Slots.Tests
{
    /// <summary>the slot game's jobs from the main screen, against the server stand-in (seed 1 at bet 100:
    /// no win, then a 6x win that turns to free ten spins)</summary>
    public class SlotGameTests
    {
        const string cm_play = "UIManager/m_gamePlayUI/";

        /// <summary>
        /// Defaults give seed 1 and 10000 coins; the caller's using block owns and disposes the
        /// returned run.
        /// </summary>
        static GameRun enter(int seed = 1, int startCoins = 10000)
        {
            GameRun run = new GameRun(s => { s.m_seed = seed; s.m_startCoins = startCoins; });
            run.UntilMainScreen();
            enterFromMain();
            return run;
        }

        static void enterFromMain()
        {
            Click("UIManager/m_mainUI/m_enterSlotsGameBtn");
            // Both the panel and RollerGroupII.Instance must exist, since spin and the checks read
            // the reels through that instance.
            Until(() => Active("UIManager/m_gamePlayUI") && RollerGroupII.Instance != null);
        }

        static LaoHuJiRoundResultSt spin()
        {
            Click(cm_play + "SpinBtn");
            // Waiting for rolling to start first keeps the stop wait from passing at once on a
            // frame before the reels begin.
            Until(() => RollerGroupII.Instance.getIsRolling());
            Until(() => !RollerGroupII.Instance.getIsRolling());
            return GameController.Instance.getLaohujiRoundResult();
        }

        /// <summary>spins once the last spin's panels are gone</summary>
        static LaoHuJiRoundResultSt spinWhenReady()
        {
            Until(() => Active(cm_play + "SpinBtn/m_spinBtn") && !Active("UIManager/m_winRewardsUI") && !RollerGroupII.Instance.getIsRolling());
            return spin();
        }

        [Theory]
        [InlineData(134, GameDeclare.EWinRewardsType.e_megaWin)]
        [InlineData(187, GameDeclare.EWinRewardsType.e_surperWin)]
        [InlineData(318, GameDeclare.EWinRewardsType.e_fiveOfKind)]
        public void SecondSpinOpensItsWinPanel(int seed, GameDeclare.EWinRewardsType type)
        {
            // Each seed's second spin opens the win rewards child named by the enum value's text,
            // for example e_megaWin for seed 134.
            using (GameRun run = enter(seed))
            {
                spin();
                spinWhenReady();
                Until(() => Active("UIManager/m_winRewardsUI/" + type));
            }
        }

        [Fact]
        public void WheelGameStopsOnTheServerPrize()
        {
            // seed 134: a free ten from the third spin, then the wheel on the sixth paid spin (with a level up)
            using (GameRun run = enter(134))
            {
                spin();
                spinWhenReady();
                spinWhenReady();
                // The third spin's tip opens free ten; closing it starts the free spins, and the
                // finish tip shows when they end, within 60 seconds.
                Until(() => Active("UIManager/m_littleGameTipUI/m_littleGameTipObj"));
                Click("UIManager/m_littleGameTipUI/m_littleGameTipObj/m_closeLittleGameCheckBtn");
                Until(() => Active("UIManager/m_littleGameTipUI/m_finishLittleGameTipObj"), 60f);
                // Back in e_none_gs with the tip closed, two more paid spins reach the level-up
                // panel, and collecting it brings up the jackpot tip.
                Until(() => GameGlobal.att_gameState == EGameState.e_none_gs && !Active("UIManager/m_littleGameTipUI"));
                spinWhenReady();
                spinWhenReady();
                Until(() => Active("UIManager/m_upGradeUI"));
                Click("UIManager/m_upGradeUI/m_collectBtn");
                Until(() => Active("UIManager/m_littleGameTipUI/m_littleGameTipObj/m_jackpotGameTipRoot"));
                Click("UIManager/m_littleGameTipUI/m_littleGameTipObj/m_closeLittleGameCheckBtn");
                Until(() => Active("GameController/m_wheelGameObj"));
                double before = GameGlobal.att_playerInfo.m_coin;
                // The tap command on the wheel button must report success before the finish tip is
                // awaited.
                Assert.True(Program.Run("tap GameController/m_wheelGameObj/m_wheelBtn"));
                Until(() => Active("UIManager/m_littleGameTipUI/m_finishLittleGameTipObj"), 10f);
                UnityEngine.Engine.RunFor(2.2f);
                // The finish tip's number after its 2.2 s roll is the prize. Its index in
                // m_prizeList gives the expected stop angle at 45 degrees per entry, so index 3
                // gives 135.
                long prize = long.Parse(Text("UIManager/m_littleGameTipUI/m_finishLittleGameTipObj/m_littleGameSpine/m_coinsRollNum/m_numberText"));
                int index = GameController.Instance.m_wheelGameObj.m_prizeList.IndexOf(prize);
                Assert.True(index >= 0);
                UnityEngine.Quaternion expected = UnityEngine.Quaternion.AngleAxis(45f * index, UnityEngine.Vector3.forward);
                UnityEngine.Quaternion shown = GameController.Instance.m_wheelGameObj.m_wheel.transform.localRotation;
                // Both rotations turn about the forward axis, so their dot product reduces to z·z
                // + w·w. An absolute value near 1 means the same angle, with q and -q counted
                // alike.
                Assert.True(System.Math.Abs(expected.z * shown.z + expected.w * shown.w) > 0.999f);
                Until(() => !Active("GameController/m_wheelGameObj"));
                // Once the wheel closes, the top bar shows the coins from before the tap plus the
                // prize.
                Assert.Equal((before + prize).ToString(), Text("UIManager/m_topMenuUI/m_coinShowText"));
                // the first spin after the wheel goes out
                spinWhenReady();
            }
        }

        [Fact]
        public void WinShowsItsLinesInTurnRollsTheWinAndFliesEnergyAndElements()
        {
            // seed 65: three lines worth 4x the bet, one e_liandao_lhj, one collected element
            using (GameRun run = enter(65))
            {
                LaoHuJiRoundResultSt result = spin();
                // Right after the reels stop there is one energy flyer and one collected element,
                // and the gain number rolls to 400, four times the 100 bet.
                Assert.Single(UnityEngine.Object.FindObjectsOfType<FlyToOnePlace>());
                Assert.Single(UnityEngine.Object.FindObjectsOfType<GameCollectElm>());
                Until(() => Text(cm_play + "m_gainCoinsRollNum/m_numberText") == "400");

                UnityEngine.Transform lines = Find("GameController/LineRoot").transform;
                Assert.Equal(3, lines.childCount);
                // shown returns the index of the first active line child, or -1 if none is active,
                // so the waits see the three lines shown one at a time in order.
                int shown() { for (int i = 0; i < lines.childCount; i++) if (lines.GetChild(i).gameObject.activeSelf) return i; return -1; }
                Until(() => shown() == 0);
                Assert.Equal(result.m_goalInfoList[0].m_goalPosList.Count, Find("ShowWheelStyleEffect").transform.childCount - 2);
                Until(() => shown() == 1, 3f);
                Until(() => shown() == 2, 3f);

                // The energy bar's width grows from 0 after the flight and must reach 6.41/15 to
                // three places.
                Until(() => RollerGroupII.Instance.m_energyProgress.m_energySpriteRenderer.size.x > 0f);
                Assert.Equal(6.41f / 15f, RollerGroupII.Instance.m_energyProgress.m_energySpriteRenderer.size.x, 3);
            }
        }

        [Fact]
        public void TooFewCoinsOpensNotEnoughCoinsWhichLeadsToTheShop()
        {
            using (GameRun run = enter(startCoins: 50))
            {
                // With 50 coins the 100 bet cannot be paid, so the click opens the panel at once
                // and the reels are still at rest a second later.
                Click(cm_play + "SpinBtn");
                Assert.True(Active("UIManager/m_notEnoughCoinsUI"));
                UnityEngine.Engine.RunFor(1f);
                Assert.False(RollerGroupII.Instance.getIsRolling());
                // The shop button closes this panel and opens the shop.
                Click("UIManager/m_notEnoughCoinsUI/m_openShopBtn");
                Assert.False(Active("UIManager/m_notEnoughCoinsUI"));
                Assert.True(Active("UIManager/m_shopUI"));
            }
        }

        [Fact]
        public void EnterShowsTheReelsWithTheFirstBet()
        {
            using (GameRun run = enter())
            {
                // The first bet shown is 100, and the main screen is hidden once loading ends.
                Assert.Equal("100", Text(cm_play + "m_pullCountText"));
                Until(() => !Active("UIManager/m_loadingUI"));
                Assert.False(Active("UIManager/m_mainUI"));
            }
        }

        [Fact]
        public void BetFollowsTheServerStepsAndStopsAtBothEnds()
        {
            using (GameRun run = enter())
            {
                // Bet steps are uneven. Reduce at the lowest step stays at 100, add goes to 200,
                // max jumps to 2000, add at the top stays at 2000, and reduce from 2000 goes to
                // 1000.
                Click(cm_play + "m_reducePullBtn");
                Assert.Equal("100", Text(cm_play + "m_pullCountText"));
                Click(cm_play + "m_addPullBtn");
                Assert.Equal("200", Text(cm_play + "m_pullCountText"));
                Click(cm_play + "m_maxPullBtn");
                Assert.Equal("2000", Text(cm_play + "m_pullCountText"));
                Click(cm_play + "m_addPullBtn");
                Assert.Equal("2000", Text(cm_play + "m_pullCountText"));
                Click(cm_play + "m_reducePullBtn");
                Assert.Equal("1000", Text(cm_play + "m_pullCountText"));
            }
        }

        [Fact]
        public void SpinTakesTheBetAndStopsOnTheServerSymbols()
        {
            using (GameRun run = enter())
            {
                Click(cm_play + "SpinBtn");
                // The bet is taken when the spin starts: 10000 - 100 = 9900.
                Until(() => Text("UIManager/m_topMenuUI/m_coinShowText") == "9900");
                // the stop button works once the reels are at speed
                Until(() => Active(cm_play + "SpinBtn/m_stopBtn"));
                // The second click on SpinBtn acts as stop, and the reels must settle within 1.5
                // seconds.
                Click(cm_play + "SpinBtn");
                Until(() => !RollerGroupII.Instance.getIsRolling(), 1.5f);
                LaoHuJiRoundResultSt result = GameController.Instance.getLaohujiRoundResult();
                for (int reel = 0; reel < 5; reel++)
                {
                    for (int row = 0; row < 3; row++)
                    {
                        // Cells run three per reel, so reel r row w is cell r*3+w; for example,
                        // reel 2 row 1 is cell 7. Each sprite's name must equal the symbol's enum
                        // text.
                        Assert.Equal(result.m_wheelResList[reel].m_wheelStyleThree[row].ToString(), RollerGroupII.Instance.m_cellList[reel * 3 + row].sprite.name);
                    }
                }
                Assert.True(Active(cm_play + "SpinBtn/m_spinBtn"));
            }
        }

        [Fact]
        public void BigWinThenFreeTenSpinsRunByThemselves()
        {
            // seed 77: no win, 6x into free ten, whose last spin wins too
            using (GameRun run = enter(77))
            {
                spin();
                LaoHuJiRoundResultSt result = spinWhenReady();
                // A multiplier of at least 5 opens the win panel and then the free ten tip, while
                // the back-to-main exit button stays hidden.
                Assert.True(result.m_mul >= 5);
                Until(() => Active("UIManager/m_winRewardsUI"));
                Until(() => Active("UIManager/m_littleGameTipUI/m_littleGameTipObj"));
                Assert.False(Active("UIManager/m_littleGameTipUI/m_backMainCancelLittleGameTipObj/m_exitLittleGameBtn"));
                Click("UIManager/m_littleGameTipUI/m_littleGameTipObj/m_closeLittleGameCheckBtn");
                // Coins are read once the tip is closed, so every free win, including the last,
                // falls in the difference checked against the finish panel.
                double before = GameGlobal.att_playerInfo.m_coin;
                Until(() => Active(cm_play + "m_freeSpinCountText"));
                // The free spins run without clicks: the count reaches 5/10 and the finish tip
                // appears within the given limits.
                Until(() => Text(cm_play + "m_freeSpinCountText") == "5/10", 30f);
                Until(() => Active("UIManager/m_littleGameTipUI/m_finishLittleGameTipObj"), 40f);
                Assert.True(GameController.Instance.getLaohujiRoundResult().m_mul > 0);
                UnityEngine.Engine.RunFor(2.2f);
                // the finish panel rolls the sum of the free wins, the last one included
                Assert.Equal((GameGlobal.att_playerInfo.m_coin - before).ToString(), Text("UIManager/m_littleGameTipUI/m_finishLittleGameTipObj/m_littleGameSpine/m_coinsRollNum/m_numberText"));
                // After the tip closes, the state is back to e_none_gs and the free spin count is
                // hidden.
                Until(() => !Active("UIManager/m_littleGameTipUI"));
                Assert.Equal(EGameState.e_none_gs, GameGlobal.att_gameState);
                Assert.False(Active(cm_play + "m_freeSpinCountText"));
            }
        }

        [Fact]
        public void BackLeavesTheGameAndAsksFirstDuringFreeTen()
        {
            using (GameRun run = enter())
            {
                spin();
                spinWhenReady();
                Until(() => Active("UIManager/m_littleGameTipUI/m_littleGameTipObj"));
                Click("UIManager/m_littleGameTipUI/m_littleGameTipObj/m_closeLittleGameCheckBtn");
                // During free ten with the reels at rest, back opens a confirm tip; continue
                // closes it and the free spins resume.
                Until(() => GameGlobal.att_gameState == EGameState.e_freeTen_gs && !RollerGroupII.Instance.getIsRolling());
                Click("UIManager/m_topMenuUI/m_backMainBtn");
                Until(() => Active("UIManager/m_littleGameTipUI/m_backMainCancelLittleGameTipObj"));
                Click("UIManager/m_littleGameTipUI/m_backMainCancelLittleGameTipObj/m_continueLittleGameBtn");
                Until(() => RollerGroupII.Instance.getIsRolling());
                Assert.True(Active("UIManager/m_gamePlayUI"));

                // exit ends the free ten: the main screen shows the coins the free spins won, a new entry's spin takes the bet
                Until(() => Text(cm_play + "m_freeSpinCountText") == "7/10" && !RollerGroupII.Instance.getIsRolling(), 20f);
                // Exit on the same tip ends free ten and returns to main, where the top bar
                // matches GameGlobal's coin count.
                Click("UIManager/m_topMenuUI/m_backMainBtn");
                Click("UIManager/m_littleGameTipUI/m_backMainCancelLittleGameTipObj/m_exitLittleGameBtn");
                Until(() => Active("UIManager/m_mainUI") && !Active("UIManager/m_gamePlayUI"));
                double coins = GameGlobal.att_playerInfo.m_coin;
                Assert.Equal(coins.ToString(), Text("UIManager/m_topMenuUI/m_coinShowText"));
                enterFromMain();
                LaoHuJiRoundResultSt result = spinWhenReady();
                // The next paid spin takes the 100 bet and adds 100 times the multiplier, so mul 0
                // leaves coins - 100 and mul 4 gives coins + 300.
                Assert.Equal(coins + 100 * (result.m_mul - 1), GameGlobal.att_playerInfo.m_coin);
            }
            // A second run checks that back outside free ten goes straight to main without a
            // confirm tip.
            using (GameRun run = enter())
            {
                Click("UIManager/m_topMenuUI/m_backMainBtn");
                Until(() => Active("UIManager/m_mainUI") && !Active("UIManager/m_gamePlayUI"));
            }
        }

        [Fact]
        public void LevelUpListsTheUnlocksAndCollectAddsTheReward()
        {
            // seed 4: the first spin wins nothing and collects nothing
            using (GameRun run = enter(4))
            {
                // At the 2000 maximum bet, the one spin gives enough exp to open the level-up
                // panel.
                Click(cm_play + "m_maxPullBtn");
                spin();
                Until(() => Active("UIManager/m_upGradeUI"));
                // 400 exp: levels 2 and 3 (2000 + 3000 coins, one element unlocked at each)
                Assert.Equal("3", Text("UIManager/m_topMenuUI/m_levelShowText"));
                Assert.Equal("5000", Text("UIManager/m_upGradeUI/m_gainCoinsText"));
                Assert.Equal(2, Find("UIManager/m_upGradeUI/m_unlockParentObj").transform.childCount);
                // The bet leaves 10000 - 2000 = 8000 until collect adds the 5000, giving 13000.
                Assert.Equal("8000", Text("UIManager/m_topMenuUI/m_coinShowText"));
                Click("UIManager/m_upGradeUI/m_collectBtn");
                Assert.Equal("13000", Text("UIManager/m_topMenuUI/m_coinShowText"));
                Assert.False(Active("UIManager/m_upGradeUI"));

                // the cake, now unlocked, lacks materials; the bread opened after it can be made
                const string cm_goods = "UIManager/m_kinchenUI/m_goodsRoot/m_pageParentObj/Page_0/";
                Click("UIManager/m_topMenuUI/m_backMainBtn");
                Until(() => Active("UIManager/m_mainUI"));
                Click("UIManager/m_mainUI/m_openKitchenBtn");
                Until(() => Active("UIManager/m_kinchenUI") && !Active("UIManager/m_loadingUI"));
                // The make panel shows its disable image for Item_1 but not for Item_0.
                Click(cm_goods + "Item_1/m_openMakeBtn");
                Assert.True(Active("UIManager/m_kinchenUI/m_makeRoot/m_disableComposeImg"));
                Click(cm_goods + "Item_0/m_openMakeBtn");
                Assert.False(Active("UIManager/m_kinchenUI/m_makeRoot/m_disableComposeImg"));
            }
        }

        [Fact]
        public void LongPressSpinsOnByItselfAndWaitsForTheMiniGameTip()
        {
            using (GameRun run = enter())
            {
                UnityEngine.Engine.Step();
                // Holding the pointer 1.7 s on SpinBtn switches it to auto spin, shown by
                // m_autoBtn after release.
                UnityEngine.EventSystems.EventSystem.PointerDown(Find(cm_play + "SpinBtn"));
                UnityEngine.Engine.RunFor(1.7f);
                UnityEngine.EventSystems.EventSystem.PointerUp(Find(cm_play + "SpinBtn"));
                Assert.True(Active(cm_play + "SpinBtn/m_autoBtn"));
                // Auto spin keeps going until a round with multiplier 5 or more opens the free ten
                // tip.
                Until(() => GameController.Instance.getLaohujiRoundResult().m_mul >= 5, 15f);
                Until(() => Active("UIManager/m_littleGameTipUI/m_littleGameTipObj"));
                // While the tip waits, the round id stays the same for 3 s and the reels stay
                // still, so auto spin pauses for the tip.
                int resId = GameController.Instance.getLaohujiRoundResult().m_resId;
                UnityEngine.Engine.RunFor(3f);
                Assert.Equal(resId, GameController.Instance.getLaohujiRoundResult().m_resId);
                Assert.False(RollerGroupII.Instance.getIsRolling());
                // after the free spins auto spin goes on by itself
                Click("UIManager/m_littleGameTipUI/m_littleGameTipObj/m_closeLittleGameCheckBtn");
                Until(() => Active("UIManager/m_littleGameTipUI/m_finishLittleGameTipObj"), 60f);
                // When free ten ends, the state returns to e_none_gs and the reels roll again with
                // the auto button still shown.
                Until(() => GameGlobal.att_gameState == EGameState.e_none_gs && RollerGroupII.Instance.getIsRolling());
                Assert.True(Active(cm_play + "SpinBtn/m_autoBtn"));
            }
        }
    }
}
