/*
 * Packed record holding only the 64-bit bullet_id, 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsBulletClearNotify
{
    public long bullet_id;
}
