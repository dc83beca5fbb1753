/*
 * Plain holder, owned by GangManager, for the current guild's cached record, members, join
 * requests, donation and prayer records and buildings.
 */
using net_protocol;

public class Gang_Client
{
    //=============包含了Gang信息===============
    public PBGang myGang;
    //每个成员
    public S2CGangMemberList myGangMembers;
    //请求留言列表
    public S2CGangMemberList MessageList;
    //捐赠记录
    public S2CGangDonateList DonateList;
    //祈祷记录
    public S2CGangPrayList PrayList;
    //建筑list
    public S2CGangBuildingInitData BuildingList;
}
