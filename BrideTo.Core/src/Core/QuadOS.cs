/*
 * Returns RuntimeInformation.OSDescription as a character vector, demoted to the Zc type by
 * DemoteCharToZc.
 */
using System.Runtime.InteropServices;
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {

        [DevStatus(Q.OS, "CodeBy: Sam", "Done", null, null, null, null, null, null, null, 10)]
        internal static Aval OS(Apl apl) {
            var ca = RuntimeInformation.OSDescription.ToCharArray();
            return new Aval(ca).DemoteCharToZc();
        }
    }
}
