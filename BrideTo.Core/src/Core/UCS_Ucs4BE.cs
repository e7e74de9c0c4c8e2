/*
 * Describes four-byte values held byte-swapped as SwappedInt with a uint intermediate, tagged
 * DT.Zc, element multiplier 4, using UcsTranslateTables' untranslateable marker.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

public class UCS_Ucs4BE : UCS_Ucs
{
    public Type ValueType() => typeof(SwappedInt);

    public Type IntermediateType() => typeof(uint);

    public DT AvalCode() => DT.Zc;

    public int ValTypeSize() => 4;

    public uint Untranslateable() => UcsTranslateTables.Untranslateable;

    public int ElemMultiplier() => 4;
}
