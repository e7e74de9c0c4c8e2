using System;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Describes a UTF layout for UcsConverter_Utf16 and UcsConverter_Utf32: the unit type (its byte
/// order), the array type, the unit size, the replacement for untranslateable values and whether
/// the byte order is fixed or read from a byte order mark.
/// </summary>
public interface UCS_Utf
{
    Type ValueType();

    DT AvalCode();

    int ValTypeSize();

    uint Untranslateable();

    EndianType Endian();
}
