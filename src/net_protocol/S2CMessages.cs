/*
 * Declares protobuf-net message contracts: each class pairs private backing fields with public
 * properties whose ProtoMember tag numbers fix the wire layout, and the serializer reads and
 * writes through those properties. S2CEnterData is the largest. It nests several other classes
 * declared here (S2CBuffs, S2CPowers, S2CQuests, S2CQuestData) beside types declared elsewhere,
 * and S2CEnterResp wraps it with a result code. Several shapes are shared. S2CPowers travels
 * inside S2CEnterData, S2CPowerGenerateBatchResp and S2CGodPowerResp, so a tag change in it alters
 * all three. Every class keeps an extension object, so fields carrying tags it does not declare
 * are kept on read and written back out.
 */
namespace net_protocol
{
    /// <summary>
    /// Bundles many sub-messages, counters and lists under tags 1 to 29, and S2CEnterResp.data
    /// holds an instance of it. Tags 1–5, 8 and 11–15 are required and always written. The optional
    /// members with a DefaultValue are skipped while they equal that default. The four lists (tags
    /// 6, 7, 24 and 29) are repeated fields that write nothing when empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CEnterData")]
    public class S2CEnterData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Sub-message backing fields start as null and stay null after a read whenever their tag
        /// is absent, so code reading the optional ones such as quests, totem or stars needs a null
        /// check first.
        /// </summary>
        private net_protocol.PlayerBattleAttr _battle_attr;
        private net_protocol.RoleAttr _role_attr;
        private net_protocol.S2CInventory _item_attrs;
        private net_protocol.PBString _systemcd;
        private net_protocol.S2CBuffs _buffs;
        /// <summary>
        /// List backing fields are readonly and created here, so the list properties never return
        /// null. With no setter, the serializer adds decoded items into this same list, and reading
        /// into an object that already holds items appends to them instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_protocol.PBPassSceneInfo> _pass_scene_info = new global::System.Collections.Generic.List<net_protocol.PBPassSceneInfo>();
        private readonly global::System.Collections.Generic.List<net_protocol.PBGodPowerEquip> _godpower_equip = new global::System.Collections.Generic.List<net_protocol.PBGodPowerEquip>();
        private net_protocol.S2CPowers _powers;
        private net_protocol.S2CQuests _quests;
        private net_protocol.S2CQuestData _questData;
        /// <summary>
        /// Integer counters start at 0. For the required ones (pvp_count, arena_count) 0 is still
        /// written; for the optional ones it is left out.
        /// </summary>
        private int _pvp_count;
        private int _arena_count;
        private net_protocol.PBPvpInfo _pvp_info;
        private net_protocol.S2CConstellation _constellation;
        private net_protocol.S2CAchievements _completeAchi;
        private net_protocol.S2CTotem _totem;
        private net_protocol.S2CDailyAward _daily_award;
        private net_protocol.S2CDayCount _day_count;
        private int _hang_scene_id;
        private net_protocol.S2CDataCount _data_count;
        private net_protocol.S2CDailyQuest _daily_quest;
        private net_protocol.S2CSceneDayCount _scene_day_count;
        private net_protocol.S2CStarOpenPro _star_open_pro;
        private readonly global::System.Collections.Generic.List<net_protocol.PBRank> _rank_list = new global::System.Collections.Generic.List<net_protocol.PBRank>();
        private int _vip_award_status;
        private int _rank_state;
        private net_protocol.S2CStars _stars;
        /// <summary>
        /// The only 64-bit scalar in this message; it follows the same omit-when-zero rule as the
        /// optional ints.
        /// </summary>
        private long _equip_soul;
        private readonly global::System.Collections.Generic.List<int> _finishedOccupationQuests = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Stores fields whose tags this class does not declare. It stays null until the serializer
        /// meets such a field or asks GetExtensionObject to create it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tag numbers, not property names, identify fields on the wire. Renumbering a member
        /// breaks compatibility with a peer using the old numbers, while renaming the C# property
        /// alone does not change the bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="battle_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.PlayerBattleAttr battle_attr
        {
            get { return _battle_attr; }
            set { _battle_attr = value; }
        }
        /// <summary>
        /// RoleAttr is also the payload type of S2CreateRoleResp.role, so a change to RoleAttr
        /// affects both messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.RoleAttr role_attr
        {
            get { return _role_attr; }
            set { _role_attr = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="item_attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CInventory item_attrs
        {
            get { return _item_attrs; }
            set { _item_attrs = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="systemcd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.PBString systemcd
        {
            get { return _systemcd; }
            set { _systemcd = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CBuffs buffs
        {
            get { return _buffs; }
            set { _buffs = value; }
        }
        /// <summary>
        /// A repeated field with no IsRequired: an empty list writes no bytes, and each element is
        /// written as its own tagged, length-prefixed sub-message in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name="pass_scene_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBPassSceneInfo> pass_scene_info
        {
            get { return _pass_scene_info; }
        }

        /// <summary>
        /// Uses the same element type as S2CGodPowerEquip.godPowerEquips, so items from either
        /// message can go through the same handling code.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name="godpower_equip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBGodPowerEquip> godpower_equip
        {
            get { return _godpower_equip; }
        }

        /// <summary>
        /// The same S2CPowers shape that S2CPowerGenerateBatchResp.powers and
        /// S2CGodPowerResp.godPower carry, and it is required here too.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="powers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CPowers powers
        {
            get { return _powers; }
            set { _powers = value; }
        }
        /// <summary>
        /// An optional sub-message with a null default. When quests is null nothing is written, and
        /// on read an absent tag leaves it null instead of producing an empty S2CQuests.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CQuests))]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CQuests quests
        {
            get { return _quests; }
            set { _quests = value; }
        }
        /// <summary>
        /// Same null-default rule as quests. Reaching the conditions takes two hops,
        /// questData.questData, because the inner list property has the same name.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CQuestData))]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="questData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CQuestData questData
        {
            get { return _questData; }
            set { _questData = value; }
        }
        /// <summary>
        /// TwosComplement writes the int as a plain varint. A value of 5 costs one byte after the
        /// tag, while any negative value costs ten because it is sign-extended to 64 bits. Being
        /// required, a count of 0 is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name="pvp_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pvp_count
        {
            get { return _pvp_count; }
            set { _pvp_count = value; }
        }
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="arena_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int arena_count
        {
            get { return _arena_count; }
            set { _arena_count = value; }
        }
        /// <summary>
        /// Required sub-message: the sender fills it before serializing, and a reader sees null
        /// here if the tag never arrived.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name="pvp_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.PBPvpInfo pvp_info
        {
            get { return _pvp_info; }
            set { _pvp_info = value; }
        }
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name="constellation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CConstellation constellation
        {
            get { return _constellation; }
            set { _constellation = value; }
        }
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name="completeAchi", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CAchievements completeAchi
        {
            get { return _completeAchi; }
            set { _completeAchi = value; }
        }
        /// <summary>
        /// The first optional sub-message after the required block. From tag 16 on, each field key
        /// needs two bytes instead of one, because the key is tag times eight plus the wire type
        /// and exceeds 127.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CTotem))]
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="totem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CTotem totem
        {
            get { return _totem; }
            set { _totem = value; }
        }
        /// <summary>
        /// Attribute order makes no difference; this behaves like the other optional sub-messages
        /// with a null default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="daily_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CDailyAward))]
        public net_protocol.S2CDailyAward daily_award
        {
            get { return _daily_award; }
            set { _daily_award = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CDayCount))]
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="day_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CDayCount day_count
        {
            get { return _day_count; }
            set { _day_count = value; }
        }
        /// <summary>
        /// With DefaultValue(0) and IsRequired false, a value of 0 is left off the wire. The
        /// backing field also starts at 0, so an absent tag and an explicit 0 read back alike:
        /// hang_scene_id = 0 sends nothing and the reader still sees 0.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((int)0)]
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="hang_scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hang_scene_id
        {
            get { return _hang_scene_id; }
            set { _hang_scene_id = value; }
        }
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="data_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CDataCount))]
        public net_protocol.S2CDataCount data_count
        {
            get { return _data_count; }
            set { _data_count = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CDailyQuest))]
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="daily_quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CDailyQuest daily_quest
        {
            get { return _daily_quest; }
            set { _daily_quest = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CSceneDayCount))]
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name="scene_day_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CSceneDayCount scene_day_count
        {
            get { return _scene_day_count; }
            set { _scene_day_count = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CStarOpenPro))]
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="star_open_pro", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CStarOpenPro star_open_pro
        {
            get { return _star_open_pro; }
            set { _star_open_pro = value; }
        }
        /// <summary>
        /// Repeated PBRank entries arrive in the order they were written and are appended to the
        /// readonly list in that order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(24, Name="rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBRank> rank_list
        {
            get { return _rank_list; }
        }

        /// <summary>
        /// Same omit-when-zero rule as hang_scene_id; a nonzero value, for example 3, is written as
        /// key plus one varint byte.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((int)0)]
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name="vip_award_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_award_status
        {
            get { return _vip_award_status; }
            set { _vip_award_status = value; }
        }
        /// <summary>
        /// Behaves the same as vip_award_status despite the swapped attribute order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name="rank_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int rank_state
        {
            get { return _rank_state; }
            set { _rank_state = value; }
        }
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name="stars", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CStars))]
        public net_protocol.S2CStars stars
        {
            get { return _stars; }
            set { _stars = value; }
        }
        /// <summary>
        /// The 64-bit form of the same pattern: 0 is omitted, and a positive long up to 2^63−1 fits
        /// in at most nine varint bytes.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((long)0)]
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name="equip_soul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long equip_soul
        {
            get { return _equip_soul; }
            set { _equip_soul = value; }
        }
        /// <summary>
        /// A repeated int without IsPacked, so each id goes out as its own key plus varint. Tag 29
        /// gives key 232, which takes two bytes, so the list [3, 7] costs 2×(2+1) = 6 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(29, Name="finishedOccupationQuests", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> finishedOccupationQuests
        {
            get { return _finishedOccupationQuests; }
        }

        /// <summary>
        /// Explicit IExtensible implementation used by protobuf-net. Passing the field by ref lets
        /// Extensible.GetExtensionObject create and store an extension when createIfMissing is
        /// true, and return whatever is stored (possibly null) when it is false.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// Pairs a required result code with an optional S2CEnterData. When data is null only result is
    /// written, so a reply that carries just result decodes with data still null, and readers must
    /// check it before touching any nested member.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CEnterResp")]
    public class S2CEnterResp : global::ProtoBuf.IExtensible
    {
        private int _result;
        /// <summary>
        /// The explicit null initializer matches the DefaultValue below, so an absent data tag and
        /// an unset field look the same.
        /// </summary>
        private net_protocol.S2CEnterData _data = null;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(net_protocol.S2CEnterData))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CEnterData data
        {
            get { return _data; }
            set { _data = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// Four required ints, all written even when 0, under tags 1 to 4 in the order type, slot, cd,
    /// start_time.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CUpdateSystemCD")]
    public class S2CUpdateSystemCD : global::ProtoBuf.IExtensible
    {
        private int _type;
        private int _slot;
        private int _cd;
        /// <summary>
        /// start_time is a 32-bit int here, unlike the long times in S2CPingTimeResp, so only
        /// values within int range can be carried.
        /// </summary>
        private int _start_time;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cd
        {
            get { return _cd; }
            set { _cd = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// Wraps one required PlayerBattleAttr, the same type S2CEnterData.battle_attr carries, so a
    /// reader can route both to the same handling.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CPlayerBattleAttr")]
    public class S2CPlayerBattleAttr : global::ProtoBuf.IExtensible
    {
        private net_protocol.PlayerBattleAttr _player_attr;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="player_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.PlayerBattleAttr player_attr
        {
            get { return _player_attr; }
            set { _player_attr = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// Holds only a list of Buff. An instance with no buffs encodes to zero bytes and decodes to an
    /// empty list, not null. Inside S2CEnterData, where this is required, a non-null empty instance
    /// is still written as a key with zero length.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CBuffs")]
    public class S2CBuffs : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.Buff> _buffs = new global::System.Collections.Generic.List<net_protocol.Buff>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.Buff> buffs
        {
            get { return _buffs; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// The same single-list shape as S2CBuffs, with Skill elements under tag 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CSkills")]
    public class S2CSkills : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.Skill> _skills = new global::System.Collections.Generic.List<net_protocol.Skill>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.Skill> skills
        {
            get { return _skills; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds PBCondition items under tag 1. S2CEnterData exposes this class through a property that
    /// is also named questData.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CQuestData")]
    public class S2CQuestData : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.PBCondition> _questData = new global::System.Collections.Generic.List<net_protocol.PBCondition>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="questData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBCondition> questData
        {
            get { return _questData; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// The same single-list shape. Reached from S2CEnterData as quests.quests because the outer
    /// member and the inner list share the name.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CQuests")]
    public class S2CQuests : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.PBQuestState> _quests = new global::System.Collections.Generic.List<net_protocol.PBQuestState>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBQuestState> quests
        {
            get { return _quests; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// A single repeated PBAward list. An empty list encodes to nothing, and the decoded object
    /// still exposes an empty, non-null list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CQuestAwards")]
    public class S2CQuestAwards : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.PBAward> _questAwards = new global::System.Collections.Generic.List<net_protocol.PBAward>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="questAwards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBAward> questAwards
        {
            get { return _questAwards; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One required PBSpriteTrainingValue sub-message and nothing else, so every field the reader
    /// needs lives inside that nested type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CSpriteTrainingResp")]
    public class S2CSpriteTrainingResp : global::ProtoBuf.IExtensible
    {
        private net_protocol.PBSpriteTrainingValue _trainingValue;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="trainingValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.PBSpriteTrainingValue trainingValue
        {
            get { return _trainingValue; }
            set { _trainingValue = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// Same result-plus-optional-payload layout as S2CEnterResp: role is omitted when null and
    /// reads back null when absent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CreateRoleResp")]
    public class S2CreateRoleResp : global::ProtoBuf.IExtensible
    {
        private int _result;
        private net_protocol.RoleAttr _role = null;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(net_protocol.RoleAttr))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="role", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.RoleAttr role
        {
            get { return _role; }
            set { _role = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// Both times are required longs, written even when 0. As varints, larger positive values cost
    /// more bytes; for example, any positive value below 2^35 fits in five.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CPingTimeResp")]
    public class S2CPingTimeResp : global::ProtoBuf.IExtensible
    {
        private long _client_time;
        private long _server_time;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="client_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long client_time
        {
            get { return _client_time; }
            set { _client_time = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long server_time
        {
            get { return _server_time; }
            set { _server_time = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// A single required string, which protobuf-net writes as UTF-8 bytes behind a length prefix.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CSystemChatMessage")]
    public class S2CSystemChatMessage : global::ProtoBuf.IExtensible
    {
        private string _message;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
  
    /// <summary>
    /// The sender fields (tags 1–4) and message_type (tag 7) are required, while the receiver
    /// fields (tags 5–6) are optional and omitted at their defaults.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CChatMessage")]
    public class S2CChatMessage : global::ProtoBuf.IExtensible
    {
        private long _send_role_id;
        private string _message;
        private string _send_role_name;
        private int _send_role_vip;
        private long _receive_role_id;
        /// <summary>
        /// Initialized to the same value as its DefaultValue below, so an omitted receiver name
        /// reads back as that value instead of null.
        /// </summary>
        private string _receive_role_name = "";
        private net_protocol.S2CChatMessage.ChatMessageType _message_type;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Wire values are the Value numbers given here, not declaration order. Renumbering a
        /// member changes what peers decode; for example, GANG goes out as varint 2.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name="ChatMessageType")]
        public enum ChatMessageType
        {

            [global::ProtoBuf.ProtoEnum(Name="System", Value=0)]
            System = 0,
            [global::ProtoBuf.ProtoEnum(Name="WORLD", Value=1)]
            WORLD = 1,
            [global::ProtoBuf.ProtoEnum(Name="GANG", Value=2)]
            GANG = 2,
            [global::ProtoBuf.ProtoEnum(Name="PRIVATE", Value=3)]
            PRIVATE = 3
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="send_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long send_role_id
        {
            get { return _send_role_id; }
            set { _send_role_id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="send_role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string send_role_name
        {
            get { return _send_role_name; }
            set { _send_role_name = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="send_role_vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int send_role_vip
        {
            get { return _send_role_vip; }
            set { _send_role_vip = value; }
        }
        /// <summary>
        /// default(long) is 0, so a receiver id of 0 is not written and an absent tag reads back as
        /// 0.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="receive_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long receive_role_id
        {
            get { return _receive_role_id; }
            set { _receive_role_id = value; }
        }
        /// <summary>
        /// Because the backing field starts equal to this default, omission and the default value
        /// cannot be told apart on read.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="receive_role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string receive_role_name
        {
            get { return _receive_role_name; }
            set { _receive_role_name = value; }
        }
        /// <summary>
        /// Required, so even System (0) is written. The enum is encoded as its integer Value as a
        /// varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="message_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public net_protocol.S2CChatMessage.ChatMessageType message_type
        {
            get { return _message_type; }
            set { _message_type = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single repeated PBSprite list under tag 1, with the same append-on-read behavior as the
    /// other readonly lists.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CSprites")]
    public class S2CSprites : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.PBSprite> _sprites = new global::System.Collections.Generic.List<net_protocol.PBSprite>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="sprites", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBSprite> sprites
        {
            get { return _sprites; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds PlayerAttr entries only. An instance with no attributes encodes to zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CPlayerAttrs")]
    public class S2CPlayerAttrs : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.PlayerAttr> _player_attrs = new global::System.Collections.Generic.List<net_protocol.PlayerAttr>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="player_attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PlayerAttr> player_attrs
        {
            get { return _player_attrs; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two independent repeated int lists. Nothing here ties power[i] to npc[i] or requires them to
    /// be the same length, and each may be empty on its own.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CPowers")]
    public class S2CPowers : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Not packed, so each entry is written as a one-byte key plus its varint; [10, 20] under
        /// tag 1 costs four bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _power = new global::System.Collections.Generic.List<int>();
        private readonly global::System.Collections.Generic.List<int> _npc = new global::System.Collections.Generic.List<int>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> power
        {
            get { return _power; }
        }

        [global::ProtoBuf.ProtoMember(2, Name="npc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> npc
        {
            get { return _npc; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wraps the same PBGodPowerEquip element type that S2CEnterData.godpower_equip carries, as a
    /// standalone message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CGodPowerEquip")]
    public class S2CGodPowerEquip : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.PBGodPowerEquip> _godPowerEquips = new global::System.Collections.Generic.List<net_protocol.PBGodPowerEquip>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="godPowerEquips", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBGodPowerEquip> godPowerEquips
        {
            get { return _godPowerEquips; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single repeated PBGodPowerEquipOpenSize list under tag 1. An empty list writes nothing.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CGodPowerEquipOpenSize")]
    public class S2CGodPowerEquipOpenSize : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<net_protocol.PBGodPowerEquipOpenSize> _equipOpenSize = new global::System.Collections.Generic.List<net_protocol.PBGodPowerEquipOpenSize>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, Name="equipOpenSize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_protocol.PBGodPowerEquipOpenSize> equipOpenSize
        {
            get { return _equipOpenSize; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Here powers is tag 1 and result tag 2, unlike S2CEnterResp and S2CreateRoleResp where result
    /// is tag 1. Tag numbers, not declaration order, fix the encoding, so readers must not assume
    /// result comes first.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CPowerGenerateBatchResp")]
    public class S2CPowerGenerateBatchResp : global::ProtoBuf.IExtensible
    {
        private net_protocol.S2CPowers _powers;
        private int _result;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="powers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CPowers powers
        {
            get { return _powers; }
            set { _powers = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }


    /// <summary>
    /// Carries a required S2CPowers under godPower plus a separate int list. Nothing here links
    /// entries of change to positions in godPower's lists.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="S2CGodPowerResp")]
    public class S2CGodPowerResp : global::ProtoBuf.IExtensible
    {
        private net_protocol.S2CPowers _godPower;
        private readonly global::System.Collections.Generic.List<int> _change = new global::System.Collections.Generic.List<int>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="godPower", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public net_protocol.S2CPowers godPower
        {
            get { return _godPower; }
            set { _godPower = value; }
        }

        /// <summary>
        /// A repeated, unpacked int field. An empty change list writes nothing and reads back as an
        /// empty list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name="change", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> change
        {
            get { return _change; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
