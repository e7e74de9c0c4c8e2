/*
 * Shows one session-history entry in an AvalonEdit editor and, when the row sits inside a
 * DataGrid, keeps the grid's selection in step with clicks in that editor. Dependency properties
 * feed it the entry's text, statement type, per-line syntax nodes, colour set, border, width and
 * session options; several setters also raise a matching change event. OnLoaded configures the
 * editor, installs a line colorizer that calls back into SyntaxHighlightAplExpr for each line,
 * scales the text area and attaches the command bindings, so highlighting only works after the
 * first load. Keyboard commands and mouse gestures are mostly forwarded to the main window or to
 * the row's embedded mini find control. Hovering over text asks the APL link for a two-line value
 * tip shown in a popup.
 */
using AlbeTix.EnumLib;
using AlbeTix.MultiKeyGesture;
using AlbeTix.SessionConfigOpts;
using AlbeTix.WpfDialogs;
using AlbeTix.WpfVisualTreeTools;
using BrideTo.Core;
using BrideTo.Data;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace AlbeTix.APL64WpfSession
{
    public partial class UCAeSessionHistoryRow : UserControl, INotifyPropertyChanged
    {
        public UCAeSessionHistoryRow()
        {
            InitializeComponent();
        }

        // StepToNextLineCommand
        private static RoutedCommand _stepToNextLineCommand = new RoutedCommand("StepToNextLineCommand",
            typeof(UCAeSessionHistoryRow), new InputGestureCollection() {new KeyGesture(Key.F10, ModifierKeys.Shift)});

        /// <summary>
        /// Shift+F10 command; this class binds it to the row only through BindCommands, which
        /// OnLoaded calls once per row.
        /// </summary>
        public static RoutedCommand StepToNextLineCommand => _stepToNextLineCommand;

        private void StepToNextLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Forwards to the main window; when no main window is found nothing happens. Any failure
        /// is replaced by a new exception whose message is the command name and shortcut followed
        /// by the original message; only that text is carried across, not the original exception
        /// object.
        /// </summary>
        private void StepToNextLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                MainWindow? mainWindow = this.GetMainWindow();
                mainWindow?.ExecuteStepToNextLineCommand();
            }
            catch (Exception ex)
            {
                throw new Exception("Step to Next Line - Shift+F10 failed: " + Environment.NewLine + ex.Message + " ");
            }

        }

        // UCOpenObjectCommand
        public static RoutedCommand _UCOpenObjectCommand = new RoutedCommand
            ("UCOpenObjectCommand", typeof(UCAeSessionHistoryRow),
            new InputGestureCollection()
            { new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+Shift+O command; its binding is added directly in OnLoaded rather than in
        /// BindCommands.
        /// </summary>
        public static RoutedCommand UCOpenObjectCommand => _UCOpenObjectCommand;

        public void UCOpenObjectCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// For a CommandBinding the sender is the element that owns the binding, here the row
        /// itself, so the first TextEditor below it is this row's editor. The main window then
        /// opens the object named at that text area's caret. If the sender is not a history row the
        /// command does nothing.
        /// </summary>
        public void UCOpenObjectCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UCAeSessionHistoryRow? ucAeSessionHistoryRow = sender as UCAeSessionHistoryRow;
            if (ucAeSessionHistoryRow != null)
            {
                // The editor is found by walking down from the sender.
                TextEditor te = (TextEditor)VTreeTools.FindDownVisualTree<TextEditor>(ucAeSessionHistoryRow);
                MainWindow? mwpar = this.GetMainWindow();
                mwpar?.OpenObjectNamedAtCaretProcess(te.TextArea);
            }
        }

        // MatchGlyphsCommand
        private static InputGestureCollection MatchGlyphsCommandIGC = new InputGestureCollection
                 ()
        {
          new MultiKeyGesture.MultiKeyGesture( new Key[] { Key.M, Key.J },
              ModifierKeys.Control, "Ctrl+M,J")
        };
        /// <summary>
        /// Two-key chord: Ctrl+M followed by J, shown as "Ctrl+M,J". The match-and-tag variant
        /// below uses the same keys with Shift added to the modifiers.
        /// </summary>
        private static RoutedCommand _MatchGlyphsCommand = new RoutedCommand("MatchGlyphsCommand", typeof(UCAeSessionCommandLine), MatchGlyphsCommandIGC);

        public static RoutedCommand MatchGlyphsCommand => _MatchGlyphsCommand;

        private void MatchGlyphsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Works on this row's own editor rather than on the sender. The first flag is false here
        /// and true in the match-and-tag handler; the other two flags are false in both.
        /// </summary>
        private void MatchGlyphsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var mainWindow = this.GetMainWindow();
            mainWindow?.SetCaretOffsetMatchGlyphs(textEditorAPL.TextArea, false, false, false);
        }

        // MatchAndTagGlyphsCommand
        private static InputGestureCollection MatchAndTagGlyphsCommandIGC = new InputGestureCollection
                 ()
        {
          new MultiKeyGesture.MultiKeyGesture( new Key[] { Key.M, Key.J },
              ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+M, Ctrl+Shift+J")
        };
        private static RoutedCommand _MatchAndTagGlyphsCommand = new RoutedCommand("MatchAndTagGlyphsCommand", typeof(UCAeSessionCommandLine), MatchAndTagGlyphsCommandIGC);

        public static RoutedCommand MatchAndTagGlyphsCommand => _MatchAndTagGlyphsCommand;

        private void MatchAndTagGlyphsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Same call as the plain match command except that the first flag is true, which is the
        /// only difference between the two commands.
        /// </summary>
        private void MatchAndTagGlyphsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var mainWindow = this.GetMainWindow();
            mainWindow?.SetCaretOffsetMatchGlyphs(textEditorAPL.TextArea, true, false, false);
        }

        // JumpToCommand
        private static RoutedCommand _jumpToCommand =
            new("JumpToCommand", typeof(UCAeSessionCommandLine),
                new InputGestureCollection() { new KeyGesture(Key.J, ModifierKeys.Control, "Ctrl+J") });

        /// <summary>
        /// Ctrl+J; the jump-to-line dialogue belongs to the main window, so nothing opens if no
        /// main window is found.
        /// </summary>
        public static RoutedCommand JumpToCommand => _jumpToCommand;

        private void JumpToCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void JumpToCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var mainWindow = this.GetMainWindow();
            mainWindow?.ShowJumpToLineDialogue();
        }

        public bool APLDropFirstSynNodeForCallBackInSeparatedSkin { get; set; }

        public static readonly DependencyProperty APLColorSetProperty = DependencyProperty.Register(
            "APLColorSet",
            typeof(AplColorSet),
            typeof(UCAeSessionHistoryRow),
            new PropertyMetadata(new AplColorSet()));

        /// <summary>
        /// The editor background and selection colours are refreshed only when this CLR setter
        /// runs. No change callback is registered, so a value that arrives through a binding skips
        /// this code; OnLoaded applies the same colours again from whatever set is current at load
        /// time.
        /// </summary>
        public AplColorSet APLColorSet
        {
            get => (AplColorSet)GetValue(APLColorSetProperty);
            set
            {
                SetValue(APLColorSetProperty, value);
                // With session colouring on, the set's own specs are used; otherwise the same two
                // colour types are taken from the set returned by GetAPLNoColorColorSet.
                if (APLColorSet.ColorInSession)
                {
                    textEditorAPL.Background = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionHistoryEntityBackgroundColor)
                        .ColorBackground;
                    textEditorAPL.TextArea.SelectionBrush = APLColorSet
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionSelectionHighligh).ColorBackground;
                    textEditorAPL.TextArea.SelectionForeground = APLColorSet
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionSelectionHighligh).ColorForeground;
                }
                else
                {
                    textEditorAPL.Background =
                        APLColorSet.GetAPLNoColorColorSet()
                            .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionHistoryEntityBackgroundColor)
                            .ColorBackground;
                    textEditorAPL.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet()
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionSelectionHighligh).ColorBackground;
                    textEditorAPL.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet()
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionSelectionHighligh).ColorForeground;
                }
            }
        }

        public static readonly DependencyProperty APLSynNodesPartitionedProperty = DependencyProperty.Register(
            "APLSynNodesPartitioned",
            typeof(ObservableCollection<AplLineSynNodes>),
            typeof(UCAeSessionHistoryRow),
            new PropertyMetadata(new ObservableCollection<AplLineSynNodes>(), OnAPLSynNodesPartitionedChanged));

        public ObservableCollection<AplLineSynNodes> APLSynNodesPartitioned
        {
            get => (ObservableCollection<AplLineSynNodes>)GetValue(APLSynNodesPartitionedProperty);
            set
            {
                SetValue(APLSynNodesPartitionedProperty, value);
                if (APLSynNodesPartitionedChanged != null)
                {
                    var changeArgs = new PropertyChangedEventArgs("APLSynNodesPartitioned");
                    APLSynNodesPartitionedChanged(this, changeArgs);
                }
            }
        }

        /// <summary>
        /// Routes a value set by binding or style back through the CLR setter so
        /// APLSynNodesPartitionedChanged fires in that case too. Setting the same value again does
        /// not re-enter this callback, because a dependency property only notifies when its value
        /// actually changes.
        /// </summary>
        private static void OnAPLSynNodesPartitionedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (UCAeSessionHistoryRow)d;
            if (obj != null)
            {
                obj.APLSynNodesPartitioned = (ObservableCollection<AplLineSynNodes>)e.NewValue;
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="APLSynNodesPartitioned"/> property has changed.
        /// </summary>
        public event APLSynNodesPartitionedChangedEH APLSynNodesPartitionedChanged;

        /// <summary>
        /// Delegate for the <see cref="APLSynNodesPartitionedChanged"/> event handler.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/>.</param>
        public delegate void APLSynNodesPartitionedChangedEH(object source, PropertyChangedEventArgs e);

        public static readonly DependencyProperty APLBorderBrushProperty = DependencyProperty.Register(
            "APLBorderBrush",
            typeof(Brush),
            typeof(UCAeSessionHistoryRow),
            new FrameworkPropertyMetadata(System.Windows.Media.Brushes.White, OnAPLBorderBrushChanged));

        /// <summary>
        /// The setter raises APLBorderBrushChanged, while the callback below copies the brush to
        /// the editor. A value set through a binding therefore reaches the editor but raises no
        /// event, since the callback does not route back through this setter.
        /// </summary>
        public Brush APLBorderBrush
        {
            get => (Brush)GetValue(APLBorderBrushProperty);
            set
            {
                SetValue(APLBorderBrushProperty, value);
                if (APLBorderBrushChanged != null)
                {
                    var changeArgs = new PropertyChangedEventArgs("APLBorderBrush");
                    APLBorderBrushChanged(this, changeArgs);
                }
            }
        }

        /// <summary>
        /// Applies the new brush to the inner editor's border; the control's own border is not
        /// touched.
        /// </summary>
        private static void OnAPLBorderBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (UCAeSessionHistoryRow)d;
            if (obj != null)
            {
                obj.textEditorAPL.BorderBrush = (Brush)e.NewValue;
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="APLBorderBrush"/> property has changed.
        /// </summary>
        public event APLBorderBrushChangedEH APLBorderBrushChanged;

        /// <summary>
        /// Delegate for the <see cref="APLBorderBrushChanged"/> event handler.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/>.</param>
        public delegate void APLBorderBrushChangedEH(object source, PropertyChangedEventArgs e);

        public static readonly DependencyProperty APLBorderThicknessProperty = DependencyProperty.Register(
            "APLBorderThickness",
            typeof(Thickness),
            typeof(UCAeSessionHistoryRow),
            new FrameworkPropertyMetadata(new Thickness(0, 0, 0, 0), OnAPLBorderThicknessChanged));

        /// <summary>
        /// Same arrangement as APLBorderBrush: the setter raises the event and the callback copies
        /// the thickness onto the editor. The default is zero on all four sides.
        /// </summary>
        public Thickness APLBorderThickness
        {
            get => (Thickness)GetValue(APLBorderThicknessProperty);
            set
            {
                SetValue(APLBorderThicknessProperty, value);
                if (APLBorderThicknessChanged != null)
                {
                    var changeArgs = new PropertyChangedEventArgs("APLBorderThickness");
                    APLBorderThicknessChanged(this, changeArgs);
                }
            }
        }

        /// <summary>
        /// Applies the new thickness to the editor, not to the row.
        /// </summary>
        private static void OnAPLBorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (UCAeSessionHistoryRow)d;
            if (obj != null)
            {
                obj.textEditorAPL.BorderThickness = (Thickness)e.NewValue;
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="APLBorderThickness"/> property has changed.
        /// </summary>
        public event APLBorderThicknessChangedEH APLBorderThicknessChanged;

        /// <summary>
        /// Delegate for the <see cref="APLBorderThicknessChanged"/> event handler.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/>.</param>
        public delegate void APLBorderThicknessChangedEH(object source, PropertyChangedEventArgs e);

        public static readonly DependencyProperty APLWidthProperty = DependencyProperty.Register(
            "APLWidth",
            typeof(double),
            typeof(UCAeSessionHistoryRow),
            new FrameworkPropertyMetadata(double.NaN, OnAPLWidthChanged));

        /// <summary>
        /// The setter raises APLWidthChanged; the callback sets the control's own Width. The
        /// default NaN never reaches the callback, because callbacks run only on a change.
        /// </summary>
        public double APLWidth
        {
            get => (double)GetValue(APLWidthProperty);
            set
            {
                SetValue(APLWidthProperty, value);
                if (APLWidthChanged != null)
                {
                    var changeArgs = new PropertyChangedEventArgs("APLWidth");
                    APLWidthChanged(this, changeArgs);
                }
            }
        }

        /// <summary>
        /// Negative widths are clamped, so -12 gives Width 0. Math.Max returns NaN when given NaN,
        /// so setting NaN again after another value puts the row back to automatic width.
        /// </summary>
        private static void OnAPLWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (UCAeSessionHistoryRow)d;
            if (obj != null)
            {
                obj.Width = Math.Max(0, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="APLWidth"/> property has changed.
        /// </summary>
        public event APLWidthChangedEH APLWidthChanged;

        /// <summary>
        /// Delegate for the <see cref="APLWidthChanged"/> event handler.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/>.</param>
        public delegate void APLWidthChangedEH(object source, PropertyChangedEventArgs e);

        public static readonly DependencyProperty APLMaxHeightProperty = DependencyProperty.Register(
            "APLMaxHeight",
            typeof(double),
            typeof(UCAeSessionHistoryRow),
            new FrameworkPropertyMetadata((double)(0)));

        /// <summary>
        /// Stored with no change callback; nothing in this class reads it, so any effect comes from
        /// bindings elsewhere.
        /// </summary>
        public double APLMaxHeight
        {
            get => (double)GetValue(APLMaxHeightProperty);
            set => SetValue(APLMaxHeightProperty, value);
        }

        public static readonly DependencyProperty APLStmtTypeProperty = DependencyProperty.Register(
            "APLStmtType",
            typeof(AplStmt.AplStmtTypes),
            typeof(UCAeSessionHistoryRow),
            new PropertyMetadata(AplStmt.AplStmtTypes.Result, OnAPLStmtTypeChanged));

        /// <summary>
        /// Result statements get no indent adjustment when highlighted; any other type shifts
        /// syntax-node positions by APLStmtIndentOffsetAdj.
        /// </summary>
        public AplStmt.AplStmtTypes APLStmtType
        {
            get { return (AplStmt.AplStmtTypes)GetValue(APLStmtTypeProperty); }
            set
            {
                SetValue(APLStmtTypeProperty, value);
                if (APLStmtTypeChanged != null)
                {
                    var changeArgs = new PropertyChangedEventArgs("APLStmtType");
                    APLStmtTypeChanged(this, changeArgs);
                }

            }
        }

        /// <summary>
        /// Routes binding-set values through the setter so APLStmtTypeChanged also fires for them.
        /// </summary>
        private static void OnAPLStmtTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (UCAeSessionHistoryRow)d;
            if (obj != null)
            {
                obj.APLStmtType = (AplStmt.AplStmtTypes)e.NewValue;
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="APLStmtTypeChanged"/> property has changed.
        /// </summary>
        public event APLStmtTypeChangedEH APLStmtTypeChanged;

        /// <summary>
        /// Delegate for the <see cref="APLStmtTypeChanged"/> event handler.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/>.</param>
        public delegate void APLStmtTypeChangedEH(object source, PropertyChangedEventArgs e);

        public static readonly DependencyProperty APLTextProperty =
            DependencyProperty.Register("APLText", typeof(string), typeof(UCAeSessionHistoryRow),
                new FrameworkPropertyMetadata(string.Empty, OnAPLTextChanged));
        /// <summary>
        /// Source text for the editor. The setter only raises APLTextChanged; the editor document
        /// is written by the deferred callback below and by OnLoaded.
        /// </summary>
        public string APLText
        {
            get
            {
                return (string)GetValue(APLTextProperty);
            }
            set
            {
                SetValue(APLTextProperty, value);
                if (APLTextChanged != null)
                {
                    var changeArgs = new PropertyChangedEventArgs("APLText");
                    APLTextChanged(this, changeArgs);
                }
            }
        }

        /// <summary>
        /// Each change queues its own write at ContextIdle, and each queued write reads APLText
        /// when it runs. After quick successive changes every write therefore stores the latest
        /// value, not the value from its own change.
        /// </summary>
        private static void OnAPLTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (UCAeSessionHistoryRow)d;
            if (obj != null)
            {
                // The editor text is assigned at ContextIdle rather than inside the callback, so
                // it lands after layout and loading; OnLoaded itself writes the value current at
                // that time.
                obj.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
                {
                    obj.textEditorAPL.TextArea.Document.Text = obj.APLText;
                }));
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="APLTextChanged"/> property has changed.
        /// </summary>
        public event APLTextChangedEH APLTextChanged;

        /// <summary>
        /// Delegate for the <see cref="APLTextChanged"/> event handler.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/>.</param>
        public delegate void APLTextChangedEH(object source, PropertyChangedEventArgs e);

        public static readonly DependencyProperty APLStmtIndentOffsetAdjProperty = DependencyProperty.Register(
            "APLStmtIndentOffsetAdj",
            typeof(int),
            typeof(UCAeSessionHistoryRow),
            new FrameworkPropertyMetadata(0, OnAPLStmtIndentOffsetAdjChanged));

        /// <summary>
        /// Column shift added to syntax-node positions for non-Result statements. Changing it does
        /// not redraw the editor; the new value is read the next time lines are colorized.
        /// </summary>
        public int APLStmtIndentOffsetAdj
        {
            get => (int)GetValue(APLStmtIndentOffsetAdjProperty);
            set
            {
                SetValue(APLStmtIndentOffsetAdjProperty, value);
                if (APLStmtIndentOffsetAdjChanged != null)
                {
                    var changeArgs = new PropertyChangedEventArgs("APLStmtIndentOffsetAdj");
                    APLStmtIndentOffsetAdjChanged(this, changeArgs);
                }
            }
        }

        private static void OnAPLStmtIndentOffsetAdjChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (UCAeSessionHistoryRow)d;
        }

        /// <summary>
        /// Occurs when the value of the <see cref="APLStmtIndentOffsetAdjChanged"/> property has changed.
        /// </summary>
        public event APLStmtIndentOffsetAdjChangedEH APLStmtIndentOffsetAdjChanged;

        /// <summary>
        /// Delegate for the <see cref="APLStmtIndentOffsetAdjChanged"/> event handler.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/>.</param>
        public delegate void APLStmtIndentOffsetAdjChangedEH(object source, PropertyChangedEventArgs e);

        public static readonly DependencyProperty APLISessToAplProperty = DependencyProperty.Register(
            "APLISessToApl",
            typeof(ISessToApl),
            typeof(UCAeSessionHistoryRow),
            new PropertyMetadata(null, OnAPLISessToAplChanged));

        /// <summary>
        /// Link to the APL side; the hover handler calls its ValueTip to build the popup text.
        /// </summary>
        public ISessToApl APLISessToApl
        {
            get => (ISessToApl)GetValue(APLISessToAplProperty);
            set
            {
                SetValue(APLISessToAplProperty, value);
                if (APLISessToAplChanged != null)
                {
                    var changeArgs = new PropertyChangedEventArgs("APLISessToApl");
                    APLISessToAplChanged(this, changeArgs);
                }
            }
        }

        /// <summary>
        /// Passes binding-set values through the setter so APLISessToAplChanged fires for them.
        /// </summary>
        private static void OnAPLISessToAplChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (UCAeSessionHistoryRow)d;
            if (obj != null)
            {
                obj.APLISessToApl = (ISessToApl)e.NewValue;
            }
        }

        /// <summary>
        /// Occurs when the value of the <see cref="APLISessToAplChanged"/> property has changed.
        /// </summary>
        public event APLISessToAplChangedEH APLISessToAplChanged;

        /// <summary>
        /// Delegate for the <see cref="APLISessToAplChanged"/> event handler.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/>.</param>
        public delegate void APLISessToAplChangedEH(object source, PropertyChangedEventArgs e);

        public static readonly DependencyProperty aplSessionOptionsProperty =
            DependencyProperty.Register("aplSessionOptions", typeof(AplSessionOptions), typeof(UCAeSessionHistoryRow),
                new System.Windows.PropertyMetadata(new AplSessionOptions()));

        /// <summary>
        /// Session options read by OnLoaded for the reverse-colour line-number setting and the
        /// ViewScale binding, and handed on to the mini find control.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            get
            {
                return (AplSessionOptions)GetValue(aplSessionOptionsProperty);
            }
            set
            {
                SetValue(aplSessionOptionsProperty, value);
            }
        }

        public static readonly DependencyProperty aplEditorOptionsProperty =
            DependencyProperty.Register("aplEditorOptions", typeof(AplEditorOptions), typeof(UCAeSessionHistoryRow),
                new System.Windows.PropertyMetadata(new AplEditorOptions()));

        public AplEditorOptions aplEditorOptions
        {
            get { return (AplEditorOptions)GetValue(aplEditorOptionsProperty); }
            set { SetValue(aplEditorOptionsProperty, value); }
        }

        public static readonly DependencyProperty aplFindOptionsProperty =
            DependencyProperty.Register("aplFindOptions", typeof(AplFindOptions), typeof(UCAeSessionHistoryRow),
                new PropertyMetadata(new AplFindOptions()));

        public AplFindOptions aplFindOptions
        {
            get
            {
                return (AplFindOptions)GetValue(aplFindOptionsProperty);
            }
            set
            {
                SetValue(aplFindOptionsProperty, value);
            }
        }

        public static readonly DependencyProperty ForceNoLineNosProperty =
            DependencyProperty.Register("ForceNoLineNos", typeof(bool), typeof(UCAeSessionHistoryRow),
                new PropertyMetadata(false));
        /// <summary>
        /// When true, OnLoaded hides the line numbers; false leaves the editor's own setting
        /// unchanged.
        /// </summary>
        public bool ForceNoLineNos
        {
            get
            {
                return (bool)GetValue(ForceNoLineNosProperty);
            }
            set
            {
                SetValue(ForceNoLineNosProperty, value);
            }
        }

        /// <summary>
        /// Created in OnLoaded each time the row loads; SyntaxHighlightAplExpr calls ChangeLinePart
        /// on it, so highlighting depends on the row having loaded at least once.
        /// </summary>
        private AplDocumentColorizerTransformer AplDocColorizerTransformer;

        /// <summary>
        /// Set at the end of the first OnLoaded so that later loads do not add a second copy of the
        /// command bindings.
        /// </summary>
        private bool commandBindingsAdded;

        /// <summary>
        /// Callback given to the colorizer for one editor line. linenumber is 1-based and selects
        /// the line's syntax-node partition; each node's position is shifted by offset and the
        /// indent adjustment, less the partition's own line offset, and its span is painted with
        /// the colours of its syntax type. Nothing is painted while session colouring is off, and
        /// any exception is swallowed, so a bad partition leaves the line unhighlighted instead of
        /// failing the render.
        /// </summary>
        public void SyntaxHighlightAplExpr(int linenumber, int offset, int endoffset, string text)
        {
            try
            {
                if (APLColorSet.ColorInSession)
                {
                    if (APLColorSet != null)
                    {
                        // Only non-Result statements carry an indent adjustment; for Result
                        // statements both the shift and the first-node widening below are skipped.
                        bool firstNonBlank = APLStmtType != AplStmt.AplStmtTypes.Result;
                        int indentAdjLineOffset = firstNonBlank ? APLStmtIndentOffsetAdj : 0;

                        // An empty partition collection, or a line with no syntax nodes, leaves
                        // the line with default colours.
                        if (APLSynNodesPartitioned != null && APLSynNodesPartitioned.Count>0 && APLSynNodesPartitioned[linenumber - 1].SynNodesLine.Count() > 0)
                        {
                            int synNodeLineOffset = 0;
                            if (APLSynNodesPartitioned != null && APLSynNodesPartitioned.Count > 0)
                                synNodeLineOffset = APLSynNodesPartitioned[linenumber - 1].SynNodesLineOffset;
                            for (int cn = 0;
                                cn < APLSynNodesPartitioned[linenumber - 1].SynNodesLine.Count();
                                cn++)
                            {
                                SynNode synNode = APLSynNodesPartitioned[linenumber - 1].SynNodesLine[cn];
                                SynType synType = synNode.Type;
                                // A node flagged with an error is painted in the Undef colour
                                // whatever its own type.
                                if (synNode.HasError) synType = SynType.Undef;
                                // Worked example: node Position 12, offset 40, indent adjustment 6
                                // and partition line offset 10 give 12 + 40 + 6 - 10 = 48.
                                int position = synNode.Position + offset + indentAdjLineOffset -
                                               synNodeLineOffset;
                                int length = synNode.Length;

                                // Only the first node is checked. If it is whitespace it is pulled
                                // back over the indentation: with adjustment 6 the span that
                                // started at 48 now starts at 42 and is 6 characters longer, so
                                // the indent takes the whitespace colour.
                                if (firstNonBlank)
                                {
                                    firstNonBlank = false;
                                    if (synType == SynType.White)
                                    {
                                        position -= indentAdjLineOffset;
                                        length += indentAdjLineOffset;
                                    }
                                }


                                // Nodes of type NoType keep the editor's default colours.
                                if (synType != SynType.NoType)
                                {
                                    var synColor = APLColorSet.GetAplColorSpecFromSynType(synType);
                                    AplDocColorizerTransformer.ChangeLinePart(
                                        position,
                                        position + length,
                                        synColor.ColorForeground,
                                        synColor.ColorBackground
                                    );
                                }

                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void ToggleErrorFlag(int lineNumber, bool error)
        {
        }

        /// <summary>
        /// Shows a value tip for the character under the mouse. The handler detaches itself first,
        /// so a tip is built at most once per hover; the hover-stopped handler closes the popup and
        /// attaches it again.
        /// </summary>
        private void textEditorAPL_PreviewMouseHover(object sender, System.Windows.Input.MouseEventArgs e)
        {
            textEditorAPL.PreviewMouseHover -= textEditorAPL_PreviewMouseHover;
            TextEditor? te = e.Source as TextEditor;
            if (te != null)
            {
                TextView? textView = e.OriginalSource as TextView;
                if (textView != null)
                {
                    // Mouse position plus scroll offset gives a point in document coordinates,
                    // which the visual-top lookups below expect.
                    Point pos = Mouse.GetPosition(textView) + textView.ScrollOffset;
                    double lineTop = pos.Y;
                    DocumentLine line = textView.GetDocumentLineByVisualTop(lineTop);
                    string lineText = te.Document.GetText(line);
                    if (!string.IsNullOrWhiteSpace(lineText))
                    {
                        var visualLine = textView.GetVisualLineFromVisualTop(pos.Y);
                        if (visualLine != null)
                        {
                            // The floor position gives the column of the character the pointer is
                            // over.
                            TextViewPosition posFlr = visualLine.GetTextViewPositionFloor(pos, true);
                            TextViewPosition? posCei = visualLine.GetTextViewPosition(pos, true);
                            var offset = posFlr.VisualColumn;
                            // The tip is asked for only when that column lies on an actual
                            // character: for the line "abc" columns 0 to 2 qualify, while column 3
                            // and beyond, past the end of the text, do not.
                            if (offset <= lineText.Length - 1)
                            {
                                // Uses the SI level selected in the main window, or 0 when no main
                                // window is found.
                                int SILevel = 0;
                                MainWindow? mainWindow = this.GetMainWindow();
                                if (mainWindow != null)
                                {
                                    SILevel = mainWindow.SelectedSILevel;
                                }
                                // The line text and column go to the APL side, which returns the
                                // tip text or null; on null no popup opens.
                                string valueTip = this.APLISessToApl.ValueTip(lineText, offset, SILevel, 1000);
                                if (valueTip != null)
                                {
                                    // The tip is split on CRLF, and its first two parts fill the
                                    // popup's two text runs.
                                    var lines = valueTip.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                    this.runValueTipLine0.Text = lines[0];
                                    this.runValueTipLine1.Text = lines[1];
                                    this.popupValueTip.PlacementTarget = this;
                                    this.popupValueTip.IsOpen = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the tip and re-attaches the hover handler that removed itself when it fired.
        /// </summary>
        private void textEditorAPL_PreviewMouseHoverStopped(object sender, System.Windows.Input.MouseEventArgs e)
        {
            popupValueTip.IsOpen = false;
            textEditorAPL.PreviewMouseHover += textEditorAPL_PreviewMouseHover;
        }

        /// <summary>
        /// Any key press closes an open value tip. Enter is also consumed so it only dismisses the
        /// tip; every other key carries on to the editor.
        /// </summary>
        private void ucAeSessionHistoryRow_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (popupValueTip.IsOpen)
            {
                popupValueTip.IsOpen = false;
                if (e.Key == Key.Enter)
                {
                    e.Handled = true; // consume the Enter key and do nothing else
                }
            }
        }

        /// <summary>
        /// Right-button release moves the caret to the pointer and then makes the enclosing grid
        /// row the only selected row. Whether the event counts as handled depends on
        /// MoveCaretToMousePosition's result.
        /// </summary>
        private void textEditorAPL_PreviewMouseRightButtonUp(object sender, 
              System.Windows.Input.MouseButtonEventArgs e)
        {
            TextEditor? te = sender as TextEditor;
            if (te != null)
            {
                e.Handled = MainWindow.MoveCaretToMousePosition(te);
                DataGrid? dg = VTreeTools.FindUpVisualTree<DataGrid>(te);
                if (dg != null)
                {
                    DataGridRow? dgr = VTreeTools.FindUpVisualTree<DataGridRow>(te);
                    if (dgr != null)
                    {
                        dg.SelectedItems.Clear();
                        dg.SelectedIndex = dgr.GetIndex();
                    }
                }
            }
        }

        /// <summary>
        /// Right-button press clears every selected item and cell in the enclosing grid and resets
        /// the index to -1 before selecting the row that holds this editor. Invoke runs the work
        /// synchronously on the UI thread this handler is already on.
        /// </summary>
        private void textEditorAPL_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextEditor? te = sender as TextEditor;
            if (te != null)
            {
                DataGrid? dg = VTreeTools.FindUpVisualTree<DataGrid>(te);
                if (dg != null)
                {
                    base.Dispatcher.Invoke(new Action(() => { dg.SelectedItems.Clear();
                        dg.SelectedCells.Clear();
                        dg.SelectedIndex = -1;
                        DataGridRow? dgr = VTreeTools.FindUpVisualTree<DataGridRow>(te);
                        if (dgr != null)
                            dg.SelectedIndex = dgr.GetIndex();
                    }));
                }

            }
        }

        // UCPrintCommand
        private static RoutedCommand _ucPrintCommand = new RoutedCommand
            ("UCPrintCommand", typeof(UCAeSessionHistoryRow),
                new InputGestureCollection() { new KeyGesture(Key.P, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+P; printing is done by the main window.
        /// </summary>
        public static RoutedCommand UCPrintCommand => _ucPrintCommand;

        private void UCPrintCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCPrintCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow? mainWindow = this.GetMainWindow();
            mainWindow?.PrintCmd();
        }

        /// <summary>
        /// Offers each key to the main window's user-tool shortcuts first; when one matches, the
        /// key is marked handled and the editor never sees it.
        /// </summary>
        private void TextEditorAPL_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            MainWindow? mainWindow = this.GetMainWindow();
            if(mainWindow != null)
            {
                e.Handled = mainWindow.ExecuteAplUserToolUponShortCut(sender, e);
                if (e.Handled)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// A left or right double-click opens the object named at the caret only if the main
        /// window's editor options enable it for that button; otherwise the event passes through to
        /// the editor's own double-click handling.
        /// </summary>
        private void TextEditorAPL_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MainWindow? mainWindow = this.GetMainWindow();
            if (mainWindow != null)
            {
                if (e.ChangedButton == MouseButton.Left &&
                    mainWindow.aplEditorOptions.MouseDoubleClickLeftOpensObjectNamedAtCaret)
                    e.Handled = mainWindow.OpenObjectNamedAtCaretProcess(this.textEditorAPL.TextArea);
                if (e.ChangedButton == MouseButton.Right &&
                    mainWindow.aplEditorOptions.MouseDoubleClickRightOpensObjectNamedAtCaret)
                    e.Handled = mainWindow.OpenObjectNamedAtCaretProcess(this.textEditorAPL.TextArea);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // The CallerMemberName attribute that is applied to the optional propertyName
        // parameter causes the property name of the caller to be substituted as an argument.
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        // UCFindCommand
        private static RoutedCommand _ucFindCommand = new RoutedCommand
            ("UCFindCommand", typeof(UCAeSessionHistoryRow),
                new InputGestureCollection() { new KeyGesture(Key.F, ModifierKeys.Control) });
        /// <summary>
        /// Ctrl+F; the handler opens the mini find control found below this row.
        /// </summary>
        public static RoutedCommand UCFindCommand => _ucFindCommand;

        private void UCFindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The search is run by the first UcMiniFindRepl below the row; if none exists the command
        /// does nothing.
        /// </summary>
        private void UCFindCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UCAeSessionHistoryRow? ucAeSessionHistoryRow = sender as UCAeSessionHistoryRow;
            if (ucAeSessionHistoryRow != null)
            {
                UcMiniFindRepl? ur = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(ucAeSessionHistoryRow);
                if (ur != null) ur.FindCmd(null, false);
            }
        }

        // UCFindNextCommand
        private static RoutedCommand _ucFindNextCommand = new RoutedCommand
            ("UCFindNextCommand", typeof(UCAeSessionHistoryRow),
                new InputGestureCollection() { new KeyGesture(Key.F3) });

        /// <summary>
        /// F3 runs find-next in the row's mini find control.
        /// </summary>
        public static RoutedCommand UCFindNextCommand => _ucFindNextCommand;

        private void UCFindNextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCFindNextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UCAeSessionHistoryRow? ucAeSessionHistoryRow = sender as UCAeSessionHistoryRow;
            if (ucAeSessionHistoryRow != null)
            {
                UcMiniFindRepl? ur = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(ucAeSessionHistoryRow);
                if (ur != null) ur.FindNextCmd(null);
            }
        }

        // UCFindPreviousCommand
        private static RoutedCommand _ucFindPreviousCommand = new RoutedCommand
            ("UCFindPreviousCommand", typeof(UCAeSessionHistoryRow),
                new InputGestureCollection() { new KeyGesture(Key.F3, ModifierKeys.Shift) });

        /// <summary>
        /// Shift+F3 runs find-previous in the same control.
        /// </summary>
        public static RoutedCommand UCFindPreviousCommand => _ucFindPreviousCommand;

        private void UCFindPreviousCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCFindPreviousCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UCAeSessionHistoryRow? ucAeSessionHistoryRow = sender as UCAeSessionHistoryRow;
            if (ucAeSessionHistoryRow != null)
            {
                UcMiniFindRepl? ur = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(ucAeSessionHistoryRow);
                if (ur != null) ur.FindPrevCmd();
            }
        }

        // UCFindTokenUnderCursorCommand
        private static RoutedCommand _ucFindTokenUnderCursorCommand = new RoutedCommand
            ("UCFindTokenUnderCursorCommand", typeof(UCAeSessionHistoryRow),
                new InputGestureCollection() { new KeyGesture(Key.F3, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+F3 searches forward for the token under the caret.
        /// </summary>
        public static RoutedCommand UCFindTokenUnderCursorCommand => _ucFindTokenUnderCursorCommand;

        private void UCFindTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Before the token search, the find control is given the main window's apl object; without
        /// a main window no search is made. The true argument marks the forward direction.
        /// </summary>
        private void UCFindTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UCAeSessionHistoryRow? ucAeSessionHistoryRow = sender as UCAeSessionHistoryRow;
            if (ucAeSessionHistoryRow != null)
            {
                UcMiniFindRepl? ur = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(ucAeSessionHistoryRow);
                if (ur != null)
                {

                    MainWindow? mainWindow = this.GetMainWindow();
                    if (mainWindow != null)
                    {
                        ur.apl = mainWindow.apl;
                        ur.FindNextTokenCmd(true);
                    }
                }
            }
        }

        // UCFindPriorTokenUnderCursorCommand
        private static RoutedCommand _ucFindPriorTokenUnderCursorCommand = new RoutedCommand
            ("UCFindPriorTokenUnderCursorCommand", typeof(UCAeSessionHistoryRow),
                new InputGestureCollection() { new KeyGesture(Key.F3, ModifierKeys.Control | ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+Shift+F3 searches backward; its handler differs from the forward one only in
        /// passing false.
        /// </summary>
        public static RoutedCommand UCFindPriorTokenUnderCursorCommand => _ucFindPriorTokenUnderCursorCommand;

        private void UCFindPriorTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCFindPriorTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UCAeSessionHistoryRow? ucAeSessionHistoryRow = sender as UCAeSessionHistoryRow;
            if (ucAeSessionHistoryRow != null)
            {
                UcMiniFindRepl? ur = VTreeTools.FindDownVisualTree<UcMiniFindRepl>(ucAeSessionHistoryRow);
                if (ur != null)
                {
                    MainWindow? mainWindow = this.GetMainWindow();
                    if (mainWindow != null)
                    {
                        ur.apl = mainWindow.apl;
                        ur.FindNextTokenCmd(false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every load, not only the first, so everything in it must tolerate repeats. The
        /// editor options, colours, colorizer, text, scale binding and event hookups are applied
        /// each time; the two command bindings are added only when commandBindingsAdded is still
        /// false.
        /// </summary>
        private void UcAeSessionHistoryRow_OnLoaded(object sender, RoutedEventArgs e)
        {

            // The inner grid binds to this control's own properties.
            this.gridUCAeSessionHistoryRow.DataContext = this;

            // Points the mini find control at this row's editor before the user can open it.
            UpdateUcMiniFindRepl();

            if ((UCAeSessionHistoryRow)sender != null)
            {

                // History rows are set up for display: no IME, whole-line cut and copy, no
                // hyperlinks, no text drag-and-drop, and tabs kept as tabs.
                textEditorAPL.Options.EnableImeSupport = false;
                textEditorAPL.Options.CutCopyWholeLine = true;
                textEditorAPL.Options.EnableEmailHyperlinks = false;
                textEditorAPL.Options.EnableHyperlinks = false;
                textEditorAPL.Options.EnableTextDragDrop = false;
                textEditorAPL.Options.ConvertTabsToSpaces = false;

                // A limit of zero keeps no undo history, so the text written below cannot be
                // undone.
                textEditorAPL.Document.UndoStack.SizeLimit = 0;

                // Same colour choice as the APLColorSet setter, repeated here because values set
                // through bindings never run that setter.
                if (APLColorSet.ColorInSession)
                {
                    textEditorAPL.Background = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionHistoryEntityBackgroundColor)
                        .ColorBackground;
                    textEditorAPL.TextArea.SelectionBrush = APLColorSet
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionSelectionHighligh).ColorBackground;
                    textEditorAPL.TextArea.SelectionForeground = APLColorSet
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionSelectionHighligh).ColorForeground;
                }
                else
                {
                    textEditorAPL.Background =
                        APLColorSet.GetAPLNoColorColorSet()
                            .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionHistoryEntityBackgroundColor)
                            .ColorBackground;
                    textEditorAPL.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet()
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionSelectionHighligh).ColorBackground;
                    textEditorAPL.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet()
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionSelectionHighligh).ColorForeground;
                }

                // A zero-width pen gives the selection no visible outline.
                textEditorAPL.TextArea.SelectionBorder = new System.Windows.Media.Pen(System.Windows.Media.Brushes.White, 0);

                // Clearing first leaves only the APL colorizer on the view and stops repeated
                // loads from stacking colorizers.
                textEditorAPL.TextArea.TextView.LineTransformers.Clear();

                // The colorizer receives SyntaxHighlightAplExpr as its per-line highlight callback
                // and ToggleErrorFlag as its error callback.
                AplDocColorizerTransformer = new AplDocumentColorizerTransformer( SyntaxHighlightAplExpr, ToggleErrorFlag, textEditorAPL.TextArea);
                textEditorAPL.TextArea.TextView.LineTransformers.Add(AplDocColorizerTransformer);

                // Appending a newline and then resetting the document replaces any text present
                // with the current APLText value; later changes arrive through the deferred
                // dispatcher callback.
                this.textEditorAPL.AppendText(Environment.NewLine);
                // The current APLText is written here so a row loaded again keeps its content.
                textEditorAPL.TextArea.Document.Text = this.APLText ?? string.Empty;

                // Added on every load, like the PreviewMouseWheel and caret handlers below.
                this.textEditorAPL.TextArea.GotKeyboardFocus +=
                    new System.Windows.Input.KeyboardFocusChangedEventHandler(TextArea_GotKeyboardFocus);

                // The line numbers take their foreground and background from the same
                // SessionLineNumberForeground spec.
                this.textEditorAPL.LineNumbersForeground = APLColorSet
                    .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionLineNumberForeground)
                    .ColorForeground;

                this.textEditorAPL.LineNumbersBackground = APLColorSet
                    .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SessionLineNumberForeground).ColorBackground;
                // Copies the session option for reverse-coloured statement numbers onto the text
                // view.
                this.textEditorAPL.TextArea.TextView.APL64ReverseColorLineNumber =
                    aplSessionOptions.DisplayReverseColorCurStmtNumsInSession;
            }

            // A single TwoWay binding to aplSessionOptions.ViewScale, passed through
            // MultiplicativeConverter with 0.01 as its parameter, drives both scale axes, so the
            // text always scales evenly.
            var binding = new Binding("ViewScale")
            {
                Source = aplSessionOptions,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new MultiplicativeConverter(),
                ConverterParameter = 0.01
            };

            // These starting factors are replaced as soon as the bindings below take effect.
            var scaleTransforms = new ScaleTransform()
            {
                ScaleX = 0.01,
                ScaleY = 0.01
            };

            BindingOperations.SetBinding(scaleTransforms, ScaleTransform.ScaleXProperty, binding);
            BindingOperations.SetBinding(scaleTransforms, ScaleTransform.ScaleYProperty, binding);

            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(scaleTransforms);
            // A layout transform, unlike a render transform, is part of measuring, so the row's
            // size follows the scale.
            textEditorAPL.TextArea.LayoutTransform = transformGroup;

            // Wheel events are handed on to the main window's wheel handler.
            this.PreviewMouseWheel += new MouseWheelEventHandler(UCAeSessionHistoryRow_PreviewMouseWheel);

            MainWindow? mainWindow = this.GetMainWindow();
            if (mainWindow != null)
            {
                // Caret movement in this editor is reported to the main window.
                textEditorAPL.TextArea.Caret.PositionChanged += new System.EventHandler(mainWindow.Caret_PositionChanged);
            }

            // A binding is added to this row once, on its first load; the handler works on the
            // sender it is given.
            if (!this.commandBindingsAdded)
            this.CommandBindings.Add(new CommandBinding(
                 UCAeSessionHistoryRow.UCOpenObjectCommand,
                 new ExecutedRoutedEventHandler(this.UCOpenObjectCommand_Executed),
                 new CanExecuteRoutedEventHandler(this.UCOpenObjectCommand_CanExecute)
            ));

            // Only ever turns line numbers off; a false value does not turn them back on.
            if(this.ForceNoLineNos)
            {
                this.textEditorAPL.ShowLineNumbers = false;
            }

            // The same applies here: the StepToNextLineCommand binding is added once per row.
            if (!this.commandBindingsAdded)
                this.BindCommands();
            // Set after both checks so the first load adds both bindings and later loads add
            // neither.
            this.commandBindingsAdded = true;
        }

        /// <summary>
        /// Adds the Shift+F10 binding to this row; OnLoaded calls it only when commandBindingsAdded
        /// is still false.
        /// </summary>
        private void BindCommands()
        {
            /* 
             * Bind StepToNextLineCommand
            */
            this.CommandBindings.Add(new CommandBinding(
                 UCAeSessionHistoryRow.StepToNextLineCommand,
                 new ExecutedRoutedEventHandler(StepToNextLineCommand_Executed),
                 new CanExecuteRoutedEventHandler(StepToNextLineCommand_CanExecute)
            ));


        }

        /// <summary>
        /// When focus enters a row whose mini find control is visible, that control is re-pointed
        /// at this row. The shared find options then follow whichever history row was focused last.
        /// </summary>
        private void ucAeSessionHistoryRow_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var uca = sender as UCAeSessionHistoryRow;
            if (uca != null)
            {
                if (uca.IsKeyboardFocusWithin)
                    if (this.ucMiniFindRepl_SessionHistoryRow.Visibility == System.Windows.Visibility.Visible) this.UpdateUcMiniFindRepl();
            }
        }

        /// <summary>
        /// Fills in the mini find control's links: the main window, colours, session options, this
        /// row as its source, and this row's editor tagged "History".
        /// </summary>
        private void UpdateUcMiniFindRepl()
        {
            this.ucMiniFindRepl_SessionHistoryRow.mainWindow = this.GetMainWindow();
            this.ucMiniFindRepl_SessionHistoryRow.ProductName = MainWindow.ProductName;
            this.ucMiniFindRepl_SessionHistoryRow.APLColorSet = this.APLColorSet;
            this.ucMiniFindRepl_SessionHistoryRow.aplSessionOptions = this.aplSessionOptions;
            this.ucMiniFindRepl_SessionHistoryRow.userControlSource = this;
            this.ucMiniFindRepl_SessionHistoryRow.TextEditorKVP = new KeyValuePair<TextEditor, string>(this.textEditorAPL, "History");
            // The find options come from the main window, so FindTextEditor is set on an object
            // shared outside this row and now targets this row's editor.
            this.ucMiniFindRepl_SessionHistoryRow.aplFindOptions = this.GetMainWindow()?.aplFindOptions;
            this.ucMiniFindRepl_SessionHistoryRow.aplFindOptions.FindTextEditor = ucMiniFindRepl_SessionHistoryRow.TextEditorKVP;

            // History rows offer find only; the replace section is collapsed and hidden.
            this.ucMiniFindRepl_SessionHistoryRow.expanderReplace.IsExpanded = false;
            this.ucMiniFindRepl_SessionHistoryRow.expanderReplace.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Tells the main window which text area most recently had keyboard focus.
        /// </summary>
        private void TextArea_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            ICSharpCode.AvalonEdit.Editing.TextArea? textArea = sender as ICSharpCode.AvalonEdit.Editing.TextArea;
            if (textArea != null)
            {
                TextEditor textEditor = VTreeTools.FindUpVisualTree<TextEditor>(textArea);
                MainWindow? mainWindow = this.GetMainWindow();
                mainWindow?.UpdateMostRecentKbdFocusedTextArea(textArea);
            }
        }

        /// <summary>
        /// Collapses the text selection in each TextEditor across the grid's rows.
        /// ContainerFromItem returns null for rows without a container, so those rows are skipped.
        /// A null grid returns at once; the ref parameter is never reassigned.
        /// </summary>
        private void UnSelectAllTextEditorSelections(ref DataGrid? dg)
        {
            if (dg == null) return;
            foreach (object dataGridRow in dg.Items)
            {
                DataGridRow? dgr = dg.ItemContainerGenerator.ContainerFromItem(dataGridRow) as DataGridRow;
                if (dgr != null)
                {
                    TextEditor te = VTreeTools.FindDownVisualTree<TextEditor>(dgr);
                    if (te != null)
                    {
                        te.SelectionLength = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to the main window's wheel handler; without a main window the wheel acts
        /// normally.
        /// </summary>
        private void UCAeSessionHistoryRow_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MainWindow? mainWindow = this.GetMainWindow();
            mainWindow?.MainWindow_PreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// A plain left click makes the clicked row the only selection and clears editor selections
        /// in the grids involved. With Ctrl held none of this runs, so the grid's usual
        /// multi-select stays in force.
        /// </summary>
        private void textEditorAPL_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var te = sender as TextEditor;
            if (te != null && !Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                var dgr = VTreeTools.FindUpVisualTree<DataGridRow>(te);

                DataGrid? dg = VTreeTools.FindUpVisualTree<DataGrid>(dgr);
                if (dg != null)
                {
                    // For these grid names the grid is flat: clear every editor selection and
                    // every grid selection, then select the clicked row's item.
                    if (dg.Name == "dgInLine" || dg.Name == "dgMasterDetailSeparatedA" ||
                        dg.Name == "dgMasterDetailSeparatedB")
                    {
                        this.UnSelectAllTextEditorSelections(ref dg);
                        dg.SelectedItems.Clear();
                        dg.SelectedCells.Clear();
                        dg.SelectedItem = dgr.Item;
                    }
                    else if (dg.Name == "dgMasterDetail")
                    {
                        // The master grid holds result rows inside each row's details grid, so
                        // every master item that has results has its nested grid cleared as well.
                        for (int i = 0; i < dg.Items.Count; i++)
                        {
                            AplStmtMasterDetail? aplMaster = dg.Items[i] as AplStmtMasterDetail;
                            if (aplMaster.AplStmtTypeResultColl.Count > 0)
                            {
                                DataGridRow? row = dg.ItemContainerGenerator.ContainerFromItem(dg.Items[i]) as DataGridRow;
                                // A virtualized row has no container; layout is forced and the
                                // item scrolled into view so one is created and fetched by index.
                                if (row == null)
                                {
                                    dg.UpdateLayout();
                                    dg.ScrollIntoView(dg.Items[i]);
                                    row = dg.ItemContainerGenerator.ContainerFromIndex(i) as DataGridRow;
                                }
                                if (row != null)
                                {
                                    DataGridDetailsPresenter d =
                                        VTreeTools.FindDownVisualTree<DataGridDetailsPresenter>(row);
                                    // If the details presenter is not in the visual tree yet,
                                    // applying the row template builds it and the search is
                                    // repeated.
                                    if (d == null)
                                    {
                                        row.ApplyTemplate();
                                        d = VTreeTools.FindDownVisualTree<DataGridDetailsPresenter>(row);
                                    }
                                    if (d != null)
                                    {
                                        // The details grid is found by name inside the presenter's
                                        // content template.
                                        DataGrid? dgm =
                                            d.ContentTemplate.FindName("dgMasterDetailRowDetails",
                                                d) as DataGrid;
                                        this.UnSelectAllTextEditorSelections(ref dgm);
                                        dgm.SelectedItems.Clear();
                                        dgm.SelectedCells.Clear();
                                    }
                                }
                            }
                            
                        }

                        // After every details grid is cleared, the master grid's own editors and
                        // selection are cleared and the clicked row is selected.
                        this.UnSelectAllTextEditorSelections(ref dg);

                        dg.SelectedItems.Clear();
                        dg.SelectedCells.Clear();
                        dg.SelectedItem = dgr.Item;
                    }
                    
                    else if (dg.Name == "dgMasterDetailRowDetails")
                    {
                        // A click inside a details grid looks up the enclosing master grid and
                        // clears every details grid under it, including the one clicked.
                        DataGrid? dgmaster = VTreeTools.GetFrameworkElementParentByName<DataGrid>(dg, "dgMasterDetail");
                        if (dgmaster != null)
                        {
                            for (int im = 0; im < dgmaster.Items.Count; im++)
                            {
                                AplStmtMasterDetail? aplMaster = dgmaster.Items[im] as AplStmtMasterDetail;
                                if (aplMaster.AplStmtTypeResultColl.Count > 0)
                                {
                                    DataGridRow?
                                        rowMstr = dgmaster.ItemContainerGenerator.ContainerFromItem(dgmaster.Items[im]) as
                                            DataGridRow;
                                    if (rowMstr == null)
                                    {
                                        dgmaster.UpdateLayout();
                                        dgmaster.ScrollIntoView(dgmaster.Items[im]);
                                        rowMstr = dgmaster.ItemContainerGenerator.ContainerFromIndex(im) as DataGridRow;
                                    }
                                    if (rowMstr != null)
                                    {
                                        DataGridDetailsPresenter d =
                                            VTreeTools.FindDownVisualTree<DataGridDetailsPresenter>(rowMstr);
                                        if (d == null)
                                        {
                                            rowMstr.ApplyTemplate();
                                            d = VTreeTools.FindDownVisualTree<DataGridDetailsPresenter>(rowMstr);
                                        }
                                        if (d != null)
                                        {
                                            DataGrid? dgm = d.ContentTemplate.FindName("dgMasterDetailRowDetails", d) as DataGrid;
                                            this.UnSelectAllTextEditorSelections(ref dgm);
                                            dgm.SelectedItems.Clear();
                                            dgm.SelectedCells.Clear();
                                        }
                                    }
                                }
                            }

                            // The master grid's own editor selections are collapsed too, but its
                            // row selection is left as it was.
                            this.UnSelectAllTextEditorSelections(ref dgmaster);
                        }
                        // Finally the grid that was clicked is cleared and its clicked row alone
                        // is selected.
                        dg.SelectedItems.Clear();
                        dg.SelectedCells.Clear();

                        dg.SelectedItem = dgr.Item;

                    }
                }
            }
        }
    }
}
