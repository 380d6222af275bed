/*
 * Unity component that owns one UAsyncTcpClient and turns its socket-thread events into calls on
 * the main thread. startClient wires the six client handlers to private methods: connect, close
 * and send-complete only set flags or queue type IDs, while serialization and deserialization pass
 * straight to the virtual Pass methods on the socket thread. Update then raises onConnectPass,
 * onClosePass and onSendCompleteOneMsgPass, drains received messages into onProcessOneMsgPass and
 * probes the connection once a second. The base serializer and deserializer return null, so
 * without overrides sends are dropped and any received message closes the connection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using DebugLog_AllPlatform;

namespace InternalClient
{
///一、例行检查
///=============================================================================>
///1.参数是否为空
///2、参数的具体值是否有意义
///3、个体是否存活
///4、包体包结构检查
///并日志输出
public class UAsyncTcpclientCmpBase : MonoBehaviour
{
	public string att_ip
	{
		get
		{
			return m_asyncTcpClient.getIpAddress();
		}
	}
	
	public int att_port
	{
		get
		{
			return m_asyncTcpClient.getPort();
		}
	}
	
	public void startClient(string ip, int port)
	{
		// The handlers are assigned before the client starts, since it refuses to connect while
		// any of them is null.
		m_asyncTcpClient.att_onConnect 				= onConnectForDlg;
		m_asyncTcpClient.att_onSerializeFunc 		= onSerializeForDlg;
		m_asyncTcpClient.att_onDeserializeFunc 		= onDeserializeForDlg;
		m_asyncTcpClient.att_onSendCompleteOneMsg	= onSendCompleteOneMsgForDlg;
		m_asyncTcpClient.att_onProcessOneMsg		= onProcessOneMsgForDlg;
		m_asyncTcpClient.att_onClose				= onCloseForDlg;
 		
		m_asyncTcpClient.startClient (ip, port);// 启动客户端
	}
	
	public void stopClient()
	{
		m_asyncTcpClient.stopClient ();
	}
	
	public bool isConnected()
	{
		return m_asyncTcpClient.isConnected();
	}
	
	
///连接成功后的响应
	///
	///	连接到服务器成功的方法,预留给用户响应.用户在收到该事件后就可以发送数据等操作了.
	///
	///此方法是保证上层类能在它想要知道的事情发生后立即被通知到,这样上层类不必用帧驱动(update())
	///进行服务器“事件”监控,实时性比Update来做要高
	///
	protected virtual void onConnectPass()
	{
		///留给子类处理
	}
	
///序列化successor的对象成字节流
///
/// 		object obj		successor可能发送的对象
/// 		short typeID		对应的类型ID
///
	protected virtual byte[] onSerializePass(object obj, short typeID)
	{
		// Returning null makes sendMsgObj drop the message with a warning while the connection
		// stays open.
		return null;
	}
	
///反序列化成successor可能发送的对象
///
///		byte[] bs		字节流
///		short typeID		对应的类型ID
///
	protected virtual object onDeserializePass(byte[] bs, short typeID)
	{
		// Returning null makes the client close the connection, so an override must return an
		// object for every type ID the server sends.
		return null;
	}
	
///发送完一条消息后的响应
///
///	发送消息成功后的方法，预留给用户响应，也和Update是同样的原因
///	留给子类处理
///
/// 		short typeID	消息对应的类型ID
///
	protected virtual void onSendCompleteOneMsgPass(short typeID)
	{
	}

///子类使用此方法发送消息
///
///		object msgObj	要发送的消息对象
///		short typeID	消息对应的类型ID
///
	protected virtual void sendMsgObj(object msgObj, short typeID)
	{
		m_asyncTcpClient.sendMsgObj(msgObj, typeID);
	}
	
///处理收到的一条消息
///
/// 		MsgTypeObject msgObj	收到的对象及其类型ID
///
	protected virtual void onProcessOneMsgPass(MsgTypeObject msgObj)
	{
		
	}
	
///连接关闭后的响应，留给子类处理
///
	protected virtual void onClosePass()
	{
		
	}
		
	private UAsyncTcpClient m_asyncTcpClient = new UAsyncTcpClient();
	
///网络事件委托
///================================================================>
///连接服务器成功的回调
///
	private bool m_isOnConnectFlag = false;
	private void onConnectForDlg()
	{
		// Set on the socket thread; Update turns the flag into one onConnectPass call, so several
		// connects between frames collapse into one.
		m_isOnConnectFlag = true;
	}
	
///将消息对象序列化为字节流的响应委托
///
///		object obj	 消息
///		short typeID	消息对应的类型ID
///
	private byte[] onSerializeForDlg(object obj, short typeID)
	{
		// Runs on the thread that called sendMsgObj.
		return onSerializePass(obj, typeID);
	}
	
///将消息字节流反序列化为对象的响应委托
	///
///		byte[] bs		字节流
///		short typeID		消息对应的类型
///
	private object onDeserializeForDlg(byte[] bs, short typeID)
	{
		// Runs on the socket receive thread, so an override should not use Unity APIs that require
		// the main thread.
		return onDeserializePass(bs, typeID);
	}
	
	private List<short> m_sendCompleteTypeIDList = new List<short>();
	///发送完一条消息后的响应
	///
	/// 		short typeID		消息类型
	///
	///
	///		=================================================================================>
	///发送完一条消息后的回调
	private void onSendCompleteOneMsgForDlg(short typeID)
	{		
		// Locked because the socket thread adds entries while Update reads and clears the list.
		lock(m_sendCompleteTypeIDList)
		{
			m_sendCompleteTypeIDList.Add (typeID);
		}
	}
	
	///收到服务器发来的消息后的响应委托
	///
	/// 		MsgTypeObject msgObj			服务器发来的消息对象及其类型ID
	///
	///
	///		===================================================>
	///这个方法是在UAsyncTcpClient.updateClient()方法中,
	///执行的，也就是说以下的反序列化后进行的操作即使在处理其它GO，
	///或者Component的网络消息时，也不影响，原因就是是前面我已提过的，
	///在Update方法中统一处理这些消息的。
	///在收到服务器的消息后，对反序列化得到的对象进行处理的回调
	///
	private void onProcessOneMsgForDlg(MsgTypeObject msgObj)
	{
		onProcessOneMsgPass(msgObj);
	}
	

	private bool m_isOnCloseFlag = false;
	///==================================================================>
	///连接被关闭时的消息
	private void onCloseForDlg()
	{
		m_isOnCloseFlag = true;
	}
	
///辅助Unity的Update
	///
	
	///如果从服务器为限制时检查连接是否关闭，释放TCP资源
	private const float cm_checkConnectCycleSec = 1f;
	private float m_accumSecForCheckConnect = 0;
	
	private void updateCheckConnect()
	{
		///设置时钟
		this.m_accumSecForCheckConnect += Time.unscaledDeltaTime;

		///控制检查连接的频率(每秒一次)
		if (this.m_accumSecForCheckConnect > cm_checkConnectCycleSec)
		{
			// unscaledDeltaTime keeps the one-second probe interval independent of Time.timeScale;
			// the counter resets to 0, discarding any overshoot.
			this.m_accumSecForCheckConnect = 0;
			m_asyncTcpClient.checkConnect();
		}
	}
	

	///编程中对象的生存期是一个很关键的事情
	protected virtual void Update()
	{
		// Within a frame, connect is reported before close, then send completions, then received
		// messages, so a connect and close in the same frame arrive in that order.
		if (this.m_isOnConnectFlag)
		{
			this.m_isOnConnectFlag = false;
			this.onConnectPass();
		}
		
		if (this.m_isOnCloseFlag)
		{
			this.m_isOnCloseFlag = false;
			this.onClosePass();
		}
		
		lock(m_sendCompleteTypeIDList)
		{
			for (int i=0; i<m_sendCompleteTypeIDList.Count; i++)
			{
				onSendCompleteOneMsgPass( m_sendCompleteTypeIDList[i] );
			}
			
			m_sendCompleteTypeIDList.Clear();
		}
		
		///每一帧都要实施网络事件处理
		m_asyncTcpClient.updateClient();
		
		///检查状态
		updateCheckConnect();
	}
	
	protected virtual void OnDestroy()
	{
		if  (m_asyncTcpClient != null)
		{
			// Stopping on destroy closes the socket so the connection does not outlive the
			// component.
			m_asyncTcpClient.stopClient ();
		}
	}
	
}//end class UAsyncTcpclientCmpBase

}///end namespace InternalClient
