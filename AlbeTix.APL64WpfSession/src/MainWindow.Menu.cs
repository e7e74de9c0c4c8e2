using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.AplKeyboardTools;
using AlbeTix.LibraryInfo;
using AlbeTix.SessionConfigOpts;
using BrideTo.Core;
using ICSharpCode.AvalonEdit.Editing;

namespace AlbeTix.APL64WpfSession
{
    // The main window's menu: each item opens one of the session's windows with what it reads and
    // acts on what the window leaves to its caller.
    public partial class MainWindow
    {
        #region Settings

        /// <summary>
        /// Writes every option group to the configuration file the session was started with.
        /// </summary>
        private void SaveApl64Config()
        {
            AplCmdLineArgs.AplCmdLineArgs a = aplCmdLineArgs;
            string errMsg = a.CreateOrUpdateApl64ConfigFile(a.Apl64ConfigPath, a.winStates, a.aplSessionOptions, a.aplEditorOptions,
                a.aplSessionLogOptions, a.APLColorSets, a.aplFindOptions, a.aplDebugEventStopsOptions, a.cseObjectOptions, a.cseInstanceOptions,
                a.aplLibraries, a.aplPrintOptions, a.aplSysState, a.aplUserTools, a.hostErrorMappings, a.editorAutosaveOptions, a.toolBarTraysInfoForAPL64);
            if (errMsg.Length > 0)
                MessageBox.Show(this, errMsg, ProductName);
        }

        /// <summary>
        /// Starts a new session with this one's command line and ends this one.
        /// </summary>
        private void StartNewSessionAndShutdown()
        {
            System.Diagnostics.Process.Start(Environment.ProcessPath, Environment.GetCommandLineArgs().Skip(1));
            Application.Current.Shutdown();
        }

        #endregion

        #region File

        /// <summary>Imports the groups picked from another settings file, saves them and restarts the session with them.</summary>
        private void MenuImportSettings_Click(object sender, RoutedEventArgs e)
        {
            WinImportSettings w = new WinImportSettings { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates };
            w.ShowDialog();
            if (!w.userClickedOK) return;
            string errMsg = aplCmdLineArgs.GetAPL64FiledConfig(w.SettingsSource, false, w.ImportWindowStates, w.ImportSessionOptions, w.ImportFindOptions,
                w.ImportSessionLogOptions, w.ImportEditorOptions, w.ImportDebugEventStopsOptions, w.ImportCseOptions, w.ImportCseOptions, w.ImportColorSets,
                w.ImportLibraries, w.ImportPrintOptions, w.ImportAplSysState, w.ImportAplUserTools, w.ImportHostErrorMappings, w.ImportEditorAutosaveOptions,
                w.ImportToolBarTraysInfoForAPL64);
            if (errMsg.Length > 0)
            {
                MessageBox.Show(this, errMsg, ProductName);
                return;
            }
            SaveApl64Config();
            StartNewSessionAndShutdown();
        }

        /// <summary>
        /// The ⎕CPC build dialog edits the interpreter's own component settings, the ones ⎕CPC uses.
        /// </summary>
        private void MenuCreateCpc_Click(object sender, RoutedEventArgs e)
        {
            apl.cpcObject.CpcWorkspacePath = apl.WsName.TrimEnd();
            new WinCreateCrossPlatformRuntimeComponent
            {
                Owner = this, apl = apl, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
                cpcObject = (AlbeTix.CpcTools.CpcObject)apl.cpcObject
            }.ShowDialog();
        }

        /// <summary>
        /// The ⎕WRE build dialog edits the interpreter's own executable settings, the ones ⎕WRE uses.
        /// </summary>
        private void MenuCreateWre_Click(object sender, RoutedEventArgs e)
        {
            apl.wreObject.WreWorkspacePath = apl.WsName.TrimEnd();
            new WinCreateRuntimeNetExecutableAssembly
            {
                Owner = this, apl = apl, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
                wreObject = (AlbeTix.WreTools.WreObject)apl.wreObject
            }.ShowDialog();
        }

        #endregion

        #region Edit

        /// <summary>Opens the window that finds text in the workspace's functions.</summary>
        private void MenuFindInWsFns_Click(object sender, RoutedEventArgs e) =>
            new WinFindInWsFn
            {
                Owner = this, apl = apl, ProductName = ProductName, aplSessionOptions = aplSessionOptions, aplFindOptions = aplFindOptions,
                winStates = aplCmdLineArgs.winStates
            }.Show();

        // The statements history window while it is open.
        private WinExecutedAPLStmtsHistory winExecutedAplStmtsHistory;

        /// <summary>
        /// One statements history window; the statements it copies go to the command line or to
        /// the session history.
        /// </summary>
        private void MenuStmtsHistory_Click(object sender, RoutedEventArgs e)
        {
            if (winExecutedAplStmtsHistory == null)
            {
                winExecutedAplStmtsHistory = new WinExecutedAPLStmtsHistory
                    { Owner = this, ProductName = ProductName, winStates = aplCmdLineArgs.winStates, aplStmts = aplStmts, aplSessionOptions = aplSessionOptions };
                winExecutedAplStmtsHistory.OnWinExecutedAPLStmtsHistoryClosing += () => winExecutedAplStmtsHistory = null;
                winExecutedAplStmtsHistory.OnWinExecutedAPLStmtsHistoryUpdateSessionCmdLine += (s, a) =>
                {
                    // The statements' text, and where they go.
                    object[] args = (object[])s;
                    string stmts = (string)args[0];
                    if ((string)args[1] == "CommandLine")
                    {
                        sessionCmdLine.APLText = stmts;
                        SetFocusSessionCmdLine();
                    }
                    else
                        foreach (string line in stmts.Split(Environment.NewLine))
                            EchoToHistory(new AplStmt { AplText = "      " + line.TrimStart(), AplStmtType = AplStmt.AplStmtTypes.Exec });
                };
            }
            winExecutedAplStmtsHistory.Show();
            winExecutedAplStmtsHistory.Activate();
        }

        /// <summary>Opens the review of the functions' editing change records.</summary>
        private void MenuChangeRecords_Click(object sender, RoutedEventArgs e) =>
            new WinFunctionEditingChangeRecordsReview
            {
                Owner = this, apl = apl, OnApl = OnApl, ProductName = ProductName, aplSessionOptions = aplSessionOptions,
                aplEditorOptions = aplEditorOptions, winStates = aplCmdLineArgs.winStates
            }.Show();

        #endregion

        #region Tools

        // The virtual keyboard window, made at its first use.
        private WinAplVirtualKeyboard winAplVirtualKeyboard;

        /// <summary>
        /// Shows or hides the virtual keyboard; closing it hides it, and it closes with the session.
        /// The keys it sends go to the most recently focused editor.
        /// </summary>
        private void MenuVirtualKeyboard_Click(object sender, RoutedEventArgs e)
        {
            if (winAplVirtualKeyboard == null)
            {
                winAplVirtualKeyboard = new WinAplVirtualKeyboard
                    { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates };
                winAplVirtualKeyboard.OnPreviewKeyDownWPF += VirtualKeyboard_OnPreviewKeyDownWPF;
                winAplVirtualKeyboard.OnAplKeyboardClosing += () => Dispatcher.BeginInvoke(() => winAplVirtualKeyboard?.Hide());
                // The keyboard closes for good with the session; closing it alone hides it.
                Closing += (s, a) =>
                {
                    WinAplVirtualKeyboard keyboard = winAplVirtualKeyboard;
                    winAplVirtualKeyboard = null;
                    keyboard.AplKeyboardClose();
                };
            }
            if (winAplVirtualKeyboard.IsVisible)
                winAplVirtualKeyboard.Hide();
            else
                winAplVirtualKeyboard.Show();
        }

        /// <summary>
        /// A glyph key types its glyph into the target editor; any other key is raised there as if
        /// pressed.
        /// </summary>
        private void VirtualKeyboard_OnPreviewKeyDownWPF(Key key, bool alt, bool shift, bool ctrl)
        {
            TextArea ta = MostRecentKbdFocusedTextArea ?? sessionCmdLine.APLTextEditor.TextArea;
            // The space key types a space.
            int unicodeValue = key == Key.Space ? ' ' : KbdDefn.KeyToDecimalUnicode(key, alt, shift, ctrl);
            if (unicodeValue != -1)
            {
                ta.PerformTextInput(Convert.ToChar(unicodeValue).ToString());
                return;
            }
            PresentationSource source = PresentationSource.FromVisual(ta);
            if (source == null) return;
            KeyEventArgs args = new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = Keyboard.PreviewKeyDownEvent };
            ta.RaiseEvent(args);
            if (!args.Handled)
                ta.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = Keyboard.KeyDownEvent });
        }

        /// <summary>Edits a copy of the user tools; OK makes them the session's and saves the settings.</summary>
        private void MenuConfigureUserTools_Click(object sender, RoutedEventArgs e)
        {
            string priorXml = AplUserTools.SerializeToXML(aplCmdLineArgs.aplUserTools);
            WinConfigureUserTools w = new WinConfigureUserTools
            {
                Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
                aplUserTools = AplUserTools.DeSerializeFromXML(priorXml), aplUserToolsPriorXml = priorXml
            };
            w.ShowDialog();
            if (!w.UserClickedOK) return;
            aplCmdLineArgs.aplUserTools = w.aplUserTools;
            SaveApl64Config();
        }

        /// <summary>
        /// The user tools follow the fixed items of the Tools menu, one item each.
        /// </summary>
        private void MenuTools_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // The first three items are the fixed ones.
            while (menuTools.Items.Count > 3)
                menuTools.Items.RemoveAt(3);
            foreach (AplUserTool tool in aplCmdLineArgs.aplUserTools.AplUserToolsColl)
            {
                MenuItem mi = new MenuItem { Header = tool.AplUserToolMenuText };
                mi.Click += (s, a) => RunAplUserTool(tool);
                menuTools.Items.Add(mi);
            }
        }

        /// <summary>
        /// Runs the tool's action text; a text with arguments (⍵name) or the current selection (∇)
        /// first asks for them, and each takes its place in the text in turn.
        /// </summary>
        public void RunAplUserTool(AplUserTool tool)
        {
            string text = tool.AplUserToolActionText;
            if (text.Contains('⍵') || text.Contains('∇'))
            {
                string selection = MostRecentKbdFocusedTextArea?.Selection.GetText() ?? "";
                tool.SetAplUserToolArgsColl();
                WinAplUserToolArgs w = new WinAplUserToolArgs
                {
                    Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
                    aplUserTools = aplCmdLineArgs.aplUserTools, aplUserTool = tool, currentSelection = selection
                };
                w.ShowDialog();
                if (!w.UserClickedOK) return;
                // Each argument replaces its label (the ∇ for the selection), from the left.
                int pos = 0;
                foreach (AplUserToolArg arg in tool.AplUserToolArgsColl)
                {
                    pos = text.IndexOfAny(['⍵', '∇'], pos);
                    string value = arg.IsAplUserToolArgCurrentSelection ? selection : arg.AplUserToolArgValue;
                    text = text.Remove(pos, arg.IsAplUserToolArgCurrentSelection ? 1 : arg.AplUserToolArgLabel.Length).Insert(pos, value);
                    pos += value.Length;
                }
            }
            EchoToHistory(new AplStmt { AplText = "      " + text.TrimStart(), AplStmtType = AplStmt.AplStmtTypes.Exec });
            OnApl.ExecAsync(text, Who.User, null);
        }

        #endregion

        #region Options

        /// <summary>
        /// The colour set picked becomes the session's; the session panes, the debugger, the open
        /// editors and the highlighting of editors opened later take it.
        /// </summary>
        private void MenuEditColors_Click(object sender, RoutedEventArgs e)
        {
            WinEditColors w = new WinEditColors("")
                { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates, APLColorSets = aplCmdLineArgs.APLColorSets };
            w.ShowDialog();
            aplCmdLineArgs.APLColorSets = w.APLColorSets;
            aplCmdLineArgs.APLColorSet = AplColorSets.GetCurrentAplColorSet(w.APLColorSets);
            sessionCmdLine.APLColorSet = sessionHistory.APLColorSet = APLColorSet;
            AlbeTix.SyntaxHighlighting.APLSyntaxHighlighting.aplColorSet = APLColorSet;
            APLHighlightingDefinition = AlbeTix.SyntaxHighlighting.APLSyntaxHighlighting.GetAPL64HighlightingDefinition();
            DebuggerFn.APLColorSet = DebuggerSi.APLColorSet = APLColorSet;
            foreach (object editor in xCadMgrEditors.Layout.Descendents().OfType<Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable>().Select(la => la.Content))
            {
                if (editor is UcAplFnEditor fnEditor)
                {
                    fnEditor.APLColorSet = APLColorSet;
                    fnEditor.functionEditor.SyntaxHighlighting = APLHighlightingDefinition;
                }
                else if (editor is UCVEdit varEditor)
                    varEditor.APLColorSet = APLColorSet;
            }
            SaveApl64Config();
        }

        /// <summary>
        /// A new keyboard definition applies to a new session, started at once; otherwise the one in
        /// use stays.
        /// </summary>
        private void MenuDefineKeyboard_Click(object sender, RoutedEventArgs e)
        {
            WinDefineKeyboard w = new WinDefineKeyboard { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates };
            w.ShowDialog();
            if (w.RestartRequired)
            {
                SaveApl64Config();
                StartNewSessionAndShutdown();
            }
            else
                KbdDefn.CurrentKeyboardDefinition = aplSessionOptions.CurrentKeyboardDefinition;
        }

        /// <summary>Edits the session log options; new ones the window gives back are kept and saved.</summary>
        private void MenuSessionLogOptions_Click(object sender, RoutedEventArgs e)
        {
            WinAplSessionLogOptions w = new WinAplSessionLogOptions
            {
                Owner = this, apl = apl, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
                APLSessionLogOptions = aplCmdLineArgs.aplSessionLogOptions
            };
            w.ShowDialog();
            if (w.APLSessionLogOptions == aplCmdLineArgs.aplSessionLogOptions) return;
            aplCmdLineArgs.aplSessionLogOptions = w.APLSessionLogOptions;
            SaveApl64Config();
        }

        /// <summary>Opens the autosave window and saves the settings after it.</summary>
        private void MenuEditorAutosave_Click(object sender, RoutedEventArgs e)
        {
            NewWinEditorAutosave().ShowDialog();
            SaveApl64Config();
        }

        /// <summary>Edits a copy of the libraries; OK hands them to the interpreter and saves the settings.</summary>
        private void MenuLibraries_Click(object sender, RoutedEventArgs e)
        {
            WinLibraries w = new WinLibraries
            {
                Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
                aplLibraries = AplLibraries.DeSerializeFromXML(AplLibraries.SerializeToXML(aplCmdLineArgs.aplLibraries))
            };
            w.ShowDialog();
            if (!w.ClickedOK) return;
            apl.aplLibraries = aplCmdLineArgs.aplLibraries = w.aplLibraries;
            SaveApl64Config();
        }

        /// <summary>Edits a copy of the host error mappings; OK gives the interpreter the Windows maps and saves the settings.</summary>
        private void MenuHostErrorMappings_Click(object sender, RoutedEventArgs e)
        {
            WinConfigureHostErrorMappings w = new WinConfigureHostErrorMappings
            {
                Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
                hostErrorMappings = HostErrorMappings.DeSerializeFromXML(HostErrorMappings.SerializeToXML(aplCmdLineArgs.hostErrorMappings))
            };
            w.ShowDialog();
            if (!w.UserClickedOK) return;
            aplCmdLineArgs.hostErrorMappings = w.hostErrorMappings;
            apl.hostErrorMapsForOs = w.hostErrorMappings.GetHostErrorMaps(AlbeTix.Common.Session.HostTypes.Windows);
            SaveApl64Config();
        }

        /// <summary>Edits the help options and saves the settings.</summary>
        private void MenuHelpOptions_Click(object sender, RoutedEventArgs e)
        {
            new WinHelpOptions { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates }.ShowDialog();
            SaveApl64Config();
        }

        #endregion

        #region Help

        /// <summary>Opens the help search window.</summary>
        private void MenuHelpSearch_Click(object sender, RoutedEventArgs e) =>
            new WinHelpSearchGoogle { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates }.Show();

        /// <summary>
        /// Asks the licensing client to refresh the licence, checks it again and shows the outcome.
        /// </summary>
        private void MenuLicenseRefresh_Click(object sender, RoutedEventArgs e)
        {
            SkcLicense skcLicense = new SkcLicense();
            skcLicense.SkcRefreshLicense(true);
            skcLicense.SkcCheckLicense();
            new SkcLicenseRefresh
                { Owner = this, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates, skcLicense = skcLicense }.ShowDialog();
        }

        /// <summary>Shows the About window, with ⎕SYSVER and this assembly's details.</summary>
        private void MenuAbout_Click(object sender, RoutedEventArgs e) =>
            new WinAbout("")
            {
                Owner = this, apl = apl, ProductName = ProductName, aplSessionOptions = aplSessionOptions, winStates = aplCmdLineArgs.winStates,
                Sysver = Quad.SYSVER(apl).GetString(), MyExecutingAssembly = System.Reflection.Assembly.GetExecutingAssembly()
            }.ShowDialog();

        #endregion
    }
}
