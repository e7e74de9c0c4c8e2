/*
 * Shows a save-file dialog through apl.OnShowWpfDialog, passing the right argument on unchanged;
 * the left argument is ignored, and a CPC session gets a DomainError.
 */
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {

        [DevStatus(Q.SAVEFILEDIALOG, "CodeBy: Sam", null, null, null, null, null, null, null, null, 8)]
        internal static Aval SAVEFILEDIALOG(Apl apl, Aval avLeft, Aval avRight) {
            if (apl.cpcInfo.IsCpc) throw new DomainError("⎕SaveFileDialog is not supported in a CPC");
            return apl.OnShowWpfDialog("SaveFileDialog", avRight);
        }
    }
}
