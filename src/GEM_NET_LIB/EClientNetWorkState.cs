using System;

namespace GEM_NET_LIB
{
    /// <summary>
    /// What happened to the connection; the client's listener reads these.
    /// </summary>
    public enum EClientNetWorkState
    {
        E_CNWS_ON_CONNECTED = 0,
        E_CNWS_ON_DISCONNECTED = 1,
        E_CNWS_ON_CONNECTED_FAILED = 2,
    }

    public delegate void dNetWorkStateCallBack(EClientNetWorkState a_eState, string ip, UInt16 port);
}
