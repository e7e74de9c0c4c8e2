/*
 * A WPF user control that shows the code of the function being debugged in an AvalonEdit editor
 * and turns debugger keystrokes into step, run and stack-level requests. The first Loaded event
 * wires the editor once: a flag margin for breakpoints and syntax errors, a colorizer that calls
 * back into SyntaxHighlightAplExpr and ToggleErrorFlag, zoom, the inline find box and the class
 * command bindings. Step and run commands convert the caret's editor line into the index base of
 * SIL.Code and pass it, with the shown level NLevel, to the ISessToApl object in OnApl; most other
 * commands are forwarded to the main window found from this control. SIL supplies the shown code,
 * its execution index and its lock state, while FnStepFlags, refreshed when the session enters
 * Debugging mode, decides which steps are enabled. Value tips, event-stop balloon placement and
 * syntax colouring also read SIL and NLevel, so SIL and OnApl must be set before the editor is
 * used.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using System.Diagnostics;
using System.Runtime.CompilerServices;




using System.IO;
using System.Globalization;

using AlbeTix.APL64WpfSession;

using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using AlbeTix.MultiKeyGesture;
using BrideTo.Core;
using System.Linq;
using AlbeTix.EnumLib;

using BrideTo.Data;

using AlbeTix.Common;

using AlbeTix.SessionConfigOpts;
using static AlbeTix.SessionConfigOpts.AplColorSpec;
using Xceed.Wpf.AvalonDock.Layout;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for UcDebugger.xaml
    /// </summary>
    public partial class UcDebuggerFn : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Guards the one-time setup in ucDebuggerFn_OnLoaded. WPF raises Loaded again each time
        /// the control re-enters the visual tree, and repeating the setup would add a second
        /// margin, a second colorizer and duplicate event handlers.
        /// </summary>
        private bool wasUcDebuggerFnLoaded = false;
        /// <summary>
        /// The AplSessionOptions in the metadata is created once and is the shared default for
        /// every UcDebuggerFn that is never given its own value, so changes made through it reach
        /// all such controls.
        /// </summary>
        public static readonly DependencyProperty aplSessionOptionsProperty =
            DependencyProperty.Register("aplSessionOptions", typeof(AplSessionOptions), typeof(UcDebuggerFn), new PropertyMetadata(new AplSessionOptions()));

        /// <summary>
        /// As with the session options, the default AplFindOptions object is shared across
        /// instances; UpdateUcMiniFindRepl writes FindTextEditor into whatever object this property
        /// holds, so with the shared default the last control to update it decides which editor is
        /// searched.
        /// </summary>
        public static readonly DependencyProperty aplFindOptionsProperty =
            DependencyProperty.Register("aplFindOptions", typeof(AplFindOptions), typeof(UcDebuggerFn), new PropertyMetadata(new AplFindOptions()));

        /// <summary>
        /// Ctrl+F gesture for opening the inline find box.
        /// </summary>
        private static RoutedCommand _ucFindCommand =
            new RoutedCommand("UCFindCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F, ModifierKeys.Control) });


        public static RoutedCommand UCFindCommand => _ucFindCommand;

        /// <summary>
        /// Find is always enabled; no editor or debugger state is checked.
        /// </summary>
        private void UCFindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCFindCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Walks down this control's visual tree and uses the first UcMiniFindRepl it meets;
            // when none is found the null-conditional call makes the command do nothing.
            UcMiniFindRepl ucMiniFindRepl = AlbeTix.WpfVisualTreeTools.VTreeTools.FindDownVisualTree<UcMiniFindRepl>(this);
            ucMiniFindRepl?.FindCmd(null, false);
        }

        private void ucDebuggerFn_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Looked up on every Loaded, not only the first, and this is the reference the step
            // handlers later use to restore keyboard focus.
            mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (!wasUcDebuggerFnLoaded)
            {
                // Bindings inside the grid resolve against this control's own properties such as
                // SIL, NLevel and DebuggerToolTip.
                gridDebuggerFunction.DataContext = this;

                // Points the find box at this editor with the current colours and options; the
                // same refresh runs again whenever keyboard focus enters the control.
                UpdateUcMiniFindRepl();

                // Without an interpreter interface there is no session-mode subscription, so
                // FnStepFlags is never refreshed and no syntax context is created; the step
                // handlers also call OnApl directly.
                if (OnApl != null)
                {
                    OnApl.OnSessionModeChanged += OnSessionModeChanged;

                    synContext = OnApl.CreateSynContext(false);
                }

                // The margin is given the MarginFlags list itself, the same list that
                // ToggleErrorFlag and AplFlagMargin_MarginClickedEH change, so both sides see the
                // same per-line flags.
                aplFlagMargin = new AplFlagMargin(MarginFlags, AlbeTix.EnumLib.Enums.AplStmtsEditStateOpts.ReadOnlyStDocFns);

                // This copies the property's value only at this moment; later changes reach the
                // editor through the property setter or its change callback.
                APLTextEditor.Options.CutCopyWholeLine = CopyCutUnselectedCurrentText;
                //Set APLTextEditors options which differ from edit session text filter they are all false to have a markup language ie APL
                DebuggerFnTe.Options.EnableImeSupport = false;
                DebuggerFnTe.Options.EnableEmailHyperlinks = false;
                DebuggerFnTe.Options.EnableHyperlinks = false;
                DebuggerFnTe.Options.EnableTextDragDrop = false;
                // Index 0 is the leftmost position, so the flag column sits to the left of
                // AvalonEdit's own margins such as the line numbers.
                DebuggerFnTe.TextArea.LeftMargins.Insert(0, aplFlagMargin);
                LoadFlags();
                DebuggerFnTe.AplStmtsEditStateOpt = AlbeTix.EnumLib.Enums.AplStmtsEditStateOpts.ReadOnlyStDocFns;

                // ColorInFunctions chooses between the active colour set and its no-colour variant
                // for the background and the selection; the APLColorSet setter repeats the same
                // choice when a colour set is assigned from code.
                if (APLColorSet.ColorInFunctions)
                {
                    DebuggerFnTe.Background =
                        APLColorSet.GetAplColorSpecFromColorType(AplColorTypes.APLDebugMode).ColorBackground;

                    DebuggerFnTe.TextArea.SelectionBrush = APLColorSet.GetAplColorSpecFromColorType(AplColorTypes.SelectedText).ColorBackground;
                    DebuggerFnTe.TextArea.SelectionForeground = APLColorSet.GetAplColorSpecFromColorType(AplColorTypes.SelectedText).ColorForeground;
                }
                else
                {
                    DebuggerFnTe.Background =
                        APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorTypes.APLDebugMode).ColorBackground;

                    DebuggerFnTe.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorTypes.SelectedText).ColorBackground;
                    DebuggerFnTe.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorTypes.SelectedText).ColorForeground;
                }
                // A zero-width pen gives selections no visible border.
                DebuggerFnTe.TextArea.SelectionBorder = new System.Windows.Media.Pen(System.Windows.Media.Brushes.White, 0);
                // The colorizer is handed SyntaxHighlightAplExpr and ToggleErrorFlag as callbacks,
                // and SyntaxHighlightAplExpr in turn calls this object's ChangeLinePart, so the
                // property must be set before any highlighting can run.
                AplDocColorizerTransformer = new AplDocumentColorizerTransformer(SyntaxHighlightAplExpr, ToggleErrorFlag, DebuggerFnTe.TextArea);
                DebuggerFnTe.TextArea.TextView.LineTransformers.Add(AplDocColorizerTransformer);
                // The subscription is made only if both SIL and the editor options exist at first
                // load; any property change on the options, not just the tab width, reruns the
                // tab-to-space conversion over the whole document.
                if (SIL != null && aplEditorOptions != null)
                {
                    aplEditorOptions.PropertyChanged += (o, args) =>
                    {
                        { UpdateTabToSpaces(DebuggerFnTe); }
                    };
                }

                // Marks the balloon as hidden before it exists; afterwards the balloon reports its
                // own visibility back through this same method via its event.
                SetwinDebugEventStopsBalloonVisibility(false);
                // One balloon window per control, owned by the window that holds the editor and
                // sharing this control's session options object.
                winDebugEventStopsBalloon = new WinDebugEventStopsBalloon()
                {
                    Owner = Window.GetWindow(DebuggerFnTe),
                    aplSessionOptions = aplSessionOptions
                };
                winDebugEventStopsBalloon.SetwinDebugEventStopsBalloonVisibility += SetwinDebugEventStopsBalloonVisibility;
                // Each time the text area gains keyboard focus, the status bar and the row-number
                // colouring are refreshed.
                DebuggerFnTe.TextArea.GotKeyboardFocus += TextArea_GotKeyboardFocus;

                // Runs only inside the first-load guard; it registers the class-level command
                // bindings and swaps two of AvalonEdit's text-area bindings.
                BindCommands();
                DebuggerFnTe.TextArea.Caret.PositionChanged += Caret_PositionChanged;

                //Create zoom to DebuggerTextArea
                Binding myZoomBinding = new Binding
                {
                    Path = new PropertyPath("ViewScale"),
                    Source = aplSessionOptions,
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Converter = new MultiplicativeConverter(),
                    ConverterParameter = (double).01
                };
                // The transform starts at 0.01 on both axes, then the two bindings to ViewScale,
                // passed through MultiplicativeConverter with parameter 0.01, take over those
                // values; being two-way, a change made on the transform would also flow back into
                // ViewScale.
                ScaleTransform st = new ScaleTransform();
                st.ScaleX = (double).01;
                st.ScaleY = (double).01;
                BindingOperations.SetBinding(st, ScaleTransform.ScaleXProperty, myZoomBinding);
                BindingOperations.SetBinding(st, ScaleTransform.ScaleYProperty, myZoomBinding);
                TransformGroup myTransformGroup = new TransformGroup();
                myTransformGroup.Children.Add(st);
                // Applied as a LayoutTransform rather than a RenderTransform, so layout and the
                // scrollable extent use the zoomed size.
                DebuggerFnTe.TextArea.LayoutTransform = myTransformGroup;
                // Wheel handling, including any zoom by wheel, is left to the main window.
                PreviewMouseWheel += ucDebuggerFn_PreviewMouseWheel;
                wasUcDebuggerFnLoaded = true;
            }
            // Runs on every load, outside the guard, so the tooltip behaviour is reset even when
            // the one-time setup is skipped.
            ToolTipBehavior.ResetToolTipBehavior(this);
        }

        private SiLevel _SIL { get; set; }
        /// <summary>
        /// The SiLevel whose code this control shows. Most CanExecute handlers and every caret-line
        /// conversion read SIL.Code (Name, ExecIndex, StartIndex, CurrStmt, Nodes, Info) and
        /// SIL.IsLocked, and several of them disable their command when SIL is null.
        /// </summary>
        public SiLevel SIL
        {
            get { return _SIL; }
            set { _SIL = value; OnPropertyChanged("SIL"); }
        }
        /// <summary>
        /// Created in the first Loaded and null before it.
        /// </summary>
        private AplDocumentColorizerTransformer AplDocColorizerTransformer { get; set; }

        private ToolTip _debuggerToolTip = new ToolTip();
        public ToolTip DebuggerToolTip
        {
            get { return _debuggerToolTip; }
            set { _debuggerToolTip = value; OnPropertyChanged("DebuggerToolTip"); }
        }

        /// <summary>
        /// WPF bindings and styles set a dependency property without calling this CLR setter, so
        /// the tooltip update here runs only when the property is assigned from code; OnLoaded
        /// resets the tooltip behaviour on each load regardless.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            get => (AplSessionOptions)GetValue(aplSessionOptionsProperty);
            set
            {
                SetValue(aplSessionOptionsProperty, value);
                ToolTipBehavior.SetToolTipBehavior(this, aplSessionOptions);
            }
        }

        public AplFindOptions aplFindOptions
        {
            get => (AplFindOptions)GetValue(aplFindOptionsProperty);
            set
            {
                SetValue(aplFindOptionsProperty, value);
            }
        }

        /// <summary>
        /// F3 gesture for find next. Unlike Ctrl+F, which searches the visual tree, the handler
        /// calls the named find box directly.
        /// </summary>
        private static RoutedCommand _ucFindNextCommand =
            new RoutedCommand("UCFindNextCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F3) });
        public static RoutedCommand UCFindNextCommand => _ucFindNextCommand;

        private void UCFindNextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCFindNextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Searches forward with the find box's current options and text.
            ucMiniFindRepl_Debug.FindNextCmd();
        }
        private static RoutedCommand _ucFindPreviousCommand =
                               new RoutedCommand("UCFindPreviousCommand", typeof(UcDebuggerFn),
                                             new InputGestureCollection() { new KeyGesture(Key.F3, ModifierKeys.Shift) });
        public static RoutedCommand UCFindPreviousCommand => _ucFindPreviousCommand;
        private void UCFindPreviousCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCFindPreviousCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Shift+F3 searches backwards with the same find box.
            ucMiniFindRepl_Debug.FindPrevCmd();
        }
        private static RoutedCommand _ucFindTokenUnderCursorCommand =
                               new RoutedCommand("UCFindTokenUnderCursorCommand", typeof(UcDebuggerFn),
                                             new InputGestureCollection() { new KeyGesture(Key.F3, ModifierKeys.Control) });
        public static RoutedCommand UCFindTokenUnderCursorCommand => _ucFindTokenUnderCursorCommand;
        private void UCFindTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCFindTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Token searches need the interpreter reference, which is copied from the main window
            // into the find box before each search; without a main window nothing happens.
            MainWindow mw = PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mw != null)
            {
                ucMiniFindRepl_Debug.apl = mw.apl;
                // Passes true for this command and false for the Ctrl+Shift+F3 variant below.
                ucMiniFindRepl_Debug.FindNextTokenCmd(true);
            }
        }
        private static RoutedCommand _ucFindPriorTokenUnderCursorCommand =
                               new RoutedCommand("UCFindPriorTokenUnderCursorCommand", typeof(UcDebuggerFn),
                                             new InputGestureCollection() { new KeyGesture(Key.F3, ModifierKeys.Control | ModifierKeys.Shift) });
        public static RoutedCommand UCFindPriorTokenUnderCursorCommand => _ucFindPriorTokenUnderCursorCommand;
        private void UCFindPriorTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCFindPriorTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mw = PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mw != null)
            {
                ucMiniFindRepl_Debug.apl = mw.apl;
                ucMiniFindRepl_Debug.FindNextTokenCmd(false);
            }
        }

        /// <summary>
        /// Ctrl+P gesture; printing is done entirely by the main window.
        /// </summary>
        private static RoutedCommand _ucPrintCommand =
                               new RoutedCommand("UCPrintCommand", typeof(UcDebuggerFn),
                                             new InputGestureCollection() { new KeyGesture(Key.P, ModifierKeys.Control) });
        public static RoutedCommand UCPrintCommand => _ucPrintCommand;
        private void UCPrintCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void UCPrintCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mw = PreviewKeyDownSharedCommands.GetMainWindow(this);
            mw?.PrintCmd();

        }

        private static RoutedCommand _ShowHideDebuggerCommand =
                              new RoutedCommand("ShowHideDebuggerCommand", typeof(UcDebuggerFn),
                                            new InputGestureCollection() { new KeyGesture(Key.D, ModifierKeys.Control) });
        public static RoutedCommand ShowHideDebuggerCommand => _ShowHideDebuggerCommand;
        private void ShowHideDebuggerCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Manual Ctrl+D toggling is disabled whenever the session options have automatic show
            // and hide of the debugger turned on.
            e.CanExecute = !aplSessionOptions.AutoShowHideDebugger;
        }
        private void ShowHideDebuggerCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mw = PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mw != null)
            {
                // The main window's handler is called directly, with null sender and null
                // arguments, rather than through command routing.
                mw.ShowHideDebuggerCommand_Executed(null, null);
            }
        }
        private void BindCommands()
        {
            //BindCommands are a collection of CommandBinding class objects
            //The command is passed in the constructor of CommandBinding parameter1
            //The Executed and CanExecute events are passed in the constructor as EventHandlers parameter2 and parameter3
            //Declarative expression to command and event pairs on a UserControl
            Type t = this.GetType();

            //RegisterClassCommandBinding is a static method of class CommandManager
            //Grammar:  CommandManager.RegisterClassCommandBinding(System.Type t,CommandBinding cmdb);
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(OpenObjectNamedAtCaretCommand, this.OpenObjectNamedAtCaretCommand_Executed, this.OpenObjectNamedAtCaretCommand_CanExecute));
            // The two glyph-matching commands are not registered on the class; instead
            // AvalonEdit's bindings of the same names on the text area are swapped, so those
            // keystrokes reach this control's handlers while focus is in the text area.
            SetTextAreaCommandBinding(APLTextEditor, AvalonEditCommands.MatchGlyphsCmd, MatchGlyphsCommand, MatchGlyphsCommand_Executed, MatchGlyphsCommand_CanExecute);
            SetTextAreaCommandBinding(APLTextEditor, AvalonEditCommands.MatchAndTagGlyphsCmd, MatchAndTagGlyphsCommand, MatchAndTagGlyphsCommand_Executed, MatchAndTagGlyphsCommand_CanExecute);
            // Every registration from here on is class-level for UcDebuggerFn and names handlers
            // of this instance; the first-load guard keeps it from running twice for the same
            // instance.
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(JumpToCommand, this.JumpToCommand_Executed, this.JumpToCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(EventStopsCommand, this.EventStopsCommand_Executed, this.EventStopsCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(SetWatchPointsCommand, this.SetWatchPointsCommand_Executed, this.SetWatchPointsCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(DebugStopResetCommand, this.DebugStopResetCommand_Executed, this.DebugStopResetCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(RunResumeCommand, this.RunResumeCommand_Executed, this.RunResumeCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(PauseSuspendCommand, this.PauseSuspendCommand_Executed, this.PauseSuspendCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(RunWithEventStopsSuppressedCommand, this.RunWithEventStopsSuppressedCommand_Executed, this.RunWithEventStopsSuppressedCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(StepToNextLineCommand, this.StepToNextLineCommand_Executed, this.StepToNextLineCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(StepToNextStatementCommand, this.StepToNextStatementCommand_Executed, this.StepToNextStatementCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(StepOverByPrimitiveCommand, this.StepOverByPrimitiveCommand_Executed, this.StepOverByPrimitiveCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(StepIntoFunctionCommand, this.StepIntoFunctionCommand_Executed, this.StepIntoFunctionCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(StepOutOfFunctionCommand, this.StepOutOfFunctionCommand_Executed, this.StepOutOfFunctionCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(StepIntoByPrimitiveCommand, this.StepIntoByPrimitiveCommand_Executed, this.StepIntoByPrimitiveCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(SetNextLineCommand, this.SetNextLineCommand_Executed, this.SetNextLineCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(RunToCursorOrBelowCommand, this.RunToCursorOrBelowCommand_Executed, this.RunToCursorOrBelowCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(RunToCursorCommand, this.RunToCursorCommand_Executed, this.RunToCursorCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(CopyPendingCodeToAPLCommand, this.CopyPendingCodeToAPLCommand_Executed, this.CopyPendingCodeToAPLCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(EditPendingFunctionCommand, this.EditPendingFunctionCommand_Executed, this.EditPendingFunctionCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(DownOneSILevelCommand, this.DownOneSILevelCommand_Executed, this.DownOneSILevelCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(UpOneSILevelCommand, this.UpOneSILevelCommand_Executed, this.UpOneSILevelCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(TopSILevelCommand, this.TopSILevelCommand_Executed, this.TopSILevelCommand_CanExecute));
            CommandManager.RegisterClassCommandBinding(t, new CommandBinding(BottomSILevelCommand, this.BottomSILevelCommand_Executed, this.BottomSILevelCommand_CanExecute));

        }
        /// <summary>
        /// Searches the text area's bindings for one whose command has the same name as the
        /// AvalonEdit command and replaces the first match in place, keeping its position in the
        /// collection. If no name matches, the text area is left unchanged and the new command gets
        /// no binding there. Each existing binding's command is cast to RoutedCommand, so a binding
        /// that holds some other ICommand type would throw InvalidCastException.
        /// </summary>
        private void SetTextAreaCommandBinding(TextEditor te, RoutedCommand aecommand, RoutedCommand ctrlcommand,
                                                                                               ExecutedRoutedEventHandler ereh,
                                                                                               CanExecuteRoutedEventHandler cereh)
        {
            int ReplaceAtIndex = -1;
            for (int i = 0; i < te.TextArea.CommandBindings.Count; i++)
            {
                if (((RoutedCommand)te.TextArea.CommandBindings[i].Command).Name == aecommand.Name)
                {
                    ReplaceAtIndex = i;
                    break;
                }
            }
            if (ReplaceAtIndex > -1)
            {
                te.TextArea.CommandBindings[ReplaceAtIndex] = new CommandBinding(ctrlcommand, ereh, cereh);
            }
        }

        /// <summary>
        /// Ctrl+Shift+O opens the object whose name is at the caret.
        /// </summary>
        public static RoutedCommand OpenObjectNamedAtCaretCommand => _OpenObjectNamedAtCaretCommand;
        private static RoutedCommand _OpenObjectNamedAtCaretCommand =
            new RoutedCommand("OpenObjectNamedAtCaretCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift) });


        private void OpenObjectNamedAtCaretCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void OpenObjectNamedAtCaretCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The editor used is taken from the sender, which for a class binding is the
            // UcDebuggerFn the command reached; senders of any other type are ignored.
            if (sender is UcDebuggerFn ucdbg)
            {
                PreviewKeyDownSharedCommands.GetMainWindow(this).OpenObjectNamedAtCaretProcess(ucdbg.APLTextEditor.TextArea);
            }
        }
        public static RoutedCommand MatchGlyphsCommand => _MatchGlyphsCommand;

        /// <summary>
        /// A two-key chord: Ctrl+M followed by J; the string is the text shown for the gesture.
        /// </summary>
        private static InputGestureCollection MatchGlyphsCommandIGC = new InputGestureCollection()
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture(new List<Key>() { Key.M, Key.J },
                                                ModifierKeys.Control, "Ctrl+M,J")
            };
        private static RoutedCommand _MatchGlyphsCommand =
            new RoutedCommand("MatchGlyphsCommand", typeof(UcDebuggerFn),
                              MatchGlyphsCommandIGC);//match glyphs here
        private void MatchGlyphsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void MatchGlyphsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes false for plain matching; the tagging command below differs only in passing
            // true.
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.SetCaretOffsetMatchGlyphs(APLTextEditor.TextArea, false);
        }
        public static RoutedCommand MatchAndTagGlyphsCommand => _MatchAndTagGlyphsCommand;

        /// <summary>
        /// The same M, J chord but with both Ctrl and Shift held.
        /// </summary>
        private static InputGestureCollection MatchAndTagGlyphsCommandIGC = new InputGestureCollection()
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture(new List<Key>() { Key.M, Key.J },
                                                ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+M, Ctrl+Shift+J")
            };
        private static RoutedCommand _MatchAndTagGlyphsCommand =
            new RoutedCommand("MatchAndTagGlyphsCommand", typeof(UcDebuggerFn),
                              MatchAndTagGlyphsCommandIGC);//match glyphs here

        private void MatchAndTagGlyphsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void MatchAndTagGlyphsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.SetCaretOffsetMatchGlyphs(APLTextEditor.TextArea, true);
        }
        /// <summary>
        /// Ctrl+J gesture. DebuggerFnTe_PreviewKeyDown also opens the same dialogue for Ctrl+J
        /// without Shift or Alt and marks that key handled.
        /// </summary>
        private static RoutedCommand _jumpToCommand =
                    new RoutedCommand("JumpToCommand", typeof(UcDebuggerFn),
                                      new InputGestureCollection()
                                      {
                                          new KeyGesture(Key.J, ModifierKeys.Control,"Ctrl+J")
                                      });//Jump to lineNumber here
        public static RoutedCommand JumpToCommand => _jumpToCommand;

        private void JumpToCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void JumpToCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.ShowJumpToLineDialogue();
        }
        /// <summary>
        /// F8 gesture for event stops, handled by the main window.
        /// </summary>
        private static RoutedCommand _eventStopsCommand =
            new RoutedCommand("EventStopsCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F8) });

        public static RoutedCommand EventStopsCommand => _eventStopsCommand;

        private void EventStopsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EventStopsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.ExecuteEventStopsCommand();
        }
        /// <summary>
        /// Ctrl+W gesture for watch points, handled by the main window.
        /// </summary>
        private static RoutedCommand _setWatchPointsCommand =
                               new RoutedCommand("SetWatchPointsCommand", typeof(UcDebuggerFn),
                                             new InputGestureCollection() { new KeyGesture(Key.W, ModifierKeys.Control) });
        public static RoutedCommand SetWatchPointsCommand => _setWatchPointsCommand;

        private void SetWatchPointsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SetWatchPointsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.ExecuteSetWatchPointsCommand();
        }

        /// <summary>
        /// Created without an input gesture, so this command fires only when a control or code
        /// invokes it by reference.
        /// </summary>
        public static RoutedCommand DebugStopResetCommand => _DebugStopResetCommand;
        private static RoutedCommand _DebugStopResetCommand =
                             new RoutedCommand("DebugStopResetCommand", typeof(UcDebuggerFn));



        private void DebugStopResetCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DebugStopResetCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.ExecuteDebugStopResetCommand();
        }

        /// <summary>
        /// Ctrl+Shift+Pause gesture; unlike most commands here it goes straight to the interpreter
        /// interface rather than through the main window.
        /// </summary>
        private static RoutedCommand _pauseSuspendCommand =
            new RoutedCommand("PauseSuspendCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.Pause, ModifierKeys.Control | ModifierKeys.Shift) });

        public static RoutedCommand PauseSuspendCommand => _pauseSuspendCommand;

        private void PauseSuspendCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void PauseSuspendCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OnApl.Pause();
        }

        /// <summary>
        /// F5 resumes through ExecStepFlag with RunResume at the shown level NLevel.
        /// </summary>
        private static RoutedCommand _runResumeCommand =
            new RoutedCommand("RunResumeCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F5) });

        public static RoutedCommand RunResumeCommand => _runResumeCommand;

        private void RunResumeCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void RunResumeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Runfinal();
        }

        /// <summary>
        /// Shift+F5 gesture for running with event stops suppressed.
        /// </summary>
        private static RoutedCommand _runWithEventStopsSuppressedCommand =
                             new RoutedCommand("RunwithEventStopsSuppressedCommand", typeof(UcDebuggerFn),
                                                new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Shift) });

        public static RoutedCommand RunWithEventStopsSuppressedCommand => _runWithEventStopsSuppressedCommand;

        private void RunWithEventStopsSuppressedCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void RunWithEventStopsSuppressedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                RunNoes();
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception whose message names the command and its shortcut,
                // followed by the original message; the original exception object is not attached,
                // so its type and stack trace are not carried along.
                throw new Exception("Run Resume Event Stops Suppressed - Shift+F5 failed: \r\n"
                                       + ex.Message + " ");
            }
        }

        private static RoutedCommand _stepToNextLineCommand =
            new RoutedCommand("StepToNextLineCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F10, ModifierKeys.Shift) });

        public static RoutedCommand StepToNextLineCommand => _stepToNextLineCommand;

        private void StepToNextLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void StepToNextLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IInputElement intendedFocusTarget;
            try
            {
                // The focused element is captured before stepping. Restoring it is queued with
                // BeginInvoke, so it runs after work already waiting on the dispatcher, whereas
                // the other step handlers restore focus immediately after their step.
                intendedFocusTarget = Keyboard.FocusedElement;
                StepToNextLine();
                Dispatcher.BeginInvoke(() =>
                        {
                        mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
                },null);
            }
            catch (Exception ex)
            {
                throw new Exception("Step to Next Line - Shift+F10 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _stepToNextStatementCommand =
            new RoutedCommand("StepToNextStatementCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F10) });

        public static RoutedCommand StepToNextStatementCommand => _stepToNextStatementCommand;

        private void StepToNextStatementCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void StepToNextStatementCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var intendedFocusTarget = Keyboard.FocusedElement;
                 StepToNextStatement();
                // Focus is put back on whatever held it before the step, so F10 can be pressed
                // repeatedly from the same place.
                mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
            }
            catch (Exception ex)
            {
                throw new Exception("Step to Next Statement - F10 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _stepOverByPrimitiveCommand =
            new RoutedCommand("StepOverByPrimitiveCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F10, ModifierKeys.Control) });

        public static RoutedCommand StepOverByPrimitiveCommand => _stepOverByPrimitiveCommand;

        private void StepOverByPrimitiveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        // Enabled only with a SIL whose code has a non-blank name and when FnStepFlags contains
        // StepOverByPrimitive; FnStepFlags changes only in ProcessSessionMode.
        e.CanExecute = SIL != null && !string.IsNullOrEmpty(SIL.Code.Name.Trim()) && FnStepFlags.HasFlag(ExStepFlags.StepOverByPrimitive);

        }

        private void StepOverByPrimitiveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var intendedFocusTarget = Keyboard.FocusedElement;
                StepOverByPrimitive();
                mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
            }
            catch (Exception ex)
            {
                throw new Exception("Step over by primitive - Ctrl+F10 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _stepIntoFunctionCommand =
           new RoutedCommand("StepIntoFunctionCommand", typeof(UcDebuggerFn),
                             new InputGestureCollection() { new KeyGesture(Key.F11) });

        public static RoutedCommand StepIntoFunctionCommand => _stepIntoFunctionCommand;

        private void StepIntoFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
                e.CanExecute = true;
        }

        /// <summary>
        /// An empty editor means no function is shown, so the bell rings once instead of a step
        /// being sent.
        /// </summary>
        private void DebuggerFnStepIntoFunction()
        {
            if (DebuggerFnTe.Document.TextLength > 0)
            {
                StepIntoFunction();
                return;
            }
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.OnApl_OnBell(1);
        }

        private void StepIntoFunctionCommand_Executed(object sender, ExecutedRoutedEventArgs e)

        {
            try
            {
                var intendedFocusTarget = Keyboard.FocusedElement;
                DebuggerFnStepIntoFunction();
                mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
            }
            catch (Exception ex)
            {
                throw new Exception("Step INTO function - F11 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _stepOutOfFunctionCommand =
            new RoutedCommand("StepOutOfFunctionCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F11, ModifierKeys.Shift) });

        public static RoutedCommand StepOutOfFunctionCommand => _stepOutOfFunctionCommand;

        private void StepOutOfFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same gating as step-over-by-primitive, but on the StepOutOfFunction bit.
            e.CanExecute = SIL != null && !string.IsNullOrEmpty(SIL.Code.Name.Trim()) && FnStepFlags.HasFlag(ExStepFlags.StepOutOfFunction);
        }

        public void StepOutOfFunctionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // An empty editor rings the bell; no step is sent.
                if (DebuggerFnTe.Document.TextLength > 0)
                {
                    var intendedFocusTarget = Keyboard.FocusedElement;
                    StepOutOfFunction();
                    mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
                }
                else
                    PreviewKeyDownSharedCommands.GetMainWindow(this)?.OnApl_OnBell(1);
            }
            catch (Exception ex)
            {
                throw new Exception("Step OUT of function - Shift+F11 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _stepIntoByPrimitiveCommand =
            new RoutedCommand("StepIntoByPrimitiveCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F11, ModifierKeys.Control) });

        public static RoutedCommand StepIntoByPrimitiveCommand => _stepIntoByPrimitiveCommand;

        private void StepIntoByPrimitiveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void StepIntoByPrimitiveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var intendedFocusTarget = Keyboard.FocusedElement;
                StepIntoByPrimitive();
                mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
            }
            catch (Exception ex)
            {
                throw new Exception("Step INTO by primitive - Ctrl+F11 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _setNextLineCommand =
            new RoutedCommand("SetNextLineCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Control) });

        public static RoutedCommand SetNextLineCommand => _setNextLineCommand;

        private void SetNextLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requires the StepToNextStatement bit and an unlocked SIL with a non-blank code name.
            e.CanExecute = SIL != null && !string.IsNullOrEmpty(SIL.Code.Name.Trim()) &&
                FnStepFlags.HasFlag(ExStepFlags.StepToNextStatement)
                && !SIL.IsLocked;
        }

        private void SetNextLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // With no text there is no line to target, so the bell rings and focus moves to
                // the session command line.
                if (DebuggerFnTe.Document.TextLength > 0)
                {
                    var intendedFocusTarget = Keyboard.FocusedElement;
                    SetNextLine();
                    mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
                }
                else
                {
                    PreviewKeyDownSharedCommands.GetMainWindow(this)?.OnApl_OnBell(1);
                    PreviewKeyDownSharedCommands.GetMainWindow(this)?.SetFocusSessionCmdLine();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SetNextLine - Ctrl+F5 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _runToCursorOrBelowCommand =
            new RoutedCommand("RunToCursorOrBelowCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F7, ModifierKeys.Control) });

        public static RoutedCommand RunToCursorOrBelowCommand => _runToCursorOrBelowCommand;

        private void RunToCursorOrBelowCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        // Base gating: a named function, the RunCursorOrBelow bit and an unlocked SIL.
        e.CanExecute = SIL != null && !string.IsNullOrEmpty(SIL.Code.Name.Trim()) &&
            FnStepFlags.HasFlag(ExStepFlags.RunCursorOrBelow)
            && !SIL.IsLocked;
        if (e.CanExecute && DebuggerFnTe.TextArea.Document.TextLength > 0)
            {
                e.CanExecute = SIL.Code.ExecIndex <
                                  (DebuggerFnTe.TextArea.Document.GetLineByOffset(DebuggerFnTe.CaretOffset).LineNumber - (1 - SIL.Code.StartIndex));
            }
        }

        private void RunToCursorOrBelowCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (DebuggerFnTe.Document.TextLength > 0)
                {
                    var intendedFocusTarget = Keyboard.FocusedElement;
                    RunToCursorOrBelow();
                    mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
                }
                else
                {
                    PreviewKeyDownSharedCommands.GetMainWindow(this)?.OnApl_OnBell(1);

                    PreviewKeyDownSharedCommands.GetMainWindow(this)?.SetFocusSessionCmdLine();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Run to caret or below - Ctrl+F7 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _runToCursorCommand =
            new RoutedCommand("RunToCursorCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F7, ModifierKeys.Control | ModifierKeys.Shift) });


        public static RoutedCommand RunToCursorCommand => _runToCursorCommand;

        /// <summary>
        /// With an empty document CanExecute is not set and so keeps the default of false.
        /// </summary>
        private void RunToCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DebuggerFnTe.TextArea.Document.TextLength > 0)
            {
                e.CanExecute = (SIL.Code.ExecIndex !=
                                   (DebuggerFnTe.TextArea.Document.GetLineByOffset(DebuggerFnTe.CaretOffset).LineNumber - (1 - SIL.Code.StartIndex)))
                    && !SIL.IsLocked;
            }
        }

        private void RunToCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (DebuggerFnTe.Document.TextLength > 0)
                {
                    var intendedFocusTarget = Keyboard.FocusedElement;
                    RunToCursor();
                    mainWindow?.FocusOnIntendedFocusTarget(intendedFocusTarget as UIElement);
                }

                else
                {
                    // An empty editor rings the bell and returns focus to the session command
                    // line.
                    PreviewKeyDownSharedCommands.GetMainWindow(this)?.OnApl_OnBell(1);
                    PreviewKeyDownSharedCommands.GetMainWindow(this)?.SetFocusSessionCmdLine();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Run to caret - Shift+Ctrl+F7 failed: \r\n"
                                                  + ex.Message + " ");
            }
        }

        private static RoutedCommand _copyPendingCodeToAPLCommand =
            new RoutedCommand("CopyPendingCodeToAPLCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F12) });

        public static RoutedCommand CopyPendingCodeToAPLCommand => _copyPendingCodeToAPLCommand;

        private void CopyPendingCodeToAPLCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when the current statement has non-whitespace text and SIL is not
            // locked.
            e.CanExecute = SIL != null && !string.IsNullOrEmpty(SIL.Code.CurrStmt.Trim()) && !SIL.IsLocked;
        }

        private void CopyPendingCodeToAPLCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The statement is passed untrimmed, even though the enabling test looked at a trimmed
            // copy.
            string Stmt = SIL.Code.CurrStmt;

            PreviewKeyDownSharedCommands.GetMainWindow(this)?.CopyPendingCodeToAPL(Stmt);
        }

        private static RoutedCommand _editPendingFunctionCommand =
            new RoutedCommand("EditPendingFunctionCommand", typeof(UcDebuggerFn),
                              new InputGestureCollection() { new KeyGesture(Key.F12, ModifierKeys.Control) });

        public static RoutedCommand EditPendingFunctionCommand => _editPendingFunctionCommand;

        private void EditPendingFunctionCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled for a named function on an unlocked SIL.
            e.CanExecute = SIL != null && !string.IsNullOrEmpty(SIL.Code.Name.Trim())
                                       && !SIL.IsLocked;
        }

        private void EditPendingFunctionCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var FnNameWithFilter = SIL.Code.Name;

                
                // Opens the code's name exactly as stored, as a Function edit, and passes SIL.Stmt
                // along.
                PreviewKeyDownSharedCommands.GetMainWindow(this)?.OpenObject(FnNameWithFilter, SessionEditTypes.Function, SIL.Stmt);
                
            }
                        
            catch (Exception ex)
            {
                throw new Exception("Edit Pending Function - Ctrl+F12 failed: \r\n"
                                                + ex.Message + " ");

            }
        }

        /// <summary>
        /// Ctrl with the numeric-keypad keys moves between stack levels: * for top, - for up, + for
        /// down and / for bottom; every one is carried out by the main window.
        /// </summary>
        private static RoutedCommand _topSILevelCommand =
                              new RoutedCommand("TopSILevelCommand", typeof(UcDebuggerFn),
                                            new InputGestureCollection()
                                            { new KeyGesture(Key.Multiply, ModifierKeys.Control ) });

        public static RoutedCommand TopSILevelCommand => _topSILevelCommand;

        private void TopSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {    
                e.CanExecute = true;
        }

        private void TopSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.ExecuteTopSILevelCommand();
        }

        private static RoutedCommand _upOneSILevelCommand =
                               new RoutedCommand("UpOneSILevelCommand", typeof(UcDebuggerFn),
                                             new InputGestureCollection() { new KeyGesture(Key.Subtract, ModifierKeys.Control) });
        public static RoutedCommand UpOneSILevelCommand => _upOneSILevelCommand;

        private void UpOneSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
                e.CanExecute = true;
        }

        private void UpOneSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.ExecuteUpOneSILevelCommand();
        }

        private static RoutedCommand _downOneSILevelCommand =
                               new RoutedCommand("DownOneSILevelCommand", typeof(UcDebuggerFn),
                                             new InputGestureCollection() { new KeyGesture(Key.Add, ModifierKeys.Control) });
        public static RoutedCommand DownOneSILevelCommand => _downOneSILevelCommand;
        private void DownOneSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DownOneSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.ExecuteDownOneSILevelCommand();
        }

        private static RoutedCommand _bottomSILevelCommand =
                               new RoutedCommand("BottomSILevelCommand", typeof(UcDebuggerFn),
                                             new InputGestureCollection() { new KeyGesture(Key.Divide, ModifierKeys.Control) });
        public static RoutedCommand BottomSILevelCommand => _bottomSILevelCommand;
        private void BottomSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
                e.CanExecute = true;
        }

        private void BottomSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.ExecuteBottomSILevelCommand();
        }


        /// <summary>
        /// Another name for the DebuggerFnTe editor. Assigning a new editor replaces the field,
        /// converts tabs in its text and raises PropertyChanged, but the margin, colorizer, zoom
        /// and handlers wired in OnLoaded stay on the editor they were attached to.
        /// </summary>
        public TextEditor APLTextEditor
        {
            get { return DebuggerFnTe; }
            set
            {
                DebuggerFnTe = value;
                UpdateTabToSpaces(DebuggerFnTe);
                OnPropertyChanged("APLTextEditor");

            }
        }
        private AplFlagMargin aplFlagMargin { get; set; }
        /// <summary>
        /// One DebugFlags entry per line. ToggleErrorFlag indexes it with the line number minus
        /// one, while the margin click handler uses the margin's LineNumberClicked value as the
        /// index.
        /// </summary>
        private List<BrideTo.Core.DebugFlags> _marginFlags = new List<BrideTo.Core.DebugFlags>();
        public List<BrideTo.Core.DebugFlags> MarginFlags
        {

            get { return _marginFlags; }
            set { _marginFlags = value; OnPropertyChanged("MarginFlags"); }
        }

        public MarginClickType MarginClickedEH { get; set; }

        /// <summary>
        /// The interpreter interface; the step, pause, value-tip and breakpoint paths call it
        /// without a null check, and it must be set before Loaded for the session-mode subscription
        /// to be made.
        /// </summary>
        public ISessToApl OnApl { get; set; }

        public AplFnInfo aplFnInfo
        {
            get => _aplFnInfo;
            set
            {
                _aplFnInfo = value;
                OnPropertyChanged("aplFnInfo");
            }
        }

        /// <summary>
        /// Step bits returned by OnApl.DebugCanStep; several CanExecute handlers test individual
        /// bits with HasFlag.
        /// </summary>
        public ExStepFlags FnStepFlags
        {
            get => (ExStepFlags)GetValue(FnStepFlagsProperty);
            set
            {
                SetValue(FnStepFlagsProperty, value);
            }
        }
        private BrideTo.Core.ISynContext synContext { get; set; }
        public AlbeTix.SessionConfigOpts.AplDebugEventStopsOptions APLDebugEventStopsOptions { get; set; }
        private AplFnInfo _aplFnInfo;
        /// <summary>
        /// Registered without a default, so a value type such as this enum starts at
        /// default(ExStepFlags), meaning no bits are set until the first Debugging mode change.
        /// </summary>
        public static readonly DependencyProperty FnStepFlagsProperty =
        DependencyProperty.Register("FnStepFlags", typeof(ExStepFlags), typeof(UcDebuggerFn), new PropertyMetadata());
        private int _NLevel;

        public UcDebuggerFn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The level passed to DebugStep for plain steps and to ValueTip. SetNextLine is allowed
        /// only when it is 0, and the run-to-cursor methods send 0 regardless of its value.
        /// </summary>
        public int NLevel { get => _NLevel; set { _NLevel = value; OnPropertyChanged("NLevel"); } }

        public SetSILevelsDelegateType SetSILevels { get; set; }

        public delegate void MarginClickType(int linenumber);
        public delegate void SetSILevelsDelegateType();

        /// <summary>
        /// Caret moves are forwarded to the main window when one is found.
        /// </summary>
        void Caret_PositionChanged(object sender, EventArgs e)
        {
            MainWindow mw = PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mw != null)
            {
                mw.Caret_PositionChanged(sender, e);
            }
        }

        /// <summary>
        /// Wheel input is forwarded to the main window's own wheel handler.
        /// </summary>
        private void ucDebuggerFn_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.MainWindow_PreviewMouseWheel(sender, e);
        }
        private void TextArea_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The status bar and the record of the most recently focused text area are updated
            // before the row-number check below.
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.UpdateStatusBarLineAndRowNumberInfo();
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.UpdateMostRecentKbdFocusedTextArea(sender as TextArea);

            // The reverse-colour setting is copied only when row numbers are shown and the setting
            // differs from the view; only the caret's line is then redrawn, not the whole view.
            if (aplEditorOptions.DisplayRowNumsInFunctionEditor &&
                aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor !=
                APLTextEditor.TextArea.TextView.APL64ReverseColorLineNumber)
            {
                APLTextEditor.TextArea.TextView.APL64ReverseColorLineNumber =
                    aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
                var curLine = APLTextEditor.Document.GetLineByOffset(APLTextEditor.TextArea.Caret.Offset);
                APLTextEditor.TextArea.TextView.Redraw(curLine.Offset,curLine.Length, System.Windows.Threading.DispatcherPriority.Normal);
            }
        }
        #region Margin Flags processing

        private void AplFlagMargin_MarginClickedEH(object sender, EventArgs e)
        {
            // The margin reports the clicked line itself; nothing is changed when SIL or its code
            // is missing.
            int linenumber = (sender as AplFlagMargin).LineNumberClicked;
            if (SIL != null && SIL.Code != null)
            {
                // XOR flips only the BreakPoint bit: SyntaxError|BreakPoint becomes SyntaxError,
                // and SyntaxError alone becomes SyntaxError|BreakPoint.
                MarginFlags[linenumber] = MarginFlags[linenumber] ^ BrideTo.Core.DebugFlags.BreakPoint;
                FnLineInfo fi = new FnLineInfo();
                fi = SIL.Code.Info[linenumber];
                // The line's breakpoint state is inverted and sent to the interpreter together
                // with the SIL and the same line index used for MarginFlags.
                fi.IsBreak = !fi.IsBreak;
                OnApl.SetLineInfo(fi, SIL, linenumber);
            }
        }


        /// <summary>
        /// Both line-number colours come from the RowNumbers spec; nothing changes when no colour
        /// set is present.
        /// </summary>
        private void SetLineNumbersColors()
        {
            if (APLColorSet != null)
            {
                var clr1 = APLColorSet.GetAplColorSpecFromColorType(AplColorTypes.RowNumbers);
                APLTextEditor.LineNumbersForeground = clr1.ColorForeground;
                APLTextEditor.LineNumbersBackground = clr1.ColorBackground;
            }
        }
        #endregion
        #region Flag and SIL enabling/disabling

        /// <summary>
        /// Target of the balloon's visibility event as well as of local calls; it records the state
        /// and shows or hides nothing itself.
        /// </summary>
        private void SetwinDebugEventStopsBalloonVisibility(bool b1)
        {
            isEventStopsBalloonMsgVisible = b1;
        }
        private void LoadDebuggerEventStopsBalloonMsg(string s)
        {
            // A null or empty message leaves the balloon's title and text untouched.
            if (!String.IsNullOrEmpty(s))
            {
                winDebugEventStopsBalloon.lDebugEventStopsTitle.Content = "";
                winDebugEventStopsBalloon.tbEventsMsg.Text = "";
                // The message is split on "\n" only, so any "\r" from CRLF text stays at the end
                // of each piece.
                string[] lines = s.Split(new string[] { "\n" }, StringSplitOptions.None);
                if (lines.Length > 0)
                {
                    winDebugEventStopsBalloon.lDebugEventStopsTitle.Content = lines[0];
                    for (int i = 1; i < lines.Length; i++)
                    {
                        winDebugEventStopsBalloon.tbEventsMsg.Inlines.Add(new Run(lines[i]));
                    }
                }

            }
        }

        ///  Unload flags to unlock state
        public void UnloadFlags()
        {
            // Each left margin whose exact type is AplFlagMargin is replaced by a new one; the
            // exact type test means subclasses are not replaced.
            for (int j = 0; j < DebuggerFnTe.TextArea.LeftMargins.Count(); ++j)
            {
                if (DebuggerFnTe.TextArea.LeftMargins[j].GetType() == typeof(AplFlagMargin))
                {
                    // With no SIL the new margin gets an empty list and draws no flags; otherwise
                    // it draws the current MarginFlags.
                    var marginflags = (SIL == null) ? new List<BrideTo.Core.DebugFlags>() : MarginFlags;

                    DebuggerFnTe.TextArea.LeftMargins[j] =
                        new AplFlagMargin(marginflags, AlbeTix.EnumLib.Enums.AplStmtsEditStateOpts.ReadOnlyStDocFns);
                    // InvalidateVisual makes the new margin draw again.
                    DebuggerFnTe.TextArea.LeftMargins[j].InvalidateVisual();
                }
            }
        }
        #endregion
        #region Methods to handle Step Flag commands
        /// <summary>
        /// Shared by the plain step methods below; OnApl is called without a null check.
        /// </summary>
        private void ExecStepFlag(ExStepFlags exStep)
        {
            // Plain steps need no line; the level is the one shown (NLevel).
            OnApl.DebugStep(exStep, NLevel, 0, 0);
        }

        public void SetNextLine()
        {
            if (DebuggerFnTe.TextArea.Document.TextLength > 0 && NLevel == 0)//Is only allowed at Level 0 and NLevel 0
            {
                // The caret's editor line is 1-based.
                var curroffsetlineno = DebuggerFnTe.TextArea.Document.GetLineByOffset(DebuggerFnTe.CaretOffset).LineNumber;
                int stNdxAdjustment = (1 - (int)SIL?.Code?.StartIndex);

                var curlineno = curroffsetlineno - stNdxAdjustment;
                // Sends SetNextLine at the shown level with the converted line; the last argument
                // is 0.
                OnApl.DebugStep(ExStepFlags.SetNextLine, NLevel, curlineno, 0);
            }
            else
                PreviewKeyDownSharedCommands.GetMainWindow(this)?.OnApl_OnBell(1);
        }

        public void StepToNextLine()
        {
            ExecStepFlag(ExStepFlags.StepToNextLine);
        }

        public void StepToNextStatement()
        {
            ExecStepFlag(ExStepFlags.StepToNextStatement);
        }

        public void Runfinal()
        {
            ExecStepFlag(ExStepFlags.RunResume);
        }

        public void RunNoes()
        {
            // Rings the bell through the main window; no step request goes to the interpreter.
            PreviewKeyDownSharedCommands.GetMainWindow(this)?.OnApl_OnBell(1);
        }
        public void StepOverByPrimitive()
        {
            ExecStepFlag(ExStepFlags.StepOverByPrimitive);
        }

        public void StepIntoFunction()
        {
            ExecStepFlag(ExStepFlags.StepIntoFunction);
        }

        public void StepOutOfFunction()
        {
            ExecStepFlag(ExStepFlags.StepOutOfFunction);
        }

        public void StepIntoByPrimitive()
        {
            ExecStepFlag(ExStepFlags.StepIntoByPrimitive);
        }

        public void RunToCursorOrBelow()
        {
            // With an empty editor nothing is sent and no bell rings here; the command handler
            // rings it instead.
            if (DebuggerFnTe.TextArea.Document.TextLength > 0)
            {
                var curroffsetlineno = DebuggerFnTe.TextArea.Document.GetLineByOffset(DebuggerFnTe.CaretOffset).LineNumber;
                int stNdxAdjustment = (1 - (int)SIL?.Code?.StartIndex);

                var curlineno = curroffsetlineno - stNdxAdjustment;
                
                // Level 0 is sent regardless of NLevel, and the converted line is passed as both
                // line arguments.
                OnApl.DebugStep(ExStepFlags.RunCursorOrBelow, 0, curlineno, curlineno);
                MainWindow mw = PreviewKeyDownSharedCommands.GetMainWindow(this);
                if (mw != null)
                {
                    // Selects the debugged-function pane in the main window and makes this text
                    // area the alternate target for SetFocusSessionCmdLine.
                    mw.xcadLaDebuggedFn.IsSelected = true;
                    mw.SetFocusSessionCmdLine_AlternateFocusedElement = APLTextEditor.TextArea;
                }
            }
        }

        public void RunToCursor()
        {
            if (DebuggerFnTe.TextArea.Document.TextLength > 0)
            {
                var curroffsetlineno = DebuggerFnTe.TextArea.Document.GetLineByOffset(DebuggerFnTe.CaretOffset).LineNumber;
                // Same line conversion as RunToCursorOrBelow: caret line minus (1 - StartIndex).
                int stNdxAdjustment = (1 - (int)SIL?.Code?.StartIndex);

                var curlineno = curroffsetlineno - stNdxAdjustment;

                // Sends the RunCursorOrBelow step at level 0 with the converted line in both line
                // arguments.
                OnApl.DebugStep(ExStepFlags.RunCursorOrBelow, 0, curlineno, curlineno);

                MainWindow mw = PreviewKeyDownSharedCommands.GetMainWindow(this);
                if (mw != null)
                {
                    mw.xcadLaDebuggedFn.IsSelected = true;
                    mw.SetFocusSessionCmdLine_AlternateFocusedElement = APLTextEditor.TextArea;
                }
            }
        }

        #endregion
        #region Process State Sessionmode Handlers
        public void OnSessionModeChanged(SessionMode mode)
        {
            // The change can be reported from outside the UI thread; queuing at ContextIdle runs
            // ProcessSessionMode on this control's dispatcher after pending layout and input,
            // which matters because FnStepFlags is a dependency property and must be set on that
            // thread.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, (Action)(() =>
            {
                ProcessSessionMode(mode);
            }));
        }
        private void ProcessSessionMode(SessionMode mode)
        {
            // Only Debugging refreshes the step flags; any other mode leaves the last flags in
            // place.
            if (mode == SessionMode.Debugging)
            {
                FnStepFlags = OnApl.DebugCanStep();
            }
        }
        #endregion
        #region Apl color mngment, ToggleErrorFlag and syntax colorization

        public void ToggleErrorFlag(int lineNumber, bool error)
        {
            if (lineNumber <= MarginFlags.Count)
            {
                if (error)
                {
                    // Only the SyntaxError bit is set or cleared; BreakPoint and any other bits
                    // are kept.
                    MarginFlags[lineNumber - 1] |= BrideTo.Core.DebugFlags.SyntaxError;
                }
                else
                {
                    MarginFlags[lineNumber - 1] &= ~BrideTo.Core.DebugFlags.SyntaxError;
                }
            }
        }
        public void SyntaxHighlightAplExpr(int linenumber, int offset, int endoffset, string text)
        {
            // LineNo can run ahead of linenumber because every Label node advances it, while nodes
            // are still read from the single entry linenumber - 1.
            int LineNo = linenumber;
            bool syntaxError = false;

            // Reads SIL.Code without a null check on SIL; when Nodes is null the line is left
            // uncoloured.
            if (SIL.Code.Nodes != null)
            {
                BrideTo.Core.SynNodes nodes = SIL.Code.Nodes[linenumber - 1];
                // Each node's span starts where the previous node ended: with offset 10 and node
                // lengths 3 and 2, the spans are 10 to 13 and 13 to 15.
                int nodeoffset = offset;
                if (nodes != null)
                {
                    foreach (BrideTo.Core.SynNode node in nodes.Nodes)
                    {
                        BrideTo.Data.SynType type = node.Type;
                        // An error-flagged node is coloured as Error, and syntaxError then stays
                        // true for every later node until a Label node resets it, so each of those
                        // nodes reports the error to ToggleErrorFlag.
                        if (node.IsFlagged && node.Flags.HasFlag(BrideTo.Core.SynFlags.Error))
                        {
                            type = BrideTo.Data.SynType.Error;
                            syntaxError = true;
                        }
                        // A Label node closes the error state for the current LineNo, resets it
                        // and moves to the next line number; the label itself is not coloured, but
                        // its length still advances the offset.
                        if (node.Type == BrideTo.Data.SynType.Label)
                        {
                            ToggleErrorFlag(LineNo, syntaxError);
                            syntaxError = false;
                            LineNo++;
                        }
                        else
                        {
                            ToggleErrorFlag(LineNo, syntaxError);

                            // Without ColorInFunctions every token gets the TknColonAssignArrow
                            // spec; with it, the node's own type, or Error for flagged nodes,
                            // picks the colour.
                            AplColorSpec clr = APLColorSet.GetAplColorSpecFromSynType(BrideTo.Data.SynType.TknColonAssignArrow);
                            if (APLColorSet.ColorInFunctions)
                            {
                                clr = APLColorSet.GetAplColorSpecFromSynType(type);
                            }
                            AplDocColorizerTransformer.ChangeLinePart(
                                                                        nodeoffset,
                                                                        nodeoffset + node.Length,
                                                                        clr.ColorForeground,
                                                                        clr.ColorBackground);
                        }
                        nodeoffset = nodeoffset + node.Length;
                    }
                }
            }
        }
        #endregion
        #region PreviewKeyDown Process
        private void DebuggerFnTe_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Nothing is handled without a main window, so the key then goes on to the editor
            // unhandled.
            MainWindow mw = PreviewKeyDownSharedCommands.GetMainWindow(this);

            if (mw != null)
            {
                // Any key closes an open value tip; Escape is also swallowed so that closing the
                // tip is all it does.
                if (popupValueTip.IsOpen == true)
                {
                    popupValueTip.IsOpen = false;
                    if (e.Key == Key.Escape)
                    {
                        e.Handled = true;
                        return;//"Escape" will close it
                    }
                }
                //Check aplUserTools
                e.Handled = mw.ExecuteAplUserToolUponShortCut(sender, e);
                // The checks run in a fixed order and the first one that claims the key returns,
                // so a user tool shortcut overrides every editor key below.
                if (e.Handled)//If Tool Executed no further processing allowed
                {
                    return;
                }
                // The Insert-key toggle returns without setting Handled, so the key still reaches
                // the editor.
                if (mw.UpdateStatusBarFromFloatingUserControlInsertKeyToggle(e.Key, this))
                {
                    return;
                }
                //debug JumpToLineCommand
                if (e.KeyboardDevice.IsKeyDown(Key.J) &&
                    e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) &&
                    !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) &&
                    !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
                    )
                {
                    PreviewKeyDownSharedCommands.GetMainWindow(this)?.ShowJumpToLineDialogue();

                    e.Handled = true;
                    return;
                }


                if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) &&
                    e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) &&
                    !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) &&
                    !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows) && 
                    e.Key == Key.O
                    )
                {
                    e.Handled = false;
                }
                // Bookmark, stop and trace keys are tried in that order, each assignment replacing
                // Handled, so a key recognised by an earlier check never reaches the later ones.
                e.Handled = PreviewKeyDownSharedCommands.IsBookmarkKey(sender, e, this);
                if (e.Handled)
                {
                    return;
                }
                e.Handled = PreviewKeyDownSharedCommands.IsStopKey(sender, e, this);
                if (e.Handled)
                {
                    return;
                }
                e.Handled = PreviewKeyDownSharedCommands.IsTraceKey(sender, e, this);
                if (e.Handled)
                {
                    return;
                }
                //debug help
                if (e.Key == Key.F1 &&
                    e.KeyboardDevice.Modifiers == ModifierKeys.None)
                {
                    // F1 with no modifiers shows help for the element in this editor.
                    mw.ShowHelpDocElt(DebuggerFnTe);
                    e.Handled = true;
                    return;
                }
                // Glyph handling is tried last, after all debugger and shared keys.
                e.Handled = mw.HandleDebuggerPreviewKeyDownGlyph(sender, e);
            if (e.Handled)
                {
                return;
            }
                e.Handled = false;
            }


        }
        #endregion
        #region Balloon
            /// <summary>
            /// Shows the event-stops balloon under the execution line or hides it. The owner
            /// window's focused element is stored in the balloon first, before any show or hide.
            /// </summary>
            public void ShowHideBalloon()
        {

            string? l_DebugEventStopsMsg = null;

            winDebugEventStopsBalloon.priorFocusedElt = FocusManager.GetFocusedElement(winDebugEventStopsBalloon.Owner);

            // && binds tighter than ||, so this reads (SIL == null && visible) || no message text.
            if (SIL == null && isEventStopsBalloonMsgVisible == true || String.IsNullOrEmpty(l_DebugEventStopsMsg))
            {
                isEventStopsBalloonMsgVisible = false;
                winDebugEventStopsBalloon.Hide();
            }
            else if (SIL != null && this.IsVisible == true)
            {
                LoadDebuggerEventStopsBalloonMsg(l_DebugEventStopsMsg);
                int LineNo = SIL.Code.ExecIndex + (SIL.Code.StartIndex == 0 ? 1 : 0);
                // An index beyond the editor's line count falls back to the code's first line,
                // converted in the same way.
                LineNo = (LineNo <= DebuggerFnTe.LineCount) ? LineNo :
                                    SIL.Code.StartIndex + (SIL.Code.StartIndex == 0 ? 1 : 0);
                int CharNo = 1;
                int inumlines = (DebuggerFnTe.Document != null) ? DebuggerFnTe.Document.LineCount : 1;
                // The column is placed just past the line-number digits: 120 lines give "120", 3
                // digits, so CharNo becomes 4.
                int l = inumlines.ToString(CultureInfo.CurrentCulture).Length;
                CharNo += l;
                ICSharpCode.AvalonEdit.TextViewPosition tvPosition = new
                                    ICSharpCode.AvalonEdit.TextViewPosition((LineNo > 0 ? LineNo : 1), CharNo);
                // The bottom of that position in document coordinates, minus the scroll offset,
                // gives a point relative to the visible text view.
                location = this.DebuggerFnTe.TextArea.TextView.GetVisualPosition(tvPosition,
                                    VisualYPosition.LineBottom) - this.DebuggerFnTe.TextArea.TextView.ScrollOffset;

                // The control's screen position in device-independent units is added so the
                // balloon window lands over the line.
                Point p = GetControlPosition(this);
                winDebugEventStopsBalloon.Left = location.X + p.X;
                winDebugEventStopsBalloon.Top = location.Y + p.Y;

                winDebugEventStopsBalloon.Show();
                winDebugEventStopsBalloon.Focus();
                isEventStopsBalloonMsgVisible = true;
            }
        }
        Point location;
        /// <summary>
        /// Set by ShowHideBalloon and by the balloon itself through
        /// SetwinDebugEventStopsBalloonVisibility.
        /// </summary>
        public bool isEventStopsBalloonMsgVisible;

        public WinDebugEventStopsBalloon winDebugEventStopsBalloon;
        /// <summary>
        /// Returns the control's top-left corner in screen coordinates converted to
        /// device-independent units, used to place the balloon window.
        /// </summary>
        private Point GetControlPosition(Control myControl)
        {
            Point startpoint = (myControl as Visual).PointToScreen(new Point(0, 0));


            var presenationSource = PresentationSource.FromVisual(myControl);

            // PointToScreen will return the coordinates in pixels, which may be one
            // of the following (most systems are probably 100% zoom, so screen 
            // coordinates = device coordinates which are = user coordinates):
            // * 100% zoom: device coordinates
            // * 150% zoom: 150% of device coordinates
            // * 200% zoom: 200% of device coordinates
            //
            // However, we need DIU units, so we need to transform appropriately. The transform
            // will compute the appropriate transformation based on the desired zoom. Crucially,
            // the method will fail at runtime if this object doesn't have the corresponding
            // zoom of the destination coordinate space.

            var desiredCoordinateSpace = startpoint;
            // The control must be shown when this runs: PresentationSource.FromVisual returns null
            // for a visual that is not connected to a presentation source, and this line would
            // then throw.
            var transform = presenationSource.CompositionTarget.TransformFromDevice;
            return transform.Transform(desiredCoordinateSpace);
        }
        #endregion
        #region Attached Properties Interface -->AplEditorOptions <-->APLColorSets
        /// <summary>
        /// Registered with no default, so it is null until set; the focus, double-click and mouse
        /// handlers read its properties without a null check and expect it to be assigned first.
        /// </summary>
        public AplEditorOptions aplEditorOptions
        {
            get => (AplEditorOptions)GetValue(aplEditorOptionsProperty);
            set { SetValue(aplEditorOptionsProperty, value);
            }
        }

        /// <summary>
        /// As with the other dependency properties, the colour side effects below run only when the
        /// property is assigned from code, because bindings call SetValue directly; OnLoaded
        /// applies the same colours once on first load.
        /// </summary>
        public AplColorSet APLColorSet
        {
            get => (AplColorSet)GetValue(APLColorSetProperty);
            set
            {
                SetValue(APLColorSetProperty, value);

                if (APLColorSet.ColorInFunctions)
                {             
                    DebuggerFnTe.Background =
                        APLColorSet.GetAplColorSpecFromColorType(AplColorTypes.APLDebugMode).ColorBackground;
                                        
                    DebuggerFnTe.TextArea.SelectionBrush = APLColorSet.GetAplColorSpecFromColorType(AplColorTypes.SelectedText).ColorBackground;
                    DebuggerFnTe.TextArea.SelectionForeground = APLColorSet.GetAplColorSpecFromColorType(AplColorTypes.SelectedText).ColorForeground;
                }
                else
                {
                    DebuggerFnTe.Background =
                        APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorTypes.APLDebugMode).ColorBackground;

                    DebuggerFnTe.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorTypes.SelectedText).ColorBackground;
                    DebuggerFnTe.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorTypes.SelectedText).ColorForeground;
                }
            }
        }

        public static readonly DependencyProperty aplEditorOptionsProperty =
           DependencyProperty.Register("aplEditorOptions", typeof(AplEditorOptions), typeof(UcDebuggerFn), new PropertyMetadata());
        /// <summary>
        /// The default AplColorSet instance is shared by every control that is never given its own.
        /// </summary>
        public static readonly DependencyProperty APLColorSetProperty =
                DependencyProperty.Register("APLColorSet", typeof(AplColorSet), typeof(UcDebuggerFn), new PropertyMetadata(new AplColorSet()));
        #region CopyCutUnselectedCurrentText
        /// <summary>
        /// A change from a binding reaches the change callback, which calls this setter; SetValue
        /// with the same value raises no second callback, and the event fires only when someone has
        /// subscribed.
        /// </summary>
        public bool CopyCutUnselectedCurrentText
        {
            get => (bool)GetValue(CopyCutUnselectedCurrentTextProperty);
            set
            {
                SetValue(CopyCutUnselectedCurrentTextProperty, value);
                if (CopyCutUnselectedCurrentTextChanged != null)
                {
                    var e = new PropertyChangedEventArgs("CopyCutUnselectedCurrentText");
                    CopyCutUnselectedCurrentTextChanged.Invoke(this, e);
                    // The editor option is updated here only when the event has subscribers; the
                    // change callback updates it in every case.
                    this.APLTextEditor.Options.CutCopyWholeLine = value;
                }
            }
        }
        /// <summary>
        /// Handles changes that arrive through bindings or styles and copies the new value to the
        /// editor's CutCopyWholeLine.
        /// </summary>
        private static void OnCopyCutUnselectedCurrentTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UcDebuggerFn? ucDebuggerFn = d as UcDebuggerFn;
            if (ucDebuggerFn != null)
            {
                ucDebuggerFn.CopyCutUnselectedCurrentText = (bool)e.NewValue;
                ucDebuggerFn.APLTextEditor.Options.CutCopyWholeLine = ucDebuggerFn.CopyCutUnselectedCurrentText;
            }
        }
        public delegate void CopyCutUnselectedCurrentTextChangedEH(object source, PropertyChangedEventArgs e);
        public event CopyCutUnselectedCurrentTextChangedEH CopyCutUnselectedCurrentTextChanged;
        public static readonly DependencyProperty CopyCutUnselectedCurrentTextProperty =
                DependencyProperty.Register("CopyCutUnselectedCurrentText", typeof(bool), typeof(UcDebuggerFn), new PropertyMetadata(false, new PropertyChangedCallback(UcDebuggerFn.OnCopyCutUnselectedCurrentTextChanged)));

        /// <summary>
        /// Each tab becomes exactly NumberOfSpacesInTab spaces with no tab-stop alignment: "a\tb"
        /// with 4 becomes "a" followed by four spaces and "b". The Text is replaced only when a tab
        /// is present, so documents without tabs are left as they are.
        /// </summary>
        private void UpdateTabToSpaces(TextEditor? textEditor)
        {
            if (aplEditorOptions != null && aplEditorOptions != null)
            {
                var doc = textEditor.Document.Text;
                if (doc.Contains('\t'))
                {
                    doc = doc.Replace("\t", new string(' ', aplEditorOptions.NumberOfSpacesInTab));
                    textEditor.Document.Text = doc;
                }
            }
        }
        #endregion
        #endregion

        #region Value Tip to Show Contents of variables
        private void DebuggerFnTe_PreviewMouseHover(object sender, MouseEventArgs e)
        {
            // The handler removes itself first, so only one tip is produced per hover; it stays
            // off, including after any early return below, until PreviewMouseHoverStopped adds it
            // back.
            APLTextEditor.PreviewMouseHover -= DebuggerFnTe_PreviewMouseHover;
            var te = e.Source as TextEditor;
            if (te != null)
            {
                TextView? tlo = e.OriginalSource as TextView;
                if (tlo != null)
                {
                    //Create inverse vector to compare with VisualLine Origin points founded in TextView
                    //Next obtain DocumentLine at Location visually same as mouse point at e.GetPostion(textView)
                    Point point1 = Mouse.GetPosition(tlo) + tlo.ScrollOffset;
                    var visualTop = point1.Y;
                    DocumentLine documentLine = tlo.GetDocumentLineByVisualTop(visualTop);
                    var text = te.Document.GetText(documentLine);

                    // Blank lines show no tip.
                    if (String.IsNullOrWhiteSpace(text)) { return; }

                    VisualLine visualLine = tlo.GetVisualLineFromVisualTop(visualTop);
                    if (visualLine != null)
                    {
                        TextViewPosition tvPosniColfloor = visualLine.GetTextViewPositionFloor(point1, true);

                        TextViewPosition tvPositionCol = visualLine.GetTextViewPosition(point1, true);

                        // The floor position gives the column of the character under the pointer
                        // rather than the nearest boundary between characters.
                        int col = tvPosniColfloor.VisualColumn;

                        if (text != null)
                        {
                            // Columns past the line's last character show no tip.
                            if (col <= text.Length - 1)
                            {
                                // The interpreter receives the whole line text, the column and the
                                // shown level; a null reply means no popup is shown.
                                string? output = OnApl.ValueTip(text, col, NLevel);
                                if (output != null)
                                {
                                    // The reply is split on CRLF and its first two pieces fill the
                                    // popup's two text runs.
                                    var l = output.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                    runValueTipLine0.Text = l[0];
                                    runValueTipLine1.Text = l[1];
                                    popupValueTip.PlacementTarget = this;
                                    popupValueTip.IsOpen = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void DebuggerFnTe_PreviewMouseHoverStopped(object sender, MouseEventArgs e)
        {
            // Closes the tip and restores the hover handler that the hover handler removed,
            // keeping exactly one subscription.
            popupValueTip.IsOpen = false;
            APLTextEditor.PreviewMouseHover += DebuggerFnTe_PreviewMouseHover;
        }
        #endregion

        #region Spacebar double clicks open objects
        private void DebuggerFnTe_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextEditor? te = sender as TextEditor;
            if (te != null)
            {
                // Moves the caret to the click position; whether the event counts as handled
                // depends on the main window's return value.
                e.Handled = MainWindow.MoveCaretToMousePosition(te);
            }
        }
        private void DebuggerFnTe_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && aplEditorOptions.MouseDoubleClickLeftOpensObjectNamedAtCaret)
            {
                // Without a main window the nullable result is null and the event is not handled.
                e.Handled = PreviewKeyDownSharedCommands.GetMainWindow(this)?.OpenObjectNamedAtCaretProcess(APLTextEditor.TextArea) == true;
            }
            // Right double click follows the same rule as the left, under its own option; a
            // missing main window leaves the event unhandled.
            if (e.ChangedButton == MouseButton.Right && aplEditorOptions.MouseDoubleClickRightOpensObjectNamedAtCaret)
            {
                e.Handled = PreviewKeyDownSharedCommands.GetMainWindow(this)?.OpenObjectNamedAtCaretProcess(APLTextEditor.TextArea) == true;
            }
        }
        private void DebuggerFnTe_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            //for some reason textarea not getting focus when clicked.
            var te = sender as TextEditor;
            if (te != null)
            {
                // Focus is passed on to the inner text area, where keyboard input and the text
                // area's command bindings live.
                te.TextArea.Focus();
            }
        }

        private void ucDebuggerFn_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The find box is refreshed only when focus enters the control, not when it leaves.
            if (this.IsKeyboardFocusWithin) { UpdateUcMiniFindRepl(); }
        }
        private void UpdateUcMiniFindRepl()
        {
            ucMiniFindRepl_Debug.mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            ucMiniFindRepl_Debug.ProductName = MainWindow.ProductName;
            ucMiniFindRepl_Debug.APLColorSet = APLColorSet;
            ucMiniFindRepl_Debug.aplSessionOptions = aplSessionOptions;
            ucMiniFindRepl_Debug.userControlSource = this;
            // Labels this editor as "Debugged Code" in the find box.
            ucMiniFindRepl_Debug.TextEditorKVP = new KeyValuePair<TextEditor, string>(DebuggerFnTe, "Debugged Code");
            ucMiniFindRepl_Debug.aplFindOptions = aplFindOptions;
            // Writes the editor into the options object held by aplFindOptions, which may be the
            // default shared with other controls.
            ucMiniFindRepl_Debug.aplFindOptions.FindTextEditor = ucMiniFindRepl_Debug.TextEditorKVP;
            // The replace part of the find box is collapsed and hidden, leaving only find.
            ucMiniFindRepl_Debug.expanderReplace.IsExpanded = false;
            ucMiniFindRepl_Debug.expanderReplace.Visibility = Visibility.Collapsed;
            ucMiniFindRepl_Debug.mainWindow?.UpdatePriorUcMiniFindRepl(ucMiniFindRepl_Debug);
            // When this control is not visible, its match highlights are removed and the find box
            // is collapsed.
            if (this.Visibility != Visibility.Visible)
            {
                if (ucMiniFindRepl_Debug.TextEditorKVP.Key != null)
                {
                    ucMiniFindRepl_Debug.RemoveAllColorizerTransformerMatch(
                        ucMiniFindRepl_Debug.aplFindOptions, ucMiniFindRepl_Debug.TextEditorKVP.Key.TextArea);
                    ucMiniFindRepl_Debug.Visibility = Visibility.Collapsed;
                }
            }
        }



        private void DebuggerFnTe_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextEditor? te = sender as TextEditor;
            if (te == null) { return; } ;

            // Moves the caret to the pointer before the editor processes the press; Handled comes
            // from the main window's result.
            e.Handled = MainWindow.MoveCaretToMousePosition(te);
        }
        #endregion
        /// <summary>
        /// Set on every Loaded and null before the first, which is why the step handlers use the
        /// null-conditional call.
        /// </summary>
        private MainWindow mainWindow { get; set; }

        public void DebuggerFnTe_ScrolltoLineColl()
        {
            // Nothing moves when there is no SIL or no code.
            if (SIL == null || SIL.Code == null) return;

            var LineNo = Math.Max(1, SIL.Code.ExecIndex + (SIL.Code.StartIndex == 0 ? 1 : 0));
            // Takes the first Comment token on that line from the code's syntax nodes, indexed by
            // line minus one.
            var tkntype = SIL.Code.Nodes[LineNo - 1].FirstOrDefault(x => x.Type == BrideTo.Data.SynType.Comment);

            // With a comment token the column is its Position plus one, so Position 7 gives column
            // 8; otherwise column 1.
            int CharNo = (tkntype != null ? tkntype.Position+1 :1);

            //set the caret to the first position on the trace line
            APLTextEditor.TextArea.Caret.Position= new TextViewPosition(LineNo, CharNo);
            //ScrollTo; puts the caret in the farmoust most position on the left
            APLTextEditor.ScrollTo(LineNo, CharNo);
        }
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the caller's name only when no argument is given; the setters
        /// in this class pass their property names explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
