/*
 * A WPF window hosts an Apl engine. On first activation it removes its own Activated handler,
 * routes the engine's dialog requests to a handler that shows a WpfDialogs window, and starts
 * loading a workspace from a stream on a background task. Dialog requests run on the UI thread and
 * block until the dialog closes. When the load ends, whether it succeeded or failed, the window
 * closes itself through the dispatcher.
 */
using BrideTo.Core;
using BrideTo.Data;
using AlbeTix.WpfDialogs;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace AlbeTix.WinRuntime
{
    /// <summary>
    /// Interaction logic for AlbeTix.WinRuntime.xaml
    /// </summary>
    public partial class WinRuntime : Window
    {
        public WinRuntime()
            => InitializeComponent();

        public AlbeTix.AplCmdLineArgs.AplCmdLineArgs aplCmdLineArgs { get; set; }

        /// <summary>
        /// Apl engine instance.
        /// </summary>
        internal Apl _Apl { get; set; }

        public SessionConfigOpts.AplSessionOptions aplSessionOptions { get; set; }
        public Stream wsContentStream { get; set; }
        public string runtimeExeName { get; set; }

        private void winRt_Activated(object sender, EventArgs e)
        {
            _Apl.Logger.LogInformation("winRt.Activated event handler started.");

            _Apl.Logger.LogInformation("About to setup WpfDialogsToApl interface handler.");
            _Apl.InitWpfDialogs().OnShowWpfDialog += WpfDialogsToApl_OnShowWpfDialog;

            _Apl.Logger.LogInformation("About to load ws.");
            // Removing the handler here keeps the dialog hookup and the workspace load from
            // running again each time the window is reactivated.
            Activated -= winRt_Activated;
            DataContext = this;
            LoadWs();
        }

        private Aval WpfDialogsToApl_OnShowWpfDialog(string wpfDialogDesc, Aval avRight)
        {
            WpfDialogs.WpfDialogs wpfDialog;

            wpfDialog = new WpfDialogs.WpfDialogs
            {
                _Apl = _Apl,
                WpfDialogDesc = wpfDialogDesc,
                avRight = avRight
            };

            // Dispatcher.Invoke runs the modal dialog on the UI thread and blocks the calling
            // thread until it closes, then hands the dialog's result back to the engine.
            return Dispatcher.Invoke(() =>
            {
                wpfDialog.ShowDialog();
                return wpfDialog.wpfDialogsResult;
            });
        }

        public void LoadWs()
        {
            Task.Run(() =>
            {
                try
                {
                    // Load statuses 0 and 1 count as success; any other value is logged and shown
                    // in an error box.
                    if (_Apl.LoadWorkspaceFromStream(wsContentStream, true) is var loadResult && (int)loadResult is not (0 or 1))
                    {
                        _Apl.Logger.LogError($"Could not load application start-up workspace. Load status:{loadResult}");
                        MessageBox.Show("Could not load application start-up workspace", runtimeExeName, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    _Apl.Logger.LogError(ex, "Could not load application start-up workspace");
                    MessageBox.Show(ex.Message, runtimeExeName, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                finally
                {
                    // The finally block runs on every path, including the early returns, so the
                    // window closes after the load completes, fails or throws.
                    Dispatcher.BeginInvoke(() => Close());
                }
            });
        }
    }
}
