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
        #region Types

        /// <summary>What ChangeDebugFlag does with a flag.</summary>
        public enum DebugFlagActions { Toggle, RemoveAll }
        /// <summary>The way FindLineWithDebugImageFlag searches.</summary>
        public enum Directions { Next, Previous }

        /// <summary>
        /// The system highlight topics offered by the status bar and the highlights window.
        /// </summary>
        public class SystemHighlightTopics
        {
            public ObservableCollection<AplSessionOptions.SystemHighlightTopic> SystemHighlightTopicColl { get; set; } = new();
        }

        #endregion

        #region Fields

        // The product name, from the entry assembly: the title of the session's windows.
        public static string ProductName = Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
        // The timeout of HttpClientGetByteArray.
        public static TimeSpan httpClientTimeout = TimeSpan.FromSeconds(30);

        // The interpreter, and the session's way to it.
        public Apl apl;
        public SessToApl OnApl;
        public AplCmdLineArgs.AplCmdLineArgs aplCmdLineArgs;
        // The option groups, as the settings were read.
        public AplEditorOptions aplEditorOptions => aplCmdLineArgs.aplEditorOptions;
        public AplFindOptions aplFindOptions => aplCmdLineArgs.aplFindOptions;
        public AplSessionOptions aplSessionOptions => aplCmdLineArgs.aplSessionOptions;
        public AplColorSet APLColorSet => aplCmdLineArgs.APLColorSet;
        // The function editors' highlighting.
        public IHighlightingDefinition APLHighlightingDefinition;
        public AplStmts aplStmts = new AplStmts();
        // The session history's debug image margin.
        public AplDebugImageMargin adim;
        // The command line's syntax context.
        public ISynContext synContext;
        // The text area that last had the keyboard focus and the editor holding it: the targets of the menu's commands.
        public TextArea MostRecentKbdFocusedTextArea;
        public UserControl mostRecentUserControlContainingTextEditorWithKbdFocus;
        // Focused once in place of the command line by SetFocusSessionCmdLine.
        public IInputElement SetFocusSessionCmdLine_AlternateFocusedElement;
        // The SI level shown in the debugger's function pane.
        public int SelectedSILevel;
        // The topics the highlights window lists.
        public SystemHighlightTopics systemHighlightTopics = new SystemHighlightTopics();
        // The find/replace bar used last.
        private UcMiniFindRepl priorUcMiniFindRepl;
        // The splash window shown at start-up.
        private AlbeTix.WinSplash.WSplash winSplash;

        #endregion

        #region Start-up and closing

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
            // The fakes of AlbeTix.Common and AlbeTix.Core.Interfaces register themselves too: the real ones are registered last, as EngineFactory does.
            serviceRegistry.Register(builder => builder.RegisterType<AplSysState>().As<AlbeTix.Common.Session.IAplSysState>().SingleInstance());
            serviceRegistry.Register(builder => builder.RegisterType<AlbeTix.XL.XLTools>().As<AlbeTix.Core.Interfaces.IXLTools>().SingleInstance());
            serviceRegistry.Register(builder => builder.RegisterType<AlbeTix.Cse.CseTools>().As<AlbeTix.Core.Interfaces.ICseTools>().SingleInstance());
            serviceRegistry.Register(builder => builder.RegisterType<PfDefns>().As<AlbeTix.Common.Session.IPfDefns>().SingleInstance());
            // ⎕PF resolves a new definition for each key it sets.
            serviceRegistry.Register(builder => builder.RegisterType<PfDefn>().As<AlbeTix.Common.Session.IPfDefn>());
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

        /// <summary>
        /// Starts the interpreter and hands it, and the options, to the session panes; answers the
        /// interpreter's events.
        /// </summary>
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
            // The splash window shows while the session starts; it closes with the session.
            winSplash = new AlbeTix.WinSplash.WSplash();
            winSplash.ShowWinSplash(apl, apl.aplSysState.SplashImagePath, apl.aplSysState.SplashImageTop, apl.aplSysState.SplashImageCenter);
            // The command line and the session history reach the interpreter through SessToApl.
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
            // The history's left margin shows the statements' debug images.
            adim = new AplDebugImageMargin { AplStmtColl = aplStmts.AplStmtColl, aplSessionOptions = aplSessionOptions };
            sessionHistory.APLTextEditor.TextArea.LeftMargins.Insert(0, adim);
            // The editors' highlighting, in the session's colour set.
            AlbeTix.SyntaxHighlighting.APLSyntaxHighlighting.aplColorSet = APLColorSet;
            APLHighlightingDefinition = AlbeTix.SyntaxHighlighting.APLSyntaxHighlighting.GetAPL64HighlightingDefinition();
            synContext = OnApl.CreateSynContext(true);
            sessionCmdLine.APLSynContext = (SynContext)synContext;
            // The autosaved records are read now and offered once the window is loaded.
            InitEditorAutosaveLocation();
            Loaded += (sender, e) => OfferAutosavedRecords();
            // The interpreter's events.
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
            // The interpreter's WPF dialogs show modally on the UI thread; their result goes back to it.
            apl.InitWpfDialogs().OnShowWpfDialog += (wpfDialogDesc, avRight) => Dispatcher.Invoke(() =>
            {
                AlbeTix.WpfDialogs.WpfDialogs wpfDialog = new AlbeTix.WpfDialogs.WpfDialogs { WpfDialogDesc = wpfDialogDesc, avRight = avRight };
                wpfDialog.ShowDialog();
                return wpfDialog.wpfDialogsResult;
            });
            if (aplSessionOptions.ShowNewSystemHighlightAtStartUp)
                Loaded += (sender, e) => ShowSystemHighlightTopics(true);
            ReadMostRecentSessionLog();
            // A workspace named on the command line is loaded by a )LOAD run for the user; the line is not echoed to the history.
            if (apl.aplSysState.WsToLoad.Length > 0)
                OnApl.ExecAsync(")LOAD " + apl.aplSysState.WsToLoad, Who.User, null);
        }

        /// <summary>
        /// Closing the session closes the argument browser and the splash, saves the settings and
        /// interrupts the interpreter.
        /// </summary>
        private void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            if (winArgumentBrowser != null)
            {
                // The argument browser only hides when the user closes it.
                winArgumentBrowser.AllowClose = true;
                winArgumentBrowser.Close();
            }
            winSplash?.Close();
            // The settings are saved only if the session started (not after a licence failure).
            if (OnApl != null)
                SaveApl64Config();
            OnApl?.Interrupt(true);
        }

        #endregion

        #region Command line and session history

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
        /// A statement or output line goes to the statements, to the session history's text and, while logging, to the
        /// session log.
        /// </summary>
        private void EchoToHistory(AplStmt stmt)
        {
            aplStmts.AplStmtColl.Add(stmt);
            sessionHistory.APLTextEditor.AppendText(stmt.AplText + Environment.NewLine);
            WriteSessionLog(stmt);
        }

        #endregion

        #region Interpreter events

        /// <summary>The output lines go to the session history as results.</summary>
        private void OnApl_OnOutput(AplExecTask task, AplOutput[] output)
        {
            Dispatcher.BeginInvoke(() =>
            {
                foreach (AplOutput line in output)
                    EchoToHistory(new AplStmt(false) { AplText = line.Text, AplStmtType = AplStmt.AplStmtTypes.Result });
            });
        }

        // The argument browser window, made at its first use.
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

        /// <summary>Shows the interpreter's state in the status bar.</summary>
        private void ShowInterpState(string state)
        {
            Dispatcher.BeginInvoke(() => aplStatusBar.APLStatusBarInfo.InterpStateDesc = state);
        }

        /// <summary>Asks the user for a text; a cancel gives an empty text.</summary>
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

        /// <summary>Asks the user to pick one of the options; gives its index, or -1 on a cancel.</summary>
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

        /// <summary>Asks the user for numbers, given back as text; a cancel gives an empty text.</summary>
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

        /// <summary>Beeps nBell times.</summary>
        public void OnApl_OnBell(int nBell = 1)
        {
            for (int i = 0; i < nBell; i++)
                System.Media.SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Opens an editor for the object: a pane of the session, or a modal window the interpreter
        /// waits on.
        /// </summary>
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

        /// <summary>Subscribes the spreadsheet editor (MainWindow.EdSs.cs).</summary>
        partial void SubscribeEdSs();

        #endregion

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

        /// <summary>Makes the editor for the object: the variable editor for a variable, else the function editor.</summary>
        private UserControl CreateEditor(string name, SessionEditTypes type, string stuffing, bool withText, string text, int line, double[] caretPos)
        {
            if (type == SessionEditTypes.Variable || type == SessionEditTypes.NewVariable)
                return new UCVEdit(OnApl, name)
                {
                    PriorVarName = type == SessionEditTypes.Variable ? name : null, apl = apl, ProductName = ProductName, aplSessionOptions = aplSessionOptions,
                    aplEditorOptions = aplEditorOptions, aplFindOptions = aplFindOptions, aplSysState = aplCmdLineArgs.aplSysState,
                    editorAutosaveOptions = editorAutosaveOptions, APLColorSet = APLColorSet
                };
            // The editor loads the stored definition (a new function: its name as the header) and
            // then shows the given text, or the stuffing, in its place. It opens at the line (⎕EDIT:
            // the caret's row and column).
            string fnText = OnApl.GetFn(name, out FnLineInfo[] linesInfo);
            return new UcAplFnEditor
            {
                OnApl = OnApl, apl = apl, ProductName = ProductName,
                aplFnInfo = new AplFnInfo { FnName = name, PriorFnName = name, FnStmts = fnText ?? name, FnLinesInfo = linesInfo ?? [new FnLineInfo()],
                    FnIndex = fnText == null ? -1 : caretPos == null ? line : (int)caretPos[0] },
                caretColForExistingFn = caretPos == null ? 0 : (int)caretPos[1],
                aplSessionOptions = aplSessionOptions, aplEditorOptions = aplEditorOptions, aplFindOptions = aplFindOptions,
                aplSysState = aplCmdLineArgs.aplSysState, APLColorSet = APLColorSet, aplStatusBarInfo = aplStatusBar.APLStatusBarInfo,
                editorAutosaveOptions = editorAutosaveOptions, toolBarTraysInfoForAPL64 = aplCmdLineArgs.toolBarTraysInfoForAPL64,
                fnTextOverride = withText ? text : stuffing
            };
        }

        /// <summary>The object selector lists the functions and variables; the one picked is opened.</summary>
        public void OpenCommandExecd()
        {
            // One selector at a time: it drops its entry from the session's window states when it closes.
            if (winObjectSelector == null)
            {
                winObjectSelector = new WinObjectSelector
                {
                    Owner = this, apl = apl, OnApl = OnApl, aplSessionOptions = aplSessionOptions, windowTitle = ProductName,
                    winStates = aplCmdLineArgs.winStates, winStateDesc = nameof(WinObjectSelector), objectSelectorFunctions = true, objectSelectorVariables = true
                };
                winObjectSelector.OnObjectSelectedEvent += (name, e) => OnApl.Edit((string)name, 0, false, false);
                winObjectSelector.OnObjectSelectedDialogueClosedEvent += (sender, e) => winObjectSelector = null;
            }
            winObjectSelector.Show();
            winObjectSelector.Activate();
        }

        private WinObjectSelector winObjectSelector;

        /// <summary>Opens the object named at the text area's caret; false if none is.</summary>
        public bool OpenObjectNamedAtCaretProcess(TextArea ta)
        {
            return OnApl.Edit(ta.Document.Text, ta.Caret.Offset, false, false, true);
        }

        /// <summary>Opens the object named in the SI pane's cell; false if none is.</summary>
        public bool OpenObjectNamedAtCaretProcessSi(DataGridCell cell)
        {
            string name = (cell?.Content as TextBlock)?.Text;
            return !string.IsNullOrEmpty(name) && OnApl.Edit(name, 0, false, false, true);
        }

        /// <summary>The name class of the name.</summary>
        public SessionNameClass GetFnNameClass(string fnName) => OnApl.GetNameClass(fnName);

        /// <summary>The text of the function, or null if there is none.</summary>
        public string GetFnText(string fnName) => OnApl.GetFn(fnName, out FnLineInfo[] _);

        #endregion

        #region Spreadsheet editor import

        /// <summary>Asks for the name of the variable the spreadsheet editor imports; null on a cancel.</summary>
        public string EdssImportAplVarName()
        {
            WinVEditVarName w = new WinVEditVarName { Owner = this, ProductName = ProductName, winStates = new AlbeTix.MaintWinState.WinStates() };
            w.ShowDialog();
            return w.UserClickedOK ? w.VarName : null;
        }

        /// <summary>
        /// Reads the variable for the spreadsheet editor, with its rows and columns; false, with the
        /// error, if it is not a scalar, vector or matrix.
        /// </summary>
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
            // A vector is one row; a scalar is one row of one column.
            rowCount = aplValue.Rank == 2 ? aplValue.Shape[0] : 1;
            colCount = aplValue.Rank == 0 ? 1 : aplValue.Shape[aplValue.Rank - 1];
            return true;
        }

        #endregion

        #region Workspace commands

        /// <summary>
        /// Runs the statement at once (echoed to the history if asked); an error shows with
        /// catchMsgPartial before it.
        /// </summary>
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

        /// <summary>)LOAD of the workspace file the user picks.</summary>
        public void LoadWSCommandExec(string catchMsgPartial, string loadCopySaveAction) => WsCommand(")LOAD", catchMsgPartial);
        /// <summary>)COPY of the workspace file the user picks.</summary>
        public void CopyWSCommandExec(string catchMsgPartial, string loadCopySaveAction) => WsCommand(")COPY", catchMsgPartial);
        /// <summary>)SAVE of the workspace.</summary>
        public void SaveWSCommandExec(string catchMsgPartial, string loadCopySaveAction) => LoadExecuteAplStmt(")SAVE", catchMsgPartial);

        /// <summary>Runs the command on the workspace file the user picks, if one is picked.</summary>
        private void WsCommand(string command, string catchMsgPartial)
        {
            string path = GetOpenFile(ProductName + ": " + command, catchMsgPartial, "", "(*.ws64)|*.ws64", command, 0, out int cancelled, "", "", true);
            if (path.Length > 0)
                LoadExecuteAplStmt(command + " " + path, catchMsgPartial);
        }

        /// <summary>Commits the editing changes of every function, then saves the workspace.</summary>
        public void SaveWSCommitAllFunctionEditChangesCommandExec(string strPrefix, string strWhat)
        {
            foreach (DceasInfo info in apl.GetDceasInfoList().ToList())
                CommitFunctionEditingChanges(info);
            LoadExecuteAplStmt(")SAVE", strPrefix);
        }

        /// <summary>Clears the workspace.</summary>
        public void ClearWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OnApl.Exec(")CLEAR");
        }

        // The variable the last Fetch read, the one Gather writes.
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

        /// <summary>Stores the command line's text into the variable fetched last; the bell if there is none.</summary>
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

        /// <summary>The fetch button runs Fetch.</summary>
        public void bnFetchTextFileContent_Click() => Execute_FetchCommand();

        /// <summary>Puts the code into the command line and focuses it.</summary>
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

        /// <summary>Applies the recorded changes from changeNo on to the text.</summary>
        public void fnEdApplyAllChanges(ref TextEditor te, ref int changeNo, List<Dceas> changes)
        {
            while (changeNo < changes.Count)
                fnEdApplyOneChange(ref te, ref changeNo, changes);
        }

        /// <summary>Applies the change changeNo to the text and moves past it.</summary>
        public void fnEdApplyOneChange(ref TextEditor te, ref int changeNo, List<Dceas> changes)
        {
            if (changeNo >= changes.Count) return;
            Dceas c = changes[changeNo++];
            te.Document.Replace(c.Offset, c.RemovedText.Length, c.InsertedText);
        }

        /// <summary>Undoes the change before changeNo and moves back to it.</summary>
        public void fnEdReverseOneChange(ref TextEditor te, ref int changeNo, List<Dceas> changes)
        {
            if (changeNo <= 0) return;
            Dceas c = changes[--changeNo];
            te.Document.Replace(c.Offset, c.InsertedText.Length, c.RemovedText);
        }

        /// <summary>Undoes every change applied, back to the text before the first.</summary>
        public void fnEdRemoveAllChanges(ref TextEditor te, ref int changeNo, List<Dceas> changes)
        {
            while (changeNo > 0)
                fnEdReverseOneChange(ref te, ref changeNo, changes);
        }

        #endregion

        #region Editor autosave

        /// <summary>The autosave options of the settings.</summary>
        private EditorAutosaveOptions editorAutosaveOptions => aplCmdLineArgs.editorAutosaveOptions;

        /// <summary>The record's file in the autosave folder.</summary>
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

        /// <summary>If autosave is on, writes the record to its own file under a new guid and lists it.</summary>
        private void Autosave(EditorAutosavedRecord record, UserControl editor)
        {
            if (!editorAutosaveOptions.IsActive || string.IsNullOrEmpty(editorAutosaveOptions.Location)) return;
            record.RecordGuid = Guid.NewGuid();
            autosavingEditors[record.RecordGuid] = editor;
            record.DateAutosavedRcdCreated = DateTime.Now;
            File.WriteAllText(AutosavedRecordPath(record.RecordGuid), EditorAutosavedRecord.SerializeToXML(record));
            editorAutosaveOptions.editorAutosavedRecords.Add(record);
        }

        /// <summary>Autosaves the function editor's text, if the options save functions.</summary>
        public void AutosaveFunction(UcAplFnEditor editor)
        {
            if (!editorAutosaveOptions.SaveFns) return;
            Dispatcher.Invoke(() => Autosave(new EditorAutosavedRecord
            {
                ObjectName = editor.aplFnInfo.FnName, RecordType = EditorAutosavedRecord.AutosavedRecordTypes.Fn,
                FnText = editor.APLTextEditor.Text
            }, editor));
        }

        /// <summary>Autosaves the variable editor's value as XML, if the options save variables.</summary>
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

        /// <summary>The listed record with the guid, or null.</summary>
        private EditorAutosavedRecord FindAutosavedRecord(Guid recordGuid) =>
            editorAutosaveOptions.editorAutosavedRecords.FirstOrDefault(r => r.RecordGuid == recordGuid);

        /// <summary>Opens an editor on the record: a function with its saved text, a variable given its saved value.</summary>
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

        /// <summary>The record's saved text (a variable's XML); empty if there is no such record.</summary>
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
            // The autosave timer of either editor stops.
            ((editor as UcAplFnEditor)?.editorAutosaveTimer ?? (editor as UCVEdit)?.editorAutosaveTimer)?.Stop();
            foreach (Guid recordGuid in autosavingEditors.Where(pair => pair.Value == editor).Select(pair => pair.Key).ToList())
                DeleteAutosavedRecord(recordGuid, onEditorClose: true);
        }

        /// <summary>Deletes every listed record and its file.</summary>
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
            // One text line per code line, the text of its nodes.
            DebuggerFn.APLTextEditor.Text = string.Join("\r\n",
                DebuggerFn.SIL?.Code.Nodes?.Select(line => string.Concat(line.Select(node => node.Text))) ?? []);
            DebuggerFn.LoadFlags();
            xcadLaDebuggedFn.IsSelected = true;
        }

        /// <summary>A click on the SI pane shows the level clicked.</summary>
        public void DgDebuggerSIClicked_UpdateDebuggerFn(int selectedIndex) => ShowSILevel(Math.Max(0, selectedIndex));

        /// <summary>Selects the debugger's function pane, or unselects it.</summary>
        public void ShowHideDebuggerCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            xcadLaDebuggedFn.IsSelected = !xcadLaDebuggedFn.IsSelected;
        }

        /// <summary>Steps the selected SI level as asked if the interpreter can; else the bell.</summary>
        private void Step(ExStepFlags step)
        {
            if (OnApl.DebugCanStep().HasFlag(step))
                OnApl.DebugStep(step, SelectedSILevel);
            else
                OnApl_OnBell(1);
        }

        /// <summary>Whether the interpreter can step over by primitive.</summary>
        public bool CanExecuteStepOverByPrimitiveCommand() => OnApl.DebugCanStep().HasFlag(ExStepFlags.StepOverByPrimitive);
        /// <summary>Runs on (resumes) the suspended function.</summary>
        public void ExecuteRunResumeCommand() => Step(ExStepFlags.RunResume);
        /// <summary>Runs on with the event stops suppressed.</summary>
        public void ExecuteRunWithEventStopsSuppressedCommand() => Step(ExStepFlags.RunEventStopsSuppressed);
        /// <summary>Steps to the next line.</summary>
        public void ExecuteStepToNextLineCommand() => Step(ExStepFlags.StepToNextLine);
        /// <summary>Steps to the next statement.</summary>
        public void ExecuteStepToNextStatementCommand() => Step(ExStepFlags.StepToNextStatement);
        /// <summary>Steps over by primitive.</summary>
        public void ExecuteStepOverByPrimitiveCommand() => Step(ExStepFlags.StepOverByPrimitive);
        /// <summary>Steps into the function called.</summary>
        public void ExecuteStepIntoFunctionCommand() => Step(ExStepFlags.StepIntoFunction);
        /// <summary>Steps into by primitive.</summary>
        public void ExecuteStepIntoByPrimitiveCommand() => Step(ExStepFlags.StepIntoByPrimitive);
        /// <summary>Steps out of the function.</summary>
        public void ExecuteStepOutOfFunctionCommand(object sender, ExecutedRoutedEventArgs e) => Step(ExStepFlags.StepOutOfFunction);
        /// <summary>Whether the interpreter can step out of the function.</summary>
        public void StepOutOfFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) =>
            e.CanExecute = OnApl.DebugCanStep().HasFlag(ExStepFlags.StepOutOfFunction);
        /// <summary>Pauses the running interpreter.</summary>
        public void ExecutePauseCommand() => OnApl.Pause();
        /// <summary>Edits the interpreter's watchpoints; OK gives them back to it.</summary>
        public void ExecuteSetWatchPointsCommand()
        {
            WinDebugWatchpoints w = new WinDebugWatchpoints
                { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, OnApl = OnApl, aplWatchpointColl = OnApl.LoadWatchpoints() };
            w.ShowDialog();
            if (w.UserClickedOK)
                OnApl.SaveWatchpoints(w.aplWatchpointColl);
        }
        /// <summary>)RESET clears the SI.</summary>
        public void ExecuteDebugStopResetCommand() => LoadExecuteAplStmt(")RESET");
        /// <summary>The flags the dialog keeps when it closes with OK go to the interpreter (unchanged otherwise).</summary>
        public void ExecuteEventStopsCommand()
        {
            new WinDebugEventStops { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, APLDebugEventStops = aplCmdLineArgs.aplDebugEventStopsOptions }.ShowDialog();
            OnApl.DebugSetEventStops(aplCmdLineArgs.aplDebugEventStopsOptions.DebugEventStopsFlag);
        }
        /// <summary>Shows the top SI level (0).</summary>
        public void ExecuteTopSILevelCommand() => ShowSILevel(0);
        /// <summary>Shows the SI level one up (toward 0).</summary>
        public void ExecuteUpOneSILevelCommand() => ShowSILevel(Math.Max(0, SelectedSILevel - 1));
        /// <summary>Shows the SI level one down.</summary>
        public void ExecuteDownOneSILevelCommand() => ShowSILevel(Math.Min(OnApl.DebugGetSiDepth() - 1, SelectedSILevel + 1));
        /// <summary>Shows the bottom SI level.</summary>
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

        /// <summary>Moves the caret to the next or previous line with the flag; the bell if there is none.</summary>
        public void FindLineWithDebugImageFlag(DebugFlags flag, Directions direction)
        {
            TextArea ta = MostRecentKbdFocusedTextArea;
            List<DebugFlags> flags = FocusedMarginFlags();
            if (ta == null || flags == null) return;
            int step = direction == Directions.Next ? 1 : -1;
            // From the line after (or before) the caret's, to the end (or the start).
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

        /// <summary>Focuses the target, or the command line if there is none.</summary>
        public void FocusOnIntendedFocusTarget(UIElement target)
        {
            (target ?? sessionCmdLine.APLTextEditor.TextArea).Focus();
        }

        /// <summary>Focuses the command line, or once the element set in its place.</summary>
        public void SetFocusSessionCmdLine()
        {
            if (SetFocusSessionCmdLine_AlternateFocusedElement != null)
                Keyboard.Focus(SetFocusSessionCmdLine_AlternateFocusedElement);
            else
                sessionCmdLine.APLTextEditor.TextArea.Focus();
            SetFocusSessionCmdLine_AlternateFocusedElement = null;
        }

        /// <summary>Records the text area that took the focus and its editor, and shows its caret.</summary>
        public void UpdateMostRecentKbdFocusedTextArea(TextArea ta)
        {
            MostRecentKbdFocusedTextArea = ta;
            mostRecentUserControlContainingTextEditorWithKbdFocus = AlbeTix.WpfVisualTreeTools.VTreeTools.FindUpVisualTree<UserControl>(ta);
            UpdateStatusBarLineAndRowNumberInfo();
        }

        /// <summary>Records the find/replace bar used last.</summary>
        public void UpdatePriorUcMiniFindRepl(UcMiniFindRepl ucMiniFindRepl)
        {
            priorUcMiniFindRepl = ucMiniFindRepl;
        }

        /// <summary>A caret move updates the status bar's line and column.</summary>
        public void Caret_PositionChanged(object sender, EventArgs e) => UpdateStatusBarLineAndRowNumberInfo();

        /// <summary>Shows the given text, or the focused text area's caret line and column, in the status bar.</summary>
        public void UpdateStatusBarLineAndRowNumberInfo(string rowAndColumnInfo = null)
        {
            TextArea ta = MostRecentKbdFocusedTextArea;
            if (rowAndColumnInfo == null && ta != null)
                rowAndColumnInfo = $"Ln {ta.Caret.Line}, Col {ta.Caret.Column}";
            aplStatusBar.APLStatusBarInfo.RowAndColumnInfo = rowAndColumnInfo;
        }

        /// <summary>The Insert key toggles the status bar's insert mode; false for any other key.</summary>
        public bool UpdateStatusBarFromFloatingUserControlInsertKeyToggle(Key key, UserControl uc)
        {
            if (key != Key.Insert) return false;
            aplStatusBar.APLStatusBarInfo.InsertKeyMode = !aplStatusBar.APLStatusBarInfo.InsertKeyMode;
            return true;
        }

        /// <summary>Ctrl+wheel zooms the session by a tenth of the wheel's delta.</summary>
        public void MainWindow_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control) return;
            aplSessionOptions.ViewScale += e.Delta * .1;
            e.Handled = true;
        }

        /// <summary>Moves the editor's caret to the mouse; false if the mouse is not over text.</summary>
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
                // At the first glyph the caret goes past the second; elsewhere to the first.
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

        /// <summary>Runs the user tool whose shortcut the key is; false if none is.</summary>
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

        /// <summary>Opens the idioms manager.</summary>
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
        /// <summary>Ctrl+T in a function editor opens the navigator.</summary>
        public void FnEditor_CtrlT() => ShowNavigatorWindowEx();
        /// <summary>Ctrl+T in a variable editor opens the navigator.</summary>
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
                .Where(topic => !atStartup || topic.SystemHighlightIsNew && topic.SystemHighlightDate > aplSessionOptions.MostRecentSystemHighLightsView));
            if (atStartup && systemHighlightTopics.SystemHighlightTopicColl.Count == 0)
                return;
            new WinSystemHighlights
            {
                Owner = this, ProductName = ProductName, PresentNewSystemHighlightAtStartup = atStartup,
                systemHighlightTopics = systemHighlightTopics, SystemHighlightPath = path, aplSessionOptions = aplSessionOptions
            }.Show();
        }

        /// <summary>Opens the document in the options' viewer, or else in the one the system has for it.</summary>
        public void ShowHelpDocElt(HelpDocHistElt helpDocHistElt, bool addToHistory, bool show)
        {
            if (!show || string.IsNullOrEmpty(helpDocHistElt.DocFileName))
                return;
            if (string.IsNullOrEmpty(aplSessionOptions.DocumentationViewerApplication))
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(helpDocHistElt.DocFileName) { UseShellExecute = true });
            else
                System.Diagnostics.Process.Start(aplSessionOptions.DocumentationViewerApplication, [helpDocHistElt.DocFileName]);
        }

        /// <summary>Opens the help topic of what is at the editor's caret, if it has one.</summary>
        public void ShowHelpDocElt(TextEditor te)
        {
            string topic = OnApl.HelpTopic(te.Text, te.CaretOffset);
            // The topic reads "Kind{item}": the kind, upper-cased, names the document and the item is its bookmark.
            if (topic != null) ShowHelpDocElt(new HelpDocHistElt(topic[..topic.IndexOf('{')].Trim().ToUpperInvariant(),
                topic[(topic.IndexOf('{') + 1)..topic.LastIndexOf('}')], aplSessionOptions.LocalDocumentationPath, true), true, true);
        }

        /// <summary>Downloads the bytes at the url, within httpClientTimeout.</summary>
        public static async Task<byte[]> HttpClientGetByteArray(string url)
        {
            using HttpClient client = new HttpClient { Timeout = httpClientTimeout };
            // Not on the caller's thread: HelpDocHistElt waits for the result on the UI thread.
            return await client.GetByteArrayAsync(url).ConfigureAwait(false);
        }

        #endregion

        #region Statements history

        /// <summary>The debug image margin's entries: one per statement, by its index.</summary>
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
                    && stmtTypes switch
                    {
                        AplSessionOptions.AplStmtsHistoryTypesToList.ExecStmts => s.AplStmtType == AplStmt.AplStmtTypes.Exec,
                        AplSessionOptions.AplStmtsHistoryTypesToList.ResultStmts => s.AplStmtType == AplStmt.AplStmtTypes.Result,
                        AplSessionOptions.AplStmtsHistoryTypesToList.HistExecStmts => s.AplStmtTypeHistorical == AplStmt.AplStmtTypesHistorical.Exec,
                        _ => true,
                    })
                .Select(s => s.AplText).Where(t => inclBlank || !string.IsNullOrWhiteSpace(t)).ToList();
        }

        #endregion
    }
}
