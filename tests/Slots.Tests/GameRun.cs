using System;
using System.IO;
using System.Reflection;
using SlotsServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Slots.Tests
{
    /// <summary>a fresh start of the game as Player builds it, against the server stand-in on a free loopback port</summary>
    public sealed class GameRun : IDisposable
    {
        public readonly GameServer m_server;
        /// <summary>every Debug line of the run</summary>
        public readonly System.Collections.Generic.List<string> m_log = new System.Collections.Generic.List<string>();

        public GameRun(Action<ServerSettings> setup = null, Action beforeStart = null)
        {
            Engine.Reset();
            // a new process: the game's statics as at start, its settings in a new folder
            foreach (PropertyInfo p in typeof(GameGlobal).GetProperties(BindingFlags.Static | BindingFlags.Public))
            {
                // Resets every writable public static property of GameGlobal to its default: zero
                // or false for value types, null for the rest. Read-only properties keep what an
                // earlier run left.
                if (p.CanWrite) p.SetValue(null, p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null);
            }
            // These two are private fields, so the loop above never reaches them. The asserted
            // texts are Chinese, so the language is fixed to e_ch.
            typeof(GameGlobal).GetField("att_isFirstOpenGame", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            typeof(GameGlobal).GetField("sm_sysLan", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, GameDeclare.ELanguage.e_ch);
            Application.Configure(null, Directory.CreateTempSubdirectory("slots").FullName);

            // Port 0 leaves the choice of port to the system. The address below takes the result
            // of Start.
            ServerSettings settings = new ServerSettings { m_port = 0 };
            if (setup != null) setup(settings);
            m_server = new GameServer(settings);
            // The address is set before beforeStart and the scene build, so the game can only
            // connect to this server.
            Environment.SetEnvironmentVariable("SLOTS_SERVER", "127.0.0.1:" + m_server.Start());
            // Hooked before the build, so the lines logged while the game starts are in m_log too.
            Application.logMessageReceived += log;
            if (beforeStart != null) beforeStart();
            GameScene.Build();
        }

        public static GameObject Find(string path) { return Program.Find(path); }
        public static string Text(string path) { return Find(path).GetComponent<Text>().text; }
        /// <summary>
        /// A missing object counts as inactive rather than throwing.
        /// </summary>
        public static bool Active(string path) { GameObject go = Find(path); return go != null && go.activeInHierarchy; }
        /// <summary>a frame first, as a player is never quicker than one: what just opened has had its Start</summary>
        public static void Click(string path) { Engine.Step(); Assert.True(EventSystem.Click(Find(path)), "nothing to click: " + path); }
        public static void Until(Func<bool> condition, float seconds = 10f) { Assert.True(Engine.RunUntil(condition, seconds)); }

        /// <summary>runs until the main screen shows after login</summary>
        public void UntilMainScreen() { Until(() => Active("UIManager/m_mainUI")); }

        void log(string condition, string stackTrace, LogType type) { m_log.Add(condition); }

        public void Dispose()
        {
            // Unhooked here, so a later run's lines never reach this list.
            Application.logMessageReceived -= log;
            Engine.Reset();
            m_server.Dispose();
        }
    }
}
