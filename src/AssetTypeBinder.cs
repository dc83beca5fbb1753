using System;
using System.Runtime.Serialization;

/// <summary>
/// Lets BinaryFormatter build only the game's own types and the engine's, strings, primitives,
/// and arrays and generic collections of them, when it reads an asset's stored bytes; any other
/// type in the data throws.
/// </summary>
public class AssetTypeBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !Allowed(type))
        {
            throw new SerializationException("The asset holds a type it may not hold: " + typeName);
        }
        return type;
    }

    static bool Allowed(Type type)
    {
        if (type.IsArray)
        {
            return Allowed(type.GetElementType());
        }
        if (type.IsGenericType)
        {
            foreach (Type argument in type.GetGenericArguments())
            {
                if (!Allowed(argument))
                {
                    return false;
                }
            }
            return type.Namespace == "System.Collections.Generic" && type.Assembly == typeof(object).Assembly;
        }
        return type.IsPrimitive || type == typeof(string) || type == typeof(object)
            || type.Assembly == typeof(AssetTypeBinder).Assembly || type.Assembly == typeof(UnityEngine.Object).Assembly;
    }
}
