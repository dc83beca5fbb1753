/*
 * Turns client actions into outgoing network messages. Each static method fills a fresh message
 * object from its arguments and from client state, hands it to Client.NetWork with an opcode, and
 * returns that call's bool. There are three main paths: SendNetMessage<T> for typed messages,
 * SendNetEmptyMessage when the opcode alone is the request, and room broadcasts, where a struct is
 * packed with StructToBytes and sent under C2S_ROOM_BROADCAST together with the server-to-client
 * opcode it is labelled with. A fourth variant nests a serialized server-to-client message inside
 * a C2SBroadcast, using the shared builder behind ToArray. A few methods answer from cached friend
 * or gang data, or stop on a failed check, and return without sending; most room-broadcast methods
 * also write a line to the client log file first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

/// <summary>
/// Holds no per-instance state: every member is static, and apart from the shared builder each
/// method builds its message locally, so calls do not depend on one another inside this class.
/// </summary>
public class CClientSendMessage
{
    /// <summary>
    /// One builder is shared by every ToArray call. In this class it is used only to serialize the
    /// inner payloads that travel inside C2SBroadcast messages.
    /// </summary>
    public static CNetSendMsgBuilder sender = new CNetSendMsgBuilder();

    /// <summary>
    /// Serializes data with the shared builder and copies the result into a standalone byte array.
    /// That array is what the city-walk methods below store in C2SBroadcast.data, so the inner
    /// message is encoded once and carried as opaque bytes inside the outer one.
    /// </summary>
    public static byte[] ToArray<T>(T data)
    {
        return CClientSendMessage.sender.Serialize<T>(data).ToArray();
    }

// common
    #region
    public static bool SendTest(string command, string[] command_params)
    {
        // Each entry of command_params is appended in order to the message's repeated field. An
        // empty array sends the command alone; a null array throws in the foreach before anything
        // is sent.
        C2STestMsg test = new C2STestMsg();
        test.command = command;
        foreach (string testSpan in command_params)
        {
            test.command_params.Add(testSpan);
        }

        // The result is whatever the network layer reports for the send; this method adds no
        // checks of its own.
        return Client.NetWork.SendNetMessage<C2STestMsg>(NetOpcodes_C2SEnum.C2S_TEST_0, test);
    }

    public static bool SendPing()
    {
        // A ping has no body: the opcode alone is the request, so SendNetEmptyMessage is used
        // instead of building a wrapper object.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PING_TIME);
    }

    public static bool SendWorldChat(string chat)
    {
        // The chat text is copied as given, with no trimming, length limit or empty check at this
        // level.
        C2SWorldChatMessage message = new C2SWorldChatMessage();
        message.message = chat;
        return Client.NetWork.SendNetMessage<C2SWorldChatMessage>(NetOpcodes_C2SEnum.C2S_WORLD_CHAT_MESSAGE, message);
    }

    public static bool SendGangChat(string chat)
    {
        // Same shape as SendWorldChat; only the message type and opcode differ, and the server
        // routes by opcode.
        C2SGangChatMessage message = new C2SGangChatMessage();
        message.message = chat;
        return Client.NetWork.SendNetMessage<C2SGangChatMessage>(NetOpcodes_C2SEnum.C2S_GANG_CHAT_MESSAGE, message);
    }

    public static bool SendPrivateChat(string chat, long recv_role_id)
    {
        // receive_role_id names the recipient; the text itself is copied unchanged, as in the
        // other chat senders.
        C2SPrivateChatMessage message = new C2SPrivateChatMessage();
        message.message = chat;
        message.receive_role_id = recv_role_id;
        return Client.NetWork.SendNetMessage<C2SPrivateChatMessage>(NetOpcodes_C2SEnum.C2S_PRIVATE_CHAT_MESSAGE, message);
    }

    public static bool SendFindPlayerByName(string rolename)
    {
        // The role name goes out in the generic PBString wrapper, so the opcode alone tells the
        // server that this string is a name to search for.
        PBString find = new PBString();
        find.str_value = rolename;
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_FIND_PLAYER_BY_NAME, find);
    }

    public static bool SendCreateRole(int profession, string roleName)
    {
        // occupation takes the profession argument, and user_id is read from the Client
        // singleton's use_id at call time, so that field must already hold the account id or the
        // request carries a stale value.
        C2SCreateRole create = new C2SCreateRole();
        create.occupation = profession;
        create.role_name = roleName;
        create.user_id = Singleton<Client>.Instance.use_id;

        return Client.NetWork.SendNetMessage<C2SCreateRole>(NetOpcodes_C2SEnum.C2S_CREATE_ROLE, create);
    }

    public static bool SendCreateUser(string userName, string passWord, int type)
    {
        // Besides the credentials, the request carries the game version as text, the device
        // identifier from SystemInfo.deviceUniqueIdentifier and GameDefine.m_AdvCode as aid, all
        // read at call time.
        C2SCreateUser create = new C2SCreateUser();
        create.user_name = userName;
        create.password = passWord;
        create.user_type = type;
        create.version = Singleton<Client>.Instance.gameversion.ToString();
        create.udid = SystemInfo.deviceUniqueIdentifier;
        create.aid = GameDefine.m_AdvCode;

        return Client.NetWork.SendNetMessage<C2SCreateUser>(NetOpcodes_C2SEnum.C2S_CREATE_USER, create);
    }

    public static bool SendAuth(string strAuth, string pwd, int type, string extended = "")
    {
        // Builds the login request from the arguments plus device and version data. When extended
        // is omitted it defaults to an empty string and is sent as such.
        C2SAuth request = new C2SAuth();

        request.user_name = strAuth;
        request.password = pwd;
        request.user_type = type;

        // The version object is read once from the Client singleton and sent in its ToString form,
        // the same text format SendCreateUser and SendReconnect use.
        GameVersion ver = Singleton<Client>.Instance.gameversion;

        request.version = ver.ToString();
        request.extended = extended;

        // The MAC value comes from the PluginTool singleton, while device is the fixed text
        // "android" whatever platform the code runs on.
        request.mac = Singleton<PluginTool>.Instance.GetMacAddress(); 
        request.device = "android";

        request.udid = SystemInfo.deviceUniqueIdentifier;

        request.aid = GameDefine.m_AdvCode;

        return Client.NetWork.SendNetMessage<C2SAuth>(NetOpcodes_C2SEnum.C2S_AUTH, request);
    }

    public static bool SendReconnect(string strAuth, string pwd, int type)
    {
        // Unlike SendAuth, the reconnect request uses the field names passport_name and pwd, adds
        // the user_id already held by the Client singleton, and carries no mac or device fields.
        C2SReconnect reconn = new C2SReconnect();

        reconn.passport_name = strAuth;
        reconn.pwd = pwd;
        reconn.user_id = Singleton<Client>.Instance.use_id;
        reconn.user_type = type;
        reconn.udid = SystemInfo.deviceUniqueIdentifier;
        reconn.aid = GameDefine.m_AdvCode;
        reconn.version = Singleton<Client>.Instance.gameversion.ToString();

        return Client.NetWork.SendNetMessage<C2SReconnect>(NetOpcodes_C2SEnum.C2S_RECONNECT, reconn);
    }

    public static bool SendDeleteRole(long role_id)
    {
        // The role id travels in the generic PBLong wrapper; the opcode makes it a delete request.
        PBLong delete = new PBLong();
        delete.long_value = role_id;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_DELETE_ROLE, delete);
    }

    public static bool SendLogout()
    {
        // The PBLong is sent with long_value never assigned, so it carries the type's default; the
        // opcode alone says this is a logout.
        PBLong logout = new PBLong();
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_PLAYER_LOGOUT, logout);
    }

    /// <summary>
    /// 进入世界请求
    /// </summary>
    public static bool SendEnter(long roleId)
    {
        // hardwareSn is filled from the same SystemInfo.deviceUniqueIdentifier that other requests
        // send as udid.
        C2SEnter enter = new C2SEnter();
        enter.role_id = roleId;
		enter.hardwareSn = UnityEngine.SystemInfo.deviceUniqueIdentifier;
        return Client.NetWork.SendNetMessage<C2SEnter>(NetOpcodes_C2SEnum.C2S_ENTER, enter);
    }

    public static bool SendBindPassport(string passport_name, string pwd, string mail)
    {
        // The old credentials are read from CClientConfig, so they must be loaded before this
        // call; only the new password is hashed here.
        C2SBindDevicePassport bind = new C2SBindDevicePassport();
        bind.old_name = CClientConfig.Instance.UserName;
        bind.old_pwd = CClientConfig.Instance.PassWord;
        bind.passport_name = passport_name;
        // The hash input is the lower-cased passport name, one space, then the password as given:
        // passport "Player1" with password "abc" hashes "player1 abc". Changing the case rule or
        // the separator changes every hash the server compares against.
        bind.pwd = MD5.Encrypt(passport_name.ToLower() + " " + pwd);
        bind.user_id = CClientConfig.Instance.UserId;
        bind.user_type = CClientConfig.Instance.UserType;
        bind.mail = mail;

        return Client.NetWork.SendNetMessage<C2SBindDevicePassport>(NetOpcodes_C2SEnum.C2S_BIND_DEVICE_PASSPORT, bind);
    }

    //产看服务器时间
    public static bool SendGetServerTime(long time)
    {
        // The caller's time value is sent in a PBLong; the server's reply is handled elsewhere.
        PBLong serverTime = new PBLong();
        serverTime.long_value = time;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GET_SERVER_TIME, serverTime);
    }

    //领取登陆游戏奖励
    public static bool SendAwardLoginGain(int dayNum)
    {
        // dayNum picks which day's login reward is claimed; it is sent unchecked.
        PBInt day = new PBInt();
        day.int_value = dayNum;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_GAIN, day);
    }

    //装备/使用物品
    public static bool SendUseItem(long itemID, long extraID)
    {
        // target_id carries extraID, so one message covers both a plain use and a use aimed at
        // another object.
        C2SUseItem used = new C2SUseItem();
        used.item_id = itemID;
        used.target_id = extraID;
        return Client.NetWork.SendNetMessage<C2SUseItem>(NetOpcodes_C2SEnum.C2S_USE_ITEM, used);
    }

    //通知服务器获取战斗属性
    public static bool SendGetPlayerBattleAttr()
    {
        // An empty message is enough here; the opcode itself asks the server for battle
        // attributes.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PLAYER_BATTLE_ATTR);
    }

    /// <summary>
    /// 脱下装备（任何装备都可以脱下来）
    /// </summary>
    /// <param name="targetSlot">[1,bagsize] 为背包位置｜词条ID为heritage，每条一次，上限5次，symbol为徽章. |60000为金币，60001为元宝</param>
    public static bool SendEquipOffItem(long itemID, int targetSlot)
    {
        // item_id and target_slot are sent as given; the ranges in the summary above are not
        // checked in this method.
        C2SItemMove move = new C2SItemMove();
        move.item_id = itemID;
        move.target_slot = targetSlot;
        return Client.NetWork.SendNetMessage<C2SItemMove>(NetOpcodes_C2SEnum.C2S_EQUIP_OFF_ITEM, move);
    }

    //整理背包
    public static bool SendInventoryRearrange(int bag)
    {
        // The int names the bag to rearrange; the server does the sorting.
        PBInt arrange = new PBInt();
        arrange.int_value = bag;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INVENTORY_REARRANGE, arrange);
    }

    //删除道具
    public static bool SendDeleteItem(long itemID)
    {
        // Sent by item id only; no local inventory change is made before the reply.
        PBLong delete = new PBLong();
        delete.long_value = itemID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_DELETE_ITEM, delete);
    }

    //装备强化
    public static bool SendStrEquip(long itemID)
    {
        // Only the item id is sent; cost and result are decided by the server.
        PBLong str = new PBLong();
        str.long_value = itemID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_STR_EQUIP, str);
    }

    //装备出售
    public static bool SendSoldItem(long itemID, int slot)
    {
        // The slot goes along with the item id, so the sale names both the item and where it sits.
        C2SItemSell sold = new C2SItemSell();
        sold.item_id = itemID;
        sold.slot = slot;
        return Client.NetWork.SendNetMessage<C2SItemSell>(NetOpcodes_C2SEnum.C2S_SOLD_ITEM, sold);
    }

    //发送协议获取寻宝列表
    public static bool SendGetTreasureMarketList()
    {
        // Opcode-only request for the market list.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GET_TREASURE_MARKET_LIST);
    }

    //vip立方体请求协议
    public static bool SendGetVipTreasureMarketList()
    {
        // Opcode-only request for the VIP variant of the market list.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_VIP_GET_TREASURE_MARKET_LIST);
    }

    //购买寻宝
    public static bool SendBuyTreasureMarketItem(int item_index)
    {
        // item_index selects an entry from the list the server sent earlier; it is not
        // range-checked here.
        PBInt buy = new PBInt();
        buy.int_value = item_index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_BUY_TREASURE_MARKET, buy);
    }

    //解冻任务、荣耀冷却
    public static bool SendUnfreezeSysCD(int type, int slot)
    {
        // type and slot together pick which cooldown to clear.
        C2SUnfreezeSysCD unfreeze = new C2SUnfreezeSysCD();
        unfreeze.type = type;
        unfreeze.slot = slot;
        return Client.NetWork.SendNetMessage<C2SUnfreezeSysCD>(NetOpcodes_C2SEnum.C2S_UNFREEZE_SYSCD, unfreeze);
    }

    //增加背包格的数量
    public static bool SendIncreaseBag()
    {
        // The count is fixed at 1, so each call asks for one step of bag expansion.
        PBInt one = new PBInt();
        one.int_value = 1;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_BAG, one);
    }


    public static bool SendGemIncreaseBag()
    {
        // Same fixed count of 1 as SendIncreaseBag, but sent with the gem-bag opcode.
        PBInt one = new PBInt();
        one.int_value = 1;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_GEM_BAG, one);
    }

    public static bool SendRuneIncreaseBag()
    {
        // Same fixed count of 1, sent with the rune-bag opcode.
        PBInt one = new PBInt();
        one.int_value = 1;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_RUNE_BAG, one);
    }
    #endregion

	// 成就
	#region
	public static bool SendLoadAchi()
	{
		// Opcode-only request for completed achievements.
		return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ACHI_GET_COMPLETE);
	}
	#endregion

	// 技能
	#region
	public static bool SendLoadSkillData()
    {
        // Opcode-only request for the skill data.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SKILL_GET);
    }

    public static bool SendSkillUpdate(int skill_index)
    {
        // The skill index is sent as given; which skill it maps to is decided by the server.
        PBInt sk = new PBInt();
        sk.int_value = skill_index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_UPDATE, sk);
    }

    //装备精灵技能
    public static bool SendSpriteSkillEquip(int skill_index)
    {
        // Uses the same PBInt wrapper as SendSkillUpdate; only the opcode differs.
        PBInt sk = new PBInt();
        sk.int_value = skill_index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_SKILL_EQUIP, sk);
    }
    #endregion

    // 场景中的消息
    #region
    public static bool SendWalk(Int64 sessionId, Vector3 position, Vector3 direction, float speed, Vector3 stopPoint)
    {
        // Unity's Vector3 is copied component by component into UsVector, the vector type the walk
        // notify holds, which StructToBytes then packs; the same copy appears for direction and
        // stop point.
        UsVector pos = new UsVector();
        pos.x = position.x;
        pos.y = position.y;
        pos.z = position.z;

        UsVector dir = new UsVector();
        dir.x = direction.x;
        dir.y = direction.y;
        dir.z = direction.z;

        UsVector st = new UsVector();
        st.x = stopPoint.x;
        st.y = stopPoint.y;
        st.z = stopPoint.z;

        // The notify carries session, position, direction, speed and stop point, everything a
        // receiver needs to replay the movement.
        UsWalkNotify walk = new UsWalkNotify();
        walk.session = sessionId;
        walk.position = pos;
        walk.direction = dir;
        walk.speed = speed;
        walk.stop_point = st;

        // The log line is written before the send, so it appears even when the send then reports
        // failure.
        Singleton<Client>.Instance.logfile.WriteLine("SendWalk\tsession:" + sessionId);
        // This overload takes the broadcast opcode, the server-to-client opcode that labels the
        // payload, and the packed struct bytes rather than a typed message.
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_WALK_NOTIFY, walk.StructToBytes());
    }

    public static bool SendCityWalk(Int64 sessionId, Vector3 position, Vector3 direction, float speed, Vector3 stopPoint)
    {
        // Only stopPoint is copied into the inner position; x, y and z come from the stop point.
        PBVector3 pos = new PBVector3();
        pos.x = stopPoint.x;
        pos.y = stopPoint.y;
        pos.z = stopPoint.z;

        // The inner object is a server-to-client notify built on the client, so the server can
        // forward it to others without rebuilding it.
        S2CCityMoveNotify inner = new S2CCityMoveNotify();
        inner.role_id = sessionId;
        inner.position = pos;

        // broadcast_type is 5 here, message_id names the inner notify's opcode, and data holds its
        // serialized bytes from ToArray.
        C2SBroadcast cc = new C2SBroadcast();
        cc.broadcast_type = 5;
        cc.message_id = NetOpcodes_S2CEnum.S2C_CITY_MOVE_NOTIFY;
        cc.data = ToArray(inner);

        return Client.NetWork.SendNetMessage<C2SBroadcast>(NetOpcodes_C2SEnum.C2S_BROADCAST, cc);
    }

    public static bool SendGangBattleCityWalk(Int64 sessionId, Vector3 position, Vector3 direction, float speed, Vector3 stopPoint)
    {
        // Same as SendCityWalk except for the inner notify type, its opcode and broadcast_type 9;
        // the stop point again becomes the inner position.
        PBVector3 pos = new PBVector3();
        pos.x = stopPoint.x;
        pos.y = stopPoint.y;
        pos.z = stopPoint.z;

        S2CGangBattleMoveNotify inner = new S2CGangBattleMoveNotify();
        inner.role_id = sessionId;
        inner.position = pos;

        C2SBroadcast cc = new C2SBroadcast();
        cc.broadcast_type = 9;
        cc.message_id = NetOpcodes_S2CEnum.S2C_GANG_BATTLE_MOVE_NOTIFY;
        cc.data = ToArray(inner);

        return Client.NetWork.SendNetMessage<C2SBroadcast>(NetOpcodes_C2SEnum.C2S_BROADCAST, cc);
    }

    public static bool SendSkillWalk(Int64 sessionId, Vector3 position, Vector3 direction, float speed)
    {
        // Like SendWalk but with no stop point: position, direction and speed are all the
        // skill-walk notify carries.
        UsVector pos = new UsVector();
        pos.x = position.x;
        pos.y = position.y;
        pos.z = position.z;

        UsVector dir = new UsVector();
        dir.x = direction.x;
        dir.y = direction.y;
        dir.z = direction.z;

        UsSkillWalkNotify skillwalk = new UsSkillWalkNotify();
        skillwalk.session = sessionId;
        skillwalk.position = pos;
        skillwalk.direction = dir;
        skillwalk.speed = speed;

        // Logged under its own label before the room broadcast is sent.
        Singleton<Client>.Instance.logfile.WriteLine("SendSkillWalk\tsession:" + sessionId);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_SKILL_WALK_NOTIFY, skillwalk.StructToBytes());
    }

    public static bool SendCityWalkStop(Int64 sessionId, Vector3 position, Vector3 dir)
    {
        // Unlike the city walk, the stop variant sends both the current position and a facing
        // direction.
        PBVector3 pos = new PBVector3();
        pos.x = position.x;
        pos.y = position.y;
        pos.z = position.z;

        S2CWalkStopNotify inner = new S2CWalkStopNotify();
        inner.session = sessionId;
        inner.position = pos;
        PBVector3 pbdir = new PBVector3();
        pbdir.x = dir.x;
        pbdir.y = dir.y;
        pbdir.z = dir.z;
        inner.direction = (pbdir);

        C2SBroadcast cc = new C2SBroadcast();
        // broadcast_type 3 goes with the walk-stop notify; the value is passed through unchanged.
        cc.broadcast_type = 3;
        cc.message_id = NetOpcodes_S2CEnum.S2C_WALK_STOP_NOTIFY;
        // The explicit type argument here matches what ToArray would infer from inner.
        cc.data = ToArray<S2CWalkStopNotify>(inner);

        return Client.NetWork.SendNetMessage<C2SBroadcast>(NetOpcodes_C2SEnum.C2S_BROADCAST, cc);
    }

    public static bool SendWalkStop(Int64 sessionId, Vector3 position, Vector3 dir)
    {
        // Room-broadcast version of a walk stop, packed with StructToBytes instead of the nested
        // C2SBroadcast used by SendCityWalkStop.
        UsVector pos = new UsVector();
        pos.x = position.x;
        pos.y = position.y;
        pos.z = position.z;

        UsWalkStopNotify stop = new UsWalkStopNotify();
        stop.session = sessionId;
        stop.position = pos;
        stop.direction = new UsVector
        {
            x = dir.x,
            y = dir.y,
            z = dir.z,
        };

        Singleton<Client>.Instance.logfile.WriteLine("SendWalkStop\tsession:" + sessionId);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_WALK_STOP_NOTIFY, stop.StructToBytes());
    }

    public static bool SendSkillWalkStop(Int64 sessionId, Vector3 position, Vector3 dir)
    {

        // Same fields as SendWalkStop, sent under the skill-walk-stop opcode.
        UsVector pos = new UsVector();
        pos.x = position.x;
        pos.y = position.y;
        pos.z = position.z;

        UsSkillWalkStopNotify skillstop = new UsSkillWalkStopNotify();
        skillstop.session = sessionId;
        skillstop.position = pos;
        skillstop.direction = new UsVector
        {
            x = dir.x,
            y = dir.y,
            z = dir.z,
        };
        Singleton<Client>.Instance.logfile.WriteLine("SendSkillWalkStop\tsession:" + sessionId);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_SKILL_WALK_STOP_NOTIFY, skillstop.StructToBytes());
    }

    public static bool SendAttackStart(Int64 sessionId, Int32 id, Vector3 postion, Int32 dir, float dis)
    {
        // Here direction is an Int32 code rather than a vector, while the position is still copied
        // into a UsVector.
        UsVector pos = new UsVector();
        pos.x = postion.x;
        pos.y = postion.y;
        pos.z = postion.z;

        UsAttackStartNotify attack = new UsAttackStartNotify();
        attack.session = sessionId;
        attack.id = id;
        attack.position = pos;
        attack.direction = dir;
        Singleton<Client>.Instance.logfile.WriteLine("SendAttackStart\tsession:" + sessionId);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_ATTACK_START_NOTIFY, attack.StructToBytes());
    }

    public static bool SendSkillStart(Int64 sessionId, Int32 id, Vector3 postion, Int32 dir)
    {
        // Same field layout as SendAttackStart, packed into the skill-start notify type.
        UsVector pos = new UsVector();
        pos.x = postion.x;
        pos.y = postion.y;
        pos.z = postion.z;

        UsSkillStartNotify attack = new UsSkillStartNotify();
        attack.session = sessionId;
        attack.id = id;
        attack.position = pos;
        attack.direction = dir;
        Singleton<Client>.Instance.logfile.WriteLine("SendSkillStart\tsession:" + sessionId);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_SKILL_START_NOTIFY, attack.StructToBytes());
    }

    public static bool SendAttackStopPoint(Int64 session, string state, Vector3 position,Vector3 stopPoint)
    {
        // Carries a state string plus two vectors, the current position and the stop point, each
        // copied from a Unity vector.
        UsAttackStopPointNotify attack = new UsAttackStopPointNotify();
        attack.session = session;
        attack.state = state;
        attack.position = new UsVector
                        {
                            x = position.x,
                            y = position.y,
                            z = position.z,
                        };
        attack.stop_point = new UsVector
                        {
                            x = stopPoint.x,
                            y = stopPoint.y,
                            z = stopPoint.z,
        };

        Singleton<Client>.Instance.logfile.WriteLine("SendSkillStart\tsession:" + session);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_SKILL_START_NOTIFY, attack.StructToBytes());
    }
    public static bool SendUnderAttack(Int64 session, Int64 attackedSession, Int32 damage, Int32 dir, Int32 effectId,Vector3 position)
    {
        // attack_session takes the attackedSession argument, and damage, dir and effect_id are
        // sent as given, with no clamping.
        UsUnderAttackNotify attack = new UsUnderAttackNotify();
        attack.session = session;
        attack.attack_session = attackedSession;
        attack.damage = damage;
        attack.dir = dir;
        attack.effect_id = effectId;
        attack.position = new UsVector
                        {
                            x = position.x,
                            y = position.y,
                            z = position.z,
                        };

        Singleton<Client>.Instance.logfile.WriteLine("SendUnderAttack\tsession:" + session);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_NOTIFY, attack.StructToBytes());
    }

    public static bool SendPlayEffect(int type,float x,float y)
    {
        // type, x and y are the whole payload; the log line records type under the session label.
        UsPlayEffectNotify attack = new UsPlayEffectNotify();
        attack.type = type;
        attack.x = x;
        attack.y = y;

        Singleton<Client>.Instance.logfile.WriteLine("SendPlayEffect\tsession:" + type);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PLAY_EFFECT, attack.StructToBytes());
    }

    public static bool SendUnderAttackColor(Int64 session)
    {
        // The session id is the only field, enough for receivers to apply the hit color to that
        // entity.
        UsUnderAttackColorNotify attack = new UsUnderAttackColorNotify();
        attack.session = session;

        Singleton<Client>.Instance.logfile.WriteLine("SendUnderAttackColor\tsession:" + session);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_COLOR_NOTIFY, attack.StructToBytes());
    }

    public static bool SendUnderAttackMove(Int64 session, Int32 dir, bool changeDir, float speed,float dis ,Vector3 position)
    {
        UsUnderAttackMoveNotify move = new UsUnderAttackMoveNotify();
        move.session = session;
        move.dir = dir;
        // The bool is encoded as 1 for true and -1 for false before packing.
        Int32 intChangeDir = 1;
        if (!changeDir)
        {
            intChangeDir = -1;
        }
        move.change_dir = intChangeDir;
        move.speed = speed;
		move.dis = dis;
        move.position = new UsVector
        {
            x = position.x,
            y = position.y,
            z = position.z,
        };

        Singleton<Client>.Instance.logfile.WriteLine("SendUnderAttackMove\tsession:" + session);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_MOVE_NOTIFY, move.StructToBytes());

    }

    public static bool SendUnderAttackFly(Int64 session, Int32 dir, bool changeDir, float angle, Vector3 position, Vector3 stopPoint)
    {
        UsUnderAttackFlyNotify attack = new UsUnderAttackFlyNotify();
        attack.session = session;
        attack.dir = dir;

        // Here the bool is encoded as 1 or 0, unlike SendUnderAttackMove's 1 or -1, so each
        // encoding must stay matched to its own notify type.
        if (changeDir)
        {
            attack.change_dir = 1;
        }
        else
        {
            attack.change_dir = 0;
        }

        attack.angle = angle;
        attack.position = new UsVector
        {
            x = position.x,
            y = position.y,
            z = position.z,
        };
        attack.stop_point = new UsVector
        {
            x = stopPoint.x,
            y = stopPoint.y,
            z = stopPoint.z,
        };

        Singleton<Client>.Instance.logfile.WriteLine("SendUnderAttackFly\tsession:" + session);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_FLY_NOTIFY, attack.StructToBytes());

    }

    /// <summary>
    /// Scans indices start through 2 and returns the first non-null slot, or -1 when none is found
    /// or start is already 3 or more. Each index reached is read, so the array needs at least three
    /// entries unless a non-null one turns up first.
    /// </summary>
    static int GetUnNullBuffer(ModelBufferParams[] buffers, int start)
    {
        for (int i = start; i < 3; ++i)
        {
            if (buffers[i] != null)
                return i;
        }

        return -1;
    }

    public static bool SendBuffers(Int64 session, ModelBufferParams[] buffers)
    {
        // Nothing is sent for a null array or a session of 0 or below; the method then reaches the
        // final return false.
        if (buffers != null && session > 0)
        {
            NewUsBuffers notify = new NewUsBuffers();
            notify.session_id = session;

            int initP = 0 ;

			// The three nested lookups pack up to three non-null entries, in array order, into
			// buffer0, buffer1 and buffer2 with no gaps. For [null, A, B], buffer0 gets A from
			// index 1 and buffer1 gets B from index 2, while buffer2 is left unset.
			initP = GetUnNullBuffer(buffers, initP);
			if(initP!=-1)
			{
				notify.buffer0.Effect_Id = buffers[initP].EffectId;
				notify.buffer0.Param1 = buffers[initP].Param1;
				notify.buffer0.Param2 = buffers[initP].Param2;
				notify.buffer0.Param3 = buffers[initP].Param3;
				notify.buffer0.Level = buffers[initP].Level;
				notify.buffer0.Time = buffers[initP].Time;

				// number goes up once per filled slot, so receivers can tell how many of the three
				// slots hold data; with [null, A, B] it is raised twice.
				notify.number++;

				// Moving past the slot just used stops the next search from returning the same
				// index.
				++initP;
				initP = GetUnNullBuffer(buffers, initP);
				if(initP!=-1)
				{
					notify.buffer1.Effect_Id = buffers[initP].EffectId;
					notify.buffer1.Param1 = buffers[initP].Param1;
					notify.buffer1.Param2 = buffers[initP].Param2;
					notify.buffer1.Param3 = buffers[initP].Param3;
					notify.buffer1.Level = buffers[initP].Level;
					notify.buffer1.Time = buffers[initP].Time;
					
					notify.number++;

					++initP;
					initP = GetUnNullBuffer(buffers, initP);
					if(initP!=-1)
					{
						notify.buffer2.Effect_Id = buffers[initP].EffectId;
						notify.buffer2.Param1 = buffers[initP].Param1;
						notify.buffer2.Param2 = buffers[initP].Param2;
						notify.buffer2.Param3 = buffers[initP].Param3;
						notify.buffer2.Level = buffers[initP].Level;
						notify.buffer2.Time = buffers[initP].Time;
						
						notify.number++;
					}
				}
			}

            // The broadcast goes out even when no slot was filled, in which case number keeps its
            // initial value.
            Singleton<Client>.Instance.logfile.WriteLine("SendBuffers\tsession:" + session);
            return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_BUFFERS, notify.StructToBytes());
        }
        // Reached only when the guard above fails, so callers see false without any network call.
        return false;
    }

    public static bool SendInterim(Int64 session, int dir, float speed, Point stopPoint)
    {
        // dir and speed are always copied; the stop point is optional.
        UsCInterimNotify interim = new UsCInterimNotify();
        interim.session = session;
        interim.dir = dir;
        interim.speed = speed;
        // A null stopPoint leaves stop_point as it was constructed. Otherwise only x and y are
        // copied, so z keeps its default.
        if (stopPoint != null)
        {
            interim.stop_point = new UsVector
            {
                x = stopPoint.x,
                y = stopPoint.y,
            };
        }

        Singleton<Client>.Instance.logfile.WriteLine("SendInterim\tsession:" + session);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_INTERIM_NOTIFY, interim.StructToBytes());
    }

    public static bool SendBulletClear(Int64 bulletId)
    {
        // The bullet id is the whole payload; the log labels it as session.
        UsBulletClearNotify bulletClear = new UsBulletClearNotify();
        bulletClear.bullet_id = bulletId;

        Singleton<Client>.Instance.logfile.WriteLine("SendBulletClear\tsession:" + bulletId);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_BULLET_CLEAR_NOTIFY, bulletClear.StructToBytes());
    }

    public static bool SendDeath(Int64 session, Int32 attackDir, Int32 deathId, Vector3 stopPoint,Int64 attackSession)
    {
        // The notify names the dying session, the attacker's session and direction, a death id and
        // where the body stops.
        UsDeathNotify death = new UsDeathNotify();
        death.session = session;
        death.attack_dir = attackDir;
        death.death_id = deathId;
        death.stop_point = new UsVector
        {
            x = stopPoint.x,
            y = stopPoint.y,
            z = stopPoint.z,
        };
        death.attack_session = attackSession;

        // All three ids are logged because they tie this death to an attacker when the log is read
        // later.
        Singleton<Client>.Instance.logfile.WriteLine("SendDeath\tsession:" + session + "deathid:" + deathId + "attacksession:" + attackSession);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_DEATH_NOTIFY, death.StructToBytes());
    }


    public static bool SendRelive(Int64 session, Int32 dir, Vector3 position)
    {
        // Position and facing are sent so that receivers place the revived player in the same
        // spot.
        UsPvePlayerReliveNotify relive = new UsPvePlayerReliveNotify();
        relive.session = session;
        relive.dir = dir;
        relive.position = new UsVector
        {
            x = position.x,
            y = position.y,
            z = position.z,
        };

        Singleton<Client>.Instance.logfile.WriteLine("SendRelive\tsession:" + session);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PLAYER_RELIVE, relive.StructToBytes());
    }

    //成王之战pvp时人物死亡
    public static bool SendPvpDeath(Int64 session)
    {
        // Unlike SendDeath, this goes to the server as its own opcode with just the session id,
        // not as a room broadcast.
        PBLong death = new PBLong();
        death.long_value = session;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_DEAD, death);
    }

    public static bool SendEnterScene(int sceneId)
    {
        // The scene id is the only field; entry rules are left to the server.
        PBInt inScene = new PBInt();
        inScene.int_value = sceneId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_ENTER_SCENE, inScene);
    }

    public static bool SendScenePassed(int sceneId,int type,int is_pass,int time,int combo,int star,List<PBMonsterCount> monster,int otherMoney,int bossId)
    {
        // Copies the result fields one by one; user_time takes time, max_combox takes combo and
        // money takes otherMoney.
        C2SOutScene outScene = new C2SOutScene();
        outScene.scene_id = sceneId;
		outScene.type = type;
        outScene.is_pass = is_pass;
        outScene.user_time = time;
        outScene.max_combox = combo;
		outScene.star = star;
		outScene.money = otherMoney;
		outScene.boss_id = bossId;

		// A null monster list is skipped, so the message goes out with no monster entries; a
		// non-null list is added item by item as the same objects.
		if (monster != null)
		{
	        foreach (var item in monster)
	        {
	            outScene.monsters.Add(item);
	        }
		}
        return Client.NetWork.SendNetMessage<C2SOutScene>(NetOpcodes_C2SEnum.C2S_SCENE_OUT_SCENE, outScene);
    }
    #endregion

	// quest
	#region
	public static bool SendRequestQuestData()
	{
		// Opcode-only request for the quest data.
		return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_QUEST_DATA);
	}

    public static bool SendRequestQuestList()
    {
        // Opcode-only request for the quest list.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_QUEST_LIST);
    }

    public static bool SendAcceptQuest(int questId)
    {
        // The quest id is wrapped in a PBInt; the opcode marks it as taking a quest.
        PBInt quest = new PBInt();
        quest.int_value = questId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_TAKE_QUEST, quest);
    }

    public static bool SendFinishQuest(int questId)
    {
        // Same wrapper as SendAcceptQuest; the opcode marks completion instead.
        PBInt quest = new PBInt();
        quest.int_value = questId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_COMPLETE_QUEST, quest);
    }

    public static bool SendDailyQuestAbandon(int questId)
    {
        // Each daily-quest call below differs only in opcode; the quest id is always the single
        // int sent.
        PBInt quest = new PBInt();
        quest.int_value = questId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_ABANDON, quest);
    }

    public static bool SendDailyQuestUpdateLv(int questId)
    {
        // Asks the server to raise this daily quest's level; the outcome comes back in a reply.
        PBInt quest = new PBInt();
        quest.int_value = questId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_UPDATE_LEVEL, quest);
    }

    public static bool SendDailyQuestFullStar(int questId)
    {
        // Requests the full-star upgrade for this daily quest by id.
        PBInt quest = new PBInt();
        quest.int_value = questId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_DAILY_QUEST_FULLSTAR, quest);

    }

    public static bool SendDailyQuestFinished(int questId)
    {
        // Reports a daily quest as finished through the normal path.
        PBInt quest = new PBInt();
        quest.int_value = questId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_FINISH_DAILY_QUEST, quest);

    }

    public static bool SendDailyQuestDiamondFinished(int questId)
    {
        // Uses the direct-finish opcode, a separate request from SendDailyQuestFinished.
        PBInt quest = new PBInt();
        quest.int_value = questId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_FINISH_DAILY_QUEST_DIRECT, quest);

    }
    public static bool SendAcceptedDailyQuest(int questId)
    {
        // Takes a daily quest by id, separate from the normal take opcode used by SendAcceptQuest.
        PBInt quest = new PBInt();
        quest.int_value = questId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_QUEST_TAKE_DAILY_QUEST, quest);

    }
    public static bool SendGetDailyQuest()
    {
        // Opcode-only request for the daily quest list.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_QUEST_DAILY_QUEST);

    }
    public static bool SendQuestNpcDialog(int npdId, int dialogId)
    {
        // Sends the npc id and dialog id together so the server can match the dialog step to a
        // quest.
        C2SNpcDialogMessage nd = new C2SNpcDialogMessage();
        nd.npc_id = npdId;
        nd.dialog_id = dialogId;
        return Client.NetWork.SendNetMessage<C2SNpcDialogMessage>(NetOpcodes_C2SEnum.C2S_QUEST_NPC_DIALOG, nd);
    }
	#endregion

	// shop
	#region
	public static bool SendShopBuyItem(int itemId, int count)
    {
        // Item id and count are sent unchecked; price and stock are settled by the server.
        C2SShopBuyItem bi = new C2SShopBuyItem();
        bi.item_id = itemId;
        bi.count = count;
        return Client.NetWork.SendNetMessage<C2SShopBuyItem>(NetOpcodes_C2SEnum.C2S_SHOP_BUY_ITEM, bi);

    }
	#endregion

	// room
	#region
	public static bool SendPvpEnterRoom(int roomId)
    {
        // Only the room id comes from the caller; key is set to string.Empty and is not taken from
        // any argument.
        C2SEnterRoom enter = new C2SEnterRoom();
        enter.room_id = roomId;
        enter.key = string.Empty;
        return Client.NetWork.SendNetMessage<C2SEnterRoom>(NetOpcodes_C2SEnum.C2S_ROOM_ENTER_ROOM, enter);

    }

    public static bool SendPvpFastEnterRoom()
    {
        // Opcode-only request; the server picks the room.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_FAST_ENTER_ROOM);

    }

	public static bool SendPvpOpenRoom(string name, int sceneId, int type, int level, int mode)
    {
        // name, scene, pvp type and level are copied from the arguments, and password is set to
        // string.Empty.
        C2SPvpOpenRoom open = new C2SPvpOpenRoom();
        open.room_name = name;
        open.password = string.Empty;
        open.room_scene = sceneId;
        open.pvp_type = type;
        open.level = level;
        return Client.NetWork.SendNetMessage<C2SPvpOpenRoom>(NetOpcodes_C2SEnum.C2S_ROOM_PVP_OPEN_ROOM, open);

    }

    public static bool SendPvpOutRoom()
    {
        // Opcode-only request to leave the current room.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_OUT_ROOM);

    }

    public static bool SendPvpKickRole(long roleId)
    {
        // The role id of the player to remove travels in a PBLong.
        PBLong kick = new PBLong();
        kick.long_value = roleId;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_ROOM_KICK_ROLE, kick);

    }

    public static bool SendPvpPlayerReady()
    {
        // Ready and unready are separate opcodes with no body, unlike SendRoomReady further down,
        // which picks between two opcodes by a flag.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_READY);

    }

    public static bool SendPvpPlayerUnready()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_UNREADY);

    }

    public static bool SendPvpStartGame()
    {
        // Opcode-only request; any check on who may start is done by the server.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_START_GAME);

    }

    public static bool SendPvpEnterZSZZ()
    {
        // Joins the match queue by opcode alone; SendPvpQuitZSZZ is its counterpart.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PVP_ENTER_MATCH);

    }

    public static bool SendPvpQuitZSZZ()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PVP_QUIT_MATCH);
    }

	public static bool SendPvpMoveSeat(int seat)
    {
        // The target seat number is sent as given.
        PBInt se = new PBInt();
        se.int_value = seat;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_ROOM_MOVE_SEAT, se);

    }

    public static bool SendPvpRoomList(int page)
    {
        // page selects which page of the room list the server returns.
        PBInt pa = new PBInt();
        pa.int_value = page;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_ROOM_LIST, pa);

    }
    #endregion

	// pvp
	#region
	public static bool SendPvpSceneLoad()
    {
        // Sent once the pvp scene has loaded; it has no body.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_GAME_LOAD);

    }

    /// <summary>
    /// 发送战斗数据
    /// </summary>
    public static bool SendPvpBattleInfoList(Dictionary<long, ModelGameObject> friendGamObjs
                                            , Dictionary<long, ModelGameObject> enemyGamObjs)
    {
        // Collects one PBBattleInfo per non-null object from both dictionaries into a single list.
        // friendGamObjs is enumerated without a null check, so it must not be null.
        C2SBattleInfo info = new C2SBattleInfo();

        foreach (ModelGameObject mgo in friendGamObjs.Values)
        {
            // Null entries in the dictionary values are skipped rather than sent as empty records.
            if (mgo != null)
            {
                PBBattleInfo bi = new PBBattleInfo();
                bi.role_id = mgo.SessionId;
                // The damage field carries the life lost (GetRemainLife), cast to int. Any fractional
                // part is truncated.
                bi.damage = (int)mgo.CUnderAttack.GetRemainLife();

                info.battleInfo.Add(bi);
            }
        }

        // enemyGamObjs may be null; the enemy pass is then skipped and only friendly entries go
        // out.
        if (enemyGamObjs != null)
        {
            foreach (ModelGameObject mgo in enemyGamObjs.Values)
            {
                if (mgo != null)
                {
                    PBBattleInfo bi = new PBBattleInfo();
                    bi.role_id = mgo.SessionId;
                    // Enemies get the same role_id and cast value as friends, and PBBattleInfo
                    // carries no side marker, so both sides end up in one flat list.
                    bi.damage = (int)mgo.CUnderAttack.GetRemainLife();

                    info.battleInfo.Add(bi);
                }
            }
        }

        return Client.NetWork.SendNetMessage<C2SBattleInfo>(NetOpcodes_C2SEnum.C2S_ROOM_PVP_TIMEUP_SUMMARY, info);

    }

    public static bool SendPvpAward()
    {
        // Opcode-only request to claim the pvp reward.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PVP_AWARD);

    }

    /// <summary>
    /// 退出房间
    /// </summary>
    public static bool SendPvpRoomQuit()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_QUIT);

    }

    public static bool SendPvpQuit()
    {
        // Sends the same C2S_ROOM_QUIT opcode as SendPvpRoomQuit; the two methods produce
        // identical messages.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_QUIT);

    }

    public static bool SendPvpAddCount()
    {
        // Opcode-only request to add to the daily pvp count.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PVP_ADD_DAYCOUNT);

    }
    #endregion

	// arena
	#region
	public static bool SendArenaOpen()
    {
        // Opcode-only request to open the arena.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_OPEN);

    }

    public static bool SendArenaRecord()
    {
        // Opcode-only request for the arena record.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_RECORD);

    }

    public static bool SendArenaStart(long roleId)
    {
        // The opponent's role id is sent in a PBLong to start the fight.
        PBLong start = new PBLong();
        start.long_value = roleId;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_ARENA_START, start);

    }

    public static bool SendArenaEnd(int result)
    {
        // result is sent as given; its meaning is fixed by the server.
        PBInt end = new PBInt();
        end.int_value = result;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_ARENA_END, end);

    }

    public static bool SendArenaAddCount()
    {
        // Opcode-only request to add to the daily arena count.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_ADD_DAYCOUNT);
    }

    public static bool SendArenaRankAwards()
    {
        // Opcode-only request for arena rank awards.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_RANK_AWARDS);
    }
    #endregion

	// sprite
	#region
	public static bool SendRequestFairyGet()//获得精灵列表
    {
        // Opcode-only request for the sprite list.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SPRITE_GET);
    }
   
    public static bool SendRequestSpriteTraining(int id,int iType)//精灵培训
    {
        // sprite_id and a type code choose which sprite is trained and how.
        C2SSpriteTraining spritetrain = new C2SSpriteTraining();
        spritetrain.sprite_id = id;
        spritetrain.type = iType;
        return Client.NetWork.SendNetMessage<C2SSpriteTraining>(NetOpcodes_C2SEnum.C2S_SPRITE_TRAINING, spritetrain);
    }
    public static bool SendRequestSpriteSave(int iSpriteID)//精灵培训保存
    {
        // The sprite id goes alone; the opcode marks it as saving the pending training result.
        PBInt spritesave = new PBInt();
        spritesave.int_value = iSpriteID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_SAVE_TRAINING, spritesave);
    }
    public static bool SendRequstSprite_advance(int iSpriteID)//精灵培育
    {
        // Uses C2S_SPRITE_ADVANCE, the same opcode as SendSpriteAdvance below; the two build
        // identical messages.
        PBInt spriteadvance = new PBInt();
        spriteadvance.int_value = iSpriteID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_ADVANCE, spriteadvance);
    }
	#endregion

	// power
	#region
	public static bool SendRequestPowerCreate(int npcid)
    {
        // The npc id in the PBInt selects where the power is generated.
        PBInt pbint = new PBInt();
        pbint.int_value = npcid;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_GENERATE, pbint);
    }
    public static bool SendRequestEnableNpc()
    {
        // Opcode-only request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_POWER_ENABLE_NPC);
    }
    public static bool SendRequestPowerSell(int id)//出售神力 
    {
        // id names the power to sell; compare SendRequestPowerSellInBag, which sends a bag slot.
        PBInt pbint = new PBInt();
        pbint.int_value = id;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_SELL, pbint);
    }
    public static bool SendRequestPowerCollect(int id)
    {
        // The id is sent in a PBInt under the collect opcode.
        PBInt pbint = new PBInt();
        pbint.int_value = id;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_COLLECT, pbint);
    }
    public static bool SendRequestGeneratePatch()//生成神力
    {
        // Opcode-only batch request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_POWER_GENERATE_BATCH);
    }
    public static bool SendRequestPowerSellInBag(int slot)//神力出售
    {
        // Here the int is a bag slot, not an id, even though the wrapper is the same PBInt.
        PBInt pbint = new PBInt();
        pbint.int_value = slot;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_SELL_IN_BAG, pbint);
    }
    public static bool SendRequestPowerEquip(int grp, int slot)//装备神力
    {
        // group and slot together address the equip position.
        C2SGodPowerEquip cg = new C2SGodPowerEquip();
        cg.group = grp;
        cg.slot = slot;
        return Client.NetWork.SendNetMessage<C2SGodPowerEquip>(NetOpcodes_C2SEnum.C2S_POWER_EQUIP, cg);
    }
    public static bool SendRequestOffLoad(int grp, int pos)
    {
        // group and pos address the position to clear; the field is named pos here, not slot.
        C2SGodPowerOffload cgg = new C2SGodPowerOffload();
        cgg.group = grp;
        cgg.pos = pos;
        return Client.NetWork.SendNetMessage<C2SGodPowerOffload>(NetOpcodes_C2SEnum.C2S_POWER_OFFLOAD, cgg);
    }
    public static bool SendRequestLock(int slot)//加锁
    {
        // Lock and unlock each send only the slot; the opcode tells them apart.
        PBInt pbint = new PBInt();
        pbint.int_value = slot;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_LOCK, pbint);
    }
    public static bool SendRequestUnLock(int slot)//解锁
    {
        // Counterpart of SendRequestLock, with the same slot payload.
        PBInt pbint = new PBInt();
        pbint.int_value = slot;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_UNLOCK, pbint);
    }
    public static bool SendRequestPowerMove(int ifrom, int ito, int src_id, int dest_id, int grp)
    {
        // A move names its source and target positions, the ids of both items and the group, all
        // sent unchecked.
        PBGodPowerMove pbgodp = new PBGodPowerMove();
        pbgodp.from = ifrom;
        pbgodp.to = ito;
        pbgodp.src_id = src_id;
        pbgodp.dest_id = dest_id;
        pbgodp.group = grp;
        return Client.NetWork.SendNetMessage<PBGodPowerMove>(NetOpcodes_C2SEnum.C2S_POWER_MOVE, pbgodp);
    }
    public static bool SendRequestPowerMerge(int ifrom, int ito, int src_id, int dest_id, int grp)
    {
        // Carries the same five values as SendRequestPowerMove, in a different message type under
        // the merge opcode.
        C2SMerge cm = new C2SMerge();
        cm.from = ifrom;
        cm.to = ito;
        cm.src_id = src_id;
        cm.dest_id = dest_id;
        cm.group = grp;
        return Client.NetWork.SendNetMessage<C2SMerge>(NetOpcodes_C2SEnum.C2S_POWER_MERGE, cm);
    }
    #endregion

	// pve
	#region
	public static bool SendPveGetRoomList(int id)
    {
        // id is passed as the list filter; the message holds no other field.
        C2SPveRoomList room = new C2SPveRoomList();
        room.id = id;
        return Client.NetWork.SendNetMessage<C2SPveRoomList>(NetOpcodes_C2SEnum.C2S_PVE_GET_ROOM_LIST, room);
    }

    public static bool SendPveMoreCreateRoom(int sceneId)
    {
        // The new room is tied to the given scene id.
        C2SPveCreateRoom create = new C2SPveCreateRoom();
        create.scene_id = sceneId;
        return Client.NetWork.SendNetMessage<C2SPveCreateRoom>(NetOpcodes_C2SEnum.C2S_PVE_CREATE_ROOM, create);
    }

    public static bool SendPveMoreEnterRoom(int roomId)
    {
        // Enters a multiplayer pve room by id.
        C2SPveEnterRoom enter = new C2SPveEnterRoom();
        enter.room_id = roomId;
        return Client.NetWork.SendNetMessage<C2SPveEnterRoom>(NetOpcodes_C2SEnum.C2S_PVE_ENTER_ROOM, enter);

    }

    public static bool SendPveLeaveRoom(int roomId)
    {
        // The room id goes along with the leave request rather than being inferred by the server.
        C2SPveLeaveRoom leave = new C2SPveLeaveRoom();
        leave.room_id = roomId;
        return Client.NetWork.SendNetMessage<C2SPveLeaveRoom>(NetOpcodes_C2SEnum.C2S_PVE_LEAVE_ROOM, leave);

    }

    public static bool SendPveOperateRoomSeat(int roomId, int seatRoom, int state)
    {
        // The room, seat and state together set one seat's state.
        C2SPveOperateRoomSeat seat = new C2SPveOperateRoomSeat();
        seat.room_id = roomId;
        seat.seat_id = seatRoom;
        seat.state = state;
        return Client.NetWork.SendNetMessage<C2SPveOperateRoomSeat>(NetOpcodes_C2SEnum.C2S_PVE_OPERATE_ROOM_SEAT, seat);

    }

    public static bool SendPveMoreRoomStart(int roomId)
    {
        // Starts the room's game by room id.
        C2SPveRoomStart start = new C2SPveRoomStart();
        start.room_id = roomId;
        return Client.NetWork.SendNetMessage<C2SPveRoomStart>(NetOpcodes_C2SEnum.C2S_PVE_ROOM_START, start);

    }

    public static bool SendPveGameSceneLoaded(int roomId)
    {
        C2SPveGameSceneLoaded loaded = new C2SPveGameSceneLoaded();
        loaded.room_id = roomId;
        // In the tower client state the room-scene-loaded opcode is sent with no body, and the
        // loaded object built above is not used; otherwise the pve message with room_id goes out.
        if (Singleton<Client>.Instance.CurrentState==EClientState.E_CS_Tower)
        {
            return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_LOADED);
        }
        else
            return Client.NetWork.SendNetMessage<C2SPveGameSceneLoaded>(NetOpcodes_C2SEnum.C2S_PVE_GAME_SCENE_LOADED, loaded);

    }

    public static bool SendPveLoadSceneConfig(String sceneName)
    {
        // The scene name is packed into a struct and broadcast to the room under the
        // load-scene-config opcode.
        UsPveLoadSceneConfig sceneconfig = new UsPveLoadSceneConfig();
        sceneconfig.scene_name = sceneName;
        Singleton<Client>.Instance.logfile.WriteLine("SendPveLoadSceneConfig\tscenename:" + sceneName);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_LOAD_SCENE_CONFIG, sceneconfig.StructToBytes());
    }

    public static bool SendPveGameInitScene(int orderId)
    {
        // The order id is the only field and is logged before the send.
        UsPveGameInitScene scene = new UsPveGameInitScene();
        scene.order_id = orderId;
        Singleton<Client>.Instance.logfile.WriteLine("SendPveGameInitScene\torderid:" + orderId);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_GAME_INIT_SCENE, scene.StructToBytes());

    }

    public static bool SendPveBeforeInit(int type, int id, Int64 session, int orderId, Vector3 position, int outType, int dir, float zoom, int nextScene)
    {
        // Copies every argument into the struct, including a zoom value and the next scene; unlike
        // its neighbours this method writes no log line.
        UsPveBeforeInit init = new UsPveBeforeInit();
        init.type = type;
        init.id = id;
        init.session = session;
        init.order_id = orderId;
        init.position = new UsVector
        {
            x = position.x,
            y = position.y,
            z = position.z,
        };
        init.out_type = outType;
        init.dir = dir;
        init.zoom = zoom;
        init.next_scene = nextScene;

        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_BEFORE_INIT, init.StructToBytes());
    }

    public static bool BroadCastPveLeft(Int64 session, int order)
    {
        // Packs the session with its scene order under the set-left opcode; the method name and
        // struct name differ, but this is the payload.
        UsPveSetRange setRange = new UsPveSetRange();
        setRange.session = session;
        setRange.scene_order = order;

        Singleton<Client>.Instance.logfile.WriteLine("BroadCastPveLeft\tsession:" + session + "scene_order:" + order);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_GAME_SET_LEFT, setRange.StructToBytes());
    }

    public static bool SendPveCross(int id, Int64 session, int orderId, Vector3 position, int outType, int dir, float zoom, int count)
    {
        // Carries the same position, type, direction and zoom fields as the before-init message,
        // plus a count.
        UsPveCross cross = new UsPveCross();
        cross.id = id;
        cross.session = session;
        cross.order_id = orderId;
        cross.position = new UsVector
        {
            x = position.x,
            y = position.y,
            z = position.z,
        };
        cross.out_type = outType;
        cross.dir = dir;
        cross.zoom = zoom;
        cross.count = count;

        Singleton<Client>.Instance.logfile.WriteLine("SendPveCross\tsession:" + session
                                            + "scene_order:" + orderId
                                            + "id:" + id
                                            + "type:" + outType);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_CROSS, cross.StructToBytes());
    }

    public static bool SendPveClearCross(int id, Int64 session, Int64 targetSession)
    {
        // Names the clearing id, the acting session and the target session.
        UsPveClearCross clear = new UsPveClearCross();
        clear.id = id;
        clear.session = session;
        clear.target_session = targetSession;

        Singleton<Client>.Instance.logfile.WriteLine("SendPveClearCross\tsession:" + session + "id:" + id + "targetSession:" + targetSession);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_CLEAR_CROSS, clear.StructToBytes());
    }

    public static bool SendPveAddMonster(int bushMonsterIndex,
                                            Int64 session, int modelId,
                                                int orderId, Int64 targetSession,
                                                    Vector3 position, int dir)
    {
        // brush_monster_index takes the bushMonsterIndex argument; the other fields keep their
        // argument names.
        UsPveAddMonster monster = new UsPveAddMonster();
        monster.brush_monster_index = bushMonsterIndex;
        monster.session = session;
        monster.order_id = orderId;
        monster.dir = dir;
        monster.target_session = targetSession;
        monster.model_id = modelId;

        monster.position = new UsVector
        {
            x = position.x,
            y = position.y,
            z = position.z,
        };

        // The log line keeps every id so that a spawn can be traced back to its brush index and
        // target.
        Singleton<Client>.Instance.logfile.WriteLine("SendPveAddMonster\tsession:" + session
                                            + "bushMonsterIndex:" + bushMonsterIndex
                                            + "modelId:" + modelId
                                            + "orderId:" + orderId
                                            + "targetSession:" + targetSession);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_ADD_MONSTER, monster.StructToBytes());

    }

    public static bool SendPveGo(int sceneOrder)
    {
        // scene_order is the only field of the broadcast.
        UsPveGoGo go = new UsPveGoGo();
        go.scene_order = sceneOrder;

        Singleton<Client>.Instance.logfile.WriteLine("SendPveGo\tscene_order:" + sceneOrder);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_GO, go.StructToBytes());

    }

    public static bool SendPveGameSceneOrder(int roomId, int sceneOrder, int sceneId)
    {
        // Unlike the broadcasts around it, this goes to the server as a typed message with room,
        // order and scene ids.
        C2SPveNextOrder next = new C2SPveNextOrder();
        next.room_id = roomId;
        next.order_id = sceneOrder;
        next.scene_id = sceneId;
        return Client.NetWork.SendNetMessage<C2SPveNextOrder>(NetOpcodes_C2SEnum.C2S_PVE_GAME_NEXT_ORDER, next);

    }

    public static bool SendPveEnd(int result, int star, int time, int deathMonster)
    {
        // result, star, time and dead-monster count are all broadcast to the room and logged.
        UsPveEnd end = new UsPveEnd();
        end.result = result;
        end.star = star;
        end.time = time;
        end.death_monster = deathMonster;

        Singleton<Client>.Instance.logfile.WriteLine("SendPveEnd\tresult:" + result
                                            + "star:" + star
                                            + "time:" + time
                                            + "deathMonster:" + deathMonster);
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_END, end.StructToBytes());
    }

    public static bool SendPveGameNextScene(Int64 roleId, int sceneId, UnityEngine.Vector3 position)
    {
        // roleId is stored in the session field, alongside the scene id and the position.
        UsPvePosition pos = new UsPvePosition();
        pos.session = roleId;
        pos.scene_id = sceneId;
        pos.position = new UsVector() { x = position.x, y = position.y, z = position.z };
        Singleton<Client>.Instance.logfile.WriteLine("SendPveGameNextScene\tsession:" + roleId + "sceneId:" + sceneId);

        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_PVE_GAME_POSITION, pos.StructToBytes());
    }

    public static bool SendPvePlayerDead(int roomId)
    {
        // Dead and relive share one message type and opcode; result alone tells them apart.
        C2SPvePlayerDeadOrRelive dead = new C2SPvePlayerDeadOrRelive();
        dead.room_id = roomId;
        dead.result = 0;//死亡
        return Client.NetWork.SendNetMessage<C2SPvePlayerDeadOrRelive>(NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE, dead);

    }

    public static bool SendPvePlayerReliveServer(int roomId)
    {
        // Same message as SendPvePlayerDead except that result differs.
        C2SPvePlayerDeadOrRelive dead = new C2SPvePlayerDeadOrRelive();
        dead.room_id = roomId;
        dead.result = 1;//复活
        return Client.NetWork.SendNetMessage<C2SPvePlayerDeadOrRelive>(NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE, dead);

    }

    public static bool SendPveServerEnd(int result, int roomId, int otherMoney)
    {
        // The result and room id go with the extra money value, stored in the money field.
        C2SPveGameEnd serverend = new C2SPveGameEnd();
        serverend.result = result;
        serverend.room_id = roomId;
		serverend.money = otherMoney;
        return Client.NetWork.SendNetMessage<C2SPveGameEnd>(NetOpcodes_C2SEnum.C2S_PVE_GAME_END, serverend);

    }
    #endregion

    #region constellation

    public static bool SendConstellationGet()
    {
        // Opcode-only request for the constellation data.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CONSTELLATION_GET);
    }

    public static bool SendConstellationOpenStar(int id)
    {
        // id selects the star to open.
        PBInt value = new PBInt();
        value.int_value = id;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CONSTELLATION_OPEN_STAR, value);
    }
    #endregion

    #region 主城
    public static bool SendIncreaseAngelBag()
    {
        // Fixed count of 1, as in the other bag-increase methods, sent under the god-power bag
        // opcode.
        PBInt one = new PBInt();
        one.int_value = 1;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_GODPOWER_BAG, one);
    }

    public static bool SendGotoMap(int id)
    {
        // The map id goes to the server under the city-enter opcode.
        PBInt pbint = new PBInt();
        pbint.int_value = id;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CITY_ENTER, pbint);
    }

    public static bool SendCityHidden(int iFlag)
    {
        PBInt iHidden = new PBInt();
		// When the system config's HidePlayers is on, 1 is sent whatever iFlag is; otherwise iFlag
		// goes out as given. For example, HidePlayers on and iFlag 0 sends 1.
		iHidden.int_value = Singleton<Client>.Instance.systemConfig.HidePlayers ? 1 : iFlag;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CITY_HIDDEN, iHidden);
    }
    #endregion

    public static bool SendBuyStamina()//购买体力
    {
        // Opcode-only purchase request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_STAMINA_BUY);
    }

    public static bool SendAlchemy()//炼金术 点石成金
    {
        // Opcode-only request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ALCHEMY);
    }
    public static bool SendAward(int awardtype)
    {
        // awardtype picks the daily award to draw.
        PBInt pbint = new PBInt();
        pbint.int_value = awardtype;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_DAILY_AWARD_DRAW, pbint);

    }
    public static bool SendHangBegin(int sceneid, int totalcount, int autosell, List<PBCount> monsters)
    {
        // The scene, total count and auto-sell flag are copied first, then the monster list.
        C2SHangBegin c_2shangbegin = new C2SHangBegin();
        c_2shangbegin.scene_id = sceneid;
        c_2shangbegin.total_count = totalcount;
        c_2shangbegin.auto_sell = autosell;
        // Each entry is copied into a new PBCount, so the message does not hold the caller's
        // objects. A null list throws here, before anything is sent.
        foreach (PBCount lpbcount in monsters)
        {
            PBCount temp = new PBCount();
            temp.id = lpbcount.id;
            temp.count = lpbcount.count;
                c_2shangbegin.monster.Add(temp);
        }

        return Client.NetWork.SendNetMessage<C2SHangBegin>(NetOpcodes_C2SEnum.C2S_HANG_BEGIN, c_2shangbegin);

    }
    public static bool SendHangCancel(int sceneid)
    { 
        // Cancel, action, accelerate and relive below each send only the scene id; the opcode
        // alone tells them apart.
        PBInt Pbscenid= new PBInt();
        Pbscenid.int_value= sceneid;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_HANG_CANCEL, Pbscenid);
    }
    public static bool SendHangAction(int sceneid)
    { 
        // Same payload as SendHangCancel under the action opcode.
        PBInt Pbscenid= new PBInt();
        Pbscenid.int_value= sceneid;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_HANG_ACTION,Pbscenid);
    }
    public static bool SendHangAccelerate(int sceneid)
    { 
        // Same payload under the accelerate opcode.
        PBInt Pbscenid= new PBInt();
        Pbscenid.int_value= sceneid;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_HANG_ACCELERATE, Pbscenid);
    }
    public static bool SendSceneRelive(int sceneId)//场景相关 扫荡场景时玩家死了
    { 
        // Same scene-id payload under the scene-relive opcode.
        PBInt Pbscenid= new PBInt();
        Pbscenid.int_value= sceneId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_RELIVE, Pbscenid);
    }

    public static bool SendOfflineAction(List<PBCount> monsters)
    {
        // Builds the offline report from copies of each PBCount, as SendHangBegin does; monsters
        // must not be null.
        C2SHangOffline c_2shangoffline = new C2SHangOffline();
        foreach (PBCount lpbcount in monsters)
        {
            PBCount temp = new PBCount();
            temp.id = lpbcount.id;
            temp.count = lpbcount.count;
                c_2shangoffline.monster.Add(temp);
        }

        return Client.NetWork.SendNetMessage<C2SHangOffline>(NetOpcodes_C2SEnum.C2S_HANG_OFFLINE_ACTION, c_2shangoffline);
        

    }

    public static bool SendSpriteStirp(int spriteid, int spriterace)
    {
        // stirps takes spriterace; the sprite id says which sprite is changed.
        C2SSpriteStirps cs = new C2SSpriteStirps();
        cs.sprite_id = spriteid;
        cs.stirps = spriterace;
        return Client.NetWork.SendNetMessage<C2SSpriteStirps>(NetOpcodes_C2SEnum.C2S_SPRITE_STIRPS, cs);
    }
    public static bool SendSpriteFeed(int spriteid, long itemid)
    {
        // The item to feed is named by its long id; the sprite by its int id.
        C2SSpriteFeed cd = new C2SSpriteFeed();
        cd.sprite_id = spriteid;
        cd.item_id = itemid;
        return Client.NetWork.SendNetMessage<C2SSpriteFeed>(NetOpcodes_C2SEnum.C2S_SPRITE_FEED, cd);
    }
    public static bool SendSpriteAdvance(int spriteid)
    {
        // Uses the same opcode and payload as SendRequstSprite_advance.
        PBInt PBid = new PBInt();
        PBid.int_value = spriteid;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_ADVANCE, PBid);
    }
    public static bool SendSpriteAdvancePro(int spriteid)
    {
        // Same sprite-id payload under the advance-probability opcode.
        PBInt PBid = new PBInt();
        PBid.int_value = spriteid;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_ADVANCE_PROBABILITY, PBid);
    }
    public static bool SendGemMerge(long itemid1, long itemid2)
    {
        // Two ids are appended in argument order; the repeated field allows more, but this method
        // always sends exactly two.
        C2SGemMerge cm = new C2SGemMerge();
        cm.items.Add(itemid1);
        cm.items.Add(itemid2);
        return Client.NetWork.SendNetMessage<C2SGemMerge>(NetOpcodes_C2SEnum.C2S_GEM_MERGE, cm);
    }
    public static bool SendGemEmbed(long equip_itemid, long gem_itemid, int slot)
    {

        // Names the equipment, the gem and the gem slot it goes into.
        C2SGemEmbed C_2sgemembed = new C2SGemEmbed();
        C_2sgemembed.equip_item_id = equip_itemid;
        C_2sgemembed.gem_item_id = gem_itemid;
        C_2sgemembed.gem_slot = slot;
        return Client.NetWork.SendNetMessage<C2SGemEmbed>(NetOpcodes_C2SEnum.C2S_GEM_EMBED, C_2sgemembed);
    }
    public static bool SendGemUnLoad(long equip_itemid, int slot)
    {
        // Only the equipment and gem slot are sent; the gem is found by the server from its slot.
        C2SGemUnload ga = new C2SGemUnload();
        ga.equip_item_id = equip_itemid;
        ga.gem_slot = slot;
        return Client.NetWork.SendNetMessage<C2SGemUnload>(NetOpcodes_C2SEnum.C2S_GEM_UNLOAD, ga);
    }
    public static bool SendGemMakeSlot(long itemid, int slot)
    {
        // item_id and gem_slot pick where a new slot is made.
        C2SGemMakeSlot gmake = new C2SGemMakeSlot();
        gmake.item_id = itemid;
        gmake.gem_slot = slot;
        return Client.NetWork.SendNetMessage<C2SGemMakeSlot>(NetOpcodes_C2SEnum.C2S_GEM_MAKE_SLOT, gmake);
    }

    public static bool SendMonterActive()
    {
        // Opcode-only request, the monitor-alive opcode.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MONITOR_ALIVE);
    }

    public static bool SendRuneEmbed(Int64 equipid, Int64 runeid, int slot)
    {

        // A negative equipment id shows system text E_CT_8018 and returns false without any
        // network call.
        if (equipid < 0)
        {
            Client.ShowSystemText(EClientText.E_CT_8018);
            return false;
        }
        CItem curItem=null;
        // The capacity check looks up the item by the rune manager's CurEqipID, not by the equipid
        // argument; a failed lookup leaves curItem null and skips the check.
        Client.ItemCollector.FindItem(Client.RuneMgr.CurEqipID, out curItem);
        // When the found item already has six or more rune slots, text E_CT_8020 is shown and
        // nothing is sent; with five slots the request goes ahead.
        if (curItem!=null&&curItem.Rune_slots!=null&&curItem.Rune_slots.Count >= 6)
        {
            Client.ShowSystemText(EClientText.E_CT_8020);
            return false;
        }
        // Reached only after both checks pass; the message names the equipment, the rune and the
        // target slot.
        C2SRuneEmbed er = new C2SRuneEmbed();
        er.equip_item_id = equipid;
        er.rune_item_id = runeid; 
        er.rune_slot = slot;
        return Client.NetWork.SendNetMessage<C2SRuneEmbed>(NetOpcodes_C2SEnum.C2S_RUNE_EMBED, er);
    }
    public static bool SendRuneUnLoad(Int64 equipid, int runeslot, int bag)
    {
        // rune_slot is where the rune leaves, bag_slot where it goes.
        C2SRuneUnload unload = new C2SRuneUnload();
        unload.equip_item_id = equipid;
        unload.rune_slot = runeslot;
        unload.bag_slot = bag;
        return Client.NetWork.SendNetMessage<C2SRuneUnload>(NetOpcodes_C2SEnum.C2S_RUNE_UNLOAD, unload);

    }
    public static bool SendRuneOpenAttr(long equip_item_id, int rune_slot,int type)
    {
        // item_id takes the equipment id; rune_slot and type select the attribute to open.
        C2SRuneOpenAttr open = new C2SRuneOpenAttr();
        open.item_id = equip_item_id;
        open.rune_slot = rune_slot;
        open.type = type;
        return Client.NetWork.SendNetMessage<C2SRuneOpenAttr>(NetOpcodes_C2SEnum.C2S_RUNE_OPEN_ATTR, open);
    }
    public static bool SendRuneLockAttr(long equip_item_id, int rune_slot, int attr_id, int lock_flag,int type)
    {
        // attr_id and lock_flag select the attribute and its lock state; type is copied last.
        C2SRuneLockAttr loc = new C2SRuneLockAttr();
        loc.item_id = equip_item_id;
        loc.rune_slot = rune_slot;
        loc.attr_id = attr_id;
        loc.lock_flag = lock_flag;
		loc.type = type;
        return Client.NetWork.SendNetMessage<C2SRuneLockAttr>(NetOpcodes_C2SEnum.C2S_RUNE_LOCK_ATTR, loc);
    }
    public static bool SendRuneFreshAttr(long equip_item_id, int rune_slot, int type, int advwanced)
    {
        // advanced takes the advwanced argument, next to the slot and type codes.
        C2SRuneRefreshAttr re = new C2SRuneRefreshAttr();
        re.item_id = equip_item_id;
        re.rune_slot = rune_slot;
        re.type = type;
        re.advanced = advwanced;
        return Client.NetWork.SendNetMessage<C2SRuneRefreshAttr>(NetOpcodes_C2SEnum.C2S_RUNE_FRESH_ATTR, re);

    }
    public static bool SendRuneHeritage(long equip_item_id, int slot,long itemid)
    {
        // Names the equipment, the rune slot and the item that supplies the inheritance.
        C2SRuneInherit inh=new C2SRuneInherit();
        inh.equip_item_id=equip_item_id;
        inh.rune_slot = slot;
        inh.item_id = itemid;
        return Client.NetWork.SendNetMessage<C2SRuneInherit>(NetOpcodes_C2SEnum.C2S_RUNE_INHERIT, inh);
    }

    public static bool SendSkillEquip(Int32 skillId)
    {
        // Equip sends a skill id, while SendSkillUnload sends a position; both use PBInt.
        PBInt pb = new PBInt();
        pb.int_value = skillId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_EQUIP, pb);
    }
    public static bool SendSkillUnload(Int32 skillPos)
    {
        // The int here is a position in the skill bar, not a skill id.
        PBInt pb = new PBInt();
        pb.int_value = skillPos;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_UNLOAD, pb);
    }
    public static bool SendGenSpriteSkill(Int32 index)
    {
        // index picks which sprite skill to generate.
        PBInt pb = new PBInt();
        pb.int_value = index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SPRITE_SKILL_GEN, pb);
    }

    //VIP奖励 vip礼包
    public static bool SendAwardVipGain(int vipLevel)
    {
        // The VIP level selects the gift to claim; it is sent as given.
        PBInt pb = new PBInt();
        pb.int_value = vipLevel;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_VIP_GAIN, pb);
    }

    #region 好友

    public static bool SendGetFriendList()
    {
        // Once the friend list has been loaded, the cached copy is shown through DoSetFriendList
        // and true is returned with no request.
        if (Client.FriendList.Inited)
        {
            Client.DoSetFriendList();
            return true;
        }
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_FRIEND_LIST);
    }
    public static bool SendAddFriend(Int64 RoleID)
    {
        // Adds by role id under C2S_FRIEND_ADD; the name overload below uses its own opcode.
        PBLong pb = new PBLong();
        pb.long_value = RoleID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_FRIEND_ADD, pb);
    }
    public static bool SendAddFriend(String RoleName)
    {
        // Adds by name through the PBString wrapper under C2S_FRIEND_ADD_NAME.
        PBString pb = new PBString();
        pb.str_value = RoleName;
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_FRIEND_ADD_NAME, pb);
    }
    public static bool SendRemoveFriend(Int64 RoleID)
    {
        // Removes by role id in a PBLong.
        PBLong pb = new PBLong();
        pb.long_value = RoleID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_FRIEND_REMOVE, pb);
    }
    public static bool SendRemoveFriend(String RoleName)
    {
        // This overload puts the name in a PBString and sends it under the same C2S_FRIEND_REMOVE
        // opcode as the id overload.
        PBString pb = new PBString();
        pb.str_value = RoleName;
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_FRIEND_REMOVE, pb);
    }
    public static bool SendShowFriendDetials(Int64 RoleID)
    {
        // Requests one friend's details by role id.
        PBLong pb = new PBLong();
        pb.long_value = RoleID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_FRIEND_ATTR, pb);
    }
    #endregion
    #region 帮派
    //进入商店
    public static bool SendGangShopDateGet()
    {
        // Opcode-only request for the gang shop data.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_SHOP_DATA_GET);
    }
    //兑换道具
    public static bool SendGangShopChange(int index)
    {
        // Logs a fixed label, then sends the item index in a PBInt.
        Debug.Log("SendGangShopChange" );
        PBInt pb = new PBInt();
        pb.int_value = index;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_SHOP_CHARGE, pb);
    }
    //进入帮派
    public static bool SendEnterGang()
    {
        // With both the current gang and its member list cached, DoGangGet refreshes from them and
        // true is returned without a request.
        if (Client.gangManager.CurGang != null && Client.gangManager.CurGangMembers != null)
        {
            Client.DoGangGet();
            return true;
        }
        Debug.Log("enter gang!!!!!!!!!!!!");
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_ENTER); 
    }
    //创建
    public static bool SendCreateGang(String name)
    {
        PBString pb = new PBString();
        // The text sent is the name, the marker "$@concat@$", localized text 8431, a space and
        // localized text 9007, all joined into one string. Changing the marker or the order
        // changes what the server receives.
        pb.str_value =
         name
        + "$@concat@$"
        + CDataMgr.GetText(8431)
        + " "
        + CDataMgr.GetText(9007)
        ;
        Debug.Log("send create gang!!!!!!!!!!!!name:" + name);
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_GANG_CREATE, pb);
    }
    //获得成员
    public static bool SendGetGangMemberList(Int64 gangid)
    {
        // A cached member list is shown through DoGangMemberList, and gangid is then not sent at
        // all.
        if (Client.gangManager.CurGangMembers != null)
        {
            Client.DoGangMemberList();
            return true;
        }
        PBLong pb = new PBLong();
        pb.long_value = gangid;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_GET_MEMBER_DATA, pb);
    }
    //解散
    public static bool SendGangDisBand()
    {
        // Opcode-only request to disband the gang.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_DISBAND);
    }
    //退出
    public static bool SendGangQuit()
    {
        // Opcode-only request to leave the gang.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_QUIT);
    }
    //申请
    public static bool SendGangApply(Int64 gangid)
    {
        // The gang to apply to is named by its id.
        PBLong pb = new PBLong();
        pb.long_value = gangid;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_APPLY, pb);
    }
    //任命
    public static bool SendGangApoint(C2SGangAppoint app)
    {
        // The caller builds the C2SGangAppoint; it is sent as given.
        Debug.Log("send appoint!");
        return Client.NetWork.SendNetMessage<C2SGangAppoint>(NetOpcodes_C2SEnum.C2S_GANG_APPOINT, app);
    }
    //修改简介
    public static bool SendGangChangeIntro(String intro)
    {
        // The new text goes in a PBString with no length check here.
        PBString pb = new PBString();
        pb.str_value = intro;
        Debug.Log("intro Chaneg");
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_GANG_INTRO_MODIFY, pb);
    }
    //捐赠
    public static bool SendGangDonate(int amount, int type)
    {
        Debug.Log("send Contribute$$$");
        PBGangDonate pb = new PBGangDonate();
        // gang_id and role_id are read from the current gang and the client role at call time, so
        // CurGang must not be null when this is called.
        pb.gang_id = Client.gangManager.CurGang.gang_id;
        pb.role_id = Client.ClientRole.role_id;
        pb.amount = amount;
        pb.type = type;
        return Client.NetWork.SendNetMessage<PBGangDonate>(NetOpcodes_C2SEnum.C2S_GANG_DONATE, pb);
    }
    //转让
    public static bool SendGangGiveUp(Int64 newMasterid)
    {
        // The new leader's role id is the only field.
        PBLong pb = new PBLong();
        pb.long_value = newMasterid;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_CHANGE_LEADER, pb);
    }
    //升级
    public static bool SendGangLevelUp()
    {
        // Opcode-only request to raise the gang level.
        Debug.Log("send Level Up");
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_LEVELUP);
    }
    //捐赠列表
    public static bool SendGangDonateList()
    {
        // Without loaded gang info the method returns false and sends nothing; the same guard
        // opens the prayer, building, upgrade and apply-list methods.
        if (!Client.gangManager.HaveInitCurGangInfo)
        {
            return false;
        }

        // Once the donate list is cached, it is refreshed locally and true is returned with no
        // request.
        if (Client.gangManager.HaveInitCurGangDonateList)
        {
            Client.DoGangRefreshDonateList();
            return true;
        }

        Debug.Log("send Contribute  List");
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_DONATE_LIST);
    }
    //祈福
    public static bool SendGangPray()
    {
        // Opcode-only request to pray.
        Debug.Log("send Pray");
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_PRAY);
    }
    //祈福列表
    public static bool SendGangPrayList()
    {
        if (!Client.gangManager.HaveInitCurGangInfo)
        {
            return false;
        }
        // A cached prayer list is shown through DoRefreshPrayList instead of being fetched again.
        if (Client.gangManager.HaveInitCurGangPrayList)
        {
            Client.DoRefreshPrayList();
            return true;
        }
        Debug.Log("Pray List");
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_PRAY_LIST);
    }
    //拿到帮派建筑数据
    public static bool SendGangBuildingList()
    {
        if (!Client.gangManager.HaveInitCurGangInfo)
        {
            return false;
        }

        // A cached building list is refreshed locally; otherwise the base data is requested.
        if (Client.gangManager.HaveInitCurBuildingList)
        {
            Client.DoRefreshGangBuildingList();
            return true;
        }
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BUILD_GET_BASE_DATA);
    }
    //帮派建筑升级
    public static bool SendGangBuildingUpgrade(int buildingCategory)
    {
        if (!Client.gangManager.HaveInitCurGangInfo)
        {
            return false;
        }
        // Unlike the list methods, there is no cache path here: after the guard the building
        // category is always sent.
        PBInt pb = new PBInt();
        pb.int_value = buildingCategory;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BUILD_UPGRADE_BUILDING, pb);
    }
    //帮派技能升级
    public static bool SendGangSkillUpgrade(int gangSkillId)
    {
        if (!Client.gangManager.HaveInitCurGangInfo)
        {
            return false;
        }
        // Same guard as the building upgrade, then the gang skill id is sent.
        PBInt pb = new PBInt();
        pb.int_value = gangSkillId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BUILD_UPGRADE_SKILL, pb);
    }
    public static bool SendGangApplyList()
    {
        if (!Client.gangManager.HaveInitCurGangInfo)
        {
            return false;
        }

        // The caller's own member record must exist, or the request is dropped.
        if (Client.gangManager.Me == null)
        {
            return false;
        }
        // A gang_position below 8 returns false without a request: position 7 is refused, 8 goes
        // ahead.
        if (Client.gangManager.Me.gang_position < 8)
        {
            return false;
        }
        // The cached message list is cleared before the request, so the reply fills it again
        // instead of adding to stale entries.
        Client.gangManager.GangMessageList = null;
        Debug.Log("send get apply list");
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_APPLY_LIST);
    }
    //审批
    public static bool SendGangApprove(Int64 memberRoleId )
    {
        Debug.Log("send  aaappppppprove");
        // Approve, reject and dismiss each send just the member's role id; only the opcode
        // differs.
        PBLong pb = new PBLong();
        pb.long_value = memberRoleId;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_APPROVE, pb);
    }
    //拒绝
    public static bool SendReject(Int64 memberRoleId )
    {
        // Rejects the applicant named by role id.
        PBLong pb = new PBLong();
        pb.long_value = memberRoleId;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_REJECT, pb);
    }
    //解雇
    public static bool SendDismiss(Int64 memberRoleId)
    {
        // Dismisses the member named by role id.
        PBLong pb = new PBLong();
        pb.long_value = memberRoleId;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_DISMISS, pb);
    }
    //请求列表
    public static bool SendGangGetList(int index)
    {
        Debug.Log("send get gang list");
        PBInt pb = new PBInt();
        // The int is the page number of the gang list.
        pb.int_value = index;//多少页
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_LIST, pb);
    }
    #endregion
    #region 排行榜
    public static bool SendGetRank()
    {
        // Opcode-only request for the rank data under the arena-rank opcode.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_GET_RANK);
    }
    #endregion

    #region tower
    public static bool SendGetRoomList(int id)
    {
        // The tower room methods all set room_type to 3; dest_id carries the id argument here.
        C2SRooomList c_2srooomlist = new C2SRooomList();
        c_2srooomlist.dest_id = id;
        c_2srooomlist.room_type = 3;
        return Client.NetWork.SendNetMessage<C2SRooomList>(NetOpcodes_C2SEnum.C2S_ROOOM_LIST, c_2srooomlist);

    }
    public static bool SendCreateRoom(int sceneId)
    {
        // dest_id is read from TowerMgr.TowerEnterID, not from the sceneId argument, and room_name
        // is set to string.Empty.
        C2SRooomCreate  create = new C2SRooomCreate();
        create.room_name = string.Empty;
        create.room_type = 3;
        create.dest_id = Client.TowerMgr.TowerEnterID;
        return Client.NetWork.SendNetMessage<C2SRooomCreate>(NetOpcodes_C2SEnum.C2S_ROOOM_CREATE, create);

    }
    public static bool SendEnterRoom(int roomId)
    {
        // Enters a tower room by id, with the same room_type 3.
        C2SRooomEnter c_2srooomenter = new C2SRooomEnter();
        c_2srooomenter.room_id = roomId;
        c_2srooomenter.room_type =3;
        return Client.NetWork.SendNetMessage<C2SRooomEnter>(NetOpcodes_C2SEnum.C2S_ROOOM_ENTER, c_2srooomenter);

    }
    public static bool SendLeaveRoom()
    {
        // Opcode-only request to leave the tower room.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_QUIT);
    }
    public static bool SendKickPlayer(Int64 playerid)
    {
        // The player to remove is named by id in a PBLong.
        PBLong pb = new PBLong();
        pb.long_value = playerid;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_ROOOM_KICK_PLAYER, pb);
    }
    public static bool SendRoomReady(int flag)
    {
        // A flag of 0 sends unready and 1 sends ready; any other value reaches return false below
        // with nothing sent, for example flag 2.
        switch (flag)
        {
            case 0:
                return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_UNREADY);
            case 1:
                return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_READY);
        }
        return false;
    }
    public static bool SendFastEnter()
    {
        // Fast enter reuses the enter message, with room_id taken from TowerMgr.TowerEnterID
        // rather than from an argument.
        C2SRooomEnter c_2srooomenter = new C2SRooomEnter();
        c_2srooomenter.room_id = Client.TowerMgr.TowerEnterID;
        c_2srooomenter.room_type = 3;
        return Client.NetWork.SendNetMessage<C2SRooomEnter>(NetOpcodes_C2SEnum.C2S_ROOOM_FAST_ENTER, c_2srooomenter);
    }
    #endregion

	//Franchise Award
	#region
	public static bool SendAwardFranchiseGain()
	{
		PBInt pbint =  new PBInt();
		// The VIP level is read from VipMgr at call time, so the claim matches the player's
		// current level.
		pbint.int_value = Client.VipMgr.Vip.Level;
		return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_FRANCHISE_GAIN, pbint);
	}
	#endregion

    public static bool SendActivityEnterScene(int activityid,int sceneid)
    {
        // Names both the activity and the scene within it.
        C2SActivityEnterScene c_2sactivityenterscene = new C2SActivityEnterScene();
        c_2sactivityenterscene.activity_id = activityid;
        c_2sactivityenterscene.scene_id = sceneid;
        return Client.NetWork.SendNetMessage<C2SActivityEnterScene>(NetOpcodes_C2SEnum.C2S_ACTIVITY_ENTER_SCENE, c_2sactivityenterscene);
    }


    public static bool SendActivityQuitScene(int scendid, int ispass)
    {
        // is_pass reports the outcome along with the scene id.
        C2SActivityOutScene c_2sactivityoutscene = new C2SActivityOutScene();
        c_2sactivityoutscene.scene_id = scendid;
        c_2sactivityoutscene.is_pass = ispass;
        return Client.NetWork.SendNetMessage<C2SActivityOutScene>(NetOpcodes_C2SEnum.C2S_ACTIVITY_OUT_SCENE, c_2sactivityoutscene);
    }
    public static bool SendRoomSeatOpearter(int SeatID, int state)
    {
        // Sets a seat's state through the Rooom message family, without a room id.
        C2SRooomOperateSeat ropr = new C2SRooomOperateSeat();
        ropr.seat_id = SeatID;
        ropr.state = state;
        return Client.NetWork.SendNetMessage<C2SRooomOperateSeat>(NetOpcodes_C2SEnum.C2S_ROOOM_OPERATE_SEAT, ropr);
    }

    public static bool SendBuySceneDayCount(int sceneID)
    {
        // The scene id says which scene's daily count is bought.
        PBInt pBIn = new PBInt();
        pBIn.int_value = sceneID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_ADD_DAY_COUNT, pBIn);

    }

    public static bool SendEquipCraftDirect(Int64 craftId, Int64 itemId)
    {
        // equip_id takes the itemId argument, next to the craft id.
        C2SEquipCraftDirect c_2sequipcraftdirect = new C2SEquipCraftDirect();
        c_2sequipcraftdirect.craft_id = craftId;
        c_2sequipcraftdirect.equip_id = itemId;
        return Client.NetWork.SendNetMessage<C2SEquipCraftDirect>(NetOpcodes_C2SEnum.C2S_EQUIP_CRAFT_DIRECT, c_2sequipcraftdirect);
    }

    public static bool SendPlayerDead(int sceneid)
    {
        // Reports a player death in a scene by scene id, separate from the pve and pvp death
        // messages above.
        PBInt pi = new PBInt();
        pi.int_value = sceneid;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_PLAYER_DEAD, pi);
    }

	public static bool SendPlayBoult()
    {
        // Opcode-only request to play on the map.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP);
    }

	public static bool SendBuyBoatHp()
    {
        // Opcode-only paid request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_PAY);
    }

	public static bool SendRefreshGangShop()
    {
        // Opcode-only request to refresh the gang shop.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_SHOP_DIAMOND_FLUSH);
    }

    public static bool SendStoreHouseRecovery()
    {
        // Opcode-only notify.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_RECOVERY_NOTIFY);
    }

    public static bool SendChangePassword(string  oldPwd,string newPwd, Int64  roleId)
    {
        // user_id is filled from the roleId argument; both passwords are sent as given, without
        // the hashing SendBindPassport applies.
        C2SChgPwd chg = new C2SChgPwd();
        chg.old_pwd = oldPwd;
        chg.new_pwd = newPwd;
        chg.user_id = roleId;

        return Client.NetWork.SendNetMessage<C2SChgPwd>(NetOpcodes_C2SEnum.C2S_CHANGE_PWD, chg);
    }
	//get compensation
	#region
	public static bool SendCompensationQuery()
    {
        // Opcode-only request listing available compensation.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_COMPENSATION_QUERY);
    }
    public static bool SendCompensationGain(Int64 activityId, string itemCode, int itemNum)
    {
        // The activity id, item code and amount identify one compensation item to claim.
        PBUserItemMinus uItemMinus = new PBUserItemMinus();
        uItemMinus.activity_id = activityId;
        uItemMinus.item_code = itemCode;
        uItemMinus.item_num = itemNum;
        return Client.NetWork.SendNetMessage<PBUserItemMinus>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_COMPENSATION_GAIN, uItemMinus);
    }
	#endregion

	//charge
	#region
	public static bool SendChargeAwardQuery()
    {
        // Opcode-only request for charge awards.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_CHARGE_AWARD_QUERY);
    }
    public static bool SendChargeAwardGain(Int64 activityId, string itemCode, int itemNum)
    {
        // Same PBUserItemMinus shape as SendCompensationGain, sent under the charge-award opcode.
        PBUserItemMinus uItemMinus = new PBUserItemMinus();
        uItemMinus.activity_id = activityId;
        uItemMinus.item_code = itemCode;
        uItemMinus.item_num = itemNum;
        return Client.NetWork.SendNetMessage<PBUserItemMinus>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_CHARGE_AWARD_GAIN, uItemMinus);
    }
	#endregion

	public static bool SendBankBalance()
	{
		// Opcode-only balance request.
		return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_BANK_BALANCE);
	}

	public static bool SendBankDraw(int itemNumber)
    {
        // DoBankDraw runs on the client before the request is sent, so local handling happens even
        // if the send then fails.
        Client.DoBankDraw();
        PBInt pBInt = new PBInt();
        pBInt.int_value = itemNumber;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_BANK_DRAW, pBInt);
    }


    public static bool SendGetRandomName()
    {
        // Opcode-only request for a random role name.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GET_RANDOM_ROLE);
    }


    public static bool SendAutherStartBatch()
    {
        // Start and end batch are separate opcode-only requests meant to bracket a batch.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_START_BATCH);
    }

    public static bool SendAutherEndBatch()
    {
        // Ends the batch opened by SendAutherStartBatch.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_END_BATCH);
    }

	public static bool SendGetAutherAwardLog()
	{
		// Opcode-only request for the award log.
		return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_LIST_AWARD);
	}

	public static bool SendGetAutherSumAwardLog()
	{
		// Opcode-only request for the summed award log.
		return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_COUNT_AWARD);
	}


    public static bool SendVipSingleStart()
    {
        // Opcode-only request for a single run.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SLOT_SINGLE_OPER);
    }

	public static bool SendGetTigerLog()
	{
		// Opcode-only request for the award list.
		return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SLOT_AWARD_LIST);
	}

    #region 帮派战
    public static bool SendGangBattlePvpStart(List<Int64> players)
    {
        // Each role id is added to the repeated field in list order; players must not be null.
        C2SGangBattlePvpStart c_2sgangbattlepvpstart = new C2SGangBattlePvpStart();
        foreach (Int64 player in players)
        {
            c_2sgangbattlepvpstart.roles.Add(player);
        }
        return Client.NetWork.SendNetMessage<C2SGangBattlePvpStart>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PVP_START, c_2sgangbattlepvpstart);
    }

    /// <summary>
    /// 兑换活力
    /// </summary>
    public static bool SendPowerExchange(int powerID)
    {
        // The id picks the exchange option; it is sent unchecked.
        PBInt powerexchange = new PBInt();
        powerexchange.int_value = powerID;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_EXCHANGE, powerexchange);
    }

    /// <summary>
    /// 进帮派战
    /// </summary>
    public static bool SendGangBattleEnter(int gang)
    {
        // The int argument goes in a PBInt under the gang battle enter opcode.
        PBInt pg=new PBInt();
        pg.int_value=gang;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_ENTER,pg);
    }

    /// <summary>
    /// 退出帮战
    /// </summary>
    public static bool SendGangBattleQuit()
    {
        // Opcode-only request to leave the gang battle.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_QUIT);
    }

    /// <summary>
    /// 骷髅状态改变
    /// </summary>
    public static bool SendGangBattleState(ENUM_PLAYER_STATE stat)
    {
        PBInt pinit=new PBInt();
        // The enum is sent as its int value, so the enum's numbering must match the server's.
        pinit.int_value=(int)stat;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_STATE, pinit);
    }

    public static bool SendGangBattleLife(Int64 life)
    {
        // The life value goes as a long, unchanged.
        PBLong plive = new PBLong();
        plive.long_value = life;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_LIFE, plive);
    }

    /// <summary>
    /// 请求所有成员
    /// </summary>
    public static bool SendGangBattlePlayerList()
    {
        // Opcode-only request for the battle's player list.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_LIST);
    }

    /// <summary>
    /// 踢人
    /// </summary>
    public static bool SendGangBattleKillPlayer(Int64 roleid)
    {
        // The role id of the player to kick is sent in a PBLong.
        PBLong pb = new PBLong();
        pb.long_value = roleid;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_KICKOFF_PLAYER, pb);
    }
    #endregion

    #region CDKey
    public static bool SendAwardSerialCodeGain(string code)
    {
        // The code is sent exactly as entered, with no trimming or case change.
        PBString pb = new PBString();
        pb.str_value = code;
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_SERIALCODE_AWARD_GAIN, pb);
    }
    #endregion


    #region soul

    public static bool SendSoulEquip(Int64 itemID)
    {
        // Equips the soul item named by its id.
        PBLong pb = new PBLong();
        pb.long_value = itemID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_SOUL_EQUIP, pb);
    }

    public static bool SendSoulDelete(Int64 itemID)
    {
        // Deleting the currently equipped soul first resets CurEquipItemID to 0 and calls
        // DoEquipGhost(false), so local state changes before the server answers.
        if (itemID == Client.GhostMar.CurEquipItemID)
        {
            Client.GhostMar.CurEquipItemID = 0;
            Client.DoEquipGhost(false);
        }

        PBLong pb = new PBLong();
        pb.long_value = itemID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_SOUL_DELETE, pb);
    }

    public static bool SendSoulMerge(List<Int64> itemIDs)
    {
        C2SSoulMerge cSoulMerge = new C2SSoulMerge();
        // l refers to the message's own list, so adding to it fills merge_souls directly; ids go
        // in the caller's order.
        List<Int64> l = cSoulMerge.merge_souls;
        foreach (Int64 itemID in itemIDs)
        {
            l.Add(itemID);
        }

        return Client.NetWork.SendNetMessage<C2SSoulMerge>(NetOpcodes_C2SEnum.C2S_SOUL_MERGE, cSoulMerge);
    }

    public static bool SendSoulRefresh()
    {
        // Opcode-only refresh request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_REFRESH);
    }

    public static bool SendGetSoulContract()
    {
        // Opcode-only request for the contract data.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_GET_CONTRACT);
    }


    public static bool SendSoulEject(int pos)
    {
        // pos names the position to eject.
        PBInt pb = new PBInt();
        pb.int_value = pos;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SOUL_EJECT, pb);
    }

    public static bool SendSoulDraw()
    {
        // Opcode-only draw request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_DRAW);
    }

    public static bool SendSoulChallenge()
    {
        // Opcode-only start; SendSoulChallengeEnd reports the result.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_CHALLENGE_BEGIN);
    }

    public static bool SendSoulChallengeEnd(int win)
    {
        // success takes the win argument as an int.
        C2SSoulChallengeEnd end = new C2SSoulChallengeEnd();
        end.success = win;
        return Client.NetWork.SendNetMessage<C2SSoulChallengeEnd>(NetOpcodes_C2SEnum.C2S_SOUL_CHALLENGE_END, end);
    }
    #endregion

    public static bool SendGetServerTimeStamp()
    {
        // Opcode-only request, separate from SendGetServerTime, which sends a time value.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GET_SERVER_TIMESTAMP);
    }

    #region  好友邀请
    //初始化所有的好友
    public static bool SendKakaoInviteInit()
    {
        // Opcode-only request that starts the invite data.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SNS_INIT);
    }
    //邀请记录
    public static bool SendKakaoInviteRecord(Int64 friID)
    {
        // The friend's id in a PBLong records one invite.
        PBLong pb = new PBLong();
        pb.long_value = friID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_SNS_SEND, pb);
    }
    #endregion

    //清空所有数据重新创建
    public static bool SendClearRole()
    {
        // Opcode-only request; the server does the clearing.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CLEAR_ROLE);
    }

    #region 送礼
    public static bool GiftShopBuyItem(int itemID, int itemCount, Int64 friendID)
    {
        // The item, count and receiving role id are copied from the arguments; role_id is the
        // friend who gets the gift.
        C2SGiftShopBuyItem c_2sgiftshopbuyitem = new C2SGiftShopBuyItem();
        c_2sgiftshopbuyitem.count = itemCount;
        c_2sgiftshopbuyitem.item_id = itemID;
        c_2sgiftshopbuyitem.role_id = friendID;
        return Client.NetWork.SendNetMessage<C2SGiftShopBuyItem>(NetOpcodes_C2SEnum.C2S_GIFTSHOP_BUY_ITEM, c_2sgiftshopbuyitem);
    }
    #endregion
} 
