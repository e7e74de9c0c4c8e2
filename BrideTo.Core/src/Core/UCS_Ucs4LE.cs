/*
 * Describes four-byte uint values in host order with a uint intermediate, tagged DT.Zc, element
 * multiplier 4, using UcsTranslateTables' untranslateable marker.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

public class UCS_Ucs4LE : UCS_Ucs
{
    public Type ValueType() => typeof(uint);

    public Type IntermediateType() => typeof(uint);

    public DT AvalCode() => DT.Zc;

    public int ValTypeSize() => 4;

    public uint Untranslateable() => UcsTranslateTables.Untranslateable;

    public int ElemMultiplier() => 4;
}
