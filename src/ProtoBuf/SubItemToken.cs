/*
 * Immutable struct wrapping one internal int, opaque to code outside the assembly.
 */
namespace ProtoBuf
{
    public struct SubItemToken
    {
        internal readonly int value;
        internal SubItemToken(int value) { this.value = value; }
    }
}
