/*
 * Hosts an editor for one APL workspace value, fetched by name or taken from an autosave. It shows
 * the value either as text in an AvalonEdit editor or as cells in a DataGrid, as the current
 * plane's TextView flag decides, and it writes the edited value back to the workspace. The value
 * being viewed is a chain of VEditPlane objects. NavInto installs a new plane, and Save, IsDirty
 * and GetCurrentEditedObject walk from the current plane outward through ParentPlane. UpdateView,
 * UpdateToolbar and the Selection and Text setters keep the visible editor, the toolbars and the
 * status path in step with the current plane. The ChangingSelection and ChangingText flags stop UI
 * events from echoing those updates back into the plane. Most command handlers either act on the
 * plane through EditActions or hand off to the main window through null-conditional calls.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using JetBrains.Annotations;
using Timer = System.Timers.Timer;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using AlbeTix.AplKeyboardTools;
using AlbeTix.Autosave;
using AlbeTix.CodeCompareUtils;
using AlbeTix.Common.Session;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using AlbeTix.WpfDataGridTools;
using AlbeTix.WpfVisualTreeTools;
using BrideTo.Core;
using BrideTo.Data;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using Xceed.Wpf.AvalonDock.Layout;

namespace AlbeTix.APL64WpfSession
{
    public partial class UCVEdit : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Gesture list for GoToSessionCommandLineCommand: a single Ctrl+T gesture, built with the
        /// MultiKeyGesture helper from a one-key list plus the Control modifier and a display
        /// string.
        /// </summary>
        private static InputGestureCollection GoToSessionCommandLineCommandIGC = new InputGestureCollection()
        {
            new MultiKeyGesture.MultiKeyGesture(new List<Key>()
                {Key.T}, ModifierKeys.Control, "Ctrl+T"),
        };

        /// <summary>
        /// Backing field for GoToSessionCommandLineCommand. Its Executed handler on this control
        /// forwards to the main window's VarEditor_CtrlT.
        /// </summary>
        private static RoutedCommand _GoToSessionCommandLineCommand = new RoutedCommand("GoToSessionCommandLineCommand",
            typeof(UcAplFnEditor), GoToSessionCommandLineCommandIGC);

        /// <summary>
        /// Shift+F10 command. Its Executed handler only sets Handled, so the gesture stops at this
        /// control and does not route further up the element tree.
        /// </summary>
        private static RoutedCommand _stepToNextLineCommand = new RoutedCommand("StepToNextLineCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] {new KeyGesture(Key.F10, ModifierKeys.Shift)}));

        /// <summary>
        /// Ctrl+Shift+O: opens the object whose name is at the text caret. The public
        /// OpenObjectNamedAtCaretCommand property returns this same instance, and BindCommands
        /// binds it.
        /// </summary>
        public static RoutedCommand _OpenObjectNamedAtCaretCommand = new RoutedCommand("OpenObjectNamedAtCaretCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] {new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift)}));

        private static RoutedCommand _InsertIdiomCommand = new RoutedCommand("InsertIdiomCommand",
            typeof(UCVEdit), new InputGestureCollection()
            {
                new KeyGesture(Key.I, ModifierKeys.Control, "Ctrl+I")
            });

        private static RoutedCommand _IdiomsManagerCommand = new RoutedCommand("IdiomsManagerCommand",
            typeof(UCVEdit), new InputGestureCollection()
            {
                new KeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+I")
            });

        /// <summary>
        /// Ctrl+Shift+L, with Ctrl+Shift+C and Ctrl+Shift+S in the next two fields, runs the
        /// workspace load, copy and save through the main window. Each handler passes its own error
        /// prefix and base name.
        /// </summary>
        private static RoutedCommand _loadWSCommand = new RoutedCommand("LoadWSCommand",
            typeof(UCVEdit), new InputGestureCollection()
            {
                new KeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift)
            });

        private static RoutedCommand _copyWSCommand = new RoutedCommand("CopyWSCommand",
            typeof(UCVEdit), new InputGestureCollection()
            {
                new KeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift)
            });

        private static RoutedCommand _saveWSCommand = new RoutedCommand("SaveWSCommand",
            typeof(UCVEdit), new InputGestureCollection()
            {
                new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift)
            });

        /// <summary>
        /// Find family of commands. Ctrl+F opens the find panel. F3 and Shift+F3 step to the next
        /// and previous match. Ctrl+F3 and Ctrl+Shift+F3 search for the token under the caret,
        /// forward and backward. Ctrl+H opens replace and Ctrl+P prints.
        /// </summary>
        private static RoutedCommand _ucFindCommand = new RoutedCommand("UCFindCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] {new KeyGesture(Key.F, ModifierKeys.Control)}));

        private static RoutedCommand _ucFindNextCommand = new RoutedCommand("UCFindNextCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] {new KeyGesture(Key.F3, ModifierKeys.None) }));

        private static RoutedCommand _ucFindPreviousCommand = new RoutedCommand("UCFindPreviousCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.F3, ModifierKeys.Shift) }));

        private static RoutedCommand _ucFindTokenUnderCursorCommand = new RoutedCommand("UCFindTokenUnderCursorCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.F3, ModifierKeys.Control)}));

        private static RoutedCommand _ucFindPriorTokenUnderCursorCommand = new RoutedCommand("UCFindPriorTokenUnderCursorCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.F3, ModifierKeys.Shift | ModifierKeys.Control) }));

        private static RoutedCommand _ucReplaceCommand = new RoutedCommand("UCRreplaceCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.H, ModifierKeys.Control) }));

        private static RoutedCommand _ucPrintCommand = new RoutedCommand("UCPrintCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.P, ModifierKeys.Control) }));

        /// <summary>
        /// Window-state record passed into the variable-name dialog and replaced by the dialog's
        /// copy when it closes; see EditVarName.
        /// </summary>
        public WinStates winStates { get; set; } = new WinStates();
        /// <summary>
        /// Toolbar tray layout that Loaded hands to MainWindow.ApplyToolBarTraysInfo, together with
        /// the ToolBarTrays found among this control's logical children.
        /// </summary>
        private ToolBarTraysInfoForAPL64 _toolBarTraysInfoForAPL64 = new ToolBarTraysInfoForAPL64();

        /// <summary>
        /// Public setting that nothing in this control reads.
        /// </summary>
        public string CloseAction { get; set; } = string.Empty;

        /// <summary>
        /// Colour set for the grid and the text editor; it defaults to a new AplColorSet. The
        /// brushes are applied only inside the APLColorSet CLR setter, so only an assignment
        /// through that property repaints them.
        /// </summary>
        public static readonly DependencyProperty APLColorSetProperty = DependencyProperty.Register(
            "APLColorSet", typeof(AplColorSet), typeof(UCVEdit), new PropertyMetadata(new AplColorSet()));

        /// <summary>
        /// Name of the workspace variable being edited. It is used to fetch the value, as the save
        /// target, in the save-as-text file name and in the status bar text.
        /// </summary>
        public static readonly DependencyProperty ObjectNameProperty = DependencyProperty.Register(
            "ObjectName", typeof(string), typeof(UCVEdit), new PropertyMetadata(null));

        /// <summary>
        /// Selection of the current plane, stored as a dependency property for XAML bindings. The
        /// CLR setter also pushes the selection into the visible editor and refreshes the toolbars.
        /// </summary>
        public static readonly DependencyProperty SelectionProperty = DependencyProperty.Register(
            "Selection", typeof(VEditSelection), typeof(UCVEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(UCVEdit), new PropertyMetadata(null));

        /// <summary>
        /// Registered transpose flag. The CLR Transpose property below keeps its own field instead
        /// of using this property.
        /// </summary>
        public static readonly DependencyProperty TransposeProperty = DependencyProperty.Register(
            "Transpose", typeof(bool), typeof(UCVEdit), new PropertyMetadata(false));

        /// <summary>
        /// Toolbar captions. ArrayBarCaption switches between "Array (" and "Array ⍉ (" as
        /// Transpose changes. The " ? " and "[ ? ; ? ]" defaults stay until UpdateToolbar,
        /// UpdateCurrCell or a grid selection replaces them.
        /// </summary>
        public static readonly DependencyProperty ArrayBarCaptionProperty = DependencyProperty.Register(
            "ArrayBarCaption", typeof(string), typeof(UCVEdit), new PropertyMetadata("Array ("));

        public static readonly DependencyProperty ArrayTypeCaptionProperty = DependencyProperty.Register(
            "ArrayTypeCaption", typeof(string), typeof(UCVEdit), new PropertyMetadata(" ? "));

        public static readonly DependencyProperty ArrayViewPlaneCaptionProperty = DependencyProperty.Register(
            "ArrayViewPlaneCaption", typeof(string), typeof(UCVEdit), new PropertyMetadata(null));

        public static readonly DependencyProperty CellSelectCaptionProperty = DependencyProperty.Register(
            "CellSelectCaption", typeof(string), typeof(UCVEdit), new PropertyMetadata("[ ? ; ? ]"));

        public static readonly DependencyProperty CellTypeCaptionProperty = DependencyProperty.Register(
            "CellTypeCaption", typeof(string), typeof(UCVEdit), new PropertyMetadata(" ? "));

        /// <summary>
        /// Enable flags for the nav-into and nav-back buttons. UpdateToolbar recomputes both each
        /// time it runs.
        /// </summary>
        public static readonly DependencyProperty CanNavIntoProperty = DependencyProperty.Register(
            "CanNavInto", typeof(bool), typeof(UCVEdit), new PropertyMetadata(true));

        public static readonly DependencyProperty CanNavBackProperty = DependencyProperty.Register(
            "CanNavBack", typeof(bool), typeof(UCVEdit), new PropertyMetadata(false));

        /// <summary>
        /// Position text shown on the status bar, such as "[2;3]" followed by the plane's drill
        /// path. Its CLR setter also forwards the text to the main window.
        /// </summary>
        public static readonly DependencyProperty StatusPathProperty = DependencyProperty.Register(
            "StatusPath", typeof(string), typeof(UCVEdit), new PropertyMetadata(null));

        /// <summary>
        /// RoutedCommand owned by UCVEdit, used for the grid edit commands and for the save and
        /// quit commands. The three constructors take no gesture, a single KeyGesture, or a
        /// ready-made gesture collection.
        /// </summary>
        public class GridCommand : RoutedCommand
        {
            public GridCommand(string name) : base(name, typeof(UCVEdit))
            {
            }

            /// <summary>
            /// The single gesture is put in an array, that array fills an inner collection, and the
            /// outer collection is built from the inner one, so the command ends up with exactly
            /// that one gesture.
            /// </summary>
            public GridCommand(string name, KeyGesture keyGesture) : base(name, typeof(UCVEdit),
                new InputGestureCollection(new InputGestureCollection(new InputGesture[] {keyGesture})))
            {
            }


            public GridCommand(string name, InputGestureCollection inputGestures) : base(name, typeof(UCVEdit),
                inputGestures)
            {
            }
        }

        /// <summary>
        /// The row and column insert and delete commands have no key gestures. Their handlers, in
        /// the VarEdMenu region, each open WinVEditInsert with a row-or-column flag and a mode.
        /// </summary>
        public static UCVEdit.GridCommand InsertRowAboveCommand { get; } =
            new UCVEdit.GridCommand("InsertRowAboveCommand");

        public static UCVEdit.GridCommand InsertRowBelowCommand { get; } =
            new UCVEdit.GridCommand("InsertRowBelowCommand");

        public static UCVEdit.GridCommand InsertColLeftCommand { get; } =
            new UCVEdit.GridCommand("InsertColLeftCommand");

        public static UCVEdit.GridCommand InsertColRightCommand { get; } =
            new UCVEdit.GridCommand("InsertColRightCommand");

        public static UCVEdit.GridCommand DeleteRowsCommand { get; } = new UCVEdit.GridCommand("DeleteRowsCommand");

        public static UCVEdit.GridCommand DeleteColsCommand { get; } = new UCVEdit.GridCommand("DeleteColsCommand");

        /// <summary>
        /// Chooses how QuitCommand closes the editor. When true it closes the enclosing
        /// WinEditVarModal window; when false it closes this control's pane in the docking manager.
        /// </summary>
        public bool IsModalEditor { get; set; }
        /// <summary>
        /// Interpreter handle. It supplies ⎕IO for axesIo, trailing-blank removal, token searches
        /// and the edit-saved event handlers. It must be set before Loaded runs whenever those
        /// paths are reached.
        /// </summary>
        internal Apl apl { get; set; }

        /// <summary>
        /// Session options. The setter raises PropertyChanged and then re-applies the tooltip
        /// behaviour for this control. Loaded also subscribes to this object's PropertyChanged so
        /// that the virtual-space and scroll-below settings stay live.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            get { return _aplSessionOptions; }
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged(nameof(aplSessionOptions));
                ToolTipBehavior.SetToolTipBehavior(this, aplSessionOptions);
            }
        }

        /// <summary>
        /// Find options passed to the mini find/replace panel. UpdateUcMiniFindRepl points their
        /// FindTextEditor at this control's text editor.
        /// </summary>
        public AplFindOptions aplFindOptions
        {
            get { return _aplFindOptions; }
            set
            {
                _aplFindOptions = value;
                OnPropertyChanged(nameof(aplFindOptions));
            }
        }

        /// <summary>
        /// Editor options. Loaded reads the row-number origin and the reverse-colour setting from
        /// them, and key and mouse handlers read them as each event happens.
        /// </summary>
        public AplEditorOptions aplEditorOptions
        {
            get { return _aplEditorOptions; }
            set
            {
                _aplEditorOptions = value;
                OnPropertyChanged(nameof(aplEditorOptions));
            }
        }

        public ToolBarTraysInfoForAPL64 toolBarTraysInfoForAPL64
        {
            get { return _toolBarTraysInfoForAPL64; }
            set
            {
                _toolBarTraysInfoForAPL64 = value;
                OnPropertyChanged(nameof(toolBarTraysInfoForAPL64));
            }
        }

        /// <summary>
        /// Interpreter system state. Loaded casts it to PortableAplSysState to read
        /// StripTrailingBlanks, so it must be of that type by then.
        /// </summary>
        public AplSysState aplSysState
        {
            get { return _aplSysState; }
            set
            {
                _aplSysState = value;
                OnPropertyChanged(nameof(aplSysState));
            }
        }

        /// <summary>
        /// Alias for the DataGrid element declared in XAML. Setting it replaces that field and
        /// raises PropertyChanged.
        /// </summary>
        public DataGrid APLDataGrid
        {
            get { return this.DataGrid; }
            set { DataGrid = value; OnPropertyChanged(nameof(APLDataGrid)); }
        }

        private AplSessionOptions _aplSessionOptions;
        private AplFindOptions _aplFindOptions;
        private AplEditorOptions _aplEditorOptions;
        private AplSysState _aplSysState;

        /// <summary>
        /// Name the variable was last saved under. Save compares it with ObjectName to decide
        /// whether to ask before overwriting, and sets it to ObjectName after a successful save.
        /// </summary>
        private string _PriorVarName;

        public string PriorVarName
        {
            get { return _PriorVarName; }
            set
            {
                _PriorVarName = value;
                OnPropertyChanged(nameof(PriorVarName));
            }
        }

        /// <summary>
        /// Alias for the XAML aeTextEditor element, used by focus handling and the key handlers.
        /// </summary>
        public ICSharpCode.AvalonEdit.TextEditor APLTextEditor
        {
            get { return aeTextEditor; }
            set { aeTextEditor = value; OnPropertyChanged(nameof(APLTextEditor)); }
        }

        public string XLK { get; set; }

        /// <summary>
        /// Autosave timer. Loaded creates it only when editorAutosaveOptions.IsActive is true;
        /// otherwise it stays null.
        /// </summary>
        public Timer editorAutosaveTimer;

        private EditorAutosaveOptions _editorAutosaveOptions;

        public EditorAutosaveOptions editorAutosaveOptions
        {
            get { return _editorAutosaveOptions; }
            set
            {
                _editorAutosaveOptions = value;
                OnPropertyChanged(nameof(editorAutosaveOptions));
            }
        }

        /// <summary>
        /// When isAutosavedObject is set before Loaded runs, the editor works on autosavedAval
        /// instead of fetching ObjectName from the workspace.
        /// </summary>
        public bool isAutosavedObject = false;
        public Aval autosavedAval = null;

        /// <summary>
        /// Index origin added to every row and column number the user sees: status path, cell
        /// captions, row headers and the text editor's own numbering. Loaded chooses 0, 1 or the
        /// interpreter's ⎕IO.
        /// </summary>
        public int axesIo;

        //For APL64
        private bool _CanSaveAsTextFile;

        /// <summary>
        /// Whether the value may be written out as a text file. Loaded sets it from the value's
        /// shape, and PropertyChanged lets the XAML enable or disable the save-as-text button.
        /// </summary>
        public bool CanSaveAsTextFile
        {
            get { return _CanSaveAsTextFile; }
            set
            {
                _CanSaveAsTextFile = value;
                OnPropertyChanged(nameof(CanSaveAsTextFile));
            }
        }

        /// <summary>
        /// DeleteTrailingSpacesDone makes the trailing-blank strip happen once per control.
        /// ChangingSelection and ChangingText are raised while code, rather than the user, changes
        /// the selection or text, so that the change handlers do not feed it back into the plane.
        /// </summary>
        private bool DeleteTrailingSpacesDone;
        private bool isObjectText;
        private Aval aval;
        private bool ChangingSelection;
        private bool ChangingText;
        private bool _transpose;

        public UCVEdit()
        {
        }

        /// <summary>
        /// InitializeComponent must run first so the XAML elements exist. CellEditor and
        /// EditActions both receive this control and are read-only afterwards.
        /// </summary>
        public UCVEdit(ISessToApl sessToApl, string objectName)
        {
            InitializeComponent();
            SessToApl = sessToApl;
            ObjectName = objectName;
            CellEditor = new VEditCellEditor(this);
            EditActions = new VEditActions(this);
        }

        /// <summary>
        /// One-time setup when the control first loads. It requires aplEditorOptions,
        /// aplSessionOptions, aplSysState, editorAutosaveOptions and either SessToApl or
        /// autosavedAval to be assigned, because each is dereferenced without a null check. It
        /// loads the value, configures AvalonEdit, installs the first plane, then wires focus,
        /// commands, zoom and toolbars.
        /// </summary>
        private void ucVEdit_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-parented, for example when a docked
            // pane moves. Unsubscribing first keeps the timer, the handlers and the plane from
            // being created twice.
            this.Loaded -= ucVEdit_Loaded;

            this.APLTextEditor.TextArea.TextView.APL64ReverseColorLineNumber =
                aplEditorOptions.DisplayReverseColorCurRowNumsInVariableEditor;

            dockPanelMain.DataContext = this; //UCVEdit.xaml pull
            // Chooses the displayed index origin. The CurrentQuadIO option follows the
            // interpreter, the Zero option gives 0, and any other option gives 1. Example: with
            // the Zero option, the first row is shown as 0 whatever ⎕IO is.
            this.axesIo = aplEditorOptions.VarEdRowNumsIndexOriginOpt == AplEditorOptions.VarEdRowNumsIndexOriginOpts.CurrentQuadIO
                ? apl.QuadIO
                : aplEditorOptions.VarEdRowNumsIndexOriginOpt == AplEditorOptions.VarEdRowNumsIndexOriginOpts.Zero
                    ? 0
                    : 1;

            ToolTipBehavior.ResetToolTipBehavior(this);

            UpdateUcMiniFindRepl();

            mainWindow = this.GetMainWindow();

            if (editorAutosaveOptions.IsActive)
            {
                // Frequency counts minutes, because 60000 ms is one minute. For example, a
                // Frequency of 5 gives a 300000 ms interval. AutoReset makes the timer fire every
                // period until it is disabled.
                editorAutosaveTimer = new Timer(60000 * editorAutosaveOptions.Frequency);
                editorAutosaveTimer.Elapsed += EditorAutosaveTimer_Elapsed;
                editorAutosaveTimer.AutoReset = true;
                editorAutosaveTimer.Enabled = true;
            }

            // An autosaved value takes priority. Otherwise the value is fetched by ObjectName
            // through SessToApl.
            if (this.isAutosavedObject)
            {
                aval = this.autosavedAval;
            }
            else
            {
                aval = SessToApl.GetVar(ObjectName); //This is the ".Get" to be used in most places.
            }

            // A name with no value, or an autosave without a value, is edited as an empty
            // character vector instead of failing.
            if (aval == null)
            {
                aval = Aval.MakeChars("");
            }

            // True for the four character types: String, Ucs, Zc and Char.
            isObjectText = aval.Type == DT.String || aval.Type == DT.Ucs || aval.Type == DT.Zc ||
                           aval.Type == DT.Char;

            // Only simple arrays of rank 0 to 2 can be saved as text. For example, a 3×4 character
            // matrix allows it, while a nested vector or a 2×3×4 array does not.
            this.CanSaveAsTextFile = !aval.IsSimple || (aval.Rank > 2) ? false : true;

            // Selection changes keep the plane's selection and the status path current. Gaining
            // focus updates the main window's most recent text area and the line-number colouring.
            // axesIo is given to both the editor and its text area for their own row and column
            // display.
            aeTextEditor.TextArea.SelectionChanged += TextArea_SelectionChanged;
            this.aeTextEditor.TextArea.GotKeyboardFocus += TextArea_GotKeyboardFocus;
            this.aeTextEditor.axesIo = axesIo;
            this.aeTextEditor.TextArea.axesIo = axesIo;

            aeTextEditor.Options.EnableImeSupport = false; //Reinstate after fonts problem fixed
            aeTextEditor.Options.EnableEmailHyperlinks = false;
            aeTextEditor.Options.EnableHyperlinks = false; //No browser please
            // When CopyCutUnselectedCurrentText is set, AvalonEdit's CutCopyWholeLine makes cut
            // and copy with no selection act on the whole current line.
            aeTextEditor.Options.CutCopyWholeLine = this.CopyCutUnselectedCurrentText;
            aeTextEditor.Options.EnableTextDragDrop = true;
            aeTextEditor.Options.ConvertTabsToSpaces = false;
            aeTextEditor.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
            aeTextEditor.Options.AllowScrollBelowDocument = aplSessionOptions.AllowScrollBelowText;

            // Keeps two editor settings in step with later changes to the session options. The
            // handler checks the property name, so other option changes leave the editor alone.
            aplSessionOptions.PropertyChanged += (o, args) =>
            {
                if (args.PropertyName == nameof(aplSessionOptions.EnableVirtualSpaceInTextEditor))
                {
                    aeTextEditor.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
                }

                if (args.PropertyName == nameof(aplSessionOptions.AllowScrollBelowText))
                {
                    APLTextEditor.Options.AllowScrollBelowDocument = aplSessionOptions.AllowScrollBelowText;
                }
            };


            bool deleteTrailingBlanks = false;
            // Trailing blanks are stripped only when StripTrailingBlanks is set, this control has
            // not stripped before, and the value is a simple matrix of type Zc or Char. Quad.DTB
            // then replaces aval before the plane is built.
            if (((PortableAplSysState)aplSysState).StripTrailingBlanks && !this.DeleteTrailingSpacesDone && aval.IsSimple && aval.Rank == 2)
            {
                if (aval.Type == DT.Zc || aval.Type == DT.Char)
                {
                    aval = Quad.DTB(apl, null, aval);
                    this.DeleteTrailingSpacesDone = true;
                    deleteTrailingBlanks = true;
                }
            }
            // The grid is hidden, and NavInto creates the first plane, whose UpdateView reveals
            // either the text editor or the grid.
            this.DataGrid.Visibility = Visibility.Collapsed;
            NavInto(aval);               
            
            // The plane has to exist before it can be marked dirty. Marking it dirty makes the
            // stripped matrix count as an unsaved change, so IsDirty reports it and Save will
            // write it.
            if (deleteTrailingBlanks)
            {
                this.GridPlane.IsDirty = true;
            }

            // Focus is set later at ContextIdle priority. The command bindings are added only
            // after the first plane exists.
            SetFocusOnEditedData();
            BindCommands();

            // Two-way binding from the session's ViewScale to the text area's scale. The converter
            // parameter 0.01 turns the percentage into a scale factor.
            var _editorFontSizeBinding = new Binding
            {
                Path = new PropertyPath("ViewScale"),
                Source = this.aplSessionOptions,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new MultiplicativeConverter(),
                ConverterParameter = 0.01, //so font range is 1% to 1000% as opposed to 100-100,000%
            };

            // The initial 0.01 values are overwritten as soon as the bindings below attach to
            // ScaleX and ScaleY. One transform drives both axes, so the text always scales
            // uniformly.
            var _editorFontSizeScaleTransform = new ScaleTransform();
            _editorFontSizeScaleTransform.ScaleX = 0.01;
            _editorFontSizeScaleTransform.ScaleY = 0.01;
            BindingOperations.SetBinding(_editorFontSizeScaleTransform, ScaleTransform.ScaleXProperty,
                _editorFontSizeBinding);
            BindingOperations.SetBinding(_editorFontSizeScaleTransform, ScaleTransform.ScaleYProperty,
                _editorFontSizeBinding);

            var wantedGroupTransform = new TransformGroup();
            wantedGroupTransform.Children.Add(_editorFontSizeScaleTransform);
            // Applied as a LayoutTransform, so the text area is measured at the scaled size and
            // its scrollbars follow the zoom.
            this.aeTextEditor.TextArea.LayoutTransform = wantedGroupTransform;
            // Mouse-wheel previews go to the main window's wheel handler, which sees them before
            // the editor scrolls.
            this.PreviewMouseWheel += VarEdit_PreviewMouseWheel;

            // The main window lays out this control's toolbar trays from the saved tray info,
            // keyed by this control's Name. If no main window is found, the XAML default layout
            // stays.
            var childAplTbs = this.FindLogicalDependencyObjectChildren<ToolBarTray>().ToList();
            MainWindow mn = this.GetMainWindow();
            if (mn != null)
            {
                mn.ApplyToolBarTraysInfo(toolBarTraysInfoForAPL64, childAplTbs, this.Name);
            }


        }

        /// <summary>
        /// Runs on every autosave period. It asks the main window to autosave this editor's value
        /// and does nothing when no main window is found.
        /// </summary>
        private void EditorAutosaveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            MainWindow _mainWindow = this.GetMainWindow();
            if (_mainWindow != null)
            {
                _mainWindow.AutosaveVariable(this);
            }
        }

        /// <summary>
        /// Adds command bindings to this control's own CommandBindings. They take effect while
        /// keyboard focus is inside the control, because routed commands travel from the focused
        /// element up through its ancestors.
        /// </summary>
        private void BindCommands()
        {
            #region cmd bindings for UcAplFnEditor void RegisterClassCommandBinding(UcAplFnEditor UCAFE); used in MW.CB

            this.CommandBindings.Add(
                new CommandBinding(OpenObjectNamedAtCaretCommand, OpenObjectNamedAtCaretCommand_Executed,
                    OpenObjectNamedAtCaretCommand_CanExecute));
            this.CommandBindings.Add(
                new CommandBinding(InsertIdiomCommand, InsertIdiomCommand_Executed, InsertIdiomCommand_CanExecute));
            this.CommandBindings.Add(
                new CommandBinding(IdiomsManagerCommand, IdiomsManagerCommand_Executed, IdiomsManagerCommand_CanExecute));
            this.CommandBindings.Add(
                new CommandBinding(StepToNextLineCommand, StepToNextLineCommand_Executed,
                    StepToNextLineCommand_CanExecute));

            #endregion
        }

        public static RoutedCommand GoToSessionCommandLineCommand
        {
            get { return _GoToSessionCommandLineCommand; }
        }

        private void GoToSessionCommandLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Forwards Ctrl+T to the main window. Any exception is caught and dropped, so a failure
        /// there leaves the editor as it was.
        /// </summary>
        private void GoToSessionCommandLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                mainWindow?.VarEditor_CtrlT();
            }
            catch (Exception)
            {
            }
        }

        public static RoutedCommand StepToNextLineCommand
        {
            get { return _stepToNextLineCommand; }
        }

        private void StepToNextLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void StepToNextLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        public static RoutedCommand OpenObjectNamedAtCaretCommand
        {
            get { return _OpenObjectNamedAtCaretCommand; }
        }

        public void OpenObjectNamedAtCaretCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Hands the text area to the main window, which opens the object named at its caret.
        /// Nothing happens when no main window is found.
        /// </summary>
        public void OpenObjectNamedAtCaretCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mainWindow = this.GetMainWindow();                
            mainWindow?.OpenObjectNamedAtCaretProcess(this.aeTextEditor.TextArea);        
        }

        public static RoutedCommand InsertIdiomCommand
        {
            get { return _InsertIdiomCommand; }
        }

        private void InsertIdiomCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The main window inserts the chosen idiom into this editor's text area.
        /// </summary>
        private void InsertIdiomCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mainWindow = this.GetMainWindow();
            mainWindow?.InsertIdiomProcess(this.aeTextEditor.TextArea);
        }

        public static RoutedCommand IdiomsManagerCommand
        {
            get { return _IdiomsManagerCommand; }
        }

        private void IdiomsManagerCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void IdiomsManagerCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mainWindow = this.GetMainWindow();
            mainWindow?.IdiomsManagerProcess();
        }        

        /// <summary>
        /// Passes the editor's mouse-wheel preview to the main window, which handles it together
        /// with the zoom binding set up in Loaded.
        /// </summary>
        private void VarEdit_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MainWindow mainWindow = this.GetMainWindow();
            mainWindow?.MainWindow_PreviewMouseWheel(sender, e);
        }
        
        /// <summary>
        /// Registers this text area with the main window as the most recently focused one. When row
        /// numbers are shown and the reverse-colour option differs from the view's current flag,
        /// the flag is updated and only the caret's line is redrawn.
        /// </summary>
        private void TextArea_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            MainWindow mainWindow = this.GetMainWindow();
            mainWindow?.UpdateMostRecentKbdFocusedTextArea(sender as TextArea);

            //refresh the line numbers if needed
            if (this.aplEditorOptions.DisplayRowNumsInVariableEditor &&
                this.aplEditorOptions.DisplayReverseColorCurRowNumsInVariableEditor !=
                APLTextEditor.TextArea.TextView.APL64ReverseColorLineNumber)
            {
                APLTextEditor.TextArea.TextView.APL64ReverseColorLineNumber =
                    aplEditorOptions.DisplayReverseColorCurRowNumsInVariableEditor;
                DocumentLine _dl = APLTextEditor.Document.GetLineByOffset(APLTextEditor.TextArea.Caret.Offset);
                APLTextEditor.TextArea.TextView.Redraw(_dl.Offset, _dl.Length, DispatcherPriority.Normal);
            }
        }
        
        public static RoutedCommand LoadWSCommand
        {
            get { return _loadWSCommand; }
        }

        private void LoadWSCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The error prefix and the base name go to the main window's shared load routine, so any
        /// failure message names the variable editor as its source.
        /// </summary>
        private void LoadWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string _errPre = "Variable Editor > Load WS failed: ";
            string _baseName = "Load";
            
            MainWindow mainWindow = this.GetMainWindow();
            mainWindow?.LoadWSCommandExec(_errPre, _baseName);            
        }

        public static RoutedCommand CopyWSCommand
        {
            get { return _copyWSCommand; }
        }

        private void CopyWSCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CopyWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {                        
            string _errPre = "Variable Editor > Copy WS failed: ";
            string _baseName = "Copy";
            
            MainWindow mainWindow = this.GetMainWindow();
            mainWindow?.CopyWSCommandExec(_errPre, _baseName);
        }
        
        public static RoutedCommand SaveWSCommand
        {
            get { return _saveWSCommand; }
        }

        private void SaveWSCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SaveWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {                        
            string _errPre = "Variable Editor > Save WS failed: ";
            string _baseName = "Save";
            
            MainWindow mainWindow = this.GetMainWindow();
            mainWindow?.SaveWSCommandExec(_errPre, _baseName);            
        }
        
        public static RoutedCommand UCFindCommand
        {
            get { return _ucFindCommand; }
        }

        private void UCFindCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Acts only while the text editor is visible. The find panel is found by searching down
        /// the visual tree, and FindCmd gets no preset text.
        /// </summary>
        private void UCFindCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (aeTextEditor.Visibility == Visibility.Visible)
            {
                UcMiniFindRepl _ucMiniFindRepl = this.FindDownVisualTree<UcMiniFindRepl>();
                _ucMiniFindRepl?.FindCmd(null, false);
            }
        }
        
        public static RoutedCommand UCFindNextCommand
        {
            get { return _ucFindNextCommand; }
        }

        private void UCFindNextCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Like Find, it acts only while the text editor is visible, here through the named mini
        /// find/replace control.
        /// </summary>
        private void UCFindNextCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (aeTextEditor.Visibility == Visibility.Visible)
            {
                ucMiniFindRepl_VarEdAE.FindNextCmd(null);         
            }
        }
        
        public static RoutedCommand UCFindPreviousCommand
        {
            get { return _ucFindPreviousCommand; }
        }

        private void UCFindPreviousCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCFindPreviousCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (aeTextEditor.Visibility == Visibility.Visible)
            {
                ucMiniFindRepl_VarEdAE.FindPrevCmd(); 
            }
        }
        
        public static RoutedCommand UCFindTokenUnderCursorCommand
        {
            get { return _ucFindTokenUnderCursorCommand; }
        }

        private void UCFindTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The token search is given the interpreter before it runs. Unlike the other find
        /// commands, it does not check that the text editor is visible. The true argument searches
        /// forward; the prior-token handler passes false.
        /// </summary>
        private void UCFindTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ucMiniFindRepl_VarEdAE.apl = apl;            
            ucMiniFindRepl_VarEdAE.FindNextTokenCmd(true);                            
        }
        
        public static RoutedCommand UCFindPriorTokenUnderCursorCommand
        {
            get { return _ucFindPriorTokenUnderCursorCommand; }
        }

        private void UCFindPriorTokenUnderCursorCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCFindPriorTokenUnderCursorCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ucMiniFindRepl_VarEdAE.apl = apl;
            ucMiniFindRepl_VarEdAE.FindNextTokenCmd(false); 
        }
        
        public static RoutedCommand UCReplaceCommand
        {
            get { return _ucReplaceCommand; }
        }

        private void UCReplaceCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens replace in the mini find/replace panel, only while the text editor is visible.
        /// </summary>
        private void UCReplaceCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (aeTextEditor.Visibility == Visibility.Visible)
            {
                ucMiniFindRepl_VarEdAE.ReplaceCmd(null); 
            }
        }
        
        public static RoutedCommand UCPrintCommand
        {
            get { return _ucPrintCommand; }
        }

        private void UCPrintCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Printing is delegated entirely to the main window.
        /// </summary>
        private void UCPrintCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MainWindow mainWindow = this.GetMainWindow();
            mainWindow?.PrintCmd();
        }

        /// <summary>
        /// Raised after every successful Save, so listeners can refresh their recent-objects list.
        /// </summary>
        public event EventHandler UpdateRecentObjectsList;

        internal ISessToApl SessToApl { get; set; }
        /// <summary>
        /// Plane currently displayed. Every view method and property setter below assumes it is
        /// non-null, which holds once Loaded has called NavInto.
        /// </summary>
        internal VEditPlane GridPlane { get; set; }

        /// <summary>
        /// EditActions runs the VEditAction objects and tracks undo and redo. CellEditor handles
        /// grid cell editing. Both are created once in the constructor.
        /// </summary>
        public VEditActions EditActions { get; }
        public VEditCellEditor CellEditor { get; }

        public AplColorSet APLColorSet
        {
            get { return (AplColorSet) GetValue(APLColorSetProperty); }
            set
            {
                SetValue(APLColorSetProperty, value);
                // ColorInVariables chooses between this set's editor colours and the no-colour
                // set. In both cases the grid and text backgrounds use EditorBackground, and the
                // text selection brush and foreground come from the SelectionBackground spec.
                if (APLColorSet.ColorInVariables)
                {
                    this.DataGrid.Background = this.aeTextEditor.Background =
                        APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditorBackground)
                            .ColorBackground;
                    this.aeTextEditor.TextArea.SelectionBrush = APLColorSet
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionBackground).ColorBackground;
                    this.aeTextEditor.TextArea.SelectionForeground = APLColorSet
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionBackground).ColorForeground;
                }
                else
                {
                    this.DataGrid.Background = this.aeTextEditor.Background = APLColorSet.GetAPLNoColorColorSet()
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditorBackground).ColorBackground;
                    this.aeTextEditor.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet()
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionBackground).ColorBackground;
                    this.aeTextEditor.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet()
                        .GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SelectionBackground).ColorForeground;
                }
            }
        }

        /// <summary>
        /// Dirty when any plane from the current one outward is flagged. For a text view, editor
        /// text that differs from TextWas, the snapshot taken when the text was last loaded or set,
        /// also counts as dirty. Example: typing one character in a text plane with no flagged
        /// planes gives true through the comparison alone.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                var _p = GridPlane;
                if (_p.TextView)
                {
                    if (_p.IsDirty || aeTextEditor.Text != _p.TextWas)
                    {
                        return true;
                    }

                    _p = _p.ParentPlane;
                }

                // Walks the chain outward through ParentPlane. In text view the walk starts at the
                // parent, because the current plane was checked above.
                while (_p != null)
                {
                    if (_p.IsDirty)
                    {
                        return true;
                    }

                    _p = _p.ParentPlane;
                }

                return false;
            }
        }

        /// <summary>
        /// Opens the value in the given grid cell as a new plane. A negative row or column is
        /// ignored without error.
        /// </summary>
        public void NavInto(int rowIndex, int colIndex)
        {
            if (rowIndex >= 0 && colIndex >= 0)
            {
                var _aval = GridPlane.AvalValue(rowIndex, colIndex);
                NavInto(_aval);
            }
        }

        /// <summary>
        /// Builds a plane for the value with the current index origin and displays it through
        /// SetPlane and UpdateView.
        /// </summary>
        public void NavInto(Aval aval)
        {
            SetPlane(new VEditPlane(this, aval, this.axesIo));
        }

        private void NavBack()
        {
            MessageBox.Show("TODO: NavBack not yet implemented");
        }

        /// <summary>
        /// Replaces the current plane. Passing updateView false lets a caller change several things
        /// before calling UpdateView itself.
        /// </summary>
        internal void SetPlane(VEditPlane plane, bool updateView = true)
        {
            this.GridPlane = plane;
            if (updateView)
            {
                UpdateView();
            }
        }

        /// <summary>
        /// Shows either the text editor or the grid for the current plane. Everything is collapsed
        /// first and then the chosen parts are revealed, and the toolbars are refreshed at the end.
        /// </summary>
        internal void UpdateView()
        {
            if (GridPlane.TextView)
            {
                // Text View
                aeTextEditor.Visibility = Visibility.Collapsed;
                DataGrid.Visibility = Visibility.Collapsed;
                ArrayBar.Visibility = Visibility.Collapsed;
                CellBar.Visibility = Visibility.Collapsed;

                // Setting the editor text raises aeTextEditor_TextChanged, which parses the text
                // and shows its shape. TextWas is taken right after, so IsDirty counts only edits
                // made from here on.
                aeTextEditor.Text = AvalToText(GridPlane.Aval);
                GridPlane.TextWas = aeTextEditor.Text;

                // Re-assigning the plane's own selection pushes it into the editor through the
                // Selection setter.
                Selection = GridPlane.Selection;
                // The shape box shows the plane value's shape, formatted by
                // VEditShapeEditor.DisplayShape.
                var _shapeEditor = new VEditShapeEditor
                {
                    Aval = GridPlane.Aval
                };
                TextShapeTextBox.Text = _shapeEditor.DisplayShape;

                aeTextEditor.Visibility = Visibility.Visible;

                TextBar.Visibility = Visibility.Visible;
                aeTextEditor.Focus();
            }
            else
            {
                // Data Grid View
                aeTextEditor.Visibility = Visibility.Collapsed;
                DataGrid.Visibility = Visibility.Collapsed;
                TextBar.Visibility = Visibility.Collapsed;

                // Columns are rebuilt from scratch for each view, one VEditColumn per plane
                // column, each given the index origin and the option sets.
                var _columns = DataGrid.Columns;
                _columns.Clear();
                var _colCount = GridPlane.ColCount;
                for (var _i = 0; _i < _colCount; _i++)
                {
                    _columns.Add(VEditColumn.Create(this, this.axesIo, _i, aplSessionOptions, aplEditorOptions));
                }

                // Rows come from the plane. Selection is applied before the grid becomes visible,
                // and the grid then takes focus.
                DataGrid.ItemsSource = GridPlane.Rows();
                Selection = GridPlane.Selection;
                DataGrid.Visibility = Visibility.Visible;

                ArrayBar.Visibility = Visibility.Visible;
                CellBar.Visibility = Visibility.Visible;
                DataGrid.Focus();
            }

            UpdateToolbar();
        }

        /// <summary>
        /// Turns a value of rank 0, 1 or 2 into editor text. A vector or scalar becomes one string
        /// in which CR, LF and tab are kept. A matrix is read row-major, one row per line, joined
        /// with '\r', and control characters inside rows are encoded. Rank 3 or more throws.
        /// </summary>
        internal static string AvalToText(Aval a)
        {

            if (a.Rank < 2)
            {
                return EncodeSpecialChars(a.GetString(), true);
            }

            // Example: a 2×3 character matrix holding "abcdef" gives "abc\rdef". Each row is cut
            // from the flat character array at offset _i, which advances by _cols per row.
            if (a.Rank == 2)
            {
                var _sb = new StringBuilder();
                var _rows = a.Shape[0];
                var _cols = a.Shape[1];
                var _str = a.AsChar();
                for (int _i = 0, _r = 0; _r < _rows; _r++, _i += _cols)
                {
                    // allowCrLfTab is false here, so a CR, LF or tab stored inside a row becomes a
                    // visible control picture. Otherwise TextToAval would split the row at it.
                    var _rowStr = EncodeSpecialChars(new string(_str, _i, _cols), false);
                    _sb.Append(_rowStr);
                    _sb.Append('\r');
                }

                // Removes the '\r' left after the last row. A matrix with zero rows gives "".
                if (_sb.Length > 0)
                {
                    _sb.Length--;
                }

                return _sb.ToString();
            }

            throw new SystemError("AvalToText expected Rank <= 2");
        }

        /// <summary>
        /// Parses editor text back into a value, with the value before editing as a guide. A rank
        /// below 2 gives a character vector or scalar from the whole text. Rank 2 splits the text
        /// into rows at CR, LF or CRLF. The result keeps the Zc type only when the earlier value
        /// was Zc.
        /// </summary>
        internal static Aval TextToAval(string text, Aval was)
        {
            var _rank = was.Rank;
            if (_rank < 2)
            {
                // Single Line or single Character

                text = DecodeSpecialChars(text, 0, text.Length);
                // A String-typed value is rebuilt with the Aval(string) constructor from the
                // decoded text, skipping the MakeChars and scalar handling below.
                if (was.Type == DT.String)
                {
                    // allow pseudo type for a single character
                    return new Aval(text);
                }

                var _ret = Aval.MakeChars(text);

                // A scalar edited to exactly one character stays a scalar, because Pick(0) takes
                // that character out of the vector. Any other length returns the vector as is.
                if (_rank == 0 && text.Length == 1)
                {
                    return _ret.Pick(0);
                }

                return _ret;
            }

            var _textLen = text.Length;
            // Empty text for a matrix keeps the old value when it already had zero rows. Otherwise
            // it yields a 1×0 Zc matrix. Example: clearing a 3×4 matrix gives shape 1 0.
            if (_textLen == 0)
            {
                if (was.Shape[0] == 0)
                {
                    return was;
                }

                return new Aval(DT.Zc, new int[] {1, 0});
            }

            // Splits into lines. _i jumps to each line break, steps over the LF of a CRLF, and the
            // loop's _i++ moves past the break. Example: "ab\r\ncd" gives "ab" and "cd", and
            // "ab\r\rcd" gives "ab", "" and "cd". A final break adds no empty last row, because
            // the loop ends at the text length.
            var _lines = new List<string>();
            char[] _newlineChars = new char[] {'\r', '\n'};
            for (int _i = 0; _i < _textLen; _i++)
            {
                var _eolPos = text.IndexOfAny(_newlineChars, _i, _textLen - _i);
                if (_eolPos < 0)
                {
                    // The last line has no break after it, so it runs to the end of the text.
                    _lines.Add(DecodeSpecialChars(text, _i, _textLen));
                    break;
                }

                _lines.Add(DecodeSpecialChars(text, _i, _eolPos));
                _i = _eolPos;
                if (_i + 1 < _textLen && text[_i] == '\r' && text[_i + 1] == '\n')
                {
                    _i++;
                }
            }

            // The row count equals the number of parsed lines. The other shape argument and the
            // row widths are left to Aval.MakeChars.
            return Aval.MakeChars(_lines.ToArray(), new int[] {_lines.Count, -1}, was.Type == DT.Zc);
        }

        /// <summary>
        /// Replaces characters below space with U+2400 plus their code, which are the Unicode
        /// control pictures, so they are visible and survive editing. When allowCrLfTab is true,
        /// CR, LF and tab pass through. Example: "a\tb" with false gives "a", U+2409, "b".
        /// </summary>
        internal static string EncodeSpecialChars(string s, bool allowCrLfTab = true)
        {
            bool IsCrLfTab(char ch)
            {
                return ch == '\r' || ch == '\n' || ch == '\t';
            }

            for (int _i = 0; _i < s.Length; _i++)
            {
                var _ch = s[_i];
                // Fast path: the string is returned as is unless some character needs encoding.
                // The StringBuilder is built only from the first such character on.
                if (_ch < ' ' && (!allowCrLfTab || !IsCrLfTab(_ch)))
                {
                    // Output needs modification
                    var _sb = new StringBuilder();
                    // The clean prefix is copied once, and the loop continues from the same index,
                    // encoding or copying each remaining character.
                    if (_i > 0) _sb.Append(s.Substring(0, _i));
                    while (_i < s.Length)
                    {
                        _ch = s[_i];
                        if (_ch < ' ')
                        {
                            if (allowCrLfTab && IsCrLfTab(_ch))
                                _sb.Append(_ch);
                            else
                                _sb.Append((char) (0x2400 + _ch));
                        }
                        else
                            _sb.Append(_ch);

                        _i++;
                    }

                    return _sb.ToString();
                }
            }

            return s;
        }

        /// <summary>
        /// Reverses EncodeSpecialChars over s[start..end). end is an exclusive index, not a length.
        /// Characters U+2400 to U+241F become codes 0 to 0x1F, CRLF collapses to CR, and a lone CR
        /// or LF is kept. Example: "x\r\ny" with 0 and 4 gives "x\ry".
        /// </summary>
        internal static string DecodeSpecialChars(string s, int start, int end)
        {
            bool IsControl(char ch)
            {
                return ch >= 0x2400 && ch <= 0x241f;
            }

            for (int _i = start; _i < end; _i++)
            {
                var _ch = s[_i];
                if (_ch == '\r' || _ch == '\n' || IsControl(_ch))
                {
                    // Output needs modification
                    if (_ch == '\r' && (_i + 1 == end || s[_i + 1] != '\n'))
                        continue;

                    var _sb = new StringBuilder();
                    if (_i > start) _sb.Append(s.Substring(start, _i - start));
                    while (_i < end)
                    {
                        _ch = s[_i];
                        // A CR is written once and any LF right after it is skipped. A lone LF
                        // falls through to the plain copy below and is kept.
                        if (_ch == '\r')
                        {
                            _sb.Append(_ch);
                            if (_i + 1 < end && s[_i + 1] == '\n')
                                _i++;
                        }
                        else if (IsControl(_ch))
                            _sb.Append((char) (_ch - 0x2400));
                        else
                            _sb.Append(_ch);

                        _i++;
                    }

                    return _sb.ToString();
                }
            }

            // Nothing needed decoding, so only the requested range is returned.
            return s.Substring(start, end - start);
        }

        /// <summary>
        /// Refreshes the nav buttons and captions for the current view. In text view nav-into is
        /// off and the status path follows the caret. In grid view the transpose state, shape, type
        /// and plane captions follow the plane, and nav-into needs a single selected cell.
        /// </summary>
        internal void UpdateToolbar()
        {
            if (GridPlane.TextView)
            {
                CanNavInto = false;
                CanNavBack = GridPlane.ParentPlane != null;

                UpdateTextSelection();
            }
            else
            {
                Transpose = GridPlane.Transpose;

                ArrayShapeEditor.Aval = GridPlane.Aval;
                ArrayTypeCaption = FormatType(GridPlane.Aval);
                ArrayViewPlaneCaption = GridPlane.FormatPlane;

                var _selSpec = Selection;
                // Only a single selected cell can be opened as a nested value. Nav-back needs a
                // parent plane in either view.
                CanNavInto = _selSpec.IsScalar;
                CanNavBack = GridPlane.ParentPlane != null;

                UpdateCurrCell();
            }
        }

        /// <summary>
        /// In grid view the cell bar describes the top-left cell of the selection. An empty
        /// selection shows placeholders.
        /// </summary>
        private void UpdateCurrCell()
        {
            if (!GridPlane.TextView)
            {
                if (Selection.IsEmpty)
                {
                    // should never happen
                    UpdateCurrCell((VEditCell) null);
                }
                else
                {
                    UpdateCurrCell(Selection.RowStart, Selection.ColStart);
                }
            }
        }

        private void UpdateCurrCell(int rowIndex, int colIndex)
        {
            UpdateCurrCell(GridPlane[rowIndex, colIndex]);
        }

        /// <summary>
        /// Shows the cell's shape and type. A null cell resets the shape editor and sets the type
        /// caption to " ? ".
        /// </summary>
        private void UpdateCurrCell(VEditCell cell)
        {
            if (cell != null)
            {
                var _aval = cell.AvalValue;
                CellShapeEditor.Aval = _aval;
                CellTypeCaption = FormatType(_aval);
            }
            else
            {
                CellShapeEditor.Aval = null;
                CellTypeCaption = " ? ";
            }
        }

        /// <summary>
        /// Writes the caret position to StatusPath and then refreshes the undo and redo state. It
        /// returns early when the plane has no value or no shape.
        /// </summary>
        private void UpdateTextSelection()
        {
            var _array = GridPlane.Aval;
            if (_array is null ||
                _array.Shape is null)
            {
                return;
            }

            // The two-part [row;col] form is used for a matrix or for any text with more than one
            // line. A single-line vector shows only [col].
            var _isLineCol = _array.Rank == 2 || this.aeTextEditor.Document.LineCount > 1;
            var _offset = this.aeTextEditor.CaretOffset;

            if (_isLineCol)
            {
                // 2-D editing
                var _line = this.aeTextEditor.Document.GetLineByOffset(_offset).LineNumber - 1;
                var _col = this.aeTextEditor.TextArea.Caret.VisualColumn;
                StatusPath = $"[{_line + this.axesIo};{_col + this.axesIo}]{GridPlane.DrillPath}";
            }
            else
            {
                // 1-D editing
                var _col = this.aeTextEditor.TextArea.Caret.VisualColumn;
                StatusPath = $"[{_col + this.axesIo}]{GridPlane.DrillPath}";
            }

            EditActions.UpdateCanDo();
        }

        /// <summary>
        /// Call this function whenever you change the grid cells and need to refresh without
        /// undoing the cell changes.
        /// </summary>
        internal void Refresh()
        {
            // Runs later on the dispatcher so that the refresh happens after the current event has
            // finished.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    // Raising ChangingSelection keeps DataGrid_OnSelectedCellsChanged from
                    // rebuilding the plane's selection while the grid is refreshed and
                    // re-selected.
                    ChangingSelection = true;
                    // Any cell or row edit is cancelled first, because WPF refuses Items.Refresh
                    // while an edit transaction is open.
                    DataGrid.CancelEdit(DataGridEditingUnit.Cell);
                    DataGrid.CancelEdit(DataGridEditingUnit.Row);
                    DataGrid.Items.Refresh();
                    SelectCells(Selection);
                }
                catch (Exception)
                {
                    // don't let refreshes blow up warnings are fatal
                }
                finally
                {
                    ChangingSelection = false;
                }
            }));
        }

        internal void Do(VEditAction action)
        {
            EditActions.Do(action);
        }

        /// <summary>
        /// Selects and focuses one grid cell. An index outside the current rows or columns throws
        /// ArgumentException before the existing selection is cleared.
        /// </summary>
        public void SelectCell(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex > DataGrid.Items.Count - 1)
                throw new ArgumentException($"{rowIndex} is an invalid row index.");

            if (columnIndex < 0 || columnIndex > DataGrid.Columns.Count - 1)
                throw new ArgumentException($"{columnIndex} is an invalid column index.");

            this.DataGrid.SelectedCells.Clear();

            var _item = this.DataGrid.Items[rowIndex];
            // With row virtualization, a row that is off screen has no container. Scrolling it
            // into view creates the container, so the second lookup can succeed.
            var _row_container =
                this.DataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            // This container wouldn't exist yet if it is not visible, need to make it visible.
            if (_row_container == null)
            {
                this.DataGrid.ScrollIntoView(_item);
                _row_container =
                    this.DataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            }

            if (_row_container != null)
            {
                // If the row or cell still cannot be realized, the old selection stays cleared and
                // nothing is selected.
                DataGridCell _cell = this.GetCell(_row_container, columnIndex);

                if (_cell != null)
                {
                    var _cell_info = new DataGridCellInfo(_cell);
                    this.DataGrid.SelectedCells.Add(_cell_info);
                    _cell.Focus();
                }
            }
        }

        /// <summary>
        /// Replaces the grid selection with every cell in the given selection. Each cell is
        /// realized and focused in turn, so the last cell in the list ends up focused. A bad index
        /// throws part way through, after the earlier cells are already selected.
        /// </summary>
        public void SelectCells(VEditSelection Selection)
        {
            this.DataGrid.SelectedCells.Clear();

            foreach (VEditRowCol _rc in Selection.Cells)
            {
                var _rowIndex = _rc.Row;
                var _columnIndex = _rc.Col;
                if (_rowIndex < 0 || _rowIndex > DataGrid.Items.Count - 1)
                    throw new ArgumentException($"{_rowIndex} is an invalid row index.");

                if (_columnIndex < 0 || _columnIndex > DataGrid.Columns.Count - 1)
                    throw new ArgumentException($"{_columnIndex} is an invalid column index.");

                var _item = this.DataGrid.Items[_rowIndex];
                var _row_container =
                    this.DataGrid.ItemContainerGenerator.ContainerFromIndex(_rowIndex) as DataGridRow;
                // This container wouldn't exist yet if it is not visible, need to make it visible.
                if (_row_container == null)
                {
                    this.DataGrid.ScrollIntoView(_item);
                    _row_container =
                        this.DataGrid.ItemContainerGenerator.ContainerFromIndex(_rowIndex) as DataGridRow;
                }

                if (_row_container != null)
                {
                    DataGridCell _cell = this.GetCell(_row_container, _columnIndex);

                    if (_cell != null)
                    {
                        var _cell_info = new DataGridCellInfo(_cell);
                        this.DataGrid.SelectedCells.Add(_cell_info);
                        _cell.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. A child's whole subtree is searched before the
        /// next sibling, and the first element of type T found is returned, or null when there is
        /// none.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            for (int _i = 0; _i < VisualTreeHelper.GetChildrenCount(obj); _i++)
            {
                var _child = VisualTreeHelper.GetChild(obj, _i);
                if (_child is T)
                    return (T) _child;

                var _childOfChild = FindVisualChild<T>(_child);
                if (_childOfChild != null)
                    return _childOfChild;
            }

            return null;
        }

        /// <summary>
        /// Returns the cell container for a column of a realized row. It returns null when the row
        /// is null or the row's cells presenter cannot be created.
        /// </summary>
        public DataGridCell GetCell(DataGridRow rowContainer, int column)
        {
            if (rowContainer != null)
            {
                DataGridCellsPresenter _presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);

                // try to get the cell but it may possibly be virtualized
                if (_presenter == null)
                {
                    // now try to bring into view and retreive the cell
                    rowContainer.ApplyTemplate();
                    _presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);

                    if (_presenter == null)
                    {
                        return null;
                    }
                }

                if (_presenter != null)
                {
                    DataGridCell _cell =
                        _presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    if (_cell == null)
                    {
                        // bring the column into view
                        this.DataGrid.ScrollIntoView(rowContainer, DataGrid.Columns[column]);
                        _cell = _presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    }

                    return _cell;
                }
            }

            return null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string ObjectName
        {
            get { return (string) GetValue(ObjectNameProperty); }
            set { SetValue(ObjectNameProperty, value); }
        }

        /// <summary>
        /// The value must be non-null. It is stored in the plane first, then applied to whichever
        /// view is active while ChangingSelection is set, and only after that stored in the
        /// dependency property. The toolbars are refreshed last.
        /// </summary>
        public VEditSelection Selection
        {
            get { return (VEditSelection) GetValue(SelectionProperty); }
            set
            {
                GridPlane.Selection = value;
                try
                {
                    ChangingSelection = true;
                    // Text view uses the selection's text offset and length. Grid view selects the
                    // listed cells.
                    if (GridPlane.TextView)
                    {
                        this.aeTextEditor.Select(value.TextStart, value.TextLength);
                    }
                    else
                    {
                        SelectCells(value);
                    }
                }
                finally
                {
                    ChangingSelection = false;
                }

                SetValue(SelectionProperty, value);
                UpdateToolbar();
            }
        }

        /// <summary>
        /// Sets the editor text without it counting as a user edit. TextWas is updated first so
        /// IsDirty sees no change, and ChangingText keeps the change handlers from updating the
        /// plane's selection or the undo and redo state.
        /// </summary>
        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set
            {
                GridPlane.TextWas = value;
                try
                {
                    ChangingText = true;
                    this.aeTextEditor.Text = value;
                }
                finally
                {
                    ChangingText = false;
                }

                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Updates only the toggle button, its tooltip and the bar caption. The view itself is
        /// transposed through ArrayTranspose_OnClick and the plane's ViewPlane.
        /// </summary>
        public bool Transpose
        {
            get { return _transpose; }
            set
            {
                _transpose = value;
                if (value)
                {
                    ArrayTranspose.IsChecked = true;
                    ArrayTranspose.ToolTip = "Click to display non-transposed view of data.\r\nArray is not modified by the view change.";
                    ArrayBarCaption = "Array ⍉ (";
                }
                else
                {
                    ArrayTranspose.IsChecked = false;
                    ArrayTranspose.ToolTip = "Click to display transposed view of data.\r\nArray is not modified by the view change.";
                    ArrayBarCaption = "Array (";
                }
            }
        }

        public string ArrayBarCaption
        {
            get { return (string) GetValue(ArrayBarCaptionProperty); }
            set { SetValue(ArrayBarCaptionProperty, value); }
        }

        public VEditShapeEditor ArrayShapeEditor { get; } = new VEditShapeEditor();

        public string ArrayTypeCaption
        {
            get { return (string) GetValue(ArrayTypeCaptionProperty); }
            set { SetValue(ArrayTypeCaptionProperty, value); }
        }

        public string ArrayViewPlaneCaption
        {
            get { return (string) GetValue(ArrayViewPlaneCaptionProperty); }
            set { SetValue(ArrayViewPlaneCaptionProperty, value); }
        }

        public string CellSelectCaption
        {
            get { return (string) GetValue(CellSelectCaptionProperty); }
            set { SetValue(CellSelectCaptionProperty, value); }
        }

        public VEditShapeEditor CellShapeEditor { get; } = new VEditShapeEditor();

        public string CellTypeCaption
        {
            get { return (string) GetValue(CellTypeCaptionProperty); }
            set { SetValue(CellTypeCaptionProperty, value); }
        }

        public bool CanNavInto
        {
            get { return (bool) GetValue(CanNavIntoProperty); }
            set { SetValue(CanNavIntoProperty, value); }
        }

        public bool CanNavBack
        {
            get { return (bool) GetValue(CanNavBackProperty); }
            set { SetValue(CanNavBackProperty, value); }
        }

        /// <summary>
        /// Every change is also sent to the main window's status bar.
        /// </summary>
        public string StatusPath
        {
            get { return (string) GetValue(StatusPathProperty); }
            set
            {
                SetValue(StatusPathProperty, value);
                UpdateRowAndColInfoOnMainWindow();
            }
        }

        /// <summary>
        /// Updates the row and col variable editor cursor position info on the main windows label
        /// </summary>
        public void UpdateRowAndColInfoOnMainWindow()
        {
            // Posted to the dispatcher, so ObjectName and StatusPath are read when the call runs.
            // Example: "Editor: Variable Name: X [1;1]".
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var _updateStatusBarString = "Editor: Variable Name: " + this.ObjectName + " " + this.StatusPath;

                MainWindow mainWindow = this.GetMainWindow();
                mainWindow?.UpdateStatusBarLineAndRowNumberInfo(_updateStatusBarString);                
            }));
        }

        /// <summary>
        /// Maps the element type to the caption shown in the array and cell bars. Zc shows as Char8
        /// and Ucs as Char32. Any type not listed shows " ? ".
        /// </summary>
        internal static string FormatType(Aval aval)
        {
            switch (aval.Type)
            {
                case DT.Zc:
                    return " Char8 ";
                case DT.Char:
                    return " Char ";
                case DT.Ucs:
                    return " Char32 ";
                case DT.String:
                    //single reference type (aval is pretend Reference type)
                    return " String ";
                case DT.Bool:
                    return " Bool ";
                case DT.Int:
                    return " Int ";
                case DT.Double:
                    return " Float ";
                case DT.Aval:
                    // A value of type Aval is labelled Het when HasHet is true and Nested
                    // otherwise.
                    return aval.HasHet ? " Het " : " Nested ";
                default:
                    return " ? ";
            }
        }

        /// <summary>
        /// Button and action waiting for the press-and-hold delay. They are read and written only
        /// under lock(this), because the timer's Elapsed event runs on a thread-pool thread.
        /// </summary>
        private Button DelayButton { get; set; }
        private Action DelayAction { get; set; }

        /// <summary>
        /// Starts or restarts the 250 ms hold delay for a button. A newer press replaces any
        /// pending button and action, so only the latest press can fire.
        /// </summary>
        private void BeginDelay(Button button, Action action)
        {
            lock (this)
            {
                // stop current delay (if any)
                DelayTimer.Stop();

                // record delay button and action
                DelayButton = button;
                DelayAction = action;

                // start new delay
                DelayTimer.Start();
            }
        }

        /// <summary>
        /// Drops any pending hold action. The undo and redo click handlers call it, so a normal
        /// click does not also open the history menu.
        /// </summary>
        private void CancelDelay()
        {
            lock (this)
            {
                // cancel delay
                DelayTimer.Stop();

                // clear delay button and action
                DelayButton = null;
                DelayAction = null;
            }
        }

        /// <summary>
        /// Under the lock it takes the pending button and action and clears them, so each delay
        /// fires at most once. If CancelDelay got the lock first, there is nothing to run.
        /// </summary>
        private void DelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Button _delayButton = null;
            Action _delayAction = null;

            lock (this)
            {
                // make a snapshot of the delay button and action
                _delayButton = DelayButton;
                _delayAction = DelayAction;

                // cancel the current delay
                DelayTimer.Stop();

                // clear delay button and action
                DelayButton = null;
                DelayAction = null;
            }

            if (_delayAction != null && _delayButton != null)
            {
                // The action is posted to the UI thread and runs only while the same button still
                // has mouse capture, that is, while it is still held down. A button releases
                // capture on mouse-up, so releasing within 250 ms cancels the menu.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    // if button is still captured the execute delayed action
                    if (_delayButton == Mouse.Captured)
                    {
                        _delayAction();
                    }
                }));
            }
        }

        /// <summary>
        /// One-shot 250 ms timer. AutoReset is false, so each BeginDelay produces at most one
        /// Elapsed event.
        /// </summary>
        private Timer DelayTimer { get; } = new Timer
        {
            Interval = 250,
            AutoReset = false,
            Enabled = false,
        };

        #region cmd functions for the VarEdMenu common to MainWindow and UCVedit

        /// <summary>
        /// Main window reference, set in Loaded from the visual tree. Handlers use it through
        /// null-conditional calls.
        /// </summary>
        public MainWindow mainWindow { get; set; } //null possible

        /// <summary>
        /// The row and column insert and delete commands are enabled only for a single cell or a
        /// rectangular block of cells.
        /// </summary>
        public void InsertRowAboveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Selection.IsScalarOrRect;
        }

        /// <summary>
        /// Opens WinVEditInsert modally. true means rows (false would mean columns), and
        /// InsertBefore means above. The dialog receives this control so it can act on the current
        /// plane.
        /// </summary>
        public void InsertRowAboveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            new WinVEditInsert(this, true, WinVEditInsert.Mode.InsertBefore, Xceed.Wpf.Toolkit.Licenser.LicenseKey)
                .ShowDialog();
        }

        public void InsertRowBelowCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Selection.IsScalarOrRect;
        }

        public void InsertRowBelowCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            new WinVEditInsert(this, true, WinVEditInsert.Mode.InsertAfter, Xceed.Wpf.Toolkit.Licenser.LicenseKey)
                .ShowDialog();
        }

        public void InsertColLeftCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Selection.IsScalarOrRect;
        }

        public void InsertColLeftCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            new WinVEditInsert(this, false, WinVEditInsert.Mode.InsertBefore, Xceed.Wpf.Toolkit.Licenser.LicenseKey)
                .ShowDialog();
        }

        public void InsertColRightCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Selection.IsScalarOrRect;
        }

        public void InsertColRightCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            new WinVEditInsert(this, false, WinVEditInsert.Mode.InsertAfter, Xceed.Wpf.Toolkit.Licenser.LicenseKey)
                .ShowDialog();
        }

        public void DeleteRowsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Selection.IsScalarOrRect;
        }

        /// <summary>
        /// The same dialog opened in Delete mode, for rows here; the next handler passes false for
        /// columns.
        /// </summary>
        public void DeleteRowsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            new WinVEditInsert(this, true, WinVEditInsert.Mode.Delete, Xceed.Wpf.Toolkit.Licenser.LicenseKey)
                .ShowDialog();
        }

        public void DeleteColsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Selection.IsScalarOrRect;
        }

        public void DeleteColsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            new WinVEditInsert(this, false, WinVEditInsert.Mode.Delete, Xceed.Wpf.Toolkit.Licenser.LicenseKey)
                .ShowDialog();
        }

        /// <summary>
        /// The setter raises CopyCutUnselectedCurrentTextChanged and then applies the value to
        /// AvalonEdit's CutCopyWholeLine, but only when the event has subscribers. The
        /// property-changed callback below applies it in every case.
        /// </summary>
        public bool CopyCutUnselectedCurrentText
        {
            get { return (bool) GetValue(CopyCutUnselectedCurrentTextProperty); }
            set
            {
                SetValue(CopyCutUnselectedCurrentTextProperty, value);
                if (this.CopyCutUnselectedCurrentTextChanged != null)
                {
                    PropertyChangedEventArgs _args = new PropertyChangedEventArgs(nameof(CopyCutUnselectedCurrentText));
                    this.CopyCutUnselectedCurrentTextChanged(this, _args);
                    APLTextEditor.Options.CutCopyWholeLine = value;
                }
            }
        }

        public static readonly DependencyProperty CopyCutUnselectedCurrentTextProperty = DependencyProperty.Register(
            nameof(CopyCutUnselectedCurrentText), typeof(bool), typeof(UCVEdit),
            new PropertyMetadata(default(bool), OnCopyCutUnselectedCurrentTextChanged));

        /// <summary>
        /// Runs when the dependency property changes, including through a binding. It calls the CLR
        /// setter with the same value, which gives no second change notification, and then always
        /// copies the value to CutCopyWholeLine.
        /// </summary>
        private static void OnCopyCutUnselectedCurrentTextChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            UCVEdit _ucve = d as UCVEdit;
            if (_ucve != null)
            {
                _ucve.CopyCutUnselectedCurrentText = (bool) e.NewValue;
                _ucve.APLTextEditor.Options.CutCopyWholeLine = _ucve.CopyCutUnselectedCurrentText;
            }
        }

        public event CopyCutUnselectedCurrentTextChangedEH CopyCutUnselectedCurrentTextChanged;

        public delegate void CopyCutUnselectedCurrentTextChangedEH(object source, PropertyChangedEventArgs e);

        /// <summary>
        /// Ctrl+G runs the main window's fetch command. Ctrl+Shift+G, in the GatherCommand field
        /// below, runs its gather command.
        /// </summary>
        private static RoutedCommand _fetchCommand = new RoutedCommand("FetchCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGestureCollection(new InputGesture[]
                {new KeyGesture(Key.G, ModifierKeys.Control)})));

        public static RoutedCommand FetchCommand
        {
            get { return _fetchCommand; }
        }

        private void FetchCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void FetchCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.Execute_FetchCommand();
        }

        private static RoutedCommand _GatherCommand = new RoutedCommand("GatherCommand",
            typeof(UCVEdit),
            new InputGestureCollection()
            {
                new KeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+G")
            });

        public static RoutedCommand GatherCommand
        {
            get { return _GatherCommand; }
        }

        private void GatherCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void GatherCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.Execute_GatherCommand();
        }

        /// <summary>
        /// Ctrl+S saves through Save(false). Ctrl+E saves and closes, and Ctrl+Q closes without
        /// saving.
        /// </summary>
        public static UCVEdit.GridCommand SaveCommand { get; } =
            new UCVEdit.GridCommand("SaveCommand", new KeyGesture(Key.S, ModifierKeys.Control));

        public void SaveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Save(false);
        }

        /// <summary>
        /// Builds the value that the edited planes would produce, without saving them. The out
        /// value is reset to null and then passed by reference through each plane's Save with true,
        /// from the current plane outward, stopping at the first plane that returns an error.
        /// Returns true when no plane failed.
        /// </summary>
        public bool GetCurrentEditedObject(ref string objectName, ref Aval aval1)
        {
            string err = null;
            aval1 = null;
            objectName = ObjectName;

            for (var _p = GridPlane; err == null && _p != null; _p = _p.ParentPlane)
            {
                err = _p.Save(ref aval1, true);
            }

            return err == null;
        }
        
        /// <summary>
        /// Writes the edited value back to the workspace. It gets a name if there is none, confirms
        /// before overwriting another object under a changed name, and saves each plane from the
        /// current one outward. On success it clears the dirty flags, notifies listeners and runs
        /// the edit-saved handlers. It returns false on cancel or failure.
        /// </summary>
        public bool Save(bool saveAs = false)
        {
            // An unnamed value first opens the name dialog, and cancelling that dialog aborts the
            // save.
            if (string.IsNullOrWhiteSpace(ObjectName))
            {
                if (!EditVarName())
                {
                    return false;
                }
            }

            var _caption = "Save Variable: " + ObjectName;

            // If SaveAs, check name is not already used in workspace
            if (!string.Equals(PriorVarName, ObjectName)) //Do not check unchanged variable name
            {
                // Reached only when ObjectName differs from PriorVarName, so saving again under
                // the same name never prompts. A target that already exists as a variable or
                // function asks first. Example: renaming A to B, where B is a function, names B as
                // a function in the question.
                var _cl = SessToApl.GetNameClass(ObjectName);
                if (_cl == SessionNameClass.AS_VARIABLE || _cl == SessionNameClass.AS_FUNCTION)
                {
                    var _txt = new StringBuilder();

                    var _oldName = string.IsNullOrEmpty(PriorVarName)
                        ? "No name provided..."
                        : PriorVarName;

                    _txt.Append($"In the editor this variables's name was changed from '{_oldName}' to '{ObjectName}'.");
                    var _typeText = _cl == SessionNameClass.AS_VARIABLE ? "variable" : "function";
                    _txt.Append($" {ObjectName} already exists in the workspace as a {_typeText}.");
                    _txt.AppendLine();
                    _txt.AppendLine();
                    _txt.AppendLine($"Overwrite {ObjectName} with the variable definition in the editor now?");
                    _txt.AppendLine();
                    _txt.Append($"Click 'Yes' and the {ObjectName} object will be updated in the workspace, if possible.  Click 'No' and no modification of the workspace will be made.");

                    // Choosing No leaves the workspace unchanged and returns false.
                    if (MessageBoxResult.No == MessageBox.Show(_txt.ToString(), _caption,
                        MessageBoxButton.YesNo, MessageBoxImage.Question))
                    {
                        return false;
                    }
                }
            }

            string _err = null;

            // Each plane saves with a fresh null value and false as the second argument, innermost
            // first, and the loop stops at the first error.
            for (var _p = GridPlane; _err == null && _p != null; _p = _p.ParentPlane)
            {
                Aval _aval = null;

                // The plane's Save may move keyboard focus, so the element that had focus is
                // captured before it and restored through the main window afterwards.
                var _focus = Keyboard.FocusedElement;
                _err = _p.Save(ref _aval, false);
                mainWindow?.FocusOnIntendedFocusTarget(_focus as UIElement);
            }

            if (_err == null)
            {
                // Save OK...
                for (var _p = GridPlane; _p != null; _p = _p.ParentPlane)
                {
                    // All planes are marked clean only after every one of them saved, so a partial
                    // failure leaves the dirty flags in place.
                    _p.ClearDirty();
                }

                UpdateRecentObjectsList?.Invoke(this, EventArgs.Empty);
                this.PriorVarName = this.ObjectName;

                // The name is copied into a local before the background task starts, so a later
                // rename cannot change which name the edit-saved handlers receive.
                string _name = ObjectName;
                Task.Run(() =>
                {
                    apl.editEventsObject.RunEditSavedEventHandlers(_name);
                });
                return true;
            }

            // Save *not* OK, Show Error and return
            this.GetMainWindow()?.OnApl_OnBell(1);
            // On failure the main window rings the bell first, and then a modal error box is
            // shown.
            MessageBox.Show("Varible definition " + ObjectName + " cannot be saved.",
                "Save Variable Definition", MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }

        public static UCVEdit.GridCommand SaveAsCommand { get; } =
            new UCVEdit.GridCommand("SaveAsCommand");

        public void SaveAsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void SaveAsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Save(true);
        }

        public static UCVEdit.GridCommand SaveAndEndCommand { get; } =
            new UCVEdit.GridCommand("SaveAndEndCommand", new KeyGesture(Key.E, ModifierKeys.Control));

        public void SaveAndEndCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Closes only after a successful save, so a cancelled or failed save leaves the editor
        /// open.
        /// </summary>
        public void SaveAndEndCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!Save(false))
            {
                return;
            }

            QuitCommand_Executed(sender, e);
        }

        public static UCVEdit.GridCommand QuitCommand { get; } =
            new UCVEdit.GridCommand("QuitCommand", new KeyGesture(Key.Q, ModifierKeys.Control));

        public void QuitCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// A modal editor closes the WinEditVarModal window found above it in the visual tree. A
        /// docked editor closes its pane through the docking manager's layout.
        /// </summary>
        public void QuitCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.IsModalEditor)
            {
                WinEditVarModal _wevm = this.FindUpVisualTree<WinEditVarModal>();
                _wevm.Close();
            }
            else
            {
                DockingManagerEx _docker = this.Parent as DockingManagerEx;
                if (_docker != null)
                {
                    // Ucv was triggered by a key press so is not the active content.
                    if (_docker.ActiveContent == null)
                    {
                        // With no active content, the LayoutAnchorable whose Content is this
                        // control is made active, so the Close below acts on this editor's pane.
                        var _actElt = _docker.Layout.Descendents().OfType<LayoutAnchorable>()
                            .FirstOrDefault(elt => elt.Content == this);
                        if (_actElt != null)
                        {
                            _docker.ActiveContent = _actElt;
                        }
                    }

                    // Closes whatever the layout reports as active content, which is this editor's
                    // pane after the step above.
                    _docker.Layout.ActiveContent.Close();
                }
            }
        }


        #endregion

        /// <summary>
        /// Ctrl+Shift+R hands off to the main window's clear-workspace handler. The static field is
        /// declared below the property, but the property reads it only at run time.
        /// </summary>
        public static RoutedCommand UCClearWSCommand
        {
            get { return _ucClearWSCommand; }
        }

        private void UCClearWSCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UCClearWSCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            mainWindow?.ClearWSCommand_Executed(sender, e);
        }

        private static RoutedCommand _ucClearWSCommand = new RoutedCommand("UCClearWSCommand",
            typeof(UCVEdit),
            new InputGestureCollection(new InputGestureCollection(new InputGesture[]
                {new KeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift)})));

        #region

        /// <summary>
        /// User selection in the grid: the grid's selected cells become the plane's selection
        /// through the Selection setter, which re-selects them under ChangingSelection. The cell
        /// caption is updated, and the current cell's shape and type are shown. Changes made by
        /// code are ignored through ChangingSelection.
        /// </summary>
        private void DataGrid_OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (!ChangingSelection)
            {
                var Selection = new VEditSelection(this.DataGrid.SelectedCells);
                this.Selection = Selection;
                CellSelectCaption = Selection.GetCellSelectCaption(this.axesIo);

                var _cell = DataGrid.CurrentCell;
                if (_cell.Item is VEditRow _row)
                {
                    if (_cell.Column is VEditColumn _col)
                    {
                        UpdateCurrCell(_row.RowIndex, _col.ColIndex);
                    }
                }
            }
        }

        /// <summary>
        /// The status path shows the current cell's index in plane terms, from
        /// GridPlane.FormatIndex with the index origin, followed by the drill path. Nothing happens
        /// when the current item is not a VEditRow in a VEditColumn.
        /// </summary>
        private void DataGrid_OnCurrentCellChanged(object sender, EventArgs e)
        {
            var _cell = DataGrid.CurrentCell;
            if (_cell.Item is VEditRow _row)
            {
                if (_cell.Column is VEditColumn _col)
                {
                    StatusPath = GridPlane.FormatIndex(_row.RowIndex, _col.ColIndex, this.axesIo) +
                                 GridPlane.DrillPath;
                }
            }
        }

        /// <summary>
        /// IsChecked is null only in a three-state toggle's indeterminate state, and then nothing
        /// happens. Otherwise the view plane's Transpose flag is set and the new view is applied
        /// through a VEditNavViewAction.
        /// </summary>
        private void ArrayTranspose_OnClick(object sender, RoutedEventArgs e)
        {
            if (ArrayTranspose.IsChecked.HasValue)
            {
                var _viewPlane = GridPlane.ViewPlane;
                _viewPlane.Transpose = ArrayTranspose.IsChecked.Value;
                EditActions.Do(new VEditNavViewAction(this, _viewPlane));
            }
        }

        private void DataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Opens the single selected grid cell as a nested plane through a VEditNavIntoAction. It
        /// does nothing in text view or for a multi-cell selection.
        /// </summary>
        private void NavIntoButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!GridPlane.TextView)
            {
                var _sel = Selection;
                if (_sel.IsScalar)
                {
                    EditActions.Do(new VEditNavIntoAction(this, _sel.RowStart, _sel.ColStart));
                }
            }
        }

        /// <summary>
        /// Press-and-hold on the back button while nested builds a menu with one entry per level
        /// above the current plane. Each entry's Tag holds the number of back steps needed to reach
        /// that level.
        /// </summary>
        private void DataGrid_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (GridPlane.ParentPlane != null)
            {
                if (sender is Button _button)
                {
                    BeginDelay(_button, () =>
                    {
                        var _contextMenu = _button.ContextMenu;
                        _contextMenu.Items.Clear();
                        var _steps = 0;
                        // Example: nested two deep (current plane, then parent, then root). The
                        // loop adds step 1 for the current plane and step 2 for its parent, and
                        // stops at the root because the root has no ParentPlane.
                        for (VEditPlane _plane = this.GridPlane; _plane?.ParentPlane != null; _plane = _plane.ParentPlane)
                        {
                            var _mi = new MenuItem
                            {
                                Header = "Back out from " + _plane.DrillCaptionPrefix,
                                Tag = ++_steps,
                            };
                            _mi.Click += NavBackMenuItem_OnClick;
                            _contextMenu.Items.Add(_mi);
                        }

                        _button.ContextMenu = _contextMenu;
                        _button.ContextMenu.IsEnabled = true;
                        _button.ContextMenu.PlacementTarget = _button;
                        _button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                        _button.ContextMenu.IsOpen = true;
                    });
                }
            }
        }

        /// <summary>
        /// Runs one VEditNavBackAction per step stored in the menu item's Tag. For example, Tag 2
        /// backs out two levels.
        /// </summary>
        private void NavBackMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem _menuItem)
            {
                if (_menuItem.Tag is int _steps)
                {
                    for (var _i = 0; _i < _steps; _i++)
                    {
                        Do(new VEditNavBackAction(this));
                    }
                }
            }
        }

        /// <summary>
        /// A plain click backs out by one level.
        /// </summary>
        private void NavBackButton_OnClick(object sender, RoutedEventArgs e)
        {
            Do(new VEditNavBackAction(this));
        }

        private void EditModeToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TODO: EditModeToggleButton not yet implemented");
        }

        /// <summary>
        /// A quick click undoes one action. Cancelling the pending hold delay stops the history
        /// menu from opening as well. Focus is captured before the undo and restored through the
        /// main window afterwards.
        /// </summary>
        private void NavUndoButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (EditActions.CanUndo)
            {
                CancelDelay();
                var _focus = Keyboard.FocusedElement;
                EditActions.Undo(null);
                mainWindow?.FocusOnIntendedFocusTarget(_focus as UIElement);
            }
        }

        /// <summary>
        /// Holding the button for 250 ms opens a menu of up to 20 undo entries, but only when there
        /// is something to undo.
        /// </summary>
        private void NavUndoButton_OnPreviewMouseDown(object sender, RoutedEventArgs e)
        {
            if (EditActions.CanUndo)
            {
                if (sender is Button _button)
                {
                    BeginDelay(_button, () => { EditActions.ShowUndoMenu(_button, 20); });
                }
            }
        }
        
        private void NavRedoButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (EditActions.CanRedo)
            {
                CancelDelay();
                var _focus = Keyboard.FocusedElement;
                EditActions.Redo(null);
                mainWindow?.FocusOnIntendedFocusTarget(_focus as UIElement);
            }
        }

        /// <summary>
        /// Holding the redo button for 250 ms opens a menu of up to 20 redo entries, but only when
        /// there is something to redo.
        /// </summary>
        private void NavRedoButton_OnPreviewMouseDown(object sender, RoutedEventArgs e)
        {
            if (EditActions.CanRedo)
            {
                if (sender is Button _button)
                {
                    BeginDelay(_button, () => { EditActions.ShowRedoMenu(_button, 20); });
                }
            }
        }

        /// <summary>
        /// In text view, cut goes to AvalonEdit's own Cut, and the event is marked handled.
        /// </summary>
        private void EditCutButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (aeTextEditor.IsVisible)
            {
                aeTextEditor.Cut();
                e.Handled = true;
            }
            else
            {
                MessageBox.Show("TODO: EditCutButton not yet implemented");
            }
        }

        private void EditCopyButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (aeTextEditor.IsVisible)
            {
                aeTextEditor.Copy();
                e.Handled = true;
            }
            else
            {
                MessageBox.Show("TODO: EditCopyButton not yet implemented");
            }
        }

        private void EditPasteButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (aeTextEditor.IsVisible)
            {
                aeTextEditor.Paste();
                e.Handled = true;
            }
            else
            {
                MessageBox.Show("TODO: EditPasteButton not yet implemented");
            }
        }

        /// <summary>
        /// A blank shape box is refilled with ⍬ and fully selected. Setting Text raises this
        /// handler again, and this time the text is not blank. Whatever the box holds is stored as
        /// the pending shape string.
        /// </summary>
        private void ArrayShapeTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            string _shapeString = this.ArrayShapeTextBox.Text;
            if (_shapeString.Trim().Length == 0)
            {
                _shapeString = new string('⍬', 1);
                this.ArrayShapeTextBox.Text = _shapeString;
                this.ArrayShapeTextBox.SelectAll();
            }

            this.ArrayShapeEditor.PendingShapeString = _shapeString;
        }

        private void ArrayReshapeButton_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TODO: ArrayReshapeButton_OnClick not yet implemented");
        }

        /// <summary>
        /// Opens the button's context menu below the button. The button must have a ContextMenu
        /// defined.
        /// </summary>
        private void ArrayTypeButton_OnPreviewMouseDown(object sender, RoutedEventArgs e)
        {
            Button _button = sender as Button;
            _button.ContextMenu.IsEnabled = true;
            _button.ContextMenu.PlacementTarget = _button;
            _button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            _button.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Cycles which two adjacent axes of an array of rank 3 or more are shown in the grid.
        /// Displayed axes are marked -1, and every other axis is set back to index 0. Example, rank
        /// 3: [0,-1,-1] becomes [-1,-1,0] and then [0,-1,-1] again.
        /// </summary>
        private void ArrayViewPlaneButton_OnClick(object sender, RoutedEventArgs e)
        {
            var _viewPlane = GridPlane.ViewPlane;
            var _plane = _viewPlane.Plane;
            var _rank = _plane.Length;
            if (_rank > 2)
            {
                // Counts the leading non-negative entries, which gives the position of the first
                // displayed axis.
                var _viewAxis = 0;
                foreach (var _p in _plane)
                {
                    if (_p < 0) break;
                    _viewAxis++;
                }

                // Moves the view one axis to the left, wrapping to the last pair. Example, rank 4:
                // [-1,-1,0,0] gives -1, which wraps to 2, so the result is [0,0,-1,-1].
                _viewAxis--;
                if (_viewAxis < 0)
                    _viewAxis = _rank - 2;

                // The two axes from _viewAxis become -1. All the others are set to 0, so the first
                // slice along each hidden axis is shown.
                var _maxAxis = _viewAxis + 2;
                for (var _i = 0; _i < _rank; _i++)
                {
                    if (_i >= _viewAxis && _i < _maxAxis)
                    {
                        _plane[_i] = -1;
                    }
                    else
                    {
                        _plane[_i] = 0;
                    }
                }

                EditActions.Do(new VEditNavViewAction(this, _viewPlane));
            }
        }

        private void ArrayExecButton_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TODO: ArrayExecButton_OnClick not yet implemented");
        }

        private void CellSelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TODO: CellSelectButton_OnClick not yet implemented");
        }

        /// <summary>
        /// Same as the array shape box: a blank entry is replaced by a selected ⍬, and the text
        /// becomes the cell shape editor's pending shape.
        /// </summary>
        private void CellShapeTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            string _shapeString = this.CellShapeTextBox.Text;
            if (_shapeString.Trim().Length == 0)
            {
                _shapeString = new string('⍬', 1);
                this.CellShapeTextBox.Text = _shapeString;
                this.CellShapeTextBox.SelectAll();
            }

            this.CellShapeEditor.PendingShapeString = _shapeString;
        }

        private void CellReshapeButton_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TODO: CellReshapeButton_OnClick not yet implemented");
        }

        private void CellTypeButton_OnPreviewMouseDown(object sender, RoutedEventArgs e)
        {
            Button _button = sender as Button;
            _button.ContextMenu.IsEnabled = true;
            _button.ContextMenu.PlacementTarget = _button;
            _button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            _button.ContextMenu.IsOpen = true;
        }

        private void CellExecButton_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TODO: CellExecButton_OnClick not yet implemented");
        }

        /// <summary>
        /// CellEditor decides whether a grid edit may start in place. When it cancels the edit, the
        /// cell is opened as a nested plane instead, except when Tab or Return started the edit.
        /// </summary>
        private void DataGrid_OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Row.DataContext is VEditRow _row)
            {
                if (e.Column is VEditColumn _col)
                {
                    CellEditor.OnBeginningEdit(_row.RowIndex, _col.ColIndex, e);
                    if (e.Cancel)
                    {
                        // Tab and Return keep the grid navigation; anything else nests into the cell.
                        if (e.EditingEventArgs is KeyEventArgs _ke)
                        {
                            if (_ke.Key == Key.Tab || _ke.Key == Key.Return)
                            {
                                return;
                            }
                        }

                        // Nest into the row/col
                        EditActions.Do(new VEditNavIntoAction(this, _row.RowIndex, _col.ColIndex));
                    }
                }
            }
        }

        /// <summary>
        /// When typing started the edit, the typed text is passed to CellEditor so the first
        /// keystroke is not lost. Otherwise null is passed.
        /// </summary>
        private void DataGrid_OnPreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (e.Row.DataContext is VEditRow _row)
            {
                if (e.Column is VEditColumn _col)
                {
                    if (e.EditingElement is TextBox _textBox)
                    {
                        if (e.EditingEventArgs is TextCompositionEventArgs _ea)
                        {
                            CellEditor.OnPreparingCellForEdit(_row.RowIndex, _col.ColIndex, _textBox, _ea.Text);
                        }
                        else
                        {
                            CellEditor.OnPreparingCellForEdit(_row.RowIndex, _col.ColIndex, _textBox, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes whether the edit is being committed or cancelled, along with the editing TextBox,
        /// to CellEditor.OnCellEditEnding.
        /// </summary>
        private void DataGrid_OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.Row.DataContext is VEditRow _row)
            {
                if (e.Column is VEditColumn _col)
                {
                    if (e.EditingElement is TextBox _textBox)
                    {
                        CellEditor.OnCellEditEnding(_row.RowIndex, _col.ColIndex,
                            e.EditAction == DataGridEditAction.Commit, _textBox);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled only when there is a non-empty selection.
        /// </summary>
        private void Edit_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.Selection != null && !this.Selection.IsEmpty;
        }

        private void EditPaste_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste is disabled when nothing is selected. Otherwise the command keeps routing so that
            // the element holding the focus decides whether the clipboard content can be pasted.
            if (this.Selection == null || this.Selection.IsEmpty)
            {
                e.CanExecute = false;
                e.ContinueRouting = false;
            }
            else
            {
                e.ContinueRouting = true;
            }
        }

        /// <summary>
        /// A selection change made by code leaves the plane's selection alone. A user change is
        /// copied to the plane as a text selection with the editor's start and length. In both
        /// cases the status path is refreshed.
        /// </summary>
        private void TextArea_SelectionChanged(object sender, EventArgs e)
        {
            if (ChangingText || ChangingSelection)
            {
                UpdateTextSelection();
            }
            else
            {
                this.GridPlane.Selection =
                    new VEditSelection(true, this.aeTextEditor.SelectionStart, this.aeTextEditor.SelectionLength);
                UpdateTextSelection();
            }
        }

        /// <summary>
        /// Parses the text on every change to show its current shape. For example, in a matrix
        /// plane, typing a line break changes the row count at once. Undo and redo availability is
        /// refreshed only for user edits.
        /// </summary>
        private void aeTextEditor_TextChanged(object sender, EventArgs e)
        {
            var _shapeEditor = new VEditShapeEditor
            {
                Aval = TextToAval(this.aeTextEditor.Text, this.GridPlane.Aval)
            };
            TextShapeTextBox.Text = _shapeEditor.DisplayShape;

            if (!ChangingText && !ChangingSelection)
            {
                EditActions.UpdateCanDo();
            }
        }

        /// <summary>
        /// Row headers use the display origin: row index 0 shows "1" with origin 1 and "0" with
        /// origin 0.
        /// </summary>
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = $"{e.Row.GetIndex() + this.axesIo}";
        }

        private void ArrayTypeButton_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Focuses the text area in text view. In grid view it selects cell (0,0) when nothing is
        /// selected, otherwise re-selects the first selected cell if its container exists, and
        /// falls back to focusing the grid.
        /// </summary>
        public void SetFocusOnEditedData()
        {
            // ContextIdle priority lets layout and rendering finish first, so the visibility tests
            // and cell containers reflect the view that was just built.
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                if (APLTextEditor.Visibility == Visibility.Visible)
                {
                    APLTextEditor.TextArea.Focus();
                    return;
                }

                if (APLDataGrid.Visibility == Visibility.Visible)
                {
                    if (APLDataGrid.SelectedCells.Count == 0)
                    {
                        DgTools.SelectCellByIndex2(APLDataGrid, 0, 0, true);
                        return;
                    }

                    var _cellInfo = DataGrid.SelectedCells.First();
                    if (DgTools.GetCellFromCellInfo(_cellInfo) != null)
                    {
                        int _rowIndex = APLDataGrid.Items.IndexOf(_cellInfo.Item);
                        int _colIndex = APLDataGrid.Columns.IndexOf(_cellInfo.Column);
                        DgTools.SelectCellByIndex2(APLDataGrid, _rowIndex, _colIndex, true);
                        return;
                    }

                    APLDataGrid.Focus();
                }
            }));
        }

        public string ProductName { get; set; }

        /// <summary>
        /// Lets the user rename the variable, then returns focus to the element that had it before
        /// the dialog opened.
        /// </summary>
        private void bnVarName_OnClick(object sender, RoutedEventArgs e)
        {
            var _focus = Keyboard.FocusedElement;
            EditVarName();
            mainWindow?.FocusOnIntendedFocusTarget(_focus as UIElement);
        }

        /// <summary>
        /// Shows the name dialog modally, owned by this control's window. Afterwards winStates and
        /// ObjectName are copied back from the dialog. Returns true only when the user clicked OK.
        /// </summary>
        private bool EditVarName()
        {
            var _winVarName = new WinVEditVarName
            {
                winStates = winStates,
                VarName = ObjectName,
                ProductName = ProductName,
                Owner = Window.GetWindow(this)
            };
            _winVarName.ShowDialog();
            winStates = _winVarName.winStates;
            ObjectName = _winVarName.VarName;
            return _winVarName.UserClickedOK;
        }

        /// <summary>
        /// Key handling for the text editor, tried in this order: user tool shortcuts, the
        /// insert-key toggle, Enter, Ctrl+Space, Tab, APL character mapping, then Ctrl+J. Each of
        /// the first five returns as soon as it applies.
        /// </summary>
        private void AeTextEditor_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var _textEditor = e.Source as TextEditor;
            if (_textEditor != null)
            {
                MainWindow _mainWindow = this.GetMainWindow();
                if (_mainWindow != null)
                {
                    // A key used by a user tool shortcut stops here. The insert-key check returns
                    // early but leaves Handled as it was.
                    e.Handled = _mainWindow.ExecuteAplUserToolUponShortCut(sender, e);
                    if (e.Handled)
                    {
                        return;
                    }

                    if (_mainWindow.UpdateStatusBarFromFloatingUserControlInsertKeyToggle(e.Key, this))
                    {
                        return;
                    }
                }

                var _modifiers = e.KeyboardDevice.Modifiers;

                // Enter with no modifiers inserts a new line, indented from the previous line when
                // the option is set. Handled follows the helper's result, so a false result leaves
                // Enter to AvalonEdit.
                if (e.Key == Key.Enter || e.Key == Key.Return)
                {
                    if (_modifiers == ModifierKeys.None)
                    {
                        e.Handled = PreviewKeyDownSharedCommands.InsertNewLineInTextEditor(APLTextEditor,
                            aplEditorOptions.IndentNewLineBasedOnPriorLineIndentInVarEd);
                        return;
                    }
                }

                // Ctrl+Space inserts a space and Ctrl+Shift+Space deletes one through
                // AvalonEditTools. Ctrl+Alt+Space is excluded.
                if (e.Key == Key.Space && _modifiers.HasFlag(ModifierKeys.Control) && !_modifiers.HasFlag(ModifierKeys.Alt))
                {
                    if (_modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        e.Handled = AvalonEditTools.DeleteStringFromTextEditor(ref _textEditor, " ", true, true, false, true);
                        return;
                    }

                    e.Handled = AvalonEditTools.InsertStringIntoTextEditor(ref _textEditor, " ", true, true, false, true, false);
                    return;
                }

                // Tab without Ctrl or Alt is handled by ProcessTabIntoTextEditor. Shift is passed
                // on, along with the tab expansion and tab width options.
                if (e.Key == Key.Tab && !_modifiers.HasFlag(ModifierKeys.Control) && !_modifiers.HasFlag(ModifierKeys.Alt))
                {
                    e.Handled = AvalonEditTools.ProcessTabIntoTextEditor(ref _textEditor, _modifiers.HasFlag(ModifierKeys.Shift),
                        aplEditorOptions.ExpandTabsInVariableEditor, aplEditorOptions.NumberOfSpacesInTab, true);
                    return;
                }

                // When Ctrl is up and the key is not a modifier key, KbdDefn maps the key plus Alt
                // and Shift to an APL character, which is typed through PerformTextInput. A result
                // of -1 means there is no mapping, and the key goes on to AvalonEdit.
                if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && e.Key != Key.LeftAlt && e.Key != Key.LeftCtrl &&
                    e.Key != Key.LeftShift && e.Key != Key.RightAlt && e.Key != Key.RightCtrl && e.Key != Key.RightShift)
                {
                    int _unicode = KbdDefn.KeyToDecimalUnicode(e.Key, _modifiers.HasFlag(ModifierKeys.Alt),
                        _modifiers.HasFlag(ModifierKeys.Shift), Keyboard.Modifiers.HasFlag(ModifierKeys.Control), false);
                    if (_unicode != -1)
                    {
                        string _text = Convert.ToChar(_unicode).ToString();
                        APLTextEditor.TextArea.PerformTextInput(_text);
                        e.Handled = true;
                    }
                }

                // Ctrl+J without Alt or Shift opens the main window's jump-to-line dialog. The
                // character mapping above is skipped whenever Ctrl is held, so it cannot handle
                // this key first.
                if (e.KeyboardDevice.IsKeyDown(Key.J) && _modifiers.HasFlag(ModifierKeys.Control) &&
                    !_modifiers.HasFlag(ModifierKeys.Alt) && !_modifiers.HasFlag(ModifierKeys.Shift))
                {
                    this.GetMainWindow()?.ShowJumpToLineDialogue();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// A right-button release moves the caret to the mouse position through
        /// MainWindow.MoveCaretToMousePosition, so caret-based commands act on the clicked text.
        /// </summary>
        private void aeTextEditor_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is TextEditor _textEditor)
            {
                e.Handled = MainWindow.MoveCaretToMousePosition(_textEditor);
            }
        }

        /// <summary>
        /// Key releases and left-button releases refresh the status path, covering caret moves that
        /// raise no selection change.
        /// </summary>
        private void AeTextEditor_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            UpdateTextSelection();
        }

        private void AeTextEditor_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            UpdateTextSelection();
        }

        /// <summary>
        /// Left and right double-clicks each open the object named at the caret when their own
        /// option is set. With no main window, the event is left unhandled.
        /// </summary>
        private void AeTextEditor_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && aplEditorOptions.MouseDoubleClickLeftOpensObjectNamedAtCaret)
            {
                e.Handled = this.GetMainWindow()?.OpenObjectNamedAtCaretProcess(APLTextEditor.TextArea) ?? false;
            }

            if (e.ChangedButton == MouseButton.Right && aplEditorOptions.MouseDoubleClickRightOpensObjectNamedAtCaret)
            {
                e.Handled = this.GetMainWindow()?.OpenObjectNamedAtCaretProcess(APLTextEditor.TextArea) ?? false;
            }
        }

        /// <summary>
        /// Grid key presses only update the insert-mode indicator; the event is never marked
        /// handled.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            MainWindow _mainWindow = this.GetMainWindow();
            if (_mainWindow != null)
            {
                _mainWindow.UpdateStatusBarFromFloatingUserControlInsertKeyToggle(e.Key, this);
            }
        }

        /// <summary>
        /// Connects the mini find/replace panel to this text editor, but only while the editor is
        /// visible. It passes the main window, colours, options and the editor labelled "Variable",
        /// and points the find options at that editor. The replace expander is shown.
        /// </summary>
        private void UpdateUcMiniFindRepl()
        {
            if (aeTextEditor.Visibility == Visibility.Visible)
            {
                ucMiniFindRepl_VarEdAE.mainWindow = this.GetMainWindow();
                ucMiniFindRepl_VarEdAE.ProductName = MainWindow.ProductName;
                ucMiniFindRepl_VarEdAE.APLColorSet = APLColorSet;
                ucMiniFindRepl_VarEdAE.aplSessionOptions = aplSessionOptions;
                ucMiniFindRepl_VarEdAE.userControlSource = this;
                ucMiniFindRepl_VarEdAE.TextEditorKVP = new KeyValuePair<TextEditor, string>(aeTextEditor, "Variable");
                ucMiniFindRepl_VarEdAE.aplFindOptions = aplFindOptions;
                ucMiniFindRepl_VarEdAE.aplFindOptions.FindTextEditor = ucMiniFindRepl_VarEdAE.TextEditorKVP;
                ucMiniFindRepl_VarEdAE.expanderReplace.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Reconnects the find panel whenever keyboard focus enters this control while the panel is
        /// visible.
        /// </summary>
        private void ucVEdit_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UCVEdit _ucVEdit && _ucVEdit.IsKeyboardFocusWithin &&
                ucMiniFindRepl_VarEdAE.Visibility == Visibility.Visible)
            {
                UpdateUcMiniFindRepl();
            }
        }

        /// <summary>
        /// Writes the editor text, or the selected part of it, to a .txt file chosen by the user.
        /// An unnamed value asks for a name first, and cancelling stops here without showing the
        /// file dialog. File.WriteAllText writes UTF-8 without a byte-order mark.
        /// </summary>
        private void bnSaveAsTextFile_OnClick(object sender, RoutedEventArgs e)
        {
            var _focus = Keyboard.FocusedElement;
            if (string.IsNullOrWhiteSpace(ObjectName) && !EditVarName())
            {
                return;
            }

            var _dialog = new SaveFileDialog
            {
                FileName = ObjectName + ".txt",
                DefaultExt = ".txt",
                Filter = "Text documents (.txt)|*.txt|All files (*.*)|*.*",
                Title = ProductName + ": Save Variable " + ObjectName + " As Text File",
                AddExtension = true,
                OverwritePrompt = true
            };

            if (_dialog.ShowDialog().GetValueOrDefault())
            {
                // No selection writes the whole text. A single selection segment is written with
                // its starting visual column as leading spaces, with no line break at the end.
                // Example: "xyz" selected from column 3 becomes "   xyz".
                if (aeTextEditor.SelectionLength == 0)
                {
                    File.WriteAllText(_dialog.FileName, aeTextEditor.Text);
                }
                else if (aeTextEditor.TextArea.Selection.Segments.Count() == 1)
                {
                    File.WriteAllText(_dialog.FileName,
                        new string(' ', aeTextEditor.TextArea.Selection.Segments.First().StartVisualColumn) +
                        aeTextEditor.SelectedText);
                }
                else
                {
                    // Several segments, as in a rectangular selection, are written one line each,
                    // padded to their own start column. AppendLine ends every line, including the
                    // last, with Environment.NewLine.
                    var _sb = new StringBuilder();
                    foreach (SelectionSegment _segment in aeTextEditor.TextArea.Selection.Segments)
                    {
                        _sb.AppendLine(new string(' ', _segment.StartVisualColumn) +
                                       aeTextEditor.Document.GetText(_segment.StartOffset, _segment.Length));
                    }

                    File.WriteAllText(_dialog.FileName, _sb.ToString());
                }
            }

            mainWindow?.FocusOnIntendedFocusTarget(_focus as UIElement);
        }
    }
}
