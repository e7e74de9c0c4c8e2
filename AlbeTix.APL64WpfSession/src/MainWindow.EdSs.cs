using BrideTo.Data;

namespace AlbeTix.APL64WpfSession
{
    // The spreadsheet editor's part of the main window (WinEdSs, over SpreadsheetGear.Windows.WPF's WorkbookView).
    public partial class MainWindow
    {
        #region Spreadsheet editor

        /// <summary>The interpreter's spreadsheet edits come to OnApl_OnEdSs.</summary>
        partial void SubscribeEdSs() => OnApl.OnEdSs += OnApl_OnEdSs;

        /// <summary>
        /// The spreadsheet editor edits the value in a modal window and gives back the value as it
        /// stands when the window closes.
        /// </summary>
        private Aval OnApl_OnEdSs(string avalName, Aval aval, string errPrefix)
        {
            return Dispatcher.Invoke(() =>
            {
                WinEdSs w = new WinEdSs
                {
                    Owner = this, apl = apl, ProductName = ProductName, objName = avalName, obj = aval,
                    aplSessionOptions = aplSessionOptions, aplEditorOptions = aplEditorOptions
                };
                w.ShowDialog();
                return w.obj;
            });
        }

        #endregion
    }
}
