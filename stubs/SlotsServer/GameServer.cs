// Stand-in for the game server: the network side. Each frame is 2 bytes body length, 2 bytes
// message type (SlotsProto.MsgType), then the protobuf-net body; every request gets its answer
// from SlotsRules, and DrawUpdate / UpdateFirePoint are pushed every second to a logged-in player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using ProtoBuf.Meta;
using SlotsProto;

namespace SlotsServer
{
    public sealed class GameServer : IDisposable
    {
        private static readonly Dictionary<MsgType, Type> sm_requestTypes = new Dictionary<MsgType, Type>
        {
            { MsgType.e_Heartbeat, typeof(HeartbeatReq) }, { MsgType.e_Login, typeof(LoginReq) },
            { MsgType.e_Logout, typeof(LogoutReq) }, { MsgType.e_Register, typeof(RegisterReq) },
            { MsgType.e_PlayerInfo, typeof(PlayerInfoReq) }, { MsgType.e_FBValidate, typeof(FBValidateReq) },
            { MsgType.e_EnterSlotsGame, typeof(EnterSlotsGameReq) }, { MsgType.e_LeaveSlotsGame, typeof(LeaveSlotsGameReq) },
            { MsgType.e_LaohujiPlayerPullRod, typeof(LaohujiPlayerPullRodReq) }, { MsgType.e_Draw, typeof(DrawReq) },
            { MsgType.e_UpdateElementInfo, typeof(UpdateElementInfoReq) }, { MsgType.e_ComposeElement, typeof(ComposeElementReq) },
            { MsgType.e_SaleElement, typeof(SaleElementReq) }, { MsgType.e_IpaVerify, typeof(IpaVerifyReq) },
            { MsgType.e_AdsView, typeof(AdsViewReq) },
        };

        private readonly ServerSettings m_settings;
        private readonly SlotsRules m_rules;
        private TcpListener m_listener;
        private readonly List<Session> m_sessions = new List<Session>();
        private Timer m_pushTimer;

        /// <summary>when set, the server reads but answers nothing (a server gone silent)</summary>
        public volatile bool att_isSilent;

        public GameServer(ServerSettings settings)
        {
            m_settings = settings;
            string lines = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "LineSample_30.xml");
            m_rules = new SlotsRules(settings, PayLines.Load(lines));
        }

        public SlotsRules att_rules { get { return m_rules; } }

        /// <summary>listens on 127.0.0.1 (port 0 takes a free one) and returns the port</summary>
        public int Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, m_settings.m_port);
            m_listener.Start();
            new Thread(acceptLoop) { IsBackground = true }.Start();
            m_pushTimer = new Timer(pushAll, null, 1000, 1000);
            return ((IPEndPoint)m_listener.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            if (m_pushTimer != null) m_pushTimer.Dispose();
            if (m_listener != null) m_listener.Stop();
            lock (m_sessions) foreach (Session s in m_sessions) s.close();
        }

        private void acceptLoop()
        {
            try
            {
                while (true)
                {
                    Session s = new Session(m_listener.AcceptTcpClient());
                    lock (m_sessions) m_sessions.Add(s);
                    new Thread(() => readLoop(s)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void readLoop(Session s)
        {
            try
            {
                byte[] head = new byte[4];
                while (readFull(s.m_stream, head))
                {
                    short len = BitConverter.ToInt16(head, 0);
                    MsgType type = (MsgType)BitConverter.ToInt16(head, 2);
                    if (len <= 0) break;
                    byte[] body = new byte[len];
                    if (!readFull(s.m_stream, body)) break;
                    if (att_isSilent) continue;
                    if (!sm_requestTypes.TryGetValue(type, out Type reqType))
                    {
                        Console.WriteLine("unknown message type " + (int)type);
                        continue;
                    }
                    object req = RuntimeTypeModel.Default.Deserialize(new MemoryStream(body), null, reqType);
                    foreach (object res in m_rules.handle(s.m_player, req, p => s.m_player = p))
                    {
                        s.send(res);
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException) && !(e is ObjectDisposedException)) Console.WriteLine("session error: " + e);
            }
            s.close();
            lock (m_sessions) m_sessions.Remove(s);
        }

        private void pushAll(object state)
        {
            if (att_isSilent) return;
            Session[] sessions;
            lock (m_sessions) sessions = m_sessions.ToArray();
            foreach (Session s in sessions)
            {
                if (s.m_player == null) continue;
                try
                {
                    foreach (object res in m_rules.timerPush(s.m_player)) s.send(res);
                }
                catch (Exception) { s.close(); }
            }
        }

        private static bool readFull(Stream s, byte[] buf)
        {
            int got = 0;
            while (got < buf.Length)
            {
                int n = s.Read(buf, got, buf.Length - got);
                if (n == 0) return false;
                got += n;
            }
            return true;
        }

        private static System.Reflection.PropertyInfo typeIDOf(Type t) { return t.GetProperty("m_typeID"); }

        private sealed class Session
        {
            private readonly TcpClient m_client;
            public readonly NetworkStream m_stream;
            public SlotsRules.Player m_player;

            public Session(TcpClient client)
            {
                m_client = client;
                m_client.NoDelay = true;
                m_stream = client.GetStream();
            }

            public void send(object res)
            {
                MemoryStream ms = new MemoryStream();
                Serializer.NonGeneric.Serialize(ms, res);
                byte[] body = ms.ToArray();
                short type = (short)(MsgType)typeIDOf(res.GetType()).GetValue(res);
                byte[] frame = new byte[4 + body.Length];
                BitConverter.GetBytes((short)body.Length).CopyTo(frame, 0);
                BitConverter.GetBytes(type).CopyTo(frame, 2);
                body.CopyTo(frame, 4);
                lock (this) m_stream.Write(frame, 0, frame.Length);
            }

            public void close() { m_client.Close(); }
        }
    }
}
