/*
 * Runs a threaded TCP client that frames each message as a 2-byte body length, a 2-byte type ID
 * and then the body, in one of three send modes chosen by m_msgSendMode. startConnect resolves the
 * host, creates the socket and starts a connect thread. When the connection succeeds, that thread
 * starts one receive thread and one send thread that matches the mode. Worker threads reach the
 * caller only through locked message lists and flags: appended messages wait in send queues,
 * received messages wait for msgUpdate or msgUpdate_ByteStream, and errors set a close request
 * instead of closing directly. The owner must keep polling the update methods and closeUpdate;
 * closeUpdate runs closeConnect to stop the threads, close the socket and raise the close
 * callback.
 */
namespace ClientTcp {
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Expected call order: set m_msgSendMode, then setNetEventCallbackFunc or
    /// setNetEventCallbackFunc_ByteStream, then setSocketInfo, then startConnect. After that, poll
    /// msgUpdate or msgUpdate_ByteStream and closeUpdate from the owning thread.
    /// </summary>
    public class DmClient {
        /// <summary>
        /// The returned array becomes the message body. It must be non-empty and at most
        /// Int16.MaxValue bytes, otherwise the send path requests a close. It is called on the send
        /// thread.
        /// </summary>
        public delegate byte[] Serialize_callback(object obj, Int16 typeID);   // 序列化回调
        /// <summary>
        /// Called on the receive thread with exactly the body length announced in the header,
        /// together with the header's type ID.
        /// </summary>
        public delegate object Deserialize_callback(byte[] bs, Int16 typeID);  // 反序列化回调
        public delegate void NetEvent_callback();                              // 网络开闭的回调
        /// <summary>
        /// The two message processors are invoked from msgUpdate and msgUpdate_ByteStream, so they
        /// run on whichever thread polls those methods, not on a socket thread.
        /// </summary>
        public delegate void MsgProcess_callback(MsgTypeObject msgObj);     // 接收消息回调
        public delegate void MsgProcess_ByteStream_callback(MsgTypeByteStream msgByte);       // 以字节流接收消息回调
        
        /// <summary>
        /// e_normal frames each object message alone and writes it in frames of up to 4096 bytes
        /// with a pause after each frame. e_random concatenates a whole queued batch and writes it
        /// in random pieces of 1 to 99 bytes. e_byteMsg skips serialization and sends
        /// caller-supplied bytes with the same framing as e_normal.
        /// </summary>
        public enum MsgSendMode
        {
            e_normal = 0,           // 普通发送模式
            e_random = 1,           // 随机发送模式
            e_byteMsg = 2,          // 直接发送字节流模式
        }
        /// <summary>
        /// Read by the callback setters, the append methods, the startConnect checks, the connect
        /// thread's choice of send loop and the receive thread's decoding path, so it has to be set
        /// before callbacks are registered and left alone while connected.
        /// </summary>
        public MsgSendMode m_msgSendMode = MsgSendMode.e_normal;

        private Serialize_callback m_cbSerializeCallbackFunc = null;                        // 序列化回调
        private Deserialize_callback m_cbDeserializeCallbackFunc = null;                    // 反序列化回调
        private MsgProcess_callback m_cbMsgProcessCallbackFunc = null;                      // 接收消息回调
        private MsgProcess_ByteStream_callback m_cbMsgProcessByteStreamCallbackFunc = null; // 以字节流接收消息回调
        private NetEvent_callback m_cbOnConnect_callback = null;                            // 连接建立回调
        private NetEvent_callback m_cbOnClose_callback = null;                              // 连接断开回调

        /// <summary>
        /// Set by the connect thread only after both worker threads have started. The next
        /// msgUpdate call clears it, so onConnect runs once per connection and on the polling
        /// thread.
        /// </summary>
        private bool m_isStartCallOnConnect = false;                                        // 是否开始调用m_cbOnConnect_callback回调

        private int m_port = 0;                                                            // 端口号
        private string m_ipAddress = "";                                                   // Ip地址

        /// <summary>
        /// Caps both the bytes requested per body Receive call and the size of each frame written
        /// by sendOneMsgByBaseProtocol.
        /// </summary>
        private const int cm_msgOnceTransitionMaxSize = 4096;                              // 消息传输时一次发送的最大消息传输长度
        private const int cm_msgHeadLen = 4;                                               // 消息头的长度。它包含2个short，一个是消息名，一个是消息类型。short占用2个字节，所以为4
        private const int cm_msgSizeLen = 2;                                               // 消息大小占用两个字节
        private const int cm_msgTypeLen = 2;                                               // 消息类型占用两个字节
        /// <summary>
        /// The body length is written into a signed 16-bit header field, so 32767 is the largest
        /// length it can carry. Both send paths reject longer bodies by requesting a close.
        /// </summary>
        private const int cm_maxMsgBodySize = Int16.MaxValue;                                    // 消息体的最大值为Int16的最大值
        /// <summary>
        /// Each append method compares the socket's SendBufferSize with this value and requests a
        /// close instead of queuing when it is larger.
        /// </summary>
        private const int cm_maxSocketSendBufferSize = 2 * 1024 * 1024;                     // socket的缓冲区最大长度

        private System.Net.Sockets.Socket m_clientSocket = null;                     // 基础的socket
        private Thread m_threadForConnect = null;                                    // 建立连接的线程
        private Thread m_threadForRecv = null;                                       // 接收的线程
        private Thread m_threadForSend = null;                                       // 发送的线程

        /// <summary>
        /// These three loop flags are set to false by the matching closeThreadFor method to stop a
        /// loop, then reset to true once the thread has exited so that the next connection's
        /// threads will run.
        /// </summary>
        private bool m_threadForConnectContinue = true;                              // 连接线程循环的标志
        private bool m_threadForRecvContinue = true;                                 // 接收线程循环的标志
        private bool m_threadForSendContinue = true;                                 // 发送线程循环的标志
        /// <summary>
        /// Worker threads set this through setNeedClose. Only closeUpdate acts on it, so the close
        /// happens on the polling thread.
        /// </summary>
        private bool m_needCloseFlag = false;                                        // 是否需要关闭连接的标志
        /// <summary>
        /// True only while closeConnect runs. Worker loops return when they see it, and Receive or
        /// Send exceptions raised during that window are neither logged nor turned into a new close
        /// request.
        /// </summary>
        private bool m_exitFlag = false;                                             // 有多种情况需要关闭在某些特定情况使用此标志避免socket阻塞

        /// <summary>
        /// Every queue list is used as its own lock object, shared between the caller thread and
        /// the socket threads.
        /// </summary>
        List<MsgTypeObject> m_recvMsgList = new List<MsgTypeObject>();             // 接收到的对象消息集合
        List<MsgTypeByteStream> m_recvMsgList_ByteStream = new List<MsgTypeByteStream>();   // 接收到的的纯字节消息集合

        List<MsgTypeObject> m_sendMsgList = new List<MsgTypeObject>();             // 即将发送的对象消息集合     => 普通的发送消息集合
        List<MsgTypeObject> m_sendMsgListRandom = new List<MsgTypeObject>();       // 即将发送的对象消息集合     => 随机粘包次数传输的发送消息集合
        List<MsgTypeByteStream> m_sendMsgListBytesStream = new List<MsgTypeByteStream>();   // 即将发送的纯字节消息集合  => 自定义消息协议的发送消息集合

        /// <summary>
        /// The pause applies after every frame in e_normal and e_byteMsg and after every random
        /// piece in e_random. With the default 50 ms, a 5000-byte framed message goes out as two
        /// frames and takes about 100 ms.
        /// </summary>
        private int m_sendIntervalTime = 50;                                        // 发送的间隔时间(总间隔时间 = 传输间隔时间 * 传输次数)(单位为毫秒)

        // get方法
        public long getIdentity() { return (long)m_clientSocket.Handle; }           //获取身份标识(这是一个唯一值)
        /// <summary>
        /// This getter, getRemoteEndPoint and getIdentity above all dereference m_clientSocket, so
        /// they are usable only between startConnect and closeConnect, while the socket exists.
        /// </summary>
        public EndPoint getLocalEndPoint() { return m_clientSocket.LocalEndPoint; } //获取本地节点
        public EndPoint getRemoteEndPoint() { return m_clientSocket.RemoteEndPoint; }//获取远程节点

        //---------------------------------------------------------------------------------------------------------------------
        public void msgUpdate() {    
            // Nothing is dispatched while disconnected. Messages still queued at that point are
            // discarded later by clearMsgList inside closeConnect.
            if(!isConnected()) {
                return;
            }
            // 调用连接建立的回调
            if (m_isStartCallOnConnect == true) {
                // The flag is cleared before the callback is invoked, so a callback that calls
                // msgUpdate again cannot fire onConnect twice.
                m_isStartCallOnConnect = false;

                if (m_cbOnConnect_callback != null) {
                    m_cbOnConnect_callback();
                }
            }         

            // When no processor is set, received objects are not consumed and stay queued.
            if(m_cbMsgProcessCallbackFunc != null) {
                // The processor runs while this lock is held, so the receive thread blocks on its
                // next enqueue until every callback in the batch has returned.
                lock (m_recvMsgList) {
                    for (int i = 0; i < m_recvMsgList.Count; i++) {
                        MsgTypeObject msgT = m_recvMsgList[i];
                        m_cbMsgProcessCallbackFunc(msgT);
                    }
                    // The list is cleared after the loop, so each message queued before this call
                    // is delivered exactly once.
                    m_recvMsgList.Clear();
                }
            }
        }

        //--------------------------------------------------------------------------------------------------------------------- 
        // 将收到的字节消息转化为字节流消息
        public void msgUpdate_ByteStream() { 
            if(!isConnected()) {
                return;
            }
            // 调用连接建立的回调
            if (m_isStartCallOnConnect == true) {
                // Same one-shot onConnect handling as msgUpdate, so a caller should poll only the
                // update method that matches the mode.
                m_isStartCallOnConnect = false;

                if (m_cbOnConnect_callback != null) {
                    m_cbOnConnect_callback();
                }
            }

            if(m_cbMsgProcessByteStreamCallbackFunc != null) {
                // As in msgUpdate, the byte-stream processor runs under the list lock, which
                // delays the receive thread's enqueue until the whole batch has been handled.
                lock (m_recvMsgList_ByteStream) {
                    for (int i = 0; i < m_recvMsgList_ByteStream.Count; ++i) {
                        MsgTypeByteStream msgBs = m_recvMsgList_ByteStream[i];
                        m_cbMsgProcessByteStreamCallbackFunc(msgBs);
                    }
                    m_recvMsgList_ByteStream.Clear();
                }
            }

        }

        //--------------------------------------------------------------------------------------------------------------------- 
        // 关闭的循环
        public void closeUpdate() {
            // Worker threads only set m_needCloseFlag because closeConnect waits for every worker
            // thread to exit. If a worker called it, the worker would wait forever for itself, so
            // the close has to be run from this polled method.
            if(m_needCloseFlag == true) {
                closeConnect();
                // The flag is reset only after closeConnect has finished, so a request raised
                // during the close itself is cleared too.
                m_needCloseFlag = false;
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        public void setSendIntervalTime(int sm) { m_sendIntervalTime = sm; }
        /// <summary>
        /// Returns the stored millisecond count converted to float.
        /// </summary>
        public float getSendIntervalTime() { return m_sendIntervalTime; }


        //---------------------------------------------------------------------------------------------------------------------
        // 设置网络事件回调
        public void setNetEventCallbackFunc(Serialize_callback serFunc,
                                            Deserialize_callback deserFunc,
                                            NetEvent_callback onConnect,
                                            NetEvent_callback onClose,
                                            MsgProcess_callback processFunc) {
            // Validation depends on the current mode: the object modes require all five delegates,
            // and byte-stream mode refuses this setter entirely. The mode must therefore be chosen
            // before this call.
            if (m_msgSendMode == MsgSendMode.e_normal ||
                m_msgSendMode == MsgSendMode.e_random) {
                if(serFunc == null || deserFunc == null || onConnect == null || onClose == null || processFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogError("设置网络事件回调的5个方法中有空方法");
                    return;
                }
            } else if (m_msgSendMode == MsgSendMode.e_byteMsg) {
                DebugLog_AllPlatform.DebugLog.LogError("发送模式为字节流发送, 不能调用此方法");
                return;
            }

            // Fields are assigned only after validation passes, so a rejected call leaves the
            // earlier callbacks in place.
            m_cbSerializeCallbackFunc = serFunc;
            m_cbDeserializeCallbackFunc = deserFunc;
            m_cbOnConnect_callback = onConnect;
            m_cbOnClose_callback = onClose;
            m_cbMsgProcessCallbackFunc = processFunc;
        }

        //---------------------------------------------------------------------------------------------------------------------
        // 设置网络事件回调
        public void setNetEventCallbackFunc_ByteStream(NetEvent_callback onConnect,
                                                       NetEvent_callback onClose,
                                                       MsgProcess_ByteStream_callback processFunc) {
            // Mirror of setNetEventCallbackFunc: this setter is accepted only in e_byteMsg mode,
            // and all three delegates are required.
            if (m_msgSendMode == MsgSendMode.e_byteMsg) {
                if (onConnect == null || onClose == null || processFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogError("设置网络事件回调的5个方法中有空方法");
                    return;
                }
            } else {
                DebugLog_AllPlatform.DebugLog.LogError("发送模式为字节流发送, 不能调用此方法");
                return;
            }
         
            m_cbOnConnect_callback = onConnect;
            m_cbOnClose_callback = onClose;
            m_cbMsgProcessByteStreamCallbackFunc = processFunc;
        }

        //---------------------------------------------------------------------------------------------------------------------
        // 设置socket需要的ip地址和端口号
        public void setSocketInfo(string ip , int port) {
            // Only null is rejected. The port is stored without a range check; an invalid port
            // makes Socket.Connect throw inside the connect thread, which turns the exception into
            // a close request.
            if (ip == null) {
                DebugLog_AllPlatform.DebugLog.LogError("ip == null");
                return;
            }

            this.m_ipAddress = ip;
            this.m_port = port;
        }

        //---------------------------------------------------------------------------------------------------------------------
        public void startConnect() {
            // A non-null socket means a connection attempt is in progress or a connection is open.
            // closeConnect sets the field back to null.
            if (m_clientSocket != null) {
                DebugLog_AllPlatform.DebugLog.LogWarning("socket have be already in workflow");
                return;
            }

            // Clears any close request left by an earlier connection so that it cannot close the
            // new one.
            m_needCloseFlag = false;

            // Refuses to start while any thread from an earlier connection is still alive.
            // closeConnect waits for all three threads to exit and nulls the fields.
            if (m_threadForConnect != null && m_threadForConnect.IsAlive == true) {
                DebugLog_AllPlatform.DebugLog.LogError("m_threadForConnect.IsAlive");
                return;
            }

            if (m_threadForRecv != null && m_threadForRecv.IsAlive == true) {
                DebugLog_AllPlatform.DebugLog.LogError("m_threadForRecv.IsAlive");
                return;
            }

            if (m_threadForSend != null && m_threadForSend.IsAlive == true) {
                DebugLog_AllPlatform.DebugLog.LogError("m_threadForSend.IsAlive");
                return;
            }

            // The required callbacks depend on the mode: the object modes need a serializer, a
            // deserializer and an object processor, while byte mode needs the byte-stream
            // processor. onConnect and onClose are always required.
            if(m_msgSendMode != MsgSendMode.e_byteMsg) {
                if (m_cbSerializeCallbackFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogError("m_cbSerializeCallbackFunc == null");
                    return;
                }

                if (m_cbDeserializeCallbackFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogError("m_cbDeserializeCallbackFunc == null");
                    return;
                }

                if (m_cbMsgProcessCallbackFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogError("m_cbMsgProcessCallbackFunc == null");
                    return;
                }
            } else {
                if (m_cbMsgProcessByteStreamCallbackFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogError("m_cbMsgProcessByteStreamCallbackFunc == null");
                    return;
                }
            }

            if (m_cbOnConnect_callback == null) {
                DebugLog_AllPlatform.DebugLog.LogError("m_cbOnConnect_callback == null");
                return;
            }

            if (m_cbOnClose_callback == null) {
                DebugLog_AllPlatform.DebugLog.LogError("m_cbOnClose_callback == null");
                return;
            }

            // Resolves on the calling thread. A name that cannot be resolved makes
            // Dns.GetHostAddresses throw, and the exception reaches the caller rather than being
            // logged here.
            IPAddress[] address = Dns.GetHostAddresses(m_ipAddress);
            if (address == null || address.Length == 0) {
                DebugLog_AllPlatform.DebugLog.LogError("address == null || address.Length == 0");
                return;
            }

            // The socket's address family is taken from the first resolved address only. Connect
            // later resolves the host string again.
            if (address[0].AddressFamily == AddressFamily.InterNetworkV6) {
                DebugLog_AllPlatform.DebugLog.Log("Now is ipv6 net evn");
                m_clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }
            else {
                DebugLog_AllPlatform.DebugLog.Log("Now is ipv4 net evn");
                m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }

            m_clientSocket.SendBufferSize = 64 * 1024;   // 固定发送缓冲区（Linux会自动增长到超过cm_maxSocketSendBufferSize）
            // A background thread, so it does not keep the process alive. It owns the blocking
            // Connect call and starts the worker threads.
            m_threadForConnect = new Thread(callback_connect);
            m_threadForConnect.IsBackground = true;
            m_threadForConnect.Start();

        }

        //---------------------------------------------------------------------------------------------------------------------
        //关闭连接(同时关闭阻塞的线程)
        public void closeConnect() {
            // Set first, so that worker threads woken by the shutdown below return quietly instead
            // of reporting errors or requesting another close.
            m_exitFlag = true;

            //首先想服务器发送断开连接的请求(服务器收到后会断开连接, 客户端就会收到客户端请求正常关闭的通知)
            if (m_clientSocket != null && m_clientSocket.Connected == true) {
                try {
                    // Shutting down both directions makes a Receive blocked on the receive thread
                    // return 0 or throw. This is what lets closeThreadForRecv below finish
                    // waiting.
                    m_clientSocket.Shutdown(SocketShutdown.Both);
                } catch (SocketException e) {
                    DebugLog_AllPlatform.DebugLog.LogWarning("DmClient.closeConnect() : " + e);
                }

                #region 排空已接收的数据
                // Poll(-1) waits with no timeout until the socket is readable, which includes end
                // of stream. The loop then reads one byte at a time and stops at a zero-length
                // read or an exception.
                if (m_clientSocket.Poll(-1, SelectMode.SelectRead)) // 排空已接收的数据
                {
                    byte[] chs = new byte[1];
                    while (true) {
                        int recvLen = 0;
                        try {
                            recvLen = m_clientSocket.Receive(chs);
                        } catch {
                            recvLen = 0;
                        }

                        if (recvLen == 0 ) {
                            break;
                        }
                        Thread.Sleep(1);
                    }
                }
                #endregion
            }

            //关闭发送线程和接收线程(线程不能放在套接字后面关闭, 会报异常)
            closeThreadForRecv();
            // Each closeThreadFor call blocks until its thread has exited. The receive thread is
            // stopped first because it may sit in a blocking Receive that the earlier shutdown has
            // released.
            closeThreadForSend();
            closeThreadForConnect();

            //清除列表 防止残留数据
            clearMsgList();

            // When no socket exists, the method returns without calling onClose. If a socket was
            // created, onClose does run, even when the connect attempt failed before any
            // connection existed.
            if (this.m_clientSocket == null) {
                m_exitFlag = false;
                return;
            }
            if (this.m_clientSocket != null) {
                this.m_clientSocket.Close();
                this.m_clientSocket = null;
            }

            //调用连接断开的回调
            if (this.m_cbOnClose_callback != null) {
                // onClose runs on whichever thread called closeConnect, normally the one polling
                // closeUpdate.
                m_cbOnClose_callback();
            }

            DebugLog_AllPlatform.DebugLog.Log("...end connect");
            m_exitFlag = false;
        }

        //---------------------------------------------------------------------------------------------------------------------
        // 是否已连接
        public bool isConnected() {
            // Socket.Connected reflects the outcome of the socket's most recent operation, so this
            // can still return true for a short time after the peer has gone.
            if (m_clientSocket == null) {
                return false;
            }
            if (m_clientSocket.Connected == false) {
                return false;
            }
            return true;
        }

        //---------------------------------------------------------------------------------------------------------------------
        public void appendSendMsgBytes(byte[] msg, Int16 typeID) {
            // Checks run in order. A missing connection drops the message silently, an oversized
            // send buffer requests a close, a mode other than e_byteMsg drops silently, and null
            // data or a non-positive type ID is logged. The array is stored by reference, so later
            // changes by the caller affect what is sent.
            if (this.isConnected() == false) {
                return;
            }

            // A close is requested rather than the message being queued. The actual close happens
            // at the next closeUpdate.
            if (m_clientSocket.SendBufferSize > cm_maxSocketSendBufferSize) {
                setNeedClose();
                return;
            }

            if (m_msgSendMode != MsgSendMode.e_byteMsg) {
                return;
            }

            if (msg == null) {
                DebugLog_AllPlatform.DebugLog.LogError("msg == null");
                return;
            }
            // A type ID of 0 is rejected here, even though the receive path accepts 0 and
            // appendSendMsgRandom queues it.
            if (typeID <= 0) {
                DebugLog_AllPlatform.DebugLog.LogError("typeID <= 0");
                return;
            }

            MsgTypeByteStream mtbs = new MsgTypeByteStream();
            mtbs.m_bsStream = msg;
            mtbs.m_shTypeID = typeID;
            lock (m_sendMsgListBytesStream) {
                m_sendMsgListBytesStream.Add(mtbs);
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        public void appendSendMsg(object msg, Int16 typeID) {
            // The object is only referenced here. Serialization happens later on the send thread,
            // so changes made to it before that point are what gets sent.
            if(this.isConnected() == false) {
                return;
            }

            if(m_clientSocket.SendBufferSize > cm_maxSocketSendBufferSize) {
                setNeedClose();
                return;
            }

            if (m_msgSendMode != MsgSendMode.e_normal) {
                return;
            }

            if (msg == null) {
                DebugLog_AllPlatform.DebugLog.LogError("msg == null");
                return;
            }
            if (typeID <= 0) {
                DebugLog_AllPlatform.DebugLog.LogError("typeID <= 0");
                return;
            }

            MsgTypeObject mtos = new MsgTypeObject();
            mtos.m_kObj = msg;
            mtos.m_shTypeID = typeID;

            lock (m_sendMsgList) {
                m_sendMsgList.Add(mtos);
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        public void appendSendMsgRandom(List<MsgTypeObject> msgList) {
            // Unlike the other append methods, a null list is logged before the connection check.
            if (msgList == null) {
                DebugLog_AllPlatform.DebugLog.LogError("msgList == null");
                return;
            }

            if (isConnected() == false) {
                return;
            }

            if (m_clientSocket.SendBufferSize > cm_maxSocketSendBufferSize) {
                setNeedClose();
                return;
            }

            if (m_msgSendMode != MsgSendMode.e_random) {
                return;
            }

            // The list is copied to an array before locking. Entries with a null object or a
            // negative type ID are skipped without logging, and a type ID of 0 is kept.
            MsgTypeObject[] msgArray = msgList.ToArray();
            lock (m_sendMsgListRandom) {
                for (int i = 0; i < msgArray.Length; ++i) {
                    MsgTypeObject mtos = msgArray[i];
                    if (mtos.m_kObj != null && mtos.m_shTypeID >= 0) {
                        m_sendMsgListRandom.Add(msgArray[i]);
                    }
                }
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        //清除消息列表
        public void clearMsgList() {
            // closeConnect calls this only after every worker thread has exited, so at that point
            // no worker is using the lists.
            m_recvMsgList.Clear();
            m_recvMsgList_ByteStream.Clear();
            m_sendMsgList.Clear();
            m_sendMsgListRandom.Clear();
            m_sendMsgListBytesStream.Clear();
        }

        //---------------------------------------------------------------------------------------------------------------------
        // 设置需要关闭的标志
        private void setNeedClose() {
            // Only records the request. Sockets and threads are left alone until closeUpdate runs
            // closeConnect on the polling thread.
            m_needCloseFlag = true;
        }

        //---------------------------------------------------------------------------------------------------------------------
        //关闭建立连接线程
        private void closeThreadForConnect() {
            // Cooperative stop: the loop flag is cleared, then the caller sleeps 1 ms at a time
            // until the thread has exited. A thread blocked inside a socket call exits only after
            // that call returns.
            if (m_threadForConnect != null) {
                //线程(只是停止线程的循环，但没有立即停止线程，等线程安全的结束后，控制权才会返回关闭线程的一方)
                m_threadForConnectContinue = false;
                while (m_threadForConnect.IsAlive == true) {
                    Thread.Sleep(1);
                }
                //开往后重设为true
                m_threadForConnectContinue = true;
                // Clearing the reference lets the IsAlive checks in startConnect pass on the next
                // start.
                m_threadForConnect = null;
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        //关闭接收线程
        private void closeThreadForRecv() {
            // Same stop-and-wait as closeThreadForConnect. A receive thread inside Receive exits
            // only once the socket shutdown in closeConnect has made that call return.
            if (m_threadForRecv != null) {
                //线程(只是停止线程的循环，但没有立即停止线程，等线程安全的结束后，控制权才会返回关闭线程的一方)
                m_threadForRecvContinue = false;
                while (m_threadForRecv.IsAlive == true) {
                    Thread.Sleep(1);
                }
                //开往后重设为true
                m_threadForRecvContinue = true;
                m_threadForRecv = null;
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        //关闭发送线程
        private void closeThreadForSend() {
            // Same stop-and-wait pattern. A send thread in its inter-frame sleep exits only after
            // the current sleep and the next check of m_exitFlag or the connection.
            if (m_threadForSend != null) {
                //线程(只是停止线程的循环，但没有立即停止线程，等线程安全的结束后，控制权才会返回关闭线程的一方)
                m_threadForSendContinue = false;
                while (m_threadForSend.IsAlive == true) {
                    Thread.Sleep(1);
                }
                //开往后重设为true
                m_threadForSendContinue = true;
                m_threadForSend = null;
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        private void callback_connect() {
            // Makes at most one Connect call per iteration. The loop ends on success, on an
            // exception, when m_exitFlag is set, or when the loop flag is cleared.
            while (m_threadForConnectContinue == true) {
                //检查客户端socket是否已经连接
                if (m_clientSocket.Connected == true) {
                    DebugLog_AllPlatform.DebugLog.LogError("m_clientSocket已经连接");
                    setNeedClose();
                    return;
                }
                // Leaves without a close request because closeConnect is already running.
                if(m_exitFlag == true) {
                    return;
                }
                //尝试连接
                try {
                    // Connect blocks this thread. Any failure becomes a close request and leaves
                    // the loop, so an exception is never retried.
                    m_clientSocket.Connect(m_ipAddress, m_port);
                } catch (System.Exception e) {
                    DebugLog_AllPlatform.DebugLog.LogWarning("connect failed : " + e);
                    setNeedClose();
                    break;
                }
                // Only the non-connected branch retries, after a 1 s pause. The success path hands
                // the socket to a receive thread and one send thread.
                if (m_clientSocket.Connected == true) {
                    {
                        DebugLog_AllPlatform.DebugLog.Log("connect successed...");

                        #region 开启连接成功后的工作线程进行收发工作
                        //开启接收
                        m_threadForRecv = new Thread(callback_recv);
                        m_threadForRecv.IsBackground = true;
                        m_threadForRecv.Start();

                        //开启发送
                        switch (this.m_msgSendMode) {
                            case MsgSendMode.e_normal:
                                m_threadForSend = new Thread(callback_send_msgObj);
                                break;
                            case MsgSendMode.e_random:
                                m_threadForSend = new Thread(callback_send_random);
                                break;
                            case MsgSendMode.e_byteMsg:
                                m_threadForSend = new Thread(callback_send_byteStream);
                                break;
                        }
                        m_threadForSend.IsBackground = true;
                        m_threadForSend.Start();
                        #endregion

                        // Set only after both worker threads have started, so onConnect runs from
                        // msgUpdate once the queues are already being serviced.
                        m_isStartCallOnConnect = true;

                        // Returning ends the connect thread, so its IsAlive becomes false and
                        // closeThreadForConnect does not wait on it later.
                        return;
                    }
                } else {
                    Thread.Sleep(1000);
                }
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        private void callback_recv() {
            // Each iteration reads one complete frame: a 4-byte header, then exactly the number of
            // body bytes the header announces, then queues the result for the polling thread.
            while (m_threadForRecvContinue == true) {
                // 检查接收线程是否达到循环条件
                if(m_exitFlag == true) {
                    return;
                }

                // The deserializer is required only in the object modes; byte mode queues raw
                // bodies.
                if (m_msgSendMode != MsgSendMode.e_byteMsg && m_cbDeserializeCallbackFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogWarning("m_cbDeserializeCallbackFunc == null");
                    setNeedClose();
                    return;
                }

                // 检查连接是否断开
                if (m_clientSocket.Connected == false) {
                    setNeedClose();
                    return;
                }

                //------------接收头部------------
                byte[] headData = new byte[cm_msgHeadLen];
                int recvHeadDataLen = 0;
                // Receive can return fewer bytes than requested, so the header is accumulated
                // across calls until all four bytes are present.
                while (recvHeadDataLen < cm_msgHeadLen) {
                    //检测连接是否ok
                    if (m_clientSocket.Connected == false) {
                        setNeedClose();
                        return;
                    }

                    try {
                        // Fills only the part still missing. For example, if the first call
                        // returns 1 byte, the next call writes at offset 1 and asks for 3.
                        int newRecvLenForHeadData = m_clientSocket.Receive(headData, recvHeadDataLen, cm_msgHeadLen - recvHeadDataLen, SocketFlags.None);
                        //如果没有收到数据, 说明服务器已经正常断开了
                        if (newRecvLenForHeadData == 0) {
                            // A zero-length read means the peer has closed its side in an orderly
                            // way.
                            setNeedClose();
                            return;
                        }
                        recvHeadDataLen += newRecvLenForHeadData;
                    } catch (System.Exception e) {
                        // An exception raised while m_exitFlag is set is the expected result of
                        // closeConnect's shutdown, so the thread only returns.
                        if (m_exitFlag == false) {
                            DebugLog_AllPlatform.DebugLog.Log("recv failed : " + e + " [at recv msg head position]");
                            setNeedClose();
                        }
                        return;
                    }
                    Thread.Sleep(0);
                }
                //检测头部接收数据是否正确
                if (recvHeadDataLen != cm_msgHeadLen) {
                    DebugLog_AllPlatform.DebugLog.LogError("recvHeadDataLen != headDataLen");
                    setNeedClose();
                    return;
                }
                //解析头部数据
                byte[] tempHeadBs1 = new byte[cm_msgSizeLen];
                byte[] tempHeadBs2 = new byte[cm_msgTypeLen];
                // Bytes 0–1 hold the body length and bytes 2–3 the type ID. Both are decoded with
                // BitConverter in the machine's byte order, which both ends must share.
                System.Array.Copy(headData, 0, tempHeadBs1, 0, cm_msgSizeLen);
                System.Array.Copy(headData, cm_msgSizeLen, tempHeadBs2, 0, cm_msgTypeLen);
                Int16 msgLen = ByteStreamToInt16(tempHeadBs1);
                Int16 msgTypeID = ByteStreamToInt16(tempHeadBs2);

                // A length of zero or less closes the connection. Because the field is a signed
                // 16-bit value, any length above 32767 decodes as negative and is rejected here
                // too.
                if (msgLen <= 0) {
                    DebugLog_AllPlatform.DebugLog.LogError("msgLen == 0");
                    setNeedClose();
                    return;
                }
                // Negative type IDs close the connection; a type ID of 0 is accepted.
                if (msgTypeID < 0) {
                    DebugLog_AllPlatform.DebugLog.LogError("msgTypeID < 0");
                    setNeedClose();
                    return;
                }


                //-------------接收消息体-------------
                byte[] msgData = new byte[msgLen];
                // The body buffer is sized exactly from the header, so each queued message owns a
                // separate array.
                int recvMsgLen = 0;
                while (recvMsgLen < msgLen) {
                    //检测连接是否ok
                    if (m_clientSocket.Connected == false) {
                        setNeedClose();
                        return;
                    }

                    //接收
                    try {
                        // Each Receive asks for at most 4096 bytes. A 10000-byte body whose reads
                        // all return in full arrives as 4096, 4096 and 1808.
                        int needRecvMaxLen = msgLen - recvMsgLen;
                        if (needRecvMaxLen > cm_msgOnceTransitionMaxSize) {
                            needRecvMaxLen = cm_msgOnceTransitionMaxSize;
                        }

                        int newRecvLenForMsgData = m_clientSocket.Receive(msgData, recvMsgLen, needRecvMaxLen, SocketFlags.None);
                        //如果没有收到数据, 说明服务器已经正常断开了
                        if (newRecvLenForMsgData == 0) {
                            setNeedClose();
                            return;
                        }
                        recvMsgLen += newRecvLenForMsgData;
                    } catch (System.Exception e) {
                        if (m_exitFlag == false) {
                            DebugLog_AllPlatform.DebugLog.LogWarning("recv failed : " + e + " [at recv msg body position]");
                            setNeedClose();
                        }
                        return;
                    }
                    Thread.Sleep(0);
                }

                //检测消息体接收数据是否正确
                if (recvMsgLen != msgLen) {
                    DebugLog_AllPlatform.DebugLog.LogError("recvMsgLen != msgLen");
                    setNeedClose();
                    return;
                }

                // The deserializer runs on this receive thread. Only the resulting object and its
                // type ID are handed to msgUpdate.
                if (m_msgSendMode != MsgSendMode.e_byteMsg) {
                    //将接受到的消息转成对象(消息)
                    object msgObj = m_cbDeserializeCallbackFunc(msgData, msgTypeID);
                    {
                        MsgTypeObject mto = new MsgTypeObject();
                        mto.m_shTypeID = msgTypeID;
                        mto.m_kObj = msgObj;
                    lock (m_recvMsgList) {
                            m_recvMsgList.Add(mto);
                        }
                    }
                } else {
                    // In byte mode the body array itself is handed to the polling thread with no
                    // copy.
                    MsgTypeByteStream mtb = new MsgTypeByteStream();
                    mtb.m_bsStream = msgData;
                    mtb.m_shTypeID = msgTypeID;
                    // 放入消息集合中
                    lock (m_recvMsgList_ByteStream) {
                        m_recvMsgList_ByteStream.Add(mtb);
                    }
                }
                Thread.Sleep(0);
            }
        }
         
        //---------------------------------------------------------------------------------------------------------------------
        private void callback_send_msgObj() {
            // Each iteration takes the whole queue under the lock and serializes it there, then
            // sends outside the lock so appendSendMsg is not blocked during socket writes.
            while (m_threadForSendContinue == true) {
                // 检查发送线程是否达到循环条件
                if (m_exitFlag == true) {
                    return;
                }

                //检查连接是否过了， 过了就停止循环
                if (m_clientSocket.Connected == false) {
                    setNeedClose();
                    return;
                }

                // Re-checked on every iteration because the serializer is required for this loop.
                if (m_cbSerializeCallbackFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogWarning("m_cbSerializeCallbackFunc == null");
                    setNeedClose();
                    return;
                }

                //检测是否有对象, 将对象序列化, 然后存放到临时集合中
                List<MsgTypeByteStream> userTcpMsgList = new List<MsgTypeByteStream>();
                lock (m_sendMsgList) {
                    if (m_sendMsgList.Count > 0) {
                        for (int i = 0; i < m_sendMsgList.Count; i++) {
                            MsgTypeObject tempMsg = m_sendMsgList[i];
                            //1.序列化消息名: 先将消息转成字节数组, 再存储消息名到临时集合中
                            byte[] tempMsg_bs = m_cbSerializeCallbackFunc(tempMsg.m_kObj, tempMsg.m_shTypeID);
                            // Wraps the serialized bytes with their type ID so that the shared
                            // framing routine can send them.
                            MsgTypeByteStream mtbs = new MsgTypeByteStream();
                            mtbs.m_shTypeID = tempMsg.m_shTypeID;
                            mtbs.m_bsStream = tempMsg_bs;
                            userTcpMsgList.Add(mtbs);
                        }
                        // The queue is cleared only after every entry has been serialized into the
                        // local batch.
                        this.m_sendMsgList.Clear();
                    }
                }

                //检测是否需要发送
                MsgTypeByteStream tempMsgForForeach;
                if (userTcpMsgList.Count > 0) {
                    for (int i = 0; i < userTcpMsgList.Count; i++) {
                        //检查连接是否过了， 过了就停止循环
                        if (m_clientSocket.Connected == false) {
                            setNeedClose();
                            return;
                        }

                        tempMsgForForeach = userTcpMsgList[i];
                        //发送对象信息
                        bool canContinue = sendOneMsgByBaseProtocol(tempMsgForForeach);
                        // A failed send stops this thread and requests a close. Messages still
                        // left in the local batch are not sent.
                        if (canContinue == false)
                        {
                            setNeedClose();
                            return;
                        }
                    } 
                }

               // The 1 ms sleep keeps an empty queue from spinning the CPU.
               Thread.Sleep(1);
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        private void callback_send_byteStream() {

            // Same drain-and-send cycle as callback_send_msgObj, without serialization. The queued
            // entries are copied into new wrappers that share the caller's byte arrays.
            while (m_threadForSendContinue == true) {
                // 检查发送线程是否达到循环条件
                if (m_exitFlag == true) {
                    return;
                }

                //检查连接是否过了， 过了就停止循环
                if (m_clientSocket.Connected == false) {
                    setNeedClose();
                    return;
                }

                //检测是否有对象, 将对象序列化, 然后存放到临时集合中
                List<MsgTypeByteStream> userTcpMsgList = new List<MsgTypeByteStream>();
                lock (m_sendMsgListBytesStream) {
                    if (m_sendMsgListBytesStream.Count > 0) {
                        for (int i = 0; i < m_sendMsgListBytesStream.Count; i++) {
                            MsgTypeByteStream tempMsg = m_sendMsgListBytesStream[i];
                            MsgTypeByteStream mtbs = new MsgTypeByteStream();
                            mtbs.m_shTypeID = tempMsg.m_shTypeID;
                            mtbs.m_bsStream = tempMsg.m_bsStream;
                            userTcpMsgList.Add(mtbs);
                        }
                        this.m_sendMsgListBytesStream.Clear();
                    }
                }

                //检测是否需要发送
                MsgTypeByteStream tempMsgForForeach;
                if (userTcpMsgList.Count > 0) {
                    for (int i = 0; i < userTcpMsgList.Count; i++) {
                        //检查连接是否过了， 过了就停止循环
                        if (m_clientSocket.Connected == false) {
                            setNeedClose();
                            return;
                        }

                        tempMsgForForeach = userTcpMsgList[i];
                        //发送对象信息
                        bool canContinue = sendOneMsgByBaseProtocol(tempMsgForForeach);
                        if (canContinue == false) {
                            setNeedClose();
                            return;
                        }
                    }
                }

                Thread.Sleep(1);
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        private bool sendOneMsgByBaseProtocol(MsgTypeByteStream mtbs) {
            // Returns false for every rejected or failed message. Some branches request a close
            // here as well, and the callers request a close whenever false comes back.
            if (mtbs == null) {
                DebugLog_AllPlatform.DebugLog.LogError("mtbs == null");
                return false;
            }
            if (mtbs.m_shTypeID < 0) {
                DebugLog_AllPlatform.DebugLog.LogWarning("mtbs.m_shTypeID < 0");
                setNeedClose();
                return false;
            }
            if (mtbs.m_bsStream == null || mtbs.m_bsStream.Length == 0) {
                DebugLog_AllPlatform.DebugLog.LogWarning("mtbs.m_bsStream.Length == 0");
                setNeedClose();
                return false;
            }

            // Enforces the 32767-byte limit that the 16-bit length field imposes.
            if(mtbs.m_bsStream.Length > cm_maxMsgBodySize) {
                DebugLog_AllPlatform.DebugLog.LogWarning("消息体大小超过限制");
                setNeedClose();
                return false;
            }

            //构造头部信息 : 2个字节的消息名长度 + 2个自己的消息类型 + 消息体
            Int16 msgLen = (Int16)(mtbs.m_bsStream.Length);
            // The header uses the same layout and machine byte order that callback_recv decodes.
            byte[] msgSizeBs = Int16ToByteStream(msgLen);
            byte[] msgTypeBs = Int16ToByteStream(mtbs.m_shTypeID);
            // The full frame is 4 header bytes plus the body, so a 100-byte body gives 104 bytes.
            byte[] allMsgBs = new Byte[cm_msgHeadLen + msgLen];
            {
                System.Array.Copy(msgSizeBs, 0, allMsgBs, 0, cm_msgSizeLen);
                System.Array.Copy(msgTypeBs, 0, allMsgBs, cm_msgSizeLen, cm_msgTypeLen);
                System.Array.Copy(mtbs.m_bsStream, 0, allMsgBs, cm_msgHeadLen, msgLen);
            }

            // == 分帧 == 
            int transitionCount = allMsgBs.Length / cm_msgOnceTransitionMaxSize + 1;    // 能够传输的次数
            // The frame count is length/4096 + 1 and the last frame holds length%4096. A 5000-byte
            // frame gives 2 pieces of 4096 and 904, and 104 bytes gives 1 piece. An exact multiple
            // such as 8192 gives 3 pieces, the last one empty.
            int transitionModCount = allMsgBs.Length % cm_msgOnceTransitionMaxSize;     // 单次传输的消息大小
            byte[][] msgFrames = new byte[transitionCount][];
            int t_copyStartPos = 0;  // 复制消息的起始位置
            for (int i = 0; i < transitionCount; ++i) {
                // 计算此次要复制的消息大小
                int t_copySize = 0;
                if (i == (transitionCount - 1)) {   // 最后一次复制消息
                    t_copySize = transitionModCount;
                } else {
                    t_copySize = cm_msgOnceTransitionMaxSize;
                }

                // 复制消息
                msgFrames[i] = new byte[t_copySize];
                System.Array.Copy(allMsgBs, t_copyStartPos, msgFrames[i], 0, t_copySize);


                t_copyStartPos += t_copySize;
            }

            // 单次发送此次消息
            int sendLen = 0;//已经发送的消息长度
            // Each piece is written with a single Send call and the returned counts are summed.
            // The interval sleep follows every piece, including the last.
            for (int i = 0; i != transitionCount; ++i) {
                if (m_clientSocket.Connected == false) {
                    setNeedClose();
                    return false;
                }

                byte[] tempMsgByteStream = msgFrames[i];
                try {
                    //发送
                    sendLen += m_clientSocket.Send(tempMsgByteStream);
                } catch (System.Exception e) {
                    if (m_exitFlag == false) {
                        DebugLog_AllPlatform.DebugLog.LogWarning("send failed : " + e);
                        setNeedClose();
                    }

                    return false;
                }

                // Mathf.Max turns a negative interval into 0, so setSendIntervalTime with a
                // negative value means no pause.
                Thread.Sleep(UnityEngine.Mathf.Max(0, m_sendIntervalTime));
            }

            // A total that differs from the frame length returns false without a close request
            // here; the calling send loop then requests it.
            if (sendLen != allMsgBs.Length) {
                DebugLog_AllPlatform.DebugLog.LogError("sendLen != spMsg_bs.Length");
                return false;
            }

            return true;
        }

        //---------------------------------------------------------------------------------------------------------------------
        // 得到在min和max直接的随机整数
        private int getRandomRangeNum(int min , int max) {
            // System.Random.Next excludes the upper bound, so the result falls in min to max-1.
            // When min is not below max, min is returned; for example, (1, 1) gives 1.
            if(min >= max) {
                return min;
            }

            System.Random rand = new System.Random();
            int randomNum = rand.Next(min, max);
            return randomNum;
        }

        //---------------------------------------------------------------------------------------------------------------------
        private void callback_send_random() {
            // Each iteration serializes and frames the whole queue into one buffer, clears the
            // queue, then writes the buffer in random-sized pieces. Message boundaries therefore
            // do not line up with individual Send calls.
            while (m_threadForSendContinue == true) {
                // 检查发送线程是否达到循环条件
                if (m_exitFlag == true)
                {
                    return;
                }

                if (m_clientSocket.Connected == false) {
                    DebugLog_AllPlatform.DebugLog.LogWarning("m_clientSocket.Connected == false");

                    setNeedClose();
                    return;
                }

                if (m_cbSerializeCallbackFunc == null) {
                    DebugLog_AllPlatform.DebugLog.LogError("m_cbSerializeCallbackFunc == null");
                    setNeedClose();
                    return;
                }

                // 将所有发送消息记入字节集合中(整个集合的字节大小可能大于或者等于c_maxMsgBodySize)
                byte[] allMsgBs = null;   // 记录需要发送的所有消息(为了更好的发送数据)
                lock (m_sendMsgListRandom) {
                    // 序列化所有消息
                    for (int i = 0; i < m_sendMsgListRandom.Count; ++i) {
                        MsgTypeObject tempMsg = m_sendMsgListRandom[i];

                        // 将消息序列化为字节流
                        byte[] tempMsg_bs = m_cbSerializeCallbackFunc(tempMsg.m_kObj, tempMsg.m_shTypeID);
                        // An oversized body requests a close and returns while still inside the
                        // lock. The return releases the lock, and the rest of the queue stays
                        // uncleared.
                        if(tempMsg_bs != null && tempMsg_bs.Length > cm_maxMsgBodySize) {
                            DebugLog_AllPlatform.DebugLog.LogWarning("消息体大小超过限制");
                            setNeedClose();
                            return;
                        }

                        // A null serialization result is skipped without logging, so that message
                        // is not sent.
                        if (tempMsg_bs != null) {
                            //构造头部信息 : 2个字节的消息名长度 + 2个自己的消息类型 + 消息体
                            byte[] msgSizeBs = Int16ToByteStream((Int16)tempMsg_bs.Length);
                            byte[] msgTypeBs = Int16ToByteStream(tempMsg.m_shTypeID);
                            byte[] allMsgBsTo = new Byte[cm_msgHeadLen + tempMsg_bs.Length];    // 此次传输的字节数组
                            {
                                System.Array.Copy(msgSizeBs, 0, allMsgBsTo, 0, cm_msgSizeLen);
                                System.Array.Copy(msgTypeBs, 0, allMsgBsTo, cm_msgSizeLen, cm_msgTypeLen);
                                System.Array.Copy(tempMsg_bs, 0, allMsgBsTo, cm_msgHeadLen, tempMsg_bs.Length);
                            }

                            // 将此次传输的字节数组追加到所有字节数组的后面
                            if (allMsgBs == null) {
                                allMsgBs = allMsgBsTo;
                            } else {
                                // Each added message reallocates and copies the whole accumulated
                                // buffer.
                                byte[] newAllMsgBs = new Byte[allMsgBs.Length + allMsgBsTo.Length];
                                System.Array.Copy(allMsgBs, 0, newAllMsgBs, 0, allMsgBs.Length);
                                System.Array.Copy(allMsgBsTo, 0, newAllMsgBs, allMsgBs.Length, allMsgBsTo.Length);   // 将自己追加到allMsgBs的后面
                                allMsgBs = newAllMsgBs;
                            }
                        }
                    }

                    // 清空集合
                    m_sendMsgListRandom.Clear();
                }

                //检测是否有需要发送的数据, 有就发送
                if (allMsgBs != null) {
                    //---------分帧发送---------
                    int sendLen = 0;//已经发送的消息长度
                    // startPos and sendLen advance together by the count Send returns, so the next
                    // piece starts right after the bytes already written.
                    int startPos = 0;   // 发送消息的起始位置
                    while (sendLen < allMsgBs.Length) {
                        //检查连接是否过了， 过了就停止循环
                        if (m_clientSocket.Connected == false) {
                            DebugLog_AllPlatform.DebugLog.LogWarning("m_clientSocket.Connected == false");

                            setNeedClose();
                            return;
                        }

                        // 随机分包粘包传输
                        int thenDoSendCount_forRand = UnityEngine.Mathf.Min(1024, allMsgBs.Length - sendLen); // 当次要发送的数据的总大小
                        // The piece size is capped first at 1024 and then at 100, then drawn from
                        // 1 to cap-1. With 3000 bytes left the draw is 1–99; with 50 left it is
                        // 1–49; with 1 left it is exactly 1.
                        int thenSendLen = getRandomRangeNum(1, UnityEngine.Mathf.Min(100 , thenDoSendCount_forRand));
                        int sLen = 0;  // 此次发送的长度
                        try {
                            sLen = m_clientSocket.Send(allMsgBs, startPos, thenSendLen, SocketFlags.None);
                        } catch (System.Exception e) {
                            if (m_exitFlag == false) {
                                DebugLog_AllPlatform.DebugLog.LogWarning("send failed : " + e);
                                setNeedClose();
                            }
                            return;
                        }

                        // 检查此次发送是否正确
                        if (sLen != thenSendLen) {
                            // A short write requests a close, but the loop continues with the
                            // actual count until the buffer is done or the connection check fails.
                            DebugLog_AllPlatform.DebugLog.LogWarning("sendLen != thenSendLen");
                            setNeedClose();
                        }

                        sendLen += sLen;
                        startPos += sLen;

                        // One pause per piece. Pieces average about 50 bytes, so a 1000-byte batch
                        // at the default 50 ms takes roughly a second.
                        Thread.Sleep(UnityEngine.Mathf.Max(0, m_sendIntervalTime));
                    }

                    // This final check requests a close when the loop ends with a different total
                    // than the buffer length.
                    if (sendLen != allMsgBs.Length) {
                        DebugLog_AllPlatform.DebugLog.LogWarning("alreadySendLen != allMsgBs.Length");
                        setNeedClose();
                    }
                }

                //隔一段时间再循环，再检查是否有需要发送的数据，节约cpu资源
                Thread.Sleep(0);
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        //Int16转byte[]
        private static byte[] Int16ToByteStream(Int16 num) {
            // BitConverter writes the two bytes in the machine's byte order, matching
            // ByteStreamToInt16 on a peer with the same order.
            return System.BitConverter.GetBytes(num);
        }
        //byte[]转Int16
        private static Int16 ByteStreamToInt16(byte[] bs) {
            // Reads the first two bytes of the array as a signed 16-bit value in machine byte
            // order.
            if(bs == null) {
                DebugLog_AllPlatform.DebugLog.LogError("bs == null");
            }

            return System.BitConverter.ToInt16(bs, 0);
        }
    }
}
