/*
 * Defines the serializable data passed between the debugging client and its server: simple
 * vectors, a snapshot of frame rate, memory and object counts, and a per-texture record. The
 * classes are marked [Serializable] and keep their data in public fields so BinaryFormatter can
 * write them. Members marked [NonSerialized] are statics and thresholds that stay local to each
 * side. CommonData.ClientUpdate reads Unity state on each call and shares frame timing between
 * calls through the static LastTime.
 */
namespace RemoteDebugger
{
    using System;
    using UnityEngine;

    #region 数据类

    [System.Serializable]
    public class Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3()
        {
            x = y = z = 0;
        }
        public Vector3(float xx, float yy, float zz)
        {
            x = xx;
            y = yy;
            z = zz;
        }
        /// <summary>
        /// Returns a new instance on each access, so changing the mutable result cannot affect
        /// other callers.
        /// </summary>
        public static Vector3 zero
        {
            get
            {
                return new Vector3();
            }
        }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public void Set(float xx, float yy, float zz)
        {
            x = xx;
            y = yy;
            z = zz;
        }
        public void Set(UnityEngine.Vector3 v)
        {
            x = v.x;
            y = v.y;
            z = v.z;
        }
        public static Vector3 operator +(Vector3 v1, Vector3 v2)
        {
            return new Vector3(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z);
        }
        public static Vector3 operator -(Vector3 v1, Vector3 v2)
        {
            return new Vector3(v1.x - v2.x, v1.y - v2.y, v1.z - v2.z);
        }
        /// <summary>
        /// The multiplier is converted with Convert.ToSingle, so v * 2 scales by 2f; a value that
        /// cannot be converted to a number throws.
        /// </summary>
        public static Vector3 operator *(Vector3 v1, System.Object len)
        {
            float l = Convert.ToSingle(len);
            return new Vector3(v1.x * l, v1.y * l, v1.z * l);
        }
    }

    [System.Serializable]
    public class Vector2
    {
        public float x;
        public float y;
        public Vector2()
        {
            x = y = 0;
        }
        public Vector2( float xx, float yy)
        {
            x = xx;
            y = yy;
        }
        public void Set(float xx, float yy)
        {
            x = xx;
            y = yy;
        }
        public static Vector2 zero
        {
            get 
            {
                return new Vector2();
            }
        }
    }


    [System.Serializable]
    public class CommonData
    {
        /// <summary>
        /// Shared by all instances: set at the end of GetGameObjectCommonData so the next
        /// ClientUpdate measures the time since the previous one.
        /// </summary>
        [NonSerialized]
        static public float LastTime = 0;

        [NonSerialized]
        public static int CriticalFrameRate = 20;
        [NonSerialized]
        public static float CriticalMemory = 5;
        [NonSerialized]
        public static int FrameCountToUpdate = 1;

        public uint _LogicMem = 0;
        public uint _TotalMem = 0;
        public int _FrameRate = 0;
        public int _ActiveGameObjectNB = 0;
        public int _InactiveGameObjectNB = 0;
        public int _PrefabNB = 0;

        public int _ALL;
        public int _Textures;
        public int _ResTextures;
        public int _AudioClips;
        public int _Meshs;
        public int _Materials;
        public int _GameObjects;
        public int _ResGameObejcts;
        public int _Components;
        public int _Renderer;

        public CommonData()
        {

        }
        public void ClientUpdate()
        {
            _LogicMem = (uint)System.GC.GetTotalMemory(true);

            // Frames per elapsed second: with FrameCountToUpdate 1 and 0.02 s since LastTime, 1 ×
            // 1000 / 20 gives 50.
            _FrameRate = (int)(FrameCountToUpdate * 1000 / ((Time.time - CommonData.LastTime) * 1000.0f));
            GetGameObjectCommonData();
        }

        public void GetGameObjectCommonData()
        {
            // Each count is a separate scan over all loaded objects of that type.
            _ALL = GameObject.FindObjectsOfType(typeof(UnityEngine.Object)).Length;
            _Textures = GameObject.FindObjectsOfType(typeof(Texture)).Length;
            _ResTextures = Resources.FindObjectsOfTypeAll(typeof(Texture)).Length;
            _AudioClips = GameObject.FindObjectsOfType(typeof(AudioClip)).Length;
            _Meshs = GameObject.FindObjectsOfType(typeof(Mesh)).Length;
            _Materials = GameObject.FindObjectsOfType(typeof(Material)).Length;
            _GameObjects = GameObject.FindObjectsOfType(typeof(GameObject)).Length;
            _ResGameObejcts = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;
            _Components = GameObject.FindObjectsOfType(typeof(Component)).Length;
            _Renderer = GameObject.FindObjectsOfType(typeof(Renderer)).Length;

            _ActiveGameObjectNB = 0;
            _InactiveGameObjectNB = 0;
            _PrefabNB = 0;
            GameObject[] o = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            //计算游戏中所有对象中:激活的物体、关闭的物体、预置物对象的数量
            var length = o.Length;
            for (int i = 0; i < length; i++)
            {
                GameObject obj = o[i];
                if (obj.active)
                {
                    _ActiveGameObjectNB += 1;
                }
                else
                {
                    _InactiveGameObjectNB += 1;
                }

                // Unity appends "(Clone)" to the names of instantiated copies, so any name
                // containing "Clone" is counted here.
                if (obj.name.Contains("Clone"))
                {
                    _PrefabNB += 1;
                }
            }
            CommonData.LastTime = Time.time;
        }
    }


    [System.Serializable]
    public class TI
    {
        [NonSerialized]
        public static int CriticalMemSize = 1024 * 8;

        public string N;
        public short W;
        public short H;
        public int M;

        /// <summary>
        /// Width and height are truncated to short, so 512.7f is stored as 512.
        /// </summary>
        public TI(string name, float w, float h, int m)
        {
            N = name;
            W = (short)w;
            H = (short)h;
            M = m;
        }
    }
    #endregion
}
