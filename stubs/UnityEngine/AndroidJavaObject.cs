// Stand-in for the Unity engine's AndroidJavaObject and AndroidJavaClass: each call goes by reflection to the Java-side stand-in registered for the Java class's simple name (default when none is).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Hands construction and calls to a registered C# object, with no Java runtime behind them.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Func<object>> s_JavaSide = new Dictionary<string, Func<object>>();

        /// <summary>The phone's Java side: create makes the object that takes the calls to the Java class of that simple name (the part after the last dot).</summary>
        public static void Register(string simpleClassName, Func<object> create)
        {
            lock (s_JavaSide) s_JavaSide[simpleClassName] = create;
        }

        readonly string m_ClassName;
        readonly object m_Java;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Func<object> create;
            // An unregistered class leaves m_Java null, so every later call quietly returns the
            // default, whereas Unity throws AndroidJavaException.
            lock (s_JavaSide) s_JavaSide.TryGetValue(className.Substring(className.LastIndexOf('.') + 1), out create);
            if (create != null) m_Java = create();
        }

        AndroidJavaObject(object java)
        {
            m_ClassName = java.GetType().Name;
            m_Java = java;
        }

        public void Set<FieldType>(string fieldName, FieldType val)
        {
            if (m_Java == null) return;
            FieldInfo f = m_Java.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) f.SetValue(m_Java, val);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(Invoke(methodName, args)); }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(Invoke(methodName, args)); }

        /// <summary>The Java-side method of that name; a single array parameter (Java's String[]) takes all the arguments.</summary>
        object Invoke(string methodName, object[] args)
        {
            if (m_Java == null) return null;
            MethodInfo m = m_Java.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // A missing method logs a warning and returns null here, whereas Unity throws
            // AndroidJavaException.
            if (m == null)
            {
                Debug.LogWarning("Java " + m_ClassName + " has no method " + methodName);
                return null;
            }
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && ps[0].ParameterType.IsArray && !(args.Length == 1 && ps[0].ParameterType.IsInstanceOfType(args[0])))
            {
                Array packed = Array.CreateInstance(ps[0].ParameterType.GetElementType(), args.Length);
                Array.Copy(args, packed, args.Length);
                args = new object[] { packed };
            }
            try
            {
                return m.Invoke(m.IsStatic ? null : m_Java, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        static ReturnType Result<ReturnType>(object r)
        {
            if (r == null) return default(ReturnType);
            if (typeof(ReturnType) == typeof(AndroidJavaObject) && !(r is AndroidJavaObject)) r = new AndroidJavaObject(r);
            return (ReturnType)r;
        }

        /// <summary>
        /// Empty here, whereas Unity's Dispose releases the Java-side reference.
        /// </summary>
        public void Dispose() { }

        public override string ToString() { return m_ClassName; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
