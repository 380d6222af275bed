/*
 * Drives the main screen's panels end to end through a GameRun, clicking scene objects by path and
 * reading their texts, their activity and static game state. Each test owns a run in a using
 * block, waits for the main screen, then asserts right after a click where the change is immediate
 * and uses Until where the game answers over later frames. The cm_ constants share path prefixes
 * so the kitchen, make-panel, storage and settings checks stay consistent. Static flags such as
 * the store's att_answerPaid outlive a run unless reset, which is why the shop test restores its
 * flag in a finally.
 */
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
        /// <summary>
        /// cm_bread is the first slot of the first goods page, where bread sits; cm_make is the
        /// make panel that opens from that slot.
        /// </summary>
        const string cm_bread = cm_kitchen + "m_goodsRoot/m_pageParentObj/Page_0/Item_0/";
        const string cm_make = cm_kitchen + "m_makeRoot/";

        [Fact]
        public void KitchenListsTheGoodsAndMakesBread()
        {
            // A 2-second fire cooldown keeps the refill short enough for the 5-second wait below
            // to see the count return to 10.
            using (GameRun run = new GameRun(s => s.m_fireCdSec = 2))
            {
                run.UntilMainScreen();
                Click("UIManager/m_mainUI/m_openKitchenBtn");
                Until(() => Active("UIManager/m_kinchenUI") && !Active("UIManager/m_loadingUI"));
                // The goods fit on one page, shown as 1/1. Bread is unlocked in Item_0 at price
                // 150 with no made-count badge yet, and Item_1 stays locked until level 2.
                Assert.Equal("1/1", Text(cm_kitchen + "m_goodsRoot/m_pageShowText"));
                Assert.Equal("Bread", Text(cm_bread + "m_nameText"));
                Assert.Equal("150", Text(cm_bread + "m_unlockObj/m_priceText"));
                Assert.False(Active(cm_bread + "m_unlockObj/m_elmCountsObj"));
                Assert.Equal("2", Text(cm_kitchen + "m_goodsRoot/m_pageParentObj/Page_0/Item_1/m_lockObj/m_lockLevelText"));

                Click(cm_bread + "m_openMakeBtn");
                // Each material row reads held/needed and is green when enough is held: 2 of 2
                // flour, 1 of 1 egg, and 10 of 1 for the third row.
                Assert.Equal("<color=green>2</color>/2", Text(cm_make + "Material_0/m_countText"));
                Assert.Equal("<color=green>1</color>/1", Text(cm_make + "Material_1/m_countText"));
                Assert.Equal("<color=green>10</color>/1", Text(cm_make + "Material_2/m_countText"));
                Click(cm_make + "m_makeBtn");
                // UpdateFirePoint shows the spent fire point and the time to the next one
                Until(() => Text(cm_kitchen + "m_fireRemainText") == "9craftsleft" && Text(cm_kitchen + "m_timeText").StartsWith("00:"));
                // Making spends both flours, so the first row turns red at 0/2, and the bread's
                // made count then reads 1.
                Until(() => Text(cm_make + "Material_0/m_countText") == "<color=red>0</color>/2");
                Until(() => Text(cm_bread + "m_unlockObj/m_elmCountsObj/m_countText") == "1");
                // full again, the count shows it
                Until(() => Text(cm_kitchen + "m_fireRemainText") == "10craftsleft", 5f);

                // Closing the make panel and then the kitchen returns to the main screen; the
                // Until covers the hide and show happening over frames.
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
            // A new player's storage holds 2 flour and 1 egg, which bounds the sell counts below.
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                Click("UIManager/m_storageIconBtn/m_iconBtn");
                // The egg row's appearance marks the list as built; milk has no row because none
                // is held.
                Until(() => Active(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_egg_oet"));
                Assert.Equal("2", Text(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_flour_oet/Count"));
                Assert.Null(Find(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_milk_oet"));

                Click(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_flour_oet/SellBtn");
                // Reduce gives 1, then two adds stop at 2 rather than 3 because only 2 flour are
                // held; 2 flour sell for 40 coins.
                Click(cm_sell + "m_reduceCountBtn");
                Assert.Equal("1", Text(cm_sell + "m_elmCountText"));
                Click(cm_sell + "m_addCountBtn");
                Click(cm_sell + "m_addCountBtn");
                Assert.Equal("2", Text(cm_sell + "m_elmCountText"));
                Assert.Equal("40", Text(cm_sell + "m_sellCoinCountText"));
                Click(cm_sell + "m_sellBtn");
                // Selling both flours adds 40 to the starting 10000, so the top bar reads 10040.
                // The emptied flour row is then removed and the sell panel's count drops to 0.
                Until(() => Text("UIManager/m_topMenuUI/m_coinShowText") == "10040");
                Until(() => Find(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_flour_oet") == null);
                Until(() => Text(cm_sell + "m_elmCountText") == "0");
                // after the last sale the list is empty
                Click(cm_storage + "m_goodsRoot/m_goodsParent/Goods_e_egg_oet/SellBtn");
                Click(cm_sell + "m_sellBtn");
                // Selling the single egg leaves no goods, so the list parent has no children at
                // all.
                Until(() => Find(cm_storage + "m_goodsRoot/m_goodsParent").transform.childCount == 0);
            }
        }

        [Fact]
        public void SettingsSwitchSoundLanguageAndAccount()
        {
            const string cm_setting = "UIManager/m_settingUI/";
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                // One more frame runs before the title is checked; at start the ch title child is
                // shown and the en one hidden.
                UnityEngine.Engine.Step();
                Assert.True(Active("UIManager/m_mainUI/Title/ch") && !Active("UIManager/m_mainUI/Title/en"));
                Click("UIManager/m_topMenuUI/m_openSettingBtn");
                Assert.True(Find(cm_setting + "m_musicToggle").GetComponent<UnityEngine.UI.Toggle>().isOn);

                // Clicking a toggle flips it and writes the setting to PlayerData at once. Music
                // off also disables the main audio source.
                Click(cm_setting + "m_musicToggle");
                Assert.False(AudioMng.Instance.m_mainAudioSource.enabled);
                Assert.Equal(GameDeclare.ESoundState.e_close, PlayerData.GetMusicSetting());
                Click(cm_setting + "m_soundToggle");
                Assert.Equal(GameDeclare.ESoundState.e_close, PlayerData.GetSoundSetting());
                Click(cm_setting + "m_closeBtn");
                // With music and sound both closed, closing the panel leaves no AudioElement in
                // the scene.
                Assert.Empty(Object.FindObjectsOfType<AudioElement>());
                Click("UIManager/m_topMenuUI/m_openSettingBtn");
                // Reopening reads the saved music setting, so the toggle comes back off.
                Assert.False(Find(cm_setting + "m_musicToggle").GetComponent<UnityEngine.UI.Toggle>().isOn);

                // Clicking m_chineseToggle swaps both the title and the logo from their ch
                // children to their en children.
                Click(cm_setting + "m_chineseToggle");
                Assert.True(Active("UIManager/m_mainUI/Title/en") && !Active("UIManager/m_mainUI/Title/ch"));
                Assert.True(Active("UIManager/m_mainUI/Logo/en") && !Active("UIManager/m_mainUI/Logo/ch"));

                // asked twice before the logout: one logout, and the new login stays
                Click(cm_setting + "m_fbUserBtn");
                Click(cm_setting + "m_fbUserBtn");
                Until(() => GameGlobal.att_reqLoginUserType == EUserType.e_FBUser && GameGlobal.att_isLogin);
                // Running 1.5 s more checks that the second request did not log the new session
                // out; the log must hold exactly one e_Logout line.
                UnityEngine.Engine.RunFor(1.5f);
                Assert.True(GameGlobal.att_isLogin);
                Assert.Single(run.m_log, line => line == "send msg : e_Logout");
                // Switching to guest signs in again as e_Guest and saves that as the last user
                // type.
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
            // beforeStart runs before the game starts, so start-up finds e_FBUser as the stored
            // last login type and signs in that way without any click.
            using (GameRun run = new GameRun(beforeStart: () => PlayerData.SetLastLoginType(EUserType.e_FBUser)))
            {
                Until(() => GameGlobal.att_isLogin);
                Assert.Equal(EUserType.e_FBUser, GameGlobal.att_reqLoginUserType);
                // The signed-in id carries the fb_ prefix, and the player info text shows it after
                // its fixed label.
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
                // With att_answerPaid false the store does not report payment, so a second later
                // no e_IpaVerify message has been sent.
                Click("UIManager/m_shopUI/Buy_coins_10000");
                UnityEngine.Engine.RunFor(1f);
                Assert.DoesNotContain("send msg : e_IpaVerify", run.m_log);
                try
                {
                    // att_answerPaid is static, so the finally resets it even when an assertion
                    // fails, keeping later tests on the unpaid answer.
                    AppStoreStandIn.Store.att_answerPaid = true;
                    Click("UIManager/m_shopUI/Buy_coins_10000");
                    // Once paid, the test waits for the receipt log line and then checks that the
                    // verify message went out.
                    Until(() => run.m_log.Contains("the receipt cannot be verified"));
                    Assert.Contains("send msg : e_IpaVerify", run.m_log);
                }
                finally
                {
                    AppStoreStandIn.Store.att_answerPaid = false;
                }
                // Nothing was credited, so the coins stay at the starting 10000.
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
                // The ad reward takes the coins from 10000 to 10300, and att_adReqCount then reads
                // 0.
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
                // One frame after opening, the toggles are read: one per help page, three in all,
                // with only the first on.
                UnityEngine.Engine.Step();
                UnityEngine.UI.Toggle[] toggles = Find("UIManager/m_helpUI/m_toggleParentObj").GetComponentsInChildren<UnityEngine.UI.Toggle>();
                Assert.Equal(3, toggles.Length);
                Assert.True(toggles[0].isOn && !toggles[1].isOn);
                Assert.True(Active("UIManager/m_helpUI/m_simplePage/m_pageParent/Page_0"));
                // Next moves both the toggle and the visible page from 0 to 1.
                Click("UIManager/m_helpUI/m_simplePage/m_nextBtn");
                Assert.True(toggles[1].isOn && !toggles[0].isOn);
                Assert.True(Active("UIManager/m_helpUI/m_simplePage/m_pageParent/Page_1") && !Active("UIManager/m_helpUI/m_simplePage/m_pageParent/Page_0"));
                Click("UIManager/m_helpUI/m_closeHelpBtn");
                Assert.False(Active("UIManager/m_helpUI"));
            }
        }

        [Fact]
        public void LogViewColoursClearsWritesItsFileAndSwipesAway()
        {
            const string cm_content = "LogScrollView/m_logScrollView/m_viewportRectTran/m_contentRectTran";
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                // The warning reaches the on-screen log after one frame. The last Text child is
                // the newest line, with the Warning prefix, a trailing newline and yellow RGB.
                Debug.LogWarning("a warning line");
                UnityEngine.Engine.Step();
                UnityEngine.UI.Text[] lines = Find(cm_content).GetComponentsInChildren<UnityEngine.UI.Text>();
                UnityEngine.UI.Text warning = lines[lines.Length - 1];
                Assert.Equal("Warning : a warning line\n", warning.text);
                Assert.Equal((Color.yellow.r, Color.yellow.g, Color.yellow.b), (warning.color.r, warning.color.g, warning.color.b));
                // The line before the warning has a full blue channel.
                Assert.Equal(1f, lines[lines.Length - 2].color.b);
                string file = System.IO.Path.Combine(Application.persistentDataPath, Application.productName + "_log.txt");
                // FileShare.ReadWrite lets the file open even while it is still open for writing
                // elsewhere; the warning must already be written to it.
                using (System.IO.StreamReader reader = new System.IO.StreamReader(new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
                {
                    Assert.Contains("Warning : a warning line", reader.ReadToEnd());
                }

                // Clear removes every line Text from the content, checked after one frame.
                Click("LogScrollView/m_clearBtn");
                UnityEngine.Engine.Step();
                Assert.Empty(Find(cm_content).GetComponentsInChildren<UnityEngine.UI.Text>());

                // Simulates three fingers starting at x 0, 100 and 200 on the bottom edge, moving
                // up half the screen height and lifting, with one frame per phase. Clearing the
                // touches afterwards leaves no finger down for later frames.
                void swipe()
                {
                    Touch[] touches = new Touch[3];
                    for (int i = 0; i < 3; i++) touches[i] = new Touch { fingerId = i, position = new Vector2(100 * i, 0), phase = TouchPhase.Began };
                    Input.SetTouches(touches);
                    UnityEngine.Engine.Step();
                    for (int i = 0; i < 3; i++) touches[i] = new Touch { fingerId = i, position = new Vector2(100 * i, Screen.height / 2), phase = TouchPhase.Moved };
                    Input.SetTouches(touches);
                    UnityEngine.Engine.Step();
                    for (int i = 0; i < 3; i++) touches[i].phase = TouchPhase.Ended;
                    Input.SetTouches(touches);
                    UnityEngine.Engine.Step();
                    Input.SetTouches();
                }
                // Each swipe toggles the log view: the first hides it and the second shows it
                // again.
                swipe();
                Assert.False(Active("LogScrollView/m_logScrollView"));
                swipe();
                Assert.True(Active("LogScrollView/m_logScrollView"));
            }
        }

        [Fact]
        public void ServerAddressAndDisconnectFromTheDebugPanels()
        {
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                UnityEngine.Engine.Step();
                Find("UIManager/m_tempIPTestInput").GetComponent<UnityEngine.UI.InputField>().TypeAndSubmit("localhost");
                // Submitting the address and clicking the test button stores it as the login
                // server ip and hides the input. The connection text then reaches its connected
                // value together with a login.
                Click("UIManager/m_tempeTestBtn");
                Assert.Equal("localhost", GameGlobal.att_loginSerIp);
                Assert.False(Active("UIManager/m_tempIPTestInput"));
                Until(() => Text("ClientSample/m_netConnectStateText") == "连接状态：已连接" && GameGlobal.att_isLogin);

                // After the forced disconnect the state text changes, then the client reconnects
                // and logs in again within 15 seconds.
                Click("ClientSample/m_disconnectTestBtn");
                Until(() => Text("ClientSample/m_netConnectStateText") != "连接状态：已连接");
                Until(() => Text("ClientSample/m_netConnectStateText") == "连接状态：已连接" && GameGlobal.att_isLogin, 15f);
            }
        }

        [Fact]
        public void SmallCallsXmlSpacingLanguagesAndProducer()
        {
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                // The XML file holds 30 entries, and loading the same name from Resources gives
                // the same m_0_1 for entry 1.
                var lines = MiscAndTools.MyXml_IO.Load<LineSample>(System.IO.Path.Combine(Application.streamingAssetsPath, "LineSample_30.xml"));
                Assert.Equal(30, lines.Count);
                Assert.Equal(lines[1].m_0_1, MiscAndTools.MyXml_IO.LoadFromResources<LineSample>("LineSample_30")[1].m_0_1);

                UnityEngine.UI.Text en = Find("UIManager/m_mainUI/Title/en").GetComponent<UnityEngine.UI.Text>();
                // The gap between mesh vertices 0 and 4 is measured before and after; adding a
                // TextSpacing of 10 must widen it by exactly 10, to three decimal places.
                float narrow = en.GetMeshVertices()[4].x - en.GetMeshVertices()[0].x;
                en.gameObject.AddComponent<TextSpacing>()._textSpacing = 10f;
                Assert.Equal(narrow + 10f, en.GetMeshVertices()[4].x - en.GetMeshVertices()[0].x, 3);

                // setText takes one string per language child in order, so the en child gets the
                // second entry, Welcome.
                Find("UIManager/m_mainUI/Title").GetComponent<MultiLanText>().setText(new System.Collections.Generic.List<string> { "欢迎", "Welcome" });
                Assert.Equal("Welcome", en.text);
                Sprite logo = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
                // setSprite likewise puts the second sprite on the en image; one sprite fills both
                // entries so Assert.Same can check it.
                Find("UIManager/m_mainUI/Logo").GetComponent<MultiLanImage>().setSprite(new System.Collections.Generic.List<Sprite> { logo, logo });
                Assert.Same(logo, Find("UIManager/m_mainUI/Logo/en").GetComponent<UnityEngine.UI.Image>().sprite);

                // The producer panel opens from the main screen and its close button hides it
                // again.
                Click("UIManager/m_mainUI/m_openProducerBtn");
                Assert.True(Active("UIManager/m_producerUI"));
                Click("UIManager/m_producerUI/m_closeBtn");
                Assert.False(Active("UIManager/m_producerUI"));
            }
        }
    }
}
