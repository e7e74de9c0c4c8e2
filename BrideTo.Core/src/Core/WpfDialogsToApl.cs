using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>Shows a dialog of the host (a file or folder picker, a message box) and gives its answer.</summary>
    public delegate Aval OnShowWpfDialogHandler(string wpfDialogDesc, Aval avRight);

    /// <summary>
    /// The link through which the ⎕-functions that show dialogs reach the host program that can show
    /// them (Apl.InitWpfDialogs).
    /// </summary>
    public class WpfDialogsToApl
    {
        public event OnShowWpfDialogHandler OnShowWpfDialog;

        /// <summary>With no host listening there is no dialog, and the answer is null.</summary>
        internal Aval ShowWpfDialog(string wpfDialogDesc, Aval avRight) => OnShowWpfDialog?.Invoke(wpfDialogDesc, avRight);
    }
}
