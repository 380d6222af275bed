/*
 * Defines the protobuf-net message contracts exchanged with the game server. Two nested records
 * (an element type with a count, and a full element entry) plus request/response pairs for
 * heartbeat, login, logout, registration, FB token validation, player info and an experience
 * response. Each class is a plain property bag over private fields; the protobuf-net serializer
 * reads the ProtoMember attributes to map each property to a numbered wire field. The field
 * numbers, not the property names, decide wire compatibility with the peer, so renumbering or
 * reusing a number breaks decoding on whichever side is not updated. Unknown fields are kept
 * through each class's extension object so they survive a decode/encode round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace SlotsProto
{
    /// <summary>
    /// A pair of an element type and a count, used as an entry of OneElementInfoSt.m_compNeedList.
    /// Both fields are required, so both are written even when they hold zero.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "ElementAndCountSt")]
    [Serializable]
    public class ElementAndCountSt : IExtensible
    {
        private ELaoHuJiElementType _m_elementType;

        private int _m_count;
        /// <summary>
        /// TwosComplement writes the enum's numeric value as a plain varint, so the key byte for
        /// this field is (1 &lt;&lt; 3) | 0 = 0x08. A negative enum value would still decode but
        /// costs ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "m_elementType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ELaoHuJiElementType m_elementType
        {
            get
            {
                return _m_elementType;
            }
            set
            {
                _m_elementType = value;
            }
        }

        /// <summary>
        /// Encoded as a varint: a count of 300 goes out as the two bytes 0xAC 0x02 after the key
        /// byte 0x10. A negative count sign-extends to 64 bits and takes ten bytes, because
        /// TwosComplement is used rather than ZigZag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_count
        {
            get
            {
                return _m_count;
            }
            set
            {
                _m_count = value;
            }
        }

        /// <summary>
        /// Holds fields the decoder met but that have no ProtoMember here, so they can be written
        /// back out unchanged. It stays null until the serializer asks for it with createIfMissing
        /// set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Explicit interface implementation, so this hook is reachable only through IExtensible
        /// and not on the class's public surface. protobuf-net's Extensible helper creates the
        /// backing store lazily on the ref field when createIfMissing is true, and otherwise
        /// returns what is already there.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Describes one element entry: its type, a count, unlock state and level, values named for
    /// experience, coin price and fire points, the list of other elements it needs, and two display
    /// names. Fields 1 to 7, 9 and 10 are required; field 8 is the only optional one.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "OneElementInfoSt")]
    [Serializable]
    public class OneElementInfoSt : IExtensible
    {
        private ELaoHuJiElementType _m_elementType;

        private int _m_count;

        private bool _m_isUnlock;

        private int _m_unlockLevel;

        private int _m_compExp;

        private int _m_priceCoin;

        private int _m_needFirepoint;

        /// <summary>
        /// Readonly and created up front because the property has no setter: protobuf-net fills a
        /// get-only collection by adding to the instance it reads from the getter. The list is
        /// therefore never null, even after decoding a message that had no field 8.
        /// </summary>
        private readonly List<ElementAndCountSt> _m_compNeedList = new List<ElementAndCountSt>();

        private string _m_name_cn;

        private string _m_name_en;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "m_elementType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ELaoHuJiElementType m_elementType
        {
            get
            {
                return _m_elementType;
            }
            set
            {
                _m_elementType = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_count
        {
            get
            {
                return _m_count;
            }
            set
            {
                _m_count = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_isUnlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool m_isUnlock
        {
            get
            {
                return _m_isUnlock;
            }
            set
            {
                _m_isUnlock = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_unlockLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_unlockLevel
        {
            get
            {
                return _m_unlockLevel;
            }
            set
            {
                _m_unlockLevel = value;
            }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "m_compExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_compExp
        {
            get
            {
                return _m_compExp;
            }
            set
            {
                _m_compExp = value;
            }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "m_priceCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_priceCoin
        {
            get
            {
                return _m_priceCoin;
            }
            set
            {
                _m_priceCoin = value;
            }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "m_needFirepoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_needFirepoint
        {
            get
            {
                return _m_needFirepoint;
            }
            set
            {
                _m_needFirepoint = value;
            }
        }

        /// <summary>
        /// A repeated field of sub-messages: each ElementAndCountSt is written as its own
        /// length-delimited field 8 entry, in list order. An empty list writes nothing. Because
        /// decoding appends, deserializing into an object whose list already has items keeps the
        /// old items ahead of the new ones.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = "m_compNeedList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ElementAndCountSt> m_compNeedList
        {
            get
            {
                return _m_compNeedList;
            }
        }

        /// <summary>
        /// Strings go out as UTF-8 with a length prefix under key (9 &lt;&lt; 3) | 2 = 0x4A; field
        /// 10 below uses 0x52. An empty string still costs its key and a zero length byte since the
        /// field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = "m_name_cn", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_name_cn
        {
            get
            {
                return _m_name_cn;
            }
            set
            {
                _m_name_cn = value;
            }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = "m_name_en", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_name_en
        {
            get
            {
                return _m_name_en;
            }
            set
            {
                _m_name_en = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Same lazy unknown-field store as in ElementAndCountSt; each message class keeps its own,
        /// so extensions are never shared between instances.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// A response carrying only the shared header (type ID and the fixed flag) and the result pair
    /// m_returnInfo/m_returnValue that every response class in this file holds at fields 3 and 4.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "ExpRes")]
    [Serializable]
    public class ExpRes : IExtensible
    {
        /// <summary>
        /// Initialised to the same value named in the DefaultValue attribute below. protobuf-net
        /// builds the object through its parameterless constructor, so this initialiser runs before
        /// decoding; when the sender omitted field 1, the property still reads e_Exp.
        /// </summary>
        private MsgType _m_typeID = MsgType.e_Exp;

        private int _m_fixedFlag;

        private string _m_returnInfo;

        private int _m_returnValue;
        /// <summary>
        /// With IsRequired false and a DefaultValue, protobuf-net skips the field when the value
        /// equals that default. A message left at e_Exp therefore carries no field 1 at all, and
        /// the receiver relies on the initialiser above; any other MsgType is written as a varint
        /// under key 0x08.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Exp)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        /// <summary>
        /// Required, so it is written even when zero, unlike m_typeID. Every message class from
        /// ExpRes to PlayerInfoReq places it at field 2 right after the type ID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_returnInfo
        {
            get
            {
                return _m_returnInfo;
            }
            set
            {
                _m_returnInfo = value;
            }
        }

        /// <summary>
        /// Required int result; it is sent even when zero, so the receiver always sees an explicit
        /// value and never falls back to a missing-field default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get
            {
                return _m_returnValue;
            }
            set
            {
                _m_returnValue = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Request with the usual header followed by an integer code and a float time at fields 3 and
    /// 4. Its default type ID is e_Heartbeat, the same value HeartbeatRes uses, so the type ID
    /// alone does not tell request from response.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "HeartbeatReq")]
    [Serializable]
    public class HeartbeatReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Heartbeat;

        private int _m_fixedFlag;

        private int _m_code;

        private float _m_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Heartbeat)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_code
        {
            get
            {
                return _m_code;
            }
            set
            {
                _m_code = value;
            }
        }

        /// <summary>
        /// FixedSize stores the float as four little-endian bytes under key (4 &lt;&lt; 3) | 5 =
        /// 0x25, five bytes in all regardless of the value. Precision is that of a single-precision
        /// float, so large time values lose their fractional part.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float m_time
        {
            get
            {
                return _m_time;
            }
            set
            {
                _m_time = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Carries the result pair plus m_code and m_time like the request, but those two sit at fields
    /// 5 and 6 here instead of 3 and 4. Code that copies a request into a response must go by
    /// property, not field number; swapping the numbers would make either side decode the wrong
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "HeartbeatRes")]
    [Serializable]
    public class HeartbeatRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Heartbeat;

        private int _m_fixedFlag;

        private string _m_returnInfo;

        private int _m_returnValue;

        private int _m_code;

        private float _m_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Heartbeat)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_returnInfo
        {
            get
            {
                return _m_returnInfo;
            }
            set
            {
                _m_returnInfo = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get
            {
                return _m_returnValue;
            }
            set
            {
                _m_returnValue = value;
            }
        }

        /// <summary>
        /// Field 5 in this class, field 3 in HeartbeatReq; the wire key is 0x28 here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "m_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_code
        {
            get
            {
                return _m_code;
            }
            set
            {
                _m_code = value;
            }
        }

        /// <summary>
        /// Same four-byte FixedSize float as in the request, but under key (6 &lt;&lt; 3) | 5 =
        /// 0x35.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "m_time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float m_time
        {
            get
            {
                return _m_time;
            }
            set
            {
                _m_time = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Login request holding a name, a password, a user type and a separate guest name, all
    /// required. Its default type ID e_Login is shared with LoginRes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "LoginReq")]
    [Serializable]
    public class LoginReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Login;

        private int _m_fixedFlag;

        private string _m_name;

        private string _m_password;

        /// <summary>
        /// An enum written as its varint value; this class and LoginRes, RegisterReq and
        /// RegisterRes all carry an EUserType field, at different field numbers in each.
        /// </summary>
        private EUserType _m_userType;

        private string _m_gusetName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Login)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_name
        {
            get
            {
                return _m_name;
            }
            set
            {
                _m_name = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_password
        {
            get
            {
                return _m_password;
            }
            set
            {
                _m_password = value;
            }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "m_userType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EUserType m_userType
        {
            get
            {
                return _m_userType;
            }
            set
            {
                _m_userType = value;
            }
        }

        /// <summary>
        /// Required like the other strings, so it is written even when empty; the property name is
        /// spelled as the wire schema names it, and the Name value must keep matching if a .proto
        /// file is generated from these attributes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "m_gusetName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_gusetName
        {
            get
            {
                return _m_gusetName;
            }
            set
            {
                _m_gusetName = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Login result: the shared result pair, then the player ID, a nested PlayerInfoSt, an in-game
    /// placement enum, the user type and a nested LaoHuJiSpeicalPointSt. Fields 1 to 9 are numbered
    /// without gaps.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "LoginRes")]
    [Serializable]
    public class LoginRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Login;

        private int _m_fixedFlag;

        private string _m_returnInfo;

        private int _m_returnValue;

        /// <summary>
        /// A 64-bit ID written as a varint; small positive IDs take only a few bytes, while
        /// negative ones take ten because TwosComplement is used.
        /// </summary>
        private long _m_playerID;

        private PlayerInfoSt _m_playerInfoSt;

        private EPlayerInGamePlacement _m_playerInGamePlacement;

        private EUserType _m_userType;

        private LaoHuJiSpeicalPointSt _m_speicalPointInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Login)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_returnInfo
        {
            get
            {
                return _m_returnInfo;
            }
            set
            {
                _m_returnInfo = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get
            {
                return _m_returnValue;
            }
            set
            {
                _m_returnValue = value;
            }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "m_playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long m_playerID
        {
            get
            {
                return _m_playerID;
            }
            set
            {
                _m_playerID = value;
            }
        }

        /// <summary>
        /// Nested message embedded as a length-delimited field 6 (key 0x32). On decode protobuf-net
        /// creates the instance when the field appears; the reference is otherwise whatever the
        /// constructor left, which for this field is null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "m_playerInfoSt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerInfoSt m_playerInfoSt
        {
            get
            {
                return _m_playerInfoSt;
            }
            set
            {
                _m_playerInfoSt = value;
            }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "m_playerInGamePlacement", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EPlayerInGamePlacement m_playerInGamePlacement
        {
            get
            {
                return _m_playerInGamePlacement;
            }
            set
            {
                _m_playerInGamePlacement = value;
            }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = "m_userType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EUserType m_userType
        {
            get
            {
                return _m_userType;
            }
            set
            {
                _m_userType = value;
            }
        }

        /// <summary>
        /// Nested message at field 9, handled the same way as m_playerInfoSt: the whole sub-object
        /// is written as one length-prefixed block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = "m_speicalPointInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public LaoHuJiSpeicalPointSt m_speicalPointInfo
        {
            get
            {
                return _m_speicalPointInfo;
            }
            set
            {
                _m_speicalPointInfo = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Logout request with the header and a player name at field 3. The name string goes under key
    /// (3 &lt;&lt; 3) | 2 = 0x1A followed by its UTF-8 length and bytes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "LogoutReq")]
    [Serializable]
    public class LogoutReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Logout;

        private int _m_fixedFlag;

        private string _m_playerName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Logout)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        /// <summary>
        /// Identifies the player by name as a string, while PlayerInfoReq below identifies one by a
        /// numeric long ID.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_playerName
        {
            get
            {
                return _m_playerName;
            }
            set
            {
                _m_playerName = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Logout result holding only the header and the result pair, the same shape as ExpRes apart
    /// from the default type ID e_Logout.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "LogoutRes")]
    [Serializable]
    public class LogoutRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Logout;

        private int _m_fixedFlag;

        private string _m_returnInfo;

        private int _m_returnValue;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Logout)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_returnInfo
        {
            get
            {
                return _m_returnInfo;
            }
            set
            {
                _m_returnInfo = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get
            {
                return _m_returnValue;
            }
            set
            {
                _m_returnValue = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Registration request: name, password, repeated password, nickname and user type at fields 3
    /// to 7, all required.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "RegisterReq")]
    [Serializable]
    public class RegisterReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Register;

        private int _m_fixedFlag;

        private string _m_name;

        private string _m_password;

        private string _m_repassword;

        private string _m_nickname;

        private EUserType _m_userType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Register)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_name
        {
            get
            {
                return _m_name;
            }
            set
            {
                _m_name = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_password
        {
            get
            {
                return _m_password;
            }
            set
            {
                _m_password = value;
            }
        }

        /// <summary>
        /// Sent alongside m_password as a separate field; nothing in this class compares the two,
        /// so any match check happens in code that fills or reads the message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "m_repassword", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_repassword
        {
            get
            {
                return _m_repassword;
            }
            set
            {
                _m_repassword = value;
            }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "m_nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_nickname
        {
            get
            {
                return _m_nickname;
            }
            set
            {
                _m_nickname = value;
            }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "m_userType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EUserType m_userType
        {
            get
            {
                return _m_userType;
            }
            set
            {
                _m_userType = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Registration result: the result pair plus the user type at field 5, while RegisterReq
    /// carries it at field 7.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "RegisterRes")]
    [Serializable]
    public class RegisterRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Register;

        private int _m_fixedFlag;

        private string _m_returnInfo;

        private int _m_returnValue;

        private EUserType _m_userType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_Register)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_returnInfo
        {
            get
            {
                return _m_returnInfo;
            }
            set
            {
                _m_returnInfo = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get
            {
                return _m_returnValue;
            }
            set
            {
                _m_returnValue = value;
            }
        }

        /// <summary>
        /// Varint enum at field 5 (key 0x28); keep the number if fields are added, so older peers
        /// still find it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "m_userType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EUserType m_userType
        {
            get
            {
                return _m_userType;
            }
            set
            {
                _m_userType = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Validation request carrying a token string and a user ID string, both required, with default
    /// type ID e_FBValidate.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "FBValidateReq")]
    [Serializable]
    public class FBValidateReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_FBValidate;

        private int _m_fixedFlag;

        private string _m_token;

        private string _m_userID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_FBValidate)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_token
        {
            get
            {
                return _m_token;
            }
            set
            {
                _m_token = value;
            }
        }

        /// <summary>
        /// The user ID travels as a string here, while the player IDs in the responses are 64-bit
        /// integers, so the two kinds of ID are not interchangeable on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_userID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_userID
        {
            get
            {
                return _m_userID;
            }
            set
            {
                _m_userID = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Validation result with the result pair, a long player ID and a nested PlayerInfoSt, matching
    /// the first six field numbers of LoginRes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "FBValidateRes")]
    [Serializable]
    public class FBValidateRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_FBValidate;

        private int _m_fixedFlag;

        private string _m_returnInfo;

        private int _m_returnValue;

        private long _m_playerID;

        private PlayerInfoSt _m_playerInfoSt;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_FBValidate)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_returnInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string m_returnInfo
        {
            get
            {
                return _m_returnInfo;
            }
            set
            {
                _m_returnInfo = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "m_returnValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get
            {
                return _m_returnValue;
            }
            set
            {
                _m_returnValue = value;
            }
        }

        /// <summary>
        /// Same field number and encoding as LoginRes.m_playerID, so both responses decode the ID
        /// identically.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "m_playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long m_playerID
        {
            get
            {
                return _m_playerID;
            }
            set
            {
                _m_playerID = value;
            }
        }

        /// <summary>
        /// Embedded PlayerInfoSt at field 6 as a length-delimited block, just as in LoginRes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "m_playerInfoSt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerInfoSt m_playerInfoSt
        {
            get
            {
                return _m_playerInfoSt;
            }
            set
            {
                _m_playerInfoSt = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// Request with the header and one long player ID at field 3; its default type ID e_PlayerInfo
    /// is written only when the value differs from that default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "PlayerInfoReq")]
    [Serializable]
    public class PlayerInfoReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_PlayerInfo;

        private int _m_fixedFlag;

        private long _m_playerID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "m_typeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgType.e_PlayerInfo)]
        public MsgType m_typeID
        {
            get
            {
                return _m_typeID;
            }
            set
            {
                _m_typeID = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "m_fixedFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get
            {
                return _m_fixedFlag;
            }
            set
            {
                _m_fixedFlag = value;
            }
        }

        /// <summary>
        /// Written under key 0x18 as a varint; an ID of 1 encodes as the two bytes 0x18 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "m_playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long m_playerID
        {
            get
            {
                return _m_playerID;
            }
            set
            {
                _m_playerID = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Unknown fields from a newer peer are kept here, so decoding and re-encoding this request
        /// passes them through instead of dropping them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }
}
