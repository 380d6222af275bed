/*
 * Asynchronous TCP client that frames each outgoing object as a 2-byte body length, a 2-byte type
 * ID and the serialized body, and cuts incoming bytes back into such frames. Socket callbacks run
 * on thread-pool threads: received frames are deserialized there and queued in m_kRecvMsgList, and
 * updateClient later drains the queue on the caller's thread through att_onProcessOneMsg.
 * startClient stores the endpoint and begins an asynchronous connect, and a successful connect
 * starts one chained receive loop. Protocol violations, socket errors and failed callbacks end in
 * closeSocket, which fires att_onClose and discards queued messages and partial input.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DebugLog_AllPlatform;

///
///启动客户端的通用通讯客户端
///
///可以被任何类型的客户端使用的底层通讯代码
///

namespace InternalClient 
{

public class UAsyncTcpClient
{
	
	/// <summary>
	/// Size of the reusable receive buffer and of each chunk handed to BeginSend; frames longer
	/// than this are sent in several chunks.
	/// </summary>
	public const int	cm_recvSendBufMaxLen = 4096;
	/// <summary>
	/// Upper limit for a serialized body (32767 bytes), the most the signed 16-bit length field can
	/// hold; recvMsg also checks the accumulated receive buffer against it before appending new
	/// bytes.
	/// </summary>
	public const int	cm_oneMsgMaxLen = Int16.MaxValue;
	
	/// <summary>
	/// State object for BeginReceive: the socket plus the buffer that each receive fills and that
	/// recvCallback copies out of before starting the next receive.
	/// </summary>
	private class ClientMsgBuf
	{
		public Socket	m_client;
		public byte[]	m_buf = new byte[UAsyncTcpClient.cm_recvSendBufMaxLen];
		
		public ClientMsgBuf(Socket socket)
		{
			m_client = socket;
		}
	}

	/// <summary>
	/// State object for each BeginSend; m_isEndSend marks the chunk whose completion reports the
	/// whole message as sent.
	/// </summary>
	private class SendEndSignal
	{
		public Socket	m_client;
		public short	m_typeID = -1;
		public bool		m_isEndSend;
		
		public SendEndSignal()
		{
			
		}
	}
	
	///网络事件委托
	///================================================================>
	///连接成功后的要处理的回调
	public delegate void DlgOnConnect();
	public DlgOnConnect att_onConnect{get;set;}
	
///将消息对象序列化为字节流的响应委托
	///
	///		object obj	 消息对象
	///		short typeID	该消息对应的类型
	///
	public delegate byte[] DlgOnSerialize(object obj, short typeID);
	public DlgOnSerialize att_onSerializeFunc{get;set;}
	
///将消息字节流反序列化为一个对象的响应委托
	///
	///		byte[] bs		 字节流
	///		short typeID	 消息类型
	///
	public delegate object DlgOnDeserialize(byte[] bs, short typeID);
	public DlgOnDeserialize att_onDeserializeFunc{get;set;}
	
	///发送完一条消息后的通知
	///
	/// 发送完消息后的响应委托
	///
	/// 		short typeID 消息类型
	///
	///	=================================================================================>
	///发送完一条消息后的回调
	public delegate void DlgOnSendCompleteOneMsg(short typeID);
	public DlgOnSendCompleteOneMsg att_onSendCompleteOneMsg{get;set;}
	
	///收到服务器发来的消息后的响应委托
	///
	/// ===================================================>
	///这个方法是在UAsyncTcpClient.updateClient()方法中,
	///执行的，也就是说以下的反序列化后进行的操作即使在处理其它GO，
	///或者Component的网络消息时，也不影响，原因就是是前面我已提过的，
	///在Update方法中统一处理这些消息的。
	///在收到服务器的消息后，对反序列化得到的对象进行处理的回调
	///
	///		MsgTypeObject msgObj			反序列化后的对象及其类型ID
	///
	public delegate void DlgOnProcessOneMsg( MsgTypeObject msgObj );
	public DlgOnProcessOneMsg att_onProcessOneMsg{get;set;}
	
	///==================================================================>
	///连接被关闭时的消息
	public delegate void DlgOnClose();
	public DlgOnClose att_onClose{get;set;}
	
	private string m_ip="";
	private int m_port=-1;
	private Socket m_clientSocket;
	/// <summary>
	/// Bytes received but not yet cut into complete frames, null when nothing is pending; it is
	/// replaced by a new array whenever bytes are appended or consumed.
	/// </summary>
	private byte[] m_recvAccumBuf;
	/// <summary>
	/// Created once with no socket; connectCallback attaches the connected socket before the first
	/// receive is posted.
	/// </summary>
	private ClientMsgBuf m_recvClientMsgBuf = new ClientMsgBuf(null);
	/// <summary>
	/// Filled by the receive thread and drained by updateClient; every access locks the list
	/// itself.
	/// </summary>
	private List<MsgTypeObject> m_kRecvMsgList = new List<MsgTypeObject>();
	
	///启客户端套接字
	public void startClient(string ip, int port)
	{
		m_ip = ip;
		m_port = port;
		// connect does nothing if a socket already exists, so calling startClient again while
		// connected only overwrites the stored endpoint returned by getIpAddress and getPort.
		connect();
	}
	
	///停客户端套接字
	public void stopClient()
	{
		closeSocket();
	}
	
	///客户端和服务器是否处于连接状态
	public bool isConnected()
	{
		if (m_clientSocket == null){return false;}
		return m_clientSocket.Connected;
	}
	
	//检查连接状态
	public void checkConnect()
	{
		if (m_clientSocket == null){return;}
		
		// The blocking mode is saved so the zero-byte probe can run non-blocking without changing
		// how later calls on this socket behave.
		bool blockingState = m_clientSocket.Blocking;
		
		try
		{
			Byte[] tmp = new Byte[1];
				
			m_clientSocket.Blocking = false;  
			// Sending zero bytes puts nothing on the wire but raises a SocketException if the
			// connection has failed.
			m_clientSocket.Send(tmp, 0, 0);		
		}
		catch (SocketException e) 
		{
			// 产生 10035 == WSAEWOULDBLOCK 错误，说明被阻止了，但是还是连接的
			if (e.NativeErrorCode.Equals(10035))
			{
			}
			else
			{
				// 连接已经关闭
				closeSocket();
			}
		}
		finally
		{
			// closeSocket in the catch sets m_clientSocket to null, hence the check before
			// restoring the mode.
			if (m_clientSocket != null)
			{
				m_clientSocket.Blocking = blockingState;
			}
		}
	}
	
	///得到本客户端连接的IP
	public string getIpAddress()
	{
		return m_ip;
	}
	
	///得到本客户端连接的端口
	public int getPort()
	{
		return m_port;
	}
	
	///目的是是让网络的事件能够被主线程去调用
	public void updateClient()
	{
		// The handler is invoked while the list is locked, so the receive thread waits in
		// cutMsgFromRecvBuffer until all queued messages are handled; messages are delivered in
		// arrival order.
		lock(m_kRecvMsgList)
		{	
			for (int i=0; i<m_kRecvMsgList.Count; i++)
			{
				if (att_onProcessOneMsg != null)
				{
					MsgTypeObject msgObj = m_kRecvMsgList[i];
					att_onProcessOneMsg(msgObj);
				}
			}
			
			m_kRecvMsgList.Clear();			
		}
		
	}

/// 发送消息的方法
	public void sendMsgObj(object msgObj, short typeID)
	{
		// A null object or a non-positive type ID closes the connection, whereas a failed or
		// oversized serialization below only drops the message and keeps the connection open.
		if (msgObj == null)
		{
			closeSocket();
			DebugLog.LogError("msg == null");
			return;
		}
		
		if (typeID <= 0)
		{
			closeSocket();
			DebugLog.LogError("typeID <= 0");
			return;
		}
		
		MsgTypeObject typeObject = new MsgTypeObject();
		typeObject.m_kObj = msgObj;
		typeObject.m_shTypeID = typeID;
		
		byte[] msg_bs = null;
		if (att_onSerializeFunc != null)
		{
			msg_bs = att_onSerializeFunc(typeObject.m_kObj, typeObject.m_shTypeID);
		}

		///如果序列化是由用户引发的问题则是可以恢复的
		if (msg_bs == null)
		{
			DebugLog.LogWarning("msg_bs == null");
			return;
		}
		else if (msg_bs.Length > cm_oneMsgMaxLen)
		{
			//序列化后的数据过大则视为用户做的恶则丢弃
			DebugLog.LogWarning("消息体大小超过限制");
			return ;
		}
		else
		{
			///这是消息体的长度
			Int16 len = (Int16)(msg_bs.Length);
			
			byte[] lenBytes = Int16ToByteStream(len);
			byte[] typeIDBytes = Int16ToByteStream(typeObject.m_shTypeID);
			
			int msg_bsLen = len;
			
			byte[] realMsg = new byte[2 + 2 + msg_bsLen];

			///先把4个字节的buffer填入实际要发的buffer
			Array.Copy(lenBytes, 0, realMsg, 0, 2);
			Array.Copy(typeIDBytes, 0, realMsg, 2, 2);
			
			///再把实际数据buffer填进去
			Array.Copy(msg_bs, 0, realMsg, 4, msg_bsLen);
						
			// Serialization has already happened on the calling thread; send may still split this
			// frame into several 4096-byte chunks.
			send(realMsg, typeID);
		}
	}
	
	///关闭客户端套接字
	
	private void closeSocket()
	{
		// Checked again inside the lock because another thread may have closed the socket between
		// the first check and acquiring the lock.
		if (m_clientSocket == null){return;}
		
		lock(m_clientSocket)
		{
			if (m_clientSocket == null){return;}
		
			///还没连上的socket（比如连接还在进行）上的阻塞式轮询不会返回，只排空连上过的
			bool wasConnected = m_clientSocket.Connected;
			if (m_clientSocket.Connected)
			{
				try
				{
					m_clientSocket.Shutdown(SocketShutdown.Both);//如果不和服务器交互也不存在这一句话，只有你的数据全部收到和发出去了才发消息
				}
				catch (SocketException e)
				{
					DebugLog.LogWarning("[UAsyncTcpClient] : socketExp : " + e.ToString());
				}
				catch (ObjectDisposedException e)
				{
					DebugLog.LogWarning("[UAsyncTcpClient] : dspExp :" + e.ToString());
				}		
				catch (Exception e)
				{
					DebugLog.LogWarning("[UAsyncTcpClient] : exp : " + e.ToString());
				}
			}

			///阻塞式轮询socket是绝对必须的，因为要特别地对于高并发传输情况，这个socket在关闭的时候肯定是还没有close，这样确保其关闭了
			
			if (wasConnected && m_clientSocket.Poll(-1, SelectMode.SelectRead)) 
			{
			    while(true)
			    {
			        byte[] _tmp = new byte[1] {0};
			        int _len = 0;
			        try
					{
						_len = m_clientSocket.Receive(_tmp);
					}
					catch
					{
			        	_len = 0;
					}					
			        if ( _len == 0)
			         break; 
			        Thread.Sleep(1);
			    }
			}					
			
			m_clientSocket.Close();
			m_clientSocket = null;
			
		}// end lock m_clientSocket
		
		// The close handler runs outside the socket lock, on whichever thread triggered the close,
		// before the queue and partial input are discarded.
		if (att_onClose != null)
		{
			att_onClose();
		}
		
		///主动清掉缓存中的消息，防止为客户提供消息回取的功能,因为实际应用中没有需求
		lock(m_kRecvMsgList)
		{
			m_kRecvMsgList.Clear();
		}
		
		// Dropping the partial input keeps bytes of a half-received frame from being prepended to
		// data from a later connection on this object.
		if (m_recvAccumBuf != null)
		{
			lock(m_recvAccumBuf)
			{
				m_recvAccumBuf = null;
			}
		}
		
	}///end closeSocket()
	
	
	///触发该方式必须手动调用堆栈中的EndDisconnect(),否则会产生内存泄漏
	private void disconnectCallback(IAsyncResult ar)
	{
		Socket sock = (Socket)ar.AsyncState;
		
		//关闭
		sock.EndDisconnect(ar);
		DebugLog.Log("EndDisconnect()终于返回了");
	}
	
	
    /// 连接到远程机器
    private void connect () 
    {
		// A non-null socket means a connection attempt is already under way or established, so
		// only a call with no socket creates one and continues.
		if (m_clientSocket == null)
		{
			m_clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);  				///创建用于连接的Socket对象
		}
		else
		{
			return ;
		}
		
		if (m_clientSocket.Connected){return ;}
		
		// All six handlers must be set before a connect attempt starts.
		if (( att_onConnect == null ) ||
			( att_onSerializeFunc == null ) ||
			( att_onDeserializeFunc == null ) ||
			( att_onSendCompleteOneMsg == null ) ||
			( att_onProcessOneMsg == null ) ||
			( att_onClose == null ))
		{
			DebugLog.LogError("有网络事件委托为空");
			return;
		}
		
		// IPAddress.Parse accepts only a numeric address, not a host name, and a malformed string
		// throws FormatException here, before the try block.
		IPEndPoint ipep = new IPEndPoint(IPAddress.Parse (m_ip), m_port); 					///服务器端ip和端口

        try
        {
			// The socket itself is passed as state so connectCallback completes the exact socket
			// this attempt created.
			m_clientSocket.BeginConnect(ipep, new AsyncCallback(connectCallback), m_clientSocket);	///开始异步连接	
        }
		catch (SocketException e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : socketExp : " + e.ToString());
			closeSocket();
		}
		catch (ObjectDisposedException e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : dspExp :" + e.ToString());
			closeSocket();
		}		
		catch (Exception e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : exp : " + e.ToString());
			closeSocket();
		}
	}
	
	///连接回调
	private void connectCallback(IAsyncResult res) 
	{	
		Socket sock = (Socket)res.AsyncState;
		if (sock == null){return;}

		try
		{
			///首线判断SocketOK了
			///只有连接回调发生异常才关闭socket
			sock.EndConnect(res);
		}
		catch (SocketException e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : socketExp : " + e.ToString());
			closeSocket();
			return;
		}
		catch (ObjectDisposedException e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : dspExp :" + e.ToString());
			closeSocket();
			return;
		}		
		catch (Exception e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : exp : " + e.ToString());
			closeSocket();
		}
		
		if (sock.Connected)
		{
			if (att_onConnect != null)
			{
				// att_onConnect runs on the socket thread, before the first receive is posted.
				att_onConnect();
			}

			///对一个Socket只能做一次本操作,绝对不能做本操作两次
			///收到服务器消息包时的处理
			///必须在开始连接成功后开始就提供收服务器下发消息包
			///在connect成功的时候进行注册，因为如果客户端看到的网络连接状态不为true
			///那么收到的下行的网络数据包时没有用的
			m_recvClientMsgBuf.m_client = sock;
			// recvCallback reposts the receive after each chunk, so this single call keeps one
			// receive outstanding for the life of the connection.
			m_recvClientMsgBuf.m_client.BeginReceive(m_recvClientMsgBuf.m_buf, 0, m_recvClientMsgBuf.m_buf.Length, 0, new AsyncCallback(recvCallback), m_recvClientMsgBuf);
		}
		else
		{
			closeSocket();
		}
	}
	
	///收到服务器数据后的回调
	private void recvCallback(IAsyncResult res)
	{
		///================================
		///可以处理一下异常,比如SocketException
		///服务器可能会不按规则出牌
		///================================================
		ClientMsgBuf msgBuf = (ClientMsgBuf)res.AsyncState;
		if (msgBuf.m_client == null){return;}
		
		///如果初始没有检测到该异常，过后检测也要停止
		if (!msgBuf.m_client.Connected)
		{
			closeSocket();
			return;
		}
		
		try
		{
			// A return of 0 means the peer closed its sending side, which the else branch handles
			// by closing.
			int recvLen = msgBuf.m_client.EndReceive(res);
			//处理收到的数据
			if (recvLen > 0)
			{
                //对收缓存进行更改
                byte[] msgFragment = new byte[recvLen];
				// The bytes are copied out because m_buf goes straight back into the next
				// BeginReceive and would be overwritten.
				Array.Copy(msgBuf.m_buf, 0, msgFragment, 0, msgFragment.Length);
                
                //提取完整消息
                recvMsg(msgFragment);
				
				//以下代码至关重要，即使已经关闭socket也必须保证不崩溃
				///开始一个新的“接收、回调”
				///必须放到前一个的回调里面，否则就乱掉依据消息返回的排队规则
				///重用当前的缓冲区
				msgBuf.m_client.BeginReceive(msgBuf.m_buf, 0, msgBuf.m_buf.Length, 0, new AsyncCallback(recvCallback), msgBuf);
				
			}
			else
			{
				//接收到空数据，关闭套接字
				closeSocket();
			}				
		}
		catch (SocketException e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : socketExp : " + e.ToString());
			closeSocket();
		}
		catch (ObjectDisposedException e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : dspExp :" + e.ToString());
			closeSocket();
		}		
		catch (Exception e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : exp : " + e.ToString());
			closeSocket();
		}		
	}
	
///从收到的字节流里提取出消息(网络流都是黏着一起到来的，这个方法可以将字节流按协议的空消息分开)
///
///		byte[] msgFrag		在当前收到的消息包中提取完整消息
///
	private void recvMsg (byte[] msgFrag)
	{
		if (msgFrag == null)
		{
			closeSocket();
			DebugLog.LogWarning("消息包为空，停止客户端");
			return ;
		}
		
		if (m_recvAccumBuf != null)
		{
			lock(m_recvAccumBuf)
			{
				// The cap is tested before the new fragment is appended, so the buffer can exceed
				// it by up to one fragment (4096 bytes) before the connection is closed.
				if (m_recvAccumBuf.Length > cm_oneMsgMaxLen)
				{
					closeSocket();
					DebugLog.LogWarning("缓存太大，停止客户端");
					return ;
				}
			}
		}
			
		///累积缓存为空时，用msgFrag新建累积缓存再从中提取消息
		if (m_recvAccumBuf == null)
		{
			// With no pending bytes the fragment is copied into a fresh buffer and parsing starts
			// at its first byte.
			m_recvAccumBuf = new byte[msgFrag.Length];
			lock(m_recvAccumBuf)
			{
				Array.Copy(msgFrag, 0, m_recvAccumBuf, 0, msgFrag.Length);            
				cutMsgFromRecvBuffer();
			}
		}
		else
		{
			lock(m_recvAccumBuf)
			{
				// Example: 3 leftover bytes plus a 10-byte fragment give a 13-byte buffer; the old
				// bytes go first so frame order is kept.
				byte[] temp = new byte[m_recvAccumBuf.Length + msgFrag.Length];
				Array.Copy(m_recvAccumBuf, 0, temp, 0, m_recvAccumBuf.Length);
				Array.Copy(msgFrag, 0, temp, m_recvAccumBuf.Length, msgFrag.Length);
				
				///extend
				m_recvAccumBuf = temp;
					
				//从现有缓存提取消息
				cutMsgFromRecvBuffer();
			}
		}
	}
	
	///核心，提取消息
	///
	///依据统一的消息学协议提取消息,不提供参数,全部基于累积的消息流操作
	///
	///本方法必须是递归方法，
	///1为了保证累积的消息可以一次性读完；2为了防止恶意消息头(服务器是不能猜出客户端是否为
	///流氓客户端的，不使用体协议头是没法识别该消息的),特别是在粘着消息时可以有更多的迂回
	///
	private void cutMsgFromRecvBuffer()
	{
		// Fewer than 4 bytes cannot hold even the header, so they stay in m_recvAccumBuf until
		// more arrive.
		if (m_recvAccumBuf.Length < 4){return ;}
		
		if (m_recvAccumBuf.Length >= 4)
		{
			//提取消息体长度
			byte[] msgLenBytes = new byte[2];
			Array.Copy(m_recvAccumBuf, 0, msgLenBytes, 0, 2);
			// The length field counts only the body, not the 4 header bytes.
			int msgLen = ByteStreamToInt16(msgLenBytes);
			
	
		    if (msgLen == 0)
		    {
				//在非法攻陷时关闭长连接,避免被攻击,这是很危险的，永远要考虑下来的数据本身就是恶意的
				closeSocket();
				DebugLog.LogWarning("消息体长度为0, 不符合协议基本要求, 关闭套接字");
		        return ;
		    }
		    

		    
			//验证消息长度
		    if (msgLen > cm_oneMsgMaxLen)
		    {
				closeSocket();
				DebugLog.LogWarning("消息长度超出了规定,关闭套接字");
		        return ;
		    }
		    

			//消息是否完整
		    if (m_recvAccumBuf.Length - 4 < msgLen){return ;}
		    

			//提取消息体对应的类型ID
		    short typeID = -1;
			// Reached only once the whole body is buffered; an incomplete frame leaves the buffer
			// untouched for the next fragment.
			byte[] msgTypeBytes = new byte[2];
			Array.Copy(m_recvAccumBuf, 2, msgTypeBytes, 0, 2);
			typeID = ByteStreamToInt16(msgTypeBytes);

			//去掉4字节的协议头，提取真正的数据到msg中
			byte[] msg = new byte[msgLen];
			Array.Copy(m_recvAccumBuf, 4, msg, 0, msg.Length);
			
			//===================================================>
			//用指定类型对msg字节流进行反序列化
			if (msg == null || msg.Length == 0)
			{
				DebugLog.LogWarning("msg == null || msg.Length == 0, 收到了空消息, 关闭套接字");
 				closeSocket();
		        return ;
			}

			if (att_onDeserializeFunc != null)
		    {
				// The body is deserialized on the receive thread, and a null result closes the
				// connection, so a handler that returns null for an unknown type ID ends it.
				object obj = att_onDeserializeFunc(msg, typeID);
				if (obj == null)
				{
					DebugLog.LogWarning("反序列化失败");
					closeSocket();
					return ;
				}
				else
				{
					lock(m_kRecvMsgList)
					{
						MsgTypeObject msgObj = new MsgTypeObject();
						msgObj.m_kObj = obj;
						msgObj.m_shTypeID = typeID;
						// Queued for updateClient; att_onProcessOneMsg is not called from this
						// thread.
						m_kRecvMsgList.Add(msgObj);
					}
				}
			}
			
		    
			//继续递归，因为最后可以会有不完整的头协议，这样不用做判断
			int remainLen = m_recvAccumBuf.Length - (msgLen + 4);
		    if (remainLen < 0)
		    {
				DebugLog.LogError("remain < 0");
				closeSocket();
		        return ;
		    }
		    else if (remainLen == 0)
		    {
	    		//因为当前已经没有要递归提取的内容了
		    	//防止m_recvAccumBuf残留未处理完成的消息体
		    	m_recvAccumBuf = null;
		    	return ;
		    }
		    else if (remainLen > 0)
		    {
				// The trailing bytes are moved to a new array starting at index 0, because parsing
				// always reads the header from the front.
				byte[] remain = new byte[remainLen];
		        Array.Copy(m_recvAccumBuf, msgLen + 4, remain, 0, remainLen);
		        // Each complete frame adds one recursion level, so a buffer packed with many small
		        // frames recurses once per frame.
		        m_recvAccumBuf = remain;
				
				///收到的非法的字节流可能最终达不到需要提取完整消息的尺寸
		        cutMsgFromRecvBuffer();
		    }
		} //end if (m_recvAccumBuf.Length >= 4)

	}
	
	
///向服务器发送消息
///
///		byte[] msg	字节流
///		short typeID	字节流对应的类型
///
	private void send (byte[] msg, short typeID)
	{
		if (msg == null) 
		{
			DebugLog.LogWarning("[fk_layer]msg == null");
			return ;
		}
		
		if (msg.Length == 0) 
		{
			DebugLog.LogWarning("[fk_layer]msg.Length == 0)");
			return ;
		}
		
		
		// With no socket the client is stopped or not yet started, and the message is dropped
		// without a log entry.
		if (m_clientSocket == null){return ;}
		
		///发送消息前检查是否连接，如果没有连接则关闭套接字
		if (!m_clientSocket.Connected)
		{
			closeSocket();
			return ;
		}
		
		try 
		{
			// Frames up to 4096 bytes go in one BeginSend; larger ones are split into 4096-byte
			// chunks, all posted at once on the same array.
			if (msg.Length <= cm_recvSendBufMaxLen)
			{
				SendEndSignal endSignal = new SendEndSignal();
				endSignal.m_client = m_clientSocket;
				endSignal.m_typeID = typeID;
				endSignal.m_isEndSend = true;
				m_clientSocket.BeginSend(msg, 0, msg.Length, SocketFlags.None, new AsyncCallback(send_callback), endSignal);
			}
			else
			{
				//计算出要分多少次来完成。
				int i = msg.Length;
                // Example: a 9000-byte frame gives j = 2 and k = 808, so chunks of 4096 bytes go
                // at offsets 0 and 4096, then 808 bytes at 8192, and only that last chunk carries
                // the end flag; for 8192 bytes k is 0 and the second full chunk carries it.
                int j = i / cm_recvSendBufMaxLen;
                int k = i % cm_recvSendBufMaxLen;
				
                //发送完整的包
                for (int c = 0; c < j; c++)
                {
					SendEndSignal endSignal = new SendEndSignal();
					endSignal.m_client = m_clientSocket;
					endSignal.m_typeID = typeID;
					if ((c == j - 1) && (k == 0))
					{
						endSignal.m_isEndSend = true;
					}
                    m_clientSocket.BeginSend(msg, c * cm_recvSendBufMaxLen, cm_recvSendBufMaxLen, SocketFlags.None, new AsyncCallback(send_callback), endSignal);
                }
                //如果还剩下什么没发，那就再发一次。
                if (k > 0)
                {
					SendEndSignal endSignal = new SendEndSignal();
					endSignal.m_client = m_clientSocket;
					endSignal.m_typeID = typeID;
					endSignal.m_isEndSend = true;
                    m_clientSocket.BeginSend(msg, j * cm_recvSendBufMaxLen, k, SocketFlags.None, new AsyncCallback(send_callback), endSignal);
                }
			}
		} 
		catch (SocketException e)
		{
			closeSocket();
			DebugLog.LogWarning("[fk_layer]a client send failed : " + e);
		}catch (Exception e){
			closeSocket();
			DebugLog.LogWarning("[fk_layer]a client send failed : " + e);
		}
    }
	
	
	///发送回调
	private void send_callback(IAsyncResult result)
	{
	
		if (result == null)
		{
			closeSocket();
			DebugLog.LogWarning("result == null");
			return ;
		}
		
		// The state holds the socket captured when the send was posted, which may no longer be
		// m_clientSocket if the client was closed in between.
		SendEndSignal endSignal = (SendEndSignal)result.AsyncState;
		
		Socket clientSocket = endSignal.m_client;
		if (clientSocket == null)
		{
			DebugLog.LogWarning("clientSocket == null");
			return;
		}
		
		///发送消息前检查是否连接，由于发送是异步的，可能 发送前连接，发送方法发出后，连接状态为假
		///虽然这样可能导致少发一条消息，但可以防止 向无效套接字 发消息 导致异常，消息如果是重要的则作业该负责重发
		if (!clientSocket.Connected)
		{
			closeSocket();
			DebugLog.LogWarning("clientSocket.Connected == false");
			return ;
		}
		
		try
		{
			// EndSend returns how many bytes of this chunk were written.
			int sendLen = clientSocket.EndSend(result);
			if (sendLen == 0)
			{
				closeSocket();
				DebugLog.LogWarning("[fk_layer]sendLen == 0");
			}
			
			// Only the end-flagged chunk reports completion, so att_onSendCompleteOneMsg fires at
			// most once per message.
			if ((endSignal.m_isEndSend) && (att_onSendCompleteOneMsg != null))
			{
				att_onSendCompleteOneMsg(endSignal.m_typeID);
			}			
		}
		catch (SocketException e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : socketExp : " + e.ToString());
			closeSocket();
		}
		catch (ObjectDisposedException e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : dspExp :" + e.ToString());
			closeSocket();
		}		
		catch (Exception e)
		{
			DebugLog.LogWarning("[UAsyncTcpClient] : exp : " + e.ToString());
			closeSocket();
		}		
	}
	
	///把2字节的整型转换成字节流
	private static byte[] Int16ToByteStream(System.Int16 num)
	{
		// BitConverter uses the machine's native byte order, so both ends of the connection must
		// use the same order.
		return BitConverter.GetBytes(num);
	}
	
	///把字节流转换成 2 字节的整型
	private static System.Int16 ByteStreamToInt16(byte[] bs)
	{
		if (bs == null)
		{
			DebugLog.LogError("bs == null");
			return 0;
		}
		
		// ToInt16 reads bytes 0 and 1; a null array is logged and read as 0, which
		// cutMsgFromRecvBuffer rejects as a zero body length.
		return System.BitConverter.ToInt16(bs, 0);  
	}	

}//end UAsyncTcpClient

}///end InternalClient
