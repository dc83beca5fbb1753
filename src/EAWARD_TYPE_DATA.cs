namespace Games.GlobeDefine
{
    /// <summary>
    /// Award kinds sent with CClientSendMessage.SendAward; 3 is the one PvPAwardUI sends by number.
    /// </summary>
    public enum EAWARD_TYPE_DATA
    {
        EAT_PVP_RANK = 4,
    }
}
