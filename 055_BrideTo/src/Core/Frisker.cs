using System;

namespace BrideTo.Core
{
    /// <summary>
    /// )FRISK: searches the workspace for consistency errors.
    /// </summary>
    internal static class Frisker
    {
        /// <summary>Gives the text of the problems found, or an empty string when there are none.</summary>
        internal static string Frisk(Apl apl)
            => throw new NotImplementedException(")FRISK workspace check (issue 8)");
    }
}
