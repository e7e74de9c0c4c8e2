/*
 * Wraps spreadsheet range operations (clear, copy, cut, delete, insert, paste) as undoable
 * commands that share one base for snapshots and reselection. Before a command runs,
 * BeforeExecuteAsync calls SaveRangeStateAsync, which, when undo is supported, records a
 * RangeState of ModifiedRange covering the aspects named by the subclass's UndoFlags; Undo
 * restores that snapshot and drops it. Copy, Cut and PasteSpecial run their work through a UI job:
 * when the UI is already locked the async path runs directly, otherwise Execute opens a job and
 * waits on it synchronously. Delete, Insert and paste also hand the snapshot to the workbook
 * through BeginRangeState while they change cells, and always clear it afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SpreadsheetGear;

namespace SpreadsheetGear.Commands
{
	public abstract partial class CommandRange : Command
	{
		/// <summary>
		/// Clears everything in the range, so its snapshot also covers formats, merges, comments,
		/// validation, conditional formats and autofilters.
		/// </summary>
		public class Clear : CommandRange
		{
			public Clear(IRange range)
				: base(range)
			{
			}

			public override string DisplayText
			{
				get
				{
					return "Clear";
				}
			}

			protected override bool Execute()
			{
				Range.Clear();
				return true;
			}

			protected override CommandRangeUndoFlags UndoFlags
			{
				get
				{
					return CommandRangeUndoFlags.Formats | CommandRangeUndoFlags.Values | CommandRangeUndoFlags.Hyperlinks | CommandRangeUndoFlags.MergeState | CommandRangeUndoFlags.Comments | CommandRangeUndoFlags.Validation | CommandRangeUndoFlags.FormatConditions | CommandRangeUndoFlags.AutoFilters;
				}
			}
		}

		/// <summary>
		/// Removes only contents, so the snapshot keeps values, hyperlinks and autofilters but not
		/// formats.
		/// </summary>
		public class ClearContents : CommandRange
		{
			public ClearContents(IRange range)
				: base(range)
			{
			}

			public override string DisplayText
			{
				get
				{
					return "Clear";
				}
			}

			protected override bool Execute()
			{
				Range.ClearContents();
				return true;
			}

			protected override CommandRangeUndoFlags UndoFlags
			{
				get
				{
					return CommandRangeUndoFlags.Values | CommandRangeUndoFlags.Hyperlinks | CommandRangeUndoFlags.AutoFilters;
				}
			}
		}

		/// <summary>
		/// Removes formatting, so the snapshot covers formats, merge state, conditional formats and
		/// autofilters but not values.
		/// </summary>
		public class ClearFormats : CommandRange
		{
			public ClearFormats(IRange range)
				: base(range)
			{
			}

			public override string DisplayText
			{
				get
				{
					return "Clear";
				}
			}

			protected override bool Execute()
			{
				Range.ClearFormats();
				return true;
			}

			protected override CommandRangeUndoFlags UndoFlags
			{
				get
				{
					return CommandRangeUndoFlags.Formats | CommandRangeUndoFlags.MergeState | CommandRangeUndoFlags.FormatConditions | CommandRangeUndoFlags.AutoFilters;
				}
			}
		}

		public class Copy : CommandRange
		{
			public Copy(IRange range)
				: base(range)
			{
			}

			public override string DisplayText
			{
				get
				{
					return "Copy";
				}
			}

			/// <summary>
			/// Copying changes no cells, so the command reports Ignore for undo; its UndoFlags stay
			/// None and no snapshot is taken.
			/// </summary>
			public override CommandUndoSupport UndoSupport
			{
				get
				{
					return CommandUndoSupport.Ignore;
				}
			}

			/// <summary>
			/// With the UI already locked the caller is inside a job and can await the async path;
			/// otherwise Execute opens its own job.
			/// </summary>
			internal override System.Threading.Tasks.Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				if (uiJob.UILocked)
					return _DoWorkAsync(uiJob);
				return Task.FromResult(Execute());
			}

			protected override bool Execute()
			{
				// Runs the async work inside a new default UI job and blocks until it finishes,
				// returning its result.
				return UIManager.DoRetVal<bool>(UIJob.Type.Default, uiJob =>
				{
					return TaskUtil.ConvertToSync<bool>(uiJob, _DoWorkAsync(uiJob));
				});
			}

			private async System.Threading.Tasks.Task<bool> _DoWorkAsync(UIJob uiJob)
			{
				CommandRange.Copy cmd = this;
				Action uiAction = null;
				cmd.CheckSingleRange();
				// The copy runs inside the workbook set and returns an action that is invoked only
				// after control resumes on the UI job.
				await TaskUtil.ResumeOn(uiJob, cmd.WorkbookSet.DoAsync(
					uiJob,
					delegate
					{
						uiAction = Globals.Copy_Execute(cmd, cmd.Range);
					}
				));
				// uiAction is always set by the delegate above before the await completes.
				uiAction();
				return true;
			}
		}

		public class Cut : CommandRange
		{
			public Cut(IRange range)
				: base(range)
			{
			}

			public override string DisplayText
			{
				get
				{
					return "Cut";
				}
			}

			protected override CommandRangeUndoFlags UndoFlags
			{
				get
				{
					return CommandRangeUndoFlags.Formats | CommandRangeUndoFlags.Values | CommandRangeUndoFlags.Hyperlinks | CommandRangeUndoFlags.MergeState | CommandRangeUndoFlags.Comments | CommandRangeUndoFlags.Validation | CommandRangeUndoFlags.FormatConditions;
				}
			}

			/// <summary>
			/// Chooses the async path the same way as Copy.
			/// </summary>
			internal override System.Threading.Tasks.Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				if (uiJob.UILocked)
					return _DoWorkAsync(uiJob);
				return Task.FromResult(Execute());
			}

			protected override bool Execute()
			{
				return UIManager.DoRetVal<bool>(UIJob.Type.Default, uiJob =>
				{
					return TaskUtil.ConvertToSync<bool>(uiJob, _DoWorkAsync(uiJob));
				});
			}

			private async System.Threading.Tasks.Task<bool> _DoWorkAsync(UIJob uiJob)
			{
				CommandRange.Cut cmd = this;
				Action uiAction = null;
				cmd.CheckSingleRange();
				await TaskUtil.ResumeOn(uiJob, cmd.WorkbookSet.DoAsync(
					uiJob,
					delegate
					{
						// Cut_Execute runs under the workbook set and yields a UI action that runs
						// once control is back on the UI job.
						uiAction = Globals.Cut_Execute(cmd, cmd.Range);
					}
				));
				uiAction();
				return true;
			}
		}

		public partial class Delete : CommandRange
		{
			/// <summary>
			/// Used only when _useShift is true.
			/// </summary>
			private DeleteShiftDirection _shiftDirection;

			/// <summary>
			/// False picks the Delete overload that takes no shift direction.
			/// </summary>
			private bool _useShift;

			public Delete(IRange range)
				: base(range)
			{
				_useShift = false;
			}

			public Delete(IRange range, DeleteShiftDirection shiftDirection)
				: base(range)
			{
				_shiftDirection = shiftDirection;
				_useShift = true;
			}

			public override string DisplayText
			{
				get
				{
					return "Delete Cells";
				}
			}

			protected override bool Execute()
			{
				CheckSingleRange();
				Workbook workbook = (Workbook)Range.WorkbookSet;
				// Hands the snapshot to the workbook while cells are removed; the finally clears
				// it even if Delete throws, so later edits are not recorded into this command's
				// state.
				workbook.BeginRangeState(_rangeState);
				try
				{
					if (_useShift)
						Range.Delete(_shiftDirection);
					else
						Range.Delete();
				}
				finally
				{
					workbook.BeginRangeState(null);
				}
				return true;
			}

			protected override bool Undo()
			{
				// Passes the shift choice to the snapshot first; base.Undo then performs the
				// general restore and drops the snapshot.
				_rangeState.Restore(_useShift, _shiftDirection);
				return base.Undo();
			}

			protected override CommandRangeUndoFlags UndoFlags
			{
				get
				{
					CommandRangeUndoFlags result = CommandRangeUndoFlags.Formats | CommandRangeUndoFlags.Values | CommandRangeUndoFlags.Hyperlinks | CommandRangeUndoFlags.MergeState | CommandRangeUndoFlags.Comments | CommandRangeUndoFlags.Validation | CommandRangeUndoFlags.FormatConditions | CommandRangeUndoFlags.AutoFilters;
					// Whole-column deletes also save column info and whole-row deletes save row
					// info; a range that is both gets both flags.
					if (Range.IsEntireColumns)
						result |= CommandRangeUndoFlags.ColumnInfo;
					if (Range.IsEntireRows)
						result |= CommandRangeUndoFlags.RowInfo;
					return result;
				}
			}
		}

		public partial class Insert : CommandRange
		{
			private InsertShiftDirection _shiftDirection;

			private bool _useShift;

			public Insert(IRange range)
				: base(range)
			{
				_useShift = false;
			}

			public Insert(IRange range, InsertShiftDirection shiftDirection)
				: base(range)
			{
				_shiftDirection = shiftDirection;
				_useShift = true;
			}

			public override string DisplayText
			{
				get
				{
					return "Insert Cells";
				}
			}

			protected override bool Execute()
			{
				CheckSingleRange();
				Workbook workbook = (Workbook)Range.WorkbookSet;
				// Same recording pattern as Delete: the workbook writes into the snapshot during
				// Insert and is reset in the finally.
				workbook.BeginRangeState(_rangeState);
				try
				{
					if (_useShift)
						Range.Insert(_shiftDirection);
					else
						Range.Insert();
				}
				finally
				{
					workbook.BeginRangeState(null);
				}
				return true;
			}

			protected override bool Undo()
			{
				// Reverses the insert by deleting the same range with the opposite shift: Right
				// becomes Left, any other direction becomes Up.
				if (_useShift)
					Range.Delete((_shiftDirection == InsertShiftDirection.Right) ? DeleteShiftDirection.Left : DeleteShiftDirection.Up);
				else
					Range.Delete();
				return base.Undo();
			}

			protected override CommandRangeUndoFlags UndoFlags
			{
				get
				{
					// Only formula fixups are snapshotted; the inserted cells themselves are
					// removed by the Delete in Undo.
					return CommandRangeUndoFlags.FormulaFixups;
				}
			}
		}

		/// <summary>
		/// A paste of everything with no operation, skip-blanks or transpose, so
		/// PasteTypeToUndoFlags reaches its final default.
		/// </summary>
		public class Paste : PasteSpecial
		{
			public Paste(IRange range)
				: base(range, PasteType.All, PasteOperation.None, skipBlanks: false, transpose: false)
			{
			}

			public override string DisplayText
			{
				get
				{
					return "Paste";
				}
			}
		}

		public partial class PasteSpecial : CommandRange
		{
			/// <summary>
			/// Clipboard source seen at paste time, compared on undo to decide whether a cut can be
			/// put back.
			/// </summary>
			private IRange _clipboardRange;

			private PasteType _pasteType;

			private PasteOperation _pasteOperation;

			private bool _skipBlanks;

			private bool _transpose;

			/// <summary>
			/// Source range of a cut, handed back to CutCommand_Restore on undo.
			/// </summary>
			private IRange _cutRange;

			/// <summary>
			/// Maps the paste type to the aspects the snapshot must keep. For example Formats gives
			/// Formats, MergeState and FormatConditions, while ValuesAndNumberFormats gives
			/// Formats, Values, Hyperlinks and MergeState; All and any unlisted type get the full
			/// set apart from AutoFilters.
			/// </summary>
			private CommandRangeUndoFlags PasteTypeToUndoFlags
			{
				get
				{
					PasteType pasteType = _pasteType;
					if (pasteType == PasteType.ColumnWidths)
						return CommandRangeUndoFlags.ColumnInfo;
					if (pasteType == PasteType.Comments)
						return CommandRangeUndoFlags.Comments;
					if (pasteType == PasteType.Validation)
						return CommandRangeUndoFlags.Validation;
					if (pasteType == PasteType.FormulasAndNumberFormats || pasteType == PasteType.ValuesAndNumberFormats)
						return CommandRangeUndoFlags.Formats | CommandRangeUndoFlags.Values | CommandRangeUndoFlags.Hyperlinks | CommandRangeUndoFlags.MergeState;
					if (pasteType == PasteType.Formats)
						return CommandRangeUndoFlags.Formats | CommandRangeUndoFlags.MergeState | CommandRangeUndoFlags.FormatConditions;
					if (pasteType == PasteType.Formulas || pasteType == PasteType.Values)
						return CommandRangeUndoFlags.Values | CommandRangeUndoFlags.Hyperlinks;
					return CommandRangeUndoFlags.Formats | CommandRangeUndoFlags.Values | CommandRangeUndoFlags.Hyperlinks | CommandRangeUndoFlags.MergeState | CommandRangeUndoFlags.Comments | CommandRangeUndoFlags.Validation | CommandRangeUndoFlags.FormatConditions;
				}
			}

			public PasteSpecial(IRange range, PasteType pasteType, PasteOperation pasteOperation, bool skipBlanks, bool transpose)
				: base(range)
			{
				_pasteType = pasteType;
				_pasteOperation = pasteOperation;
				_skipBlanks = skipBlanks;
				_transpose = transpose;
			}

			public override string DisplayText
			{
				get
				{
					return "Paste Special";
				}
			}

			internal override System.Threading.Tasks.Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				if (uiJob.UILocked)
					return _DoWorkAsync(uiJob);
				return Task.FromResult(Execute());
			}

			protected override bool Execute()
			{
				return UIManager.DoRetVal<bool>(UIJob.Type.Default, uiJob =>
				{
					return TaskUtil.ConvertToSync<bool>(uiJob, _DoWorkAsync(uiJob));
				});
			}

			private async System.Threading.Tasks.Task<bool> _DoWorkAsync(UIJob uiJob)
			{
				CommandRange.PasteSpecial cmd = this;
				cmd.CheckSingleRange();
				try
				{
					// The finally clears the workbook's recording state that
					// SaveRangeStateForPaste may have begun, even when the paste fails.
					await TaskUtil.ResumeOn(uiJob, Globals.PasteSpecial_Execute(uiJob, cmd, cmd.Range, cmd._pasteType, cmd._pasteOperation, cmd._skipBlanks, cmd._transpose));
				}
				finally
				{
					((Workbook)cmd.Range.WorkbookSet).BeginRangeState(null);
				}
				return true;
			}

			/// <summary>
			/// Hook run with the target range just before any snapshot is taken; empty here.
			/// </summary>
			protected virtual void Pasting(IRange pasteRange)
			{
			}

			protected override bool Undo()
			{
				// Restores the pasted area first and drops the snapshot.
				base.Undo();
				// If the clipboard still holds the same range object as at paste time, the cut
				// source is restored and undo counts as successful.
				if (_clipboardRange != null && _clipboardRange == Globals.CutCommand_GetClipboardRange())
				{
					Globals.CutCommand_Restore(_cutRange);
					return true;
				}
				// Otherwise redo entries are discarded and false is returned.
				CommandManager.ClearCommandsRedos();
				return false;
			}

			/// <summary>
			/// Snapshots the actual paste range rather than Range, stores the clipboard and cut
			/// ranges for Undo, and starts recording; nothing is saved when undo is unsupported.
			/// </summary>
			internal void SaveRangeStateForPaste(IRange pasteRange, IRange clipboardRange, IRange cutRange)
			{
				Pasting(pasteRange);
				if (CommandManager.UndoSupported)
				{
					_rangeState = new RangeState(pasteRange, UndoFlagsToRangeStateFlags);
					_clipboardRange = clipboardRange;
					_cutRange = cutRange;
					((Workbook)Range.WorkbookSet).BeginRangeState(_rangeState);
				}
			}

			/// <summary>
			/// Empty so BeforeExecuteAsync takes no snapshot; paste records its state later through
			/// SaveRangeStateForPaste.
			/// </summary>
			internal override System.Threading.Tasks.Task SaveRangeStateAsync(UIJob uiJob)
			{
				return Task.CompletedTask;
			}

			public override CommandUndoSupport UndoSupport
			{
				get
				{
					// Undo is offered only after a paste snapshot has been created.
					if (_rangeState == null)
						return CommandUndoSupport.None;
					return CommandUndoSupport.Full;
				}
			}

			protected override CommandRangeUndoFlags UndoFlags
			{
				get
				{
					return PasteTypeToUndoFlags;
				}
			}
		}

		private IRange _range;

		/// <summary>
		/// When set, GetUndoRedoSelectRange returns this instead of Range or ModifiedRange.
		/// </summary>
		private IRange _reselectRange;

		private bool _reselectOnUndoRedo;

		public IRange Range => _range;

		/// <summary>
		/// The range snapshotted before execution and selected on redo; subclasses may widen it
		/// beyond Range.
		/// </summary>
		public virtual IRange ModifiedRange => Range;

		internal bool ReselectOnUndoRedo
		{
			get
			{
				return _reselectOnUndoRedo;
			}
			set
			{
				_reselectOnUndoRedo = value;
			}
		}

		internal IRange ReselectRange
		{
			get
			{
				return _reselectRange;
			}
			set
			{
				_reselectRange = value;
			}
		}

		/// <summary>
		/// Passes the command's UndoFlags through as RangeState flags when a snapshot is built.
		/// </summary>
		internal RangeState.Flags UndoFlagsToRangeStateFlags => UndoFlags;

		/// <summary>
		/// The command is bound to the workbook of the range's worksheet; reselection on undo and
		/// redo is on by default.
		/// </summary>
		public CommandRange(IRange range)
			: base(((ISheet)range.Worksheet).Workbook)
		{
			_range = range;
			_reselectOnUndoRedo = true;
		}

		/// <summary>
		/// Releases any snapshot still held, such as one never consumed by Undo.
		/// </summary>
		public override void Dispose()
		{
			if (_rangeState != null)
			{
				_rangeState.Dispose();
				_rangeState = null;
			}
			base.Dispose();
		}

		public override CommandUndoSupport UndoSupport
		{
			get
			{
				// A command with no undo flags has nothing to snapshot and so offers no undo.
				if (UndoFlags == CommandRangeUndoFlags.None)
					return CommandUndoSupport.None;
				return CommandUndoSupport.Full;
			}
		}

		protected virtual CommandRangeUndoFlags UndoFlags => CommandRangeUndoFlags.None;

		protected override bool Undo()
		{
			// Restores the snapshot and drops it, so the same snapshot is never restored twice.
			_rangeState.Restore();
			_rangeState = null;
			return true;
		}

		/// <summary>
		/// False when no snapshot exists; otherwise the snapshot decides whether it is still valid.
		/// </summary>
		internal override bool HasValidUndoState
		{
			get
			{
				RangeState rangeState = _rangeState;
				if (rangeState != null)
					return rangeState.IsValid();
				return false;
			}
		}

		internal override async System.Threading.Tasks.Task BeforeExecuteAsync(UIJob uiJob, bool redo)
		{
			CommandRange command = this;
			// Order matters: base preparation, then the snapshot, then on redo the selection, so
			// the snapshot reflects the sheet before the command changes it.
			await TaskUtil.ResumeOn(uiJob, base.BeforeExecuteAsync(uiJob, redo));
			await TaskUtil.ResumeOn(uiJob, command.SaveRangeStateAsync(uiJob));
			if (redo && command.ReselectOnUndoRedo)
				command.GetUndoRedoSelectRange(redo: true).Select();
		}

		internal override async System.Threading.Tasks.Task BeforeUndoAsync(UIJob uiJob)
		{
			CommandRange command = this;
			await TaskUtil.ResumeOn(uiJob, base.BeforeUndoAsync(uiJob));
			// The range is selected before the undo runs, so the user sees where the restore
			// happens.
			if (command.ReselectOnUndoRedo)
				command.GetUndoRedoSelectRange(redo: false).Select();
		}

		internal void CheckSingleRange()
		{
			RangeUtil.CheckSingleRange(Range);
		}

		/// <summary>
		/// ReselectRange takes priority; otherwise undo selects the original Range and redo selects
		/// ModifiedRange.
		/// </summary>
		internal virtual IRange GetUndoRedoSelectRange(bool redo)
		{
			if (ReselectRange != null)
				return ReselectRange;
			if (!redo)
				return Range;
			return ModifiedRange;
		}

		internal virtual System.Threading.Tasks.Task SaveRangeStateAsync(UIJob uiJob)
		{
			// The snapshot is built inside the workbook set and only when the manager supports
			// undo and this command reports Full support.
			if (CommandManager.UndoSupported && UndoSupport == CommandUndoSupport.Full)
				return WorkbookSet.DoAsync(uiJob, () => _rangeState = new RangeState(ModifiedRange, UndoFlagsToRangeStateFlags));
			return Task.CompletedTask;
		}
	}
}
