/*
 * Returns the platform's Environment.NewLine string as a character value for ⎕NEWLINE.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NEWLINE, "CodeBy: Sam")]
    internal static Aval NEWLINE(Apl apl) {
        return new Aval(Environment.NewLine);
    }

} // End NEWLINE
