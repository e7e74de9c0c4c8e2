/*
 * Drives a WPF window where a user edits the settings for building a cross-platform component
 * (CPC) from the current APL64 workspace, then saves, loads or builds them. All edits go into the
 * cpcObject property: the handlers change its crossPlatformComponentInfo directly from file and
 * folder dialogs and from the additional-files grid. SetPriorCpcInfoXml is called on first
 * activation and after each successful load, save and new. CheckForCpcInfoEdit is checked before
 * closing, loading or starting new info, with a prompt that lets the user cancel. OK_Click
 * validates in two steps through apl, may commit edit history through mainWindow, then builds the
 * CPC and reports the CpcCreate status and log file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Shapes;

using BrideTo.Base;
using AlbeTix.MaintWinState;
using AlbeTix.SpecialFolderTools;
using AlbeTix.Core.Interfaces.Tools;
using AlbeTix.XMLTools;
using AlbeTix.ObsvCollExtns;
using AlbeTix.WpfDataGridTools;
using AlbeTix.WpfVisualTreeTools;
using AlbeTix.WpfDialogs;
using BrideTo.Core;
using BrideTo.Data;
using System.Diagnostics;
using AlbeTix.CpcTools;
using AlbeTix.Core.Interfaces;
using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession
{
  /// <summary>
  /// Interaction logic for WinCreateCrossPlatformRuntimeComponent.xaml
  /// </summary>
  public partial class WinCreateCrossPlatformRuntimeComponent : Window, INotifyPropertyChanged
  {
    /// <summary>
    /// Supplies both validation steps, the edit-history list and the workspace name to OK_Click and
    /// bnNewCpcProject_OnClick, which use it without a null check, so it must be assigned before OK
    /// or New is clicked.
    /// </summary>
    internal Apl apl;

    /// <summary>
    /// Filled from Owner on first activation; OK_Click uses it to commit function editing history
    /// and to run the save statement.
    /// </summary>
    private MainWindow mainWindow;

    public WinCreateCrossPlatformRuntimeComponent()
    {
      InitializeComponent();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    public WinStates winStates { get; set; }

    /// <summary>
    /// Unsubscribing first makes this setup run only on the first activation, not each time the
    /// window regains focus. DataContext is the window itself, so bindings reach cpcObject,
    /// StatusBarText and aplSessionOptions, whose setters raise PropertyChanged.
    /// </summary>
    private void WinCreateCrossPlatformRuntimeComponent_OnActivated(object sender, EventArgs e)
    {
      Activated -= WinCreateCrossPlatformRuntimeComponent_OnActivated;
      this.DataContext = this;
      
      ToolTipBehavior.ResetToolTipBehavior(this);

      // Initializes winStates for this window's Name; OnClosing stores the window's state back
      // under the same Name.
      this.winStates = WinStates.Init_WinStates(winStates, this, this.Name, false);

      Title = ProductName + ": Create Cross Platform Component";

      // Sets the prior-info state at opening, the same call that follows a successful load, save
      // or new.
      this.cpcObject.SetPriorCpcInfoXml();

      // Owner must be a MainWindow for this cast to succeed; the reference is kept for OK_Click.
      mainWindow = (MainWindow)this.Owner;
    }

    /// <summary>
    /// Setting the options notifies bindings and then reapplies tooltip behavior from the new
    /// value, so tooltips follow options assigned after the window opens.
    /// </summary>
    public AplSessionOptions aplSessionOptions
    {
      get => _aplSessionOptions;

      set
      {
        _aplSessionOptions = value;

        OnPropertyChanged();

        ToolTipBehavior.SetToolTipBehavior(this, value);
      }
    }

    private AplSessionOptions _aplSessionOptions;

    private void WinCreateCrossPlatformRuntimeComponent_OnClosing(object sender, CancelEventArgs e)
    {
      // A false result from CheckForCpcInfoEdit is treated as unsaved edits. Cancel, which is also
      // the default button, sets e.Cancel and returns, so the window stays open and its window
      // state is not stored; the state is stored only when the close goes ahead.
      if (!cpcObject.CheckForCpcInfoEdit())
        if (MessageBox.Show("Unsaved Changes Exist In The Current CPC Information\n Click OK to Exit without Saving Changes", ProductName + ": Create Cross-Platform Component",
          MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Cancel)
        {
          e.Cancel = true;
          return;
        }

      //window state maintenance

      winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
    }

    /// <summary>
    /// Used as the prefix of the title and of message box captions; it must be set before first
    /// activation, since the title is built only then.
    /// </summary>
    public string ProductName { get; set; }

    /// <summary>
    /// Starts the folder picker at the current CpcPath and writes the chosen folder back only on
    /// OK.
    /// </summary>
    private void bnCpcPathBrowse_Click(object sender, RoutedEventArgs e)
    {
      var dlg = new System.Windows.Forms.FolderBrowserDialog
        {
        Description = "Select Folder to Contain Cross Platform Component",
        ShowNewFolderButton = true,
        UseDescriptionForTitle = true,
        InitialDirectory = cpcObject.crossPlatformComponentInfo.CpcPath
      };
      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        cpcObject.crossPlatformComponentInfo.CpcPath = dlg.SelectedPath;
      }
    }

    /// <summary>
    /// Only an existing .xml file can be picked; the chosen path replaces APL64ConfigFilePath.
    /// </summary>
    private void bnAPL64ConfigFileBrowse_Click(object sender, RoutedEventArgs e)
    {
      var dlg = new System.Windows.Forms.OpenFileDialog
      {
        CheckFileExists = true,
            CheckPathExists = true,
            DefaultExt = ".xml",
            Filter = ".xml Files(*.xml) | *.xml",
            Multiselect = false,
            RestoreDirectory = true,
            Title = "Select APL64 xml-format Configuration File"
        };

      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        cpcObject.crossPlatformComponentInfo.APL64ConfigFilePath = dlg.FileName;
      }
    }

    /// <summary>
    /// Adds an empty row and moves the user straight into editing it. The new item is last, so the
    /// last index (Count - 1, e.g. 3 after a fourth row is added) is scrolled into view at column
    /// 1, and that cell is focused with the cursor at its start.
    /// </summary>
    private void BnAddAddnlAppFile_OnClick(object sender, RoutedEventArgs e)
    {
      cpcObject.crossPlatformComponentInfo.AddnlAppFiles.Add(new AddnlAppFile
      {
        AddnAppFileOverwrite = false, 
        AddnAppFileSrcPath = string.Empty, 
        AddnAppFileTargetPath = string.Empty, 
        RuntimeBaseTargetPath = RuntimeBaseTargetPaths.None
      });

      int lastIndex = dgAddnlAppFiles.Items.Count - 1;
      dgAddnlAppFiles.ScrollIntoView(dgAddnlAppFiles.Items[lastIndex], dgAddnlAppFiles.Columns[1]);
      DgTools.FocusCellByIndex(dgAddnlAppFiles, lastIndex, 1, DgTools.CellCursorPositions.Begin, true);
    }

    /// <summary>
    /// Adds one entry per selected file with only the source path filled in and overwrite off; the
    /// target path stays empty for the user to fill in the grid.
    /// </summary>
    private void BnAddMultAddnAppFiles_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button bn))
        return;

      var dlg = new System.Windows.Forms.OpenFileDialog
      {
        CheckFileExists = true,
        CheckPathExists = true,
        Filter         = "All Files|*.*",
        Multiselect = true,
        RestoreDirectory = true,
        Title = "Select One or More Additional Files for the APL64 Cross Platform Component"
      };

      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        foreach (string fileName in dlg.FileNames)
        {
          cpcObject.crossPlatformComponentInfo.AddnlAppFiles.Add(new AddnlAppFile
          {
            AddnAppFileOverwrite = false,
            AddnAppFileSrcPath = fileName,
            AddnAppFileTargetPath = string.Empty,
            RuntimeBaseTargetPath = RuntimeBaseTargetPaths.None
          });
      }
    }
    }

    private void BnAddnlAppFileBrowse_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button bn))
        return;

      // The row's item is looked up in AddnlAppFiles, so sorting or filtering the grid does not
      // change which entry is used.
      int rowIndex = cpcObject.crossPlatformComponentInfo.AddnlAppFiles.IndexOf((AddnlAppFile)bn.FindUpVisualTree<DataGridRow>().Item);
      
      // Opens the picker in the folder of the row's current source path; a new pick replaces only
      // that row's source path.
      var dlg = new System.Windows.Forms.OpenFileDialog
        {
          InitialDirectory = System.IO.Path.GetDirectoryName(cpcObject.crossPlatformComponentInfo.AddnlAppFiles[rowIndex].AddnAppFileSrcPath), 
        CheckFileExists = true,
        CheckPathExists = true,
        Filter         = "All Files|*.*",
        Multiselect = false,
        RestoreDirectory = true,
        Title = "Select an Additional File for the Cross Platform Component"
      };

      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        cpcObject.crossPlatformComponentInfo.AddnlAppFiles[rowIndex].AddnAppFileSrcPath = dlg.FileName;
      }
    }

    private void bnBrowseAppIconSourcePath_Click(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button bn))
        return;

      var dlg = new System.Windows.Forms.OpenFileDialog
        {
        CheckFileExists = true,
            CheckPathExists = true,
            Filter = ".ico Files(*.ico) | *.ico",
            Multiselect = false,
            RestoreDirectory = true,
            Title = "Select the Path of the Cross Platform Component Icon file"
        };

      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        cpcObject.crossPlatformComponentInfo.AppIconSourcePath = dlg.FileName;
      }
    }

    /// <summary>
    /// The button sits inside a grid row; walking up the visual tree gives the row, whose Item is
    /// the bound AddnlAppFile, removed by reference.
    /// </summary>
    private void bnAddnlAppFileDelete_Click(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button bn))
        return;

      DataGridRow dgr = bn.FindUpVisualTree<DataGridRow>();

      cpcObject.crossPlatformComponentInfo.AddnlAppFiles.Remove((AddnlAppFile)dgr.Item);
    }
    
    /// <summary>
    /// Replacing the whole object, as OK_Click does with the validators' results, raises
    /// PropertyChanged so bindings switch to the new instance.
    /// </summary>
    public CpcObject cpcObject { get => _cpcObject; 
                  set { _cpcObject = value; OnPropertyChanged(); } }
    /// <summary>
    /// Starts with a fresh object so bindings and handlers have info to work on before any load.
    /// </summary>
    private CpcObject _cpcObject = new CpcObject();


    /// <summary>
    /// Loading flow: prompt if there are unsaved edits, pick a .cpci file (or any file), then load
    /// it.
    /// </summary>
    private void bnGetCpcInfo_Click(object sender, RoutedEventArgs e)
    {
      if (!cpcObject.CheckForCpcInfoEdit())
        if (MessageBox.Show("Unsaved Changes Exist In The Current CPC Information\n Click OK to Load CPC Info without Saving Changes", ProductName + ": Create Cross-Platform Component",
          MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Cancel) return;

      var dlg = new System.Windows.Forms.OpenFileDialog
      {
        CheckFileExists = true,
            Filter = "Cross Platform Component Info|*.cpci|All Files|*.*",
            Multiselect = false,
            RestoreDirectory = true,
            SupportMultiDottedExtensions = true,
            Title = ProductName + ": Load Cross Platform Component Information"
        };

      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        Aval r = cpcObject.CpcLoad(dlg.FileName);
        // A nonzero status at index 0 of the result is shown together with the message at index 1,
        // and the prior-info state is left unchanged.
        if (r.PickInt(0) != 0)
        {
          MessageBox.Show("Cannot get the CPC information from the file:\n" + dlg.FileName + "\n" + r.Pick(1).GetString(),
            ProductName + ": Create Cross Platform Component", MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }

        this.cpcObject.SetPriorCpcInfoXml();
      }
    }
    
    /// <summary>
    /// Steps run in a fixed order: first validation, the edit-history check, second validation,
    /// then creation. Any validation message or a Cancel stops before anything is built.
    /// </summary>
    private void OK_Click(object sender, RoutedEventArgs e)
    {
      // *** check inputs      

      var info = apl.ValidateCpcInfoPart1(cpcObject);
      string msg = info.Item1;
      // The validator returns the object to use from here on; it replaces cpcObject even when msg
      // is nonempty.
      cpcObject = (CpcObject) info.Item2;
      if (msg.Length > 0)
      {
        MessageBox.Show("CPC Info Invalid: " + msg, ProductName + ": Create Cross-platform Component", MessageBoxButton.OK, MessageBoxImage.Error);
        return;
      }
      
      // check for unsaved functions editing history
      var listDceasMirrorInfo = apl.GetDceasInfoList();
      // A nonempty list means functions with uncommitted editing history. The prompt defaults to
      // No, which builds with that history included.
      if (listDceasMirrorInfo.Count > 0)
      {
        var sb = new StringBuilder();
        sb.AppendLine("This workspace contains functions with uncommited editing history.  To preserve the editing history, consider using a copy of this workspace which has committed the editing history.");
        sb.AppendLine();
        sb.AppendLine("Commit Function Editing History and Save the Workspace?");
        sb.AppendLine();
        sb.AppendLine("Click Yes to commit the editing history and save the workspace now.  This will reduce the size of the CPC.");
        sb.AppendLine();
        sb.AppendLine("Click No to create the CPC with the uncommitted editing history records.");
        sb.AppendLine();
        sb.AppendLine("Click Cancel to cancel CPC creation.");
        MessageBoxResult r = MessageBox.Show(sb.ToString(), ProductName + ": Create CPC", MessageBoxButton.YesNoCancel, MessageBoxImage.Information, MessageBoxResult.No);
        switch (r)
        {
          case MessageBoxResult.Yes:
            // Yes commits each listed function's history through the main window, then saves the
            // workspace with )saveover before continuing.
            foreach (var mirrorInfo in listDceasMirrorInfo)
            {
              this.mainWindow.CommitFunctionEditingChanges(mirrorInfo);
            }
            this.mainWindow.LoadExecuteAplStmt(")saveover");
            break;

          case MessageBoxResult.No:
            // continue CPC creation process
            break;

          case MessageBoxResult.Cancel:
            return;
        }
      }

      // The second validation runs after the edit-history choice, so with Yes the commit and save
      // have already happened when it checks the info.
      var info2 = apl.ValidateCpcInfoPart2(cpcObject);
      msg = info2.Item1;
      cpcObject = (CpcObject)info2.Item2;
      if (msg.Length > 0)
      {
        MessageBox.Show("CPC Info Invalid: " + msg, ProductName + ": Create Cross-platform Component", MessageBoxButton.OK, MessageBoxImage.Error);
        return;
      }

      // create the runtime
      string cpcName = cpcObject.crossPlatformComponentInfo.CpcNameNoExt + ".dll";
      // Status text and the wait cursor are set before the blocking build and cleared after it.
      this.StatusBarText = "Creating CPC: " + cpcName + " ...";
      Mouse.OverrideCursor = Cursors.Wait;
      Aval r3 = null!;
      string logFilePath = string.Empty;
      // Invoking on the UI thread at Background priority lets pending higher-priority work such as
      // rendering run first, so the status text and wait cursor show before CpcCreate blocks.
      // Invoke returns only after the lambda has set r3 and logFilePath.
      base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => {
        var createInfo = this.cpcObject.CpcCreate();
        r3 = createInfo.Item1;
        logFilePath = createInfo.Item2;
      }));
      Mouse.OverrideCursor = null;
      this.StatusBarText = "";

      // Status 0 means success; in both cases the text at index 1 of the result is shown.
      if (r3.PickInt(0) == 0)
      {
        MessageBox.Show("CPC created: " + cpcName + "\n" + r3.Pick(1).GetString(),
            ProductName + ": Create Cross Platform Component", MessageBoxButton.OK, MessageBoxImage.Information);
      } else
      {
        MessageBox.Show("Errors occurred creating CPC: " + cpcName + "\n" + r3.Pick(1).GetString(),
            ProductName + ": Create Cross Platform Component", MessageBoxButton.OK, MessageBoxImage.Error);
      }

      // The log prompt appears whenever a log path came back, after success or failure; Yes opens
      // the file with its shell-associated program, and the using declaration disposes the Process
      // at the end of the block.
      if (!string.IsNullOrWhiteSpace(logFilePath))
        if (MessageBox.Show("View CPC log file now?\n" + logFilePath, ProductName + ": Create Windows Runtime Executable", 
          MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
          using Process p = new Process();
          ProcessStartInfo psi = new ProcessStartInfo()
          {
            UseShellExecute = true,
            FileName = logFilePath
          };
          p.StartInfo = psi;
          p.Start();
      }
    }

    private string _StatusBarText = "";
    
    /// <summary>
    /// Bound text for the status bar; the setter raises PropertyChanged so the binding updates.
    /// </summary>
    public string StatusBarText
    {
      get => _StatusBarText;
      set 
      { 
        _StatusBarText = value; 
        OnPropertyChanged(); 
      }
    }
    
    /// <summary>
    /// Suggests the CPC name as the file name; AddExtension with DefaultExt appends .cpci when the
    /// user types no extension, e.g. MyComp becomes MyComp.cpci. Only a save returning status 0
    /// resets the prior-info state.
    /// </summary>
    private void bnSaveCpcInfo_Click(object sender, RoutedEventArgs e)
    {
      var dlg = new System.Windows.Forms.SaveFileDialog
        {
        FileName = cpcObject.crossPlatformComponentInfo.CpcNameNoExt, 
            AddExtension = true,
            DefaultExt = ".cpci",
            Filter = "Cross Platform Component|*.cpci|All Files|*.*",
            OverwritePrompt = true,
            RestoreDirectory = true,
            SupportMultiDottedExtensions = true,
            Title = ProductName + ": Save Cross Platform Component Information"
        };

      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        Aval r = cpcObject.CpcSave(dlg.FileName);
        if (r.PickInt(0) != 0)
        {
          MessageBox.Show("Cannot save the CPC information to the file:\n" + dlg.FileName + "\n" + r.Pick(1).GetString(),
            ProductName + ": Create Cross Platform Component", MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }

        this.cpcObject.SetPriorCpcInfoXml();
      }
    }

    /// <summary>
    /// After a successful CpcNew, the workspace path is set from the current workspace name with
    /// trailing whitespace removed, and then the prior-info state is reset.
    /// </summary>
    private void bnNewCpcProject_OnClick(object sender, RoutedEventArgs e)
    {
      if (!cpcObject.CheckForCpcInfoEdit())
        if (MessageBox.Show("Unsaved Changes Exist In The Current CPC Information\n Click OK to Create New Info without Saving Changes", ProductName,
          MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Cancel)
          return;

      var r = cpcObject.CpcNew();
      if (r.PickInt(0) != 0)
        {
          MessageBox.Show("Cannot create new CPC information\n" + r.Pick(1).GetString(),
            ProductName + ": Create Cross Platform Component", MessageBoxButton.OK, MessageBoxImage.Error);
          return;
        }

      cpcObject.CpcWorkspacePath
        = apl.WsName.TrimEnd();

      this.cpcObject.SetPriorCpcInfoXml();
    }

    /// <summary>
    /// Overwrites any existing package GUID with a new one in the standard hyphenated 36-character
    /// form.
    /// </summary>
    private void bnNugetPkgGuidCreate_OnClick(object sender, RoutedEventArgs e)
    {
      this.cpcObject.crossPlatformComponentInfo.NugetPkgGuid = System.Guid.NewGuid().ToString();
    }

    private void BnBrowseToLicenseFile_OnClick(object sender, RoutedEventArgs e)
    {
      var dlg = new System.Windows.Forms.OpenFileDialog
      {
        CheckFileExists = true,
            CheckPathExists = true,
            Filter = ".txt Files(*.txt) |*.txt|.md Files(*.md) |*.md|All files (*.*)|*.*",
            Multiselect = false,
            RestoreDirectory = true,
            Title = "Select the Path of the Nuget Package License File"
        };

      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        cpcObject.crossPlatformComponentInfo.CpcLicenseFilePath = dlg.FileName;
      }
    }

    private void BnBrowseToReadMeFile_OnClick(object sender, RoutedEventArgs e)
    {
      var dlg = new System.Windows.Forms.OpenFileDialog
      {
        CheckFileExists = true,
        CheckPathExists = true,
        Filter = ".md Files(*.md) | *.md|All files (*.*)|*.*",
        Multiselect = false,
        RestoreDirectory = true,
        Title = "Select the Path of the Nuget Package ReadMe File"
      };

      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        cpcObject.crossPlatformComponentInfo.CpcReadMeFilePath = dlg.FileName;
      }
    }

    /// <summary>
    /// UseShellExecute is needed for the URI to open in its default handler, since Process.Start
    /// does not use the shell by default on .NET Core and later; marking Handled stops further
    /// navigation handling.
    /// </summary>
    private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
    {
      System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
      e.Handled = true;
    }

    /// <summary>
    /// Does nothing when no target path is set; otherwise Explorer is started on that folder.
    /// </summary>
    private void BnOpenTargetInFileExplorer_OnClick(object sender, RoutedEventArgs e)
    {
      if (string.IsNullOrEmpty(cpcObject.crossPlatformComponentInfo.CpcPath))
        return;

      System.Diagnostics.Process.Start("Explorer.exe", cpcObject.crossPlatformComponentInfo.CpcPath);
    }

    /// <summary>
    /// Opens the folder that contains the license file, not the file itself; GetDirectoryName gives
    /// null for a root path such as C:\, which the whitespace check also catches.
    /// </summary>
    private void BnLicenseFilePathInFileExplorer_OnClick(object sender, RoutedEventArgs e)
    {
      if (string.IsNullOrEmpty(cpcObject.crossPlatformComponentInfo.CpcLicenseFilePath))
        return;

      string directory = System.IO.Path.GetDirectoryName(cpcObject.crossPlatformComponentInfo.CpcLicenseFilePath);
      if (string.IsNullOrWhiteSpace(directory))
        return;

      System.Diagnostics.Process.Start("Explorer.exe", directory);
    }

    /// <summary>
    /// Same steps as for the license file, applied to the readme path.
    /// </summary>
    private void BnReadMeFilePathInFileExplorer_OnClick(object sender, RoutedEventArgs e)
    {
      if (string.IsNullOrEmpty(cpcObject.crossPlatformComponentInfo.CpcReadMeFilePath))
        return;

      string directory = System.IO.Path.GetDirectoryName(cpcObject.crossPlatformComponentInfo.CpcReadMeFilePath);
      if (string.IsNullOrWhiteSpace(directory))
        return;

      System.Diagnostics.Process.Start("Explorer.exe", directory);
    }

    /// <summary>
    /// A whole folder becomes one entry with IsFolder set and, unlike single files, overwrite on.
    /// </summary>
    private void bnAddFolderOfAddnAppFiles_Click(object sender, RoutedEventArgs e)
    {
      var dlg = new System.Windows.Forms.FolderBrowserDialog
        {
        Description = "Select Folder Contining Required Files",
        ShowNewFolderButton = true,
        UseDescriptionForTitle = true
      };
      if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        string folderPathName = dlg.SelectedPath;
        var item = new AddnlAppFile()
        {
            AddnAppFileOverwrite = true,
            AddnAppFileSrcPath = folderPathName,
            AddnAppFileTargetPath = "",
            RuntimeBaseTargetPath = RuntimeBaseTargetPaths.None,
            IsFolder = true
        };

        cpcObject.crossPlatformComponentInfo.AddnlAppFiles.Add(item);
      }
    }

    /// <summary>
    /// Removes every entry without a confirmation prompt.
    /// </summary>
    private void bnDeleteAllAddnAppFiles_Click(object sender, RoutedEventArgs e)
    {
      cpcObject.crossPlatformComponentInfo.AddnlAppFiles.Clear();
    }

    private void ExcludedComponentsItem_Selected(object? sender, RoutedEventArgs e)
    {
      FocusSelectedExcludedComponentCheckBox();
    }

    /// <summary>
    /// Moves focus from the list onto the selected item's check box, selecting the first item if
    /// none is selected. When focus lands on a check box, including the one focused here, the early
    /// return keeps this from looping.
    /// </summary>
    private void cbExcludedComponents_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      if (e.OriginalSource is CheckBox || cbExcludedComponents.Items.Count == 0)
        return;

      if (cbExcludedComponents.SelectedIndex < 0)
        cbExcludedComponents.SelectedIndex = 0;

      FocusSelectedExcludedComponentCheckBox();
    }

    /// <summary>
    /// Up and Down on a check box change the list selection and refocus. At either end the key is
    /// left unhandled, e.g. Up at index 0 gives -1 and returns before setting Handled.
    /// </summary>
    private void ExcludedComponentCheckBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key != Key.Up && e.Key != Key.Down)
        return;

      int targetIndex = cbExcludedComponents.SelectedIndex + (e.Key == Key.Up ? -1 : 1);
      if (targetIndex < 0 || targetIndex >= cbExcludedComponents.Items.Count)
        return;

      cbExcludedComponents.SelectedIndex = targetIndex;
      FocusSelectedExcludedComponentCheckBox();
      e.Handled = true;
    }

    /// <summary>
    /// Scrolls the selected item into view, then waits until ContextIdle, after layout, because the
    /// item's container may not exist until scrolling has generated it. Focus is moved only when
    /// the check box does not already hold it.
    /// </summary>
    private void FocusSelectedExcludedComponentCheckBox()
    {
      if (cbExcludedComponents.SelectedItem == null)
        return;

      cbExcludedComponents.ScrollIntoView(cbExcludedComponents.SelectedItem);
      base.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
      {
        if (!(cbExcludedComponents.ItemContainerGenerator.ContainerFromItem(cbExcludedComponents.SelectedItem) is ListBoxItem listBoxItem))
          return;

        var chk = listBoxItem.FindDownVisualTree<CheckBox>();
        if (chk != null && !chk.IsKeyboardFocusWithin)
          Keyboard.Focus(chk);
      }));
    }
  }
}
