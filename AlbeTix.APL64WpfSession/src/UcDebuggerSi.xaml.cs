/*
 * Shows SI levels in a WPF DataGrid bound to SiColl, and sends navigation, edit and value-tip
 * requests to the main window and the OnApl interface. On Loaded, the control finds its main
 * window and sets the layout DataContext. It also registers class-wide command bindings and hooks
 * the mouse wheel. The level commands and the arrow keys clamp the target index and call
 * ShowSILevel. Selection changes and clicks report the chosen row through
 * DgDebuggerSIClicked_UpdateDebuggerFn. The mouse-button handlers record the DataGridCell under
 * the pointer, and later double clicks and the open command act on that cell. Mouse movement over
 * a cell's text asks OnApl for a value tip and shows it in a popup.
 */
namespace AlbeTix.APL64WpfSession {
    using System.Collections.ObjectModel;
    using System.Linq;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using AlbeTix.AplKeyboardTools;
    using AlbeTix.SessionConfigOpts;
    using BrideTo.Core;
    using AlbeTix.WpfVisualTreeTools;

    public partial class UcDebuggerSi : INotifyPropertyChanged {
        /// <summary>
        /// Fixes the margin image column at 16 units and makes the control itself the grid's
        /// DataContext, so grid bindings resolve against SiColl and the colour properties. The
        /// layoutRoot DataContext, command bindings and wheel hook wait for the first Loaded event.
        /// </summary>
        public UcDebuggerSi() : base() {
            this.InitializeComponent();
            this.debugimagecolumn.Width = 16.0;
            this.dgDebuggerSI.DataContext = this;
        }

        /// <summary>
        /// Refreshed on every Loaded event from PreviewKeyDownSharedCommands.GetMainWindow. The
        /// level commands use it only to restore focus; the other main-window calls go through
        /// GetMainWindow().
        /// </summary>
        public MainWindow mainWindow {
            get;
            set;
        }

        /// <summary>
        /// The default is one AplSessionOptions object created at registration time. Every instance
        /// shares it as its default until a value is assigned.
        /// </summary>
        public static readonly DependencyProperty aplSessionOptionsProperty = DependencyProperty.Register("aplSessionOptions", typeof(AplSessionOptions), typeof(UcDebuggerSi), new PropertyMetadata(new AplSessionOptions()));

        public AplSessionOptions aplSessionOptions {
            get {
                return (AplSessionOptions)this.GetValue(aplSessionOptionsProperty);
            }
            // Only assignments made through this CLR wrapper apply the tooltip behaviour. WPF
            // bindings call SetValue directly and bypass this setter.
            set {
                this.SetValue(aplSessionOptionsProperty, value);
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }

        /// <summary>
        /// Defaults to null. The double-click handler reads its mouse options from here, so a value
        /// must be assigned before the grid receives double clicks.
        /// </summary>
        public static readonly DependencyProperty aplEditorOptionsProperty = DependencyProperty.Register("aplEditorOptions", typeof(AplEditorOptions), typeof(UcDebuggerSi), new PropertyMetadata(null));

        public AplEditorOptions aplEditorOptions {
            get {
                return (AplEditorOptions)this.GetValue(aplEditorOptionsProperty);
            }
            set {
                this.SetValue(aplEditorOptionsProperty, value);
            }
        }
        /// <summary>
        /// Receives Edit calls from Ctrl+Shift+O and ValueTip calls from mouse movement. Both call
        /// sites use it without a null check, so it must be set before input reaches the grid.
        /// </summary>
        public ISessToApl OnApl { get; set; }

        /// <summary>
        /// Write-only mapping: true collapses the margin image column and false shows it. The
        /// dependency-property callback below calls it whenever the stored value changes.
        /// </summary>
        public bool
        SuppressSiMarginInfo {
            set {
                this.debugimagecolumn.Visibility = !value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Stores the flag through SuppressSiMarginInfoProperty, which runs the callback only when
        /// the value actually changes. It then raises SuppressSiMarginInfoChanged on every set,
        /// including repeated sets of the same value.
        /// </summary>
        public bool
        AplSuppressSiMarginInfoColorSet { get { return (bool)this.GetValue(SuppressSiMarginInfoProperty); } set { this.SetValue(SuppressSiMarginInfoProperty, value); if(this.SuppressSiMarginInfoChanged != null) { var evnt = new PropertyChangedEventArgs("SuppressSiMarginInfo"); this.SuppressSiMarginInfoChanged(this, evnt); } } }

        public delegate void SuppressSiMarginInfoChangedEH(
            object source, PropertyChangedEventArgs e);

        /// <summary>
        /// Registered under the name of the write-only property rather than this wrapper. Its
        /// default of false keeps the margin column visible.
        /// </summary>
        public static readonly DependencyProperty SuppressSiMarginInfoProperty = DependencyProperty.Register("SuppressSiMarginInfo", typeof(bool), typeof(UcDebuggerSi), new PropertyMetadata(false, OnSuppressSiMarginInfoChanged));

        /// <summary>
        /// Applies the new flag through the setter and then sets the column visibility directly,
        /// using the same mapping both times.
        /// </summary>
        private static void
        OnSuppressSiMarginInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            UcDebuggerSi ucDbgSi = d as UcDebuggerSi;
            if(ucDbgSi != null) {
                bool newSuppressSiMarginInfoState = (bool)e.NewValue;
                ucDbgSi.SuppressSiMarginInfo = newSuppressSiMarginInfoState;
                ucDbgSi.debugimagecolumn.Visibility = !newSuppressSiMarginInfoState ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public event SuppressSiMarginInfoChangedEH ?
        SuppressSiMarginInfoChanged;

        /// <summary>
        /// Per-instance guard, so the layout DataContext and the PreviewMouseWheel subscription are
        /// set up once per instance. Without it, repeated Loaded events would attach the wheel
        /// handler again and forward each wheel event several times.
        /// </summary>
        bool wasUcDebuggerSILoaded = false;

        static bool wereUcDebuggerSICommandsRegistered = false;

        /// <summary>
        /// The main-window lookup and the tooltip reset run on every load; everything inside the
        /// guard runs only on this instance's first load.
        /// </summary>
        private void
        UcDebuggerSi_OnLoaded(object sender, RoutedEventArgs e) {
            this.mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            // Loaded can fire more than once, for example when the panel is docked, undocked or
            // re-parented. Class command bindings apply to the whole type, so registering them
            // again on each load would stack duplicate handlers. A type-wide flag limits command
            // registration to the first load of any instance, and each binding forwards to the
            // instance that receives the command.
            if(!this.wasUcDebuggerSILoaded) {
                this.layoutRoot.DataContext = this;
                if(!wereUcDebuggerSICommandsRegistered) {
                    // Each lambda casts the sender to UcDebuggerSi. Class bindings for this type
                    // are invoked with the receiving instance as the sender, so the cast holds.
                    CommandManager.RegisterClassCommandBinding(typeof(UcDebuggerSi), new CommandBinding(OpenObjectNamedAtCaretCommand, (s, a) => ((UcDebuggerSi)s).OpenObjectNamedAtCaretCommand_Executed(s, a), (s, a) => ((UcDebuggerSi)s).OpenObjectNamedAtCaretCommand_CanExecute(s, a)));
                    CommandManager.RegisterClassCommandBinding(typeof(UcDebuggerSi), new CommandBinding(TopSILevelCommand, (s, a) => ((UcDebuggerSi)s).TopSILevelCommand_Executed(s, a), (s, a) => ((UcDebuggerSi)s).TopSILevelCommand_CanExecute(s, a)));
                    CommandManager.RegisterClassCommandBinding(typeof(UcDebuggerSi), new CommandBinding(UpOneSILevelCommand, (s, a) => ((UcDebuggerSi)s).UpOneSILevelCommand_Executed(s, a), (s, a) => ((UcDebuggerSi)s).UpOneSILevelCommand_CanExecute(s, a)));
                    CommandManager.RegisterClassCommandBinding(typeof(UcDebuggerSi), new CommandBinding(DownOneSILevelCommand, (s, a) => ((UcDebuggerSi)s).DownOneSILevelCommand_Executed(s, a), (s, a) => ((UcDebuggerSi)s).DownOneSILevelCommand_CanExecute(s, a)));
                    CommandManager.RegisterClassCommandBinding(typeof(UcDebuggerSi), new CommandBinding(BottomSILevelCommand, (s, a) => ((UcDebuggerSi)s).BottomSILevelCommand_Executed(s, a), (s, a) => ((UcDebuggerSi)s).BottomSILevelCommand_CanExecute(s, a)));
                    CommandManager.RegisterClassCommandBinding(typeof(UcDebuggerSi), new CommandBinding(ShowHideDebuggerCommand, (s, a) => ((UcDebuggerSi)s).ShowHideDebuggerCommand_Executed(s, a), (s, a) => ((UcDebuggerSi)s).ShowHideDebuggerCommand_CanExecute(s, a)));
                    wereUcDebuggerSICommandsRegistered = true;
                }
                this.PreviewMouseWheel += this.UcDebuggerSi_PreviewMouseWheel;
                this.wasUcDebuggerSILoaded = true;
            }
            ToolTipBehavior.ResetToolTipBehavior(this);
        }

        /// <summary>
        /// Passes the original sender and event args through, so anything the main window's handler
        /// does, such as setting Handled, applies to this control's wheel event.
        /// </summary>
        void
        UcDebuggerSi_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            this.GetMainWindow()?.MainWindow_PreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Gesture is Ctrl with the numeric keypad multiply key. The owner type is MainWindow, but
        /// the command is handled through this control's class binding.
        /// </summary>
        private static RoutedCommand _topSILevelCommand = new RoutedCommand("TopSILevelCommand", typeof(MainWindow), new InputGestureCollection(new KeyGesture[] { new KeyGesture(Key.Multiply, ModifierKeys.Control) }));
        public static RoutedCommand TopSILevelCommand { get { return _topSILevelCommand; } }

        /// <summary>
        /// Always enabled; the Executed handler deals with an empty stack itself.
        /// </summary>
        void
        TopSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Top is index 0. Focus is captured before ShowSILevel and passed to
        /// FocusOnIntendedFocusTarget so it can be steered back afterwards. With no levels, focus
        /// goes to the session command line instead. SiColl must be non-null here.
        /// </summary>
        void
        TopSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            if(this.SiColl.Count > 0) {
                var previouslyFocusedElement = Keyboard.FocusedElement;
                this.GetMainWindow()?.ShowSILevel(0);
                this.mainWindow?.FocusOnIntendedFocusTarget(previouslyFocusedElement as UIElement);
            }
            else
                this.GetMainWindow()?.SetFocusSessionCmdLine();
        }

        private static RoutedCommand _upOneSILevelCommand = new RoutedCommand("UpOneSILevelCommand", typeof(MainWindow), new InputGestureCollection(new KeyGesture[] { new KeyGesture(Key.Subtract, ModifierKeys.Control) }));
        public static RoutedCommand UpOneSILevelCommand { get { return _upOneSILevelCommand; } }

        void
        UpOneSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Moves to the selected index minus one, clamped at 0. For example, selection 3 goes to 2,
        /// and selection 0 or no selection (-1) both give Max(0, negative) = 0.
        /// </summary>
        void
        UpOneSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            if(this.SiColl.Count > 0) {
                var previouslyFocusedElement = Keyboard.FocusedElement;
                this.GetMainWindow()?.ShowSILevel(Math.Max(0, this.dgDebuggerSI.SelectedIndex - 1));
                this.mainWindow?.FocusOnIntendedFocusTarget(previouslyFocusedElement as UIElement);
            }
            else
                this.GetMainWindow()?.SetFocusSessionCmdLine();
        }

        private static RoutedCommand _downOneSILevelCommand = new RoutedCommand("DownOneSILevelCommand", typeof(MainWindow), new InputGestureCollection(new KeyGesture[] { new KeyGesture(Key.Add, ModifierKeys.Control) }));
        public static RoutedCommand DownOneSILevelCommand { get { return _downOneSILevelCommand; } }

        void
        DownOneSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Moves to the selected index plus one, clamped at the last level. For example, with 4
        /// levels, selection 3 gives Min(3, 4) = 3 and stays put, while no selection (-1) gives
        /// level 0.
        /// </summary>
        void
        DownOneSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            if(this.SiColl.Count > 0) {
                var previouslyFocusedElement = Keyboard.FocusedElement;
                this.GetMainWindow()?.ShowSILevel(Math.Min(this.SiColl.Count - 1, this.dgDebuggerSI.SelectedIndex + 1));
                this.mainWindow?.FocusOnIntendedFocusTarget(previouslyFocusedElement as UIElement);
            }
            else
                this.GetMainWindow()?.SetFocusSessionCmdLine();
        }

        private static RoutedCommand _bottomSILevelCommand = new RoutedCommand("BottomSILevelCommand", typeof(MainWindow), new InputGestureCollection(new KeyGesture[] { new KeyGesture(Key.Divide, ModifierKeys.Control) }));
        public static RoutedCommand BottomSILevelCommand { get { return _bottomSILevelCommand; } }

        void
        BottomSILevelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Bottom is the last index, Count - 1; with 4 levels that is level 3.
        /// </summary>
        void
        BottomSILevelCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            if(this.SiColl.Count > 0) {
                UIElement previouslyFocusedElement = Keyboard.FocusedElement as UIElement;
                this.GetMainWindow()?.ShowSILevel(this.SiColl.Count - 1);
                this.mainWindow?.FocusOnIntendedFocusTarget(previouslyFocusedElement as UIElement);
            }
            else
                this.GetMainWindow()?.SetFocusSessionCmdLine();
        }

        /// <summary>
        /// Gesture is Ctrl+D, and unlike the level commands its owner type is this control.
        /// </summary>
        private static RoutedCommand _ShowHideDebuggerCommand = new RoutedCommand("ShowHideDebuggerCommand", typeof(UcDebuggerSi), new InputGestureCollection(new KeyGesture[] { new KeyGesture(Key.D, ModifierKeys.Control) }));
        public static RoutedCommand ShowHideDebuggerCommand { get { return _ShowHideDebuggerCommand; } }

        /// <summary>
        /// Enabled only when the AutoShowHideDebugger session option is on; otherwise WPF treats
        /// the command as disabled and Ctrl+D does nothing here.
        /// </summary>
        void
        ShowHideDebuggerCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = this.aplSessionOptions.AutoShowHideDebugger;
        }

        /// <summary>
        /// Calls the main window's own show/hide handler directly, passing null for both the sender
        /// and the args.
        /// </summary>
        void
        ShowHideDebuggerCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            this.GetMainWindow()?.ShowHideDebuggerCommand_Executed(null, null);
        }

        /// <summary>
        /// Gesture is Ctrl+Shift+O. The grid's PreviewKeyDown handler also checks Ctrl+Shift+O and
        /// marks the key handled when a row is selected.
        /// </summary>
        private static RoutedCommand _OpenObjectNamedAtCaretCommand = new RoutedCommand("OpenObjectNamedAtCaretCommand", typeof(UcDebuggerSi), new InputGestureCollection(new KeyGesture[] { new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift) }));
        public static RoutedCommand OpenObjectNamedAtCaretCommand { get { return _OpenObjectNamedAtCaretCommand; } }

        void
        OpenObjectNamedAtCaretCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Acts on the cell recorded by the last right-button press, not on the keyboard selection,
        /// and only when the sender is this control type.
        /// </summary>
        void
        OpenObjectNamedAtCaretCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            if(sender is UcDebuggerSi) {
                this.GetMainWindow().OpenObjectNamedAtCaretProcessSi(currentDgCellRight);
            }
        }

        /// <summary>
        /// Updated on each right-button press with the nearest DataGridCell above the element under
        /// the pointer. If nothing is directly under the mouse, the previous cell is kept.
        /// </summary>
        System.Windows.Controls.DataGridCell currentDgCellRight;

        private void
        TbxUcDebuggerSi_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            // Mouse.DirectlyOver gives the innermost element under the pointer, which may be
            // deeper than the sender, so the cell search starts from the real hit element.
            var dObj = Mouse.DirectlyOver;
            if(dObj != null) {
                this.currentDgCellRight = (dObj as DependencyObject).FindUpVisualTree<DataGridCell>();
            }
        }

        /// <summary>
        /// Left-button counterpart; it is read only by the double-click handler.
        /// </summary>
        System.Windows.Controls.DataGridCell currentDgCellLeft;

        private void
        TbxUcDebuggerSi_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var dObj = Mouse.DirectlyOver;
            if(dObj != null) {
                this.currentDgCellLeft = (dObj as DependencyObject).FindUpVisualTree<DataGridCell>();
            }
        }

        /// <summary>
        /// Each button opens the object from the cell recorded by that button's preview press
        /// handler, and only when the matching editor option is on. Handled takes the main window's
        /// result, or false when no main window is found.
        /// </summary>
        private void
        TbxUcDebuggerSi_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if(e.ChangedButton == MouseButton.Left && this.aplEditorOptions.MouseDoubleClickLeftOpensObjectNamedAtCaret) {
                e.Handled = this.GetMainWindow()?.OpenObjectNamedAtCaretProcessSi(currentDgCellLeft) ?? default(bool);
            }
            if(e.ChangedButton == MouseButton.Right && this.aplEditorOptions.MouseDoubleClickRightOpensObjectNamedAtCaret) {
                e.Handled = this.GetMainWindow()?.OpenObjectNamedAtCaretProcessSi(currentDgCellRight) ?? default(bool);
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Change notification for the plain CLR properties below, which XAML binds to through the
        /// DataContext set in the constructor and on Loaded.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the caller's name when none is given; the setters here pass
        /// nameof explicitly.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "") {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        //
        // Colors
        //

        #region DGForegroundColor
        SolidColorBrush _DGForegroundColor;
        /// <summary>
        /// Plain field-backed property; each assignment raises PropertyChanged, even when the value
        /// is unchanged.
        /// </summary>
        public SolidColorBrush DGForegroundColor {
            get {
                return this._DGForegroundColor;
            }
            set {
                this._DGForegroundColor = value;
                this.OnPropertyChanged(nameof(DGForegroundColor));
            }
        }
        #endregion

        #region DGBackgroundColor
        Color _DGBackgroundColor;
        public Color DGBackgroundColor {
            get {
                return this._DGBackgroundColor;
            }
            set {
                this._DGBackgroundColor = value;
                this.OnPropertyChanged(nameof(DGBackgroundColor));
            }
        }
        #endregion

        #region DGBackgroundSCB
        SolidColorBrush _DGBackgroundSCB;
        public SolidColorBrush DGBackgroundSCB {
            get {
                return this._DGBackgroundSCB;
            }
            set {
                this._DGBackgroundSCB = value;
                this.OnPropertyChanged(nameof(DGBackgroundSCB));
            }
        }
        #endregion

        #region DGBackground
        /// <summary>
        /// Unlike its neighbours, this one is a dependency property, so it changes through SetValue
        /// rather than PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty DGBackgroundProperty = DependencyProperty.Register("DGBackground", typeof(Color), typeof(UcDebuggerSi), new FrameworkPropertyMetadata(null));
        public Color DGBackground { get { return (Color)this.GetValue(DGBackgroundProperty); } set { this.SetValue(DGBackgroundProperty, value); } }
        #endregion

        #region ExecutingHilite
        //
        // Session executing function hilite colour.
        //
        AplColorSpec _ExecutingHilite;
        public AplColorSpec ExecutingHilite {
            get {
                return this._ExecutingHilite;
            }
            set {
                this._ExecutingHilite = value;
                this.OnPropertyChanged(nameof(ExecutingHilite));
            }
        }
        #endregion

        #region SiColl
        //
        // Session SI collection.
        //
        ObservableCollection<SiLevel> _SiColl;
        /// <summary>
        /// Assigning a new collection raises PropertyChanged so bindings switch to it. Adds and
        /// removes inside the collection are reported by ObservableCollection itself. The command
        /// and key handlers read Count directly.
        /// </summary>
        public ObservableCollection<SiLevel> SiColl {
            get {
                return this._SiColl;
            }
            set {
                this._SiColl = value;
                this.OnPropertyChanged(nameof(SiColl));
            }
        }
        #endregion
        /// <summary>
        /// Returns "Debug: " followed by level 0's Display when at least one level exists;
        /// otherwise it returns "Debugger". For example, a first level showing X yields "Debug: X".
        /// </summary>
        public string currSiDisplay { get { return this.SiColl != null && this.SiColl.Count() > 0 ? "Debug: " + this.SiColl[0].Display : "Debugger"; } }

        #region APLColorSet
        AplColorSet _APLColorSet;
        /// <summary>
        /// The setter reads ColorInFunctions from the new value, so the value must be non-null. It
        /// sets the grid background from the Functions colour spec of this set, or of its no-colour
        /// set when function colouring is off.
        /// </summary>
        public AplColorSet APLColorSet {
            get {
                return this._APLColorSet;
            }
            set {
                this._APLColorSet = value;
                this.OnPropertyChanged(nameof(APLColorSet));
                if(this.APLColorSet.ColorInFunctions)
                    this.dgDebuggerSI.Background = ((AplColorSet)this.APLColorSet).GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.Functions).ColorBackground;
                else
                    this.dgDebuggerSI.Background = ((AplColorSet)this.APLColorSet.GetAPLNoColorColorSet()).GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.Functions).ColorBackground;
            }
        }
        #endregion

        public delegate void APLSiLevelClickedEH(
            object source,
            SelectionChangedEventArgs e);

        public event
        APLSiLevelClickedEH APLSiLevelClicked;

        /// <summary>
        /// Sends the newly selected level index to the main window. It ignores -1, which occurs
        /// when the selection is cleared or the items change.
        /// </summary>
        void
        dgDebuggerSI_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            DataGrid? dataGrid = sender as DataGrid;
            if(dataGrid == null) return;
            if(dataGrid.SelectedIndex < 0) return;
            this.GetMainWindow()?.DgDebuggerSIClicked_UpdateDebuggerFn(dataGrid.SelectedIndex);
        }

        /// <summary>
        /// Also reports on mouse-up, because clicking the row that is already selected raises no
        /// SelectionChanged but should still update the debugger function.
        /// </summary>
        private void
        dgDebuggerSI_PreviewMouseLeftButtonUp(
            object sender,
            MouseButtonEventArgs e) {
            DataGrid? dataGrid = sender as DataGrid;
            if(dataGrid == null) return;
            if(dataGrid.SelectedIndex < 0) return;
            this.GetMainWindow()?.DgDebuggerSIClicked_UpdateDebuggerFn(dataGrid.SelectedIndex);
        }

        /// <summary>
        /// Keys are tried in a fixed order: value-tip dismissal, user tool shortcuts, the Insert
        /// toggle, Ctrl+J, Ctrl+Shift+O, the arrow keys, then glyph input. The first step that
        /// claims a key returns, so earlier steps take priority over later ones.
        /// </summary>
        private void
        dgDebuggerSI_OnPreviewKeyDown(object sender, KeyEventArgs e) {
            MainWindow mainWindow = this.GetMainWindow();
            if(mainWindow == null)
                return;
            
            //  Get rid of value tip, if it is open.
            if(this.popupValueTip.IsOpen) {
                // Any key closes the popup. Escape is consumed by the close alone so it does not
                // also reach later steps; other keys carry on.
                this.popupValueTip.IsOpen = false;
                if(e.Key == Key.Escape) {
                    e.Handled = true;
                    return;
                }
            }
            //  Process debugger window keys first.
            // Execute APL user defined key (e.g. ⌶, etc).
            e.Handled = mainWindow.ExecuteAplUserToolUponShortCut(sender, e);
            if(e.Handled == true) return;

            // Process Insert key toggle.
            if(mainWindow.UpdateStatusBarFromFloatingUserControlInsertKeyToggle(e.Key, this)) { return; }

            // Ctrl+J: jump to line.
            if(e.KeyboardDevice.IsKeyDown(Key.J) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift)) {
                this.GetMainWindow()?.ShowJumpToLineDialogue();
                e.Handled = true;
                return;
            }

            if(e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows)) {
                if(e.Key == Key.O) {
                    // Get VariableName from DataGrid.
                    int selectedIdx = this.dgDebuggerSI.SelectedIndex;
                    if(selectedIdx != -1) {
                        var selectedItem = this.SiColl[selectedIdx];
                        string variableName = selectedItem.Display;
                        if(!String.IsNullOrEmpty(variableName) && !variableName.Equals("[Immediate Execution]")) {
                            this.OnApl.Edit(variableName, 0, false, false, false);
                        }
                        e.Handled = true;
                        return;
                    }
                }
            }

            // Arrow keys use the same clamping as the Up/Down commands. For example, Down on the
            // last of 4 levels stays at 3. Unlike the commands, no focus is captured or restored
            // here.
            if(this.dgDebuggerSI.SelectedIndex != -1 && this.SiColl.Count > 0) {
                if(e.Key == Key.Down) { // Down arrow - next level
                    this.GetMainWindow()?.ShowSILevel(Math.Min(this.SiColl.Count - 1, this.dgDebuggerSI.SelectedIndex + 1));
                    e.Handled = true;
                    return;
                }
                if(e.Key == Key.Up) { // Up arrow - previous level
                    this.GetMainWindow()?.ShowSILevel(Math.Max(0, this.dgDebuggerSI.SelectedIndex - 1));
                    e.Handled = true;
                    return;
                }
            }

            // Whatever the glyph handler returns becomes the final Handled value for keys not
            // claimed earlier.
            e.Handled = mainWindow.HandleDebuggerPreviewKeyDownGlyph(sender, e);
            if(e.Handled == true) return;

            e.Handled = false;
        }

        /// <summary>
        /// Closes any open tip first, so a tip is visible only while the latest movement produced
        /// one. The pointer maps to the nearest character index (snapToText true). Text, index,
        /// selected level and 1000 go to ValueTip; null means no tip. The result is split on CRLF,
        /// and the first two lines fill the popup, placed against this control.
        /// </summary>
        void
        tbxUcDebuggerSi_MouseMove(object sender, MouseEventArgs e) {
            if(this.popupValueTip.IsOpen) {
                this.popupValueTip.IsOpen = false;
            }

            TextBox tbx = sender as TextBox;
            if(tbx == null) {
                return;
            }

            string inputText = tbx.Text;
            if(string.IsNullOrWhiteSpace(inputText)) {
                return;
            }

            Point mouseOffset = e.GetPosition(tbx);
            int sourceOffset = tbx.GetCharacterIndexFromPoint(mouseOffset, true);
            DataGridRow row = tbx.FindUpVisualTree<DataGridRow>();
            int rowIdx = row.GetIndex();

            string? result = this.OnApl.ValueTip(inputText, sourceOffset, this.dgDebuggerSI.SelectedIndex, 1000);
            if(result == null) {
                return;
            }

            string[] lines = result.Split(["\r\n"], StringSplitOptions.None);
            this.runValueTipLine0.Text = lines[0];
            this.runValueTipLine1.Text = lines[1];
            this.popupValueTip.PlacementTarget = this;
            this.popupValueTip.IsOpen = true;
        }

        /// <summary>
        /// Leaving the text box closes any open value tip.
        /// </summary>
        void
        tbxUcDebuggerSi_MouseLeave(object sender, MouseEventArgs e) {
            if(this.popupValueTip.IsOpen) {
                this.popupValueTip.IsOpen = false;
            }
        }

        /// <summary>
        /// Keyboard focus entering a cell's text box refreshes the status bar's line and row
        /// information.
        /// </summary>
        private void
        tbxUcDebuggerSi_GotKeyboardFocus(
            object sender,
            KeyboardFocusChangedEventArgs e) {
            this.GetMainWindow()?.UpdateStatusBarLineAndRowNumberInfo();
        }
    }
}
