using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Call C System Function
/// </summary>
internal partial class Quad
{
    [DevStatus(Q.WCALL, "CodeBy: Casey", "Done")]
    internal static Aval WCALL(Apl apl, Aval left, Aval right)
    {
        Debug.Assert(left == null);

        Si si = apl.Si;
        try
        {
            // The flag is set only for the duration of the worker call and is always cleared, even
            // if the call throws.
            si.Flags |= SiFlags.SFWOUT;
            Aval ret = apl.StartA32().QuadCall(Q32.QWCALL, right);
            // A resume request made during the call (as ⎕WI checks too) ends the running state.
            if (apl.axResume.nResume != ResumeReason.None)
                apl.ExRunning = false;

            return ret;
        }
        finally
        {
            si.Flags &= ~SiFlags.SFWOUT;
        }
    }
} // Quad
