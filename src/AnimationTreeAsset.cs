/*
 * Stores an AnimationTree as BinaryFormatter bytes inside a ScriptableObject, so it can be saved
 * as an asset; AnimationTree.Load reads it back through DeSerialize.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class AnimationTreeAsset : ScriptableObject
{
    [SerializeField]
    byte[] m_Data;

    public void Serialize(AnimationTree aniTree)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();

        formatter.Serialize(stream, aniTree);

        m_Data = stream.GetBuffer();
    }

    public AnimationTree DeSerialize()
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // The binder decides which types the type names in the stored stream map to.
        formatter.Binder = new AssetTypeBinder();
        MemoryStream stream = new MemoryStream(m_Data);
        return formatter.Deserialize(stream) as AnimationTree;
    }
}
