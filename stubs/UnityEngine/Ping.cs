// Stand-in for the Unity engine's Ping: an ICMP echo to the address in the background; time in ms, -1 if unanswered.
using System.Net;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Ping : YieldInstruction
    {
        volatile bool m_Done;
        int m_Time = -1;

        public Ping(string address)
        {
            Task.Run(delegate
            {
                try
                {
                    IPAddress ip;
                    // Only this machine is ever asked (the stand-in network is loopback only).
                    if (address == "localhost")
                        ip = IPAddress.Loopback;
                    else if (!IPAddress.TryParse(address, out ip))
                        ip = null;
                    if (ip != null && IPAddress.IsLoopback(ip))
                    {
                        using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                        {
                            System.Net.NetworkInformation.PingReply reply = p.Send(ip, 1000);
                            if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                                m_Time = (int)reply.RoundtripTime;
                        }
                    }
                }
                catch (System.Exception)
                {
                    m_Time = -1;
                }
                finally
                {
                    m_Done = true;
                }
            });
        }

        internal override bool KeepWaiting { get { return !m_Done; } }

        public bool isDone { get { return m_Done; } }
        public int time { get { return m_Done ? m_Time : -1; } }
    }
}
