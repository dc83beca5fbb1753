using System;
using System.Collections.Generic;
using System.IO;

namespace GEM_NET_LIB
{
    /// <summary>
    /// Turns each message from the server into what the client does with it: the Client.Do* raiser
    /// or Client.Pvp event for it, and the client state that those handlers read.
    /// </summary>
    public partial class CClientHandleMessage
    {
        private readonly Dictionary<int, Action<byte[]>> m_Handlers = new Dictionary<int, Action<byte[]>>();

        public CClientHandleMessage()
        {
            RegisterAccount();
            RegisterPlay();
            RegisterGrowth();
            RegisterSocial();
        }

        // Each part registers the messages of its jobs, in the file named after it.
        partial void RegisterAccount();
        partial void RegisterPlay();
        partial void RegisterGrowth();
        partial void RegisterSocial();

        private void On<T>(int opcode, Action<T> handle)
        {
            m_Handlers[opcode] = delegate(byte[] body) { handle(ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body))); };
        }

        private void OnEmpty(int opcode, Action handle)
        {
            m_Handlers[opcode] = delegate(byte[] body) { handle(); };
        }

        public virtual void OnConnected()
        {
            Client.DoConnectServerOk();
        }

        public virtual void HandleMessage(int opcode, byte[] body)
        {
            Action<byte[]> handle;
            if (m_Handlers.TryGetValue(opcode, out handle))
            {
                handle(body);
            }
            else
            {
                UnityEngine.Debug.LogWarning("no handler for message " + opcode);
            }
        }
    }
}
