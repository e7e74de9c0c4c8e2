using System;
using System.Collections.Generic;
using System.Linq;

namespace BrideTo.Core;

internal partial class Quad
{
    /// <summary>
    /// The encoding names ⎕UCS accepts, matched exactly: the name of each Encoding value with '-'
    /// for '_', e.g. UTF-8, UCS-2BE, X-AV-UCS, ISO-8859-1.
    /// </summary>
    internal static readonly Dictionary<string, UcsEncoding.Encoding> UcsEncodings =
        Enum.GetValues<UcsEncoding.Encoding>()
            .Where(e => e != UcsEncoding.Encoding.INVALID)
            .ToDictionary(e => e.ToString().Replace('_', '-'));
}
