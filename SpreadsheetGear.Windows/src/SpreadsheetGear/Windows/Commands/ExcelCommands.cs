/*
 * Defines command objects that change a workbook set or a single worksheet: adding or opening a
 * workbook, toggling a font's negative number color, find-and-replace across several ranges, and
 * worksheet settings such as standard width, page breaks, print area, print titles, protection and
 * outline levels. Each command reports its display text and undo support level. Each does its work
 * either in a synchronous Execute override or in an async DoWorkAsync override that can prompt
 * through the UI manager. ReplaceCommand depends on call order: BeforeExecuteAsync builds the
 * UndoState that Execute then hands to the workbook set while replacing. A plain holder of
 * selection flags for number formatting closes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SpreadsheetGear.Commands;

namespace SpreadsheetGear.Windows.Commands
{
	abstract partial class WorkbookSetCommand : Command
	{
		internal WorkbookSetCommand(IWorkbookSet workbookSet) : base(workbookSet) { }
		internal UIManager CommandUIManager { get { return UIManager; } }

		/// <summary>
		/// With a filename, opens that file through the UI manager; without one, adds a new
		/// workbook to the set. The resulting workbook is kept in _workbook, which HasWorkbook
		/// reports.
		/// </summary>
		internal class AddWorkbookCommmand : WorkbookSetCommand
		{
			IWorkbook _workbook;
			string _filename;
			internal AddWorkbookCommmand(IWorkbookSet workbookSet, string filename) : base(workbookSet) { _filename = filename; }
			public override string DisplayText { get { return "Add Workbook"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.Ignore; } }
			internal override async Task<bool> DoWorkAsync(IUIJob uiJob, bool redo)
			{
				var workbooks = WorkbookSet.Workbooks;
				if (HasFileName)
				{
					// If a workbook is already found for this filename, the throw ends the work
					// before any open is attempted.
					_workbook = workbooks.FindWorkbook(_filename, false);
					if (_workbook != null)
						throw new Exception("A workbook with the same filename is already opened.");
					_workbook = await CommandUIManager.OpenWorkbookAsync(uiJob, _filename);
				}
				else
					_workbook = workbooks.Add();
				return true;
			}
			/// <summary>
			/// Evaluates as (a filename was given and an exception was recorded and it is a
			/// FileNotFoundException) or (the exception is a DirectoryNotFoundException).
			/// </summary>
			internal bool IsCanceled { get { return HasFileName && HasException && Exception is FileNotFoundException || Exception is DirectoryNotFoundException; } }
			internal bool HasFileName { get { return _filename != null; } }
			internal bool HasWorkbook { get { return _workbook != null; } }
		}

		/// <summary>
		/// Wraps an UnderlyingCommand, borrows its display text and applies it to the given font;
		/// the workbook set comes from the font itself.
		/// </summary>
		internal class ToggleResultsNegativeNumberColorCommand : WorkbookSetCommand
		{
			readonly IFont _font;
			readonly UnderlyingCommand _underlyingCommand;
			internal ToggleResultsNegativeNumberColorCommand(IFont font) : base(font.WorkbookSet) 
			{
				_font = font;
				_underlyingCommand = new UnderlyingCommand();
			}
			public override string DisplayText { get { return UnderlyingCommand.DisplayText; } }
			internal UnderlyingCommand UnderlyingCommand { get { return _underlyingCommand; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.Ignore; } }
			protected override bool Execute()
			{
				UnderlyingCommand.Execute(_font);
				return true;
			}
		}

		/// <summary>
		/// Runs Replace over every range in _ranges and sums the counts. _range is the area
		/// recorded for undo and reselected, and _activeCell is reactivated, before execute and
		/// before undo.
		/// </summary>
		internal class ReplaceCommand : WorkbookSetCommand
		{
			List<IRange> _ranges;
			IRange _range;
			IRange _activeCell;
			string _findText;
			string _replaceText;
			LookAt _lookAt;
			SearchOrder _searchOrder;
			bool _matchCase;
			int _numReplacements;
			UndoState _undo;
			internal ReplaceCommand(List<IRange> ranges, IRange range, IRange activeCell, string findText, string replaceText,
				LookAt lookAt, SearchOrder searchOrder, bool matchCase) :
				base(range.WorkbookSet)
			{
				_ranges = ranges;
				_range = range;
				_activeCell = activeCell;
				_findText = findText;
				_replaceText = replaceText;
				_lookAt = lookAt;
				_searchOrder = searchOrder;
				_matchCase = matchCase;
			}
			public override string DisplayText { get { return "Replace"; } }
			public override CommandUndoSupport UndoSupport
			{
				// Full undo only when at least one replacement happened; otherwise the command
				// reports Ignore.
				get { return HasReplacements ? CommandUndoSupport.Full : CommandUndoSupport.Ignore; }
			}
			/// <summary>
			/// Releases any UndoState still held, such as one captured for a replace that was never
			/// undone.
			/// </summary>
			public override void Dispose()
			{
				if (_undo != null)
				{
					_undo.Dispose();
					_undo = null;
				}
				base.Dispose();
			}
			protected override bool Execute()
			{
				var workbookSet = this.WorkbookSet;
				// Hands the captured UndoState to the workbook set for the duration of the
				// replacements; the finally block passes null again even if Replace throws.
				workbookSet.Undo(_undo);
				try
				{
					_numReplacements = 0;
					// The total is reset first so a redo does not add to the previous run. For
					// example, three ranges replacing 2, 0 and 5 cells give 7.
					for (var i = 0; i < _ranges.Count; i++)
						_numReplacements += _ranges[i].Replace(_findText, _replaceText, _lookAt, _searchOrder, _matchCase);
				}
				finally { workbookSet.Undo(null); }
				// False when nothing matched, which also turns UndoSupport to Ignore.
				return HasReplacements;
			}
			protected override bool Undo()
			{
				// Applies the captured state and drops the reference; a later redo gets a fresh
				// UndoState from BeforeExecuteAsync.
				_undo.Undo();
				_undo = null;
				return true;
			}
			internal bool HasReplacements { get { return _numReplacements > 0; } }
			internal int NumReplacements { get { return _numReplacements; } }
			/// <summary>
			/// Order matters: base preparation first, then the UndoState is built, then _range is
			/// selected and _activeCell activated. The selection is therefore set after the undo
			/// state is captured.
			/// </summary>
			internal override async Task BeforeExecuteAsync(IUIJob uiJob, bool redo)
			{
				await TaskUtility.WaitAsync(uiJob, base.BeforeExecuteAsync(uiJob, redo));
				await TaskUtility.WaitAsync(uiJob, CreateUndoAsync(uiJob));
				SelectAndActivate();
			}
			internal override async Task BeforeUndoAsync(IUIJob uiJob)
			{
				await TaskUtility.WaitAsync(uiJob, base.BeforeUndoAsync(uiJob));
				SelectAndActivate();
			}
			/// <summary>
			/// When the command manager does not support undo, no UndoState is built, and Execute
			/// passes a null _undo to WorkbookSet.Undo.
			/// </summary>
			Task CreateUndoAsync(IUIJob uiJob)
			{
				if (CommandManager.UndoSupported)
					return WorkbookSet.DoSerializedAsync(uiJob, CreateUndo);
				return TaskUtility.CompletedTask;
			}
			void SelectAndActivate() { _range.Select(); _activeCell.Activate(); }
			/// <summary>
			/// Records state for _range only, with the NoQuickSavePoint priority.
			/// </summary>
			void CreateUndo() { _undo = new UndoState(_range, UndoState.UndoPriority.NoQuickSavePoint); }
		}
	}

	abstract partial class WorksheetCommand : Command
	{
		/// <summary>
		/// The base command is built from the worksheet's workbook, while the nested commands act
		/// through Worksheet, Outline and PageSetup.
		/// </summary>
		IWorksheet _worksheet;
		internal WorksheetCommand(IWorksheet worksheet) : base(worksheet.Workbook) { _worksheet = worksheet; }
		protected IWorksheet Worksheet { get { return _worksheet; } }
		protected internal IOutline Outline { get { return Worksheet.Outline; } }
		protected internal IPageSetup PageSetup { get { return Worksheet.GetPageSetup(); } }
		internal UIManager CommandUIManager { get { return UIManager; } }

		internal class SetStandardWidthCommand : WorksheetCommand
		{
			double _width;
			/// <summary>
			/// Negative widths are clamped, so -3 becomes 0, while 8.43 is kept as is.
			/// </summary>
			internal SetStandardWidthCommand(IWorksheet worksheet, double width) : base(worksheet) { _width = Math.Max(0, width); }
			public override string DisplayText { get { return "Standard Column Width"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				Worksheet.StandardWidth = _width;
				return true;
			}
		}

		/// <summary>
		/// When adding, a horizontal break is added only if the range's row is above 0 and a
		/// vertical break only if its column is above 0. For example, row 0, column 4 adds only a
		/// vertical break, and row 0, column 0 adds neither. Removing deletes the break at or after
		/// the range in each direction when one exists.
		/// </summary>
		internal class SetPageBreakCommand : WorksheetCommand
		{
			bool _isAdd;
			IRange _range;
			internal SetPageBreakCommand(IWorksheet worksheet, IRange range, bool isAdd) :
				base(worksheet) { _range = range; _isAdd = isAdd; }
			public override string DisplayText { get { return _isAdd ? "Insert Page Break" : "Remove Page Break"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.Ignore; } }
			protected override bool Execute()
			{
				if (_isAdd)
				{
					if (_range.Row > 0)
						Worksheet.HPageBreaks.Add(_range);
					if (_range.Column > 0)
						Worksheet.VPageBreaks.Add(_range);
				}
				else
				{
					var hPageBreak = _range.GetHPageBreakAtOrAfter();
					if (hPageBreak != null)
						hPageBreak.Delete();
					var vPageBreak = _range.GetVPageBreakAtOrAfter();
					if (vPageBreak != null)
						vPageBreak.Delete();
				}
				return true;
			}
		}

		/// <summary>
		/// One constructor takes an address string and the other a range. The range, when given,
		/// wins and its Address is read at execute time.
		/// </summary>
		internal class SetPrintAreaCommand : WorksheetCommand
		{
			string _printArea;
			IRange _range;
			internal SetPrintAreaCommand(IWorksheet worksheet, string printArea) :
				base(worksheet) { _printArea = printArea; }
			internal SetPrintAreaCommand(IWorksheet worksheet, IRange range) :
				base(worksheet) { _range = range; }
			public override string DisplayText { get { return "Set Print Area"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				if (_range != null)
					_printArea = _range.Address;
				PageSetup.PrintArea = _printArea;
				return true;
			}
		}

		/// <summary>
		/// The same string-or-range rule as SetPrintAreaCommand applies here; _isRow decides
		/// whether PrintTitleRows or PrintTitleColumns is set.
		/// </summary>
		internal class SetPrintTitlesCommand : WorksheetCommand
		{
			bool _isRow;
			string _printTitles;
			IRange _range;
			internal SetPrintTitlesCommand(IWorksheet worksheet, string printTitles, bool isRow) :
				base(worksheet) { _printTitles = printTitles; _isRow = isRow; }
			internal SetPrintTitlesCommand(IWorksheet worksheet, IRange range, bool isRow) :
				base(worksheet) { _range = range; _isRow = isRow; }
			public override string DisplayText { get { return _isRow ? "Set Print Title Rows" : "Set Print Title Columns"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				if (_range != null)
					_printTitles = _range.Address;
				if (_isRow)
					PageSetup.PrintTitleRows = _printTitles;
				else
					PageSetup.PrintTitleColumns = _printTitles;
				return true;
			}
		}

		/// <summary>
		/// Initialize must be called before execution to supply the password, flags, selection mode
		/// and dialog owner. Left at the default, _types is 0, Contents is clear and the command
		/// takes the unprotect branch.
		/// </summary>
		internal class ProtectWorksheetCommand : WorksheetCommand
		{
			object _owner;
			ProtectionTypes _types;
			EnableSelection _selectionMode;
			string _password;
			internal ProtectWorksheetCommand(IWorksheet worksheet) : base(worksheet) { }
			public override string DisplayText { get { return "Protect Worksheet"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			internal void Initialize(string password, ProtectionTypes types, EnableSelection selectionMode, object owner)
			{
				_owner = owner;
				_types = types;
				_selectionMode = selectionMode;
				_password = password;
			}
			internal override async Task<bool> DoWorkAsync(IUIJob uiJob, bool redo)
			{
				// The Contents bit alone picks the direction: set means protect with all the
				// flags, clear means unprotect.
				if (ProtectContents)
				{
					// The selection mode is applied before Protect is called.
					Worksheet.EnableSelection = SelectionMode;
					Worksheet.Protect(Password, ProtectDrawingObjects, ProtectContents, ProtectScenarios, UserInterfaceOnly,
						AllowFormattingCells, AllowFormattingColumns, AllowFormattingRows, AllowInsertingColumns,
						AllowInsertingRows, AllowInsertingHyperlinks, AllowDeletingColumns, AllowDeletingRows,
						AllowSorting, AllowFiltering, AllowUsingPivotTables
					);
					return true;
				}
				else
				{
					// First tries the stored password. Any exception opens a password prompt that
					// calls UnprotectWithPassword, and the command fails unless the dialog returns
					// OK.
					try
					{
						Worksheet.Unprotect(Password);
					}
					catch (Exception) 
					{
						var outcome = await CommandUIManager.UnprotectWorksheetAsync(uiJob, _owner, UnprotectWithPassword, "&Password to unprotect sheet:", false);
						if (outcome.Item1 != DialogResult.OK)
							return false;
					}
					return true;
				}
			}
			/// <summary>
			/// Tries the password typed into the prompt; if Unprotect throws, the prompt is marked
			/// Cancel instead of the exception propagating.
			/// </summary>
			Task UnprotectWithPassword(IUIJob uiJob, object owner, PasswordPrompt prompt)
			{
				try
				{
					Worksheet.Unprotect(prompt.Password);
				}
				catch (Exception)
				{
					prompt.Cancel = true;
				}
				return TaskUtility.CompletedTask;
			}

			EnableSelection SelectionMode { get { return _selectionMode; } }
			string Password { get { return _password; } }
			/// <summary>
			/// Each flag property tests one bit of _types, so several permissions can be combined
			/// in one value.
			/// </summary>
			bool AllowDeletingColumns { get { return (_types & ProtectionTypes.AllowDeletingColumns) != 0; } }
			bool AllowDeletingRows { get { return (_types & ProtectionTypes.AllowDeletingRows) != 0; } }
			bool AllowFiltering { get { return (_types & ProtectionTypes.AllowFiltering) != 0; } }
			bool AllowFormattingCells { get { return (_types & ProtectionTypes.AllowFormattingCells) != 0; } }
			bool AllowFormattingColumns { get { return (_types & ProtectionTypes.AllowFormattingColumns) != 0; } }
			bool AllowFormattingRows { get { return (_types & ProtectionTypes.AllowFormattingRows) != 0; } }
			bool AllowInsertingColumns { get { return (_types & ProtectionTypes.AllowInsertingColumns) != 0; } }
			bool AllowInsertingRows { get { return (_types & ProtectionTypes.AllowInsertingRows) != 0; } }
			bool AllowInsertingHyperlinks { get { return (_types & ProtectionTypes.AllowInsertingHyperlinks) != 0; } }
			bool AllowSorting { get { return (_types & ProtectionTypes.AllowSorting) != 0; } }
			bool AllowUsingPivotTables { get { return (_types & ProtectionTypes.AllowUsingPivotTables) != 0; } }
			bool ProtectContents { get { return (_types & ProtectionTypes.Contents) != 0; } }
			bool ProtectDrawingObjects { get { return (_types & ProtectionTypes.DrawingObjects) != 0; } }
			bool ProtectScenarios { get { return (_types & ProtectionTypes.Scenarios) != 0; } }
			bool UserInterfaceOnly { get { return (_types & ProtectionTypes.UserInterfaceOnly) != 0; } }
		}

		/// <summary>
		/// Passes the stored row and column values unchanged to the worksheet outline's ShowLevels.
		/// </summary>
		internal class ShowLevelsCommand : WorksheetCommand
		{
			int _row;
			int _column;
			internal ShowLevelsCommand(IWorksheet worksheet, int row, int column) :
				base(worksheet) { _row = row; _column = column; }
			public override string DisplayText { get { return "Show Outline Levels"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				Outline.ShowLevels(_row, _column);
				return true;
			}
		}	
	}

	/// <summary>
	/// Holds a RangeSelectionInfo together with flags used for number formatting. The copy
	/// constructor copies IsApplied as well, while the other two constructors leave it false.
	/// </summary>
	class ApplyNumberFormatSelectionInfo
	{
		bool _isEqual;
		bool _isAlignmentEqual;
		bool _isMergeAcrossEqual;
		bool _isOrientationEqual;
		bool _isFilterButtonVisible;
		RangeSelectionInfo _rangeSelectionInfo;
		bool _isApplied;

		internal ApplyNumberFormatSelectionInfo(RangeSelectionInfo rangeSelectionInfo)
		{
			RangeSelectionInfo = rangeSelectionInfo;
		}

		internal ApplyNumberFormatSelectionInfo(RangeSelectionInfo rangeSelectionInfo, bool isEqual, bool isAlignmentEqual, bool isMergeAcrossEqual, bool isOrientationEqual, bool isFilterButtonVisible)
		{
			RangeSelectionInfo = rangeSelectionInfo;
			IsEqual = isEqual;
			IsAlignmentEqual = isAlignmentEqual;
			IsMergeAcrossEqual = isMergeAcrossEqual;
			IsOrientationEqual = isOrientationEqual;
			IsFilterButtonVisible = isFilterButtonVisible;
		}

		internal ApplyNumberFormatSelectionInfo(ApplyNumberFormatSelectionInfo applyNumberFormatSelectionInfo)
		{
			RangeSelectionInfo = applyNumberFormatSelectionInfo.RangeSelectionInfo;
			IsEqual = applyNumberFormatSelectionInfo.IsEqual;
			IsAlignmentEqual = applyNumberFormatSelectionInfo.IsAlignmentEqual;
			IsMergeAcrossEqual = applyNumberFormatSelectionInfo.IsMergeAcrossEqual;
			IsOrientationEqual = applyNumberFormatSelectionInfo.IsOrientationEqual;
			IsFilterButtonVisible = applyNumberFormatSelectionInfo.IsFilterButtonVisible;
			IsApplied = applyNumberFormatSelectionInfo.IsApplied;
		}

		internal bool IsEqual { get { return _isEqual; } set { _isEqual = value; } }
		internal bool IsAlignmentEqual { get { return _isAlignmentEqual; } set { _isAlignmentEqual = value; } }
		internal bool IsMergeAcrossEqual { get { return _isMergeAcrossEqual; } set { _isMergeAcrossEqual = value; } }
		internal bool IsOrientationEqual { get { return _isOrientationEqual; } set { _isOrientationEqual = value; } }
		internal bool IsFilterButtonVisible { get { return _isFilterButtonVisible; } set { _isFilterButtonVisible = value; } }
		internal RangeSelectionInfo RangeSelectionInfo { get { return _rangeSelectionInfo; } set { _rangeSelectionInfo = value; } }
		internal bool IsApplied { get { return _isApplied; } set { _isApplied = value; } }
	}
}
