/*
 * Implements ⎕WB, the worker buffer size held in apl.WBufSize, which can be changed only while the
 * APL32 worker is not running.
 */
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Worker Buffer System Function
/// </summary>
internal partial class Quad
{
    [DevStatus(Q.WB, "CodeBy: Casey")]
    internal static Aval WB(Apl apl)
    {
        return new Aval(apl.WBufSize);
    }

    internal static void WB(Apl apl, Aval av)
    {
        if (apl.IsA32Running)
            throw new SequenceError("⎕WB must be set before using ⎕WI, ⎕WCALL, etc.");

        apl.WBufSize = av.GetInt();
    }
} // Quad
