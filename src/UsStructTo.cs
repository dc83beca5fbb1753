using System;
using System.Runtime.InteropServices;

/// <summary>
/// Copies a room-broadcast struct to its raw bytes and back, in the struct's sequential layout.
/// </summary>
public static class UsStructTo
{
    public static byte[] StructToBytes<T>(this T data) where T : struct
    {
        int size = Marshal.SizeOf(typeof(T));
        byte[] bytes = new byte[size];
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try
        {
            Marshal.StructureToPtr(data, buffer, false);
            Marshal.Copy(buffer, bytes, 0, size);
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
        return bytes;
    }

    /// <summary>
    /// Reads a T from the start of bytes; bytes must hold at least the struct's size.
    /// </summary>
    public static T BytesToStruct<T>(byte[] bytes) where T : struct
    {
        int size = Marshal.SizeOf(typeof(T));
        if (bytes == null || bytes.Length < size)
        {
            throw new ArgumentException("too few bytes for " + typeof(T).Name);
        }
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try
        {
            Marshal.Copy(bytes, 0, buffer, size);
            return (T)Marshal.PtrToStructure(buffer, typeof(T));
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }
}
