/*
 * The scene name is marshalled as an inline buffer of 64 characters.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsPveLoadSceneConfig
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string scene_name;
}
