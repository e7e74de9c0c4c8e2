/*
 * Implements ⎕WGIVE as a call without a left argument that passes its right argument, as an
 * integer, to the executor's QuadGive and returns null.
 */
using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Worker Give System Function
/// </summary>
internal partial class Quad
{
    [DevStatus(Q.WGIVE, "CodeBy: Casey", "Done")]
    internal static Aval WGIVE(Apl apl, Aval avLeft, Aval avRight)
    {
        Debug.Assert(avLeft == null, "Quad.WGIVE expected avLeft == null");

        apl.Executor.QuadGive(avRight.GetInt());

        return null;
    }
} // Quad
