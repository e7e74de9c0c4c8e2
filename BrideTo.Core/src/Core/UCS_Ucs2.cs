/*
 * Describes uint values with a ushort intermediate, tagged DT.Int, four bytes each, element
 * multiplier 1, using UcsTranslateTables' untranslateable marker.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

public class UCS_Ucs2 : UCS_Ucs
{
    public Type ValueType() => typeof(uint);

    public Type IntermediateType() => typeof(ushort);

    public DT AvalCode() => DT.Int;

    public int ValTypeSize() => 4;

    public uint Untranslateable() => UcsTranslateTables.Untranslateable;

    public int ElemMultiplier() => 1;
}
