/*
 * Part of the APL function editor control that turns the syntax context's regions into editor
 * folds, keeps the three AvalonEdit editors in step with option changes, runs the edit-saved
 * handlers and asks the user whether to go on defining a function. HandleRegionsChanged does its
 * work later on the dispatcher: it stores the regions, rebuilds folding, folds closed regions,
 * copies the function name, then refreshes highlighting. Traditional style works on
 * functionEditor, while Compare style works on the avEditPrior and avEditCurr pair.
 */
using System;
using BrideTo.Core;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Editing;

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Shapes;
using System.IO;
using System.Timers;
using Path = System.Windows.Shapes.Path;

using Xceed.Wpf.DataGrid;

using AlbeTix.SessionConfigOpts;

using AlbeTix.WreTools;
using AlbeTix.WpfDataGridTools;
using AlbeTix.CpcTools;


namespace AlbeTix.APL64WpfSession
{
    /// <summary> 
    ///  UcAplFnEditor containing an editor for editing APL functions.
    ///  </summary>
    public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The method only queues the work with BeginInvoke and returns at once, so callers can't
        /// rely on the folds, regions or FnName being updated when it returns.
        /// </summary>
        private void HandleRegionsChanged()
        {
            // This updates folding with the regions.

            // Runs on the UI thread to avoid thread marshalling errors when updating the folds.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                // When GetRegions returns null, nothing below runs, so the stored regions, folds
                // and function name keep their earlier values.
                SynRegion[] regs = this.synContext.GetRegions();
                if (regs != null)
                {
                    this.FnSynRegions = regs;

                    // After the folds are rebuilt, closed regions are folded again only when there
                    // are no unsaved changes. FnLinesInfo index i is passed as the line index, and
                    // each line flagged SynRegionCloseBefore is folded. If foldingStrategy is
                    // null, nothing is folded.
                    UpdateFoldingManager();

                    // If there are no unsaved changes then fold any closed sections
                    if (this.UnsavedChangesExist == false)
                        for (int i = 0; i < this.aplFnInfo.FnLinesInfo.Count(); i++)
                            if (aplFnInfo.FnLinesInfo[i].Flags.HasFlag(FnStmtFlags.SynRegionCloseBefore) && foldingStrategy != null)
                                foldingStrategy.FoldClosedRegion(i, this.functionEditor.Document, this.foldingManager);

                    // The function name is refreshed from the syntax context on every region
                    // update that has regions, so later save prompts and edit-saved handlers use
                    // it.
                    aplFnInfo.FnName = synContext.Name;

                    // Every FnStyle name except Compare is an alias of Traditional, so this test
                    // is false only in Compare style.
                    if (this.fnStyle == FnStyle.Traditional)
                    {
                        // Calling the caret handler with a new EventArgs recomputes the match
                        // highlighting, which is expected to redraw the view. Without match
                        // highlighting a plain redraw is enough to show the new region colours.
                        if (this.APLColorSet.MatchHiliteInFunctions)
                            CheckMatchHiliteAndCaret_PositionChanged(this.functionEditor.TextArea.Caret, new EventArgs());
                        else
                            this.functionEditor.TextArea.TextView.Redraw();
                    }
                    else
                    {
                        // In Compare style only the caret of avEditCurr is used for matching, but
                        // both panes are redrawn when matching is off.
                        if (this.APLColorSet.MatchHiliteInFunctions)
                            CheckMatchHiliteAndCaret_PositionChanged(this.avEditCurr.TextArea.Caret, new EventArgs());
                        else
                        {
                            this.avEditPrior.TextArea.TextView.Redraw();
                            this.avEditCurr.TextArea.TextView.Redraw();
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Each known option name is copied to all three editors, so the Traditional and Compare
        /// views agree. Any other property name is ignored.
        /// </summary>
        private void UcAplFnEditor_PropertyChanged(Object o, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "EnableVirtualSpaceInTextEditor")
            {
                this.functionEditor.Options.EnableVirtualSpace = this.aplSessionOptions.EnableVirtualSpaceInTextEditor;
                this.avEditPrior.Options.EnableVirtualSpace = this.aplSessionOptions.EnableVirtualSpaceInTextEditor;
                this.avEditCurr.Options.EnableVirtualSpace = this.aplSessionOptions.EnableVirtualSpaceInTextEditor;
            }
            if (args.PropertyName == "AllowScrollBelowText")
            {
                this.functionEditor.Options.AllowScrollBelowDocument = this.aplSessionOptions.AllowScrollBelowText;
                this.avEditPrior.Options.AllowScrollBelowDocument = this.aplSessionOptions.AllowScrollBelowText;
                this.avEditCurr.Options.AllowScrollBelowDocument = this.aplSessionOptions.AllowScrollBelowText;
            }
        }
        /// <summary>
        /// Only the reverse-colour current line number option is handled, and it is applied to all
        /// three editors.
        /// </summary>
        private void AplEditorOptions_PropertyChanged(Object o, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "DisplayReverseColorCurRowNumsInFunctionEditor")
            {
                this.functionEditor.TextArea.TextView.APL64ReverseColorLineNumber = this.aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
                this.avEditPrior.TextArea.TextView.APL64ReverseColorLineNumber = this.aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
                this.avEditCurr.TextArea.TextView.APL64ReverseColorLineNumber = this.aplEditorOptions.DisplayReverseColorCurRowNumsInFunctionEditor;
            }
        }

        /// <summary>
        /// Uses the name held in aplFnInfo, which HandleRegionsChanged updates from the syntax
        /// context.
        /// </summary>
        private void RunEditSavedEventHandlers()
        {
            this.apl.editEventsObject.RunEditSavedEventHandlers(this.aplFnInfo.FnName);
        }

        /// <summary>
        /// The dialog shows the message, a blank line and then the question, with OK as the default
        /// button. The result is true only for OK. Cancel or closing the dialog gives false.
        /// </summary>
        private bool ContinueFunctionDefinition(string message)
        {
            return (MessageBox.Show(message + "\n" +
                                     "\n" +
                                     "Continue function definition?",
                                     "Save Function: " + this.aplFnInfo.FnName,
                                     System.Windows.MessageBoxButton.OKCancel,
                                     MessageBoxImage.Warning,
                                     MessageBoxResult.OK) == MessageBoxResult.OK);
        }


        private enum FoldingSectionTargetStates
        {
            folded,
            expanded,
            toggled
        }

        /// <summary>
        /// Only two values are distinct: Traditional (0) and Compare (1). Every other name equals
        /// Traditional, so a switch can't have separate cases for them, and ToString on such a
        /// value may return any of the alias names.
        /// </summary>
        public enum FnStyle
        {
            Traditional,
            Compare,
            RegularFn = Traditional,
            OriginalMultiEditor = Traditional,
            Edit = Traditional,
            Open = Traditional,
            Create = Traditional,
            PrimaryEntry = Traditional,
            lineByLine = Traditional,
        }
    }
}
