/*
 * Singleton that creates a "PlatformState" object by reflection and forwards calls to its public
 * methods by name. When that type or its parameterless constructor is missing, every call does
 * nothing and returns false or null.
 */
using UnityEngine;
using System;
using System.Reflection;


public class PlatformCall : Singleton <PlatformCall>
{
	private object mPlatform;
	
	public PlatformCall()
	{
		// Type.GetType with an unqualified name searches only the calling assembly and mscorlib.
		Type type = Type.GetType("PlatformState");
		if (null != type)
		{
			Debug.Log("Get class");
			ConstructorInfo cons = type.GetConstructor(Type.EmptyTypes);
			if (null != cons) 
			{
				mPlatform = cons.Invoke(null);
				
				Debug.Log("Platform " + (null != mPlatform));
			}
			else
				Debug.Log("cons is null");
		}
		else
			Debug.Log("platform.PlatformState error!");
	}
	
	public void SetMessageObjName(string objName)
	{			
		if (null != mPlatform)
		{
			Type type = mPlatform.GetType();
			MethodInfo method = type.GetMethod("SetMessageObjName");
			
			method.Invoke(mPlatform, new object[] {objName});
		}
	}

	/// <summary>
	/// Returns true only when a method with that name was found and invoked. Exceptions thrown by
	/// the method propagate wrapped in a TargetInvocationException.
	/// </summary>
	public bool Call(string func, params object[] Params)
	{
		if (null != mPlatform)
		{
			Type t = mPlatform.GetType();
			MethodInfo m = t.GetMethod(func);
			if (null != m)
			{
				m.Invoke(mPlatform, Params);
				return true;
			}
			else
			{
				Debug.LogWarning("call " + func + " Error!");
			}

			return false;
		}
		
		return false;
	}
	
	/// <summary>
	/// A null result means the platform or method was missing, or that the method returned null or
	/// void.
	/// </summary>
	public object CallToReturnVal(string func, params object[] Params)
	{
		if (null != mPlatform)
		{
			Type t = mPlatform.GetType();
			MethodInfo m = t.GetMethod(func);
			if (null != m)
			{
				return m.Invoke(mPlatform, Params);
			}else{
				Debug.LogWarning("call " + func + " Error!");
			}
		}
		return null;
	}
	
	/// <summary>
	/// Takes the argument array directly instead of through params, and reports a missing method
	/// with LogError instead of a warning.
	/// </summary>
	public void CallWithArray(string func, object[] Params)
	{
		if (null != mPlatform)
		{
			Type t = mPlatform.GetType();
			MethodInfo m = t.GetMethod(func);
			if (null != m)
			{
				m.Invoke(mPlatform, Params);
			}
			else
			{
				Debug.LogError("call " + func + " Error!");
			}
		}
	}
}
