/*
 * Returns the assembly version as the integer vector Major Minor Build Revision; any component the
 * version leaves undefined appears as -1.
 */
namespace BrideTo.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.SYSVERN, "CodeBy: Sam",
                              "Done")]
        internal static Aval SYSVERN(Apl apl)
        {
            Assembly a = typeof(Quad).Assembly;

            Version v = a.GetName().Version;

            return new Aval(new int[4] {v.Major, v.Minor, v.Build, v.Revision});
        }
    }
}
