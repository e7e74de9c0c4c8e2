/*
 * Describes two-byte values held as plain ushort in host order, tagged DT.Zc, element multiplier
 * 2, using UcsTranslateTables' untranslateable marker.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

public class UCS_Ucs2LE : UCS_Ucs
{
    public Type ValueType() => typeof(ushort);

    public Type IntermediateType() => typeof(ushort);

    public DT AvalCode() => DT.Zc;

    public int ValTypeSize() => 2;

    public uint Untranslateable() => UcsTranslateTables.Untranslateable;

    public int ElemMultiplier() => 2;
}
