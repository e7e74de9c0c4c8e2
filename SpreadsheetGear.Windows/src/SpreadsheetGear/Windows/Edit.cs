/*
 * Captures a viewport or row/column change while one editing step runs and replays it through
 * undo/redo and a worksheet command in the next step. 冭 runs the base step and then, when ecg()
 * holds and ecf().㡌() does not, stores at most one pending change in ern or ero. 分 consumes
 * whichever is set: it calls UndoRedo, turns the change into a Command through the static helpers,
 * hands it to eca, then clears the field. 剟 drops both pending changes. DeleteOnlyEdit limits this
 * to requests whose kind is Delete.
 */
using System;
using System.Threading.Tasks;

using SpreadsheetGear.Commands;

namespace SpreadsheetGear.Windows
{
    #region class Edit
    internal abstract partial class Edit : 梟 
    {
        #region Constructor
        internal Edit(
            MouseTracker workbook,
            牛 inputBuffer) 
            : base(workbook, inputBuffer) 
            {}
        #endregion

        #region Protected Methods

        #region Method 僻
        /// <summary>
        /// Reports 䈈.Undo whatever the set holds.
        /// </summary>
        internal override 䈈 僻(㰟 set) 
        {
            return 䈈.Undo;
        }
        #endregion

        #region Method 兔
        internal override async Task<bool> 兔(ᡐ stage, 㰟 set) 
        {
            // The value comes synchronously from eix().ed with the set's byi and byk values;
            // Task.FromResult only adapts it to the async signature.
            return await Task.FromResult(this.eix().ed(set.byi(), set.byk()));
        }
        #endregion

        #region Method 冭
        internal override async Task<攥> 冭(ᡐ stage, 㰟 set) 
        {
            攥 result = await StageTasks.Wrap(stage, base.冭(stage, set));
            if (this.ecg() && !this.ecf().㡌()) 
            {
                // Both fields are cleared first so a change from an earlier step cannot survive.
                // ern is preferred and ero is only looked up when gehb returns null, so at most
                // one of them is set afterwards.
                this.ern = null;
                this.ero = null;
                this.ern = this.eix().gehb(set.byi(), set.byk());
                if (null == this.ern)
                    this.ero = this.eix().deeg(set.byi(), set.byk());
            }
            return result;
        }
        #endregion

        #region Method 分
        internal override async Task<攥> 分(ᡐ stage, 㰟 set) 
        {
            攥 result = await StageTasks.Wrap(stage, base.分(stage, set));
            if (this.ern != null)
            {
                // The command is only issued when UndoRedo reports true; a false or failed call
                // still clears ern and marks the set through bya.
                if (await this.UndoRedo(stage, this.ern.ed()))
                {
                    Command command = CreateViewportCommand(this.eje(), this.ern);
                    await StageTasks.Wrap(stage, this.eca(stage, command, true));
                }
                this.ern = null;
                set.bya(true);
            }
            else if (this.ero != null)
            {
                if (await this.UndoRedo(stage, this.ero.Ⱞ()))
                {
                    // Ⳡ() is read here to decide the scroll below; CreateRowColCommand reads the
                    // same value, negated, as its absolute flag.
                    bool relative = this.ero.Ⳡ();
                    Command command = CreateRowColCommand(this.eje(), this.ero);
                    await StageTasks.Wrap(stage, this.eca(stage, command, false));
                    // ScrollIntoView reads this.ero, so it must run before the field is cleared
                    // below.
                    if (!relative)
                        this.ScrollIntoView();
                }
                this.ero = null;
                set.bya(true);
            }
            return result;
        }
        #endregion

        #region Method 剟
        internal override Task 剟(ᡐ stage, bool redo) 
        {
            this.ern = null;
            this.ero = null;
            return Task.CompletedTask;
        }
        #endregion

        #region Method UndoRedo
        /// <summary>
        /// Calls er with redo, its negation and two true flags. An exception is caught and passed
        /// to ecl().梟 after the try has finished, and the method then returns false because result
        /// was never assigned.
        /// </summary>
        private async Task<bool> UndoRedo(ᡐ stage, bool redo) 
        {
            Exception? e = null;
            bool result = false;
            try 
            {
                result = this.ejf().er(
                    redo,
                    !redo, 
                    true,
                    true);
            }
            catch (Exception x) 
            {
                e = x;
            }
            if (e != null)
                await StageTasks.Wrap(stage, this.ecl().梟(stage, e));
            return result;
        }
        #endregion

        #region Method ScrollIntoView
        private void ScrollIntoView()
        {
            // Each read of view, layout and pane follows ejh().gha(), both here and after any
            // scroll below.
            int row_col = this.ero.eca();
            this.ejh().gha();
            毀 view = this.eiw();
            SheetGrid layout = view.ⲇ();
            IPane pane = view.ㆾ();
            // Ⱞ() selects the row branch, matching is_row in CreateRowColCommand.
            if (this.ero.Ⱞ())
            {
                int first = layout.コ();
                // A target before the first visible row scrolls straight to it: with first 10 and
                // row_col 5, ScrollRow becomes 5.
                if (row_col < first)
                {
                    pane.ScrollRow = row_col;
                }
                else
                {
                    if (!this.ero.ⲇ())
                    {
                        int end_offset = this.ero.gpq();
                        // When ⲇ() is false and the far end gpq lies above the first visible row,
                        // the pane scrolls there first. View, layout and pane are then fetched
                        // again so the last-row check uses the new position.
                        if (end_offset < first)
                        {
                            pane.ScrollRow = end_offset;
                            this.ejh().gha();
                            view = this.eiw();
                            layout = view.ⲇ();
                            pane = view.ㆾ();
                        }
                    }
                    int last = layout.Ⱞ();
                    // Rows past the last visible one are scrolled to the value RowScrollFor
                    // computes with the guard from eji(). eiu() runs in finally, so it follows the
                    // guard even if the setter throws.
                    if (row_col > last)
                    {
                        詥 guard = this.eji();
                        try
                        {
                            pane.ScrollRow = layout.RowScrollFor(guard, row_col);
                        }
                        finally
                        {
                            this.eiu();
                        }
                    }
                }
            }
            else
            {
                // Mirrors the row branch with FirstColumn, LastColumn, ScrollColumn and
                // ColumnScrollFor.
                int first = layout.FirstColumn();
                if (row_col < first)
                {
                    pane.ScrollColumn = row_col;
                }
                else
                {
                    if (!this.ero.ⲇ())
                    {
                        int end_offset = this.ero.gpq();
                        if (end_offset < first)
                        {
                            pane.ScrollColumn = end_offset;
                            this.ejh().gha();
                            view = this.eiw();
                            layout = view.ⲇ();
                            pane = view.ㆾ();
                        }
                    }
                    int last = layout.LastColumn();
                    if (row_col > last)
                    {
                        詥 guard = this.eji();
                        try
                        {
                            pane.ScrollColumn = layout.ColumnScrollFor(guard, row_col);
                        }
                        finally
                        {
                            this.eiu();
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Static Helpers

        #region Method CreateRowColCommand
        internal static Command CreateRowColCommand(IWorksheet worksheet, 꾘.ViewportChange.RowColChange set)
        {
            bool is_row = set.Ⱞ();
            bool row_col_is_absolute = !set.Ⳡ();
            int row_col = set.eca();
            int begin_offset = set.gpp();
            int end_offset = set.gpq();
            // The offsets are ordered so the range is built low to high: gpp 8 and gpq 3 give
            // begin 3 and end 8, that is, entire rows 3 through 8.
            if (begin_offset > end_offset)
            {
                int tmp = begin_offset;
                begin_offset = end_offset;
                end_offset = tmp;
            }

            IRange first_row_col_range, end_offset_range;
            if (is_row)
            {
                // The single cell sits in row or column 0 of the other axis, so only row_col picks
                // its position.
                first_row_col_range = worksheet.Cells[row_col, 0];
                end_offset_range = worksheet.Cells[begin_offset, 0, end_offset, 0].EntireRow;
            }
            else
            {
                first_row_col_range = worksheet.Cells[0, row_col];
                end_offset_range = worksheet.Cells[0, begin_offset, 0, end_offset].EntireColumn;
            }
            return new 㢥.㡙(
                first_row_col_range, 
                end_offset_range, 
                is_row, 
                row_col_is_absolute)
            {
                ReselectOnUndoRedo = false
            };
        }
        #endregion

        #region Method CreateViewportCommand
        internal static Command CreateViewportCommand(IWorksheet worksheet, 꾘.ViewportChange set)
        {
            int row, column;
            // Only one axis comes from emf(); the other stays at default, which is 0 for int.
            if (set.ed())
            {
                row = set.emf();
                column = default;
            }
            else
            {
                row = default;
                column = set.emf();
            }
            return new 㬔.gg(worksheet, row, column);
        }
        #endregion
        #endregion

        #region Nested Class DeleteOnlyEdit
        internal abstract class DeleteOnlyEdit : Edit
        {
            internal DeleteOnlyEdit(
                MouseTracker workbook,
                牛 inputBuffer) 
                : base(workbook, inputBuffer) 
                {}

			#region Protected Methods

			#region Method 冭
			internal override Task<攥> 冭(ᡐ stage, 㰟 set) 
            {
                // Other kinds return 攥.eby without calling the base, so ern and ero are never
                // captured or replayed for them.
                if (set.bye() == ᡐ.Kind.Delete)
                    return base.冭(stage, set);
                else
                    return 攥.eby;
            }
			#endregion

			#region Method 分
			internal override Task<攥> 分(ᡐ stage, 㰟 set) 
            {
                if (set.bye() == ᡐ.Kind.Delete)
                    return base.分(stage, set);
                else
                    return 攥.eby;
            }
			#endregion

			#endregion
		}
		#endregion
	}

	#endregion class Edit
}
