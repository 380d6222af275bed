/*
 * Declares the protobuf-net contracts shared with the server: enums for message kind, game state,
 * user type, placement, element type and wheel symbol, and message classes for player data,
 * special points, bet limits, game sync, wheel results, win lines and round results. Each class
 * keeps its fields private and exposes them as properties whose ProtoMember tag, not name or
 * position, identifies the field on the wire. Single-valued members are marked required and have
 * setters; repeated members are getter-only lists that the deserializer fills in place. Every
 * class implements IExtensible, so fields it does not declare are kept instead of dropped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace SlotsProto
{
    /// <summary>
    /// Members travel as their numbers, so these values must stay as they are, while the Name
    /// attributes only label them in the schema; numbering starts at 1, so 0 is not a defined
    /// message kind.
    /// </summary>
    [ProtoContract(Name = @"MsgType")]
    public enum MsgType
    {
        [ProtoEnum(Name = @"e_Heartbeat")]
        e_Heartbeat = 1,
        [ProtoEnum(Name = @"e_Login")]
        e_Login = 2,
        [ProtoEnum(Name = @"e_Logout")]
        e_Logout = 3,
        [ProtoEnum(Name = @"e_Register")]
        e_Register = 4,
        [ProtoEnum(Name = @"e_PlayerInfo")]
        e_PlayerInfo = 5,
        [ProtoEnum(Name = @"e_FBValidate")]
        e_FBValidate = 6,
        [ProtoEnum(Name = @"e_Exp")]
        e_Exp = 7,
        [ProtoEnum(Name = @"e_EnterSlotsGame")]
        e_EnterSlotsGame = 8,
        [ProtoEnum(Name = @"e_LeaveSlotsGame")]
        e_LeaveSlotsGame = 9,
        [ProtoEnum(Name = @"e_LaohujiPlayerPullRod")]
        e_LaohujiPlayerPullRod = 10,
        [ProtoEnum(Name = @"e_ExpUpdate")]
        e_ExpUpdate = 11,
        [ProtoEnum(Name = @"e_DrawUpdate")]
        e_DrawUpdate = 12,
        [ProtoEnum(Name = @"e_Draw")]
        e_Draw = 13,
        [ProtoEnum(Name = @"e_UpdateElementInfo")]
        e_UpdateElementInfo = 14,
        [ProtoEnum(Name = @"e_ComposeElement")]
        e_ComposeElement = 15,
        [ProtoEnum(Name = @"e_SaleElement")]
        e_SaleElement = 16,
        [ProtoEnum(Name = @"e_IpaVerify")]
        e_IpaVerify = 17,
        [ProtoEnum(Name = @"e_AdsView")]
        e_AdsView = 18,
        [ProtoEnum(Name = @"e_UpdateFirePoint")]
        e_UpdateFirePoint = 19
    }

    /// <summary>
    /// PlayGameUI checks the current state against e_none_gs and e_freeTen_gs; e_wheel_gs matches
    /// neither check, so auto mode starts no spin in that state.
    /// </summary>
    [ProtoContract(Name = @"EGameState")]
    public enum EGameState
    {
        [ProtoEnum(Name = @"e_none_gs")]
        e_none_gs = 0,
        [ProtoEnum(Name = @"e_freeTen_gs")]
        e_freeTen_gs = 1,
        [ProtoEnum(Name = @"e_wheel_gs")]
        e_wheel_gs = 2
    }

    /// <summary>
    /// e_None is the zero value and so the default for a field of this type.
    /// </summary>
    [ProtoContract(Name = @"EUserType")]
    public enum EUserType
    {
        [ProtoEnum(Name = @"e_None")]
        e_None = 0,
        [ProtoEnum(Name = @"e_Guest")]
        e_Guest = 1,
        [ProtoEnum(Name = @"e_FBUser")]
        e_FBUser = 2
    }

    [ProtoContract(Name = @"EPlayerInGamePlacement")]
    public enum EPlayerInGamePlacement
    {
        [ProtoEnum(Name = @"e_EnterNone")]
        e_EnterNone = 0,
        [ProtoEnum(Name = @"e_EnterGame")]
        e_EnterGame = 1
    }

    /// <summary>
    /// The numbers are not in declaration order: the five members after e_none_oet take 5 to 9 and
    /// the last four take 1 to 4. A cast to int yields these numbers, not the position, so
    /// (int)ELaoHuJiElementType.e_bread_oet is 1.
    /// </summary>
    [ProtoContract(Name = @"ELaoHuJiElementType")]
    public enum ELaoHuJiElementType
    {
        [ProtoEnum(Name = @"e_none_oet")]
        e_none_oet = 0,
        [ProtoEnum(Name = @"e_flour_oet")]
        e_flour_oet = 5,
        [ProtoEnum(Name = @"e_egg_oet")]
        e_egg_oet = 6,
        [ProtoEnum(Name = @"e_milk_oet")]
        e_milk_oet = 7,
        [ProtoEnum(Name = @"e_sugar_oet")]
        e_sugar_oet = 8,
        [ProtoEnum(Name = @"e_fruit_oet")]
        e_fruit_oet = 9,
        [ProtoEnum(Name = @"e_bread_oet")]
        e_bread_oet = 1,
        [ProtoEnum(Name = @"e_cake_oet")]
        e_cake_oet = 2,
        [ProtoEnum(Name = @"e_pie_oet")]
        e_pie_oet = 3,
        [ProtoEnum(Name = @"e_icecream_oet")]
        e_icecream_oet = 4
    }

    /// <summary>
    /// Symbols are numbered 1 to 8 in declaration order, with 0 kept for e_none_lhj.
    /// </summary>
    [ProtoContract(Name = @"ELaoHuJiWheelStyle")]
    public enum ELaoHuJiWheelStyle
    {
        [ProtoEnum(Name = @"e_none_lhj")]
        e_none_lhj = 0,
        [ProtoEnum(Name = @"e_cherry_lhj")]
        e_cherry_lhj = 1,
        [ProtoEnum(Name = @"e_lemon_lhj")]
        e_lemon_lhj = 2,
        [ProtoEnum(Name = @"e_orange_lhj")]
        e_orange_lhj = 3,
        [ProtoEnum(Name = @"e_grape_lhj")]
        e_grape_lhj = 4,
        [ProtoEnum(Name = @"e_bell_lhj")]
        e_bell_lhj = 5,
        [ProtoEnum(Name = @"e_bar_lhj")]
        e_bar_lhj = 6,
        [ProtoEnum(Name = @"e_seven_lhj")]
        e_seven_lhj = 7,
        [ProtoEnum(Name = @"e_liandao_lhj")]
        e_liandao_lhj = 8
    }

    /// <summary>
    /// Every member is required, so protobuf-net writes each one even when it holds its default
    /// value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PlayerInfoSt")]
    public class PlayerInfoSt : IExtensible
    {
        private long _m_playerID;
        /// <summary>
        /// TwosComplement is a plain varint, so a negative value takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"m_playerID", DataFormat = DataFormat.TwosComplement)]
        public long m_playerID
        {
            get { return _m_playerID; }
            set { _m_playerID = value; }
        }
        private string _m_name;
        [ProtoMember(2, IsRequired = true, Name = @"m_name", DataFormat = DataFormat.Default)]
        public string m_name
        {
            get { return _m_name; }
            set { _m_name = value; }
        }
        private string _m_nickname;
        [ProtoMember(3, IsRequired = true, Name = @"m_nickname", DataFormat = DataFormat.Default)]
        public string m_nickname
        {
            get { return _m_nickname; }
            set { _m_nickname = value; }
        }
        private string _m_phonenumber;
        [ProtoMember(4, IsRequired = true, Name = @"m_phonenumber", DataFormat = DataFormat.Default)]
        public string m_phonenumber
        {
            get { return _m_phonenumber; }
            set { _m_phonenumber = value; }
        }
        private string _m_mail;
        [ProtoMember(5, IsRequired = true, Name = @"m_mail", DataFormat = DataFormat.Default)]
        public string m_mail
        {
            get { return _m_mail; }
            set { _m_mail = value; }
        }
        private int _m_sex;
        [ProtoMember(6, IsRequired = true, Name = @"m_sex", DataFormat = DataFormat.TwosComplement)]
        public int m_sex
        {
            get { return _m_sex; }
            set { _m_sex = value; }
        }
        private double _m_coin;
        /// <summary>
        /// A double in the default format is written as a fixed eight-byte value.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"m_coin", DataFormat = DataFormat.Default)]
        public double m_coin
        {
            get { return _m_coin; }
            set { _m_coin = value; }
        }
        private long _m_exp;
        [ProtoMember(8, IsRequired = true, Name = @"m_exp", DataFormat = DataFormat.TwosComplement)]
        public long m_exp
        {
            get { return _m_exp; }
            set { _m_exp = value; }
        }
        /// <summary>
        /// Created only when Extensible.GetExtensionObject is called with createIfMissing true; it
        /// holds fields whose tags this class does not declare, so they survive a read and a
        /// rewrite.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"LaoHuJiSpeicalPointSt")]
    public class LaoHuJiSpeicalPointSt : IExtensible
    {
        private int _m_accmuSpeicalPoint;
        [ProtoMember(1, IsRequired = true, Name = @"m_accmuSpeicalPoint", DataFormat = DataFormat.TwosComplement)]
        public int m_accmuSpeicalPoint
        {
            get { return _m_accmuSpeicalPoint; }
            set { _m_accmuSpeicalPoint = value; }
        }
        /// <summary>
        /// Created once and never replaced: with no setter, the deserializer appends into this list
        /// and callers must add items rather than assign a new list. Without IsPacked, each element
        /// is written under its own tag.
        /// </summary>
        private readonly List<int> _m_spPointStepList = new List<int>();
        [ProtoMember(2, Name = @"m_spPointStepList", DataFormat = DataFormat.TwosComplement)]
        public List<int> m_spPointStepList
        {
            get { return _m_spPointStepList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"LaoHuJiPourLimitInfoSt")]
    public class LaoHuJiPourLimitInfoSt : IExtensible
    {
        /// <summary>
        /// Same getter-only pattern; each long is written as a varint under tag 1.
        /// </summary>
        private readonly List<long> _m_pourValueList = new List<long>();
        [ProtoMember(1, Name = @"m_pourValueList", DataFormat = DataFormat.TwosComplement)]
        public List<long> m_pourValueList
        {
            get { return _m_pourValueList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"LaoHuJiGameSyncInfoSt")]
    public class LaoHuJiGameSyncInfoSt : IExtensible
    {
        /// <summary>
        /// A nested message in the default format is written length-delimited under its tag.
        /// </summary>
        private PlayerInfoSt _m_playerDataOwner;
        [ProtoMember(1, IsRequired = true, Name = @"m_playerDataOwner", DataFormat = DataFormat.Default)]
        public PlayerInfoSt m_playerDataOwner
        {
            get { return _m_playerDataOwner; }
            set { _m_playerDataOwner = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"LaoHuJiWheelResSt")]
    public class LaoHuJiWheelResSt : IExtensible
    {
        /// <summary>
        /// Each symbol is written as its enum number, so e_bell_lhj goes out as 5.
        /// </summary>
        private readonly List<ELaoHuJiWheelStyle> _m_wheelStyleThree = new List<ELaoHuJiWheelStyle>();
        [ProtoMember(1, Name = @"m_wheelStyleThree", DataFormat = DataFormat.TwosComplement)]
        public List<ELaoHuJiWheelStyle> m_wheelStyleThree
        {
            get { return _m_wheelStyleThree; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"LaoHuJiSingleLineGoalInfoSt")]
    public class LaoHuJiSingleLineGoalInfoSt : IExtensible
    {
        private int _m_lineIndex;
        [ProtoMember(1, IsRequired = true, Name = @"m_lineIndex", DataFormat = DataFormat.TwosComplement)]
        public int m_lineIndex
        {
            get { return _m_lineIndex; }
            set { _m_lineIndex = value; }
        }
        /// <summary>
        /// An empty list writes nothing, so an absent tag and an empty list read back the same.
        /// </summary>
        private readonly List<int> _m_goalPosList = new List<int>();
        [ProtoMember(2, Name = @"m_goalPosList", DataFormat = DataFormat.TwosComplement)]
        public List<int> m_goalPosList
        {
            get { return _m_goalPosList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"LaoHuJiRoundResultSt")]
    public class LaoHuJiRoundResultSt : IExtensible
    {
        /// <summary>
        /// Required, so a value of 0 is still written.
        /// </summary>
        private int _m_mul;
        [ProtoMember(1, IsRequired = true, Name = @"m_mul", DataFormat = DataFormat.TwosComplement)]
        public int m_mul
        {
            get { return _m_mul; }
            set { _m_mul = value; }
        }
        private int _m_resId;
        [ProtoMember(2, IsRequired = true, Name = @"m_resId", DataFormat = DataFormat.TwosComplement)]
        public int m_resId
        {
            get { return _m_resId; }
            set { _m_resId = value; }
        }
        /// <summary>
        /// Each nested wheel result or goal line is written as its own length-delimited entry under
        /// tag 3 or 4, in list order.
        /// </summary>
        private readonly List<LaoHuJiWheelResSt> _m_wheelResList = new List<LaoHuJiWheelResSt>();
        [ProtoMember(3, Name = @"m_wheelResList", DataFormat = DataFormat.Default)]
        public List<LaoHuJiWheelResSt> m_wheelResList
        {
            get { return _m_wheelResList; }
        }
        private readonly List<LaoHuJiSingleLineGoalInfoSt> _m_goalInfoList = new List<LaoHuJiSingleLineGoalInfoSt>();
        [ProtoMember(4, Name = @"m_goalInfoList", DataFormat = DataFormat.Default)]
        public List<LaoHuJiSingleLineGoalInfoSt> m_goalInfoList
        {
            get { return _m_goalInfoList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
