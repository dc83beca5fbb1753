/// <summary>
/// Values of gameDefine's ClientPublishType (GameDefine.m_ClientPublishType). A CPT_BT build asks
/// for a gift code with the plain user/code address; every other build signs the request.
/// </summary>
public class CLIENT_PUBLISH_TYPE
{
    public const int CPT_BT = 1;
}
