/*
 * Describes four-byte uint values with a uint intermediate, tagged DT.Int, element multiplier 1,
 * using UcsTranslateTables' untranslateable marker.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

public class UCS_Ucs4 : UCS_Ucs
{
    public Type ValueType() => typeof(uint);

    public Type IntermediateType() => typeof(uint);

    public DT AvalCode() => DT.Int;

    public int ValTypeSize() => 4;

    public uint Untranslateable() => UcsTranslateTables.Untranslateable;

    public int ElemMultiplier() => 1;
}
