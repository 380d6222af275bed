/*
 * Each test builds a fresh GameRun, which resets the game's statics, starts a new server and
 * builds the scene, and disposes it when the test ends. Tests advance the engine with Until, which
 * polls the scene's texts, active flags or GameGlobal values, and act through Click, which steps
 * one frame before clicking. The checks cover connect and guest login, the heartbeat delay,
 * dropping and reconnecting when the server goes silent, the first-open loading screen, free coins
 * and logging out to the wanted user type.
 */
using System;
using SlotsProto;
using UnityEngine;
using Xunit;
using static Slots.Tests.GameRun;

namespace Slots.Tests
{
    /// <summary>connect, login and main-screen jobs, through the scene Player builds</summary>
    public class GameStartTests
    {
        [Fact]
        public void FirstConnectRegistersTheGuestAndLogsIn()
        {
            using (GameRun run = new GameRun())
            {
                // Waits for the login-state text first, since connecting and registering take many
                // engine frames; the connection and player-info texts are read once, only after
                // that.
                Until(() => Text("ClientSample/m_loginStateText") == "登陆状态：已登录");
                Assert.Equal("连接状态：已连接", Text("ClientSample/m_netConnectStateText"));
                Assert.Contains("金币：10000", Text("ClientSample/m_playerInfoText"));
                // A first-connect guest is named after the device identifier, so this proves the
                // account was registered for this device.
                Assert.Contains("用户名：" + SystemInfo.deviceUniqueIdentifier, Text("ClientSample/m_playerInfoText"));
                // a wait without its seconds is reported and the start goes on
                Assert.True(Program.Run("wait"));
            }
        }

        [Fact]
        public void HeartbeatShowsTheDelay()
        {
            using (GameRun run = new GameRun())
            {
                // Only the prefix is checked, because the delay number after it depends on timing.
                Until(() => Text("ClientSample/m_networkDelayMsText").StartsWith("网络延迟"));
            }
        }

        [Fact]
        public void SilentServerDropsShowsReconnectAndLogsInAgain()
        {
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                run.m_server.att_isSilent = true;
                // The drop gets 15 seconds, which is longer than Until's default of 10.
                Until(() => Active("UIManager/m_disConnectUI"), 15f);
                Assert.Equal("登陆状态：未登陆", Text("ClientSample/m_loginStateText"));
                run.m_server.att_isSilent = false;
                // Both the hidden panel and the logged-in text sit in one condition, so the test
                // cannot pass while only half of the reconnect has happened.
                Until(() => !Active("UIManager/m_disConnectUI") && Text("ClientSample/m_loginStateText") == "登陆状态：已登录", 15f);
            }
        }

        [Fact]
        public void FirstOpenShowsLoadingThenMainAndASecondLoginGoesStraightToMain()
        {
            using (GameRun run = new GameRun())
            {
                // The loading screen shows because GameRun sets att_isFirstOpenGame back to true,
                // as on a first open.
                Until(() => Active("UIManager/m_firstLoaingUI"));
                Assert.False(Active("UIManager/m_mainUI"));
                run.UntilMainScreen();
                Assert.True(Active("UIManager/m_topMenuUI"));
                Assert.False(Active("UIManager/m_firstLoaingUI"));

                Click("ClientSample/m_guestLoginBtn");
                // The flag must first drop and then come back. This proves that a second login
                // took place, not that the first one is still standing, and that it skipped the
                // loading screen.
                Until(() => !GameGlobal.att_isLogin);
                Until(() => GameGlobal.att_isLogin);
                Assert.True(Active("UIManager/m_mainUI"));
                Assert.False(Active("UIManager/m_firstLoaingUI"));
            }
        }

        [Fact]
        public void FreeCoinsCountDownThenCollect()
        {
            // An 8-second draw interval lets the countdown, the collect button and the collect
            // itself happen inside the default waits.
            using (GameRun run = new GameRun(s => s.m_drawIntervalSec = 8))
            {
                run.UntilMainScreen();
                Until(() => Text("UIManager/m_mainUI/m_remainTimeText").StartsWith("00:0:"));
                Until(() => Active("UIManager/m_mainUI/m_collectBtn"));
                Click("UIManager/m_mainUI/m_collectBtn");
                // After the collect, the coin text is 500 more than the 10000 a new guest starts
                // with.
                Until(() => Text("UIManager/m_topMenuUI/m_coinShowText") == "10500");
                Assert.False(Active("UIManager/m_mainUI/m_collectBtn"));
            }
        }

        [Fact]
        public void LogoutFromTheDebugPanelLogsInAsTheWantedType()
        {
            using (GameRun run = new GameRun())
            {
                run.UntilMainScreen();
                // The wanted type is already the FB user, so the logout below should bring back a
                // login of that type.
                Assert.Equal(EUserType.e_FBUser, GameGlobal.att_wantToBeType);
                Click("ClientSample/m_guestLoginOutBtn");
                Until(() => GameGlobal.att_reqLoginUserType == EUserType.e_FBUser && GameGlobal.att_isLogin);
                // The "fb_" prefix shows that the new account is not the guest account named after
                // the device.
                Until(() => Text("ClientSample/m_playerInfoText").Contains("用户名：fb_"));
                Assert.Equal(EUserType.e_FBUser, PlayerData.GetLastUserType());
            }
        }
    }
}
