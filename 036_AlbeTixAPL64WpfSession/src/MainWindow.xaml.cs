using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.AplCmdLineArgs;
using AlbeTix.Autosave;
using AlbeTix.SessionConfigOpts;
using Autofac;
using BrideTo.Core;
using BrideTo.Data;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;
using Xceed.Wpf.AvalonDock.Layout;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// The session window: it makes the interpreter (through SessToApl), the command line, the
    /// session history, the debugger panes and the editors the interpreter asks for, and answers the
    /// interpreter's events.
    /// </summary>
    public partial class MainWindow : Window
    {
        public enum DebugFlagActions { Toggle, RemoveAll }
        public enum Directions { Next, Previous }

        /// <summary>
        /// The system highlight topics offered by the status bar and the highlights window.
        /// </summary>
        public class SystemHighlightTopics
        {
            public ObservableCollection<AplSessionOptions.SystemHighlightTopic> SystemHighlightTopicColl { get; set; } = new();
        }

        public static string ProductName = Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
        public static TimeSpan httpClientTimeout = TimeSpan.FromSeconds(30);

        public Apl apl;
        public SessToApl OnApl;
        public AplCmdLineArgs.AplCmdLineArgs aplCmdLineArgs;
        public AplEditorOptions aplEditorOptions => aplCmdLineArgs.aplEditorOptions;
        public AplFindOptions aplFindOptions => aplCmdLineArgs.aplFindOptions;
        public AplSessionOptions aplSessionOptions => aplCmdLineArgs.aplSessionOptions;
        public AplColorSet APLColorSet => aplCmdLineArgs.APLColorSet;
        public IHighlightingDefinition APLHighlightingDefinition;
        public AplStmts aplStmts = new AplStmts();
        public AplDebugImageMargin adim;
        public ISynContext synContext;
        public TextArea MostRecentKbdFocusedTextArea;
        public UserControl mostRecentUserControlContainingTextEditorWithKbdFocus;
        public IInputElement SetFocusSessionCmdLine_AlternateFocusedElement;
        public int SelectedSILevel;
        public SystemHighlightTopics systemHighlightTopics = new SystemHighlightTopics();
        private UcMiniFindRepl priorUcMiniFindRepl;
        private AlbeTix.WinSplash.WSplash winSplash;

        /// <summary>
        /// Starts the interpreter as the engines of this product do: a service registry that the bootstrapper fills from the
        /// plug-in assemblies (OS information, logging, ⎕XL, ⎕CSE, ⎕CPC, ⎕WRE, ⎕WSE), set as the process's service locator;
        /// then the settings are read (AplCmdLineArgs resolves its system state from the registry) and handed to it.
        /// </summary>
        private Apl StartApl(out string configErrMsg)
        {
            var serviceRegistry = new AlbeTix.Modularity.ServiceRegistry();
            var bootstrapper = new AlbeTix.Modularity.Bootstrapper(new AlbeTix.Modularity.AplMemoryBoundLogger(false), serviceRegistry, new AlbeTix.Modularity.WPF.ResourceLoader());
            AlbeTix.Common.Modularity.ServiceLocator.SetInstance(serviceRegistry);
            bootstrapper.RegisterPreStartUp(
                [
                    typeof(BrideTo.OsInfo.Windows.OsInfo).Assembly,
                    typeof(BrideTo.Logger.Windows.LoggerServiceWindows).Assembly,
                    typeof(AlbeTix.XL.XLTools).Assembly,
                    typeof(AlbeTix.Cse.CseTools).Assembly,
                    typeof(AlbeTix.CpcTools.CpcObject).Assembly,
                    typeof(AlbeTix.WreTools.WreObject).Assembly,
                    typeof(AlbeTix.WSEngine.WseManager).Assembly,
                ]);
            bootstrapper.RegisterPluginsAndFeatures(null);
            // The fakes of 011 and 050 register themselves too: the real ones are registered last, as EngineFactory does.
            serviceRegistry.Register(builder => builder.RegisterType<AplSysState>().As<AlbeTix.Common.Session.IAplSysState>());
            serviceRegistry.Register(builder => builder.RegisterType<AlbeTix.XL.XLTools>().As<AlbeTix.Core.Interfaces.IXLTools>().SingleInstance());
            serviceRegistry.Register(builder => builder.RegisterType<AlbeTix.Cse.CseTools>().As<AlbeTix.Core.Interfaces.ICseTools>().SingleInstance());
            var sessionVisibility = new AlbeTix.Common.Fakes.FakeSessionVisibility();
            serviceRegistry.Register<AlbeTix.Common.Session.ISessionVisibility>(sessionVisibility);
            var apl = new Apl(serviceRegistry)
            {
                ProductName = ProductName,
                OsInfo = serviceRegistry.Resolve<BrideTo.Base.IOsInfo>(),
                LoggerService = serviceRegistry.Resolve<AlbeTix.Logger.ILoggerService>(),
                XLTools = serviceRegistry.Resolve<AlbeTix.Core.Interfaces.IXLTools>(),
                CseTools = serviceRegistry.Resolve<AlbeTix.Core.Interfaces.ICseTools>(),
                SessionVisibility = sessionVisibility,
            };
            aplCmdLineArgs = new AplCmdLineArgs.AplCmdLineArgs();
            aplCmdLineArgs.ConfigureAplInstance(Environment.ProcessPath, out configErrMsg);
            global::APL64R.APL64R.ConfigureApl(apl, aplCmdLineArgs);
            return apl;
        }

        public MainWindow()
        {
            InitializeComponent();
            PreviewKeyDownSharedCommands.mainwindow = this;
            Title = ProductName;
            apl = StartApl(out string configErrMsg);
            if (configErrMsg.Length > 0)
                MessageBox.Show(configErrMsg, ProductName);
            // The session starts only with a valid licence.
            if (aplCmdLineArgs.ProductActivation && !new SkcLicense().SkcCheckLicense())
            {
                MessageBox.Show("No valid licence was found.", ProductName);
                Application.Current?.Shutdown();
                return;
            }
            winSplash = new AlbeTix.WinSplash.WSplash();
            winSplash.ShowWinSplash(apl, apl.aplSysState.SplashImagePath, apl.aplSysState.SplashImageTop, apl.aplSysState.SplashImageCenter);
            OnApl = new SessToApl(apl);
            sessionCmdLine.APLISessToApl = OnApl;
            sessionCmdLine.aplSessionOptions = aplSessionOptions;
            sessionCmdLine.aplEditorOptions = aplEditorOptions;
            sessionCmdLine.aplFindOptions = aplFindOptions;
            sessionCmdLine.APLColorSet = APLColorSet;
            sessionHistory.APLISessToApl = OnApl;
            sessionHistory.aplSessionOptions = aplSessionOptions;
            sessionHistory.aplEditorOptions = aplEditorOptions;
            sessionHistory.aplFindOptions = aplFindOptions;
            sessionHistory.APLColorSet = APLColorSet;
            sessionHistory.APLStmtColl = aplStmts.AplStmtColl;
            adim = new AplDebugImageMargin { AplStmtColl = aplStmts.AplStmtColl, aplSessionOptions = aplSessionOptions };
            sessionHistory.APLTextEditor.TextArea.LeftMargins.Insert(0, adim);
            AlbeTix.SyntaxHighlighting.APLSyntaxHighlighting.aplColorSet = APLColorSet;
            APLHighlightingDefinition = AlbeTix.SyntaxHighlighting.APLSyntaxHighlighting.GetAPL64HighlightingDefinition();
            synContext = OnApl.CreateSynContext(true);
            sessionCmdLine.APLSynContext = (SynContext)synContext;
            InitEditorAutosaveLocation();
            Loaded += (sender, e) => OfferAutosavedRecords();
            OnApl.OnOutput += OnApl_OnOutput;
            OnApl.OnBell += OnApl_OnBell;
            OnApl.OnEdit += OnApl_OnEdit;
            SubscribeEdSs();
            OnApl.OnAsk += OnApl_OnAsk;
            OnApl.OnAskL += OnApl_OnAskL;
            OnApl.OnAskN += OnApl_OnAskN;
            OnApl.OnStop += OnApl_OnStop;
            OnApl.OnTaskStart += task => ShowInterpState("Running");
            OnApl.OnTaskResume += task => ShowInterpState("Running");
            OnApl.OnTaskEnd += task => ShowInterpState("Ready");
            OnApl.OnSuspend += OnApl_OnSuspend;
            InitDebugger();
            OnApl.OnResume += reason => ShowInterpState("Running");
            OnApl.OnDevCapChanged += devcap => Dispatcher.BeginInvoke(() => aplStatusBar.APLStatusBarInfo.TransientInfo = devcap);
            OnApl.OnWsidChanged += wsid => Dispatcher.BeginInvoke(() => Title = ProductName + " " + wsid);
            OnApl.OnShowMessage += (message, fail) => Dispatcher.BeginInvoke(() =>
                MessageBox.Show(this, message, ProductName, MessageBoxButton.OK, fail ? MessageBoxImage.Error : MessageBoxImage.Information));
            OnApl.OnSessionModeChanged += mode => Dispatcher.BeginInvoke(UpdateStatusBarLineAndRowNumberInfo);
            OnApl.OnProfile += profile => Dispatcher.BeginInvoke(() =>
                new WinViewProfile { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, profileItemsColl = profile }.Show());
            OnApl.OnArgBrowser += OnApl_OnArgBrowser;
            apl.InitWpfDialogs().OnShowWpfDialog += (wpfDialogDesc, avRight) => Dispatcher.Invoke(() =>
            {
                AlbeTix.WpfDialogs.WpfDialogs wpfDialog = new AlbeTix.WpfDialogs.WpfDialogs { WpfDialogDesc = wpfDialogDesc, avRight = avRight };
                wpfDialog.ShowDialog();
                return wpfDialog.wpfDialogsResult;
            });
            if (aplSessionOptions.ShowNewSystemHighlightAtStartUp)
                Loaded += (sender, e) => ShowSystemHighlightTopics(true);
            // A workspace named on the command line is loaded as a typed )LOAD is.
            if (apl.aplSysState.WsToLoad.Length > 0)
                OnApl.ExecAsync(")LOAD " + apl.aplSysState.WsToLoad, Who.User, null);
        }

        private void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            if (winArgumentBrowser != null)
            {
                winArgumentBrowser.AllowClose = true;
                winArgumentBrowser.Close();
            }
            winSplash?.Close();
            if (OnApl != null)
                SaveApl64Config();
            OnApl?.Interrupt(true);
        }

        /// <summary>
        /// Enter runs the command line: the line goes to the session history, indented, and to the
        /// interpreter; its output comes back through OnOutput.
        /// </summary>
        private void SessionCmdLine_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter || Keyboard.Modifiers != ModifierKeys.None)
                return;
            e.Handled = true;
            string line = sessionCmdLine.APLText;
            EchoToHistory(new AplStmt { AplText = "      " + line.TrimStart(), AplStmtType = AplStmt.AplStmtTypes.Exec });
            sessionCmdLine.APLText = "";
            OnApl.ExecAsync(line, Who.User, null);
        }

        /// <summary>
        /// A statement or output line goes to the statements and to the session history's text.
        /// </summary>
        private void EchoToHistory(AplStmt stmt)
        {
            aplStmts.AplStmtColl.Add(stmt);
            sessionHistory.APLTextEditor.AppendText(stmt.AplText + Environment.NewLine);
        }

        #region Interpreter events

        private void OnApl_OnOutput(AplExecTask task, AplOutput[] output)
        {
            Dispatcher.BeginInvoke(() =>
            {
                foreach (AplOutput line in output)
                    EchoToHistory(new AplStmt(false) { AplText = line.Text, AplStmtType = AplStmt.AplStmtTypes.Result });
            });
        }

        private WinArgumentBrowser winArgumentBrowser;

        /// <summary>
        /// The argument browser is one window, hidden rather than closed, showing the last call.
        /// </summary>
        private void OnApl_OnArgBrowser(int pass, string what, Aval left, Aval right, Aval axis, Aval value, Aval subscript, Aval result)
        {
            Dispatcher.BeginInvoke(() =>
            {
                winArgumentBrowser ??= new WinArgumentBrowser { Owner = this, aplSessionOptions = aplSessionOptions };
                winArgumentBrowser.aplArgumentBrowser = new AplArgumentBrowser
                    { Pass = pass, What = what, Left = left, Right = right, Axis = axis, Value = value, Subscript = subscript, Result = result };
                winArgumentBrowser.tbxWhat.APLTextEditor.Text = what ?? "";
                winArgumentBrowser.tbxLeft.APLTextEditor.Text = left?.GridString() ?? "";
                winArgumentBrowser.tbxRight.APLTextEditor.Text = right?.GridString() ?? "";
                winArgumentBrowser.tbxAxis.APLTextEditor.Text = axis?.GridString() ?? "";
                winArgumentBrowser.tbxValue.APLTextEditor.Text = value?.GridString() ?? "";
                winArgumentBrowser.tbxSubscript.APLTextEditor.Text = subscript?.GridString() ?? "";
                winArgumentBrowser.tbxResult.APLTextEditor.Text = result?.GridString() ?? "";
                winArgumentBrowser.Show();
            });
        }

        private void ShowInterpState(string state)
        {
            Dispatcher.BeginInvoke(() => aplStatusBar.APLStatusBarInfo.InterpStateDesc = state);
        }

        private Aval OnApl_OnAsk(string caption, string prompt, string defaultValue, string userNote, bool selectDefaultResponse)
        {
            return Dispatcher.Invoke(() =>
            {
                WinAsk w = new WinAsk
                {
                    Owner = this, apl = apl, ProductName = ProductName, winStates = new AlbeTix.MaintWinState.WinStates(),
                    APL64FontFamily = (System.Windows.Media.FontFamily)Resources["APL64FontFamily"], aplSessionOptions = aplSessionOptions,
                    caption = caption, prompt = prompt, defaultValue = defaultValue, userNote = userNote, selectDefaultResponse = selectDefaultResponse
                };
                w.ShowDialog();
                return Aval.MakeChars(w.userCancelled ? "" : w.defaultValue, true);
            });
        }

        private Aval OnApl_OnAskL(string caption, string[] options, int defaultValue)
        {
            return Dispatcher.Invoke(() =>
            {
                WinAskL w = new WinAskL
                {
                    Owner = this, ProductName = ProductName, winStates = new AlbeTix.MaintWinState.WinStates(), aplSessionOptions = aplSessionOptions,
                    caption = caption, options = options, defaultValue = defaultValue
                };
                w.ShowDialog();
                return new Aval(w.userCancelled ? -1 : w.defaultValue);
            });
        }

        private Aval OnApl_OnAskN(string caption, string prompt, string defaultValue)
        {
            return Dispatcher.Invoke(() =>
            {
                WinAskN w = new WinAskN
                {
                    Owner = this, apl = apl, ProductName = ProductName, winStates = new AlbeTix.MaintWinState.WinStates(), aplSessionOptions = aplSessionOptions,
                    caption = caption, prompt = prompt, defaultValue = defaultValue
                };
                w.ShowDialog();
                return Aval.MakeChars(w.userCancelled ? "" : w.defaultValue, true);
            });
        }

        /// <summary>
        /// A query asks the user whether the session may end; a stop closes the window.
        /// </summary>
        private bool OnApl_OnStop(SessionStopFlags flags)
        {
            return Dispatcher.Invoke(() =>
            {
                if (flags.HasFlag(SessionStopFlags.eQueryStop)
                    && MessageBox.Show(this, "End the session?", ProductName, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return false;
                if (flags.HasFlag(SessionStopFlags.eDoStop))
                    Dispatcher.BeginInvoke(Close);
                return true;
            });
        }

        public void OnApl_OnBell(int nBell = 1)
        {
            for (int i = 0; i < nBell; i++)
                System.Media.SystemSounds.Beep.Play();
        }

        private void OnApl_OnEdit(string name, SessionEditTypes type, int index, bool editModal, object[] modalEditSpec,
            double[] caretPos, string stuffing, bool srcIsOpenObjectNamedAtCaret)
        {
            if (!editModal)
            {
                Dispatcher.BeginInvoke(() => OpenObject(name, type, index, modalEditSpec, caretPos, editModal, stuffing));
                return;
            }
            // A modal edit holds the interpreter until the editor window closes; it waits (Apl.OnEdit) and
            // runs the editor's requests (GetFn, PutFn) meanwhile. The spec is ⎕EDIT's height, width, top, left, maximized.
            Dispatcher.Invoke(() =>
            {
                UserControl editor = CreateEditor(name, type, stuffing, false, null, index, caretPos);
                if (editor is UcAplFnEditor fnEditor)
                {
                    fnEditor.IsModalEditor = true;
                    WinEditFnModal w = new WinEditFnModal { Owner = this, ProductName = ProductName, Title = name,
                        winHeight = (double)modalEditSpec[0], winWidth = (double)modalEditSpec[1], winTop = (double)modalEditSpec[2],
                        winLeft = (double)modalEditSpec[3], winMaximized = (bool)modalEditSpec[4] };
                    w.gridWinEditFnModal.Children.Add(editor);
                    w.ShowDialog();
                }
                else
                {
                    ((UCVEdit)editor).IsModalEditor = true;
                    WinEditVarModal w = new WinEditVarModal { Owner = this, Title = name,
                        winHeight = (double)modalEditSpec[0], winWidth = (double)modalEditSpec[1], winTop = (double)modalEditSpec[2],
                        winLeft = (double)modalEditSpec[3], winMaximized = (bool)modalEditSpec[4] };
                    w.gridWinEditVarModal.Children.Add(editor);
                    w.ShowDialog();
                }
                EditorClosed(editor);
            });
        }

        #endregion

        /// <summary>Subscribes the spreadsheet editor (MainWindow.EdSs.cs).</summary>
        partial void SubscribeEdSs();

        #region Opening objects

        /// <summary>
        /// Opens an editor pane for the object; a function editor opened with a text (withText)
        /// shows that text instead of the stored definition.
        /// </summary>
        public UserControl OpenObject(string name, SessionEditTypes type, int line = 0, object[] modalEditSpec = null,
            double[] caretPos = null, bool editModal = false, string stuffing = null, bool withText = false, string text = null)
        {
            UserControl editor = CreateEditor(name, type, stuffing, withText, text, line, caretPos);
            LayoutAnchorable la = new LayoutAnchorable { Title = (editor is UCVEdit ? "#" : "∇") + name, Content = editor };
            la.Closed += (sender, e) => EditorClosed(editor);
            xCadMgrEditors.Layout.Descendents().OfType<LayoutAnchorablePane>().First().Children.Add(la);
            la.IsSelected = true;
            return editor;
        }

        private UserControl CreateEditor(string name, SessionEditTypes type, string stuffing, bool withText, string text, int line, double[] caretPos)
        {
            if (type == SessionEditTypes.Variable || type == SessionEditTypes.NewVariable)
                return new UCVEdit(OnApl, name)
                {
                    PriorVarName = type == SessionEditTypes.Variable ? name : null, apl = apl, ProductName = ProductName, aplSessionOptions = aplSessionOptions,
                    aplEditorOptions = aplEditorOptions, aplFindOptions = aplFindOptions, aplSysState = aplCmdLineArgs.aplSysState,
                    editorAutosaveOptions = editorAutosaveOptions
                };
            // The editor loads the stored definition (a new function: its name as the header) and
            // then shows the given text, or the stuffing, in its place. It opens at the line (⎕EDIT:
            // the caret's row and column).
            string fnText = OnApl.GetFn(name, out FnLineInfo[] linesInfo);
            return new UcAplFnEditor
            {
                OnApl = OnApl, apl = apl, ProductName = ProductName,
                aplFnInfo = new AplFnInfo { FnName = name, PriorFnName = name, FnStmts = fnText ?? name, FnLinesInfo = linesInfo ?? [FnLineInfo.Default],
                    FnIndex = fnText == null ? -1 : caretPos == null ? line : (int)caretPos[0] },
                caretColForExistingFn = caretPos == null ? 0 : (int)caretPos[1],
                aplSessionOptions = aplSessionOptions, aplEditorOptions = aplEditorOptions, aplFindOptions = aplFindOptions,
                aplSysState = aplCmdLineArgs.aplSysState, APLColorSet = APLColorSet, aplStatusBarInfo = aplStatusBar.APLStatusBarInfo,
                editorAutosaveOptions = editorAutosaveOptions, toolBarTraysInfoForAPL64 = aplCmdLineArgs.toolBarTraysInfoForAPL64,
                fnTextOverride = withText ? text : stuffing
            };
        }

        public void OpenCommandExecd()
        {
            WinObjectSelector w = new WinObjectSelector
            {
                Owner = this, apl = apl, OnApl = OnApl, aplSessionOptions = aplSessionOptions, windowTitle = ProductName,
                winStates = aplCmdLineArgs.winStates, winStateDesc = nameof(WinObjectSelector), objectSelectorFunctions = true, objectSelectorVariables = true
            };
            w.OnObjectSelectedEvent += (name, e) => OnApl.Edit((string)name, 0, false, false);
            w.Show();
        }

        public bool OpenObjectNamedAtCaretProcess(TextArea ta)
        {
            return OnApl.Edit(ta.Document.Text, ta.Caret.Offset, false, false, true);
        }

        public bool OpenObjectNamedAtCaretProcessSi(DataGridCell cell)
        {
            string name = (cell?.Content as TextBlock)?.Text;
            return !string.IsNullOrEmpty(name) && OnApl.Edit(name, 0, false, false, true);
        }

        public SessionNameClass GetFnNameClass(string fnName) => OnApl.GetNameClass(fnName);

        public string GetFnText(string fnName) => OnApl.GetFn(fnName, out FnLineInfo[] _);

        public string EdssImportAplVarName()
        {
            WinVEditVarName w = new WinVEditVarName { Owner = this, ProductName = ProductName, winStates = new AlbeTix.MaintWinState.WinStates() };
            w.ShowDialog();
            return w.UserClickedOK ? w.VarName : null;
        }

        public bool EdssImportAval(string aplVarName, out Aval aplValue, out int rowCount, out int colCount, out string errMsg)
        {
            aplValue = null; rowCount = colCount = 0; errMsg = null;
            try
            {
                aplValue = OnApl.GetVar(aplVarName);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
            if (aplValue == null || aplValue.Rank > 2)
            {
                errMsg = aplVarName + " is not a vector or matrix";
                return false;
            }
            rowCount = aplValue.Rank == 2 ? aplValue.Shape[0] : 1;
            colCount = aplValue.Rank == 0 ? 1 : aplValue.Shape[aplValue.Rank - 1];
            return true;
        }

        #endregion

        #region Workspace commands

        public void LoadExecuteAplStmt(string stmt, string catchMsgPartial = "", string loadCopySaveAction = null, bool echo = false)
        {
            if (echo)
                EchoToHistory(new AplStmt { AplText = "      " + stmt, AplStmtType = AplStmt.AplStmtTypes.Exec });
            try
            {
                OnApl.Exec(stmt);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, catchMsgPartial + ex.Message, ProductName);
            }
        }

        public void LoadWSCommandExec(string catchMsgPartial, string loadCopySaveAction) => WsCommand(")LOAD", catchMsgPartial);
        public void CopyWSCommandExec(string catchMsgPartial, string loadCopySaveAction) => WsCommand(")COPY", catchMsgPartial);
        public void SaveWSCommandExec(string catchMsgPartial, string loadCopySaveAction) => LoadExecuteAplStmt(")SAVE", catchMsgPartial);

        private void WsCommand(string command, string catchMsgPartial)
        {
            string path = GetOpenFile(ProductName + ": " + command, catchMsgPartial, "", "(*.ws64)|*.ws64", command, 0, out int cancelled, "", "", true);
            if (path.Length > 0)
                LoadExecuteAplStmt(command + " " + path, catchMsgPartial);
        }

        public void SaveWSCommitAllFunctionEditChangesCommandExec(string strPrefix, string strWhat)
        {
            foreach (DceasInfo info in apl.GetDceasInfoList().ToList())
                CommitFunctionEditingChanges(info);
            LoadExecuteAplStmt(")SAVE", strPrefix);
        }

        public void ClearWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OnApl.Exec(")CLEAR");
        }

        private string fetchedName;

        /// <summary>
        /// Fetch puts the text of the variable named at the command line's caret into the command
        /// line; Gather stores the command line's text back into that variable.
        /// </summary>
        public void Execute_FetchCommand()
        {
            string name = OnApl.NearestName(sessionCmdLine.APLText, sessionCmdLine.APLTextEditor.CaretOffset);
            bool convert = true;
            string text = string.IsNullOrEmpty(name) ? null : OnApl.Fetch(name, ref convert, out string error);
            if (text == null)
            {
                OnApl_OnBell(1);
                return;
            }
            fetchedName = name;
            sessionCmdLine.APLText = text;
        }

        public void Execute_GatherCommand()
        {
            if (fetchedName == null)
            {
                OnApl_OnBell(1);
                return;
            }
            string error = OnApl.PutVar(fetchedName, Aval.MakeChars(sessionCmdLine.APLText, true));
            if (!string.IsNullOrEmpty(error))
                MessageBox.Show(this, error, ProductName);
        }

        public void CopyPendingCodeToAPL(string code)
        {
            sessionCmdLine.APLTextEditor.Text = code;
            SetFocusSessionCmdLine();
        }

        /// <summary>
        /// Asks for an existing file; cancelled is 1 when the user cancels, -1 when the picker fails
        /// (the error shows with errPrefix), else 0. An empty path means no file.
        /// </summary>
        public string GetOpenFile(string title, string errPrefix, string initialDir, string filter, string dlgTitle, int filterIndex,
            out int cancelled, string defaultExt, string fileName, bool checkFileExists)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
                {
                    Title = dlgTitle, Filter = filter.Trim(), FilterIndex = filterIndex, DefaultExt = defaultExt,
                    FileName = fileName, InitialDirectory = initialDir, CheckFileExists = checkFileExists
                };
                cancelled = dlg.ShowDialog(this) == true ? 0 : 1;
                return cancelled == 0 ? dlg.FileName : "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, errPrefix + ex.Message, title);
                cancelled = -1;
                return "";
            }
        }

        #endregion

        #region Function editing changes

        /// <summary>
        /// Committing keeps the function as it is and drops its editing history records.
        /// </summary>
        public void CommitFunctionEditingChanges(DceasInfo dceasInfo)
        {
            OnApl.ExecAction(() =>
            {
                CodeBlock block = apl.ParseName(dceasInfo.FnName, ParseNameFlags.Throw).Def?.GetCodeBlock();
                if (block != null)
                    block.DceasInfo = null;
            }, Who.Session);
        }

        public void fnEdApplyAllChanges(ref TextEditor te, ref int changeNo, List<Dceas> changes)
        {
            while (changeNo < changes.Count)
                fnEdApplyOneChange(ref te, ref changeNo, changes);
        }

        public void fnEdApplyOneChange(ref TextEditor te, ref int changeNo, List<Dceas> changes)
        {
            if (changeNo >= changes.Count) return;
            Dceas c = changes[changeNo++];
            te.Document.Replace(c.Offset, c.RemovedText.Length, c.InsertedText);
        }

        public void fnEdReverseOneChange(ref TextEditor te, ref int changeNo, List<Dceas> changes)
        {
            if (changeNo <= 0) return;
            Dceas c = changes[--changeNo];
            te.Document.Replace(c.Offset, c.InsertedText.Length, c.RemovedText);
        }

        public void fnEdRemoveAllChanges(ref TextEditor te, ref int changeNo, List<Dceas> changes)
        {
            while (changeNo > 0)
                fnEdReverseOneChange(ref te, ref changeNo, changes);
        }

        private EditorAutosaveOptions editorAutosaveOptions => aplCmdLineArgs.editorAutosaveOptions;

        private string AutosavedRecordPath(Guid recordGuid) => Path.Combine(editorAutosaveOptions.Location, recordGuid + ".xml");

        /// <summary>
        /// Autosaved records live one per file, named by their guid, in the autosave folder; the
        /// options keep the list. A new folder starts with the records found in it.
        /// </summary>
        public void InitEditorAutosaveLocation()
        {
            editorAutosaveOptions.editorAutosavedRecords.Clear();
            if (string.IsNullOrEmpty(editorAutosaveOptions.Location)) return;
            Directory.CreateDirectory(editorAutosaveOptions.Location);
            foreach (string file in Directory.GetFiles(editorAutosaveOptions.Location, "*.xml"))
                editorAutosaveOptions.editorAutosavedRecords.Add(EditorAutosavedRecord.DeSerializeFromXML(File.ReadAllText(file)));
        }

        /// <summary>
        /// At start-up, the records found in the autosave folder (editors that were not closed)
        /// are offered in the autosave window, to be opened, looked at or deleted.
        /// </summary>
        private void OfferAutosavedRecords()
        {
            if (editorAutosaveOptions.editorAutosavedRecords.Count > 0)
                NewWinEditorAutosave().Show();
        }

        /// <summary>
        /// The autosave window, used at start-up and from the menu.
        /// </summary>
        private WinEditorAutosave NewWinEditorAutosave() => new WinEditorAutosave
        {
            Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
            editorAutosaveOptions = editorAutosaveOptions, editorAutosavedRecords = editorAutosaveOptions.editorAutosavedRecords
        };

        /// <summary>The editor that wrote each record autosaved in this session.</summary>
        private readonly Dictionary<Guid, UserControl> autosavingEditors = new Dictionary<Guid, UserControl>();

        private void Autosave(EditorAutosavedRecord record, UserControl editor)
        {
            if (!editorAutosaveOptions.IsActive || string.IsNullOrEmpty(editorAutosaveOptions.Location)) return;
            record.RecordGuid = Guid.NewGuid();
            autosavingEditors[record.RecordGuid] = editor;
            record.DateAutosavedRcdCreated = DateTime.Now;
            File.WriteAllText(AutosavedRecordPath(record.RecordGuid), EditorAutosavedRecord.SerializeToXML(record));
            editorAutosaveOptions.editorAutosavedRecords.Add(record);
        }

        public void AutosaveFunction(UcAplFnEditor editor)
        {
            if (!editorAutosaveOptions.SaveFns) return;
            Dispatcher.Invoke(() => Autosave(new EditorAutosavedRecord
            {
                ObjectName = editor.aplFnInfo.FnName, RecordType = EditorAutosavedRecord.AutosavedRecordTypes.Fn,
                FnText = editor.APLTextEditor.Text
            }, editor));
        }

        public void AutosaveVariable(UCVEdit editor)
        {
            if (!editorAutosaveOptions.SaveVars) return;
            Dispatcher.Invoke(() =>
            {
                using MemoryStream ms = new MemoryStream();
                Aval.ToXml(ms, editor.GridPlane.Aval);
                Autosave(new EditorAutosavedRecord
                {
                    ObjectName = editor.ObjectName, RecordType = EditorAutosavedRecord.AutosavedRecordTypes.Var,
                    VarXml = System.Text.Encoding.UTF8.GetString(ms.ToArray())
                }, editor);
            });
        }

        private EditorAutosavedRecord FindAutosavedRecord(Guid recordGuid) =>
            editorAutosaveOptions.editorAutosavedRecords.FirstOrDefault(r => r.RecordGuid == recordGuid);

        public void OpenAutosavedObject(Guid recordGuid)
        {
            EditorAutosavedRecord record = FindAutosavedRecord(recordGuid);
            if (record == null) return;
            if (record.RecordType == EditorAutosavedRecord.AutosavedRecordTypes.Fn)
            {
                OpenObject(record.ObjectName, SessionEditTypes.Function, withText: true, text: record.FnText);
            }
            else if (OpenObject(record.ObjectName, SessionEditTypes.Variable) is UCVEdit varEditor)
            {
                varEditor.isAutosavedObject = true;
                varEditor.autosavedAval = Aval.FromXml(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(record.VarXml)));
            }
        }

        public string PeekAutosavedObject(Guid recordGuid)
        {
            EditorAutosavedRecord record = FindAutosavedRecord(recordGuid);
            return record == null ? "" : record.RecordType == EditorAutosavedRecord.AutosavedRecordTypes.Fn ? record.FnText : record.VarXml;
        }

        /// <summary>
        /// Deletes the record and its file; when the editor closes (onEditorClose), only if the
        /// options say to delete the last version.
        /// </summary>
        public void DeleteAutosavedRecord(Guid recordGuid, bool onEditorClose)
        {
            EditorAutosavedRecord record = FindAutosavedRecord(recordGuid);
            if (record == null || (onEditorClose && !editorAutosaveOptions.DeleteLastVersion)) return;
            File.Delete(AutosavedRecordPath(recordGuid));
            editorAutosaveOptions.editorAutosavedRecords.Remove(record);
        }

        /// <summary>
        /// A closed editor stops autosaving; the records it wrote are deleted if the options say
        /// to delete the last version.
        /// </summary>
        private void EditorClosed(UserControl editor)
        {
            ((editor as UcAplFnEditor)?.editorAutosaveTimer ?? (editor as UCVEdit)?.editorAutosaveTimer)?.Stop();
            foreach (Guid recordGuid in autosavingEditors.Where(pair => pair.Value == editor).Select(pair => pair.Key).ToList())
                DeleteAutosavedRecord(recordGuid, onEditorClose: true);
        }

        public void DeleteAllAutosavedRecords()
        {
            foreach (EditorAutosavedRecord record in editorAutosaveOptions.editorAutosavedRecords.ToList())
                DeleteAutosavedRecord(record.RecordGuid, false);
        }

        #endregion

        #region Debugger

        /// <summary>
        /// Hands the debugger panes the interpreter and what they read, and the interpreter the
        /// event stops of the options.
        /// </summary>
        private void InitDebugger()
        {
            DebuggerFn.OnApl = OnApl;
            DebuggerFn.APLColorSet = APLColorSet;
            DebuggerFn.aplSessionOptions = aplSessionOptions;
            DebuggerFn.aplEditorOptions = aplEditorOptions;
            DebuggerSi.OnApl = OnApl;
            DebuggerSi.APLColorSet = APLColorSet;
            DebuggerSi.aplSessionOptions = aplSessionOptions;
            DebuggerSi.aplEditorOptions = aplEditorOptions;
            DebuggerSi.SiColl = new ObservableCollection<SiLevel>();
            OnApl.DebugSetEventStops(aplCmdLineArgs.aplDebugEventStopsOptions.DebugEventStopsFlag);
        }

        /// <summary>
        /// A suspended function shows in the debugger: the SI levels in its SI pane and level 0 in
        /// its function pane. They are asked for once the interpreter waits suspended.
        /// </summary>
        private ResumeReason OnApl_OnSuspend()
        {
            ShowInterpState("Suspended");
            Dispatcher.BeginInvoke(() =>
            {
                DebuggerSi.SiColl = new ObservableCollection<SiLevel>(
                    Enumerable.Range(0, OnApl.DebugGetSiDepth()).Select(level => OnApl.DebugGetSiLevel(level, 0)));
                ShowSILevel(0);
            });
            return ResumeReason.None;
        }

        /// <summary>Shows the SI level in the debugger's function pane, with the text of its code.</summary>
        public void ShowSILevel(int level)
        {
            SelectedSILevel = DebuggerFn.NLevel = level;
            DebuggerFn.SIL = OnApl.DebugGetSiLevel(level, 0);
            DebuggerFn.APLTextEditor.Text = string.Join("\r\n",
                DebuggerFn.SIL?.Code.Nodes?.Select(line => string.Concat(line.Select(node => node.Text))) ?? []);
            DebuggerFn.LoadFlags();
            xcadLaDebuggedFn.IsSelected = true;
        }

        public void DgDebuggerSIClicked_UpdateDebuggerFn(int selectedIndex) => ShowSILevel(Math.Max(0, selectedIndex));

        public void ShowHideDebuggerCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            xcadLaDebuggedFn.IsSelected = !xcadLaDebuggedFn.IsSelected;
        }

        private void Step(ExStepFlags step)
        {
            if (OnApl.DebugCanStep().HasFlag(step))
                OnApl.DebugStep(step, SelectedSILevel);
            else
                OnApl_OnBell(1);
        }

        public bool CanExecuteStepOverByPrimitiveCommand() => OnApl.DebugCanStep().HasFlag(ExStepFlags.StepOverByPrimitive);
        public void ExecuteRunResumeCommand() => Step(ExStepFlags.RunResume);
        public void ExecuteRunWithEventStopsSuppressedCommand() => Step(ExStepFlags.RunEventStopsSuppressed);
        public void ExecuteStepToNextLineCommand() => Step(ExStepFlags.StepToNextLine);
        public void ExecuteStepToNextStatementCommand() => Step(ExStepFlags.StepToNextStatement);
        public void ExecuteStepOverByPrimitiveCommand() => Step(ExStepFlags.StepOverByPrimitive);
        public void ExecuteStepIntoFunctionCommand() => Step(ExStepFlags.StepIntoFunction);
        public void ExecuteStepIntoByPrimitiveCommand() => Step(ExStepFlags.StepIntoByPrimitive);
        public void ExecuteStepOutOfFunctionCommand(object sender, ExecutedRoutedEventArgs e) => Step(ExStepFlags.StepOutOfFunction);
        public void StepOutOfFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) =>
            e.CanExecute = OnApl.DebugCanStep().HasFlag(ExStepFlags.StepOutOfFunction);
        public void ExecutePauseCommand() => OnApl.Pause();
        public void ExecuteSetWatchPointsCommand()
        {
            WinDebugWatchpoints w = new WinDebugWatchpoints
                { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, OnApl = OnApl, aplWatchpointColl = OnApl.LoadWatchpoints() };
            w.ShowDialog();
            if (w.UserClickedOK)
                OnApl.SaveWatchpoints(w.aplWatchpointColl);
        }
        public void ExecuteDebugStopResetCommand() => LoadExecuteAplStmt(")RESET");
        /// <summary>The flags the dialog keeps when it closes with OK go to the interpreter (unchanged otherwise).</summary>
        public void ExecuteEventStopsCommand()
        {
            new WinDebugEventStops { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, APLDebugEventStops = aplCmdLineArgs.aplDebugEventStopsOptions }.ShowDialog();
            OnApl.DebugSetEventStops(aplCmdLineArgs.aplDebugEventStopsOptions.DebugEventStopsFlag);
        }
        public void ExecuteTopSILevelCommand() => ShowSILevel(0);
        public void ExecuteUpOneSILevelCommand() => ShowSILevel(Math.Max(0, SelectedSILevel - 1));
        public void ExecuteDownOneSILevelCommand() => ShowSILevel(Math.Min(OnApl.DebugGetSiDepth() - 1, SelectedSILevel + 1));
        public void ExecuteBottomSILevelCommand() => ShowSILevel(Math.Max(0, OnApl.DebugGetSiDepth() - 1));

        /// <summary>
        /// The flag list of the editor holding the most recently focused text area (a function
        /// editor or the debugger), one entry per line.
        /// </summary>
        private List<DebugFlags> FocusedMarginFlags()
        {
            UserControl uc = mostRecentUserControlContainingTextEditorWithKbdFocus;
            return (uc as UcAplFnEditor)?.MarginFlags ?? (uc as UcDebuggerFn)?.MarginFlags;
        }

        /// <summary>
        /// Toggles the flag on the given line (the caret line when line is -1), or removes it from
        /// every line.
        /// </summary>
        public void ChangeDebugFlag(DebugFlags flag, DebugFlagActions action, int line)
        {
            TextArea ta = MostRecentKbdFocusedTextArea;
            List<DebugFlags> flags = FocusedMarginFlags();
            if (ta == null || flags == null) return;
            if (action == DebugFlagActions.RemoveAll)
            {
                for (int i = 0; i < flags.Count; i++)
                    flags[i] &= ~flag;
            }
            else
            {
                int index = (line < 0 ? ta.Caret.Line : line) - 1;
                if (index < flags.Count)
                    flags[index] ^= flag;
            }
            ta.TextView.Redraw();
        }

        public void FindLineWithDebugImageFlag(DebugFlags flag, Directions direction)
        {
            TextArea ta = MostRecentKbdFocusedTextArea;
            List<DebugFlags> flags = FocusedMarginFlags();
            if (ta == null || flags == null) return;
            int step = direction == Directions.Next ? 1 : -1;
            for (int i = ta.Caret.Line - 1 + step; i >= 0 && i < flags.Count; i += step)
            {
                if (flags[i].HasFlag(flag))
                {
                    ta.Caret.Offset = ta.Document.GetLineByNumber(i + 1).Offset;
                    return;
                }
            }
            OnApl_OnBell(1);
        }

        /// <summary>
        /// A key with an APL glyph, pressed in the debugger, types that glyph into the command line.
        /// </summary>
        public bool HandleDebuggerPreviewKeyDownGlyph(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                return false;
            int unicodeValue = AlbeTix.AplKeyboardTools.KbdDefn.KeyToDecimalUnicode(e.Key, e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt),
                e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift), false);
            if (unicodeValue == -1)
                return false;
            SetFocusSessionCmdLine();
            sessionCmdLine.APLTextEditor.TextArea.PerformTextInput(Convert.ToChar(unicodeValue).ToString());
            return true;
        }

        #endregion

        #region Focus, caret and status bar

        public void FocusOnIntendedFocusTarget(UIElement target)
        {
            (target ?? (UIElement)sessionCmdLine.APLTextEditor.TextArea).Focus();
        }

        public void SetFocusSessionCmdLine()
        {
            if (SetFocusSessionCmdLine_AlternateFocusedElement != null)
                Keyboard.Focus(SetFocusSessionCmdLine_AlternateFocusedElement);
            else
                sessionCmdLine.APLTextEditor.TextArea.Focus();
            SetFocusSessionCmdLine_AlternateFocusedElement = null;
        }

        public void UpdateMostRecentKbdFocusedTextArea(TextArea ta)
        {
            MostRecentKbdFocusedTextArea = ta;
            mostRecentUserControlContainingTextEditorWithKbdFocus = AlbeTix.WpfVisualTreeTools.VTreeTools.FindUpVisualTree<UserControl>(ta);
            UpdateStatusBarLineAndRowNumberInfo();
        }

        public void UpdatePriorUcMiniFindRepl(UcMiniFindRepl ucMiniFindRepl)
        {
            priorUcMiniFindRepl = ucMiniFindRepl;
        }

        public void Caret_PositionChanged(object sender, EventArgs e) => UpdateStatusBarLineAndRowNumberInfo();

        public void UpdateStatusBarLineAndRowNumberInfo(string rowAndColumnInfo = null)
        {
            TextArea ta = MostRecentKbdFocusedTextArea;
            if (rowAndColumnInfo == null && ta != null)
                rowAndColumnInfo = $"Ln {ta.Caret.Line}, Col {ta.Caret.Column}";
            aplStatusBar.APLStatusBarInfo.RowAndColumnInfo = rowAndColumnInfo;
        }

        public bool UpdateStatusBarFromFloatingUserControlInsertKeyToggle(Key key, UserControl uc)
        {
            if (key != Key.Insert) return false;
            aplStatusBar.APLStatusBarInfo.InsertKeyMode = !aplStatusBar.APLStatusBarInfo.InsertKeyMode;
            return true;
        }

        public void MainWindow_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control) return;
            aplSessionOptions.ViewScale += e.Delta * .1;
            e.Handled = true;
        }

        public static bool MoveCaretToMousePosition(TextEditor te)
        {
            TextViewPosition? pos = te.GetPositionFromPoint(Mouse.GetPosition(te));
            if (pos == null) return false;
            te.TextArea.Caret.Position = pos.Value;
            return true;
        }

        /// <summary>
        /// Moves the caret to the other glyph of the pair at it, as the interpreter's syntax context
        /// pairs them on the caret's line; tag also selects the pair and what lies between.
        /// </summary>
        public void SetCaretOffsetMatchGlyphs(TextArea ta, bool tag, bool moveCaret = true, bool lengthGlyphs = false)
        {
            DocumentLine line = ta.Document.GetLineByOffset(ta.Caret.Offset);
            int pos = ta.Caret.Offset - line.Offset;
            if (!((SynContext)synContext).NavSynPair(false, ta.Document.GetText(line), pos, out int startPos, out int startLen, out int endPos, out int endLen))
            {
                OnApl_OnBell(1);
                return;
            }
            if (tag)
                ta.Selection = Selection.Create(ta, line.Offset + startPos, line.Offset + endPos + endLen);
            if (moveCaret)
                ta.Caret.Offset = line.Offset + (pos <= startPos + startLen ? endPos + endLen : startPos);
        }

        #endregion

        #region Tools, help and other windows

        /// <summary>
        /// Places the editor's toolbars in the bands and positions saved under its name.
        /// </summary>
        public void ApplyToolBarTraysInfo(ToolBarTraysInfoForAPL64 info, List<ToolBarTray> trays, string name)
        {
            ToolbarTraysInfo saved = info.ToolbarTraysInfosColl.FirstOrDefault(t => t.ToolbarTraysName == name);
            if (saved == null) return;
            foreach (ToolBarTray tray in trays)
            {
                ToolbarTrayInfo trayInfo = saved.ToolbarTraysColl.FirstOrDefault(t => t.ToolbarTrayName == tray.Name);
                if (trayInfo == null) continue;
                foreach (ToolBar toolBar in tray.ToolBars)
                {
                    ToolbarInfo tbInfo = trayInfo.ToolbarInfoColl.FirstOrDefault(t => t.ToolbarName == toolBar.Name);
                    if (tbInfo == null) continue;
                    toolBar.Band = tbInfo.ToolbarBand;
                    toolBar.BandIndex = tbInfo.ToolbarBandIndex;
                }
            }
        }

        public bool ExecuteAplUserToolUponShortCut(object sender, KeyEventArgs e)
        {
            AplUserTool tool = aplCmdLineArgs.aplUserTools?.AplUserToolsColl.FirstOrDefault(t => t.AplUserToolKey == e.Key
                && t.AplUserToolModifierShift == Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                && t.AplUserToolModifierAlt == Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)
                && t.AplUserToolModifierControl == Keyboard.Modifiers.HasFlag(ModifierKeys.Control));
            if (tool == null) return false;
            RunAplUserTool(tool);
            return true;
        }

        /// <summary>
        /// The idiom picked in the dialog is typed into the text area it was asked for.
        /// </summary>
        public void InsertIdiomProcess(TextArea ta)
        {
            WinInsertAplIdiom w = new WinInsertAplIdiom
            {
                Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, aplEditorOptions = aplEditorOptions,
                APLIdioms = new ObservableCollection<AplEditorOptions.AplIdiom>(aplEditorOptions.Apl64IdiomsColl.Concat(aplEditorOptions.UserIdiomsColl)),
                InsertIdiomTextAreaTarget = ta
            };
            w.OnInsertIdiom += (idiom, target) => target?.PerformTextInput(idiom.IdiomText);
            w.ShowDialog();
        }

        public void IdiomsManagerProcess() =>
            new WinAplIdiomsManager { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, aplEditorOptions = aplEditorOptions }.ShowDialog();

        /// <summary>
        /// Moves the caret of the most recently focused editor to the line the user picks.
        /// </summary>
        public void ShowJumpToLineDialogue()
        {
            TextArea ta = MostRecentKbdFocusedTextArea;
            if (ta == null) return;
            WinJumpToLine w = new WinJumpToLine
            {
                Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions,
                CurrentLineN = ta.Caret.Line, NLines = ta.Document.LineCount
            };
            w.ShowDialog();
            if (w.TargetLineN is int line && line >= 1 && line <= ta.Document.LineCount)
                ta.Caret.Offset = ta.Document.GetLineByNumber(line).Offset;
            ta.Focus();
        }

        /// <summary>
        /// Lists the session's panes (command line, debugger and the open editors) and focuses the
        /// one picked.
        /// </summary>
        public void ShowNavigatorWindowEx()
        {
            Dictionary<UIElement, string> panes = new Dictionary<UIElement, string> { [sessionCmdLine] = "Session" };
            foreach (LayoutAnchorable la in xCadMgrEditors.Layout.Descendents().OfType<LayoutAnchorable>())
                if (la.Content is UIElement content && content is not Grid)
                    panes[content] = la.Title;
            panes[DebuggerFn] = "Debugger";
            WinNavigator w = new WinNavigator { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, dictFocusableUiElements = panes };
            w.ShowDialog();
            w.selectedDictElt.Key?.Focus();
        }
        /// <summary>
        /// Prints the text of the most recently focused editor.
        /// </summary>
        public void PrintCmd()
        {
            TextArea ta = MostRecentKbdFocusedTextArea ?? sessionCmdLine.APLTextEditor.TextArea;
            PrintDialog dlg = new PrintDialog();
            if (dlg.ShowDialog() != true) return;
            System.Windows.Documents.FlowDocument doc = new System.Windows.Documents.FlowDocument(
                new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(ta.Document.Text)))
            {
                FontFamily = (System.Windows.Media.FontFamily)Resources["APL64FontFamily"]
            };
            dlg.PrintDocument(((System.Windows.Documents.IDocumentPaginatorSource)doc).DocumentPaginator, ProductName);
        }
        public void FnEditor_CtrlT() => ShowNavigatorWindowEx();
        public void VarEditor_CtrlT() => ShowNavigatorWindowEx();
        /// <summary>
        /// Sorts the locals of the header line; returns the interpreter's message, or null.
        /// </summary>
        public string SortLocals(TextEditor te)
        {
            var (line, text, col, msg) = OnApl.SortLocals(te.Text, te.TextArea.Caret.Line, te.TextArea.Caret.Column);
            if (msg == null)
                te.Text = text;
            return msg;
        }

        /// <summary>
        /// The topics are kept one to a file (SystemHighlightTopic's XML) in the local documentation
        /// folder, beside the documents they name, and are listed by number.
        /// </summary>
        public void ShowSystemHighlightTopics(bool atStartup)
        {
            string path = aplSessionOptions.LocalDocumentationPath;
            systemHighlightTopics.SystemHighlightTopicColl = new(!Directory.Exists(path) ? [] : Directory.GetFiles(path, "*.xml")
                .Select(file => AplSessionOptions.SystemHighlightTopic.DeSerializeFromXML(File.ReadAllText(file))).OrderBy(topic => topic.SystemHighlightNumber)
                .Where(topic => !atStartup || topic.SystemHighlightIsNew));
            if (atStartup && systemHighlightTopics.SystemHighlightTopicColl.Count == 0)
                return;
            new WinSystemHighlights
            {
                Owner = this, ProductName = ProductName, PresentNewSystemHighlightAtStartup = atStartup,
                systemHighlightTopics = systemHighlightTopics, SystemHighlightPath = path, aplSessionOptions = aplSessionOptions
            }.Show();
        }

        public void ShowHelpDocElt(HelpDocHistElt helpDocHistElt, bool addToHistory, bool show)
        {
            if (!show || string.IsNullOrEmpty(helpDocHistElt.DocFileName))
                return;
            if (string.IsNullOrEmpty(aplSessionOptions.DocumentationViewerApplication))
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(helpDocHistElt.DocFileName) { UseShellExecute = true });
            else
                System.Diagnostics.Process.Start(aplSessionOptions.DocumentationViewerApplication, [helpDocHistElt.DocFileName]);
        }

        public void ShowHelpDocElt(TextEditor te)
        {
            string topic = OnApl.HelpTopic(te.Text, te.CaretOffset);
            if (topic != null) ShowHelpDocElt(new HelpDocHistElt(topic, "", "", true), true, true);
        }

        public void bnFetchTextFileContent_Click() => Execute_FetchCommand();

        public static async Task<byte[]> HttpClientGetByteArray(string url)
        {
            using HttpClient client = new HttpClient { Timeout = httpClientTimeout };
            return await client.GetByteArrayAsync(url);
        }

        public List<AplStmtESH> GetListAplStmtCollIndexForAplStmtESH()
        {
            return aplStmts.AplStmtColl.Select((s, i) => new AplStmtESH(i, 0, i - 1, null)).ToList();
        }

        /// <summary>
        /// The texts of the statements of the types listed (imported ones, those with a historical type, only if
        /// considered).
        /// </summary>
        public static List<string> GetSelectedAplStmtsTexts(AplSessionOptions.AplStmtsHistoryTypesToList stmtTypes, bool inclBlank, AplStmts stmts, bool considerImported)
        {
            return stmts.AplStmtColl.Where(s => (considerImported || s.AplStmtTypeHistorical == AplStmt.AplStmtTypesHistorical.NotSet)
                    && (stmtTypes == AplSessionOptions.AplStmtsHistoryTypesToList.AllStmts
                        || s.AplStmtType == (stmtTypes == AplSessionOptions.AplStmtsHistoryTypesToList.ExecStmts ? AplStmt.AplStmtTypes.Exec : AplStmt.AplStmtTypes.Result)))
                .Select(s => s.AplText).Where(t => inclBlank || !string.IsNullOrWhiteSpace(t)).ToList();
        }

        #endregion
    }
}
