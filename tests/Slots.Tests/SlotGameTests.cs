using SlotsProto;
using Xunit;
using static Slots.Tests.GameRun;

namespace Slots.Tests
{
    /// <summary>the slot game's jobs from the main screen, against the server stand-in (seed 1 at bet 100:
    /// no win, then a 5x win that turns to free ten spins)</summary>
    public class SlotGameTests
    {
        const string cm_play = "UIManager/m_gamePlayUI/";

        static GameRun enter()
        {
            GameRun run = new GameRun();
            run.UntilMainScreen();
            Click("UIManager/m_mainUI/m_enterSlotsGameBtn");
            Until(() => Active("UIManager/m_gamePlayUI") && RollerGroupII.Instance != null);
            return run;
        }

        static LaoHuJiRoundResultSt spin()
        {
            Click(cm_play + "SpinBtn");
            Until(() => RollerGroupII.Instance.getIsRolling());
            Until(() => !RollerGroupII.Instance.getIsRolling());
            return GameController.Instance.getLaohujiRoundResult();
        }

        [Fact]
        public void EnterShowsTheReelsWithTheFirstBet()
        {
            using (GameRun run = enter())
            {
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
                Until(() => Text("UIManager/m_topMenuUI/m_coinShowText") == "9900");
                // the stop button works once the reels are at speed
                Until(() => Active(cm_play + "SpinBtn/m_stopBtn"));
                Click(cm_play + "SpinBtn");
                Until(() => !RollerGroupII.Instance.getIsRolling(), 1.5f);
                LaoHuJiRoundResultSt result = GameController.Instance.getLaohujiRoundResult();
                for (int reel = 0; reel < 5; reel++)
                {
                    for (int row = 0; row < 3; row++)
                    {
                        Assert.Equal(result.m_wheelResList[reel].m_wheelStyleThree[row].ToString(), RollerGroupII.Instance.m_cellList[reel * 3 + row].sprite.name);
                    }
                }
                Assert.True(Active(cm_play + "SpinBtn/m_spinBtn"));
            }
        }

        [Fact]
        public void BigWinThenFreeTenSpinsRunByThemselves()
        {
            using (GameRun run = enter())
            {
                spin();
                Until(() => Active(cm_play + "SpinBtn/m_spinBtn"));
                LaoHuJiRoundResultSt result = spin();
                Assert.True(result.m_mul >= 5);
                Until(() => Active("UIManager/m_winRewardsUI"));
                Until(() => Active("UIManager/m_littleGameTipUI/m_littleGameTipObj"));
                Click("UIManager/m_littleGameTipUI/m_closeLittleGameCheckBtn");
                Until(() => Active(cm_play + "m_freeSpinCountText"));
                Until(() => Text(cm_play + "m_freeSpinCountText") == "5/10", 30f);
                Until(() => Active("UIManager/m_littleGameTipUI/m_finishLittleGameTipObj"), 40f);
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
                Until(() => Active(cm_play + "SpinBtn/m_spinBtn"));
                spin();
                Until(() => Active("UIManager/m_littleGameTipUI/m_littleGameTipObj"));
                Click("UIManager/m_littleGameTipUI/m_closeLittleGameCheckBtn");
                Until(() => GameGlobal.att_gameState == EGameState.e_freeTen_gs && !RollerGroupII.Instance.getIsRolling());
                Click("UIManager/m_topMenuUI/m_backMainBtn");
                Until(() => Active("UIManager/m_littleGameTipUI/m_backMainCancelLittleGameTipObj"));
                Click("UIManager/m_littleGameTipUI/m_continueLittleGameBtn");
                Until(() => RollerGroupII.Instance.getIsRolling());
                Assert.True(Active("UIManager/m_gamePlayUI"));
            }
            using (GameRun run = enter())
            {
                Click("UIManager/m_topMenuUI/m_backMainBtn");
                Until(() => Active("UIManager/m_mainUI") && !Active("UIManager/m_gamePlayUI"));
            }
        }

        [Fact]
        public void LevelUpListsTheUnlocksAndCollectAddsTheReward()
        {
            using (GameRun run = enter())
            {
                Click(cm_play + "m_maxPullBtn");
                spin();
                Until(() => Active("UIManager/m_upGradeUI"));
                // 400 exp: levels 2 and 3 (2000 + 3000 coins, one element unlocked at each)
                Assert.Equal("3", Text("UIManager/m_topMenuUI/m_levelShowText"));
                Assert.Equal("5000", Text("UIManager/m_upGradeUI/m_gainCoinsText"));
                Assert.Equal(2, Find("UIManager/m_upGradeUI/m_unlockParentObj").transform.childCount);
                Assert.Equal("8000", Text("UIManager/m_topMenuUI/m_coinShowText"));
                Click("UIManager/m_upGradeUI/m_collectBtn");
                Assert.Equal("13000", Text("UIManager/m_topMenuUI/m_coinShowText"));
                Assert.False(Active("UIManager/m_upGradeUI"));
            }
        }

        [Fact]
        public void LongPressSpinsOnByItselfAndWaitsForTheMiniGameTip()
        {
            using (GameRun run = enter())
            {
                UnityEngine.Engine.Step();
                UnityEngine.EventSystems.EventSystem.PointerDown(Find(cm_play + "SpinBtn"));
                UnityEngine.Engine.RunFor(1.7f);
                UnityEngine.EventSystems.EventSystem.PointerUp(Find(cm_play + "SpinBtn"));
                Assert.True(Active(cm_play + "SpinBtn/m_autoBtn"));
                Until(() => GameController.Instance.getLaohujiRoundResult().m_mul >= 5, 15f);
                Until(() => Active("UIManager/m_littleGameTipUI/m_littleGameTipObj"));
                int resId = GameController.Instance.getLaohujiRoundResult().m_resId;
                UnityEngine.Engine.RunFor(3f);
                Assert.Equal(resId, GameController.Instance.getLaohujiRoundResult().m_resId);
                Assert.False(RollerGroupII.Instance.getIsRolling());
            }
        }
    }
}
