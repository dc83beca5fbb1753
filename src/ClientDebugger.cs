/*
 * Runs an in-game debugging client that waits for a UDP broadcast to learn a server address,
 * connects to it over TCP and answers requests with BinaryFormatter-serialized snapshots of the
 * running game. Three background threads share the work: one waits for the single broadcast and
 * performs setup, one reads length-prefixed frames into _RecQueue, and one writes queued frames
 * from _SendQueue. The main thread drains _RecQueue in Update through Process and dispatches each
 * frame by its action byte to a handler in MsgHandlerMap. Handlers, and the periodic status push
 * in Update, build replies with SerializeObject and queue them with AddToSendQueue; both queues
 * are guarded by lock(this).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using System.IO;
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Collections.Generic;
using RemoteDebugger;
using System.Runtime.Serialization.Formatters.Binary;


public class ClientDebugger : MonoBehaviour
{
    /// <summary>
    /// TCP port used to connect to the address taken from the broadcast; BroadCastPort is the UDP
    /// port the listener binds on all interfaces.
    /// </summary>
    static int Port = 12345;
    static int BroadCastPort = 54321;
    /// <summary>
    /// Caps whole frames, header included, in both directions: an incoming frame of 8192 bytes or
    /// more is never queued, and an outgoing frame over 8192 bytes is dropped with an error.
    /// </summary>
    static int BufferLength = 8192;

    public Socket _ClientSocket;

    private Thread _RecvThread;
    private Thread _SendThread;
    private Thread _BroadCastRec;
    /// <summary>
    /// _RecQueue is filled by the receive thread and drained by Process on the main thread;
    /// _SendQueue is filled on the main thread and drained by the send thread; both are touched
    /// under lock(this).
    /// </summary>
    private Queue<byte[]> _RecQueue = new Queue<byte[]>();
    private Queue<byte[]> _SendQueue = new Queue<byte[]>();

    /// <summary>
    /// These statics are shared with the handlers and are recreated by OnInit when a connection is
    /// set up.
    /// </summary>
    public static RemoteDebugger.CommonData _ClientCommonData = new RemoteDebugger.CommonData();
    public static Dictionary<int, object> GuidToObjectMap = new Dictionary<int, object>();
    public static GameObjectInfo RootObject = null;
    public static ClientDebugger Instance = null;
    public static List<TI> TextureInfo = null;
    public static Dictionary<string, int> ObjectInfo = null;
    public static List<OI> BundleInfo = null;

    public delegate void MsgHandler(byte[] msg);
    /// <summary>
    /// Keyed by the action byte stored at offset 4 of every frame.
    /// </summary>
    public static Dictionary<ActionType, MsgHandler> MsgHandlerMap = new Dictionary<ActionType, MsgHandler>();

    void Start()
    {
        // ReceiveFrom blocks until a datagram arrives, so the listener runs on a background thread
        // rather than holding up the main thread.
        _BroadCastRec = new Thread(ReceiveBroadCast);
        _BroadCastRec.IsBackground = true;
        _BroadCastRec.Start();
    }

    ~ClientDebugger()
    {
        lock (this)
        {
            if (_ClientSocket != null)
            {
                _ClientSocket.Close();
                _ClientSocket = null;
            }
            if (_RecvThread != null)
            {
                _RecvThread.Abort();
            }
            if (_SendThread != null)
            {
                _SendThread.Abort();
            }
        }
    }

    /// <summary>
    /// Binds, waits for exactly one datagram, runs setup on this same thread, and then the thread
    /// ends; later broadcasts are not read.
    /// </summary>
    private void ReceiveBroadCast()
    {
        Socket _BroadCastRec = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        IPEndPoint ep = new IPEndPoint(IPAddress.Any, BroadCastPort);
        _BroadCastRec.Bind(ep);
        EndPoint Point = ep;

        byte[] recvBuffer = new byte[1024];
        int length = _BroadCastRec.ReceiveFrom(recvBuffer, ref Point);
        // The whole 1024-byte buffer is decoded, but only the text before the first ':' is used,
        // so the bytes after it do not affect the result; if there is no ':' IndexOf returns -1,
        // Substring throws and setup never runs.
        string recvStr = Encoding.UTF8.GetString(recvBuffer);
        // The text is parsed as a 64-bit integer and later handed to the IPAddress(long)
        // constructor.
        long ip = Convert.ToInt64(recvStr.Substring(0, recvStr.IndexOf(':')));

        OnInit(ip);
    }

    /// <summary>
    /// Resets every shared static, connects, and only when the connection succeeds starts the
    /// receive and send threads and registers handlers.
    /// </summary>
    private void OnInit(long ip)
    {
        Instance = this;

        GuidToObjectMap = new Dictionary<int, object>();
        RootObject = new GameObjectInfo("Root");
        _ClientCommonData = new CommonData();
        TextureInfo = new List<TI>();
        ObjectInfo = new Dictionary<string, int>();
        BundleInfo = new List<OI>();

        InitClient(ip);

        // InitClient leaves _ClientSocket null on failure, so no threads start and Update returns
        // early on every frame.
        if (_ClientSocket == null)
        {
            return;
        }
        _RecQueue = new Queue<byte[]>();
        _RecvThread = new Thread(Receive);
        _RecvThread.IsBackground = true;
        _RecvThread.Start();
        _SendThread = new Thread(Send);
        _SendThread.IsBackground = true;
        _SendThread.Start();

        // AddMsgHandler keeps the first handler registered for a type, so on a repeated setup the
        // delegates bound to the earlier instance stay in the static map.
        AddMsgHandler(ActionType.CommonData, GetCommonData);
        AddMsgHandler(ActionType.GetObject, GetObject);
        AddMsgHandler(ActionType.TakePhoto, TakePhoto);
        AddMsgHandler(ActionType.GetRoot, GetRoot);
        AddMsgHandler(ActionType.GetFullMirror, SendMirror);
        AddMsgHandler(ActionType.DumpTexture, DumpTexture);
        AddMsgHandler(ActionType.DumpObject, DumpObject);
        AddMsgHandler(ActionType.DumpBundle, DumpBundle);
    }

    void Update()
    {
        if (_ClientSocket == null)
        {
            return;
        }

        // With the default FrameCountToUpdate of 1 this sends common data plus full texture and
        // object dumps on every frame.
        if (Time.frameCount % CommonData.FrameCountToUpdate == 0)
        {
            _ClientCommonData.ClientUpdate();
            AddToSendQueue(ActionType.CommonData, SerializeObject(_ClientCommonData));
            DumpTexture(null);
            DumpObject(null);
        }

        // Handlers run here on the main thread, where Unity's scene and asset APIs may be called.
        Process();
    }

    #region 收发逻辑

    /// <summary>
    /// 初始化Socket
    /// </summary>
    /// <param name="ip">ip</param>
    public void InitClient(long ip)
    {
        // The local shadows the field, so the field is set only after Connect succeeds and
        // otherwise stays null.
        Socket _ClientSocket = null;
        try
        {

            IPAddress IP = new IPAddress(ip);
            IPEndPoint ep = new IPEndPoint(IP, Port);
            _ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _ClientSocket.Connect(ep);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return;
        }
        this._ClientSocket = _ClientSocket;
    }

    /// <summary>
    /// 接受数据进协议队列
    /// </summary>
    public void Receive()
    {
        if (_ClientSocket == null)
        {
            Debug.LogError("Connection Between The Server Has Not Been Built.");
            return;
        }

        while (_ClientSocket.Connected)
        {
            byte[] buffer = new byte[BufferLength];
            int TotalLength = 0;
            int RecLenTemp = 0;
            // Each frame is read in two phases: first the 4-byte length header, then the rest as
            // computed from it.
            int RecLeft = 4;

            while (true)
            {
                int RecLen = 0;
                try
                {
                    //接受
                    RecLen = _ClientSocket.Receive(buffer, RecLenTemp, RecLeft, SocketFlags.None);
                }
                catch (Exception e)
                {
                    // Any socket exception ends the thread, for example when OnApplicationQuit
                    // closes the socket.
                    return;
                }
                // A zero-byte read means the peer closed the connection; the socket is closed and
                // nulled under the lock, which also stops the send loop.
                if (RecLen == 0)
                {
                    lock (this)
                    {
                        _ClientSocket.Close();
                        _ClientSocket = null;
                    }
                    return;
                }

                RecLenTemp += RecLen;
                // The length counts the 5-byte header too: for a 105-byte frame, after the 4
                // header bytes RecLeft is 101, and reading repeats until RecLenTemp reaches 105.
                TotalLength = BitConverter.ToInt32(buffer, 0);
                RecLeft = TotalLength - RecLenTemp;

                // An oversized frame leaves the inner loop without being queued.
                if (TotalLength >= BufferLength)
                {
                    Debug.LogError(TotalLength + "bytes Is Out Of The Range.Please Increase The BufferLength");
                    break;
                }
                if (TotalLength == RecLenTemp)
                {
                    lock (this)
                    {
                        // A new buffer is allocated for every frame, so a queued array is never
                        // overwritten by the next read.
                        _RecQueue.Enqueue(buffer);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lists every texture object Unity has loaded, including ones not in the scene; unnamed
    /// textures are skipped and the memory field is sent as 0. The msg argument is not read, which
    /// lets Update call this with null.
    /// </summary>
    public void DumpTexture(byte[] msg)
    {
        TextureInfo.Clear();

        var o = Resources.FindObjectsOfTypeAll(typeof(Texture)) as Texture[];

        foreach (var t in o)
        {
            if (!string.IsNullOrEmpty(t.name))
            {
                TextureInfo.Add(new TI(t.name, t.width, t.height, 0));
            }
        }

        AddToSendQueue(ActionType.DumpTexture, SerializeObject(TextureInfo));
    }

    /// <summary>
    /// Reports each loaded bundle with flag "1" and its main asset's name when it has one,
    /// otherwise "0" and the bundle's own name.
    /// </summary>
    public void DumpBundle(byte[] msg)
    {
        BundleInfo.Clear();
        var o = Resources.FindObjectsOfTypeAll(typeof(AssetBundle)) as AssetBundle[];

        foreach (var t in o)
        {
            // The count comes from LoadAll, which loads every asset in the bundle.
            int length = t.LoadAll().Length;
            string name = null;
            string flag = null;
            if (t.mainAsset != null)
            {
                name = t.mainAsset.name;
                flag = "1";
            }
            else
            {
                name = t.name;
                flag = "0";
            }
            BundleInfo.Add(new OI(flag, length, name));
        }

        AddToSendQueue(ActionType.DumpBundle, SerializeObject(BundleInfo));
    }

    /// <summary>
    /// Counts all loaded objects grouped by their runtime type's short name, so types of the same
    /// name in different namespaces share one count.
    /// </summary>
    public void DumpObject(byte[] msg)
    {
        ObjectInfo.Clear();
        UnityEngine.Object[] allObjects = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));

        int length = allObjects.Length;

        for (int i = 0; i < length; i++)
        {
            UnityEngine.Object o = allObjects[i];
            string type = o.GetType().Name;
            if (!ObjectInfo.ContainsKey(type))
            {
                ObjectInfo.Add(type, 0);
            }
            ObjectInfo[type]++;
        }

        AddToSendQueue(ActionType.DumpObject, SerializeObject(ObjectInfo));
    }

    /// <summary>
    /// Retakes the snapshot unconditionally, then sends the root followed by one GetObject message
    /// per entry in GuidToObjectMap; being static, it sends through Instance.
    /// </summary>
    public static void TakePhotoAndSendMirror()
    {
        GameObjectInfo.TakeAPhotoOfClient();

        Instance.AddToSendQueue(ActionType.GetRoot, SerializeObject(RootObject));
        foreach (object obj in GuidToObjectMap.Values)
        {
            Instance.AddToSendQueue(ActionType.GetObject, SerializeObject(obj));
        }
    }

    /// <summary>
    /// Unlike TakePhotoAndSendMirror, this retakes the snapshot only when the root has neither a
    /// child map nor a component map.
    /// </summary>
    public void SendMirror(byte[] msg)
    {
        if (RootObject._SonsMap == null && RootObject._ComponentMap == null)
        {
            GameObjectInfo.TakeAPhotoOfClient();
        }

        Instance.AddToSendQueue(ActionType.GetRoot, SerializeObject(RootObject));
        foreach (object obj in GuidToObjectMap.Values)
        {
            Instance.AddToSendQueue(ActionType.GetObject, SerializeObject(obj));
        }
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    public void Send()
    {
        // Polls for as long as the socket exists and is connected; the loop ends once Receive or
        // OnApplicationQuit nulls the field.
        while (_ClientSocket != null && _ClientSocket.Connected)
        {
            if (_ClientSocket == null)
            {
                Debug.LogError("Connection Between The Server Has Been Closed");
                return;
            }
            while (_SendQueue.Count > 0)
            {
                byte[] buffer = null;
                lock (this)
                {
                    buffer = _SendQueue.Dequeue();
                }
                if (buffer == null)
                {
                    break;
                }
                var sendCount = _ClientSocket.Send(buffer);

                // A send that reports zero bytes ends the thread, and nothing is sent after that.
                if (sendCount == 0)
                {
                    Debug.LogError("Send Error!");
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 添加需要发送的信息
    /// </summary>
    public void AddToSendQueue(ActionType acType, byte[] Msg)
    {
        // The action type has to fit in the single byte at offset 4 of the frame.
        if ((int)acType > byte.MaxValue || (int)acType < 0)
        {
            Debug.LogWarning("Action Type :" + acType.ToString() + "Is Out Of Byte Range.");
            return;
        }

        if (Msg == null)
        {
            return;
        }

        // Trailing zero bytes are dropped before framing: if the last non-zero payload byte is at
        // index 99, 100 payload bytes are kept and the frame length is 5 + 100 = 105.
        int len = Msg.Length;
        //计算得出长度
        for (int i = len - 1; i >= 0; i--)
        {
            if (Msg[i] != 0)
            {
                len = i + 6;
                break;
            }
        }

        if (len > BufferLength)
        {
            Debug.LogError("ActionType :" + acType +len + "bytes Is Out Of The Range.Please Increase The BufferLength");
            return;
        }
        byte[] buffer = new byte[len];
        // Writes the total length in little-endian order into bytes 0 to 3, matching the
        // BitConverter read in Receive and Process on little-endian hosts.
        buffer[0] = (byte)(len);
        buffer[1] = (byte)(len >> 8);
        buffer[2] = (byte)(len >> 16);
        buffer[3] = (byte)(len >> 24);
        buffer[4] = (byte)(acType);
        // The payload starts right after the 5-byte header.
        for (int i = 5; i < len; i++)
        {
            buffer[i] = Msg[i - 5];
        }
        //入队
        lock (this)
        {
            _SendQueue.Enqueue(buffer);
        }
        Debug.LogWarning("Client Send: ActionType :" + buffer[4] + "Len:" + BitConverter.ToInt32(buffer, 0));
    }

    /// <summary>
    /// 处理消息
    /// </summary>
    public void Process()
    {
        // The lock is held while handlers run; the handlers' calls to AddToSendQueue lock the same
        // object again, which a C# lock allows on the same thread.
        lock (this)
        {
            while (_RecQueue.Count != 0)
            {
                byte[] msg = _RecQueue.Dequeue();
                // Frames whose action byte has no registered handler are logged and discarded.
                ActionType type = (ActionType)msg[4];
                if (!MsgHandlerMap.ContainsKey(type))
                {
                    Debug.LogWarning(type + "Is Not In Action Type Enum.");
                }
                else
                {
                    // Strips the 5-byte header, so the handler gets exactly the payload: 105 − 5 =
                    // 100 bytes.
                    int length = BitConverter.ToInt32(msg, 0) - 5;
                    byte[] lastMsg = new byte[length];
                    for (int i = 0; i < length; i++)
                    {
                        lastMsg[i] = msg[i + 5];
                    }
                    MsgHandlerMap[type](lastMsg);
                }
            }
        }
    }

    /// <summary>
    /// 序列化object对象
    /// </summary>
    public static byte[] SerializeObject(object obj)
    {
        // Returns null for a null object or a serialization failure, and AddToSendQueue then
        // queues nothing.
        if (obj == null)
        {
            return null;
        }
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        try
        {
            bf.Serialize(ms, obj);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return null;
        }
        // GetBuffer returns the stream's whole internal array, which can extend past the written
        // data with unused zero bytes; AddToSendQueue trims trailing zeros before framing.
        byte[] buffer = ms.GetBuffer();
        return buffer;
    }

    public static void AddMsgHandler(ActionType type, MsgHandler handler)
    {
        // If a type is already registered, the new handler is ignored.
        if (!MsgHandlerMap.ContainsKey(type))
        {
            MsgHandlerMap.Add(type, handler);
        }
    }

    /// <summary>
    /// Always retakes the snapshot but sends only the root, not the individual objects.
    /// </summary>
    public void TakePhoto(byte[] msg)
    {
        GameObjectInfo.TakeAPhotoOfClient();
        Instance.AddToSendQueue(ActionType.GetRoot, SerializeObject(RootObject));
    }

    public void GetRoot(byte[] msg)
    {
        if (RootObject._SonsMap == null && RootObject._ComponentMap == null)
        {
            GameObjectInfo.TakeAPhotoOfClient();
        }
        Instance.AddToSendQueue(ActionType.GetRoot, SerializeObject(RootObject));
    }

    public void GetObject(byte[] msg)
    {
        if (RootObject._SonsMap == null && RootObject._ComponentMap == null)
        {
            GameObjectInfo.TakeAPhotoOfClient();
        }
        // The first four payload bytes hold the requested object's id; an unknown id sends no
        // reply.
        int guid = BitConverter.ToInt32(msg, 0);

        object t = null;

        if (!GuidToObjectMap.ContainsKey(guid))
        {
            return;
        }
        t = GuidToObjectMap[guid];

        AddToSendQueue(ActionType.GetObject, SerializeObject(t));
    }

    public void GetCommonData(byte[] msg)
    {
        _ClientCommonData.ClientUpdate();
        AddToSendQueue(ActionType.CommonData, SerializeObject(_ClientCommonData));
    }
   
    /// <summary>
    /// Closing the socket makes a blocked Receive throw and return before the threads are aborted;
    /// the finalizer above repeats the same steps.
    /// </summary>
    public void OnApplicationQuit()
    {
        lock (this)
        {
            if (_ClientSocket != null)
            {
                _ClientSocket.Close();
                _ClientSocket = null;
            }
            if (_RecvThread != null)
            {
                _RecvThread.Abort();
            }
            if (_SendThread != null)
            {
                _SendThread.Abort();
            }
        }
    }
    #endregion 
}
