/*
 * Returns one line of text: the assembly version, two spaces, the UTC last-write time of the
 * assembly file formatted by the current culture, a space, then apl.ProductName; a null version
 * prints as empty.
 */
namespace BrideTo.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Reflection;
    using BrideTo.Data;

    internal partial class Quad
    {

        [DevStatus(Q.SYSVER, "CodeBy: Chris",
                             "Done")]
        internal static Aval SYSVER(Apl apl)
        {
            Assembly a = typeof(Quad).Assembly;

            Version? v = a.GetName().Version;

            DateTime dt = File.GetLastWriteTimeUtc(a.Location);

            return Aval.MakeChars($"{v}  {dt} {apl.ProductName}");
        }
    }
}
