using System;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Describes UTF-16 in native byte order, two bytes per unit.
/// </summary>
public class UCS_Utf16LE : UCS_Utf
{
    public Type ValueType() => typeof(ushort);

    public DT AvalCode() => DT.Zc;

    public int ValTypeSize() => 2;

    public uint Untranslateable() => UcsTranslateTables.Untranslateable;

    public EndianType Endian() => EndianType.EndianNative;
}
