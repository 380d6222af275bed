/*
 * Two small holders pair a message payload with its short type ID, one for raw bytes and one for a
 * deserialized object; both namespaces declare the same pair, and the ID starts at -1 until set.
 */
namespace InternalClient
{
	///字节流及其对应的类型ID
	public class MsgTypeByteStream
	{
		public byte[]	m_bsStream;
		public short	m_shTypeID = -1;
		
		public MsgTypeByteStream()
		{
			
		}
	}
	
	///消息对象及其对应的类型ID
	public class MsgTypeObject
	{
		public object	m_kObj;
		public short	m_shTypeID = -1;
		
		public MsgTypeObject()
		{
			
		}
	}
}

namespace ClientTcp
{
	///字节流及其对应的类型ID
	public class MsgTypeByteStream
	{
		public byte[]	m_bsStream;
		public short	m_shTypeID = -1;
		
		public MsgTypeByteStream()
		{
			
		}
	}
	
	///消息对象及其对应的类型ID
	public class MsgTypeObject
	{
		public object	m_kObj;
		public short	m_shTypeID = -1;
		
		public MsgTypeObject()
		{
			
		}
	}
}
