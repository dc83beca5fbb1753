/*
 * Builds a serializable snapshot of the live scene for remote inspection. TakeAPhotoOfClient
 * clears ClientDebugger.GuidToObjectMap and creates a "Root" node. It then wraps every GameObject
 * in a GameObjectInfo, and each component in a ComponentInfo filled by reflection. Every info
 * object registers itself in that map under its own GetHashCode. Parent-child and owner-member
 * links are stored only as those hash codes, so readers resolve them through the map.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

#region enum
public enum ActionType
{
	CommonData	,
	TakePhoto	,	//对照片
	GetObject	,	//获取对象
	GetRoot		,	//获取根节点
	Ping		,	//测试连接
	GetFullMirror,	//获取完整镜像
	DumpTexture	,	//导出纹理
	DumpBundle	,	//导出Bundle
	ReleaseBundle,	//释放bundle
	DumpObject	,	//导出对象二进制
};
#endregion

namespace RemoteDebugger
{
	[Serializable]
	public class OI
	{
		/// <summary>
		/// Holds a type name, a memory size and an optional name.
		/// </summary>
		string T;
		string N;
		int M;
		[NonSerialized]
		static public int		CriticalMemSize = 1024;	//临界内存长度

		public OI(string type, int Mem, string Name = null){
			T = type;
			M = Mem;
			N = Name;
		}
	}

	[Serializable]
	public class GameObjectInfo
	{
		public int							_HashCode;
		public string						_Name = string.Empty;
		public bool							_IsActive;
		public Dictionary<int, string>		_SonsMap;             //每个对象的子对象HashCode与名字
		public Dictionary<int, string>		_ComponentMap;		//每个对象的组件HashCode Component名字

		/// <summary>
		/// Used for the synthetic root, which has no components and stays inactive.
		/// </summary>
		public GameObjectInfo(string name)
		{
			InitTypeFilterMap();
			_Name = name;
			_IsActive = false;
			// The hash is that of this info object, not of the GameObject. It is the same key
			// AddMyself uses, so sons and components can be looked up in GuidToObjectMap.
			_HashCode = GetHashCode();
			AddMyself(this);
		}

		public GameObjectInfo(GameObject go)
		{
			InitTypeFilterMap();
			_HashCode = GetHashCode();
			AddMyself(this);
			BuildMyself(go);
		}

		/// <summary>
		/// Non-primitive field or property types are recorded only when they exactly match one of
		/// these types. Type hashes are compared, so a field typed as a Component subclass does not
		/// match typeof(Component).
		/// </summary>
		public static Type[]            TypeFilter = 
		{ 
			typeof(Transform), 
			typeof(UnityEngine.Vector3), 
			typeof(Component), 
			typeof(UnityEngine.Vector2), 
			typeof(Vector4), 
			typeof(Quaternion), 
			typeof(Matrix4x4),
			typeof(UnityEngine.Color),
			typeof(UnityEngine.Color32),
		};          //要过滤的类型
		public static SortedDictionary<int, string>	TypeFilterMap = null;
		/// <summary>
		/// Built once and shared afterwards. A hash collision makes Add throw; the exception is
		/// logged and that type is skipped.
		/// </summary>
		public static void							InitTypeFilterMap()
		{
			if(null != TypeFilterMap)
			{
				return;
			}

			TypeFilterMap = new SortedDictionary<int, string>();
			int	n = TypeFilter.Length;
			for (int i = 0; i < n;++i)
			{
				try
				{
					TypeFilterMap.Add(TypeFilter[i].GetHashCode(), TypeFilter[i].FullName);
				}
				catch(Exception e)
				{
					Debug.LogError(e.Message);
				}
			}
		}

		public void AddSon(GameObjectInfo son)
		{
			// Sons with an empty name are registered in the object map but never linked to their
			// parent.
			if(son._Name == string.Empty)
			{
				return;
			}

			int		HashCode	= son.GetHashCode();
			if(null == _SonsMap)
			{
				_SonsMap = new Dictionary<int, string>();
			}
			if(_SonsMap.ContainsKey(HashCode))
			{
				return;
			}
			_SonsMap.Add(HashCode ,son._Name);
		}

		public void AddComponentInfo(ComponentInfo ci, string attributeName) 
		{ 
			int		HashCode	= ci.GetHashCode();
			if(null == _ComponentMap)
			{
				_ComponentMap = new Dictionary<int, string>();
			}
			if(_ComponentMap.ContainsKey(HashCode))
			{
				return;
			}
			_ComponentMap.Add(HashCode, attributeName);
		}

		public void BuildMyself(GameObject go)
		{
			//筛选出类型
			_IsActive = go.active;
			_Name = go.name;
			Component[] cps = go.GetComponents(typeof(Component)) as Component[];
			int n = cps.Length;
			for (int i = 0; i < n; ++i)
			{
				// isRoot is true, so properties as well as fields are captured for top-level
				// components.
				AddComponentInfo(new ComponentInfo(cps[i], true), cps[i].GetType().FullName);
			}
		}

		/// <summary>
		/// The first object registered under a hash code wins, and later ones with the same hash
		/// are not stored.
		/// </summary>
		static public void AddMyself(object obj)
		{
			int hashCode = obj.GetHashCode();
			if(ClientDebugger.GuidToObjectMap.ContainsKey(hashCode))
			{
				return;
			}
			ClientDebugger.GuidToObjectMap.Add(hashCode, obj);
		}

		public static void TakeAPhotoOfClient()
		{

			ClientDebugger.GuidToObjectMap.Clear();
			ClientDebugger.RootObject = null;
			ClientDebugger.RootObject = new GameObjectInfo("Root");		
			InitTypeFilterMap();

			GameObject[] GOS		= UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
			Dictionary<GameObject,int> GOMap = new Dictionary<GameObject,int>();
			Dictionary<int, GameObjectInfo> map = new Dictionary<int, GameObjectInfo>();
			int nRestSize = GOS.Length;
			for (int i = 0; i < nRestSize; ++i)
			{
				GOMap.Add(GOS[i] , GOS[i].GetHashCode());
			}

			//处理过程
			//先将没有父的GameObject进行处理，然后循环为Key的，如果Key的Parent有了，则可以对上层进行组装，删除子的一个。
			while (nRestSize > 0)
			{
				// Each pass builds only objects whose parent is already in map, so a parent always
				// exists before AddSon is called on it. For example, if child B is visited before
				// its parent A in the first pass, B is skipped, A is added, and B is added in the
				// next pass. nRestSize counts objects still unbuilt.
				foreach(KeyValuePair<GameObject,int> gp in GOMap)
				{
					if(map.ContainsKey(gp.Value))
					{
						continue;
					}
					if(null != gp.Key.transform.parent)
					{
						if(!map.ContainsKey(GOMap[gp.Key.transform.parent.gameObject]))
							continue;
						GameObjectInfo gi = new GameObjectInfo(gp.Key);
						map[GOMap[gp.Key.transform.parent.gameObject]].AddSon(gi);
						map.Add(gp.Value, gi);
						nRestSize--;
					}
					else
					{
						GameObjectInfo gi = new GameObjectInfo(gp.Key);
						ClientDebugger.RootObject.AddSon(gi);
						map.Add(gp.Value, gi);
						nRestSize--;
					}

				}
			}
		}
	}

	[Serializable]
	public class ComponentInfo
	{
		public int							_HashCode;
		public string						_Type = string.Empty;

		public Dictionary<string, string>	_ValuesMap;		//每个类别的各种Value属性名称与值
		public Dictionary<string, int>		_MembersMap;	//每个类别的子元素有HashCode,类型名,属性名

		/// <summary>
		/// Registers itself before building, so nested infos created during BuildMyself are already
		/// in the map when AddMember looks them up.
		/// </summary>
		public ComponentInfo(object obj, bool isRoot = false)
		{
			GameObjectInfo.AddMyself(this);
			_HashCode = GetHashCode();
			BuildMyself(obj, isRoot);
		}

		public ComponentInfo(string type)
		{
			GameObjectInfo.AddMyself(this);
			_HashCode = GetHashCode();
			_Type = type;
		}

		public void AddValue(string name, string strVal)
		{
			if(null == _ValuesMap)
			{
				_ValuesMap = new Dictionary<string, string>();
			}
			if(_ValuesMap.ContainsKey(name))
			{
				return;
			}
			_ValuesMap.Add(name, strVal);
		}
		/// <summary>
		/// The hash must already be registered, or the map indexer throws. A member whose nested
		/// info gathered no values and no members is not linked, although it stays in
		/// GuidToObjectMap.
		/// </summary>
		public void AddMember(string attributeName, int hashCode)
		{
			if(null == _MembersMap)
			{
				_MembersMap = new Dictionary<string, int>();
			}
			if(_MembersMap.ContainsKey(attributeName))
			{
				return;
			}

			ComponentInfo mci	 = ClientDebugger.GuidToObjectMap[hashCode] as ComponentInfo;
			if(null == mci._MembersMap && null == mci._ValuesMap)
			{
				return;
			}
			_MembersMap.Add(attributeName, hashCode);
		}

		public void BuildMyself(object obj, bool isRoot = false)
		{
			_Type = obj.GetType().FullName;
			//获取所有的Field
			FieldInfo[] fis		= obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			int			nFi		= fis.Length;
			for (int i = 0 ; i < nFi ; ++i)
			{
				FieldInfo fi = fis[i];
				object field = fi.GetValue(obj);
				if(field == null)
				{
					// A null filtered field becomes a ComponentInfo over the string "NULL". Its
					// only public field, String.Empty, is filtered out, so AddMember drops it.
					field = "NULL";
				}
				// Primitive covers the numeric types, bool, char and the pointer-sized integers.
				// Strings and enums are neither primitive nor in the filter, so they are skipped.
				if(fi.FieldType.IsPrimitive)
				{
					AddValue( fi.Name, field.ToString());
				}
				else
				{
					if (!GameObjectInfo.TypeFilterMap.ContainsKey(fi.FieldType.GetHashCode()))
						continue;
					// Nested infos use isRoot false, so a Vector3 field yields a child holding
					// only its public fields, such as x, y and z.
					ComponentInfo ci = new ComponentInfo(field);
					AddMember(fi.Name ,ci.GetHashCode());
				}
			}
			if(!isRoot)
			{
				return;
			}

			//获取所有的Properties
			PropertyInfo[] pis	= obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			nFi					= pis.Length;
			for (int i = 0 ; i < nFi ; ++i)
			{
				PropertyInfo pi = pis[i];
				object field = null;
				// The type check comes before the getter is called, so getters of unrecorded types
				// never run.
				if (!pi.PropertyType.IsPrimitive && !GameObjectInfo.TypeFilterMap.ContainsKey(pi.PropertyType.GetHashCode()))
					continue;
				try
				{
					field = pi.GetValue(obj, null);
				}
				catch(Exception){}
				if(field == null)
				{
					field = "NULL";
				}
				if(pi.PropertyType.IsPrimitive)
				{
					AddValue( pi.Name, field.ToString());
				}
				else
				{
					if (!GameObjectInfo.TypeFilterMap.ContainsKey(pi.PropertyType.GetHashCode()))
						continue;
					ComponentInfo ci = new ComponentInfo(field);
					AddMember(pi.Name ,ci.GetHashCode());
				}
			}
		}
	}
}
