/*
 * Toolbar button handlers for the APL function editor, plus the code that switches its compare
 * view between side-by-side and stacked layouts. Most click handlers follow one path: take the
 * clicked Button, walk up the visual tree to the nearest enclosing UcAplFnEditor, run that
 * editor's matching command handler, mark the click handled, then call RestoreFocusToLastTextArea.
 * TextArea_GotFocus keeps a weak reference to the most recently focused TextArea, and the Save
 * handler reads it to put focus back. The layout toggle reads and writes
 * aplEditorOptions.IsFnEdCompareHorizontalFmt, so the chosen layout lives in the options object
 * rather than only in the grid.
 */
using AlbeTix.AplKeyboardTools;
using AlbeTix.CodeCompareUtils;
using AlbeTix.CpcTools;
using AlbeTix.SessionConfigOpts;
using AlbeTix.SpecialFolderTools;
using AlbeTix.WpfDataGridTools;
using AlbeTix.WpfDialogs;
using AlbeTix.WpfVisualTreeTools;
using BrideTo.Core;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using OBC = System.Collections.ObjectModel;
using SYS = System;
using SYSIO = System.IO;
using SYSLN = System.Linq;
using SYSTHR = System.Threading;
using SYSWIN = System.Windows.Input;
using SYSWM = System.Windows.Media;
using WPFC = System.Windows.Controls;
using SYSWN = System.Windows;


namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for UcAplFnEditor.xaml
    /// </summary>
    public partial class UcAplFnEditor : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Acts on the editor that contains the clicked button, found from the button itself rather
        /// than from this instance. If the sender is not a Button or no enclosing UcAplFnEditor
        /// exists, nothing runs and the Click is left unhandled.
        /// </summary>
        private void bnPaste_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            // The as cast yields null for any sender that is not a Button, and the null check that
            // follows turns that into a silent no-op.
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                // Walks up from the button toward the root of the visual tree until it reaches a
                // UcAplFnEditor.
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    // A Click carries plain RoutedEventArgs, so the as cast hands the command
                    // handler null unless the args really are ExecutedRoutedEventArgs. Any handler
                    // reached this way has to cope with null args.
                    ucAplFnEditor.UCPasteCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    // Marking the Click handled stops it bubbling further up to ancestor elements.
                    e.Handled = true;
                    // Focus goes back only after the command has run, so the command works with
                    // the editor state as it was at the click.
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to UCDeleteCommand_Executed.
        /// </summary>
        private void bnDelete_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.UCDeleteCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to UCSelectAllCommand_Executed.
        /// </summary>
        private void bnSelectAll_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.UCSelectAllCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Unlike the other buttons, this handler works on this instance's own fields and does no
        /// visual tree search.
        /// </summary>
        private void bnHorizontalOrVertical_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            // The stored flag decides the direction: horizontal switches to vertical and anything
            // else switches to horizontal. Each call therefore flips the layout, and each Set
            // method writes the new value back to the flag.
            if (aplEditorOptions.IsFnEdCompareHorizontalFmt == true)
                SetVerticalFormat();
            else
                SetHorizontalFormat();

            // Show Edit Field after format change
            avEditCurr.TextArea.Focus();
        }

        /// <summary>
        /// Places the prior and current grids side by side in the middle row of a 3x3 compare grid,
        /// with an auto-sized middle column between them. It does not reset the HorizontalAlignment
        /// values that SetVerticalFormat assigns.
        /// </summary>
        private void SetHorizontalFormat()
        {
            aplEditorOptions.IsFnEdCompareHorizontalFmt = true;

            // Column widths: 1,Auto,1
            gridCompareCol0.Width = new SYSWN.GridLength(1, SYSWN.GridUnitType.Star);
            // The two star columns split whatever width the auto column leaves. For example, 1000
            // px of width with a 10 px middle column gives 495 px to each side.
            gridCompareCol1.Width = SYSWN.GridLength.Auto;
            gridCompareCol2.Width = new SYSWN.GridLength(1, SYSWN.GridUnitType.Star);

            // Row heights: Auto,1,Auto
            gridCompareRow0.Height = SYSWN.GridLength.Auto;
            // The star middle row takes all height left over after the two auto rows are sized to
            // their content.
            gridCompareRow1.Height = new SYSWN.GridLength(1, SYSWN.GridUnitType.Star);
            gridCompareRow2.Height = SYSWN.GridLength.Auto;

            // Grid at R1 C0
            gridComparePrior.SetValue(WPFC.Grid.RowProperty, 1);
            // Row and column are attached properties, so SetValue moves the existing grid to a new
            // cell without rebuilding it.
            gridComparePrior.SetValue(WPFC.Grid.ColumnProperty, 0);

            // Grid at R1 C2
            gridCompareCurr.SetValue(WPFC.Grid.RowProperty, 1);
            gridCompareCurr.SetValue(WPFC.Grid.ColumnProperty, 2);

            // Splitters
            gridSplitterForHorizontalFormat.Visibility = SYSWN.Visibility.Visible;
            // Only one splitter is visible at a time, matching the active layout. Collapsed also
            // removes the hidden splitter from layout, so it takes no space.
            gridSplitterForVerticalFormat.Visibility = SYSWN.Visibility.Collapsed;
        }

        /// <summary>
        /// Save runs only when IsSaveEnabled is true on the enclosing editor. Otherwise the click
        /// is ignored and stays unhandled.
        /// </summary>
        private void bnSave_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                // Both conditions are checked before anything else happens, so a disabled save
                // neither saves nor moves focus.
                if (ucAplFnEditor != null && ucAplFnEditor.IsSaveEnabled)
                {
                    // The focus logic below runs after PerformSave and restores focus inline with
                    // its own fallback, instead of calling RestoreFocusToLastTextArea.
                    ucAplFnEditor.PerformSave();
                    e.Handled = true;

                    // Try to restore focus to last focused TextArea
                    if (ucAplFnEditor._lastFocusedTextArea != null &&
                        ucAplFnEditor._lastFocusedTextArea.TryGetTarget(out TextArea lastTextArea))
                    {
                        // TryGetTarget fails once the remembered TextArea has been collected, and
                        // in that case control falls through to the fnStyle-based fallback.
                        lastTextArea.Focus();
                        // Returning here skips the fallback, so the fallback only runs when no
                        // live TextArea was remembered.
                        return;
                    }

                    // Fallback: Create format: focus function editor
                    if (ucAplFnEditor.fnStyle ==
                        UcAplFnEditor.FnStyle.Create)
                    {
                        // With no remembered TextArea, the Create style focuses functionEditor,
                        // and every other style focuses the current side of the compare view.
                        ucAplFnEditor.functionEditor.TextArea.Focus();
                    }

                    // Revise format: focus Edit area
                    else
                    {
                        ucAplFnEditor.avEditCurr.TextArea.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Each time any attached TextArea gets focus, this replaces the remembered one, so only
        /// the most recent is kept.
        /// </summary>
        private void TextArea_GotFocus(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            // A WeakReference lets a TextArea that is removed from the editor still be garbage
            // collected. Senders that are not TextAreas leave the remembered value unchanged.
            if (sender is TextArea ta)
                _lastFocusedTextArea = new SYS.WeakReference<TextArea>(ta);
        }

        /// <summary>
        /// Stacks the prior grid above the current grid in column 0, with an auto-sized row between
        /// them holding the vertical splitter.
        /// </summary>
        private void SetVerticalFormat()
        {
            aplEditorOptions.IsFnEdCompareHorizontalFmt = false;

            // Prior always stretched
            gridComparePrior.HorizontalAlignment = SYSWN.HorizontalAlignment.Stretch;

            // Column widths: Star,Zero,Zero
            gridCompareCol0.Width = new SYSWN.GridLength(1, SYSWN.GridUnitType.Star);
            // Zero-star columns get no share of the space, so column 0 takes the full width. Both
            // grids sit in column 0, so they span it.
            gridCompareCol1.Width = new SYSWN.GridLength(0, SYSWN.GridUnitType.Star);
            gridCompareCol2.Width = new SYSWN.GridLength(0, SYSWN.GridUnitType.Star);

            // Row heights: Star, Auto, Star
            gridCompareRow0.Height = new SYSWN.GridLength(1, SYSWN.GridUnitType.Star);
            // The two star rows split the remaining height equally. For example, 600 px with a 6
            // px middle row gives 297 px each to prior and current.
            gridCompareRow1.Height = SYSWN.GridLength.Auto;
            gridCompareRow2.Height = new SYSWN.GridLength(1, SYSWN.GridUnitType.Star);

            // Grid at (0,0)
            gridComparePrior.HorizontalAlignment = SYSWN.HorizontalAlignment.Stretch;
            gridComparePrior.SetValue(WPFC.Grid.RowProperty, 0);
            gridComparePrior.SetValue(WPFC.Grid.ColumnProperty, 0);

            // Grid at (2,0)
            gridCompareCurr.HorizontalAlignment = SYSWN.HorizontalAlignment.Stretch;
            // Current moves to row 2, below the auto middle row, while prior stays in row 0.
            gridCompareCurr.SetValue(WPFC.Grid.RowProperty, 2);
            gridCompareCurr.SetValue(WPFC.Grid.ColumnProperty, 0);

            // Splitters
            gridSplitterForHorizontalFormat.Visibility = SYSWN.Visibility.Collapsed;
            // The vertical splitter becomes the only visible one, matching the stacked layout.
            gridSplitterForVerticalFormat.Visibility = SYSWN.Visibility.Visible;
        }

        /// <summary>
        /// Same path as Paste, routed to UCFindCommand_Executed.
        /// </summary>
        private void bnFind_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.UCFindCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to UCFindNextCommand_Executed.
        /// </summary>
        private void bnFindNext_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.UCFindNextCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to UCFindPreviousCommand_Executed.
        /// </summary>
        private void bnFindPrev_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.UCFindPreviousCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to AddCommentLampGlyphCommand_Executed on the enclosing
        /// editor.
        /// </summary>
        private void bnAddComment_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.AddCommentLampGlyphCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to DelCommentLampGlyphCommand_Executed, the counterpart of
        /// the Add handler above.
        /// </summary>
        private void bnDelComment_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.DelCommentLampGlyphCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to AddStartInlineCommentGlyphCommand_Executed.
        /// </summary>
        private void bnAddStartInlineComment_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.AddStartInlineCommentGlyphCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to DeleteStartInlineCommentGlyphCommand_Executed.
        /// </summary>
        private void bnDelStartInlineComment_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.DeleteStartInlineCommentGlyphCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to AddEndInlineCommentGlyphCommand_Executed.
        /// </summary>
        private void bnAddEndInlineComment_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.AddEndInlineCommentGlyphCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to DeleteEndInlineCommentGlyphCommand_Executed.
        /// </summary>
        private void bnDelEndInlineComment_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.DeleteEndInlineCommentGlyphCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to ToggleLocalCommand_Executed.
        /// </summary>
        private void bnToggleLocalName_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.ToggleLocalCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to SortLocalsCommand_Executed.
        /// </summary>
        private void bnSortLocalsName_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    ucAplFnEditor.SortLocalsCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }

        /// <summary>
        /// Same path as Paste, routed to InsertCpcIntellisenseScaffoldCommand_Executed. Like the
        /// others, it does nothing when no enclosing editor is found.
        /// </summary>
        private void bnInsertCpcIntellisenseScaffold_Click(SYS.Object sender, SYSWN.RoutedEventArgs e)
        {
            WPFC.Button bnSender = sender as WPFC.Button;
            if (bnSender != null)
            {
                UcAplFnEditor ucAplFnEditor = VTreeTools.FindUpVisualTree<UcAplFnEditor>(bnSender);
                if (ucAplFnEditor != null)
                {
                    // As with every other handler here, the args reach the command as null for a
                    // plain Click, and focus is restored only after the command returns.
                    ucAplFnEditor.InsertCpcIntellisenseScaffoldCommand_Executed(ucAplFnEditor, e as SYSWIN.ExecutedRoutedEventArgs);
                    e.Handled = true;
                    ucAplFnEditor.RestoreFocusToLastTextArea();
                }
            }
        }
    }
}
