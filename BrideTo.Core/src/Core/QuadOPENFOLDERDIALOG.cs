/*
 * Shows a folder-picker dialog through apl.OnShowWpfDialog, passing the right argument on
 * unchanged; the left argument is ignored, and a CPC session gets a DomainError.
 */
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {
        [DevStatus(Q.OPENFOLDERDIALOG, "CodeBy: Sam", null, null, null, null, null, null, null, null, 8)]
        internal static Aval OPENFOLDERDIALOG(Apl apl, Aval avLeft, Aval avRight) {
            if (apl.cpcInfo.IsCpc) throw new DomainError("⎕OpenFolderDialog is not supported in a CPC");
            return apl.OnShowWpfDialog("OpenFolderDialog", avRight);
        }
    }
}
