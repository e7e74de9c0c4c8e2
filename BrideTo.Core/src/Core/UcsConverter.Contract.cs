using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// One encoding of ⎕UCS: Set takes the array to read or fill; CountUcs4 and CopyToUcs4 decode it
/// into code points, CountType and CopyFromUcs4 encode code points into it. The copies return the
/// number of untranslateable characters.
/// </summary>
internal interface UcsConverter
{
    bool Set(Aval av);

    /// <summary>May replace ppThis by a converter for the byte order a byte order mark shows.</summary>
    int CountUcs4(ref UcsConverter ppThis);

    int CopyToUcs4(uint[] pUcs);

    int CountType(uint[] pUcs);

    int CopyFromUcs4(uint[] pUcs);

    DT GetAvalcode();
}
