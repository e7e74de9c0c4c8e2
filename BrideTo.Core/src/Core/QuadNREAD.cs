/*
 * Forwards ⎕NREAD's left and right arguments to NativeFiles.NREAD and returns its result; no
 * checks are made here.
 */
using System.IO;
using static BrideTo.Data.MC;
using BrideTo.Core;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    /// <summary>
    /// ⎕NREAD - Read Native File
    /// </summary>
    [DevStatus(Q.NREAD, "CodeBy: Alex", "Done")]
    internal static Aval NREAD(Apl apl, Aval left, Aval right) {
        return apl.NativeFiles.NREAD(left, right);
    } // NREAD
}
