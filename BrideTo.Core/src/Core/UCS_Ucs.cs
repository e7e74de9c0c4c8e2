using System;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Describes a fixed-width UCS layout for UcsConverter_Ucs: the stored value type (its byte order),
/// the intermediate type that limits the range, the array type, the element size and the
/// replacement for values out of range.
/// </summary>
public interface UCS_Ucs
{
    Type ValueType();

    Type IntermediateType();

    DT AvalCode();

    int ValTypeSize();

    uint Untranslateable();

    int ElemMultiplier();
}
