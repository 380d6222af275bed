/*
 * Listens on a free loopback port and lets a test act as the server for a client. The constructor
 * starts the listener and an accept loop on the thread pool. Each accepted connection gets its own
 * read loop, which cuts the stream into frames and queues their type and body in m_frames for Next
 * to take. Send and SendRaw write to the client accepted last. Frame takes the length apart from
 * the body, so a header can state a length that differs from the body.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Slots.Tests
{
    /// <summary>a server on loopback that reads and writes frames of 2 bytes length, 2 bytes type, body</summary>
    public sealed class LoopbackPeer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which att_port reads back once the listener has
        /// started.
        /// </summary>
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// This field is replaced on each accept made on the accept thread, and it is read by the
        /// test thread.
        /// </summary>
        private TcpClient m_client;
        public readonly BlockingCollection<Tuple<short, byte[]>> m_frames = new BlockingCollection<Tuple<short, byte[]>>();
        public volatile bool m_closedByClient;

        public LoopbackPeer()
        {
            m_listener.Start();
            // The loop runs until Stop in Dispose makes AcceptTcpClient throw, and the empty catch
            // then ends it.
            Task.Run(acceptLoop);
        }

        public int att_port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }
        public bool att_accepted { get { return m_client != null; } }

        private void acceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient c = m_listener.AcceptTcpClient();
                    m_closedByClient = false;
                    m_client = c;
                    Task.Run(() => readLoop(c));
                }
            }
            catch (Exception) { }
        }

        private void readLoop(TcpClient c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                byte[] head = new byte[4];
                // The length counts the body only, in BitConverter's machine byte order; on a
                // little-endian machine, a header of 05 00 01 00 followed by 5 bytes queues type 1
                // with a 5-byte body.
                while (readFull(s, head))
                {
                    short len = BitConverter.ToInt16(head, 0);
                    // A header length above 32767 reads as negative, so the array allocation
                    // throws and that connection ends.
                    byte[] body = new byte[len];
                    if (!readFull(s, body)) break;
                    m_frames.Add(Tuple.Create(BitConverter.ToInt16(head, 2), body));
                }
            }
            catch (Exception) { }
            // This is reached both at end of stream and after any exception.
            m_closedByClient = true;
            c.Close();
        }

        private static bool readFull(Stream s, byte[] buf)
        {
            int got = 0;
            while (got < buf.Length)
            {
                int n = s.Read(buf, got, buf.Length - got);
                // Read returns 0 at end of stream, so a partly received frame counts as a closed
                // connection.
                if (n == 0) return false;
                got += n;
            }
            return true;
        }

        public static byte[] Frame(short length, short typeID, byte[] body)
        {
            byte[] frame = new byte[4 + body.Length];
            BitConverter.GetBytes(length).CopyTo(frame, 0);
            BitConverter.GetBytes(typeID).CopyTo(frame, 2);
            body.CopyTo(frame, 4);
            return frame;
        }

        public void Send(short typeID, byte[] body) { SendRaw(Frame((short)body.Length, typeID, body)); }

        public void SendRaw(byte[] bytes)
        {
            // A connection must have been accepted first (see att_accepted).
            m_client.GetStream().Write(bytes, 0, bytes.Length);
        }

        /// <summary>the next frame the client sent, within the deadline</summary>
        public Tuple<short, byte[]> Next(int timeoutMs = 5000)
        {
            // This waits up to timeoutMs and then fails the test instead of returning null.
            Assert.True(m_frames.TryTake(out Tuple<short, byte[]> f, timeoutMs), "no frame from the client in time");
            return f;
        }

        /// <summary>
        /// Closing from this side also ends the read loop, which sets m_closedByClient as well.
        /// </summary>
        public void DropClient() { m_client.Close(); }

        public void Dispose()
        {
            m_listener.Stop();
            if (m_client != null) m_client.Close();
        }

        /// <summary>frames of the engine stand-in until the condition holds</summary>
        public static void RunUntil(Func<bool> condition, float seconds = 10f)
        {
            Assert.True(Engine.RunUntil(condition, seconds), "condition not met in time");
        }
    }
}
