/*
 * Describes two-byte ushort units tagged DT.Zc whose byte order is left unspecified, using
 * UcsTranslateTables' untranslateable marker.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

public class UCS_Utf16 : UCS_Utf
{
    public Type ValueType() => typeof(ushort);

    public DT AvalCode() => DT.Zc;

    public int ValTypeSize() => 2;

    public uint Untranslateable() => UcsTranslateTables.Untranslateable;

    public EndianType Endian() => EndianType.EndianUnspecified;
}
