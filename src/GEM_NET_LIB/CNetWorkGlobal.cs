/*
 * Keeps one TCP connection to a game server: sends go out on the caller's thread as framed
 * messages, and a background thread reads frames back. Connect and the reader thread put received
 * frames and connection-state changes into two queues that share one lock. Update, called from the
 * game loop, drains both queues and dispatches to the registered handler and state listener.
 * Connect must succeed before any send can work. Register the handler and listener before calling
 * Update, because Update drops whatever it dequeues when no receiver is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace GEM_NET_LIB
{
    /// <summary>
    /// The game's TCP connection. Every message on the wire, both ways, is one frame:
    /// a 4-byte little-endian length of what follows, a 4-byte little-endian opcode, then the
    /// protobuf-net body. A raw room broadcast (SendNetMessage with c2s, s2c and bytes) carries the
    /// 4-byte s2c opcode before the raw bytes in its body.
    /// Frames are read on a background thread and handed to the handler in Update, on the game's thread.
    /// </summary>
    public class CNetWorkGlobal
    {
        /// <summary>
        /// The live client, or null when not connected. Receive compares its own client against
        /// this field to tell a remote drop from a local DisConnect.
        /// </summary>
        private TcpClient m_Client;
        private NetworkStream m_Stream;
        private string m_Ip = string.Empty;
        private ushort m_Port;
        private CClientHandleMessage m_Handler;
        private dNetWorkStateCallBack m_StateListener;
        /// <summary>
        /// Holds (opcode, body) pairs read by the background thread until Update takes them. It is
        /// guarded by m_Lock together with m_States.
        /// </summary>
        private readonly Queue<KeyValuePair<int, byte[]>> m_Received = new Queue<KeyValuePair<int, byte[]>>();
        /// <summary>
        /// Holds connection states pushed by Connect and Receive until Update drains them.
        /// </summary>
        private readonly Queue<EClientNetWorkState> m_States = new Queue<EClientNetWorkState>();
        private readonly object m_Lock = new object();

        public void RegisterHandleMessageClient(CClientHandleMessage handler)
        {
            m_Handler = handler;
        }

        public void RegisterNetWorkStateLister(dNetWorkStateCallBack listener)
        {
            m_StateListener = listener;
        }

        public bool Connect(string ip, ushort port)
        {
            // Closing the previous client makes its reader's read fail. Because m_Client is
            // already null by then, that old thread reports no disconnect.
            DisConnect();
            m_Ip = ip;
            m_Port = port;
            TcpClient client = new TcpClient();
            try
            {
                // Waits at most 5000 ms. A timeout is turned into a SocketException so it takes
                // the same failure path as a refused connection.
                if (!client.ConnectAsync(ip, port).Wait(5000))
                {
                    throw new SocketException((int)SocketError.TimedOut);
                }
            }
            catch (Exception)
            {
                client.Close();
                // The failure is only queued here; the listener hears of it on the next Update.
                Push(EClientNetWorkState.E_CNWS_ON_CONNECTED_FAILED);
                return false;
            }
            m_Client = client;
            m_Stream = client.GetStream();
            Push(EClientNetWorkState.E_CNWS_ON_CONNECTED);
            Thread reader = new Thread(Receive);
            reader.IsBackground = true;
            // The reader gets the client object itself rather than reading m_Client, so it stays
            // tied to this connection after a later Connect replaces the field.
            reader.Start(client);
            return true;
        }

        public bool IsConnected()
        {
            return m_Client != null && m_Client.Connected;
        }

        public void DisConnect()
        {
            // The fields are cleared before closing, so the reader whose read fails as a result
            // finds a different m_Client and pushes no disconnect state.
            TcpClient client = m_Client;
            m_Client = null;
            m_Stream = null;
            if (client != null)
            {
                client.Close();
            }
        }

        public void SetSocketSendNoDeley(bool noDelay)
        {
            if (m_Client != null)
            {
                m_Client.NoDelay = noDelay;
            }
        }

        public bool SendNetMessage<T>(int opcode, T body)
        {
            MemoryStream stream = new MemoryStream();
            ProtoBuf.Serializer.Serialize<T>(stream, body);
            return Send(opcode, stream.ToArray());
        }

        public bool SendNetEmptyMessage(int opcode)
        {
            return Send(opcode, new byte[0]);
        }

        public bool SendNetMessage(int c2s, int s2c, byte[] raw)
        {
            // Example: s2c = 101 with 3 raw bytes gives a 7-byte body, the 4 bytes of 101 followed
            // by the raw bytes.
            byte[] body = new byte[4 + raw.Length];
            BitConverter.GetBytes(s2c).CopyTo(body, 0);
            raw.CopyTo(body, 4);
            return Send(c2s, body);
        }

        private bool Send(int opcode, byte[] body)
        {
            // A local copy is taken so that a concurrent DisConnect nulling m_Stream cannot cause
            // a null reference between the check and the write.
            NetworkStream stream = m_Stream;
            if (stream == null || !IsConnected())
            {
                return false;
            }
            byte[] frame = new byte[8 + body.Length];
            // The length counts the opcode and body but not itself. A 10-byte body gives length 14
            // and an 18-byte frame.
            BitConverter.GetBytes(4 + body.Length).CopyTo(frame, 0);
            BitConverter.GetBytes(opcode).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            try
            {
                // Locking the stream keeps frames written from two threads from interleaving their
                // bytes.
                lock (stream)
                {
                    stream.Write(frame, 0, frame.Length);
                }
                return true;
            }
            catch (Exception)
            {
                // A failed write only returns false; the state change is reported later by the
                // reader thread.
                return false;
            }
        }

        private void Receive(object state)
        {
            TcpClient client = (TcpClient)state;
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[4];
                while (true)
                {
                    // ReadExactly throws when the stream ends, and that exception is how the loop
                    // notices a closed connection.
                    stream.ReadExactly(head, 0, 4);
                    byte[] frame = new byte[BitConverter.ToInt32(head, 0)];
                    stream.ReadExactly(frame, 0, frame.Length);
                    // The body is the frame minus its leading 4 opcode bytes.
                    byte[] body = new byte[frame.Length - 4];
                    Array.Copy(frame, 4, body, 0, body.Length);
                    lock (m_Lock)
                    {
                        m_Received.Enqueue(new KeyValuePair<int, byte[]>(BitConverter.ToInt32(frame, 0), body));
                    }
                }
            }
            catch (Exception)
            {
            }
            // A connection that this side closed (DisConnect) is not reported as a drop.
            if (client == m_Client)
            {
                m_Client = null;
                m_Stream = null;
                Push(EClientNetWorkState.E_CNWS_ON_DISCONNECTED);
            }
            client.Close();
        }

        private void Push(EClientNetWorkState state)
        {
            lock (m_Lock)
            {
                m_States.Enqueue(state);
            }
        }

        /// <summary>
        /// Called each frame: hands each whole message received, then each change of the
        /// connection, to the game. A connect that succeeded goes to the message handler, the others
        /// to the state listener.
        /// </summary>
        public void Update()
        {
            while (true)
            {
                KeyValuePair<int, byte[]> message;
                EClientNetWorkState state = EClientNetWorkState.E_CNWS_ON_CONNECTED;
                bool hasMessage = false, hasState = false;
                lock (m_Lock)
                {
                    // A pending connect is handled before any message, so OnConnected comes before
                    // the first message. Other states wait until every queued message is out, so a
                    // disconnect arrives after the last frame read.
                    if (m_States.Count > 0 && m_States.Peek() == EClientNetWorkState.E_CNWS_ON_CONNECTED)
                    {
                        hasState = true;
                        state = m_States.Dequeue();
                        message = default(KeyValuePair<int, byte[]>);
                    }
                    else if (m_Received.Count > 0)
                    {
                        hasMessage = true;
                        message = m_Received.Dequeue();
                    }
                    else if (m_States.Count > 0)
                    {
                        hasState = true;
                        state = m_States.Dequeue();
                        message = default(KeyValuePair<int, byte[]>);
                    }
                    else
                    {
                        // The lock is released before dispatch, so the handlers never block the
                        // reader thread.
                        return;
                    }
                }
                if (hasMessage)
                {
                    if (m_Handler != null)
                    {
                        m_Handler.HandleMessage(message.Key, message.Value);
                    }
                }
                else if (hasState && state == EClientNetWorkState.E_CNWS_ON_CONNECTED)
                {
                    if (m_Handler != null)
                    {
                        m_Handler.OnConnected();
                    }
                }
                else if (m_StateListener != null)
                {
                    // The listener receives the address last passed to Connect.
                    m_StateListener(state, m_Ip, m_Port);
                }
            }
        }
    }
}
