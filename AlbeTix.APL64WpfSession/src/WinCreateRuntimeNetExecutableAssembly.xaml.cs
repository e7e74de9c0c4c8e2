/*
 * Lets the user edit, load, save and build the settings for a Windows runtime executable (WRE)
 * made from the current APL workspace. Browse, add and delete handlers write into
 * wreObject.windowsRuntimeExecutableInfo, and the XAML bindings pick these changes up once
 * DataContext is set on first activation. SetPriorWreInfoXml takes a baseline after activation,
 * load, save and new, and CheckForWreInfoEdit returning false makes Closing, load and new ask
 * before discarding edits. OK_Click runs validation part 1, offers to commit function editing
 * history, runs validation part 2 and then calls WreCreate. The excluded-components list has
 * keyboard handlers that keep focus on the check box of the selected item.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using BrideTo.Core;
using AlbeTix.Core.Interfaces;
using AlbeTix.Core.Interfaces.Tools;
using AlbeTix.EnumLib;
using BrideTo.Data;
using AlbeTix.MaintWinState;
using AlbeTix.WpfDataGridTools;
using AlbeTix.WpfVisualTreeTools;
using AlbeTix.WreTools;
using AlbeTix.SessionConfigOpts;
using AlbeTix.APL64WpfSession;
using DataGrid = System.Windows.Controls.DataGrid;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Cursors = System.Windows.Input.Cursors;






namespace AlbeTix.APL64WpfSession
{
    public partial class WinCreateRuntimeNetExecutableAssembly:Window, INotifyPropertyChanged
    {

        /// <summary>
        /// Backing field for aplSessionOptions; the property setter raises a change notification
        /// and reapplies tooltip behavior.
        /// </summary>
        private AplSessionOptions _aplSessionOptions;


        /// <summary>
        /// Set by Init_WinStates on first activation and used again in Closing to record this
        /// window's state under its Name.
        /// </summary>
        public WinStates winStates { get; set; }
        /// <summary>
        /// Each assignment raises PropertyChanged and passes the new options to
        /// ToolTipBehavior.SetToolTipBehavior, so tooltips follow whatever options object is
        /// assigned last.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            get => _aplSessionOptions;
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged("aplSessionOptions");
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }
        
        /// <summary>
        /// Used as the prefix of the window title and of message box captions; the title is built
        /// in the Activated handler, so this must be set before the window is first activated.
        /// </summary>
        public String ProductName { get; set; }

        /// <summary>
        /// Provides the validation calls, the list of uncommitted editing history and the workspace
        /// name; OK_Click and BnNewWreProject_OnClick use it without a null check, so it must be
        /// assigned before those buttons are used.
        /// </summary>
        internal Apl apl { get; set; }

        /// <summary>
        /// The bound WRE model; OK_Click replaces it with the objects returned by validation, and
        /// the change notification makes the bindings follow the new instance.
        /// </summary>
        public WreObject wreObject
        {
            get=>_wreObject;
            set
            {
                _wreObject = value;
                OnPropertyChanged("wreObject");
            } 
        }
        /// <summary>
        /// Starts as a new instance so the bindings and the baseline taken on activation have an
        /// object even if the owner never assigns one.
        /// </summary>
        private WreObject _wreObject = new WreObject();

        /// <summary>
        /// Shows progress text while WreCreate runs; OK_Click clears it again afterwards.
        /// </summary>
        public string StatusBarText
        {
            get => _StatusBarText;
            set
            {
                _StatusBarText = value;
                OnPropertyChanged("StatusBarText");
            }
        }
        private string _StatusBarText = "";
        

        /// <summary>
        /// Only loads the XAML; data context, window state, title and the unsaved-change baseline
        /// are set up on first activation.
        /// </summary>
        public WinCreateRuntimeNetExecutableAssembly()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Taken from Owner on first activation; OK_Click uses it to commit function editing
        /// history and to run )saveover.
        /// </summary>
        MainWindow mainWindow;

        /// <summary>
        /// Unsubscribes itself first so that later activations do not reset the data context, the
        /// window state or the unsaved-change baseline, which would hide edits made since the
        /// window opened.
        /// </summary>
        private void winRuntimeExe_Activated(object sender, EventArgs e)
        {
            Activated -= winRuntimeExe_Activated;
            
            // Makes this window's own properties (wreObject, StatusBarText, aplSessionOptions) the
            // binding source for the XAML.
            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            // Passes this window and its Name to Init_WinStates and keeps the returned object,
            // which Closing later uses.
            winStates = WinStates.Init_WinStates(winStates, this, this.Name, false);
            this.Title = ProductName + ": Create Windows Runtime Executable";
            // Takes the baseline that CheckForWreInfoEdit compares against, so edits only count
            // from this point on.
            wreObject.SetPriorWreInfoXml();
            // Casts the owner to MainWindow; the window must be shown with a MainWindow owner for
            // OK_Click to work.
            mainWindow = (MainWindow)this.Owner;
        }

        /// <summary>
        /// When CheckForWreInfoEdit reports unsaved edits, the user must confirm; Cancel (also the
        /// default button) sets e.Cancel and returns, so the window stays open and its state is not
        /// recorded.
        /// </summary>
        private void winRuntimeExe_Closing(object sender, CancelEventArgs e)
        {
            if (!wreObject.CheckForWreInfoEdit())
            {
                if (MessageBoxResult.Cancel == MessageBox.Show("Unsaved Changes Exist In The Current WRE Information" + "\n" +
                        " Click OK to Exit without Saving Changes",
                        ProductName, MessageBoxButton.OKCancel, MessageBoxImage.Warning,
                        MessageBoxResult.Cancel))
                {
                    e.Cancel = true;
                    return;
                }
                
            }
            // Reached only when the close goes ahead; records the window state under Name.
            winStates.GetSet_WinState(this.Name, false,
                new WinState(this, Name), true);
        }
        

        /// <summary>
        /// Stores the chosen folder as RuntimeExePath only when the dialog returns OK, so
        /// cancelling keeps the current path.
        /// </summary>
        private void bnRuntimeExecutablePathBrowse_Click(object sender, RoutedEventArgs e)
        {
            var winFolderDialog=new FolderBrowserDialog
            {
                Description = "Select Folder to Contain Windows Runtime Executable",
                ShowNewFolderButton = true,
                UseDescriptionForTitle=true
            };
            
            if (winFolderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                wreObject.windowsRuntimeExecutableInfo.RuntimeExePath = winFolderDialog.SelectedPath;
            }
        }
        
        /// <summary>
        /// Lets the user pick the APL64 XML configuration file; the path is stored only on OK.
        /// </summary>
        private void bnAPL64ConfigFileBrowse_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                DefaultExt = ".xml",
                Filter = ".xml Files(*.xml) | *.xml",
                Multiselect = false,
                RestoreDirectory = true,
                Title = "Select APL64 xml-format Configuration File"
            };

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                wreObject.windowsRuntimeExecutableInfo.APL64ConfigFilePath = openFileDialog.FileName;
            }

        }
        
        /// <summary>
        /// The filter matches only files named exactly BrideTo32.ini; the chosen path is stored
        /// only on OK.
        /// </summary>
        private void bnBrideTo32ConfigFileBrowse_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                DefaultExt = ".ini",
                Filter = "BrideTo32.ini Files(BrideTo32.ini) | BrideTo32.ini",
                Multiselect = false,
                RestoreDirectory = true,
                Title = "Select the BrideTo32.ini Configuration File for BrideTo32.exe"
            };
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                wreObject.windowsRuntimeExecutableInfo.BrideTo32ConfigFilePath = openFileDialog.FileName;
            }
        }
        
        /// <summary>
        /// The filter matches only files named exactly BrideTo32.exe.manifest; the chosen path is
        /// stored only on OK.
        /// </summary>
        private void bnBrideTo32ManifestFileBrowse_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                DefaultExt = ".ini",
                Filter = "BrideTo32.exe.manifest Files(BrideTo32.exe.manifest) | BrideTo32.exe.manifest",
                Multiselect = false,
                RestoreDirectory = true,
                Title = "Select the BrideTo32.exe.manifest Configuration File for BrideTo32.exe"
            };
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                wreObject.windowsRuntimeExecutableInfo.BrideTo32ManifestFilePath = openFileDialog.FileName;
            }
        }
        
        /// <summary>
        /// The filter *BrideTo32.adf also matches names with a prefix, such as MyBrideTo32.adf.
        /// </summary>
        private void bnBrideTo32AdfFileBrowse_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                DefaultExt = ".adf",
                Filter = "BrideTo32.adf Files(*BrideTo32.adf) | *BrideTo32.adf",
                Multiselect = false,
                RestoreDirectory = true,
                Title = "Select BrideTo32.adf Configuration File for BrideTo32.exe"
            };

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                wreObject.windowsRuntimeExecutableInfo.BrideTo32AdfFilePath = openFileDialog.FileName;
            }
        }

        
        /// <summary>
        /// Appends a blank entry, then scrolls to it and puts column 1 of that row into editing
        /// with the caret at the end, so the user can type the source path straight away.
        /// </summary>
        private void BnAddAddnlAppFile_OnClick(object sender, RoutedEventArgs e)
        {

            wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles.Add( 
                new AddnlAppFile
                {
                    AddnAppFileOverwrite = false,
                    AddnAppFileSrcPath = String.Empty,
                    AddnAppFileTargetPath = String.Empty,
                    RuntimeBaseTargetPath = RuntimeBaseTargetPaths.Base,
                });
            // The new entry is taken to be the last grid item; with 2 rows before the add, Count
            // becomes 3 and rowIndex is 2.
            var rowIndex=(dgAddnlAppFiles.Items.Count) - 1;
            dgAddnlAppFiles.ScrollIntoView(dgAddnlAppFiles.Items[rowIndex], dgAddnlAppFiles.Columns[1]);
            DgTools.FocusCellByIndex(dgAddnlAppFiles,rowIndex,1,
                DgTools.CellCursorPositions.End,true);
        }

        
        /// <summary>
        /// Adds one entry for each selected file, in the order the dialog returns them, with an
        /// empty target path, Base as the base target and overwrite off.
        /// </summary>
        private void BnAddMultAddnAppFiles_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.Button)
            {

                var openFileDialog = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Filter = "All Files|*.*",
                    Multiselect = true,
                    RestoreDirectory = true,
                    Title = "Select One or More Additional Files for the APL64 Runtime Executable"
                };
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (var fileName in openFileDialog.FileNames)
                    {
                        wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles.Add(new AddnlAppFile
                        {
                            AddnAppFileOverwrite = false,
                            AddnAppFileSrcPath = fileName,
                            AddnAppFileTargetPath = String.Empty,
                            RuntimeBaseTargetPath = RuntimeBaseTargetPaths.Base,
                        });
                    }
                }
            }
        }
        
        /// <summary>
        /// The row index is found by looking up the item of the row that holds the clicked button
        /// in AddnlAppFiles, so sorting or filtering the grid does not change which entry is used.
        /// </summary>
        private void BnAddnlAppFileBrowse_OnClick(object sender, RoutedEventArgs e)
        {
            
            // Any sender that is not a Button is ignored.
            var button = sender as Button;
            if (button is not null)
            {
                var dataGridRow = button.FindUpVisualTree<DataGridRow>();
                var rowIndex = wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles
                    .IndexOf((AddnlAppFile)dataGridRow.Item);
                var openFileDialog = new OpenFileDialog();
                // Opens the dialog in the folder of the entry's current source path, so
                // re-browsing starts next to the existing file.
                openFileDialog.InitialDirectory =
                    Path.GetDirectoryName(wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles[rowIndex].AddnAppFileSrcPath);
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.Filter = "All Files|*.*";
                openFileDialog.Multiselect = false;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Title = "Select an Additional File for the APL64 Runtime Executable";
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Writes through the list index, so the same entry object is updated in place
                    // and its grid row keeps its position.
                    wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles[rowIndex].AddnAppFileSrcPath =
                        openFileDialog.FileName;
                }
            }

        }

        /// <summary>
        /// Stores the chosen .ico file as AppIconSourcePath only when the dialog returns OK.
        /// </summary>
        private void bnBrowseAppIconSourcePath_Click(object sender, RoutedEventArgs e)
        {

            if (sender is System.Windows.Controls.Button)
            {
                var openFileDialog = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Filter = ".ico Files(*.ico) | *.ico",
                    Multiselect = false,
                    RestoreDirectory = true,
                    Title = "Select the Path of the APL64 Runtime Executable Icon file"
                };
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    wreObject.windowsRuntimeExecutableInfo.AppIconSourcePath =
                        openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Removes the row's bound item by reference rather than by row number, so the grid's sort
        /// order does not change which entry is deleted.
        /// </summary>
        private void bnAddnlAppFileDelete_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button button )
            {
                var dataGridRow=button.FindUpVisualTree<DataGridRow>();
                wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles
                    .Remove((AddnlAppFile)dataGridRow.Item);
            }
        }

        
        
        /// <summary>
        /// Loads settings from a .wrtei file after the user agrees to discard any unsaved edits;
        /// the baseline is taken again only after a successful load.
        /// </summary>
        private void bnGetWinRtExeInfo_Click(object sender, RoutedEventArgs e)
        {
            if (!wreObject.CheckForWreInfoEdit())
            {
                if (MessageBox.Show("Unsaved Changes Exist In The Current WRE Information" + "\n" +
                        " Click OK to Load WRE Info without Saving Changes",
                        ProductName, MessageBoxButton.OKCancel, MessageBoxImage.Warning,
                        MessageBoxResult.Cancel) == MessageBoxResult.Cancel)
                {
                    return;
                }
            } 
            
            var openFileDialog = new OpenFileDialog
            {
                CheckFileExists = true,
                Filter = "Windows Runtime Executable Info|*.wrtei|All Files|*.*",
                Multiselect = false,
                RestoreDirectory = true,
                SupportMultiDottedExtensions = true,
                Title = ProductName + ": Load Windows Runtime Executable Information"
            };

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // WreLoad, like WreSave, WreNew and WreCreate, returns a result whose item 0 is 0
                // on success and whose item 1 holds the message text.
                var rslt = wreObject.WreLoad(openFileDialog.FileName);
                if (rslt.PickInt(0) != 0)
                {
                    System.Windows.MessageBox.Show(
                        "Cannot get the WRE information from the file:\n" +
                        openFileDialog.FileName + "\n" +
                        rslt.Pick(1).GetString(),
                        ProductName + ": Create Windows Runtime Executable",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    // A failed load leaves the old baseline in place, so any differences still
                    // count as unsaved edits.
                    return;
                }
                else
                    wreObject.SetPriorWreInfoXml();
            }

        }

        /// <summary>
        /// Builds the WRE in this order: validation part 1, an optional commit and save of function
        /// editing history, validation part 2, then creation, with a log-file offer at the end. A
        /// validation error or Cancel stops the sequence.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {

            // The object returned by validation replaces the bound one before the error is
            // checked, so changes made by validation show in the window even when the settings are
            // rejected.
            var (errorMsg, wreObjectRet) = apl.ValidateWreInfoPart1(wreObject);
            wreObject = (WreObject)wreObjectRet;
            if (errorMsg.Length > 0)
            {
                System.Windows.MessageBox.Show("WRE Info Invalid: " + errorMsg, ProductName + ": Create Windows Runtime Executable",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            
            

            // A non-empty list means some functions have uncommitted editing history; each entry
            // is later passed to CommitFunctionEditingChanges.
            var dceasinfolist=apl.GetDceasInfoList();
            if (dceasinfolist.Count > 0)
            {
                StringBuilder stbldceasinfo = new StringBuilder();
                stbldceasinfo.AppendLine(
                    "This workspace contains functions with uncommitted editing history.  To preserve the editing history, consider using a copy of this workspace which has committed the editing history.");
                stbldceasinfo.AppendLine();
                stbldceasinfo.AppendLine("Commit Function Editing History and Save the Workspace?");
                stbldceasinfo.AppendLine();
                stbldceasinfo.AppendLine(
                    "Click Yes to commit the function editing history and save the workspace now.  This will reduce the size of the WRE.");
                stbldceasinfo.AppendLine();
                stbldceasinfo.AppendLine("Click No to create the WRE with the uncommitted function editing history.");
                stbldceasinfo.AppendLine();
                stbldceasinfo.AppendLine("Click Cancel to cancel WRE creation.");

                // No is the default button and builds the WRE with the history left as is. Closing
                // the box returns Cancel, which stops creation.
                switch (MessageBox.Show(
                    stbldceasinfo.ToString(),
                    ProductName + ": Create WRE", MessageBoxButton.YesNoCancel,
                    MessageBoxImage.Information, MessageBoxResult.No))
                {
                    case MessageBoxResult.Yes:
                        foreach (var dceasInfo in dceasinfolist)
                        {
                            mainWindow.CommitFunctionEditingChanges(dceasInfo);
                        }

                        // Runs )saveover only after every entry has been committed, so the saved
                        // workspace includes all of the committed history.
                        mainWindow.LoadExecuteAplStmt(")saveover",
                            "", null, true);
                        break;
                    case MessageBoxResult.No: break;
                    case MessageBoxResult.Cancel:
                        return;
                }
            }


            // Runs after the optional commit and save, so part 2 sees the workspace as it will be
            // built.
            var (errorMsg2, wreObject2ret) = apl.ValidateWreInfoPart2(wreObject);
            errorMsg = errorMsg2;
            wreObject=(WreObject)wreObject2ret;
            if (errorMsg.Length > 0)
            {
                System.Windows.MessageBox.Show("WRE Info Invalid: " + errorMsg, ProductName + ": Create Windows Runtime Executable",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return; 
            }
            
            
            // For example, RuntimeExecutableNameNoExt "MyApp" gives "MyApp.exe", which is used in
            // the status text and in the result messages.
            var runtimeExecName=wreObject.windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt + ".exe";

            StatusBarText = "Creating WRE: " + runtimeExecName + " ...";
            
            // The wait cursor applies to the whole application until it is reset below.
            Mouse.OverrideCursor = Cursors.Wait;
            Aval? aval = null;
            string logFilePath = string.Empty;
            // Invoke from the UI thread at Background priority first lets queued higher-priority
            // work run, such as rendering the new status text and cursor. It then runs WreCreate
            // synchronously, so the window stays blocked until creation returns.
            Dispatcher.Invoke(DispatcherPriority.Background,
                        (Action)(() =>  
                            {
                                (aval, logFilePath) = wreObject.WreCreate();
                            }));
            // Cursor and status text are restored before the result is shown, whether creation
            // succeeded or not.
            Mouse.OverrideCursor = null;
            StatusBarText = "";
            
            // Item 0 of the result is 0 on success; item 1 supplies the detail text in both
            // branches.
            if (aval.PickInt(0) == 0)
            {
                System.Windows.MessageBox.Show("WRE created: " + runtimeExecName + "\n" +
                                               aval.Pick(1).GetString(),
                    ProductName + " : Create Windows Runtime Executable", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                System.Windows.MessageBox.Show("Errors occurred creating WRE: " + runtimeExecName + "\n" + aval.Pick(1).GetString(),
                    ProductName + " : Create Windows Runtime Executable", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // The log is offered only when WreCreate returned a non-blank path, whether creation
            // succeeded or failed.
            if (!string.IsNullOrWhiteSpace(logFilePath))
            {
                if (System.Windows.MessageBox.Show("View WRE log file now?" + "\n" + logFilePath,
                        ProductName + ": Create Windows Runtime Executable",
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    using Process fileopener = new Process();
                    // With UseShellExecute, the log opens in whatever application Windows
                    // associates with its file type.
                    ProcessStartInfo startInfo = new ProcessStartInfo
                    {
                        UseShellExecute = true,
                        FileName = logFilePath,
                    };
                    fileopener.StartInfo = startInfo;
                    fileopener.Start();
                }
            }
        }

        /// <summary>
        /// Suggests the executable name as the file name and adds .wrtei when no extension is
        /// typed; only a successful save takes a new baseline, so the current settings then count
        /// as saved.
        /// </summary>
        private void bnSaveWinRtExeInfo_Click(object sender, RoutedEventArgs e)
        {
            
            var saveFileDialog = new SaveFileDialog
            {
                FileName = wreObject.windowsRuntimeExecutableInfo.RuntimeExecutableNameNoExt,
                AddExtension = true,
                DefaultExt = ".wrtei",
                Filter = "Windows Runtime Executable Info|*.wrtei|All Files|*.*",
                OverwritePrompt=true,
                RestoreDirectory = true,
                SupportMultiDottedExtensions = true,
                Title = ProductName + ": Save Windows Runtime Executable Information"
            };

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var rslt = wreObject.WreSave(saveFileDialog.FileName);
                if (rslt.PickInt(0) != 0)
                {
                    System.Windows.MessageBox.Show("Cannot save the WRE information to the file:\n" + saveFileDialog.FileName + "\n" +
                                                   rslt.Pick(1).GetString(), ProductName + " : Create Windows Runtime Executable",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                else
                    wreObject.SetPriorWreInfoXml();
            }
        }
        
        /// <summary>
        /// Replaces the settings with new ones after the user agrees to discard any unsaved edits.
        /// </summary>
        private void BnNewWreProject_OnClick(object sender, RoutedEventArgs e)
        {
            if (!wreObject.CheckForWreInfoEdit())
            {
                if (MessageBox.Show("Unsaved Changes Exist In The Current WRE Information" + "\n" +
                        " Click OK to Create New Info without Saving Changes",
                        ProductName, MessageBoxButton.OKCancel, MessageBoxImage.Warning,
                        MessageBoxResult.Cancel) == MessageBoxResult.Cancel)
                {
                    return;
                }
            } 

            var rslt = wreObject.WreNew();
            if (rslt.PickInt(0) != 0)
            {
                MessageBox.Show("Cannot create new WRE information" + "\n" +
                                rslt.Pick(1).GetString(), ProductName + " : Create Windows Runtime Executable",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // After a successful WreNew, sets WreWorkspacePath on apl's wreObject to the workspace
            // name with trailing blanks trimmed, before the new baseline is taken.
            apl.wreObject.WreWorkspacePath = apl.WsName.TrimEnd();
            wreObject.SetPriorWreInfoXml();
        }

        /// <summary>
        /// Adds the chosen folder as a single entry marked IsFolder, with overwrite on and Root as
        /// the base target, unlike file entries, which use Base with overwrite off.
        /// </summary>
        private void bnAddFolderOfAddnAppFiles_Click(object sender, RoutedEventArgs e)
        {
            var folderDialog = new FolderBrowserDialog()
            {
                Description = "Select Folder Contining Required Files",
                ShowNewFolderButton = true,
                UseDescriptionForTitle = true
            };
            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var folder = folderDialog.SelectedPath;
                var addnlFile = new AddnlAppFile
                {
                    AddnAppFileOverwrite = true,
                    AddnAppFileSrcPath = folder,
                    AddnAppFileTargetPath = "",
                    RuntimeBaseTargetPath = RuntimeBaseTargetPaths.Root,
                    IsFolder = true
                };
                wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles.Add(addnlFile);
            }
        }

        /// <summary>
        /// Empties the additional-files list at once without asking; the change counts as an
        /// unsaved edit until the settings are saved.
        /// </summary>
        private void bnDeleteAllAddnAppFiles_Click(object sender, RoutedEventArgs e)
        {
            wreObject.windowsRuntimeExecutableInfo.AddnlAppFiles.Clear();
        }

        /// <summary>
        /// Moves keyboard focus to the check box of the newly selected item.
        /// </summary>
        private void ExcludedComponentsItem_Selected(object sender, RoutedEventArgs e)
        {
            FocusSelectedExcludedComponentCheckBox();
        }

        /// <summary>
        /// Focus arriving on a check box inside the list also bubbles up here, so returning for a
        /// CheckBox source stops that focus move from starting another. With no items there is
        /// nothing to focus, and with no selection the first item is chosen.
        /// </summary>
        private void cbExcludedComponents_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if ((e.OriginalSource is System.Windows.Controls.CheckBox) || cbExcludedComponents.Items.Count == 0)
                return;

            if (cbExcludedComponents.SelectedIndex < 0)
                cbExcludedComponents.SelectedIndex = 0;

            FocusSelectedExcludedComponentCheckBox();
        }

        /// <summary>
        /// Up and Down move the selection by one; for example, SelectedIndex 2 with Down gives 3.
        /// At either end the key is left unhandled, and e.Handled keeps the check box and list from
        /// also acting on the key.
        /// </summary>
        private void ExcludedComponentCheckBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.Up && e.Key != System.Windows.Input.Key.Down)
                return;

            var nextIndex = cbExcludedComponents.SelectedIndex + (e.Key == System.Windows.Input.Key.Up ? -1 : 1);
            if (nextIndex < 0 || nextIndex >= cbExcludedComponents.Items.Count)
                return;

            cbExcludedComponents.SelectedIndex = nextIndex;
            FocusSelectedExcludedComponentCheckBox();
            e.Handled = true;
        }

        /// <summary>
        /// Scrolls the item into view so its container can be created. The focus change is deferred
        /// to ContextIdle because the container may only exist after the next layout pass, and if
        /// there is still no container the focus change is skipped.
        /// </summary>
        private void FocusSelectedExcludedComponentCheckBox()
        {
            if (cbExcludedComponents.SelectedItem == null)
                return;

            cbExcludedComponents.ScrollIntoView(cbExcludedComponents.SelectedItem);
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                new Action(() =>
                {
                    if (cbExcludedComponents.ItemContainerGenerator.ContainerFromItem(cbExcludedComponents.SelectedItem)
                        is not ListBoxItem selectedItemContainer)
                        return;

                    var checkBox = selectedItemContainer.FindDownVisualTree<System.Windows.Controls.CheckBox>();
                    // Skips focusing when focus is already inside the check box, which would only
                    // raise focus events again.
                    if (checkBox is not null && !checkBox.IsKeyboardFocusWithin)
                        System.Windows.Input.Keyboard.Focus(checkBox);
                }));
        }

        /// <summary>
        /// Raised by OnPropertyChanged for the bound properties aplSessionOptions, wreObject and
        /// StatusBarText.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// The caller's member name is used by default, but every caller here passes the property
        /// name explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
    



}
