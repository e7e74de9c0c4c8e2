/*
 * Holds a 4- or 2-byte integer as its bytes in the reverse of BitConverter's host order, which is
 * big-endian on a little-endian host. The value constructors and explicit casts reverse a number
 * into that layout, the byte[] constructors copy bytes already in that layout, and the implicit
 * conversion to uint or ushort reverses them back.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal struct SwappedInt
{
    private byte[] bytes;

    /// <summary>
    /// Example: on a little-endian host BitConverter gives 04 03 02 01 for 0x01020304, which is
    /// stored as 01 02 03 04.
    /// </summary>
    internal SwappedInt(uint v)
    {
        bytes = new byte[4];
        var n = BitConverter.GetBytes(v);
        bytes[0] = n[3];
        bytes[1] = n[2];
        bytes[2] = n[1];
        bytes[3] = n[0];
    }

    internal SwappedInt(byte[] byts, int s)
    {
        bytes = new byte[4];
        bytes[0] = byts[s];
        bytes[1] = byts[s + 1];
        bytes[2] = byts[s + 2];
        bytes[3] = byts[s + 3];
    }

    public static implicit operator uint(SwappedInt a)
    {
        var n = new[] { a.bytes[3], a.bytes[2], a.bytes[1], a.bytes[0] };
        return BitConverter.ToUInt32(n);
    }

    /// <summary>
    /// Returns the internal array, not a copy, so writing to it changes the value.
    /// </summary>
    public static implicit operator byte[](SwappedInt a) => a.bytes;

    public static explicit operator SwappedInt(uint v) => new (v);
}

internal struct SwappedShort
{
    private byte[] bytes;

    internal SwappedShort(ushort v)
    {
        bytes = new byte[2];
        var n = BitConverter.GetBytes(v);
        bytes[0] = n[1];
        bytes[1] = n[0];
    }

    internal SwappedShort(byte[] byts, int s)
    {
        bytes = new byte[2];
        bytes[0] = byts[s];
        bytes[1] = byts[s + 1];
    }

    internal SwappedShort(char[] chs, int s)
    {
        bytes = new byte[2];
        bytes[0] = Chars.ToZc(chs[s]);
        bytes[1] = Chars.ToZc(chs[s + 1]);
    }

    public static implicit operator ushort(SwappedShort a)
    {
        var b = new[] { a.bytes[1], a.bytes[0] };
        return BitConverter.ToUInt16(b);
    }

    public static implicit operator byte[](SwappedShort a) => a.bytes;

    public static explicit operator SwappedShort(ushort v) => new (v);
}
