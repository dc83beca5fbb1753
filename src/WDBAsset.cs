/*
 * Keeps a WDBData table inside a Unity asset as bytes. InitStream serializes the table with
 * BinaryFormatter into the serialized m_Stream field. GetData deserializes those bytes into a new
 * WDBData and calls Init on it, so InitStream must have filled m_Stream first.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;


public class WDBAsset : ScriptableObject
{
    [SerializeField]
    byte[] m_Stream;

    public void InitStream(WDBData data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, data);
        m_Stream = ms.ToArray();
    }
    public WDBData GetData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new AssetTypeBinder();
        MemoryStream ms = new MemoryStream(m_Stream);
        WDBData data = bf.Deserialize(ms) as WDBData;
        // The as cast gives null when the stored object is not a WDBData, and Init is then
        // skipped.
        if (data != null)
        {
            data.Init();
        }
        return data;
    }
}
