/*
 * Code-behind event handlers for an APL function editor control that has a traditional single
 * editor and a compare view with prior and current panes. Colour and copy/cut settings flow from
 * dependency properties into the editor options. Mouse hover over a line asks the APL engine for a
 * value tip and shows it in a popup. The compare button switches the shared fnStyle state, and the
 * toolbar, row heights and find/replace panels are then refreshed to match it. Toolbar buttons
 * find their enclosing editor, run its command handler and then return focus to the text area.
 */
using AlbeTix.AplCmdLineArgs;
using AlbeTix.AplKeyboardTools;
using AlbeTix.Common;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using ICSharpCode.AvalonEdit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using AlbeTix.WpfVisualTreeTools;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Highlighting;
using Microsoft.Win32;
using AlbeTix.Autosave;
using System.Runtime.CompilerServices;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Dependency-property wrapper whose setter also pushes the colour scheme into the editors.
        /// WPF bindings and styles call SetValue directly and skip this setter, so only code that
        /// assigns this property runs the propagation below.
        /// </summary>
        public AplColorSet APLColorSet
        {
            get => (AplColorSet)GetValue(APLColorSetProperty);
            set
            {
                // The value is stored first because every line below reads it back through the
                // getter.
                SetValue(APLColorSetProperty, value);

                // propegate color scheme to editors.
                if (APLColorSet.ColorInFunctions)
                {
                    functionEditor.Background = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.FunctionEditor).ColorBackground;
                    functionEditor.TextArea.SelectionBrush = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditObjectNameLabels).ColorBackground;
                    functionEditor.TextArea.SelectionForeground = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditObjectNameLabels).ColorForeground;

                    avEditCurr.Background = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.FunctionEditor).ColorBackground;
                    avEditCurr.TextArea.SelectionBrush = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditObjectNameLabels).ColorBackground;
                    avEditCurr.TextArea.SelectionForeground = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditObjectNameLabels).ColorForeground;

                    // The prior pane only gets the deleted and modified colours, and the current
                    // pane gets the inserted and modified colours. The highlight properties take
                    // SolidColorBrush, so each spec's brush is cast.
                    avEditPrior.ColorBackgroundDeletedOriginal = (SolidColorBrush)APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareDeleted).ColorBackground;
                    avEditCurr.ColorBackgroundInsertedCurrent = (SolidColorBrush)APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareInserted).ColorBackground;
                    avEditCurr.ColorBackgroundModifiedText = (SolidColorBrush)APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareModifiedText).ColorBackground;
                    avEditPrior.ColorBackgroundModifiedText = (SolidColorBrush)APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareModifiedText).ColorBackground;
                    avEditCurr.ColorBackgroundModified = (SolidColorBrush)APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareModified).ColorBackground;
                    avEditPrior.ColorBackgroundModified = (SolidColorBrush)APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareModified).ColorBackground;
                }
                else
                {
                    functionEditor.Background = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.FunctionEditor).ColorBackground;
                    functionEditor.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditObjectNameLabels).ColorBackground;
                    functionEditor.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditObjectNameLabels).ColorForeground;

                    avEditCurr.Background = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.FunctionEditor).ColorBackground;
                    avEditCurr.TextArea.SelectionBrush = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditObjectNameLabels).ColorBackground;
                    avEditCurr.TextArea.SelectionForeground = APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.EditObjectNameLabels).ColorForeground;

                    avEditPrior.ColorBackgroundDeletedOriginal = (SolidColorBrush)APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareDeleted).ColorBackground;
                    avEditCurr.ColorBackgroundInsertedCurrent = (SolidColorBrush)APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareInserted).ColorBackground;
                    avEditCurr.ColorBackgroundModifiedText = (SolidColorBrush)APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareModifiedText).ColorBackground;
                    avEditPrior.ColorBackgroundModifiedText = (SolidColorBrush)APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareModifiedText).ColorBackground;
                    avEditCurr.ColorBackgroundModified = (SolidColorBrush)APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareModified).ColorBackground;
                    avEditPrior.ColorBackgroundModified = (SolidColorBrush)APLColorSet.GetAPLNoColorColorSet().GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.CompareModified).ColorBackground;
                }
            }
        }

        /// <summary>
        /// Wrapper for the whole-line cut/copy option. Setting it raises
        /// CopyCutUnselectedCurrentTextChanged. It also copies the value into both editors'
        /// CutCopyWholeLine, but only when the event has subscribers.
        /// </summary>
        public bool CopyCutUnselectedCurrentText
        {
            get => (bool)GetValue(CopyCutUnselectedCurrentTextProperty);
            set
            {
                SetValue(CopyCutUnselectedCurrentTextProperty, value);
                if (CopyCutUnselectedCurrentTextChanged is not null)
                {
                    PropertyChangedEventArgs e = new System.ComponentModel.PropertyChangedEventArgs ("CopyCutUnselectedCurrentText");
                    CopyCutUnselectedCurrentTextChanged (this, e);

                    APLTextEditor.Options.CutCopyWholeLine = value;
                    avEditCurr.Options.CutCopyWholeLine = value;
                }
            }
        }

        /// <summary>
        /// Property-changed callback for the dependency property. It runs for every change,
        /// including changes made by bindings, and it always copies the value into both editors.
        /// Calling the wrapper setter here raises the custom event. Storing a value equal to the
        /// current one does not fire the callback again, so this does not recurse.
        /// </summary>
        private static void OnCopyCutUnselectedCurrentTextChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UcAplFnEditor usrCtlSource)
            {
                usrCtlSource.CopyCutUnselectedCurrentText = (bool)e.NewValue;

                usrCtlSource.APLTextEditor.Options.CutCopyWholeLine = usrCtlSource.CopyCutUnselectedCurrentText;
                usrCtlSource.avEditCurr.Options.CutCopyWholeLine = usrCtlSource.CopyCutUnselectedCurrentText;
            }
        }

        /// <summary>
        /// Signature of the notification raised by the CopyCutUnselectedCurrentText setter. The
        /// sender is typed as the editor control.
        /// </summary>
        public delegate void CopyCutUnselectedCurrentTextChangedEH (UcAplFnEditor sender, PropertyChangedEventArgs e);
        public event CopyCutUnselectedCurrentTextChangedEH CopyCutUnselectedCurrentTextChanged;

        /// <summary>
        /// Hover handler shared by the traditional, prior and current editors. It unsubscribes
        /// itself from all three first so that one hover shows at most one tip. The hover-stopped
        /// handler subscribes it again, only on the editor that raised the event.
        /// </summary>
        private void functionEditor_PreviewMouseHover(object sender, MouseEventArgs e)
        {
            APLTextEditor.PreviewMouseHover -= functionEditor_PreviewMouseHover;
            avEditPrior.PreviewMouseHover -= functionEditor_PreviewMouseHover;
            avEditCurr.PreviewMouseHover -= functionEditor_PreviewMouseHover;

            if (e.Source is ICSharpCode.AvalonEdit.TextEditor txtEditor)
            {
                if (e.OriginalSource is ICSharpCode.AvalonEdit.Rendering.TextView textView)
                {
                    // The mouse position relative to the text view plus the scroll offset gives a
                    // point in document coordinates, so the line lookup also works when the view
                    // is scrolled.
                    Point pos = Mouse.GetPosition (textView) + textView.ScrollOffset;
                    double visualTop = pos.Y;
                    var documentLine = textView.GetDocumentLineByVisualTop (visualTop);
                    string lineText = txtEditor.Document.GetText (documentLine);
                    // Blank or whitespace-only lines give no tip.
                    if (!string.IsNullOrWhiteSpace (lineText))
                    {
                        var visualLine = textView.GetVisualLineFromVisualTop (visualTop);
                        if (visualLine != null)
                        {
                            int visualColumn = visualLine.GetTextViewPositionFloor(pos, true).VisualColumn;
                            var visualPosition =visualLine.GetTextViewPosition(pos, true);
                            
                            // A tip is only requested when the column lies on a character. For a
                            // line of length 7, columns 0 to 6 qualify, and column 7 (past the
                            // end) does not.
                            int lineLenMinus1 = lineText.Length - 1;
                            bool tokenFound = (visualColumn <= lineLenMinus1);

                            if (tokenFound)
                            {
                                // Level 0 is used when the editor is not hosted in a main window.
                                // Otherwise the main window's selected SI level is used.
                                int aplSILevel = 0;
                                if (mainWindow is not null)
                                {
                                    aplSILevel = mainWindow.SelectedSILevel;
                                }

                                // The engine returns null when it has no tip. Otherwise the text
                                // is split on CRLF and its first two lines fill the two runs of
                                // the popup.
                                string? valueTipText = OnApl.ValueTip (lineText, visualColumn, aplSILevel, 1000);
                                if (valueTipText != null)
                                {
                                    string[] valueTipTextLines = valueTipText.Split (new string[] { "\r\n" }, StringSplitOptions.None);
                                    runValueTipLine0.Text = valueTipTextLines[0];
                                    runValueTipLine1.Text = valueTipTextLines[1];

                                    // The popup is placed relative to the whole control, not
                                    // relative to the hovered word.
                                    popupValueTip.PlacementTarget = this;
                                    popupValueTip.IsOpen = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the tip and re-arms the hover handler. It removes the handler from all three
        /// editors before adding it to the source editor, so no editor ever carries it twice.
        /// </summary>
        private void functionEditor_PreviewMouseHoverStopped(object sender, MouseEventArgs e)
        {
            popupValueTip.IsOpen = false;

            APLTextEditor.PreviewMouseHover -= functionEditor_PreviewMouseHover;
            avEditPrior.PreviewMouseHover -= functionEditor_PreviewMouseHover;
            avEditCurr.PreviewMouseHover -= functionEditor_PreviewMouseHover;
            if (e.Source is ICSharpCode.AvalonEdit.TextEditor texEditor)
            {
                texEditor.PreviewMouseHover += functionEditor_PreviewMouseHover;
            }
        }

        /// <summary>
        /// Any key press closes an open value tip. Escape is marked handled only when it closed a
        /// tip, so an Escape pressed with no tip showing still reaches other handlers.
        /// </summary>
        private void UcFnEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (popupValueTip.IsOpen)
            {
                popupValueTip.IsOpen = false;
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The Edit menu handlers all target APLTextEditor's text area, whichever pane has focus.
        /// Each one checks CanExecute first, so a command that is unavailable, such as Undo with an
        /// empty stack, does nothing.
        /// </summary>
        private void MnuEditUndo_OnClick(object sender, RoutedEventArgs e)
        {
            if (ApplicationCommands.Undo.CanExecute(null, APLTextEditor.TextArea))
            {
                ApplicationCommands.Undo.Execute(null, APLTextEditor.TextArea);
            }
        }

        private void MnuEditRedo_OnClick(object sender, RoutedEventArgs e)
        {
            if (ApplicationCommands.Redo.CanExecute(null, APLTextEditor.TextArea))
            {
                ApplicationCommands.Redo.Execute(null, APLTextEditor.TextArea);
            }
        }

        private void MnuEditSelectAll_OnClick(object sender, RoutedEventArgs e)
        {
            if (ApplicationCommands.SelectAll.CanExecute(null, APLTextEditor.TextArea))
            {
                ApplicationCommands.SelectAll.Execute(null, APLTextEditor.TextArea);
            }
        }

        private void MnuEditCut_OnClick(object sender, RoutedEventArgs e)
        {
            if (ApplicationCommands.Cut.CanExecute(null, APLTextEditor.TextArea))
            {
                ApplicationCommands.Cut.Execute(null, APLTextEditor.TextArea);
            }
        }

        private void MnuEditCopy_OnClick(object sender, RoutedEventArgs e)
        {
            if (ApplicationCommands.Copy.CanExecute(null, APLTextEditor.TextArea))
            {
                ApplicationCommands.Copy.Execute(null, APLTextEditor.TextArea);
            }
        }

        private void MnuEditPaste_OnClick(object sender, RoutedEventArgs e)
        {
            if (ApplicationCommands.Paste.CanExecute(null, APLTextEditor.TextArea))
            {
                ApplicationCommands.Paste.Execute(null, APLTextEditor.TextArea);
            }
        }

        private void MnuEditDelete_OnClick(object sender, RoutedEventArgs e)
        {
            if (ApplicationCommands.Delete.CanExecute(null, APLTextEditor.TextArea))
            {
                ApplicationCommands.Delete.Execute(null, APLTextEditor.TextArea);
            }
        }

        /// <summary>
        /// A right click first moves the caret to the click point. The event is marked handled only
        /// when the main window reports that the caret moved.
        /// </summary>
        private void functionEditor_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is TextEditor texEditor)
            {
                e.Handled = MainWindow.MoveCaretToMousePosition(texEditor);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills the name with the calling property, so setters can call this
        /// without arguments.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
            => PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (name));

        /// <summary>
        /// Double click opens the object named at the caret. The target editor is APLTextEditor in
        /// traditional mode. In compare mode it is the prior pane if that pane holds keyboard
        /// focus, and the current pane otherwise. Left and right double clicks are each gated by
        /// their own option, and the event is handled only when the open succeeds.
        /// </summary>
        private void FunctionEditor_OnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (mainWindow is not null)
            {
                TextEditor activeEditor;
                if (fnStyle == FnStyle.Traditional) { activeEditor = APLTextEditor; }
                else if (avEditPrior.IsKeyboardFocusWithin) { activeEditor = avEditPrior; }
                else { activeEditor = avEditCurr; }

                if (e.ChangedButton == MouseButton.Left)
                {
                    if (aplEditorOptions.MouseDoubleClickLeftOpensObjectNamedAtCaret)
                    {
                        e.Handled = mainWindow.OpenObjectNamedAtCaretProcess(activeEditor.TextArea);
                    }
                }
                if (e.ChangedButton == MouseButton.Right)
                {
                    if (aplEditorOptions.MouseDoubleClickRightOpensObjectNamedAtCaret)
                    {
                        e.Handled = mainWindow.OpenObjectNamedAtCaretProcess(activeEditor.TextArea);
                    }
                }
            }
        }

        /// <summary>
        /// Comment buttons pass this control to the shared command code, which works out the target
        /// editor.
        /// </summary>
        private void BnAddComment_OnClick(object sender, RoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.AddComment_OnClick(sender, e, this);
        }

        private void BnDelComment_OnClick(object sender, RoutedEventArgs e)
        {
            PreviewKeyDownSharedCommands.DelComment_OnClick(sender, e, this);
        }

        /// <summary>
        /// When focus enters the control, any visible find/replace panel is refreshed so that it
        /// searches the editor that is now active. Nothing happens when focus leaves.
        /// </summary>
        private void UcFnEditor_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UcAplFnEditor ucEd)
            {
                if ((ucEd.IsKeyboardFocusWithin))
                {
                    // if searchreplace dialog is visible, update it.
                    if ((ucMiniFindRepl_FnEd.Visibility == Visibility.Visible) || (ucMiniFindRepl_FnEdCompareCurr.Visibility == Visibility.Visible) )
                    {
                        UpdateUcMiniFindRepl();
                    }
                }
            }
        }

        /// <summary>
        /// Gives all three find/replace panels the main window, product name, colours, session
        /// options and this control as their source. The prior panel gets no replace section. One
        /// aplFindOptions object is shared: whichever panel is assigned last has its editor stored
        /// as FindTextEditor.
        /// </summary>
        private void UpdateUcMiniFindRepl()
        {
            ucMiniFindRepl_FnEd.mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            ucMiniFindRepl_FnEd.ProductName = MainWindow.ProductName;
            ucMiniFindRepl_FnEd.APLColorSet = this.APLColorSet;
            ucMiniFindRepl_FnEd.aplSessionOptions = this.aplSessionOptions;
            ucMiniFindRepl_FnEd.userControlSource = this;
            ucMiniFindRepl_FnEd.expanderReplace.Visibility = Visibility.Visible;

            if (fnStyle == FnStyle.Traditional)
            {
                // A null function name gives an empty label in traditional mode. In compare mode a
                // null name in the concatenation leaves just the suffix.
                ucMiniFindRepl_FnEd.TextEditorKVP = new KeyValuePair<TextEditor, string>(functionEditor, aplFnInfo.FnName?? "");
                ucMiniFindRepl_FnEd.aplFindOptions = aplFindOptions;
                ucMiniFindRepl_FnEd.aplFindOptions.FindTextEditor = ucMiniFindRepl_FnEd.TextEditorKVP;
            }

            ucMiniFindRepl_FnEdCompareCurr.mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            ucMiniFindRepl_FnEdCompareCurr.ProductName = MainWindow.ProductName;
            ucMiniFindRepl_FnEdCompareCurr.APLColorSet = this.APLColorSet;
            ucMiniFindRepl_FnEdCompareCurr.aplSessionOptions = this.aplSessionOptions;
            ucMiniFindRepl_FnEdCompareCurr.userControlSource = this;
            ucMiniFindRepl_FnEdCompareCurr.expanderReplace.Visibility = Visibility.Visible;

            ucMiniFindRepl_FnEdComparePrior.mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            ucMiniFindRepl_FnEdComparePrior.ProductName = MainWindow.ProductName;
            ucMiniFindRepl_FnEdComparePrior.APLColorSet = this.APLColorSet;
            ucMiniFindRepl_FnEdComparePrior.aplSessionOptions = this.aplSessionOptions;
            ucMiniFindRepl_FnEdComparePrior.userControlSource = this;
            ucMiniFindRepl_FnEdComparePrior.expanderReplace.Visibility = Visibility.Collapsed;

            if (fnStyle == FnStyle.Compare)
            {
                // In compare mode, the prior-pane panel is bound only when focus is inside the
                // prior grid. In every other case the current-pane panel is bound.
                if (gridComparePrior.IsKeyboardFocusWithin)
                {
                    ucMiniFindRepl_FnEdComparePrior.TextEditorKVP = new KeyValuePair<TextEditor, string>
                        (avEditPrior, aplFnInfo.FnName + " (Compare Reference)");
                    ucMiniFindRepl_FnEdComparePrior.aplFindOptions = aplFindOptions;
                    ucMiniFindRepl_FnEdComparePrior.aplFindOptions.FindTextEditor = ucMiniFindRepl_FnEdComparePrior.TextEditorKVP;
                }
                else
                {
                    ucMiniFindRepl_FnEdCompareCurr.aplFindOptions = aplFindOptions;
                    ucMiniFindRepl_FnEdCompareCurr.TextEditorKVP = new KeyValuePair<TextEditor, string>
                        (avEditCurr, aplFnInfo.FnName + " (Compare Changes)");
                    ucMiniFindRepl_FnEdCompareCurr.aplFindOptions.FindTextEditor = ucMiniFindRepl_FnEdCompareCurr.TextEditorKVP;
                }
            }
        }

        /// <summary>
        /// The editor toolbar is enabled only while focus is within this control. These focus
        /// events bubble up from the inner editors.
        /// </summary>
        private void UcFnEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            toolBarTrayEditor.IsEnabled = false;
        }

        private void UcFnEditor_GotFocus(object sender, RoutedEventArgs e)
        {
            toolBarTrayEditor.IsEnabled = true;
        }

        /// <summary>
        /// Raises PropertyChanged so that bindings on the original text refresh.
        /// </summary>
        public string OrigFnText
        {
            get => _OrigFnText;
            set
            {
                _OrigFnText = value;
                OnPropertyChanged(nameof(OrigFnText));
            }
        }

        /// <summary>
        /// Toggles between traditional and compare layouts. fnStyle is set before the shared
        /// refresh calls at the end because UpdateUcMiniFindRepl reads it to choose which panels to
        /// bind.
        /// </summary>
        private void bnCodeCompare_Click(object sender, RoutedEventArgs e)
        {
            if (fnStyle == FnStyle.Traditional)
            {
                fnStyle = FnStyle.Compare;
                IsCodeCompareMode = true;

                // The traditional caret offset is saved so that it can be restored when the user
                // switches back.
                fnEditorCaretOffset = functionEditor.CaretOffset;
                avEditCurr.TextArea.ClearSelection();

                bnCodeCompare.ToolTip = "Show Traditional Function Editor Format";
                toolBarOutlining.Visibility = Visibility.Collapsed;
                // Both line transformers are pointed at the same PriorCurChanges list, so both
                // panes render from one set of differences. This is skipped if either transformer
                // is missing.
                if (ImaginaryLineTransformerPrior is not null && ImaginaryLineTransformerCurr is not null)
                {
                    ImaginaryLineTransformerPrior.aplCodeCompares = ImaginaryLineTransformerCurr.aplCodeCompares = PriorCurChanges;
                }

                avEditPrior.TextArea.TextView.Redraw();
                avEditCurr.TextArea.TextView.Redraw();
            }
            else
            {
                IsCodeCompareMode = false;

                functionEditor.TextArea.ClearSelection();
                // The saved offset is applied only while it is below the current text length. For
                // example, a saved offset of 40 with text now 30 long leaves the caret where it
                // is, which avoids an out-of-range caret.
                if (fnEditorCaretOffset < functionEditor.Text.Length)
                {
                    functionEditor.CaretOffset = fnEditorCaretOffset;
                }

                fnStyle = FnStyle.Traditional;
                bnCodeCompare.ToolTip = "Show Compare Changes Function Editor Format";
                toolBarOutlining.Visibility = Visibility.Visible;
                // Folding is rebuilt on return because the outlining toolbar and traditional view
                // are active again.
                UpdateFoldingManager ();
                functionEditor.TextArea.TextView.Redraw();
            }

            SetToolbarButtonsEnableStatus();
            SetGridFnStyleRowHeight();
            UpdateUcMiniFindRepl ();
        }

        /// <summary>
        /// Rebuilds the comparison after a commit or undo-all. A fresh list is filled and then
        /// handed to both panes and both transformers, so they share one instance. The prior pane
        /// is reset to OrigFnText. The current pane is given APLTextEditor's document, so edits in
        /// either editor change the same text.
        /// </summary>
        private void SetAplCodeCompareFromCommitChangesOrUndoAllChanges ()
        {
            PriorCurChanges = new List<AplCodeCompare>();
            InitializePriorCurChanges();

            avEditPrior.CodeComparisons = PriorCurChanges;
            ImaginaryLineTransformerPrior.aplCodeCompares = PriorCurChanges;
            avEditPrior.Text = OrigFnText;

            avEditCurr.CodeComparisons = PriorCurChanges;
            ImaginaryLineTransformerCurr.aplCodeCompares = PriorCurChanges;
            avEditCurr.Document = APLTextEditor.Document;
            avEditCurr.TextArea.TextView.Redraw();
            avEditCurr.Focus();
        }

        private void bnSaveAndEnd_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button saveAndEndButton)
            {
                // The handler walks up the visual tree from the button to find the editor that
                // owns it, so the command runs on that instance. The as-cast yields null when e is
                // a plain RoutedEventArgs, so the command handler then receives null arguments.
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor> (saveAndEndButton);
                if (fnEd is not null)
                {
                    fnEd.UCSaveAndEndCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    // Focus returns to the last text area so that typing continues in the editor
                    // after the toolbar click.
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same routing as the other toolbar buttons, but focus is not restored afterwards.
        /// </summary>
        private void bnClose_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor> (ctlSource);
                if (fnEd is not null)
                {
                    fnEd.UCCloseCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The workspace, print, new-object, undo/redo and clipboard buttons below all follow one
        /// pattern. Each finds the owning editor, runs its command handler, marks the click handled
        /// and returns focus to the text area.
        /// </summary>
        private void bnLoadWS_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.LoadWSCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        private void bnCopyWS_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.CopyWSCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        private void bnSaveWS_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.SaveWSCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        private void bnPrint_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.UCPrintCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        private void bnNewFunction_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.UCNewFunctionCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        private void bnNewVariable_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.UCNewVariableCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// These toolbar Undo and Redo buttons go through the control's own command handlers, not
        /// through ApplicationCommands as the Edit menu items do.
        /// </summary>
        private void bnUndo_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.UCUndoCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        private void bnRedo_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.UCRedoCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// These clipboard buttons use the control's command handlers, which may choose the pane
        /// differently from the Edit menu versions that always target APLTextEditor.
        /// </summary>
        private void bnCut_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.UCCutCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }

        private void bnCopy_Click (object sender, RoutedEventArgs e)
        {
            if (sender is Button ctlSource)
            {
                UcAplFnEditor? fnEd = VTreeTools.FindUpVisualTree<UcAplFnEditor>(ctlSource);
                if (fnEd is not null)
                {
                    fnEd.UCCopyCommand_Executed (fnEd, e as ExecutedRoutedEventArgs);
                    e.Handled = true;
                    fnEd.RestoreFocusToLastTextArea();
                }
            }
        }
    }
}
