/*
 * Defines the protobuf-net message contracts exchanged with the server for element updates,
 * fire-point updates, composing and selling elements, ad views and product receipt checks. Each
 * message has a MsgType field at tag 1 whose initializer already holds its own type, so a freshly
 * built object is tagged without further setup. Replies then carry m_fixedFlag, m_returnInfo and
 * m_returnValue at tags 2 to 4 ahead of their payload. Compatibility rests on the ProtoMember
 * numbers, not on declaration order or property names, so changing a tag breaks exchange with any
 * peer that still uses the old one.
 */
namespace SlotsProto
{
	/// <summary>
	/// Reply listing element info together with the current and maximum fire points and the player
	/// name; every scalar field except the type is marked required.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpdateElementInfoRes")]
	public class UpdateElementInfoRes : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The empty public constructor lets protobuf-net create the object first and then fill in
		/// its members while reading.
		/// </summary>
		public UpdateElementInfoRes() {}
		
		/// <summary>
		/// Because the DefaultValue matches this initializer, protobuf-net leaves tag 1 off the
		/// wire while it still holds this type, and a reader that finds no tag 1 keeps the same
		/// initial value.
		/// </summary>
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_UpdateElementInfo;
		/// <summary>
		/// TwosComplement writes the enum or int as a plain varint, so a negative value takes ten
		/// bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_UpdateElementInfo)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		/// <summary>
		/// Being required, this field is written even when it is zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_returnInfo;
		/// <summary>
		/// DataFormat.Default for a string means a length-prefixed UTF-8 field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_returnInfo
		{
			get { return _m_returnInfo; }
			set { _m_returnInfo = value; }
		}
		private int _m_returnValue;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_returnValue
		{
			get { return _m_returnValue; }
			set { _m_returnValue = value; }
		}
		/// <summary>
		/// Tag 5 is the player name in this message, while other replies use tag 5 for their
		/// payload, so tag numbers only carry meaning within one message type.
		/// </summary>
		private string _m_playerName;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"m_playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_playerName
		{
			get { return _m_playerName; }
			set { _m_playerName = value; }
		}
		/// <summary>
		/// The list is readonly with no setter: deserialization appends into this instance, and
		/// senders fill it with Add rather than by assignment.
		/// </summary>
		private readonly global::System.Collections.Generic.List<SlotsProto.OneElementInfoSt> _m_elementInfoList = new global::System.Collections.Generic.List<SlotsProto.OneElementInfoSt>();
		/// <summary>
		/// It is declared before tags 6 and 7 but numbered 8; only the number ties it to the peer's
		/// field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, Name=@"m_elementInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SlotsProto.OneElementInfoSt> m_elementInfoList
		{
			get { return _m_elementInfoList; }
		}
		private int _m_firepoint;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"m_firepoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_firepoint
		{
			get { return _m_firepoint; }
			set { _m_firepoint = value; }
		}
		private int _m_maxFirepoint;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"m_maxFirepoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_maxFirepoint
		{
			get { return _m_maxFirepoint; }
			set { _m_maxFirepoint = value; }
		}
		/// <summary>
		/// Holds fields with tags this contract does not know, so they survive being read and
		/// written back; GetExtensionObject creates it lazily, and only when createIfMissing is
		/// true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Fire-point reply: the usual result header, then a cooldown at tag 5 and current and maximum
	/// fire points at tags 6 and 7, the same numbers UpdateElementInfoRes uses for those two
	/// values.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpdateFirePointRes")]
	public class UpdateFirePointRes : global::ProtoBuf.IExtensible
	{
		public UpdateFirePointRes() {}
		
		/// <summary>
		/// The default type is omitted from the wire in the same way as in UpdateElementInfoRes.
		/// </summary>
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_UpdateFirePoint;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_UpdateFirePoint)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_returnInfo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_returnInfo
		{
			get { return _m_returnInfo; }
			set { _m_returnInfo = value; }
		}
		private int _m_returnValue;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_returnValue
		{
			get { return _m_returnValue; }
			set { _m_returnValue = value; }
		}
		private int _m_cdTime;
		/// <summary>
		/// A plain int; this contract fixes no unit for the cooldown.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"m_cdTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_cdTime
		{
			get { return _m_cdTime; }
			set { _m_cdTime = value; }
		}
		private int _m_firepoint;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"m_firepoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_firepoint
		{
			get { return _m_firepoint; }
			set { _m_firepoint = value; }
		}
		private int _m_maxFirepoint;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"m_maxFirepoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_maxFirepoint
		{
			get { return _m_maxFirepoint; }
			set { _m_maxFirepoint = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Compose request: names the wanted element at tag 4 and lists the element/count pairs offered
	/// for it at tag 5, after the flag and player name.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ComposeElementReq")]
	public class ComposeElementReq : global::ProtoBuf.IExtensible
	{
		public ComposeElementReq() {}
		
		/// <summary>
		/// This shares e_ComposeElement with ComposeElementRes, so the type value alone does not
		/// tell a request from a reply.
		/// </summary>
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_ComposeElement;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_ComposeElement)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_playerName;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_playerName
		{
			get { return _m_playerName; }
			set { _m_playerName = value; }
		}
		/// <summary>
		/// Readonly list filled with Add; when it is empty nothing is written for tag 5, so the
		/// receiver sees the field as absent rather than empty.
		/// </summary>
		private readonly global::System.Collections.Generic.List<SlotsProto.ElementAndCountSt> _m_compElementList = new global::System.Collections.Generic.List<SlotsProto.ElementAndCountSt>();
		[global::ProtoBuf.ProtoMember(5, Name=@"m_compElementList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SlotsProto.ElementAndCountSt> m_compElementList
		{
			get { return _m_compElementList; }
		}
	
		/// <summary>
		/// It follows the list in the source but is tag 4 on the wire, ahead of the list's tag 5.
		/// </summary>
		private SlotsProto.ELaoHuJiElementType _m_wantToComposeElement;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"m_wantToComposeElement", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public SlotsProto.ELaoHuJiElementType m_wantToComposeElement
		{
			get { return _m_wantToComposeElement; }
			set { _m_wantToComposeElement = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Compose reply: the result header plus a single element/count pair at tag 5.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ComposeElementRes")]
	public class ComposeElementRes : global::ProtoBuf.IExtensible
	{
		public ComposeElementRes() {}
		
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_ComposeElement;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_ComposeElement)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_returnInfo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_returnInfo
		{
			get { return _m_returnInfo; }
			set { _m_returnInfo = value; }
		}
		private int _m_returnValue;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_returnValue
		{
			get { return _m_returnValue; }
			set { _m_returnValue = value; }
		}
		/// <summary>
		/// A nested contract type with DataFormat.Default is written as a length-prefixed embedded
		/// message.
		/// </summary>
		private SlotsProto.ElementAndCountSt _m_captureElementAndCount;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"m_captureElementAndCount", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SlotsProto.ElementAndCountSt m_captureElementAndCount
		{
			get { return _m_captureElementAndCount; }
			set { _m_captureElementAndCount = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Sell request: the flag and player name, then the element/count pairs to sell at tag 4;
	/// unlike ComposeElementReq it names no wanted element.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SaleElementReq")]
	public class SaleElementReq : global::ProtoBuf.IExtensible
	{
		public SaleElementReq() {}
		
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_SaleElement;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_SaleElement)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_playerName;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_playerName
		{
			get { return _m_playerName; }
			set { _m_playerName = value; }
		}
		/// <summary>
		/// Same readonly, append-only pattern as the compose list, but at tag 4 here rather than
		/// tag 5.
		/// </summary>
		private readonly global::System.Collections.Generic.List<SlotsProto.ElementAndCountSt> _m_saleElementList = new global::System.Collections.Generic.List<SlotsProto.ElementAndCountSt>();
		[global::ProtoBuf.ProtoMember(4, Name=@"m_saleElementList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SlotsProto.ElementAndCountSt> m_saleElementList
		{
			get { return _m_saleElementList; }
		}
	
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Sell reply: the result header plus the coin amount at tag 5.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SaleElementRes")]
	public class SaleElementRes : global::ProtoBuf.IExtensible
	{
		public SaleElementRes() {}
		
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_SaleElement;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_SaleElement)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_returnInfo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_returnInfo
		{
			get { return _m_returnInfo; }
			set { _m_returnInfo = value; }
		}
		private int _m_returnValue;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_returnValue
		{
			get { return _m_returnValue; }
			set { _m_returnValue = value; }
		}
		/// <summary>
		/// A long lets coin amounts go beyond the int range; it is encoded as a 64-bit varint, and
		/// the same tag and type appear in AdsViewRes and IpaVerifyRes.
		/// </summary>
		private long _m_captureCoin;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"m_captureCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long m_captureCoin
		{
			get { return _m_captureCoin; }
			set { _m_captureCoin = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Ad-view request with only the type, the flag and the player name, and no payload.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdsViewReq")]
	public class AdsViewReq : global::ProtoBuf.IExtensible
	{
		public AdsViewReq() {}
		
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_AdsView;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_AdsView)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_playerName;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_playerName
		{
			get { return _m_playerName; }
			set { _m_playerName = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Ad-view reply, field for field the same layout as SaleElementRes, with a different MsgType.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdsViewRes")]
	public class AdsViewRes : global::ProtoBuf.IExtensible
	{
		public AdsViewRes() {}
		
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_AdsView;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_AdsView)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_returnInfo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_returnInfo
		{
			get { return _m_returnInfo; }
			set { _m_returnInfo = value; }
		}
		private int _m_returnValue;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_returnValue
		{
			get { return _m_returnValue; }
			set { _m_returnValue = value; }
		}
		private long _m_captureCoin;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"m_captureCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long m_captureCoin
		{
			get { return _m_captureCoin; }
			set { _m_captureCoin = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Verification request that carries a product id at tag 3 and a receipt at tag 4 instead of a
	/// player name, so tag 3 does not mean the same thing across all requests.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IpaVerifyReq")]
	public class IpaVerifyReq : global::ProtoBuf.IExtensible
	{
		public IpaVerifyReq() {}
		
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_IpaVerify;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_IpaVerify)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_productID;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_productID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_productID
		{
			get { return _m_productID; }
			set { _m_productID = value; }
		}
		/// <summary>
		/// The receipt goes out as one length-prefixed UTF-8 string however long it is.
		/// </summary>
		private string _m_receipt;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"m_receipt", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_receipt
		{
			get { return _m_receipt; }
			set { _m_receipt = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Verification reply with the same layout as SaleElementRes and AdsViewRes, differing only in
	/// its MsgType.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IpaVerifyRes")]
	public class IpaVerifyRes : global::ProtoBuf.IExtensible
	{
		public IpaVerifyRes() {}
		
		private SlotsProto.MsgType _m_typeID = SlotsProto.MsgType.e_IpaVerify;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SlotsProto.MsgType.e_IpaVerify)]
		public SlotsProto.MsgType m_typeID
		{
			get { return _m_typeID; }
			set { _m_typeID = value; }
		}
		private int _m_fixedFlag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_fixedFlag
		{
			get { return _m_fixedFlag; }
			set { _m_fixedFlag = value; }
		}
		private string _m_returnInfo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string m_returnInfo
		{
			get { return _m_returnInfo; }
			set { _m_returnInfo = value; }
		}
		private int _m_returnValue;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int m_returnValue
		{
			get { return _m_returnValue; }
			set { _m_returnValue = value; }
		}
		/// <summary>
		/// Required like the other payload fields, so the coin amount is written even when it is
		/// zero.
		/// </summary>
		private long _m_captureCoin;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"m_captureCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long m_captureCoin
		{
			get { return _m_captureCoin; }
			set { _m_captureCoin = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
