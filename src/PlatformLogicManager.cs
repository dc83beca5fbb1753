using UnityEngine;
using System.Reflection;

/// <summary>
/// if you misss logic class in CS ,PlatformLogicManager will be use
/// </summary>
public sealed class PlatformLogicManager
{
    /// <summary>
    /// Stays null when the named type cannot be found or has no public parameterless constructor;
    /// every Call method then only logs and does nothing.
    /// </summary>
    private object mLogicObj = null;
    private readonly string LogicObjectClassName = "PlatformLogicKakaoState";
    bool mIsDebug = true;
	
    PlatformLogicManager()
    {
        if (mLogicObj == null)
        {
            // Type.GetType with an unqualified name searches only the calling assembly and
            // mscorlib, so the logic class must live in the same assembly as this manager.
            System.Type logicClass = System.Type.GetType(LogicObjectClassName);
            if (logicClass != null)
            {
                ConstructorInfo logicConstructor = logicClass.GetConstructor(System.Type.EmptyTypes);
                if (logicConstructor != null)
                {
                    // Created once per manager instance; Destroy followed by SharedManager
                    // reflects and constructs a fresh logic object.
                    mLogicObj = logicConstructor.Invoke(null);
                }
            }
        }

        if (mLogicObj == null)
        {
            DebugLog("Can't reflect the class::(" + LogicObjectClassName + ")");
        }
    }
    private static PlatformLogicManager mManager = null;

    /// <summary>
    /// PlatformLogicManager instance 
    /// </summary>
    /// <returns></returns>
    public static PlatformLogicManager SharedManager()
    {
        // Lazy and not thread safe; call from the main thread only.
        if (mManager == null)
        {
            mManager = new PlatformLogicManager();
        }
        return mManager;
    }
    /// <summary>
    ///  call some logic method from dll,which has no return value,and you can use parameter 
    /// </summary>
    /// <param name="func">method name</param>
    /// <param name="param">method perameter</param>
    public void CallVoidMethod(string func, params System.Object[] param)
    {
        if (mLogicObj != null)
        {
            // Looks up by name only, so an overloaded method name makes GetMethod throw
            // AmbiguousMatchException instead of logging.
            MethodInfo method = mLogicObj.GetType().GetMethod(func, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance);
            if (method != null)
            {
                // Argument count and types must match the target signature exactly or Invoke
                // throws; exceptions thrown inside the target arrive wrapped in
                // TargetInvocationException.
                method.Invoke(mLogicObj, param);
            }
            else
            {
                DebugLog("Can't reflect the method::(" + func + ")");
            }
        }
        else
        {
            DebugLog("The Logic Object is Null");
        }
    }

    /// <summary>
    ///  call some logic method from dll,which has  return the value,and you can use parameter 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="func"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    public T CallReturnMehod<T>(string func, params System.Object[] param) 
    {
        if (mLogicObj != null)
        {
            MethodInfo method = mLogicObj.GetType().GetMethod(func, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance);
            if (method != null)
            {
                // The cast throws InvalidCastException when T differs from the returned type; a
                // null return with a value type T throws as well.
                return (T)method.Invoke(mLogicObj, param);
            }
            else
            {
                DebugLog("Can't reflect the method::(" + func + ")");
            }
        }
        else
        {
            DebugLog("The Logic Object is Null");
        }
        // Reached on any lookup failure, so callers cannot tell a missing method from a real
        // default result.
        return default(T);
    }

    /// <summary>
    /// set the property of logic class,don't forget to set ::readonly=false
    /// </summary>
    /// <param name="property"></param>
    /// <param name="obj"></param>
    public void CallSetProperty(string property, System.Object obj)
    {
        if (mLogicObj != null)
        {

            PropertyInfo proInfo = mLogicObj.GetType().GetProperty(property, BindingFlags.SetProperty | BindingFlags.Public | BindingFlags.Instance);
            if (proInfo != null)
            {
                // A property without a public setter throws here rather than logging.
                proInfo.SetValue(mLogicObj, obj, null);
            }
            else
            {
                DebugLog("Can't reflect the SetProperty::(" + property + ")");
            }
        }
        else
        {
            DebugLog("The Logic Object is Null");
        }
    }
    /// <summary>
    ///  get the proprety of logic class object
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="property"></param>
    /// <returns></returns>
    public T CallGetProperty<T>(string property)
    {
        if (mLogicObj != null)
        {
            PropertyInfo proInfo = mLogicObj.GetType().GetProperty(property, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public );
            if (proInfo != null)
            {
                // Same cast rule as CallReturnMehod: T must match the property type.
                return (T)proInfo.GetValue(mLogicObj, null); ;
            }
            else
            {
                DebugLog("Can't reflect the GetProperty::(" + property + ")");
            }
        }
        else
        {
            DebugLog("The Logic Object is Null");
        }
        return default(T);
    }

    /// <summary>
    /// set the field of logic class,don't forget to set ::readonly=false
    /// </summary>
    /// <param name="field"></param>
    /// <param name="obj"></param>
    public void CallSetField(string field, System.Object obj)
    {
        if (mLogicObj != null)
        {

            FieldInfo fieldInfo = mLogicObj.GetType().GetField(field, BindingFlags.SetField | BindingFlags.Public | BindingFlags.Instance);
            if (fieldInfo != null)
            {
                // A readonly field cannot be written here, hence the note in the summary.
                fieldInfo.SetValue(mLogicObj, obj);
            }
            else
            {
                DebugLog("Can't reflect the SetField::(" + field + ")");
            }
        }
        else
        {
            DebugLog("The Logic Object is Null");
        }
    }
    /// <summary>
    ///  get the field of logic class object
    /// </summary>
    /// <typeparam name="T">return type</typeparam>
    /// <param name="field">field name</param>
    /// <returns></returns>
    public T CallGetField<T>(string field)
    {
        if (mLogicObj != null)
        {

            FieldInfo fieldInfo = mLogicObj.GetType().GetField(field, BindingFlags.GetField | BindingFlags.Instance | BindingFlags.Public);
            if (fieldInfo != null)
            {
                // T must match the field type or the cast throws.
                return (T)fieldInfo.GetValue(mLogicObj); ;
            }
            else
            {
                DebugLog("Can't reflect the GetField::(" + field + ")");
            }
        }
        else
        {
            DebugLog("The Logic Object is Null");
        }
        return default(T);
    }
    /// <summary>
    /// print debug infor
    /// </summary>
    /// <param name="messasge"></param>
    void DebugLog(string messasge)
    {
        // Logging is on by default; turn mIsDebug off to silence all reflection failure messages.
        if (mIsDebug)
            Debug.Log("DebugInfo::" + GetType().ToString() + "->" + messasge);
    }
    /// <summary>
    /// destroy self.    PlatformLogicManager.SharedManager() will create new one
    /// </summary>
    public void Destroy()
    {
        // Only drops the static reference; the logic object is not disposed and lives until
        // collected.
        mManager = null;
    }
}
