/*
 * Declares, as static fields shared by every editor instance, the routed commands the function
 * editor offers for workspace handling, running and stepping, stack level moves, editing,
 * searching, outlining and glyph work, most of them paired with a keyboard gesture, plus three
 * dependency properties. The commands hold no behavior of their own: a gesture runs one only when
 * an element on the focus route has a CommandBinding for that exact command instance, so the bound
 * handlers decide what each one does. Plain KeyGesture objects cover single keystrokes. The
 * MultiKeyGesture collections are built as separate fields and then passed to the command declared
 * right after each one, so within this file each collection must stay above its command.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.SessionConfigOpts;

#nullable disable

namespace AlbeTix.APL64WpfSession
{

    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// A single flag for the whole process, shared by every UcAplFnEditor rather than held per
        /// control; it starts false and nothing in these declarations sets it.
        /// </summary>
        private static bool _appLevelCommandsRegistered = false;

        #region Workspace, debugging and editing commands

        /// <summary>
        /// Ctrl+Shift+L. KeyGesture matches only when the held modifiers equal its set exactly, so
        /// this does not collide with Ctrl+L (toggle local) or Ctrl+Alt+L (sort locals) further
        /// down.
        /// </summary>
        public static readonly RoutedCommand _loadWSCommand =
            new RoutedCommand("LoadWSCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+Shift+C; exact modifier matching keeps it apart from the editor's Ctrl+C copy and
        /// Ctrl+Alt+C commit below.
        /// </summary>
        public static readonly RoutedCommand _copyWSCommand =
            new RoutedCommand("CopyWSCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+Shift+S, one of three S gestures: Ctrl+S is the editor's own save and Ctrl+Alt+S
        /// saves the workspace after committing all function edits.
        /// </summary>
        public static readonly RoutedCommand _saveWSCommand =
            new RoutedCommand("SaveWSCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift) });

        /// <summary>
        /// F5 with no modifier; the two commands below use Shift+F5 and Ctrl+F5, so the three
        /// differ only in their modifiers.
        /// </summary>
        public static readonly RoutedCommand _runResumeCommand =
            new RoutedCommand("RunResumeCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F5, ModifierKeys.None) });

        /// <summary>
        /// Shift+F5, the shifted sibling of the plain F5 run command.
        /// </summary>
        public static readonly RoutedCommand _runWithEventStopsSuppressedCommand =
            new RoutedCommand("RunwithEventStopsSuppressedCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F5, ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+F5.
        /// </summary>
        public static readonly RoutedCommand _setNextLineCommand =
            new RoutedCommand("SetNextLineCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F5, ModifierKeys.Control) });

        /// <summary>
        /// Start of the F10 family: plain F10 here, Shift+F10 for the line step and Ctrl+F10 for
        /// the primitive step.
        /// </summary>
        public static readonly RoutedCommand _stepToNextStatementCommand =
            new RoutedCommand("StepToNextStatementCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F10, ModifierKeys.None) });

        /// <summary>
        /// Shift+F10.
        /// </summary>
        public static readonly RoutedCommand _stepToNextLineCommand =
            new RoutedCommand("StepToNextLineCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F10, ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+F10.
        /// </summary>
        public static readonly RoutedCommand _stepOverByPrimitiveCommand =
            new RoutedCommand("StepOverByPrimitiveCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F10, ModifierKeys.Control) });

        /// <summary>
        /// Start of the F11 family. The owner type recorded is UCAeSessionCommandLine rather than
        /// this class; that only changes what OwnerType reports, and the command still routes to
        /// wherever this static instance is bound.
        /// </summary>
        public static readonly RoutedCommand _stepIntoFunctionCommand =
            new RoutedCommand("StepIntoFunctionCommand", typeof(UCAeSessionCommandLine),
                new InputGestureCollection { new KeyGesture(Key.F11, ModifierKeys.None) });

        /// <summary>
        /// Shift+F11, with the same recorded owner type as the F11 command above.
        /// </summary>
        public static readonly RoutedCommand _stepOutOfFunctionCommand =
            new RoutedCommand("StepOutOfFunctionCommand", typeof(UCAeSessionCommandLine),
                new InputGestureCollection { new KeyGesture(Key.F11, ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+F11.
        /// </summary>
        public static readonly RoutedCommand _stepIntoByPrimitiveCommand =
            new RoutedCommand("StepIntoByPrimitiveCommand", typeof(UCAeSessionCommandLine),
                new InputGestureCollection { new KeyGesture(Key.F11, ModifierKeys.Control) });

        /// <summary>
        /// F12 with no modifier; the recorded owner type is MainWindow, and Ctrl+F12 below is its
        /// pair.
        /// </summary>
        public static readonly RoutedCommand _copyPendingCodeToAPLCommand =
            new RoutedCommand("CopyPendingCodeToAPLCommand", typeof(MainWindow),
                new InputGestureCollection { new KeyGesture(Key.F12, ModifierKeys.None) });

        /// <summary>
        /// Ctrl+F12, also recorded with MainWindow as owner type.
        /// </summary>
        public static readonly RoutedCommand _editPendingFunctionCommand =
            new RoutedCommand("EditPendingFunctionCommand", typeof(MainWindow),
                new InputGestureCollection { new KeyGesture(Key.F12, ModifierKeys.Control) });

        /// <summary>
        /// The four SI level commands use numeric keypad operator keys with Ctrl: Multiply for top,
        /// Subtract for up one, Add for down one and Divide for bottom. The plus, minus and slash
        /// keys on the main keyboard send other Key values, so they do not trigger these commands.
        /// </summary>
        public static readonly RoutedCommand _topSILevelCommand =
            new RoutedCommand("TopSILevelCommand", typeof(UCAeSessionCommandLine),
                new InputGestureCollection { new KeyGesture(Key.Multiply, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl with the keypad minus key.
        /// </summary>
        public static readonly RoutedCommand _upOneSILevelCommand =
            new RoutedCommand("UpOneSILevelCommand", typeof(UCAeSessionCommandLine),
                new InputGestureCollection { new KeyGesture(Key.Subtract, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl with the keypad plus key.
        /// </summary>
        public static readonly RoutedCommand _downOneSILevelCommand =
            new RoutedCommand("DownOneSILevelCommand", typeof(UCAeSessionCommandLine),
                new InputGestureCollection { new KeyGesture(Key.Add, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl with the keypad slash key.
        /// </summary>
        public static readonly RoutedCommand _bottomSILevelCommand =
            new RoutedCommand("BottomSILevelCommand", typeof(UCAeSessionCommandLine),
                new InputGestureCollection { new KeyGesture(Key.Divide, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+P.
        /// </summary>
        public static readonly RoutedCommand _ucPrintCommand =
            new RoutedCommand("UCPrintCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.P, ModifierKeys.Control) });

        /// <summary>
        /// Built without a gesture collection, so no keystroke can fire it. It runs only through a
        /// command source such as a menu item or button, or a direct Execute call.
        /// </summary>
        public static readonly RoutedCommand _ucNewFunctionCommand =
            new RoutedCommand("UCNewFunctionCommand", typeof(UcAplFnEditor));

        /// <summary>
        /// Has no key gesture either, like the new-function command above.
        /// </summary>
        public static readonly RoutedCommand _ucNewVariableCommand =
            new RoutedCommand("UCNewVariableCommand", typeof(UcAplFnEditor));

        /// <summary>
        /// Ctrl+O; Ctrl+Shift+O below is the variant that works from the caret.
        /// </summary>
        public static readonly RoutedCommand _ucOpenObjectCommand =
            new RoutedCommand("UCOpenObjectCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.O, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+Shift+O.
        /// </summary>
        public static readonly RoutedCommand _OpenObjectNamedAtCaretCommand =
            new RoutedCommand("OpenObjectNamedAtCaretCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift) });

        public static readonly RoutedCommand _IdiomsManagerCommand =
            new RoutedCommand("IdiomsManagerCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Shift) });

        /// <summary>
        /// The third KeyGesture argument is display text only; WPF shows it where the gesture is
        /// presented, such as a menu item's gesture text, and it does not affect matching.
        /// </summary>
        public static readonly RoutedCommand _InsertIdiomCommand =
            new RoutedCommand("InsertIdiomCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.I, ModifierKeys.Control, "Ctrl+I") });

        /// <summary>
        /// The editing commands from here through select-all reuse the standard Ctrl+Z, Y, C, X, V,
        /// Delete and Ctrl+A keys but are separate RoutedCommand instances. Handlers bound to
        /// ApplicationCommands.Undo, Copy and the rest therefore do not receive them, and these
        /// bindings do not receive the built-in commands.
        /// </summary>
        public static readonly RoutedCommand _ucUndoCommand =
            new RoutedCommand("UCUndoCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.Z, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+Y.
        /// </summary>
        public static readonly RoutedCommand _ucRedoCommand =
            new RoutedCommand("UCRedoCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.Y, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+C matches only when Control alone is held; Ctrl+Shift+C and Ctrl+Alt+C reach other
        /// commands.
        /// </summary>
        public static readonly RoutedCommand _ucCopyCommand =
            new RoutedCommand("UCCopyCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.C, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+X; Ctrl+Alt+X and Ctrl+Alt+Shift+X go to the end inline comment glyph commands.
        /// </summary>
        public static readonly RoutedCommand _ucCutCommand =
            new RoutedCommand("UCCutCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.X, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+V.
        /// </summary>
        public static readonly RoutedCommand _ucPasteCommand =
            new RoutedCommand("UCPasteCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.V, ModifierKeys.Control) });

        /// <summary>
        /// Delete with no modifier. KeyGesture accepts a bare key only for non-character keys such
        /// as Delete or the function keys, and a bare letter would make the constructor throw. Any
        /// throw here would fail the whole static initializer, and the type would then be unusable.
        /// </summary>
        public static readonly RoutedCommand _ucDeleteCommand =
            new RoutedCommand("UCDeleteCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.Delete) });

        /// <summary>
        /// Ctrl+A.
        /// </summary>
        public static readonly RoutedCommand _ucSelectAllCommand =
            new RoutedCommand("UCSelectAllCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.A, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+F; the F3 gestures below are the follow-up searches.
        /// </summary>
        public static readonly RoutedCommand _ucFindCommand =
            new RoutedCommand("UCFindCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+H.
        /// </summary>
        public static readonly RoutedCommand _ucReplaceCommand =
            new RoutedCommand("UCRreplaceCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.H, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+F3; adding Shift gives the prior-token command below.
        /// </summary>
        public static readonly RoutedCommand _ucFindTokenUnderCursorCommand =
            new RoutedCommand("UCFindTokenUnderCursorCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F3, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+Shift+F3.
        /// </summary>
        public static readonly RoutedCommand _ucFindPriorTokenUnderCursorCommand =
            new RoutedCommand("UCFindPriorTokenUnderCursorCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F3, ModifierKeys.Control | ModifierKeys.Shift) });

        /// <summary>
        /// F3 with no modifier.
        /// </summary>
        public static readonly RoutedCommand _ucFindNextCommand =
            new RoutedCommand("UCFindNextCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F3) });

        /// <summary>
        /// Shift+F3.
        /// </summary>
        public static readonly RoutedCommand _ucFindPreviousCommand =
            new RoutedCommand("UCFindPreviousCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.F3, ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+Q.
        /// </summary>
        public static readonly RoutedCommand _ucCloseCommand =
            new RoutedCommand("UCCloseCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.Q, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+S, kept apart from Ctrl+Shift+S and Ctrl+Alt+S by exact modifier matching.
        /// </summary>
        public static readonly RoutedCommand _ucSaveCommand =
            new RoutedCommand("UCSaveCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.S, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+Alt+C.
        /// </summary>
        public static readonly RoutedCommand _ucCommitCommand =
            new RoutedCommand("UCCommitCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Alt) });

        /// <summary>
        /// Ctrl+Alt+E; Ctrl+E alone is the save-and-end command below.
        /// </summary>
        public static readonly RoutedCommand _ucCommitAndCloseCommand =
            new RoutedCommand("UCCommitAndCloseCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Alt) });

        /// <summary>
        /// Ctrl+Alt+S.
        /// </summary>
        public static readonly RoutedCommand _saveWSCommitAllFunctionEditChangesCommand =
            new RoutedCommand("SaveWSCommitAllFunctionEditChangesCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Alt) });

        /// <summary>
        /// Ctrl+Shift+R.
        /// </summary>
        public static readonly RoutedCommand _ucClearWSCommand =
            new RoutedCommand("UCClearWSCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift) });

        /// <summary>
        /// Ctrl+E.
        /// </summary>
        public static readonly RoutedCommand _ucSaveAndEndCommand =
            new RoutedCommand("UCSaveAndEndCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.E, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+G; Ctrl+Shift+G below is the gather command.
        /// </summary>
        public static readonly RoutedCommand _fetchCommand =
            new RoutedCommand("FetchCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.G, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+Shift+G, given explicit display text.
        /// </summary>
        public static readonly RoutedCommand _GatherCommand =
            new RoutedCommand("GatherCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+G") });

        #endregion Workspace, debugging and editing commands

        #region Jump functionality

        /// <summary>
        /// Ctrl+J - jump command.
        /// </summary>
        public static readonly RoutedCommand _jumpToCommand = new RoutedCommand(
            "JumpToCommand", typeof(UcAplFnEditor),
            new InputGestureCollection
            {
                new KeyGesture(Key.J, ModifierKeys.Control, "Ctrl+J"),
            });

        /// <summary>
        /// Ctrl+/ - adds the comment lamp glyph.
        /// </summary>
        public static readonly RoutedCommand _AddCommentLampGlyphCommand =
            new RoutedCommand("AddCommentLampGlyphCommand", typeof(UcAplFnEditor),
                new InputGestureCollection
                {
                    new KeyGesture(Key.OemQuestion, ModifierKeys.Control),
                });

        /// <summary>
        /// Ctrl+Shift+/ - removes the comment lamp glyph.
        /// </summary>
        public static readonly RoutedCommand _DelCommentLampGlyphCommand =
            new RoutedCommand("DelCommentLampGlyphCommand", typeof(UcAplFnEditor),
                new InputGestureCollection
                {
                    new KeyGesture(Key.OemQuestion,
                                   ModifierKeys.Control
                                 | ModifierKeys.Shift),
                });

        /// <summary>
        /// Ctrl+Alt+Z - adds a start inline comment glyph.
        /// </summary>
        public static readonly RoutedCommand _AddStartInlineCommentGlyphCommand =
            new RoutedCommand("AddStartInlineCommentGlyphCommand",
                typeof(UcAplFnEditor),
                new InputGestureCollection
                {
                    new KeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Alt),
                });

        /// <summary>
        /// Ctrl+Alt+Shift+Z - removes a start inline comment glyph.
        /// </summary>
        public static readonly RoutedCommand _DeleteStartInlineCommentGlyphCommand =
            new RoutedCommand("DeleteStartInlineCommentGlyphCommand",
                typeof(UcAplFnEditor),
                new InputGestureCollection
                {
                    new KeyGesture(Key.Z,
                                   ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift),
                });

        /// <summary>
        /// Ctrl+Alt+X - adds an end inline comment glyph.
        /// </summary>
        public static readonly RoutedCommand _AddEndInlineCommentGlyphCommand =
            new RoutedCommand("AddEndInlineCommentGlyphCommand",
                typeof(UcAplFnEditor),
                new InputGestureCollection
                {
                    new KeyGesture(Key.X, ModifierKeys.Control | ModifierKeys.Alt),
                });

        /// <summary>
        /// Ctrl+Alt+Shift+X - removes an end inline comment glyph.
        /// </summary>
        public static readonly RoutedCommand _DeleteEndInlineCommentGlyphCommand =
            new RoutedCommand("DeleteEndInlineCommentGlyphCommand",
                typeof(UcAplFnEditor),
                new InputGestureCollection
                {
                    new KeyGesture(Key.X,
                                   ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift),
                });

        /// <summary>
        /// The gesture collection is a public field of its own so that it is built before the
        /// command that uses it. Static initializers in one file run top to bottom, so if the
        /// command were declared first it would be passed null. The MultiKeyGesture is given the
        /// key array M then J, Control as modifiers, and its display text.
        /// </summary>
        public static readonly InputGestureCollection MatchGlyphsCommandIGC = new InputGestureCollection
        {
            new AlbeTix.MultiKeyGesture.MultiKeyGesture
            (
                new Key[] { Key.M, Key.J },
                ModifierKeys.Control,
                "Ctrl+M,J"
            ),
        };

        /// <summary>
        /// Takes the collection declared just above; the two declarations must keep that order.
        /// </summary>
        public static readonly RoutedCommand _MatchGlyphsCommand =
                    new RoutedCommand("MatchGlyphsCommand", typeof(UcAplFnEditor), MatchGlyphsCommandIGC);

        /// <summary>
        /// Ctrl+Shift+M, Ctrl+Shift+J - match paired glyphs and tag them.
        /// </summary>
        public static readonly InputGestureCollection MatchAndTagGlyphsCommandIGC = new InputGestureCollection
        {
            new AlbeTix.MultiKeyGesture.MultiKeyGesture
            (
                new Key[] { Key.M, Key.J },
                ModifierKeys.Control | ModifierKeys.Shift,
                "Ctrl+Shift+M, Ctrl+Shift+J"
            ),
        };

        /// <summary>
        /// Uses the same M and J keys as the plain match command but with Control and Shift held,
        /// so only Shift tells the two apart.
        /// </summary>
        public static readonly RoutedCommand _MatchAndTagGlyphsCommand =
                    new RoutedCommand("MatchAndTagGlyphsCommand", typeof(UcAplFnEditor), MatchAndTagGlyphsCommandIGC);

        /// <summary>
        /// From here, every outlining and control-structure collection uses Control with M as the
        /// first key and a different second key (L, M, A, C, X, E, T, B, N, P, U, D). A new one of
        /// these needs a second key not already in that set.
        /// </summary>
        public static readonly InputGestureCollection OutliningToggleAllRegionCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.L },
                    ModifierKeys.Control,
                    "Ctrl+M,L"
                ),
            };

        /// <summary>
        /// Takes the collection declared just above it.
        /// </summary>
        public static readonly RoutedCommand _OutliningToggleAllRegionCommand =
            new RoutedCommand("OutliningToggleAllRegionCommand", typeof(UcAplFnEditor),
                OutliningToggleAllRegionCommandIGC);

        /// <summary>
        /// The key array is M followed by M again, the same key twice.
        /// </summary>
        public static readonly InputGestureCollection OutliningToggleCurrentRegionCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.M },
                    ModifierKeys.Control,
                    "Ctrl+M,M"
                ),
            };

        /// <summary>
        /// Takes the M, M collection above.
        /// </summary>
        public static readonly RoutedCommand _OutliningToggleCurrentRegionCommand =
            new RoutedCommand("OutliningToggleCurrentRegionCommand", typeof(UcAplFnEditor),
                OutliningToggleCurrentRegionCommandIGC);

        /// <summary>
        /// Key array M, A.
        /// </summary>
        public static readonly InputGestureCollection OutliningCollapseAllRegionCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.A },
                    ModifierKeys.Control,
                    "Ctrl+M,A"
                ),
            };

        /// <summary>
        /// Takes the M, A collection above.
        /// </summary>
        public static readonly RoutedCommand _OutliningCollapseAllRegionCommand =
            new RoutedCommand("OutliningCollapseAllRegionCommand", typeof(UcAplFnEditor),
                OutliningCollapseAllRegionCommandIGC);

        /// <summary>
        /// Key array M, C.
        /// </summary>
        public static readonly InputGestureCollection OutliningCollapseCurrentRegionCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.C },
                    ModifierKeys.Control,
                    "Ctrl+M,C"
                ),
            };

        /// <summary>
        /// Takes the M, C collection above.
        /// </summary>
        public static readonly RoutedCommand _OutliningCollapseCurrentRegionCommand =
            new RoutedCommand("OutliningCollapseCurrentRegionCommand", typeof(UcAplFnEditor),
                OutliningCollapseCurrentRegionCommandIGC);

        /// <summary>
        /// Key array M, X.
        /// </summary>
        public static readonly InputGestureCollection OutliningExpandAllRegionCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.X },
                    ModifierKeys.Control,
                    "Ctrl+M,X"
                ),
            };

        /// <summary>
        /// Takes the M, X collection above.
        /// </summary>
        public static readonly RoutedCommand _OutliningExpandAllRegionCommand =
            new RoutedCommand("OutliningExpandAllRegionCommand", typeof(UcAplFnEditor),
                OutliningExpandAllRegionCommandIGC);

        /// <summary>
        /// Key array M, E.
        /// </summary>
        public static readonly InputGestureCollection OutliningExpandCurrentRegionCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.E },
                    ModifierKeys.Control,
                    "Ctrl+M,E"
                ),
            };

        /// <summary>
        /// Takes the M, E collection above.
        /// </summary>
        public static readonly RoutedCommand _OutliningExpandCurrentRegionCommand =
            new RoutedCommand("OutliningExpandCurrentRegionCommand", typeof(UcAplFnEditor),
                OutliningExpandCurrentRegionCommandIGC);

        /// <summary>
        /// Key array M, T.
        /// </summary>
        public static readonly InputGestureCollection ControlStructureTopKeywordCurrentCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.T },
                    ModifierKeys.Control,
                    "Ctrl+M,T"
                ),
            };

        /// <summary>
        /// Takes the M, T collection above.
        /// </summary>
        public static readonly RoutedCommand _ControlStructureTopKeywordCurrentCommand =
            new RoutedCommand("ControlStructureTopKeywordCurrentCommand", typeof(UcAplFnEditor),
                ControlStructureTopKeywordCurrentCommandIGC);

        /// <summary>
        /// Built from a one-element key array, unlike its neighbours, so its key list holds only T
        /// with Control, and its display text reads Ctrl+T.
        /// </summary>
        public static readonly InputGestureCollection GoToSessionCommandLineCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.T },
                    ModifierKeys.Control,
                    "Ctrl+T"
                ),
            };

        /// <summary>
        /// Takes the single-key collection above.
        /// </summary>
        public static readonly RoutedCommand _GoToSessionCommandLineCommand =
            new RoutedCommand("GoToSessionCommandLineCommand", typeof(UcAplFnEditor),
                GoToSessionCommandLineCommandIGC);

        /// <summary>
        /// Key array M, B.
        /// </summary>
        public static readonly InputGestureCollection ControlStructureBottomKeywordCurrentCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.B },
                    ModifierKeys.Control,
                    "Ctrl+M,B"
                ),
            };

        /// <summary>
        /// Takes the M, B collection above.
        /// </summary>
        public static readonly RoutedCommand _ControlStructureBottomKeywordCurrentCommand =
            new RoutedCommand("ControlStructureBottomKeywordCurrentCommand", typeof(UcAplFnEditor),
                ControlStructureBottomKeywordCurrentCommandIGC);

        /// <summary>
        /// Key array M, N.
        /// </summary>
        public static readonly InputGestureCollection ControlStructureNextKeywordCurrentCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.N },
                    ModifierKeys.Control,
                    "Ctrl+M,N"
                ),
            };

        /// <summary>
        /// Takes the M, N collection above.
        /// </summary>
        public static readonly RoutedCommand _ControlStructureNextKeywordCurrentCommand =
            new RoutedCommand("ControlStructureNextKeywordCurrentCommand", typeof(UcAplFnEditor),
                ControlStructureNextKeywordCurrentCommandIGC);

        /// <summary>
        /// Key array M, P.
        /// </summary>
        public static readonly InputGestureCollection ControlStructurePreviousKeywordCurrentCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.P },
                    ModifierKeys.Control,
                    "Ctrl+M,P"
                ),
            };

        /// <summary>
        /// Takes the M, P collection above.
        /// </summary>
        public static readonly RoutedCommand _ControlStructurePreviousKeywordCurrentCommand =
            new RoutedCommand("ControlStructurePreviousKeywordCurrentCommand", typeof(UcAplFnEditor),
                ControlStructurePreviousKeywordCurrentCommandIGC);

        /// <summary>
        /// Key array M, U.
        /// </summary>
        public static readonly InputGestureCollection ControlStructureUpToPreviousCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.U },
                    ModifierKeys.Control,
                    "Ctrl+M,U"
                ),
            };

        /// <summary>
        /// Takes the M, U collection above.
        /// </summary>
        public static readonly RoutedCommand _ControlStructureUpToPreviousCommand =
            new RoutedCommand("ControlStructureUpToPreviousCommand", typeof(UcAplFnEditor),
                ControlStructureUpToPreviousCommandIGC);

        /// <summary>
        /// Key array M, D.
        /// </summary>
        public static readonly InputGestureCollection ControlStructureDownToNextCommandIGC = new InputGestureCollection
            {
                new AlbeTix.MultiKeyGesture.MultiKeyGesture
                (
                    new Key[]   { Key.M, Key.D },
                    ModifierKeys.Control,
                    "Ctrl+M,D"
                ),
            };

        /// <summary>
        /// Takes the M, D collection above.
        /// </summary>
        public static readonly RoutedCommand _ControlStructureDownToNextCommand =
            new RoutedCommand("ControlStructureDownToNextCommand", typeof(UcAplFnEditor),
                ControlStructureDownToNextCommandIGC);

        /// <summary>
        /// Ctrl+Alt+I - inserts intellisense scaffold blocks.
        /// </summary>
        public static readonly RoutedCommand _InsertCpcIntellisenseScaffoldCommand =
            new RoutedCommand("InsertCpcIntellisenseScaffoldCommand", typeof(UcAplFnEditor),
                new InputGestureCollection
                {
                    new KeyGesture(Key.I, ModifierKeys.Control | ModifierKeys.Alt),
                });

        #endregion Jump functionality

        #region Sort Locals

        /// <summary>
        /// Ctrl+Alt+L - sorts the local names.
        /// </summary>
        public static readonly RoutedCommand _SortLocalsCommand =
            new RoutedCommand("SortLocalsCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Alt) });

        /// <summary>
        /// Ctrl+L with Control alone. Ctrl+Alt+L is the sort-locals command above and Ctrl+Shift+L
        /// loads a workspace.
        /// </summary>
        public static readonly RoutedCommand _ToggleLocalCommand =
            new RoutedCommand("ToggleLocalCommand", typeof(UcAplFnEditor),
                new InputGestureCollection { new KeyGesture(Key.L, ModifierKeys.Control) });

        #endregion Sort Locals

        #region Dependency properties

        /// <summary>
        /// Registered under the name aplEditorOptions with a default AplEditorOptions object
        /// created once, at registration. Every editor without a local value shares that one
        /// default instance, so changing its members through one editor changes what the others
        /// see.
        /// </summary>
        public static readonly DependencyProperty aplEditorOptionsProperty =
            DependencyProperty.Register("aplEditorOptions", typeof(AplEditorOptions), typeof(UcAplFnEditor),
                new PropertyMetadata(new AplEditorOptions()));

        /// <summary>
        /// The default AplColorSet is likewise created once and shared by all editors that have no
        /// local value.
        /// </summary>
        public static readonly DependencyProperty APLColorSetProperty =
            DependencyProperty.Register("APLColorSet", typeof(AplColorSet), typeof(UcAplFnEditor),
                new PropertyMetadata(new AplColorSet()));

        /// <summary>
        /// Defaults to false. WPF calls OnCopyCutUnselectedCurrentTextChanged only when the
        /// effective value changes, not for the registered default, so no call arrives while an
        /// editor is being constructed with the default.
        /// </summary>
        public static readonly DependencyProperty CopyCutUnselectedCurrentTextProperty =
            DependencyProperty.Register("CopyCutUnselectedCurrentText", typeof(bool), typeof(UcAplFnEditor),
                new PropertyMetadata(false, new PropertyChangedCallback(OnCopyCutUnselectedCurrentTextChanged)));

        #endregion Dependency properties
    }
}
