/*
 * Two dialogs manage the session's documentation settings and fetch documentation files into a
 * local folder. The options window edits the local folder, viewer application and access timeout
 * on a shared AplSessionOptions object. On first activation it keeps an XML round-trip copy of
 * that object so the folder path can be restored if the window closes without OK. Its download
 * button checks the folder, then opens the download window modally, passing the options and window
 * states and reading both back afterwards. The download window reads a list of file addresses and
 * copies the selected ones into the folder, flagging each row's outcome.
 */
using AlbeTix.AplCmdLineArgs;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using AlbeTix.WpfDataGridTools;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Windows.Shapes;

namespace AlbeTix.APL64WpfSession
{
    // implements the INotifyPropertyChanged interface
    public partial class WinHelpDownload : Window, INotifyPropertyChanged
    {
        #region Members

            /// <summary>
            /// Backing field for aplSessionOptions; the options window hands in its own object
            /// before ShowDialog and reads the property back once the dialog returns.
            /// </summary>
            AplSessionOptions _aplSessionOptions;

            private ObservableCollection<DocFile> _DocFileColl = new ObservableCollection<DocFile>();
            /// <summary>
            /// The setter raises PropertyChanged, so the grid rebinds when activation swaps in a
            /// fully built collection in a single assignment.
            /// </summary>
            public ObservableCollection<DocFile> DocFileColl
            {
                get
                {
                    return _DocFileColl;
                }
                set
                {
                    _DocFileColl = value;
                    OnPropertyChanged();
                }
            }

        public string ProductName { get; set; }

        /// <summary>
        /// One grid row per entry in the downloaded list. DocSourcePath is both the download
        /// address and, through its last segment, the local file name. ExistsLocally is set at load
        /// time and again after a successful write. Downloaded and CouldNotBeDownloaded are cleared
        /// on every row at the start of each run, and at most one of them is set per run.
        /// </summary>
        public class DocFile : INotifyPropertyChanged
        {
            private string _DocSourcePath;
            public string DocSourcePath
            {
                get
                {
                    return _DocSourcePath;
                }
                set
                {
                    _DocSourcePath = value;
                    OnPropertyChanged();
                }
            }

            private bool _ExistsLocally;
            public bool ExistsLocally
            {
                get
                {
                    return _ExistsLocally;
                }
                set
                {
                    _ExistsLocally = value;
                    OnPropertyChanged();
                }
            }

            private bool _Downloaded;
            public bool Downloaded
            {
                get
                {
                    return _Downloaded;
                }
                set
                {
                    _Downloaded = value;
                    OnPropertyChanged();
                }
            }

            private bool _CouldNotBeDownloaded;
            public bool CouldNotBeDownloaded
            {
                get
                {
                    return _CouldNotBeDownloaded;
                }
                set
                {
                    _CouldNotBeDownloaded = value;
                    OnPropertyChanged();
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName fills in the calling property's name, so the setters above pass no
            /// argument.
            /// </summary>
            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The options window sets this in an object initializer, so SetToolTipBehavior runs before
        /// the Activated handler calls ResetToolTipBehavior.
        /// </summary>
        public AplSessionOptions aplSessionOptions
            {
                get
                {
                    return _aplSessionOptions;
                }
                set
                {
                    _aplSessionOptions = value;
                    OnPropertyChanged();
                    ToolTipBehavior.SetToolTipBehavior(this, value);
                }
            }

            /// <summary>
            /// Replaced by Init_WinStates on first activation, and written back on closing under
            /// this window's Name; the options window copies it back after ShowDialog.
            /// </summary>
            public WinStates winStates { get; set; } = new WinStates();

        #endregion
        #region Constructor

        public WinHelpDownload()
            {
                InitializeComponent();
            }

        #endregion
        #region override

            /// <summary>
            /// Set by the Cancel button and checked only before each file starts. It is cleared at
            /// the start of a run and again when a cancel is honoured.
            /// </summary>
            bool cancelDocumentationDownload = false;

            /// <summary>
            /// Failure count for the current run; bnDownload_Click resets it to 0 before the loop.
            /// </summary>
            int _NFilesWhichCouldNotBeDownloaded = 0;
            public int NFilesWhichCouldNotBeDownloaded
            {
                get
                {
                    return _NFilesWhichCouldNotBeDownloaded;
                }

                set
                {
                    _NFilesWhichCouldNotBeDownloaded = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Holds the address of the file being fetched and is passed directly to
            /// GetByteArrayAsync. It is cleared to empty when a run ends or is cancelled.
            /// </summary>
            private string _FileDownloadingName = "";
            public string FileDownloadingName
            {
                get
                {
                    return _FileDownloadingName;
                }
                set
                {
                    _FileDownloadingName = value;
                    OnPropertyChanged();
                }
            }

        #endregion
        #region Event Handlers

            private void winHelpDownload_Activated(object sender, EventArgs e)
            {
                // Unsubscribing makes the setup below run only on the first activation, not each
                // time the window regains focus.
                Activated -= winHelpDownload_Activated;

                DataContext = this;
                ToolTipBehavior.ResetToolTipBehavior(this);
                Title = ProductName + ": Documentation File Download";

                // Restores the saved window state for this Name before the list is fetched.
                winStates = WinStates.Init_WinStates(winStates, this, Name, false);

                // The same one-second floor applies here. A failed or timed-out list request
                // yields an empty list, because the result is awaited synchronously.
                using var hc = new HttpClient { Timeout = new TimeSpan(0, 0, Math.Max(1, aplSessionOptions.DocumentationAccessTimeout)) };
                {
                    // Read the list of Documentation files
                    string[] docFileList;
                    // Each non-blank line of this text resource is taken as one downloadable file
                    // address.
                    string sourceUrl = @"https://docs.vendor.example/APL64/UserDocumentation/DocFileList.txt";
                    string html;
                    try
                    {
                        html = hc.GetStringAsync(sourceUrl).Result;
                    }
                    catch
                    {
                        html = string.Empty;
                    }

                    // Blank lines are dropped, so an empty response, including one caused by a
                    // failed request, produces zero entries.
                    docFileList = html.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

                    var tempDocFileColl = new ObservableCollection<DocFile>();
                    foreach (var dfl in docFileList)
                    {
                        var df = new DocFile { DocSourcePath = dfl, Downloaded = false, CouldNotBeDownloaded = false };
                        // For an entry ending in ".../UserDocumentation/Guide.pdf" with a local
                        // folder of C:\Docs, GetFileName gives Guide.pdf and the check looks for
                        // C:\Docs\Guide.pdf.
                        string localPath = System.IO.Path.Combine(aplSessionOptions.LocalDocumentationPath, System.IO.Path.GetFileName(dfl));
                        df.ExistsLocally = System.IO.File.Exists(localPath);
                        tempDocFileColl.Add(df);
                    }
                    DocFileColl = tempDocFileColl;
                }

                // With nothing to offer, the window closes straight away, and the options window's
                // ShowDialog returns without the user seeing a grid.
                if (DocFileColl.Count == 0)
                    Close();
                return;
            }

            private void winHelpDownload_Closing(object sender, System.ComponentModel.CancelEventArgs e)
            {
                // Stores this window's current placement in winStates under its Name, which the
                // caller then reads back.
                winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
            }

            private void bnSelectAll_Click(object sender, RoutedEventArgs e)
            {
                // Clears the selection first, so only the rows chosen in the loop end up selected.
                dgDocFiles.SelectedIndex = -1;
                int nRows = dgDocFiles.Items.Count;
                for (int n = 0; n < nRows; n++)
                {
                    DgTools.SelectRowByIndex(dgDocFiles, n);
                }
            }

            private void bnSelectNone_Click(object sender, RoutedEventArgs e)
            {
                dgDocFiles.SelectedIndex = -1;
            }

            /// <summary>
            /// Selects only rows whose file was not found locally, using ExistsLocally as set at
            /// load time or after a successful download.
            /// </summary>
            private void bnSelectNonExisting_Click(object sender, RoutedEventArgs e)
            {
                dgDocFiles.SelectedIndex = -1;
                int nRows = dgDocFiles.Items.Count;
                for (int n = 0; n < nRows; n++)
                {
                    if (!(dgDocFiles.Items[n] as DocFile).ExistsLocally)
                        DgTools.SelectRowByIndex(dgDocFiles, n);
                }
            }

            private void bnDownload_Click(object sender, RoutedEventArgs e)
            {
                // Stops here before anything is frozen or reset, so an empty selection leaves all
                // row flags untouched.
                if (dgDocFiles.SelectedItems.Count == 0)
                {
                    MessageBox.Show("Select some files!", ProductName + ": Documentation File Download", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                { // Freeze the window's controls
                    // These controls stay disabled until the cancel branch runs or the last
                    // selected item is processed in the finally block.
                    dgDocFiles.IsEnabled = bnDownload.IsEnabled = bnSelectAll.IsEnabled = bnSelectNone.IsEnabled = bnSelectNonExisting.IsEnabled = textBoxTimeout.IsEnabled = false;
                }

                NFilesWhichCouldNotBeDownloaded = 0;
                cancelDocumentationDownload = false;

                // Clears the outcome flags on every row, not only the selected ones, so marks from
                // an earlier run do not linger.
                foreach (DocFile df in dgDocFiles.Items)
                {
                    df.Downloaded = df.CouldNotBeDownloaded = false;
                }

                using var hc = new HttpClient { Timeout = new TimeSpan(0, 0, Math.Max(1, aplSessionOptions.DocumentationAccessTimeout)) };
                { 
                    // Files are handled in SelectedItems order, one at a time.
                    foreach (var sourceDocumentation in dgDocFiles.SelectedItems)
                    {
                        dgDocFiles.ScrollIntoView(sourceDocumentation);
                        var docFile = (DocFile)sourceDocumentation;
                        // Because the check runs before each file, a file that has started always
                        // finishes. On cancel the controls are re-enabled here, because the
                        // finally block that normally does this only fires for the last selected
                        // item.
                        if (cancelDocumentationDownload)
                        {
                        cancelDocumentationDownload = false;
                        FileDownloadingName = string.Empty;
                        dgDocFiles.IsEnabled = bnDownload.IsEnabled = bnSelectAll.IsEnabled = bnSelectNone.IsEnabled = bnSelectNonExisting.IsEnabled = textBoxTimeout.IsEnabled = true;
                        break;
                        }
                        FileDownloadingName = docFile.DocSourcePath;
                        string targetPath = System.IO.Path.Combine(aplSessionOptions.LocalDocumentationPath, System.IO.Path.GetFileName(FileDownloadingName));
                        // Invoke waits for the lambda to finish, so downloads run one after
                        // another. ApplicationIdle ranks below input and rendering, so the scroll
                        // and the FileDownloadingName binding update can be processed before each
                        // fetch.
                        this.Dispatcher.Invoke(() =>
                        {
                            try
                            {
                                byte[] data = hc.GetByteArrayAsync(FileDownloadingName).Result;
                                // An empty body counts as a failure and writes no file, so an
                                // existing local copy is left as it is.
                                if (data == null || data.Length == 0)
                                {
                                    NFilesWhichCouldNotBeDownloaded++;
                                    docFile.CouldNotBeDownloaded = true;
                                }
                                else
                                {
                                    // Overwrites any local file with the same name.
                                    System.IO.File.WriteAllBytes(targetPath, data);
                                    docFile.Downloaded = true;
                                    docFile.ExistsLocally = true;
                                }
                            }
                            catch
                            {
                                // Request errors, timeouts and write failures all land here; the
                                // row is counted as failed only when an address was set.
                                if (!String.IsNullOrEmpty(FileDownloadingName))
                                {
                                    NFilesWhichCouldNotBeDownloaded++;
                                    docFile.CouldNotBeDownloaded = true;
                                }
                            }
                            finally
                            {
                                // Compares the current item with the last entry in SelectedItems;
                                // only after that file are the address cleared and the frozen
                                // controls re-enabled.
                                if (sourceDocumentation == dgDocFiles.SelectedItems[dgDocFiles.SelectedItems.Count - 1])
                                {
                                    FileDownloadingName = string.Empty;
                                    dgDocFiles.IsEnabled = bnDownload.IsEnabled = bnSelectAll.IsEnabled = bnSelectNone.IsEnabled = bnSelectNonExisting.IsEnabled = textBoxTimeout.IsEnabled = true;
                                }
                            }
                        }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                }
            }

            private void bnCancel_Click(object sender, RoutedEventArgs e)
            {
                // Only raises the flag; the download loop acts on it before its next file.
                cancelDocumentationDownload = true;
            }

        //-----------------------------------------------------------
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises the event for the window's own properties, such as
            /// NFilesWhichCouldNotBeDownloaded and FileDownloadingName, which the window binds to
            /// because DataContext is the window itself.
            /// </summary>
            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        #endregion
    }
    /// <summary>
    /// Interaction logic for WinHelpOptions.xaml
    /// </summary>
    // We implement the INotifyPropertyChanged interface so that updates are registered anywhere
    public partial class WinHelpOptions : Window, INotifyPropertyChanged
    {
        #region members
        /// <summary>
        /// Prefix for window titles and message boxes, and passed on to the download window.
        /// </summary>
        public string ProductName { get; set; }

        AplSessionOptions _aplSessionOptions;
            public AplSessionOptions aplSessionOptions
            {
                get
                {
                    return _aplSessionOptions;
                }
                set
                {
                    _aplSessionOptions = value;
                    OnPropertyChanged();
                    ToolTipBehavior.SetToolTipBehavior(this, value);
                }
            }

            public WinStates winStates { get; set; } = new WinStates();

            /// <summary>
            /// Independent copy taken on first activation; the closing handler uses only its
            /// LocalDocumentationPath.
            /// </summary>
            AplSessionOptions priorAplSessionOptions;

            /// <summary>
            /// Becomes true only after OK has passed the folder check; the closing handler relies
            /// on it.
            /// </summary>
            bool userClickedOK = false;
        #endregion
        #region Constructor
            public WinHelpOptions()
            {
                InitializeComponent();
            }
        #endregion

        
        #region Event handlers
        private void WinHelpOptions_OnActivated(object sender, EventArgs e)
        {
            // Unsubscribing makes the snapshot below be taken once, from the values the window
            // opened with.
            Activated -= WinHelpOptions_OnActivated;

            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            Title = ProductName + ": Documentation Options";

            winStates = WinStates.Init_WinStates(winStates, this, Name, false);

            // Serializing and deserializing produces a separate object, so later edits to
            // aplSessionOptions do not change the snapshot.
            priorAplSessionOptions = AplSessionOptions.DeSerializeFromXML(AplSessionOptions.SerializeToXML(aplSessionOptions));
        }

        private void WinHelpOptions_OnClosing(object sender, CancelEventArgs e)
        {
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);

            // Closing by Cancel or the title bar restores only the folder path. The viewer
            // application and timeout edits stay in the shared object.
            if (!userClickedOK)
            {
                aplSessionOptions.LocalDocumentationPath = priorAplSessionOptions.LocalDocumentationPath;
            }
        }
                
        private void BnBrowseLocalDocumentationPath_OnClick(object sender, RoutedEventArgs e)
        {
            // Opens at the current folder; choosing one writes it into the options at once, and
            // the closing handler reverts it unless OK is clicked.
            var f = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = ProductName + ": Select Local Documentation Path",
                UseDescriptionForTitle = true,
                ShowNewFolderButton = false,
                SelectedPath = aplSessionOptions.LocalDocumentationPath
            };

            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                aplSessionOptions.LocalDocumentationPath = f.SelectedPath;
            }
        }

        private void BnCancel_OnClick(object sender, RoutedEventArgs e)
        {

            // Leaves the flag false so that the closing handler restores the prior folder path.
            userClickedOK = false;

            Close();
        }

        /// <summary>
        /// The timeout is floored at one second, so 0 or a negative value gives 1 s and 30 gives 30
        /// s. After trimming, a whitespace-only path becomes empty and is accepted here, because
        /// only a non-empty path that is missing is rejected.
        /// </summary>
        private void BnOK_OnClick(object sender, RoutedEventArgs e)
        {
            //Make sure we don't get bogus timeout values
            MainWindow.httpClientTimeout = new TimeSpan(0, 0, Math.Max(1, aplSessionOptions.DocumentationAccessTimeout));

            aplSessionOptions.LocalDocumentationPath = aplSessionOptions.LocalDocumentationPath.Trim();
            if (!String.IsNullOrEmpty(aplSessionOptions.LocalDocumentationPath) && !System.IO.Directory.Exists(aplSessionOptions.LocalDocumentationPath))
            {
                MessageBox.Show("Local Documentation Path does not exist:\n" + aplSessionOptions.LocalDocumentationPath, ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            
            userClickedOK = true;

            Close();
        }

        /// <summary>
        /// Hands the link's address to the shell's default handler; marking the event handled stops
        /// further routing.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = e.Uri.AbsoluteUri,
            });
            e.Handled = true;
        }

        private void BnDownloadDocumentationFiles_OnClick(object sender, RoutedEventArgs e)
        {
            // Unlike OK, an empty path is refused here, because the download window combines it
            // with each file name.
            if (String.IsNullOrEmpty(aplSessionOptions.LocalDocumentationPath))
            {
                MessageBox.Show("Download Documentation Failed\nLocal Documentation Path is empty!", ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else if (!System.IO.Directory.Exists(aplSessionOptions.LocalDocumentationPath))
            {
                MessageBox.Show("Download Documentation Failed\nCannot access Local Documentation Path:\n" + aplSessionOptions.LocalDocumentationPath, ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Runs modally, owned by this window; the object-initializer order puts
            // aplSessionOptions in place before the window activates.
            var whd = new WinHelpDownload { ProductName = ProductName, winStates = winStates, aplSessionOptions = aplSessionOptions, Owner = this };
            whd.ShowDialog();
            // Takes back the states and options the download window ended with, so its saved
            // placement is kept.
            winStates = whd.winStates;
            aplSessionOptions = whd.aplSessionOptions;
        }

            public static void Refresh(UIElement uiElement)
            {
                // Invoke blocks until the empty delegate runs at Render priority, which happens
                // only after queued work of Render or higher priority.
                uiElement.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
            }

            /// <summary>
            /// A shared no-op delegate, so Refresh does not allocate a new one on each call.
            /// </summary>
            private static Action EmptyDelegate = delegate () { };

        #endregion

        private void bnBrowseViewerApplication_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new Microsoft.Win32.OpenFileDialog();
            // Limits the choice to executables; the picked path goes straight into the options and
            // is not reverted if the window is later cancelled.
            ofd.Filter = ProductName + ": Viewer Application (*.exe) | *.exe;";
            ofd.AddExtension = false;
            ofd.CheckFileExists = ofd.CheckPathExists = true;
            ofd.DefaultExt = ".exe";
            ofd.Multiselect = false;
            ofd.Title = "Documentation: Select Viewer Application";
            if (ofd.ShowDialog() == true)
            {
                aplSessionOptions.DocumentationViewerApplication = ofd.FileName;
            }
        }

        //-----------------------------------------------------------
        public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises the event for the options window's own properties, which its bindings use
            /// because DataContext is the window itself.
            /// </summary>
            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }

    }
}
