using System.Diagnostics.CodeAnalysis;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Available Workspace Memory System Function
/// </summary>
internal partial class Quad
{
    [ExcludeFromCodeCoverage]
    [DevStatus(Q.WA, "CodeBy: Casey", "Done")]
    internal static Aval WA(Apl apl)
    {
        long wssize = GetWSSIZE();
        long wu = GetWU();

        // Free memory is the workspace size minus the memory in use, floored at zero, so over-use
        // never reports a negative value.
        long wa = wssize - wu;

        if (wa < 0)
            wa = 0;

        // Returned as a double so that large byte counts are kept.
        return new Aval((double)wa);    // that's it, return ⎕WA
    }
} // Quad
