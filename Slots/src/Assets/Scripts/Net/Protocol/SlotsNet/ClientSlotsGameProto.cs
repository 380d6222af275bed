/*
 * Declares the protobuf-net message contracts the slots client exchanges with its server: paired
 * requests and responses for entering, leaving and pulling the rod, a player-info reply,
 * experience and draw updates, a draw request/response, and an element-info request. Every class
 * shares one layout: tag 1 is an optional MsgType identifying the message, tag 2 is a required int
 * flag, and replies put a string and int status pair in tags 3 and 4 before their payload. Each
 * class also implements IExtensible, so fields it does not declare are kept and written back out.
 * The types hold only data and have no behaviour or call-order requirements.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace SlotsProto
{
    /// <summary>
    /// Reply carrying the status pair and one nested player-info message in tag 5. The nested type
    /// is declared elsewhere, so only its tag and encoding are fixed here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PlayerInfoRes")]
    public class PlayerInfoRes : IExtensible
    {
        /// <summary>
        /// The initializer and the matching DefaultValue work together. protobuf-net skips an
        /// optional member whose value equals its DefaultValue, so in the normal case tag 1 is not
        /// sent at all. On read, the constructor runs first, so a missing tag 1 still leaves
        /// e_PlayerInfo in place. Changing one of the two without the other makes the type id
        /// appear on or disappear from the wire.
        /// </summary>
        private MsgType _m_typeID = MsgType.e_PlayerInfo;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_PlayerInfo)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        /// <summary>
        /// Because the field is required, it is written even when it is zero. Field 2 as a varint
        /// has key (2&lt;&lt;3)|0 = 0x10, so a zero flag costs the two bytes 0x10 0x00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_returnInfo;
        /// <summary>
        /// DataFormat.Default for a string means length-prefixed UTF-8 under wire type 2. For
        /// example, "ok" is written as 0x1A 0x02 followed by the two character bytes, where 0x1A is
        /// (3&lt;&lt;3)|2.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"m_returnInfo", DataFormat = DataFormat.Default)]
        public string m_returnInfo
        {
            get { return _m_returnInfo; }
            set { _m_returnInfo = value; }
        }
        private int _m_returnValue;
        /// <summary>
        /// TwosComplement writes the int as a plain varint. A small positive code such as 1 takes
        /// one byte, while any negative code such as -1 is sign-extended to 64 bits and takes ten
        /// bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"m_returnValue", DataFormat = DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get { return _m_returnValue; }
            set { _m_returnValue = value; }
        }
        private PlayerInfoSt _m_pi;
        /// <summary>
        /// A nested contract with DataFormat.Default is written as a length-delimited sub-message
        /// under tag 5. Its inner tags are numbered independently of this class.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"m_pi", DataFormat = DataFormat.Default)]
        public PlayerInfoSt m_pi
        {
            get { return _m_pi; }
            set { _m_pi = value; }
        }
        /// <summary>
        /// Backing store for unrecognised fields. Extensible.GetExtensionObject creates it lazily
        /// only when asked with createIfMissing true. The reader uses it to hold tags this class
        /// does not declare, and the writer emits them again so they survive a round trip.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request that names the player entering. It defaults to the same MsgType as
    /// EnterSlotsGameRes, so the type id alone does not tell request from response; the direction
    /// of travel does.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EnterSlotsGameReq")]
    public class EnterSlotsGameReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_EnterSlotsGame;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_EnterSlotsGame)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_playerName;
        /// <summary>
        /// A required string, so it is always serialized under tag 3 as length-prefixed UTF-8.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"m_playerName", DataFormat = DataFormat.Default)]
        public string m_playerName
        {
            get { return _m_playerName; }
            set { _m_playerName = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply to entering: the status pair followed by the game sync snapshot, the bet-limit info,
    /// an offline-state int and the game state.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EnterSlotsGameRes")]
    public class EnterSlotsGameRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_EnterSlotsGame;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_EnterSlotsGame)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_returnInfo;
        [ProtoMember(3, IsRequired = true, Name = @"m_returnInfo", DataFormat = DataFormat.Default)]
        public string m_returnInfo
        {
            get { return _m_returnInfo; }
            set { _m_returnInfo = value; }
        }
        private int _m_returnValue;
        [ProtoMember(4, IsRequired = true, Name = @"m_returnValue", DataFormat = DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get { return _m_returnValue; }
            set { _m_returnValue = value; }
        }
        private LaoHuJiGameSyncInfoSt _m_enterGameSyncInfo;
        /// <summary>
        /// Nested sync message under tag 5. The pull-rod reply reuses this same type at tag 7, so
        /// both replies carry the snapshot in one shape.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"m_enterGameSyncInfo", DataFormat = DataFormat.Default)]
        public LaoHuJiGameSyncInfoSt m_enterGameSyncInfo
        {
            get { return _m_enterGameSyncInfo; }
            set { _m_enterGameSyncInfo = value; }
        }
        private LaoHuJiPourLimitInfoSt _m_laohujiPourLimitInfo;
        /// <summary>
        /// Nested limit message under tag 6. The same type appears in the pull-rod reply at tag 9.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"m_laohujiPourLimitInfo", DataFormat = DataFormat.Default)]
        public LaoHuJiPourLimitInfoSt m_laohujiPourLimitInfo
        {
            get { return _m_laohujiPourLimitInfo; }
            set { _m_laohujiPourLimitInfo = value; }
        }
        private int _m_offLineState;
        [ProtoMember(7, IsRequired = true, Name = @"m_offLineState", DataFormat = DataFormat.TwosComplement)]
        public int m_offLineState
        {
            get { return _m_offLineState; }
            set { _m_offLineState = value; }
        }
        private EGameState _m_gameState;
        /// <summary>
        /// The enum is encoded as the varint of its numeric value. Renumbering EGameState members
        /// therefore changes what existing peers read, even if the member names stay the same.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"m_gameState", DataFormat = DataFormat.TwosComplement)]
        public EGameState m_gameState
        {
            get { return _m_gameState; }
            set { _m_gameState = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request for one pull, carrying the stake as a long in tag 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LaohujiPlayerPullRodReq")]
    public class LaohujiPlayerPullRodReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_LaohujiPlayerPullRod;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_LaohujiPlayerPullRod)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private long _m_pourCoin;
        /// <summary>
        /// The long is written as a plain varint. For example, 100 fits in one byte (0x64), while
        /// 300 needs two bytes (0xAC 0x02), since 300 = 0b100101100 is split into 7-bit groups with
        /// low bits first.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"m_pourCoin", DataFormat = DataFormat.TwosComplement)]
        public long m_pourCoin
        {
            get { return _m_pourCoin; }
            set { _m_pourCoin = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply to a pull. After the status pair it carries the round result, a coin change, a
    /// refreshed sync snapshot, the echoed stake, limits, game state, a wheel-game coin value, a
    /// special-point message and a repeated list of collected elements.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LaohujiPlayerPullRodRes")]
    public class LaohujiPlayerPullRodRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_LaohujiPlayerPullRod;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_LaohujiPlayerPullRod)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_returnInfo;
        [ProtoMember(3, IsRequired = true, Name = @"m_returnInfo", DataFormat = DataFormat.Default)]
        public string m_returnInfo
        {
            get { return _m_returnInfo; }
            set { _m_returnInfo = value; }
        }
        private int _m_returnValue;
        [ProtoMember(4, IsRequired = true, Name = @"m_returnValue", DataFormat = DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get { return _m_returnValue; }
            set { _m_returnValue = value; }
        }
        private LaoHuJiRoundResultSt _m_roundResult;
        [ProtoMember(5, IsRequired = true, Name = @"m_roundResult", DataFormat = DataFormat.Default)]
        public LaoHuJiRoundResultSt m_roundResult
        {
            get { return _m_roundResult; }
            set { _m_roundResult = value; }
        }
        private double _m_coinChange;
        [ProtoMember(6, IsRequired = true, Name = @"m_coinChange", DataFormat = DataFormat.TwosComplement)]
        public double m_coinChange
        {
            get { return _m_coinChange; }
            set { _m_coinChange = value; }
        }
        private LaoHuJiGameSyncInfoSt _m_gameSyncInfo;
        [ProtoMember(7, IsRequired = true, Name = @"m_gameSyncInfo", DataFormat = DataFormat.Default)]
        public LaoHuJiGameSyncInfoSt m_gameSyncInfo
        {
            get { return _m_gameSyncInfo; }
            set { _m_gameSyncInfo = value; }
        }
        private long _m_pourCoin;
        /// <summary>
        /// Tag 8 repeats the stake the request sent in tag 3. Tag numbers are independent per
        /// message, so the two classes do not have to match.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"m_pourCoin", DataFormat = DataFormat.TwosComplement)]
        public long m_pourCoin
        {
            get { return _m_pourCoin; }
            set { _m_pourCoin = value; }
        }
        private LaoHuJiPourLimitInfoSt _m_pourLimitInfo;
        [ProtoMember(9, IsRequired = true, Name = @"m_pourLimitInfo", DataFormat = DataFormat.Default)]
        public LaoHuJiPourLimitInfoSt m_pourLimitInfo
        {
            get { return _m_pourLimitInfo; }
            set { _m_pourLimitInfo = value; }
        }
        private EGameState _m_gameState;
        /// <summary>
        /// Same enum encoding as m_gameState in EnterSlotsGameRes, here under tag 10.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"m_gameState", DataFormat = DataFormat.TwosComplement)]
        public EGameState m_gameState
        {
            get { return _m_gameState; }
            set { _m_gameState = value; }
        }
        private long _m_wheelGameCoin;
        /// <summary>
        /// A long varint. It is required, so it is always sent, even when zero.
        /// </summary>
        [ProtoMember(11, IsRequired = true, Name = @"m_wheelGameCoin", DataFormat = DataFormat.TwosComplement)]
        public long m_wheelGameCoin
        {
            get { return _m_wheelGameCoin; }
            set { _m_wheelGameCoin = value; }
        }
        private LaoHuJiSpeicalPointSt _m_speicalPointInfo;
        [ProtoMember(12, IsRequired = true, Name = @"m_speicalPointInfo", DataFormat = DataFormat.Default)]
        public LaoHuJiSpeicalPointSt m_speicalPointInfo
        {
            get { return _m_speicalPointInfo; }
            set { _m_speicalPointInfo = value; }
        }
        /// <summary>
        /// The list is readonly and has only a getter. On deserialization protobuf-net adds items
        /// to this existing instance rather than replacing it, so the list is never null. With no
        /// IsRequired, an empty list writes nothing, and each element is written as its own tag-13
        /// length-delimited entry.
        /// </summary>
        private readonly List<ElementAndCountSt> _m_collectElementList = new List<ElementAndCountSt>();
        [ProtoMember(13, Name = @"m_collectElementList", DataFormat = DataFormat.Default)]
        public List<ElementAndCountSt> m_collectElementList
        {
            get { return _m_collectElementList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Leave request. It has the same shape as EnterSlotsGameReq, differing only in its default
    /// MsgType.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LeaveSlotsGameReq")]
    public class LeaveSlotsGameReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_LeaveSlotsGame;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_LeaveSlotsGame)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_playerName;
        [ProtoMember(3, IsRequired = true, Name = @"m_playerName", DataFormat = DataFormat.Default)]
        public string m_playerName
        {
            get { return _m_playerName; }
            set { _m_playerName = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply to leaving. It carries only the status pair and no payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"LeaveSlotsGameRes")]
    public class LeaveSlotsGameRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_LeaveSlotsGame;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_LeaveSlotsGame)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_returnInfo;
        [ProtoMember(3, IsRequired = true, Name = @"m_returnInfo", DataFormat = DataFormat.Default)]
        public string m_returnInfo
        {
            get { return _m_returnInfo; }
            set { _m_returnInfo = value; }
        }
        private int _m_returnValue;
        [ProtoMember(4, IsRequired = true, Name = @"m_returnValue", DataFormat = DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get { return _m_returnValue; }
            set { _m_returnValue = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Experience update: the status pair, then the experience total, progress towards the next
    /// level, the level, an upgrade flag, a list of unlocked element types and a reward coin
    /// amount.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ExpUpdateRes")]
    public class ExpUpdateRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_ExpUpdate;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_ExpUpdate)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_returnInfo;
        [ProtoMember(3, IsRequired = true, Name = @"m_returnInfo", DataFormat = DataFormat.Default)]
        public string m_returnInfo
        {
            get { return _m_returnInfo; }
            set { _m_returnInfo = value; }
        }
        private int _m_returnValue;
        [ProtoMember(4, IsRequired = true, Name = @"m_returnValue", DataFormat = DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get { return _m_returnValue; }
            set { _m_returnValue = value; }
        }
        private long _m_exp;
        [ProtoMember(5, IsRequired = true, Name = @"m_exp", DataFormat = DataFormat.TwosComplement)]
        public long m_exp
        {
            get { return _m_exp; }
            set { _m_exp = value; }
        }
        private float _m_toNextLevelPercent;
        /// <summary>
        /// FixedSize makes the float always take four bytes under wire type 5. The key is
        /// (6&lt;&lt;3)|5 = 0x35, so each value costs five bytes whatever the number.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"m_toNextLevelPercent", DataFormat = DataFormat.FixedSize)]
        public float m_toNextLevelPercent
        {
            get { return _m_toNextLevelPercent; }
            set { _m_toNextLevelPercent = value; }
        }
        private long _m_level;
        [ProtoMember(7, IsRequired = true, Name = @"m_level", DataFormat = DataFormat.TwosComplement)]
        public long m_level
        {
            get { return _m_level; }
            set { _m_level = value; }
        }
        private bool _m_isUpgrade;
        /// <summary>
        /// A bool is encoded as a one-byte varint (0 or 1) under tag 8, and it is written even when
        /// false because the field is required.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"m_isUpgrade", DataFormat = DataFormat.Default)]
        public bool m_isUpgrade
        {
            get { return _m_isUpgrade; }
            set { _m_isUpgrade = value; }
        }
        /// <summary>
        /// A repeated enum without IsPacked. Each element gets its own key, so three unlocked types
        /// are written as three separate tag-9 varints (key 0x48 each), not as one packed block.
        /// The readonly getter-only pattern works as in m_collectElementList.
        /// </summary>
        private readonly List<ELaoHuJiElementType> _m_unlockElementTypeList = new List<ELaoHuJiElementType>();
        [ProtoMember(9, Name = @"m_unlockElementTypeList", DataFormat = DataFormat.TwosComplement)]
        public List<ELaoHuJiElementType> m_unlockElementTypeList
        {
            get { return _m_unlockElementTypeList; }
        }
        private long _m_rewardCoin;
        /// <summary>
        /// A required long varint at tag 10, after the list at tag 9. Field order on the wire
        /// follows tag numbers, not declaration order.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"m_rewardCoin", DataFormat = DataFormat.TwosComplement)]
        public long m_rewardCoin
        {
            get { return _m_rewardCoin; }
            set { _m_rewardCoin = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Draw status update: the status pair, then two long second counts, a coin amount and a
    /// can-draw flag.
    /// </summary>
    [Serializable, ProtoContract(Name = @"DrawUpdateRes")]
    public class DrawUpdateRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_DrawUpdate;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_DrawUpdate)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_returnInfo;
        [ProtoMember(3, IsRequired = true, Name = @"m_returnInfo", DataFormat = DataFormat.Default)]
        public string m_returnInfo
        {
            get { return _m_returnInfo; }
            set { _m_returnInfo = value; }
        }
        private int _m_returnValue;
        [ProtoMember(4, IsRequired = true, Name = @"m_returnValue", DataFormat = DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get { return _m_returnValue; }
            set { _m_returnValue = value; }
        }
        private long _m_remainSec;
        /// <summary>
        /// A long varint, so larger second counts simply take more bytes. Negative values would be
        /// sign-extended to ten bytes.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"m_remainSec", DataFormat = DataFormat.TwosComplement)]
        public long m_remainSec
        {
            get { return _m_remainSec; }
            set { _m_remainSec = value; }
        }
        private long _m_drawCoin;
        [ProtoMember(6, IsRequired = true, Name = @"m_drawCoin", DataFormat = DataFormat.TwosComplement)]
        public long m_drawCoin
        {
            get { return _m_drawCoin; }
            set { _m_drawCoin = value; }
        }
        private bool _m_isCanDraw;
        [ProtoMember(7, IsRequired = true, Name = @"m_isCanDraw", DataFormat = DataFormat.Default)]
        public bool m_isCanDraw
        {
            get { return _m_isCanDraw; }
            set { _m_isCanDraw = value; }
        }
        private long _m_intervalSec;
        /// <summary>
        /// Also under tag 8 is the second count, kept separate from m_remainSec in tag 5.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"m_intervalSec", DataFormat = DataFormat.TwosComplement)]
        public long m_intervalSec
        {
            get { return _m_intervalSec; }
            set { _m_intervalSec = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A draw request carries only the type id and the required flag. The type id is usually
    /// omitted on the wire, so a default-valued request serializes to just 0x10 plus the flag
    /// varint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"DrawReq")]
    public class DrawReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Draw;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_Draw)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply to a draw: the status pair plus the drawn coin amount.
    /// </summary>
    [Serializable, ProtoContract(Name = @"DrawRes")]
    public class DrawRes : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_Draw;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_Draw)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_returnInfo;
        [ProtoMember(3, IsRequired = true, Name = @"m_returnInfo", DataFormat = DataFormat.Default)]
        public string m_returnInfo
        {
            get { return _m_returnInfo; }
            set { _m_returnInfo = value; }
        }
        private int _m_returnValue;
        [ProtoMember(4, IsRequired = true, Name = @"m_returnValue", DataFormat = DataFormat.TwosComplement)]
        public int m_returnValue
        {
            get { return _m_returnValue; }
            set { _m_returnValue = value; }
        }
        private long _m_drawCoin;
        /// <summary>
        /// The amount uses tag 6 right after tag 4. Tag 5 is not declared in this class, so a field
        /// 5 arriving on the wire is kept in extensionObject instead of being mapped to a property.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"m_drawCoin", DataFormat = DataFormat.TwosComplement)]
        public long m_drawCoin
        {
            get { return _m_drawCoin; }
            set { _m_drawCoin = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Requests element info for the named player. It has the same layout as the enter and leave
    /// requests, with its own default MsgType.
    /// </summary>
    [Serializable, ProtoContract(Name = @"UpdateElementInfoReq")]
    public class UpdateElementInfoReq : IExtensible
    {
        private MsgType _m_typeID = MsgType.e_UpdateElementInfo;
        [ProtoMember(1, IsRequired = false, Name = @"m_typeID", DataFormat = DataFormat.TwosComplement), DefaultValue(MsgType.e_UpdateElementInfo)]
        public MsgType m_typeID
        {
            get { return _m_typeID; }
            set { _m_typeID = value; }
        }
        private int _m_fixedFlag;
        [ProtoMember(2, IsRequired = true, Name = @"m_fixedFlag", DataFormat = DataFormat.TwosComplement)]
        public int m_fixedFlag
        {
            get { return _m_fixedFlag; }
            set { _m_fixedFlag = value; }
        }
        private string _m_playerName;
        [ProtoMember(3, IsRequired = true, Name = @"m_playerName", DataFormat = DataFormat.Default)]
        public string m_playerName
        {
            get { return _m_playerName; }
            set { _m_playerName = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
