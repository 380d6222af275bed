/*
 * Runs three client networking layers against a local loopback peer and checks their framing,
 * callbacks and connection handling. ByteStreamClient and AsyncClient subclass component bases and
 * record each callback into public counters and lists, so a test can poll them with
 * LoopbackPeer.RunUntil until the expected count appears. DmClient is a plain object, so its tests
 * pump msgUpdate or closeUpdate inside the RunUntil predicate to make callbacks fire. Each test
 * gets its own class instance, and Dispose resets Engine and the peer afterwards.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ClientTcp;
using InternalClient;
using UnityEngine;
using Xunit;

namespace Slots.Tests
{
    /// <summary>GameClient's base: frames in and out through Update</summary>
    public class ByteStreamClient : DmClientByteStreamBase
    {
        /// <summary>
        /// Counts of connect and close callbacks, read by tests that wait for a given value, such
        /// as m_connects reaching 2 after a reconnect.
        /// </summary>
        public int m_connects, m_closes;
        public readonly List<ClientTcp.MsgTypeByteStream> m_received = new List<ClientTcp.MsgTypeByteStream>();
        protected override void onConnectPass() { m_connects++; }
        protected override void onClosePass() { m_closes++; }
        protected override void msgProcessPass(ClientTcp.MsgTypeByteStream msgBs) { m_received.Add(msgBs); }
    }

    /// <summary>
    /// Serializes every message as a UTF-8 string; the (string) cast throws for any other object
    /// type.
    /// </summary>
    public class AsyncClient : UAsyncTcpclientCmpBase
    {
        public int m_connects, m_closes;
        /// <summary>
        /// Type ids the base reports as completely sent, in completion order.
        /// </summary>
        public readonly List<short> m_sent = new List<short>();
        public readonly List<InternalClient.MsgTypeObject> m_received = new List<InternalClient.MsgTypeObject>();
        protected override void onConnectPass() { m_connects++; }
        protected override void onClosePass() { m_closes++; }
        protected override byte[] onSerializePass(object obj, short typeID) { return Encoding.UTF8.GetBytes((string)obj); }
        protected override object onDeserializePass(byte[] bs, short typeID) { return Encoding.UTF8.GetString(bs); }
        protected override void onSendCompleteOneMsgPass(short typeID) { m_sent.Add(typeID); }
        protected override void onProcessOneMsgPass(InternalClient.MsgTypeObject msgObj) { m_received.Add(msgObj); }
        /// <summary>
        /// Exposes the protected sendMsgObj so tests can send a string under a chosen type id.
        /// </summary>
        public void send(string text, short typeID) { sendMsgObj(text, typeID); }
    }

    public class TcpLayerTests : IDisposable
    {
        private readonly LoopbackPeer m_peer = new LoopbackPeer();

        /// <summary>
        /// xUnit calls this after each test, because it builds a new instance of the class for
        /// every test.
        /// </summary>
        public void Dispose()
        {
            Engine.Reset();
            m_peer.Dispose();
        }

        private static byte[] utf8(string s) { return Encoding.UTF8.GetBytes(s); }

        /// <summary>
        /// Returns only after onConnectPass has run once, so callers start from a connected client
        /// with m_connects at 1.
        /// </summary>
        private ByteStreamClient connectByteStream()
        {
            ByteStreamClient c = new GameObject("client").AddComponent<ByteStreamClient>();
            c.startClient("127.0.0.1", m_peer.att_port);
            LoopbackPeer.RunUntil(() => c.m_connects == 1);
            return c;
        }

        [Fact]
        public void ByteStreamBase_SendsAndReceivesFramesThroughUpdate()
        {
            ByteStreamClient c = connectByteStream();
            Assert.True(c.isConnected());

            c.sendMsg(utf8("hello"), 7);
            // The peer hands back the next decoded frame as a type id and payload pair.
            Tuple<short, byte[]> f = m_peer.Next();
            Assert.Equal(7, f.Item1);
            Assert.Equal("hello", Encoding.UTF8.GetString(f.Item2));

            m_peer.Send(9, utf8("world"));
            LoopbackPeer.RunUntil(() => c.m_received.Count == 1);
            Assert.Equal(9, c.m_received[0].m_shTypeID);
            Assert.Equal("world", Encoding.UTF8.GetString(c.m_received[0].m_bsStream));
        }

        [Fact]
        public void ByteStreamBase_ServerCloseCallsOnClose_AndNeedReconnectConnectsAgain()
        {
            ByteStreamClient c = connectByteStream();
            m_peer.DropClient();
            LoopbackPeer.RunUntil(() => c.m_closes == 1);
            Assert.False(c.isConnected());

            // Connecting again goes through the same callback, so m_connects reaches 2 rather than
            // restarting at 1.
            c.needReconnect();
            LoopbackPeer.RunUntil(() => c.m_connects == 2);
            Assert.True(c.isConnected());
        }

        [Fact]
        public void ByteStreamBase_ZeroLengthOrOversizeFrameClosesTheConnection()
        {
            // A fresh client for each bad length, since the first one ends up closed; -1 as a
            // short has the same bits as 65535.
            foreach (short badLength in new short[] { 0, -1 })
            {
                ByteStreamClient c = connectByteStream();
                // The declared length in the header does not match the one-byte payload that
                // follows it.
                m_peer.SendRaw(LoopbackPeer.Frame(badLength, 3, utf8("x")));
                LoopbackPeer.RunUntil(() => c.m_closes == 1);
                Assert.Empty(c.m_received);
                // Removes the closed client's GameObject before the next round connects another
                // one.
                UnityEngine.Object.DestroyImmediate(c.gameObject);
            }
        }

        /// <summary>
        /// The connect count is an int array so that the lambda built here can update a value the
        /// caller still sees; a ref parameter could not be captured.
        /// </summary>
        private DmClient normalClient(DmClient.MsgSendMode mode, List<ClientTcp.MsgTypeObject> received, int[] connects)
        {
            DmClient client = new DmClient();
            client.m_msgSendMode = mode;
            // The interval is 0 here and raised to 10 later in the random-mode test, where a send
            // must still be under way when the peer drops.
            client.setSendIntervalTime(0);
            // null for what it cannot serialize, as GameClient's serializer for a type it does not know
            client.setNetEventCallbackFunc((obj, id) => obj is string text ? utf8(text) : null, (bs, id) => Encoding.UTF8.GetString(bs),
                () => connects[0]++, () => { }, m => received.Add(m));
            client.setSocketInfo("127.0.0.1", m_peer.att_port);
            client.startConnect();
            // DmClient delivers its callbacks only when msgUpdate is pumped, so the wait calls it
            // on each poll.
            LoopbackPeer.RunUntil(() => { client.msgUpdate(); return connects[0] == 1; });
            return client;
        }

        [Fact]
        public void DmClient_NormalMode_SerializesOutAndDeserializesIn()
        {
            List<ClientTcp.MsgTypeObject> received = new List<ClientTcp.MsgTypeObject>();
            int[] connects = new int[1];
            DmClient client = normalClient(DmClient.MsgSendMode.e_normal, received, connects);

            client.appendSendMsg("ping", 4);
            Tuple<short, byte[]> f = m_peer.Next();
            Assert.Equal(4, f.Item1);
            Assert.Equal("ping", Encoding.UTF8.GetString(f.Item2));

            m_peer.Send(5, utf8("pong"));
            LoopbackPeer.RunUntil(() => { client.msgUpdate(); return received.Count == 1; });
            Assert.Equal("pong", received[0].m_kObj);
            Assert.Equal(5, received[0].m_shTypeID);

            // a type id of 0 is refused and nothing goes out
            client.appendSendMsg("refused", 0);
            client.appendSendMsg("after", 6);
            // The peer's next frame is "after", which shows that the type 0 message produced no
            // frame.
            Assert.Equal("after", Encoding.UTF8.GetString(m_peer.Next().Item2));

            // a message the serializer cannot turn to bytes closes the connection
            client.appendSendMsg(42, 13);
            // The close is observed by pumping closeUpdate, not msgUpdate.
            LoopbackPeer.RunUntil(() => { client.closeUpdate(); return !client.isConnected(); });
        }

        [Fact]
        public void DmClient_RandomMode_MessagesSentInRandomPiecesArriveWhole()
        {
            List<ClientTcp.MsgTypeObject> received = new List<ClientTcp.MsgTypeObject>();
            int[] connects = new int[1];
            DmClient client = normalClient(DmClient.MsgSendMode.e_random, received, connects);

            // 703 bytes of text; the trailing "end" checks that the tail of the long payload
            // arrives intact.
            string longText = new string('a', 700) + "end";
            List<ClientTcp.MsgTypeObject> batch = new List<ClientTcp.MsgTypeObject>();
            batch.Add(new ClientTcp.MsgTypeObject { m_kObj = longText, m_shTypeID = 11 });
            // The int 42 makes the serializer return null, and the peer's next two frames are 11
            // and 12, so nothing for type 13 arrives between them.
            batch.Add(new ClientTcp.MsgTypeObject { m_kObj = 42, m_shTypeID = 13 });
            batch.Add(new ClientTcp.MsgTypeObject { m_kObj = "second", m_shTypeID = 12 });
            client.appendSendMsgRandom(batch);

            // Passes 20000, where the other tests call Next with no argument.
            Tuple<short, byte[]> first = m_peer.Next(20000);
            Assert.Equal(11, first.Item1);
            Assert.Equal(longText, Encoding.UTF8.GetString(first.Item2));
            Tuple<short, byte[]> second = m_peer.Next(20000);
            Assert.Equal(12, second.Item1);
            Assert.Equal("second", Encoding.UTF8.GetString(second.Item2));

            // the server drops the connection while a long message is still going out in pieces
            client.setSendIntervalTime(10);
            client.appendSendMsgRandom(new List<ClientTcp.MsgTypeObject> { new ClientTcp.MsgTypeObject { m_kObj = new string('b', 3000), m_shTypeID = 14 } });
            // The message starts going out, the peer drops mid-send, and the pause afterwards
            // comes before the client is polled for the close.
            System.Threading.Thread.Sleep(100);
            m_peer.DropClient();
            System.Threading.Thread.Sleep(300);
            LoopbackPeer.RunUntil(() => { client.closeUpdate(); return !client.isConnected(); });
        }

        private AsyncClient connectAsync()
        {
            AsyncClient c = new GameObject("async").AddComponent<AsyncClient>();
            c.startClient("127.0.0.1", m_peer.att_port);
            LoopbackPeer.RunUntil(() => c.m_connects == 1);
            return c;
        }

        [Fact]
        public void UAsyncTcpClient_SendCompletesAndReceivedMessagesAreProcessedInUpdate()
        {
            AsyncClient c = connectAsync();
            // The frame reaching the peer and the send-complete callback are checked separately,
            // because the callback is recorded later, on the client's side.
            c.send("abc", 21);
            Tuple<short, byte[]> f = m_peer.Next();
            Assert.Equal(21, f.Item1);
            Assert.Equal("abc", Encoding.UTF8.GetString(f.Item2));
            LoopbackPeer.RunUntil(() => c.m_sent.Contains(21));

            // two frames in one write, the second split over two writes
            byte[] one = LoopbackPeer.Frame(3, 22, utf8("one"));
            byte[] two = LoopbackPeer.Frame(3, 23, utf8("two"));
            byte[] all = new byte[one.Length + two.Length];
            one.CopyTo(all, 0);
            two.CopyTo(all, one.Length);
            // The first write holds frame one plus the first 2 bytes of frame two, and the second
            // write holds the rest, so the client must buffer a partial frame between reads.
            m_peer.SendRaw(all[..(one.Length + 2)]);
            m_peer.SendRaw(all[(one.Length + 2)..]);
            // Both frames must come out in order from the two writes.
            LoopbackPeer.RunUntil(() => c.m_received.Count == 2);
            Assert.Equal("one", c.m_received[0].m_kObj);
            Assert.Equal((short)23, c.m_received[1].m_shTypeID);

            m_peer.DropClient();
            LoopbackPeer.RunUntil(() => c.m_closes == 1);
            Assert.False(c.isConnected());
        }

        [Fact]
        public void UAsyncTcpClient_StopWhileTheConnectIsPendingReturnsAtOnce()
        {
            // a server whose accept queue is full leaves the next connect pending
            using (Socket busy = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            using (Socket first = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                busy.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                busy.Listen(0);
                // This connection takes the only backlog slot of a listener that never accepts.
                first.Connect(busy.LocalEndPoint);
                AsyncClient c = new GameObject("async").AddComponent<AsyncClient>();
                c.startClient("127.0.0.1", ((IPEndPoint)busy.LocalEndPoint).Port);
                // stopClient runs on a task, so a hang fails the test after 3000 ms instead of
                // blocking the test thread.
                Assert.True(System.Threading.Tasks.Task.Run(() => c.stopClient()).Wait(3000));
                Assert.False(c.isConnected());
            }
        }

        [Fact]
        public void UAsyncTcpClient_ZeroLengthFrameOrTypeIdZeroClosesTheConnection()
        {
            AsyncClient c = connectAsync();
            // A header declaring zero length, with no payload behind it.
            m_peer.SendRaw(LoopbackPeer.Frame(0, 3, new byte[0]));
            LoopbackPeer.RunUntil(() => c.m_closes == 1);
            Assert.Empty(c.m_received);
            UnityEngine.Object.DestroyImmediate(c.gameObject);

            AsyncClient d = connectAsync();
            // Unlike DmClient, which refuses type id 0 and stays connected, this client closes on
            // it.
            d.send("bad", 0);
            LoopbackPeer.RunUntil(() => d.m_closes == 1);
            Assert.False(d.isConnected());
            // No frame from the refused send reached the peer.
            Assert.True(m_peer.m_frames.Count == 0);
        }
    }
}
