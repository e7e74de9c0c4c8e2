using System;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Describes UTF-16 big-endian: byte-swapped order, two bytes per unit.
/// </summary>
public class UCS_Utf16BE : UCS_Utf
{
    public Type ValueType() => typeof(SwappedShort);

    public DT AvalCode() => DT.Zc;

    public int ValTypeSize() => 2;

    public uint Untranslateable() => UcsTranslateTables.Untranslateable;

    public EndianType Endian() => EndianType.EndianSwapped;
}
