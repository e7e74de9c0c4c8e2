/*
 * Runs once when the APL function editor control loads. It configures three AvalonEdit editors:
 * the main function editor, plus a prior pane and a current pane used for code compare. All three
 * share options, colours, a zoom transform, flag margins and colorizers. After loading the
 * function text, it may rebuild the prior text by undoing recorded editing changes and then replay
 * them onto the main editor, so the compare view starts with the history in place. Syntax
 * colouring runs asynchronously; its completion callback refreshes folding and redraws. The method
 * ends by placing the caret and starting the autosave timer, and GetCurrentSynNode picks the
 * syntax node at the caret for match highlighting.
 */
using static AlbeTix.EnumLib.Enums;
using WpfSessionWindow = AlbeTix.APL64WpfSession.MainWindow;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using AlbeTix.CodeCompareUtils.Controls.AvalonEditExtensions;
using AlbeTix.APL64WpfSession;
using AlbeTix.AplKeyboardTools;
using AlbeTix.Common.Session;
using AlbeTix.EnumLib;
using AlbeTix.LibraryInfo;
using AlbeTix.SessionConfigOpts;
using AlbeTix.WpfDialogs;
using AlbeTix.WpfVisualTreeTools;
using ICSharpCode.AvalonEdit.Editing;
using AlbeTix.CodeCompareUtils.Controls.ImaginaryLine;
using ICSharpCode.AvalonEdit;
using AlbeTix.Common;
using BrideTo.Core;
using MouseEventHandler = System.Windows.Input.MouseEventHandler;

// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace
namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : INotifyPropertyChanged
    {
        private void UcAplFnEditor_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is removed from and re-added to the visual
            // tree, so the handler detaches itself to make this setup run only once.
            Loaded -= UcAplFnEditor_OnLoaded;

            // Saving is possible only when the editor exists and is not read-only; the compare
            // view always starts switched off.
            _IsSaveEnabled = functionEditor != null && !functionEditor.IsReadOnly;
            IsCodeCompareMode = false;
            bnCodeCompare.IsEnabled = true;

            gridFunctionEditor.DataContext = this;
            // The main window supplies the APL highlighting definition here, and later the font
            // resource and the toolbar layout service.
            mainWindow = this.GetMainWindow() as WpfSessionWindow;
            functionEditor.SyntaxHighlighting = mainWindow?.APLHighlightingDefinition;

            // The aplEditorOptions setting decides whether the prior and current compare panes are
            // arranged horizontally or vertically.
            if (aplEditorOptions.IsFnEdCompareHorizontalFmt)
                SetHorizontalFormat();
            else
                SetVerticalFormat();

            // Each compare pane feeds its own mini find/replace control when it gains keyboard
            // focus, so searches act on whichever pane was last focused.
            avEditPrior.TextArea.GotKeyboardFocus += ucMiniFindRepl_FnEdComparePrior.Key_GotKeyboardFocus;
            avEditCurr.TextArea.GotKeyboardFocus += ucMiniFindRepl_FnEdCompareCurr.Key_GotKeyboardFocus;
            UpdateUcMiniFindRepl();

            ToolTipBehavior.ResetToolTipBehavior(this);
            // The syntax context is created and its completion handler hooked here, but colouring
            // itself does not start until BeginColoring near the end, after the final text is in
            // place.
            synContext = OnApl.CreateSynContext(false);
            // The completion work is queued through Dispatcher.BeginInvoke, so every editor update
            // below runs on the control's UI thread whichever thread raises OnColoringDone.
            synContext.OnColoringDone += delegate
            {
                Dispatcher.BeginInvoke(new Action(delegate()
                {
                    var newRegions = synContext.GetRegions();
                    // A null region list leaves the previous FnSynRegions and folding untouched.
                    if (newRegions != null)
                    {
                        FnSynRegions = newRegions;
                        UpdateFoldingManager();
                        // Folds for statements flagged with local variable syntax are closed only
                        // while no unsaved changes exist, so the user's folding choices survive
                        // re-colouring after edits; the statement index i doubles as the line
                        // index.
                        if (!UnsavedChangesExist)
                        {
                            for (var i = 0; i < aplFnInfo.FnLinesInfo.Count(); i++)
                            {
                                if (aplFnInfo.FnLinesInfo[i].Flags.HasFlag(BrideTo.Core.FnStmtFlags.HasLocalVariableSyntax) && foldingStrategy != null)
                                    foldingStrategy.FoldClosedRegion(i, functionEditor.Document, foldingManager);
                            }
                        }
                        // The function name is refreshed from the parsed result, so it follows the
                        // header as currently written.
                        aplFnInfo.FnName = synContext.Name;
                        // In compare style both compare panes are refreshed; otherwise only the
                        // main editor. With match highlighting on, calling the caret handler with
                        // EventArgs.Empty recomputes highlights for the caret as if it had just
                        // moved.
                        if (fnStyle == FnStyle.Compare)
                        {
                            if (APLColorSet.MatchHiliteInFunctions)
                                CheckMatchHiliteAndCaret_PositionChanged(avEditCurr.TextArea.Caret, EventArgs.Empty);
                            else
                            {
                                avEditPrior.TextArea.TextView.Redraw();
                                avEditCurr.TextArea.TextView.Redraw();
                            }
                        }
                        else
                        {
                            if (APLColorSet.MatchHiliteInFunctions)
                                CheckMatchHiliteAndCaret_PositionChanged(functionEditor.TextArea.Caret, EventArgs.Empty);
                            else
                                functionEditor.TextArea.TextView.Redraw();
                        }
                    }

                }));
            };

            // Each editor option is applied identically to all three editors, so behaviour stays
            // the same when switching between normal and compare views; drag-drop is the one
            // exception below.
            functionEditor.Options.AllowScrollBelowDocument = aplSessionOptions.AllowScrollBelowText;
            avEditPrior.Options.AllowScrollBelowDocument = aplSessionOptions.AllowScrollBelowText;
            avEditCurr.Options.AllowScrollBelowDocument = aplSessionOptions.AllowScrollBelowText;

            functionEditor.Options.EnableImeSupport = false;
            avEditPrior.Options.EnableImeSupport = false;
            avEditCurr.Options.EnableImeSupport = false;

            functionEditor.Options.EnableEmailHyperlinks = false;
            avEditPrior.Options.EnableEmailHyperlinks = false;
            avEditCurr.Options.EnableEmailHyperlinks = false;

            functionEditor.Options.EnableHyperlinks = false;
            avEditPrior.Options.EnableHyperlinks = false;
            avEditCurr.Options.EnableHyperlinks = false;

            functionEditor.Options.CutCopyWholeLine = CopyCutUnselectedCurrentText;
            avEditPrior.Options.CutCopyWholeLine = CopyCutUnselectedCurrentText;
            avEditCurr.Options.CutCopyWholeLine = CopyCutUnselectedCurrentText;

            functionEditor.Options.ConvertTabsToSpaces = false;
            avEditPrior.Options.ConvertTabsToSpaces = false;
            avEditCurr.Options.ConvertTabsToSpaces = false;

            // The prior pane shows the earlier text and is not a drag-drop source or target,
            // unlike the two editable views.
            functionEditor.Options.EnableTextDragDrop = true;
            avEditPrior.Options.EnableTextDragDrop = false;
            avEditCurr.Options.EnableTextDragDrop = true;

            functionEditor.TextArea.GotFocus += TextArea_GotFocus;
            avEditPrior.TextArea.GotFocus += TextArea_GotFocus;
            avEditCurr.TextArea.GotFocus += TextArea_GotFocus;

            functionEditor.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
            avEditPrior.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
            avEditCurr.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
            // Keeps virtual space and scrolling below the text in step with live changes to
            // session options; the property names are matched as strings and must equal the option
            // property names.
            aplSessionOptions.PropertyChanged += delegate(Object o, PropertyChangedEventArgs args)
            {
                if (args.PropertyName == "EnableVirtualSpaceInTextEditor")
                {
                    functionEditor.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
                    avEditPrior.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
                    avEditCurr.Options.EnableVirtualSpace = aplSessionOptions.EnableVirtualSpaceInTextEditor;
                }
                if (args.PropertyName == "AllowScrollBelowText")
                {
                    functionEditor.Options.AllowScrollBelowDocument = aplSessionOptions.AllowScrollBelowText;
                    avEditPrior.Options.AllowScrollBelowDocument = aplSessionOptions.AllowScrollBelowText;
                    avEditCurr.Options.AllowScrollBelowDocument = aplSessionOptions.AllowScrollBelowText;
                }
            };
            // Same live update for reversed-colour current-row line numbers, coming from the
            // editor options.
            aplEditorOptions.PropertyChanged += delegate(Object o, PropertyChangedEventArgs args)
            {
                    if (args.PropertyName == "DisplayReverseColorCurRowNumsInFunctionEditor")
                    {
                        functionEditor.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
                        avEditPrior.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
                        avEditCurr.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
                    }
            };

            // New lines are normalised to lineDelimiter before loading, so the document splits
            // into the same lines as the statement list.
            functionEditor.TextArea.Document.Text = ICSharpCode.AvalonEdit.Document.TextUtilities.NormalizeNewLines(aplFnInfo.FnStmts, lineDelimiter);
            // The compare list is built for the loaded text, then the undo stack is cleared so the
            // load itself cannot be undone.
            InitializePriorCurChanges();
            functionEditor.TextArea.Document.UndoStack.ClearAll();

            // The APL colorizer is attached as a line transformer of the main editor; it receives
            // the error-flag toggle callback.
            AplDocColorizerTransformer = new AplDocumentColorizerTransformer(SyntaxHighlightAplExpr, ToggleErrorFlag, functionEditor.TextArea);
            functionEditor.TextArea.TextView.LineTransformers.Add(AplDocColorizerTransformer);
            UpdateFoldingManager();
            // One margin flag per function statement, converted from the statement flags, so
            // MarginFlags index n lines up with line n+1.
            for (int idx = 0; idx < aplFnInfo.FnLinesInfo.Count(); idx++)
            {
                MarginFlags.Add(ConverterImplementations.GetDebugFlagsFromFnStmtFlags(aplFnInfo.FnLinesInfo[idx].Flags));
            }

            functionEditor.AplStmtsEditStateOpt = AplStmtsEditStateOpts.Expanded;
            // The flag margin is inserted at index 0 so it sits leftmost, before the other left
            // margins.
            aplFlagMargin = new AplFlagMargin(MarginFlags, AplStmtsEditStateOpts.Expanded);
            aplFlagMargin.MarginClickedEH += AplFlagMargin_MarginClickedEH;
            functionEditor.TextArea.LeftMargins.Insert(0, aplFlagMargin);
            // ColorInFunctions selects between the active colour set and the no-colour set for
            // background and selection colours.
            if (APLColorSet.ColorInFunctions)
            {
                functionEditor.Background = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.ColorSetAplTextBackground).ColorBackground;
                functionEditor.TextArea.SelectionBrush = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.ColorSetAplTextEmbeddedFillBackground).ColorBackground;
                functionEditor.TextArea.SelectionForeground = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.ColorSetAplTextEmbeddedFillBackground).ColorForeground;
            }
            else
            {
                functionEditor.Background = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.ColorSetAplTextBackground).ColorBackground;
                functionEditor.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.ColorSetAplTextEmbeddedFillBackground).ColorBackground;
                functionEditor.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.ColorSetAplTextEmbeddedFillBackground).ColorForeground;
            }
            functionEditor.TextArea.GotKeyboardFocus += TextArea_GotKeyboardFocus;
            // The caret is put at the start for now; it is repositioned once the final text is
            // known.
            functionEditor.TextArea.Focus();
            functionEditor.Select(0, 0);
            var color = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.ColorSetAplTextLineNumber);
            functionEditor.LineNumbersForeground = color.ColorForeground;
            functionEditor.LineNumbersBackground = color.ColorBackground;
            functionEditor.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
            // The Changing/Changed handlers are attached here, then detached around every
            // programmatic replacement of the text below so those loads are not treated as user
            // edits.
            functionEditor.TextArea.Document.Changing += Document_Changing;
            functionEditor.TextArea.Document.Changed += Document_Changed;
            aplStatusBarInfo.EditorInfo = string.Empty;
            SetMultiKeyAvalonEditCommands();
            BindCommands();
            // Both axes of a single ScaleTransform are bound two-way to the session ViewScale
            // through MultiplicativeConverter with parameter 0.01. The binding replaces the
            // initial 0.01 scale.
            var sb = new Binding()
            {
                Path = new PropertyPath("ViewScale"),
                Source = aplSessionOptions,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new MultiplicativeConverter(),
                ConverterParameter = 0.01
            };

            ScaleTransform MyScaleTransform = new ScaleTransform();
            MyScaleTransform.ScaleX = 0.01;
            MyScaleTransform.ScaleY = 0.01;

            BindingOperations.SetBinding(MyScaleTransform, ScaleTransform.ScaleXProperty, sb);
            BindingOperations.SetBinding(MyScaleTransform, ScaleTransform.ScaleYProperty, sb);

            // One TransformGroup instance is shared by all three text areas, so zooming scales
            // them together.
            var VTransformGroup0 = new TransformGroup();
            VTransformGroup0.Children.Add(MyScaleTransform);

            functionEditor.TextArea.LayoutTransform = VTransformGroup0;
            avEditPrior.TextArea.LayoutTransform = VTransformGroup0;
            avEditCurr.TextArea.LayoutTransform = VTransformGroup0;
            PreviewMouseWheel += FunctionEditor_PreviewMouseWheel;
            // Every caret move in the main editor re-checks matching-highlight state.
            functionEditor.TextArea.Caret.PositionChanged += CheckMatchHiliteAndCaret_PositionChanged;

            // Sorting of locals follows the editor option.
            apl.SortLocals = aplEditorOptions.FnEdSortLocals;
            SetToolbarButtonsEnableStatus();

            // The toolbar trays are collected from the logical tree and handed to the main window
            // with this control's Name, which applies the stored tray layout to them.
            var listToolBars = VTreeTools.FindLogicalDependencyObjectChildren<ToolBarTray>(this)
                                         .ToList();

            mainWindow.ApplyToolBarTraysInfo(toolBarTraysInfoForAPL64, listToolBars, Name);

            // OrigFnText is the baseline for comparison; the history and error paths below may
            // replace it.
            OrigFnText = functionEditor.Text;
            functionEditor.IsCodeCompare = false;
            avEditCurr.TextArea.GotKeyboardFocus += TextArea_GotKeyboardFocus;
            avEditPrior.TextArea.GotKeyboardFocus += TextArea_GotKeyboardFocus;
            FnSynLinesPrior = null;
            // Both compare panes are given the same PriorCurChanges list instance as their line
            // comparison data.
            avEditPrior.CodeComparisons = avEditCurr.CodeComparisons = PriorCurChanges;
            // The pane's ScrollViewer is the first child of its first visual child;
            // ScrollOffsetChanged on the next line reacts to this pane scrolling.
            svPrior = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(avEditPrior, 0), 0) as ScrollViewer;
            avEditPrior.TextArea.TextView.ScrollOffsetChanged += PriorTextView_ScrollOffsetChanged;
            avEditPrior.TextArea.FontFamily = (FontFamily)mainWindow.Resources["APL64FontFamily"];
            avEditPrior.IsCodeCompare = true;
            avEditPrior.LineNumbersBackground = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes
                                                           .ColorSetAplTextLineNumber)
                                                           .ColorBackground;
            avEditPrior.LineNumbersForeground = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes
                                                           .ColorSetAplTextLineNumber)
                                                           .ColorForeground;
            avEditPrior.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
            // Without recorded history, the prior pane simply shows the text as loaded.
            avEditPrior.Text = OrigFnText;

            svCurr = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(avEditCurr, 0), 0) as ScrollViewer;
            avEditCurr.TextArea.TextView.ScrollOffsetChanged += CurrTextView_ScrollOffsetChanged;
            avEditCurr.LineNumbersBackground = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes
                                                          .ColorSetAplTextLineNumber)
                                                          .ColorBackground;
            avEditCurr.LineNumbersForeground = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes
                                                          .ColorSetAplTextLineNumber)
                                                          .ColorForeground;
            avEditCurr.TextArea.TextView.APL64ReverseColorLineNumber = aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
            avEditCurr.TextArea.FontFamily = (FontFamily)mainWindow.Resources["APL64FontFamily"];
            avEditCurr.IsCodeCompare = true;
            avEditPrior.TextArea.LayoutTransform = VTransformGroup0;
            avEditCurr.TextArea.LayoutTransform = VTransformGroup0;
            // The current pane shows the same TextDocument instance as APLTextEditor, so an edit
            // in either appears in both.
            avEditCurr.Document = APLTextEditor.Document;
            APLTextEditorDocumentChanges = new List<DocumentChangeEventArgs>();

            DceasInfo dceasInfo = null;
            string dceasEfn = null;

            // History replay runs only for a named function and when function-editing change
            // records are enabled in the system state.
            if (!string.IsNullOrWhiteSpace(aplFnInfo.FnName) &&
                    aplSysState.FunctionEditingChangeRecordsConsidered)
            {
                // The loaded text is kept so the catch block can restore it if replay fails.
                String fnText = APLTextEditor.Document.Text;
                try
                {
                    // Change records handed over from autosave win over those fetched through
                    // apl.GetDceasInfo; if both are missing, CreateDceasInfo is tried, and finally
                    // an empty DceasInfo, so listDceas is always usable below.
                    if (DceasInfoFromAutoSave != null)
                        dceasInfo = DceasInfoFromAutoSave;
                    else
                    {
                        apl.GetDceasInfo(aplFnInfo.FnName, ref dceasEfn, ref dceasInfo);
                    }

                    if (dceasInfo == null)
                        dceasInfo = CreateDceasInfo();

                    if (dceasInfo == null)
                        dceasInfo = new DceasInfo();

                    // Handlers are detached while the text is rewritten from history.
                    functionEditor.TextArea.Document.Changing -= Document_Changing;
                    functionEditor.TextArea.Document.Changed -= Document_Changed;
                    avEditPrior.Text = functionEditor.Text;
                    // The removal pass starts with the index equal to the record count, just past
                    // the last record; the apply pass later starts at 0.
                    int nextUndoActionIndex = dceasInfo.listDceas.Count;
                    // Removing every recorded change from a copy of the current text in the prior
                    // pane yields the earlier text. That text becomes the baseline, the read-only
                    // prior text and, for now, the main editor text.
                    mainWindow!.fnEdRemoveAllChanges(ref avEditPrior, ref nextUndoActionIndex, dceasInfo.listDceas);
                    OrigFnText = avEditPrior.Text;
                    ColorPriorText();
                    avEditPrior.IsReadOnly = true;
                    functionEditor.Text = avEditPrior.Text;
                    avEditCurr.Document = APLTextEditor.Document;
                    // Because the main text now equals the prior text, each line maps to itself as
                    // Unchanged, with equal original and edited lengths. For example, three lines
                    // give entries 0→0, 1→1 and 2→2.
                    PriorCurChanges = new List<AplCodeCompare>();
                    for (int I = 0; I < APLTextEditor.LineCount; I++)
                    {
                        PriorCurChanges.Add(new AplCodeCompare()
                        {
                            OriginalLineNumber = I,
                            AplAEDocLineChange = AplCodeCompare.AplAEDocLineChangeType.Unchanged,
                            ModifiedLineNumber = I,
                            TxtDiffs = new List<AlbeTix.DiffMatchPatchText.TxtDiff>(),
                            EditedLineTextLength = APLTextEditor.Document.GetLineByNumber(I + 1).Length,
                        });
                        PriorCurChanges[I].OriginalLineTextLength = PriorCurChanges[I].EditedLineTextLength;
                        PriorCurChanges[I].UpdateMaxTextLines();
                    }
                    // Handlers are reattached before replay, and suppressHandlerForLoad brackets
                    // the replay while they are attached.
                    functionEditor.TextArea.Document.Changing += Document_Changing;
                    functionEditor.TextArea.Document.Changed += Document_Changed;
                    APLTextEditorDocumentChanges = new List<DocumentChangeEventArgs>();

                    suppressHandlerForLoad = true;
                    nextUndoActionIndex = 0;
                    // Replaying all records from index 0 turns the earlier text back into the
                    // saved function in the main editor.
                    mainWindow!.fnEdApplyAllChanges(ref functionEditor, ref nextUndoActionIndex, dceasInfo.listDceas);
                    suppressHandlerForLoad = false;
                    // After replay the editor matches the stored function, so nothing counts as
                    // unsaved.
                    UnsavedChangesExist = false;
                }
                catch (Exception)
                {
                    // If anything in the history path throws, the user is warned and editing
                    // continues with no history.
                    System.Windows.MessageBox.Show
                        ("Prior function editing history corrupted for " + aplFnInfo.FnName +
                         ".\n" +
                         "Editing will continue without the history.\n" +
                         "Please send the original function to support@vendor.example for analysis.",
                         "Function Editor",
                         MessageBoxButton.OK,
                         MessageBoxImage.Warning);
                    // The catch resets to the plain load state: handlers detached, empty change
                    // records, the saved text restored in all three places, a fresh compare list
                    // and a cleared undo stack, then handlers reattached.
                    functionEditor.TextArea.Document.Changing -= Document_Changing;
                    functionEditor.TextArea.Document.Changed -= Document_Changed;
                    APLTextEditorDocumentChanges = new List<DocumentChangeEventArgs>();
                    dceasInfo = new DceasInfo();
                    OrigFnText = fnText;
                    suppressHandlerForLoad = false;

                    functionEditor.Text = fnText;
                    avEditPrior.Text = functionEditor.Text;
                    avEditCurr.Document.Text = fnText;
                    PriorCurChanges = new List<AplCodeCompare>();
                    FnSynLinesPrior = null;
                    InitializePriorCurChanges();
                    functionEditor.TextArea.Document.UndoStack.ClearAll();
                    functionEditor.TextArea.Document.Changing += Document_Changing;
                    functionEditor.TextArea.Document.Changed += Document_Changed;
                }
            }

            // The prior colorizer gets null for the error-flag toggle, so only the current pane
            // takes part in error flagging.
            ColorizerTransformerPrior = new CompareCodeEditColorizerTransformer(SyntaxHighlightAplExprPrior, null, avEditPrior.TextArea);
            ColorizerTransformerCurr = new CompareCodeEditColorizerTransformer(SyntaxHighlightAplExpr, ToggleErrorFlag, avEditCurr.TextArea);

            // A second flag margin over the same MarginFlags list serves the current compare pane,
            // so flags show identically in both views.
            FlagMarginCurr = new AplFlagMargin(MarginFlags, AplStmtsEditStateOpts.Expanded);
            FlagMarginCurr.MarginClickedEH += AplFlagMargin_MarginClickedEH;
            avEditCurr.TextArea.LeftMargins.Insert(0, FlagMarginCurr);
            avEditPrior.TextArea.TextView.LineTransformers.Add(ColorizerTransformerPrior);
            avEditPrior.TextArea.TextView.BackgroundRenderers.Add(new CompareLineBackgroundRenderer(avEditPrior));
            avEditCurr.TextArea.TextView.LineTransformers.Add(ColorizerTransformerCurr);
            avEditCurr.TextArea.TextView.BackgroundRenderers.Add(new CompareLineBackgroundRenderer(avEditCurr));
            // The boolean passed to ImaginaryLineTransformer is true for the prior pane and false
            // for the current pane.
            ImaginaryLineTransformerPrior = new ImaginaryLineTransformer(avEditPrior.CodeComparisons, true);
            avEditPrior.TextArea.TextView.LineTransformers.Add(ImaginaryLineTransformerPrior);
            avEditPrior.TextArea.Caret.PositionChanged += CheckMatchHiliteAndCaret_PositionChanged;

            ImaginaryLineTransformerCurr = new ImaginaryLineTransformer(avEditCurr.CodeComparisons, false);
            avEditCurr.TextArea.TextView.LineTransformers.Add(ImaginaryLineTransformerCurr);
            avEditCurr.TextArea.Caret.PositionChanged += avEditCurr_Caret_PositionChanged;
            avEditCurr.TextArea.SelectionChanged += avEditCurr_SelectionChanged;
            // Regions are cleared before colouring starts; the completion handler fills them
            // again.
            FnSynRegions = null;
            synContext.BeginColoring(functionEditor.Text);
            SetGridFnStyleRowHeight();

            // Override text, when given, replaces the loaded text after setup, with the caret
            // moved to its end.
            if (fnTextOverride != null)
            {
                ApplyFnTextOverride(fnTextOverride);
            }

            var caretOffset = 0;
            var targetLine = 0;

            // An empty document just gets caret offset 0.
            if (functionEditor.Document.TextLength == 0)
            {
                functionEditor.CaretOffset = 0;
            }
            else
            {
                DocumentLine headerLine = functionEditor.Document
                                                        .GetLineByNumber(1);

                if (aplFnInfo.FnIndex >= 0)
                {
                    targetLine = Math.Min(functionEditor.LineCount, aplFnInfo.FnIndex + 1);
                    headerLine = functionEditor.Document
                                               .GetLineByNumber(targetLine);
                    caretOffset = headerLine.Offset;
                }
                else if (aplFnInfo.FnIndex == -1)
                {
                    targetLine = 1;
                    headerLine = functionEditor.Document
                                               .GetLineByNumber(targetLine);
                    caretOffset = headerLine.Offset + (aplEditorOptions.CaretAtEndOfHeaderForNewFunction
                                                           ? headerLine.Length : 0);
                }

                // caretColForExistingFn is clamped to the target line's length, and the total to
                // the document length. For example, with the line at offset 40, length 12 and
                // column 20, the caret lands at 52.
                functionEditor.CaretOffset =
                    Math.Min
                        (functionEditor.Document.TextLength,
                         caretOffset + Math.Min (caretColForExistingFn,
                                                 headerLine.Length));
                functionEditor.ScrollTo(targetLine, Math.Min(caretColForExistingFn, headerLine.Length));

            }


            // Frequency is in minutes; for example, 5 gives an Interval of 300000 ms. AutoReset
            // makes the timer fire repeatedly.
            if (editorAutosaveOptions.IsActive)
            {
                editorAutosaveTimer = new()
                {
                    // 60000 makes the frequency to be in terms of minutes (1 min = 60000ms)
                    Interval = 60000 * (editorAutosaveOptions.Frequency),
                };
                editorAutosaveTimer.Elapsed += EditorAutosaveTimer_Elapsed;
                editorAutosaveTimer.AutoReset = true;
                editorAutosaveTimer.Enabled = true;
            }
            // The remembered syntax node for the prior caret starts as a fresh SynNode.
            PriorCaretSynNode = new SynNode();
        }

        /// <summary>
        /// Replaces the whole text in one Replace call, which raises the document change events,
        /// then puts the caret at the end in both the main editor and the current compare pane and
        /// scrolls it into view.
        /// </summary>
        public void ApplyFnTextOverride(string fnTextOverride = null)
        {
            if (fnTextOverride != null)
            {
                functionEditor.Document.Replace(0, functionEditor.Document.TextLength, fnTextOverride);
                functionEditor.CaretOffset = functionEditor.Document.TextLength;
                functionEditor.ScrollToHorizontalOffset(functionEditor.CaretOffset);
                functionEditor.TextArea.Caret.BringCaretToView();
                avEditCurr.CaretOffset = avEditCurr.Document.TextLength;
                avEditCurr.ScrollToHorizontalOffset(avEditCurr.CaretOffset);
                avEditCurr.TextArea.Caret.BringCaretToView();
            }
        }
        /// <summary>
        /// Scans syntax nodes in order and returns the one at the caret. For the prior pane it
        /// compares the document offset; otherwise it compares the zero-based column (Column - 1).
        /// A null or default span yields null.
        /// </summary>
        private SynNode GetCurrentSynNode(Caret caret, Span<SynNode> spansynnodes, bool ispriorfocused = false)
        {
            if (spansynnodes == null)
                return null;
            SynNode prevnode = null;
            SynNode nextnode = null;
            SynNode currnode = null;
            bool caretmatch = false;

            // Null entries are skipped. The last containing node wins. Non-containing nodes before
            // a match become prevnode; the first non-containing node after a match becomes
            // nextnode and ends the scan.
            foreach (SynNode node in spansynnodes)
            {
                if (node == null)
                    continue;
                if (ispriorfocused && caret.Offset >= node.Position && caret.Offset < node.End)
                {
                    currnode = node;
                    caretmatch = true;
                }
                else if (!ispriorfocused && caret.Column - 1 >= node.Position && caret.Column - 1 < node.End)
                {
                    currnode = node;
                    caretmatch = true;
                }
                else
                {
                    if (caretmatch)
                    {
                        nextnode = node;
                        break;
                    }
                    else
                        prevnode = node;
                }
            }
            // When no node contains the caret but the preceding node ends exactly there, the caret
            // sits just after that node and it is returned.
            if ((ispriorfocused && currnode == null && prevnode != null && prevnode.End == caret.Offset) ||
                 (!ispriorfocused && currnode == null && prevnode != null && prevnode.End == caret.Column - 1))
                currnode = prevnode;
            else if (currnode != null)
            {
                // When the caret is at the start of the found node, that node is not a
                // match-highlight node and a previous node exists, the previous node is returned.
                // For example, with nodes [0,3) and [3,5) and caret column 4, position 3 starts
                // the second node, so the first node is returned.
                if ((ispriorfocused && currnode.End == caret.Offset && nextnode != null && !IsSynNodeMatchHilite(currnode)) ||
                    (!ispriorfocused && currnode.End == caret.Column - 1 && nextnode != null && !IsSynNodeMatchHilite(currnode)))
                    currnode = nextnode;
                else if ((ispriorfocused && currnode.Position == caret.Offset && prevnode != null && !IsSynNodeMatchHilite(currnode)) ||
                        (!ispriorfocused && currnode.Position == caret.Column - 1 && prevnode != null && !IsSynNodeMatchHilite(currnode)))
                    currnode = prevnode;
            }
            return currnode;
        }
    }
}
