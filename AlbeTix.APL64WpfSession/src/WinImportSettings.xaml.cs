/*
 * Dialog in which the user picks an exported settings XML file and ticks which of fifteen setting
 * groups to import. Each checkbox binds to a bool property that raises PropertyChanged, and the
 * Select All and Clear buttons set all fifteen at once. On first activation the window warns that
 * continuing restarts the product with a clear workspace, and it closes itself unless the user
 * clicks OK. The OK button checks that the file exists, asks again and sets userClickedOK before
 * closing. The caller reads that flag, SettingsSource and the Import* properties after the window
 * closes, since this class performs no import itself.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.IO;
using System.Runtime.CompilerServices;
using AlbeTix.EnumLib;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using Microsoft.Win32;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinImportSettings : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// A fresh instance is handed to Init_WinStates on first activation and then replaced by
        /// what that call returns.
        /// </summary>
        public MaintWinState.WinStates winStates { get; set; } = new MaintWinState.WinStates();

        AplSessionOptions _aplSessionOptions;
        /// <summary>
        /// The setter raises PropertyChanged for bindings and passes the new options to
        /// ToolTipBehavior.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            get => _aplSessionOptions;
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged(nameof(aplSessionOptions));
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }

        /// <summary>
        /// Starts empty; File.Exists returns false for an empty path, so OK is refused until Browse
        /// or the bound text box supplies a file.
        /// </summary>
        private string _SettingsSource = String.Empty;
        public string SettingsSource
        {
            get => _SettingsSource;
            set
            {
                _SettingsSource = value;
                OnPropertyChanged(nameof(SettingsSource));
            }
        }

        /// <summary>
        /// Each Import* flag is bound to one checkbox and starts false; the setter raises
        /// PropertyChanged so changes made by Select All and Clear show up in the UI.
        /// </summary>
        private bool _ImportSessionOptions;
        public bool ImportSessionOptions
        {
            get => _ImportSessionOptions;
            set
            {
                _ImportSessionOptions = value;
                OnPropertyChanged(nameof(ImportSessionOptions));
            }
        }

        private bool _ImportWindowStates;
        public bool ImportWindowStates
        {
            get => _ImportWindowStates;
            set
            {
                _ImportWindowStates = value;
                OnPropertyChanged(nameof(ImportWindowStates));
            }
        }

        private bool _ImportFindOptions;
        public bool ImportFindOptions
        {
            get => _ImportFindOptions;
            set
            {
                _ImportFindOptions = value;
                OnPropertyChanged(nameof(ImportFindOptions));
            }
        }

        private bool _ImportSessionLogOptions;
        public bool ImportSessionLogOptions
        {
            get => _ImportSessionLogOptions;
            set
            {
                _ImportSessionLogOptions = value;
                OnPropertyChanged(nameof(ImportSessionLogOptions));
            }
        }

        private bool _ImportEditorOptions;
        public bool ImportEditorOptions
        {
            get => _ImportEditorOptions;
            set
            {
                _ImportEditorOptions = value;
                OnPropertyChanged(nameof(ImportEditorOptions));
            }
        }

        private bool _ImportColorSets;
        public bool ImportColorSets
        {
            get => _ImportColorSets;
            set
            {
                _ImportColorSets = value;
                OnPropertyChanged(nameof(ImportColorSets));
            }
        }

        private bool _ImportDebugEventStopsOptions;
        public bool ImportDebugEventStopsOptions
        {
            get => _ImportDebugEventStopsOptions;
            set
            {
                _ImportDebugEventStopsOptions = value;
                OnPropertyChanged(nameof(ImportDebugEventStopsOptions));
            }
        }

        private bool _ImportCseOptions;
        public bool ImportCseOptions
        {
            get => _ImportCseOptions;
            set
            {
                _ImportCseOptions = value;
                OnPropertyChanged(nameof(ImportCseOptions));
            }
        }

        private bool _ImportPrintOptions;
        public bool ImportPrintOptions
        {
            get => _ImportPrintOptions;
            set
            {
                _ImportPrintOptions = value;
                OnPropertyChanged(nameof(ImportPrintOptions));
            }
        }

        private bool _ImportLibraries;
        public bool ImportLibraries
        {
            get => _ImportLibraries;
            set
            {
                _ImportLibraries = value;
                OnPropertyChanged(nameof(ImportLibraries));
            }
        }

        private bool _ImportAplSysState;
        public bool ImportAplSysState
        {
            get => _ImportAplSysState;
            set
            {
                _ImportAplSysState = value;
                OnPropertyChanged(nameof(ImportAplSysState));
            }
        }

        private bool _ImportAplUserTools;
        public bool ImportAplUserTools
        {
            get => _ImportAplUserTools;
            set
            {
                _ImportAplUserTools = value;
                OnPropertyChanged(nameof(ImportAplUserTools));
            }
        }

        private bool _ImportHostErrorMappings;
        public bool ImportHostErrorMappings
        {
            get => _ImportHostErrorMappings;
            set
            {
                _ImportHostErrorMappings = value;
                OnPropertyChanged(nameof(ImportHostErrorMappings));
            }
        }

        private bool _ImportEditorAutosaveOptions;
        public bool ImportEditorAutosaveOptions
        {
            get => _ImportEditorAutosaveOptions;
            set
            {
                _ImportEditorAutosaveOptions = value;
                OnPropertyChanged(nameof(ImportEditorAutosaveOptions));
            }
        }

        private bool _ImportToolBarTraysInfoForAPL64;
        public bool ImportToolBarTraysInfoForAPL64
        {
            get => _ImportToolBarTraysInfoForAPL64;
            set
            {
                _ImportToolBarTraysInfoForAPL64 = value;
                OnPropertyChanged(nameof(ImportToolBarTraysInfoForAPL64));
            }
        }

        /// <summary>
        /// Stays false for Cancel, the title-bar close, a declined confirmation or a missing file;
        /// only bnOK_Click sets it true.
        /// </summary>
        public bool userClickedOK;

        /// <summary>
        /// Used in the title, the file filter text and both confirmation messages, so it must be
        /// set before the window is shown.
        /// </summary>
        public String ProductName { get; set; }

        public WinImportSettings()
        {
            InitializeComponent();
        }

        private void winImportSettings_Activated(object sender, EventArgs e)
        {
            // Unsubscribing first makes the setup and the warning run only on the first
            // activation.
            winImportSettings.Activated -= winImportSettings_Activated;

            Title = ProductName + ": Import Settings";

            winStates = MaintWinState.WinStates.Init_WinStates(winStates, this, Name, false);

            DataContext = this;

            ToolTipBehavior.ResetToolTipBehavior(this);

            var sb = new StringBuilder();

            sb.AppendLine("If the import configuration settings action is continued:");
            sb.AppendLine(" (a) Any unsaved current workspace modifications will be lost");
            sb.AppendLine($" (b) A new {ProductName} instance with clear workspace will be started");
            sb.AppendLine(" (c) The imported settings will apply to the new instance");
            sb.Append("");
            sb.Append("");
            sb.Append("\nClick OK to continue.");

            // Cancel is the default button, so pressing Enter alone does not continue.
            var reply = MessageBox.Show(sb.ToString(), "Import Settings", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);

            // Any answer but OK closes the window at once; the Closing handler still saves its
            // state, and userClickedOK stays false.
            if (reply != MessageBoxResult.OK)
                Close();
        }

        private void winImportSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close path, whether from the first warning, Cancel, OK or the title
            // bar.
            winStates.GetSet_WinState(Name, false, new MaintWinState.WinState(this, Name), true);
        }

        private void bnBrowse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();

                dialog.DefaultExt = ""; // Default file extension

                // Two filters: the product's XML configuration files first, then all files.
                dialog.Filter = ProductName + " Configuration File (*.xml)|*.xml|" +
                                "All Files(*.*) | *.*"; // Filter files by extension

                dialog.Title = "Import Settings Source File";

                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.RestoreDirectory = true;
                dialog.Multiselect = false;

                dialog.FilterIndex = 0;
                // Preselecting the current SettingsSource reopens the dialog on the last chosen
                // file.
                dialog.FileName = SettingsSource;
                dialog.InitialDirectory = "";
                dialog.AddExtension = true;

                // Show open file dialog box
                bool? result = dialog.ShowDialog();

                // Process open file dialog box results
                if (result == true)
                {
                    // Only a confirmed choice replaces SettingsSource, and its setter raises
                    // PropertyChanged so the bound text box shows the new path; cancelling keeps
                    // the previous value.
                    SettingsSource = dialog.FileName;
                }
            }
            catch (Exception ex)
            {
                // Any failure while showing the dialog is reported here and leaves SettingsSource
                // unchanged.
                MessageBox.Show("Import Settings: Browse failed:" + "\r\n" + ex.Message, "Import Settings", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without setting userClickedOK, so the caller sees the import as declined.
            Close();
        }

        private void bnOK_Click(object sender, RoutedEventArgs e)
        {
            // Only the file's existence is checked here; its contents are not read or validated in
            // this class.
            if (!File.Exists(SettingsSource))
            {
                MessageBox.Show("Import Settings: Cannot access source file:" + "\r\n" + SettingsSource, "Import Settings", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var sb = new StringBuilder();

            sb.AppendLine("If the import configuration settings action is continued:");
            sb.AppendLine($" (a) A new {ProductName} instance with clear workspace will be started");
            sb.AppendLine("  (b) The imported settings will apply to the new instance");
            sb.AppendLine("\nClick OK to continue.");

            // Second confirmation, again with Cancel as the default button.
            var reply = MessageBox.Show(sb.ToString(), "Import Settings", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);

            if (reply == MessageBoxResult.OK)
            {
                // The flag is set before Close so it is already true when the caller regains
                // control after the window closes.
                userClickedOK = true;
                Close();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void BnClearSelections_OnClick(object sender, RoutedEventArgs e)
        {
            // Chained assignment runs right to left, and each setter fires its own
            // PropertyChanged, so all fifteen checkboxes clear.
            ImportWindowStates = ImportSessionOptions = ImportFindOptions = ImportSessionLogOptions =
                ImportEditorOptions = ImportColorSets = ImportDebugEventStopsOptions = ImportCseOptions =
                    ImportLibraries = ImportPrintOptions = ImportAplSysState = ImportAplUserTools =
                        ImportHostErrorMappings = ImportEditorAutosaveOptions = ImportToolBarTraysInfoForAPL64 = false;
        }

        private void BnSelectAll_OnClick(object sender, RoutedEventArgs e)
        {
            // Same chain as Clear, setting all fifteen flags to true.
            ImportWindowStates = ImportSessionOptions = ImportFindOptions = ImportSessionLogOptions = ImportEditorOptions =
                ImportColorSets = ImportDebugEventStopsOptions = ImportCseOptions = ImportLibraries = ImportPrintOptions =
                    ImportAplSysState = ImportAplUserTools = ImportHostErrorMappings = ImportEditorAutosaveOptions =
                        ImportToolBarTraysInfoForAPL64 = true;
        }
    }
}
