using SlotsProto;
using UnityEngine;
using Xunit;
using static Slots.Tests.GameRun;

namespace Slots.Tests
{
    /// <summary>kitchen, storage, settings, shop, ads, help, sign-in and the rest, through the scene Player builds
    /// (a new player has 2 flour and 1 egg: one bread)</summary>
    public class MainScreenTests
    {
        const string cm_kitchen = "UIManager/m_kinchenUI/";
        const string cm_bread = cm_kitchen + "m_goodsRoot/m_pageParentObj/Page_0/Item_0/";
        const string cm_make = cm_kitchen + "m_makeRoot/";

        [Fact]
        public void KitchenListsTheGoodsAndMakesBread()
        {
            using (GameRun run = new GameRun(s => s.m_fireCdSec = 2))
            {
                run.UntilMainScreen();
                Click("UIManager/m_mainUI/m_openKitchenBtn");
                Until(() => Active("UIManager/m_kinchenUI") && !Active("UIManager/m_loadingUI"));
                Assert.Equal("1/1", Text(cm_kitchen + "m_goodsRoot/m_pageShowText"));
                Assert.Equal("Bread", Text(cm_bread + "m_nameText"));
                Assert.Equal("150", Text(cm_bread + "m_unlockObj/m_priceText"));
                Assert.False(Active(cm_bread + "m_unlockObj/m_elmCountsObj"));
                Assert.Equal("2", Text(cm_kitchen + "m_goodsRoot/m_pageParentObj/Page_0/Item_1/m_lockObj/m_lockLevelText"));

                Click(cm_bread + "m_openMakeBtn");
                Assert.Equal("<color=green>2</color>/2", Text(cm_make + "Material_0/m_countText"));
                Assert.Equal("<color=green>1</color>/1", Text(cm_make + "Material_1/m_countText"));
                Assert.Equal("<color=green>10</color>/1", Text(cm_make + "Material_2/m_countText"));
                Click(cm_make + "m_makeBtn");
                // UpdateFirePoint shows the spent fire point and the time to the next one
                Until(() => Text(cm_kitchen + "m_fireRemainText") == "9craftsleft" && Text(cm_kitchen + "m_timeText").StartsWith("00:"));
                Until(() => Text(cm_make + "Material_0/m_countText") == "<color=red>0</color>/2");
                Until(() => Text(cm_bread + "m_unlockObj/m_elmCountsObj/m_countText") == "1");

                Click(cm_make + "m_closeMakeUIBtn");
                Click(cm_kitchen + "m_closeBtn");
                Until(() => !Active("UIManager/m_kinchenUI") && Active("UIManager/m_mainUI"));
            }
        }

        [Fact]
        public void StorageSellsWithinTheCountAndRefreshes()
        {
            const string cm_storage = "UIManager/m_storageUI/";
            const string cm_sell = cm_storage + "m_sellRoot/";
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                Click("UIManager/m_storageIconBtn/m_iconBtn");
                Until(() => Active(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_egg_oet"));
                Assert.Equal("2", Text(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_flour_oet/Count"));
                Assert.Null(Find(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_milk_oet"));

                Click(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_flour_oet/SellBtn");
                Click(cm_sell + "m_reduceCountBtn");
                Assert.Equal("1", Text(cm_sell + "m_elmCountText"));
                Click(cm_sell + "m_addCountBtn");
                Click(cm_sell + "m_addCountBtn");
                Assert.Equal("2", Text(cm_sell + "m_elmCountText"));
                Assert.Equal("40", Text(cm_sell + "m_sellCoinCountText"));
                Click(cm_sell + "m_sellBtn");
                Until(() => Text("UIManager/m_topMenuUI/m_coinShowText") == "10040");
                Until(() => Find(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_flour_oet") == null);
                Until(() => Text(cm_sell + "m_elmCountText") == "0");
            }
        }

        [Fact]
        public void SettingsSwitchSoundLanguageAndAccount()
        {
            const string cm_setting = "UIManager/m_settingUI/";
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                UnityEngine.Engine.Step();
                Assert.True(Active("UIManager/m_mainUI/Title/ch") && !Active("UIManager/m_mainUI/Title/en"));
                Click("UIManager/m_topMenuUI/m_openSettingBtn");
                Assert.True(Find(cm_setting + "m_musicToggle").GetComponent<UnityEngine.UI.Toggle>().isOn);

                Click(cm_setting + "m_musicToggle");
                Assert.False(AudioMng.Instance.m_mainAudioSource.enabled);
                Assert.Equal(GameDeclare.ESoundState.e_close, PlayerData.GetMusicSetting());
                Click(cm_setting + "m_soundToggle");
                Assert.Equal(GameDeclare.ESoundState.e_close, PlayerData.GetSoundSetting());
                Click(cm_setting + "m_closeBtn");
                Assert.Empty(Object.FindObjectsOfType<AudioElement>());
                Click("UIManager/m_topMenuUI/m_openSettingBtn");
                Assert.False(Find(cm_setting + "m_musicToggle").GetComponent<UnityEngine.UI.Toggle>().isOn);

                Click(cm_setting + "m_chineseToggle");
                Assert.True(Active("UIManager/m_mainUI/Title/en") && !Active("UIManager/m_mainUI/Title/ch"));
                Assert.True(Active("UIManager/m_mainUI/Logo/en") && !Active("UIManager/m_mainUI/Logo/ch"));

                Click(cm_setting + "m_fbUserBtn");
                Until(() => GameGlobal.att_reqLoginUserType == EUserType.e_FBUser && GameGlobal.att_isLogin);
                Click(cm_setting + "m_guestBtn");
                Until(() => GameGlobal.att_reqLoginUserType == EUserType.e_Guest && GameGlobal.att_isLogin);
                Assert.Equal(EUserType.e_Guest, PlayerData.GetLastUserType());
                Click(cm_setting + "m_closeBtn");
                Assert.False(Active("UIManager/m_settingUI"));
            }
        }

        [Fact]
        public void LastLoginFacebookSignsInThroughTheSdkAtStart()
        {
            using (GameRun run = new GameRun(beforeStart: () => PlayerData.SetLastLoginType(EUserType.e_FBUser)))
            {
                Until(() => GameGlobal.att_isLogin);
                Assert.Equal(EUserType.e_FBUser, GameGlobal.att_reqLoginUserType);
                Assert.StartsWith("fb_", PlayerData.GetFBUserID());
                Assert.Contains("用户名：" + PlayerData.GetFBUserID(), Text("ClientSample/m_playerInfoText"));
            }
        }

        [Fact]
        public void ShopBuysOnlyWhatTheStorePaid()
        {
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                Click("UIManager/m_topMenuUI/m_openShopBtn");
                Click("UIManager/m_shopUI/Buy_coins_10000");
                UnityEngine.Engine.RunFor(1f);
                Assert.DoesNotContain("send msg : e_IpaVerify", run.m_log);
                try
                {
                    AppStoreStandIn.Store.att_answerPaid = true;
                    Click("UIManager/m_shopUI/Buy_coins_10000");
                    Until(() => run.m_log.Contains("the receipt cannot be verified"));
                    Assert.Contains("send msg : e_IpaVerify", run.m_log);
                }
                finally
                {
                    AppStoreStandIn.Store.att_answerPaid = false;
                }
                Assert.Equal("10000", Text("UIManager/m_topMenuUI/m_coinShowText"));
                Click("UIManager/m_shopUI/m_closeBtn");
                Assert.False(Active("UIManager/m_shopUI"));
            }
        }

        [Fact]
        public void WatchingAnAdAddsTheReward()
        {
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                Click("UIManager/m_topMenuUI/m_openAdBtn");
                Until(() => Text("UIManager/m_topMenuUI/m_coinShowText") == "10300");
                Assert.Equal(0, GameGlobal.att_adReqCount);
            }
        }

        [Fact]
        public void HelpPagesEachHaveTheirToggle()
        {
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                Click("UIManager/m_topMenuUI/m_openHelpBtn");
                UnityEngine.Engine.Step();
                UnityEngine.UI.Toggle[] toggles = Find("UIManager/m_helpUI/m_toggleParentObj").GetComponentsInChildren<UnityEngine.UI.Toggle>();
                Assert.Equal(3, toggles.Length);
                Assert.True(toggles[0].isOn && !toggles[1].isOn);
                Assert.True(Active("UIManager/m_helpUI/m_simplePage/m_pageParent/Page_0"));
                Click("UIManager/m_helpUI/m_simplePage/m_nextBtn");
                Assert.True(toggles[1].isOn && !toggles[0].isOn);
                Assert.True(Active("UIManager/m_helpUI/m_simplePage/m_pageParent/Page_1") && !Active("UIManager/m_helpUI/m_simplePage/m_pageParent/Page_0"));
                Click("UIManager/m_helpUI/m_closeHelpBtn");
                Assert.False(Active("UIManager/m_helpUI"));
            }
        }
    }
}
