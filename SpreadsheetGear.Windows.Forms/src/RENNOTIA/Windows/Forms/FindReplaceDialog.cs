/*
 * Runs a find-and-replace dialog over the cells of the active sheet, its workbook or the whole
 * workbook set, listing every match of a Find All search in a virtual list view. Find Next and
 * GoTo queue UI tasks that search forward from the active cell, move on to later sheets, books or
 * tabs, and scroll the match into view outside the dialog's bounds. Find All hands a FindAll
 * object to a BackgroundWorker; it stores only sheet, row and column per match, and the object
 * becomes _findAll when the worker completes, after which the list view pulls lazily built rows
 * from it. Replace and Replace All collect ranges, refusing locked cells on protected sheets, and
 * run a ReplaceCommand. Command notifications set bits in _flags through CheckStateChange, and
 * ValidateStateEx consumes those bits to refresh or empty the list, then resets them.
 */
using SpreadsheetGear.Shapes;
using SpreadsheetGear;
using SpreadsheetGear.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear.Windows.Forms.Properties;
using View = System.Windows.Forms.View;

namespace RENNOTIA.Windows.Forms
{
	internal partial class FindReplaceDialog : Dialog, IFindReplaceDialog
	{
		#region Private

		#region Fields
		/// <summary>
		/// Result of the last completed Find All; null until one finishes. It is assigned only in
		/// RunWorkerCompleted, so the UI thread never reads an object the worker is still filling.
		/// </summary>
		private FindAll _findAll;
		/// <summary>
		/// Runs FindAll.Find off the UI thread; progress reports carry the match count and drive
		/// the count label.
		/// </summary>
		private BackgroundWorker backgroundWorkerFindAll;
		/// <summary>
		/// Ticks every _findAllUpdateInterval while a search runs, so the dialog enters stop mode
		/// even if no progress report has arrived yet.
		/// </summary>
		private Timer timerFindAll;
		/// <summary>
		/// The values match the item indices of comboBoxWithin (Sheet, Workbook, All Workbooks),
		/// and SelectedWithin maps between them.
		/// </summary>
		private enum Within { Sheet = 0, Workbook, WorkbookSet }
		/// <summary>
		/// Most entries kept in the find and replace history combo boxes when a used text is moved
		/// to the top.
		/// </summary>
		private const int _findReplaceListLimit = 20;
		/// <summary>
		/// Serves both as the timer interval and as the minimum gap between progress reports in
		/// FindAll.Find, in milliseconds.
		/// </summary>
		private const int _findAllUpdateInterval = 500;
		/// <summary>
		/// Pending list refresh bits set by CheckStateChange; several notifications collapse into
		/// one refresh at the next ValidateStateEx.
		/// </summary>
		private Flags _flags;
		#endregion
		#region Windows Form Control Fields
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonFindNext;
		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.Button buttonFindAll;
		private System.Windows.Forms.ListView listViewRanges;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Label labelLookIn;
		private System.Windows.Forms.ComboBox comboBoxLookIn;
		private System.Windows.Forms.Label labelSearchOrder;
		private System.Windows.Forms.ComboBox comboBoxSearchOrder;
		private DialogCheckBox checkBoxCaseSensitive;
		private DialogCheckBox checkBoxEntireCells;
		private System.Windows.Forms.Button buttonReplaceAll;
		private System.Windows.Forms.Button buttonReplace;
		private System.Windows.Forms.Label labelReplace;
		private System.Windows.Forms.ComboBox comboBoxFind;
		private System.Windows.Forms.ComboBox comboBoxReplace;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOptions;
		private System.Windows.Forms.Label labelWithin;
		private System.Windows.Forms.ComboBox comboBoxWithin;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.Label labelFindAllCount;
		#endregion
	    internal FindReplaceDialog(SpreadsheetGear.IWorkbookSet workbookSet) :
			base(workbookSet)
			{
			// Layout and DPI setup run before the timer and worker are created; neither of those
			// is part of the designer container, and the timer is disposed separately in Dispose.
			InitializeComponent();
			InitializeHighDpi();
			timerFindAll = new Timer ();
			timerFindAll.Enabled = false;
			// The timer starts disabled; ToggleFindAll enables it and CheckFindAllCancelMode
			// disables it again once stop mode is entered.
			timerFindAll.Interval = _findAllUpdateInterval;
			timerFindAll.Tick += new EventHandler(timerFindAll_Tick);
			backgroundWorkerFindAll = new BackgroundWorker();
			// Progress and cancellation support are both needed: FindAll calls ReportProgress and
			// polls CancellationPending, and ToggleFindAll and Escape call CancelAsync.
			backgroundWorkerFindAll.WorkerReportsProgress = true;
			backgroundWorkerFindAll.WorkerSupportsCancellation = true;
			backgroundWorkerFindAll.DoWork += new DoWorkEventHandler(backgroundWorkerFindAll_DoWork);
			backgroundWorkerFindAll.ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerFindAll_ProgressChanged);
			backgroundWorkerFindAll.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerFindAll_RunWorkerCompleted);
			}
		protected override bool ProcessDialogKey(Keys keyData)
			{
			// Escape is always reported as handled, so the base handling of the key does not run.
			// While a search is in stop mode, Escape cancels it; while the worker is busy but not
			// yet in stop mode it does nothing; otherwise it closes the dialog.
			bool handled = false;
			if (keyData == Keys.Escape)
				{
				if (buttonFindAll.Tag != null)
					backgroundWorkerFindAll.CancelAsync ();
				else if (!backgroundWorkerFindAll.IsBusy)
					Close();
				handled = true;
				}
			return handled || base.ProcessDialogKey (keyData);
			}

		#region Overrides
		/// <summary>
		/// Tells the base dialog to scale for DPI.
		/// </summary>
		internal override bool SettingScaleDPI { get { return true; } }

		// default dialog size
		internal override System.Drawing.Size SettingSize
			{
			get { return Settings.Default.FindReplaceDialogSize; }
			set { Settings.Default.FindReplaceDialogSize = value; }
			}

		/// <summary>
		/// Also used by FindAll_Click as the minimum form size, so the results list has room to
		/// show.
		/// </summary>
		internal override System.Drawing.Size SettingDefaultSize
			{
			get { return new System.Drawing.Size(520, 320); }
			}

		// recheck state and ensure commands are updated as necessary
		internal override bool CheckStateChange(CommandState state)
			{
			// Commands that may change cell contents, formatting or outline only make the cached
			// row text stale (RangeListText). Sheet renames, new workbooks and view changes drop
			// the whole result list (RangeListClear). The listed workbook and worksheet commands
			// return true without touching the list; any other command returns false.
			switch (state.CommandId)
				{
				case CommandId.FormatList:
					InvalidateFlagRangeListText();
					return true;
				case CommandId.FormatOutline:
					switch (state.OutlineChangeState)
						{
						case OutlineChangeState.Style:
						case OutlineChangeState.Group:
						case OutlineChangeState.Ungroup:
						case OutlineChangeState.ShowDetail:
							InvalidateFlagRangeListText();
							return true;
						}
					break;
				case CommandId.FormatWorksheetTabColor:
					switch (state.TabColorChangeState)
						{
						case FormatWorksheetTabColorChangeState.TabColor:
							InvalidateFlagRangeListText();
							return true;
						case FormatWorksheetTabColorChangeState.Rename:
							InvalidateFlagRangeListClear();
							return true;
						}
					break;
				case CommandId.FindReplace:
					InvalidateFlagRangeListText();
					return true;
				case CommandId.WorkbookCreateNew:
					switch (state.WorkbookCreateNewState)
						{
						case WorkbookCreateNewState.Create:
							InvalidateFlagRangeListClear();
							return true;
						case WorkbookCreateNewState.Load:
						case WorkbookCreateNewState.Insert:
							InvalidateFlagRangeListText();
							return true;
						}
					break;
				case CommandId.WorkbookView:
					InvalidateFlagRangeListClear();
					return true;
				case CommandId.WorkbookNames:
				case CommandId.WorkbookProperties:
				case CommandId.WorkbookWorksheetProperties:
				case CommandId.WorkbookWorksheetUnhide:
				case CommandId.WorksheetProperties:
				case CommandId.WorksheetShowHideParams:
					return true;
				// Only an actual close counts; other close states fall through to false.
				case CommandId.WorkbookClose:
					if (state.WorkbookCloseState == WorkbookCloseState.Close)
						return true;
					break;
				}
			return false;
			}
		/// <summary>
		/// Flags are ORed, so a clear requested earlier is not lost if a text refresh is also
		/// requested before validation.
		/// </summary>
		private void InvalidateFlagRangeListClear()
			{
			_flags |= Flags.RangeListClear;
			}
		private void InvalidateFlagRangeListText()
			{
			_flags |= Flags.RangeListText;
			}

		// validate command state
		internal override void ValidateStateEx()
			{
			// validate commands
				{
				EnableCommandsFromValidator();
				}
			// update range list
				{
				// The list view is enabled only while the active validator accepts the current
				// state, matching the command buttons.
				bool enabled = ActiveValidator.IsValidated;
				// The Enabled setter is called only when the value changes.
				bool syncEnabled = listViewRanges.Enabled != enabled;
				bool clearText;
				bool clearAll;
				int listCount;
				// With no Find All result the flags are ignored and the virtual list size is
				// driven to zero.
				if (_findAll != null)
					{
					clearText = (_flags & Flags.RangeListText) != 0;
					clearAll = (_flags & Flags.RangeListClear) != 0;
					listCount = _findAll.ListRanges.Count;
					}
				else
					{
					clearText = false;
					clearAll = false;
					listCount = 0;
					}
				// BeginUpdate is paired with the EndUpdate below under the same condition, so list
				// painting is suspended only when rows actually change.
				if (clearText || clearAll)
					{
					listViewRanges.BeginUpdate();
					if (clearAll)
						_findAll.Clear();
					// Dropping the cached ListViewItems makes each RangeItem rebuild its row from
					// the current cell the next time the list asks for it.
					if (clearText)
						_findAll.ClearListViewItems();
					}
				if (listViewRanges.VirtualListSize != listCount)
					listViewRanges.VirtualListSize = listCount;
				if (syncEnabled)
					listViewRanges.Enabled = enabled;
				if (clearText || clearAll)
					listViewRanges.EndUpdate();
				}
			// clear the status flags
			_flags = 0;
			}

		// override initialize dialog after InitializeComponents() has run
		internal override void InitEx()
			{
			}

		// override load settings for this dialog
		internal override void LoadSettings()
			{
			// History lists come from settings; the three combo indices also come straight from
			// settings and must lie within each combo's item list.
			UtilityMethods.SetItems(comboBoxFind, Settings.Default.FindList, true);
			UtilityMethods.SetItems(comboBoxReplace, Settings.Default.ReplaceList, true);
			comboBoxWithin.SelectedIndex = Settings.Default.FindWithin;
			comboBoxLookIn.SelectedIndex = Settings.Default.FindLookIn;
			comboBoxSearchOrder.SelectedIndex = Settings.Default.FindSearchOrder;
			checkBoxCaseSensitive.Checked = Settings.Default.FindCaseSensitive;
			checkBoxEntireCells.Checked = Settings.Default.FindWholeCells;
			}
		// override save settings for this dialog
		internal override void SaveSettings()
			{
			// Mirrors LoadSettings, so the same seven settings round-trip.
			Settings.Default.FindList = UtilityMethods.GetItems(comboBoxFind);
			Settings.Default.ReplaceList = UtilityMethods.GetItems(comboBoxReplace);
			Settings.Default.FindWithin = comboBoxWithin.SelectedIndex;
			Settings.Default.FindLookIn = comboBoxLookIn.SelectedIndex;
			Settings.Default.FindSearchOrder = comboBoxSearchOrder.SelectedIndex;
			Settings.Default.FindCaseSensitive = checkBoxCaseSensitive.Checked;
			Settings.Default.FindWholeCells = checkBoxEntireCells.Checked;
			}
		// shown event auto sizes the found ranges list
		internal override void Form_Shown(object sender, EventArgs e)
			{
			// The empty index span (0 to -1) skips item measurement, so column widths come from
			// the header text and padding alone.
			AutoSizeRangeList(0, -1);
			}
		// closing is not allowed while a find all is running
		internal override void Form_Closing(object sender, FormClosingEventArgs e)
			{
			// Closing stays blocked until RunWorkerCompleted has run and the worker is no longer
			// busy.
			if (backgroundWorkerFindAll.IsBusy)
				e.Cancel = true;
			}
		#endregion

		#region Find / Replace Controls
		private void FindAll_Click(object sender, EventArgs e)
			{
			// The find text moves to the top of its history, which holds at most 20 entries.
			UtilityMethods.MoveItemToTop(comboBoxFind, _findReplaceListLimit);
			// Grows the form to at least the default size so the results list is visible.
			UtilityMethods.EnsureFormMinimumSize(this, SettingDefaultSize);
			ClearAllErrors();
			ToggleFindAll();
			}
		private void ToggleFindAll()
			{
			// A non-null Tag marks stop mode, so the same button cancels the search. A click while
			// the worker is busy but not yet in stop mode is ignored.
			if (buttonFindAll.Tag != null)
				backgroundWorkerFindAll.CancelAsync();
			else if (!backgroundWorkerFindAll.IsBusy)
				{
				GetLock();
				try
					{
					// Old results are emptied and the virtual list shrunk to zero before the
					// reference is dropped, so the list shows no stale rows during the new search.
					if (_findAll != null)
						{
						_findAll.Clear();
						SyncListRangeItems();
						_findAll = null;
						}
					// No protection check is done here, since Find All only reads cells.
					List<SpreadsheetGear.IRange> searchRanges = GetAllRanges(false);
					// The new object stays local and is passed to the worker; it becomes _findAll
					// only on completion.
					FindAll findAll = new FindAll(backgroundWorkerFindAll);
					findAll.Init(searchRanges, FindText, SelectedWithin, SelectedLookIn, SelectedLookAt, SelectedSearchOrder, SelectedCaseSensitive);
					// Resets the count that the progress handler and the count label show.
					_findAllCount = 0;
					timerFindAll.Enabled = true;
					// The worker receives the FindAll object as its argument and returns the same
					// object as its result.
					backgroundWorkerFindAll.RunWorkerAsync(findAll);
					}
				finally
					{
					ReleaseLock();
					}
				}
			}
		/// <summary>
		/// Holds the options, search ranges and matches of one Find All. It is filled on the UI
		/// thread by Init, searched on the worker thread by Find, and read on the UI thread after
		/// completion.
		/// </summary>
		private class FindAll
			{
			private BackgroundWorker _worker;
			private string _text;
			private bool _caseSensitive;
			private Within _within;
			private SpreadsheetGear.FindLookIn _lookIn;
			private SpreadsheetGear.LookAt _lookAt;
			private SpreadsheetGear.SearchOrder _searchOrder;
			/// <summary>
			/// First match found over all search ranges, in search-range order; FinishFindAll goes
			/// to it.
			/// </summary>
			private SpreadsheetGear.IRange _firstRange;
			private List<SpreadsheetGear.IRange> _searchRanges;
			/// <summary>
			/// Matches stored as sheet, row and column; the list view reads its rows from this list
			/// by index.
			/// </summary>
			private List<RangeItem> _listRanges;
			/// <summary>
			/// Time of the last progress report, used to throttle reports to one per
			/// _findAllUpdateInterval.
			/// </summary>
			private DateTime _lastTime;
			internal FindAll(BackgroundWorker worker)
				{
				_worker = worker;
				_listRanges = new List<RangeItem>();
				}
			internal SpreadsheetGear.IRange FirstRange { get { return _firstRange; } }
			internal List<RangeItem> ListRanges { get { return _listRanges; } }
			/// <summary>
			/// Frees the search ranges and the first match after the search; the match list stays
			/// for the list view.
			/// </summary>
			internal void ClearAfterFind()
				{
				_firstRange = null;
				_searchRanges.Clear();
				_searchRanges = null;
				}
			internal void Clear()
				{
				_listRanges.Clear();
				}
			/// <summary>
			/// Only cached rows are dropped; matches stay, and their rows are rebuilt lazily.
			/// </summary>
			internal void ClearListViewItems()
				{
				for (int i = _listRanges.Count; i-- > 0; )
					_listRanges[i].ClearListViewItem();
				}
			/// <summary>
			/// An index at or past the end returns null; RetrieveVirtualItem then supplies a blank
			/// row.
			/// </summary>
			internal ListViewItem GetListViewItem(int index)
				{
				if (_listRanges.Count > index)
					return _listRanges[index].ListViewItem;
				return null;
				}
			internal SpreadsheetGear.IRange GetRange(int index)
				{
				if (_listRanges.Count > index)
					return _listRanges[index].Range;
				return null;
				}
			/// <summary>
			/// Resets earlier matches so an object reused for a new search starts empty.
			/// </summary>
			internal void Init(List<SpreadsheetGear.IRange> searchRanges, string text, Within within,
				SpreadsheetGear.FindLookIn lookIn, SpreadsheetGear.LookAt lookAt, SpreadsheetGear.SearchOrder searchOrder, bool caseSensitive)
				{
				_listRanges.Clear();
				_firstRange = null;
				_searchRanges = searchRanges;
				_text = text;
				_within = within;
				_lookIn = lookIn;
				_lookAt = lookAt;
				_searchOrder = searchOrder;
				_caseSensitive = caseSensitive;
				}
			internal void Find()
				{
				// The lock of the first range's workbook set is held for the whole search and
				// released in finally. With no ranges no lock is taken and the loop does nothing.
				if (_searchRanges.Count > 0)
					_searchRanges[0].WorkbookSet.GetLock();
				try
					{
					_firstRange = null;
					_lastTime = DateTime.Now;
					for (int i = 0; i < _searchRanges.Count; i++)
						{
						SpreadsheetGear.IRange searchRange = _searchRanges[i];
						SpreadsheetGear.IRange afterRange = RangeHelper.EmptyRange(searchRange);
						// Cancellation is checked before each range, and Find(searchRange,
						// afterRange) also checks it after each match.
						if (_worker.CancellationPending)
							break;
						SpreadsheetGear.IRange foundRange = Find(searchRange, afterRange);
						// Only the first range that yields a match supplies FirstRange.
						if (foundRange != null && _firstRange == null)
							_firstRange = foundRange;
						}
					}
				finally
					{
					if (_searchRanges.Count > 0)
						_searchRanges[0].WorkbookSet.ReleaseLock();
					}
				}
			/// <summary>
			/// The range Find wraps around, so the loop ends when it comes back to the first match.
			/// For example, with matches at A1 and B3, A1 and B3 are added, the next call returns
			/// A1 again, and the loop stops with two items.
			/// </summary>
			private SpreadsheetGear.IRange Find(SpreadsheetGear.IRange searchRange, SpreadsheetGear.IRange afterRange)
				{
				SpreadsheetGear.IRange firstRange = null;
				SpreadsheetGear.IRange range = FindNext(searchRange, afterRange);
				if (range != null)
					{
					firstRange = range;
					do
						{
						_listRanges.Add(new RangeItem(range.Worksheet, range.Row, range.Column));
						// The match count travels in ProgressPercentage; it is not a percentage.
						if ((DateTime.Now - _lastTime).TotalMilliseconds >= _findAllUpdateInterval)
							{
							_lastTime = DateTime.Now;
							_worker.ReportProgress(_listRanges.Count);
							}
						if (_worker.CancellationPending)
							break;
						range = FindNext(searchRange, range);
						}
					while (!range.Equals(firstRange));
					}
				return firstRange;
				}
			/// <summary>
			/// Always searches forward with the options captured by Init, never the live dialog
			/// controls.
			/// </summary>
			private SpreadsheetGear.IRange FindNext(SpreadsheetGear.IRange searchRange, SpreadsheetGear.IRange afterRange)
				{
				return searchRange.Find(_text, afterRange, _lookIn, _lookAt, _searchOrder,
					SpreadsheetGear.SearchDirection.Next, _caseSensitive);
				}
			}
		/// <summary>
		/// One Find All match. It keeps the worksheet and coordinates, rebuilds the IRange on every
		/// Range access, and builds its list row once and caches it until ClearListViewItem.
		/// </summary>
		private class RangeItem
			{
			private SpreadsheetGear.IWorksheet _worksheet;
			private ListViewItem _item;
			private int _row, _col;
			internal RangeItem(SpreadsheetGear.IWorksheet worksheet, int row, int col)
				{
				_worksheet = worksheet;
				_row = row;
				_col = col;
				}
			internal ListViewItem ListViewItem
				{
				get
					{
					if (_item == null)
						{
						SpreadsheetGear.IRange range = this.Range;
						// The six entries follow the column order Book, Sheet, Name, Address,
						// Value, Formula.
						string[] arr = new string[6];
						arr[0] = _worksheet.Workbook.Name;
						arr[1] = _worksheet.Name;
						SpreadsheetGear.IName name = range.Name;
						// The Name column stays blank when the cell has no defined name.
						arr[2] = name != null ? name.Name : "";
						arr[3] = range.Address;
						arr[4] = range.Text ?? "";
						// The Formula column stays blank for constant cells.
						arr[5] = range.HasFormula ? range.Formula : "";
						_item = new ListViewItem(arr);
						}
					return _item;
					}
				}
			internal SpreadsheetGear.IRange Range { get { return _worksheet.Cells[_row, _col]; } }
			internal SpreadsheetGear.IWorksheet Worksheet { get { return _worksheet; } }
			internal void ClearListViewItem()
				{
				_item = null;
				}
			}
		private void backgroundWorkerFindAll_DoWork(object sender, DoWorkEventArgs e)
			{
			// Runs on the worker thread; the object is passed back unchanged as the result.
			FindAll findResult = (FindAll)e.Argument;
			findResult.Find ();
			e.Result = findResult;
			}
		private int _findAllCount;
		private void backgroundWorkerFindAll_ProgressChanged(object sender, ProgressChangedEventArgs e)
			{
			// Runs on the UI thread; the count is stored for the label, which
			// CheckFindAllCancelMode refreshes.
			_findAllCount = e.ProgressPercentage;
			CheckFindAllCancelMode();
			}
		private void backgroundWorkerFindAll_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
			{
			// The timer stops first so a late tick cannot switch back into stop mode after the
			// buttons are restored.
			timerFindAll.Enabled = false;
			_findAll = (FindAll)e.Result;
			FinishFindAll();
			// Clearing the Tag leaves stop mode, so the next Find All click starts a new search.
			buttonFindAll.Tag = null;
			buttonFindAll.Text = "Find All";
			labelFindAllCount.Text = "";
			labelFindAllCount.Visible = false;
			// Restores the buttons that stop mode disabled.
			EnableCommandsFromValidator ();
			}
		private void timerFindAll_Tick (object sender, EventArgs e)
			{
			CheckFindAllCancelMode();
			}
		/// <summary>
		/// The first call, from the timer or a progress report, switches to stop mode: it tags the
		/// button, renames it, shows the count and disables every button except Find All. Later
		/// calls only refresh the count text.
		/// </summary>
		private void CheckFindAllCancelMode()
			{
			if (buttonFindAll.Tag == null)
				{
				// Once in stop mode only progress reports update the count, so the timer is no
				// longer needed.
				timerFindAll.Enabled = false;
				buttonFindAll.Tag = "Searching";
				buttonFindAll.Text = "Stop Find";
				labelFindAllCount.Visible = true;
				EnableCommands (false, true, false, false, false);
				}
			labelFindAllCount.Text = "Number of items found: " + _findAllCount.ToString ();
			}
		// selects the first match and shows the found ranges in the list
		private void FinishFindAll()
			{
			// The first match is selected without activating it; with no match an error is shown
			// next to the find box.
			if (_findAll.FirstRange != null)
				GoTo(_findAll.FirstRange, false);
			else
				ShowFindError("No match was found.");
			_findAll.ClearAfterFind();
			// Asks the next CacheVirtualItems to size the columns to the rows then visible.
			_autoSizeListRangesOnCacheVirtualItems = true;
			SyncListRangeItems();
			listViewRanges.Focus();
			}
		private void SyncListRangeItems()
			{
			// The list size is set only when it differs from the match count.
			int listCount = _findAll.ListRanges.Count;
			if (listViewRanges.VirtualListSize != listCount)
				{
				listViewRanges.BeginUpdate();
				listViewRanges.VirtualListSize = listCount;
				listViewRanges.EndUpdate();
				}
			}

		// enable / disable replace and find next commands
		private void EnableCommands(bool findNext, bool findAll, bool replace, bool replaceAll, bool close)
			{
			// Each setter is called only on a change, to avoid needless redraws.
			if (buttonFindNext.Enabled != findNext)
				buttonFindNext.Enabled = findNext;
			if (buttonFindAll.Enabled != findAll)
				buttonFindAll.Enabled = findAll;
			if (buttonReplace.Enabled != replace)
				buttonReplace.Enabled = replace;
			if (buttonReplaceAll.Enabled != replaceAll)
				buttonReplaceAll.Enabled = replaceAll;
			if (buttonClose.Enabled != close)
				buttonClose.Enabled = close;
			}
		// sets EnableCommands state based on the current ActiveValidator
		private void EnableCommandsFromValidator()
			{
			// Close stays enabled here; only stop mode disables it.
			bool enabled = ActiveValidator.IsValidated;
			EnableCommands(enabled, enabled, enabled, enabled, true);
			}

		private void FindNext_Click(object sender, EventArgs e)
			{
			// Ignored while a Find All runs.
			if (!backgroundWorkerFindAll.IsBusy)
				{
				UtilityMethods.MoveItemToTop(comboBoxFind, _findReplaceListLimit);
				ClearAllErrors();
				FindNext(true);
				comboBoxFind.SelectAll();
				comboBoxFind.Focus();
				}
			}
		// finds the next match/cell starting from the active cell
		private void FindNext(bool showError)
			{
			// The search runs as a queued UI task. For Sheet scope it searches the selection, or
			// the whole sheet, from the active cell and activates the match. For Workbook and All
			// Workbooks it searches the active sheet, then later sheets, books or tabs, and only
			// selects the match.
			UIManager.PostTask(UiJob.Kind.Queued,
				(uiJob) =>
					{
					SpreadsheetGear.IRange range = null;
					bool selectRange = false;
					switch (SelectedWithin)
						{
						case Within.Sheet:
							range = FindNext(GetSelectedSheetRange(), this.ActiveCell);
							selectRange = true;
							break;
						case Within.Workbook:
						case Within.WorkbookSet:
							{
							SpreadsheetGear.IRange searchRange = GetEntireSheetRange();
							SpreadsheetGear.IRange afterRange = this.ActiveCell;
							// perform initial find from the active cell to the end of the sheet
							range = FindNext(searchRange, afterRange);
							bool searchMore = true;
							// a match after the active cell ends the search
							if (range != null && !range.Equals(afterRange))
								{
								switch (SelectedSearchOrder)
									{
									case SpreadsheetGear.SearchOrder.ByRows:
										if (range.Row >= afterRange.Row)
											searchMore = false;
										break;
									case SpreadsheetGear.SearchOrder.ByColumns:
										if (range.Column >= afterRange.Column)
											searchMore = false;
										break;
									}
								}
							if (searchMore)
								{
								// special handling for linked workbooks
								if (WorkbookViewManager.IsLinked)
									{
									IUIView viewState = UIManager.ActiveView;
									IUITab activeTab = viewState.ActiveTab;
									// In Workbook scope only tabs of the active tab's workbook are
									// searched; null allows every tab.
									SpreadsheetGear.IWorkbook searchWorkbook = SelectedWithin == Within.Workbook ? activeTab.Workbook : null;
									IUITab newActiveTab = null;
									// search the tabs after the active tab
									range = FindNext(activeTab, searchWorkbook, true, out newActiveTab);
									// The fallback runs when no later tab matched, or when the
									// search came back to the starting tab and found only the
									// active cell.
									if (range == null || activeTab == newActiveTab && range.Equals(afterRange))
										range = FindNext(viewState, searchWorkbook, out newActiveTab);
									// activate the tab holding the match
									if (range != null && newActiveTab != null && newActiveTab != activeTab)
										{
										// The view and then the tab are activated, waiting on
										// each, before GoTo selects the match.
										UiTask.Wait(uiJob, UIManager.ActivateView(uiJob, (IUIView)newActiveTab.Owner, true));
										UiTask.Wait(uiJob, newActiveTab.Activate(uiJob, false));
										}
									}
								else if (SelectedWithin == Within.Workbook)
									range = FindNext(this.Workbook, this.Worksheet, false);
								else
									{
									// The sheet loop stops at the last sheet here; then the search
									// moves on through the other workbooks.
									range = FindNext(this.Workbook, this.Worksheet, true);
									if (range == null || range.Equals(afterRange))
										range = FindNext(this.WorkbookSet, this.Workbook);
									}
								}
							}
							break;
						}
					// Only Sheet scope activates the found cell; the other scopes select it.
					if (range != null)
						GoTo(range, selectRange);
					else if (showError)
						ShowFindError("No match was found.");
					});
			}
		// returns the next matching range with the specified search order and after the given cell range within the specific search range
		private SpreadsheetGear.IRange FindNext(SpreadsheetGear.IRange searchRange, SpreadsheetGear.IRange afterRange)
			{
			// An active cell outside a single-area search range is dropped, so the search is not
			// anchored outside the range; multi-area ranges keep it. A missing start cell is
			// replaced by the position EmptyRange gives for the range.
			if (afterRange != null && searchRange.AreaCount == 1 && !RangeHelper.Contains(searchRange, afterRange))
				afterRange = null;
			if (afterRange == null)
				afterRange = RangeHelper.EmptyRange(searchRange);
			return searchRange.Find(FindText, afterRange, SelectedLookIn, SelectedLookAt, SelectedSearchOrder,
				 SpreadsheetGear.SearchDirection.Next, SelectedCaseSensitive);
			}
		// returns the next matching range within a workbook (starting from firstSheet)
		private SpreadsheetGear.IRange FindNext(SpreadsheetGear.IWorkbook workbook, SpreadsheetGear.IWorksheet afterSheet, bool breakAtEnd)
			{
			// Searches visible sheets starting with the one after afterSheet. Without breakAtEnd
			// it wraps and ends on the starting sheet. For example, with three sheets and
			// afterSheet at index 1 it checks 2, 0, 1; with breakAtEnd it checks only 2. Hidden
			// sheets are skipped but still end the loop.
			SpreadsheetGear.IRange range = null;
			SpreadsheetGear.IWorksheets worksheets = workbook.Worksheets;
			SpreadsheetGear.IWorksheet sheet = afterSheet;
			int index = afterSheet.Index;
			do
				{
				// increment the sheet index and wrap if needed
				if (++index >= worksheets.Count)
					{
					if (breakAtEnd)
						break;
					index = 0;
					}
				afterSheet = worksheets[index];
				if (afterSheet.Visible == SpreadsheetGear.SheetVisibility.Visible)
					range = FindNext(afterSheet.Cells, null);
				}
			while (range == null && afterSheet != sheet);
			return range;
			}
		// returns the next matching range within a workbook set (starting from firstWorkbook)
		private SpreadsheetGear.IRange FindNext(SpreadsheetGear.IWorkbookSet workbookSet, SpreadsheetGear.IWorkbook afterBook)
			{
			// Starts at the workbook after afterBook and wraps back to it. Passing each book's
			// last sheet with breakAtEnd false makes the sheet loop wrap to index 0 and search all
			// of its visible sheets. With books A, B, C and afterBook A, the order is B, C, A.
			SpreadsheetGear.IRange range = null;
			SpreadsheetGear.IWorkbooks workbooks = workbookSet.Workbooks;
			SpreadsheetGear.IWorkbook book = afterBook;
			int index = RangeHelper.IndexOf(workbooks, afterBook);
			do
				{
				// increment the book index and wrap if needed
				if (++index >= workbooks.Count)
					index = 0;
				afterBook = workbooks[index];
				SpreadsheetGear.IWorksheets worksheets = afterBook.Worksheets;
				// Workbooks without worksheets are skipped.
				if (worksheets.Count > 0)
					{
					SpreadsheetGear.IWorksheet afterSheet = worksheets[worksheets.Count - 1];
					range = FindNext(afterBook, afterSheet, false);
					}
				}
			while (range == null && afterBook != book);
			return range;
			}
		// linked workbooks - returns the next matching range in the tabs after the given tab
		private SpreadsheetGear.IRange FindNext(IUITab afterTab, SpreadsheetGear.IWorkbook workbook, bool breakAtEnd, out IUITab newActiveTab)
			{
			// Returns null with newActiveTab null when breakAtEnd stops at the last tab. Otherwise
			// newActiveTab is the tab where the loop ended: the matching tab, or the starting tab
			// when nothing matched.
			newActiveTab = null;
			SpreadsheetGear.IRange range = null;
			IUITab sheet = afterTab;
			IUITabs tabs = sheet.Tabs;
			int index = tabs.IndexOf(afterTab);
			do
				{
				// increment the tab index and wrap if needed (or stop if there's nothing left)
				if (++index >= tabs.Count)
					{
					if (breakAtEnd)
						return range;
					index = 0;
					}
				afterTab = tabs[index];
				// Tabs of other workbooks are skipped when a workbook is given.
				if (workbook == null || afterTab.Workbook == workbook)
					{
					SpreadsheetGear.IRange cells = afterTab.Cells;
					// skip tabs that don't have a cells range
					if (cells != null)
						range = FindNext(cells, null);
					}
				}
			while (range == null && afterTab != sheet);
			newActiveTab = afterTab;
			return range;
			}
		private SpreadsheetGear.IRange FindNext(IUIView afterView, SpreadsheetGear.IWorkbook workbook, out IUITab newActiveTab)
			{
			newActiveTab = null;
			return null;
			}
		// returns all cells of the active tab, or of the worksheet without an active view
		private SpreadsheetGear.IRange GetEntireSheetRange()
			{
			IUIView view = UIManager.ActiveView;
			if (view != null)
				return view.ActiveTab.Cells;
			return this.Worksheet.Cells;
			}
		// returns the selection, or the entire sheet when only a single cell or merged area is selected
		private SpreadsheetGear.IRange GetSelectedSheetRange()
			{
			SpreadsheetGear.IRange range = this.RangeSelection;
			// Multi-area selections are searched as they stand.
			if (range.AreaCount == 1)
				{
				// A one-cell selection such as B2 widens the search to the whole sheet, as does a
				// selection that is exactly one merged area.
				if (range.RowCount == 1 && range.ColumnCount == 1)
					range = GetEntireSheetRange();
				else if (range[0, 0].MergeArea.Equals(range))
					range = GetEntireSheetRange();
				}
			return range;
			}
		private List<SpreadsheetGear.IRange> GetAllRanges(bool checkLocked)
			{
			// Stays false if any range fails the protection check; the whole list is then cleared,
			// so Replace All changes nothing and reports locked cells.
			bool checked2 = false;
			List<SpreadsheetGear.IRange> list = new List<SpreadsheetGear.IRange>();
			// The lock is held while the selection and sheet collections are read.
			GetLock();
			try
				{
				switch (SelectedWithin)
					{
					case Within.Sheet:
						checked2 = AddRange(list, GetSelectedSheetRange(), checkLocked);
						break;
					case Within.Workbook:
						checked2 = AddAllRanges(list, Workbook, checkLocked);
						break;
					case Within.WorkbookSet:
						checked2 = AddAllRanges(list, WorkbookSet, checkLocked);
						break;
					}
				}
			finally
				{
				ReleaseLock();
				}
			// clear on failure
			if (!checked2)
				list.Clear();
			return list;
			}
		private bool AddRange(List<SpreadsheetGear.IRange> list, SpreadsheetGear.IRange range, bool checkLocked)
			{
			// A range is accepted when no check is asked for, when its sheet does not protect
			// contents, or when Locked is false and LockedDefined is true.
			if (!checkLocked || !range.Worksheet.ProtectContents || (!range.Locked && range.LockedDefined))
				{
				list.Add(range);
				return true;
				}
			return false;
			}
		private bool AddAllSheetRanges(List<SpreadsheetGear.IRange> list, SpreadsheetGear.IWorkbook workbook, bool checkLocked)
			{
			SpreadsheetGear.IWorksheets sheets = workbook.Worksheets;
			// Hidden sheets are skipped; the first rejected sheet stops the loop and returns
			// false.
			for (int i = 0; i < sheets.Count; i++)
				{
				SpreadsheetGear.IWorksheet worksheet = sheets[i];
				if (worksheet.Visible == SpreadsheetGear.SheetVisibility.Visible && !AddRange(list, worksheet.Cells, checkLocked))
					return false;
				}
			return true;
			}
		private bool AddAllRanges(List<SpreadsheetGear.IRange> list, SpreadsheetGear.IWorkbook workbook, bool checkLocked)
			{
			// With linked views, the visible sheets of the workbook are collected as well.
			if (WorkbookViewManager.IsLinked)
				return AddAllSheetRanges(list, workbook, checkLocked);
			else
				return AddAllSheetRanges(list, workbook, checkLocked);
			}
		private bool AddAllRanges(List<SpreadsheetGear.IRange> list, SpreadsheetGear.IWorkbookSet workbookSet, bool checkLocked)
			{
			// With linked views, the visible sheets of every workbook are collected as well.
			SpreadsheetGear.IWorkbooks workbooks = WorkbookSet.Workbooks;
			// Each workbook's visible sheets are added in order; the first rejected workbook stops
			// the loop with false.
			for (int i = 0; i < workbooks.Count; i++)
				if (!AddAllSheetRanges(list, workbooks[i], checkLocked))
					return false;
			return true;
			}

		// selects the range and scrolls it into a part of the pane that is not covered by this dialog
		private void GoTo(SpreadsheetGear.IRange range, bool activate)
			{
			UIManager.PostTask(UiJob.Kind.Queued,
				(uiJob) =>
					{
					// The view of the match's workbook is activated and awaited before the sheet
					// and cell are selected.
					IUIView view = UiTask.Wait<IUIView>(uiJob, UIManager.ActivateView(uiJob, range.Worksheet.Workbook, true));
					range.Worksheet.Select();
					// Activate moves the active cell and keeps the selection; Select replaces the
					// selection.
					if (activate)
						range.Activate();
					else
						range.Select();
					// Without a view only the selection changes; no scrolling is done.
					if (view != null)
						{
						int row = range.Row;
						int col = range.Column;
						IWorkbookWindow window = view.Window;
						// Finds the pane that holds the matched cell.
						IPane pane = window.Panes.Find(row, col, PaneArea.Cells, true);
						IPaneView paneView = pane.View;
						CellBounds bounds = paneView.CellBounds;
						CellMetrics metrics = paneView.Metrics;
						ICellSizes sizes = window.CellSizes;
						// The layout context is closed in finally, even if a measurement throws.
						LayoutContext context = ((ILayoutSource)window).BeginLayout();
						try
							{
							PixelRect clientRect = paneView.ClientRect;
							PixelRect screenRect = view.ClientToScreen(clientRect);
							PixelRect dialogRect = GeometryHelper.ToPixelRect(this.Bounds);
							int topRow = bounds.TopRow;
							int bottomRow = bounds.BottomRow;
							int rowHeight = sizes.RowHeight(context, row);
							// Offset of the target row below the first visible row: if RowsHeight
							// from topRow through row is 60 and the row is 20 high, the row starts
							// 40 pixels down.
							int rowOffset = sizes.RowsHeight(context, topRow, row) - rowHeight;
							int leftCol = bounds.LeftColumn;
							int rightCol = bounds.RightColumn;
							int colWidth = sizes.ColumnWidth(context, col);
							int colOffset = sizes.ColumnsWidth(context, leftCol, col) - colWidth;
							// Only when the pane on screen overlaps the dialog is the usable area
							// cut down to one free strip beside it.
							if (screenRect.IntersectsWith(dialogRect))
								{
								// free space on each side of the dialog
								int spaceLeft = Math.Max(0, dialogRect.Left - screenRect.Left);
								int spaceTop = Math.Max(0, dialogRect.Top - screenRect.Top);
								int spaceRight = Math.Max(0, screenRect.Right - dialogRect.Right);
								int spaceBottom = Math.Max(0, screenRect.Bottom - dialogRect.Bottom);
								// Room left on each side once one cell of the target size is
								// placed there. For example, 300 free pixels and a 64 pixel column
								// give fitLeft 236.
								int fitLeft = Math.Max(0, spaceLeft - colWidth);
								int fitTop = Math.Max(0, spaceTop - rowHeight);
								int fitRight = Math.Max(0, spaceRight - colWidth);
								int fitBottom = Math.Max(0, spaceBottom - rowHeight);
								// Parts of the pane hidden by the dialog, measured from the pane's
								// top and left edges.
								int coveredHeight = Math.Max(0, dialogRect.Bottom - screenRect.Top);
								int coveredWidth = Math.Max(0, dialogRect.Right - screenRect.Left);
								// The row or column counts as covered when it starts inside the
								// hidden part.
								bool rowCovered = rowOffset < coveredHeight;
								bool colCovered = colOffset < coveredWidth;
								bool useLeft = false;
								bool useTop = false;
								bool useRight = false;
								bool useBottom = false;
								// A covered row, or more room above than below, sends the cell
								// above or to the side, and the larger fit decides between them.
								// Otherwise the cell goes below or to a side in the same way.
								if (rowCovered || fitTop > fitBottom)
									{
									if (colCovered || fitLeft > fitRight)
										{
										if (fitLeft > fitTop)
											useLeft = true;
										else
											useTop = true;
										}
									else if (fitRight > fitTop)
										useRight = true;
									else
										useTop = true;
									}
								else if (colCovered || fitLeft > fitRight)
									{
									if (fitLeft > fitBottom)
										useLeft = true;
									else
										useBottom = true;
									}
								else if (fitRight > fitBottom)
									useRight = true;
								else
									useBottom = true;
								// The usable rectangle shrinks to the chosen strip beside the
								// dialog.
								if (useLeft)
									screenRect.Width = spaceLeft;
								else if (useTop)
									screenRect.Height = spaceTop;
								else if (useRight)
									{
									screenRect.X = dialogRect.Right;
									screenRect.Width = spaceRight;
									}
								else if (useBottom)
									{
									screenRect.Y = dialogRect.Bottom;
									screenRect.Height = spaceBottom;
									}
								// A strip with no width or height is ignored, and the full pane
								// area is kept.
								if (screenRect.Width > 0 && screenRect.Height > 0)
									clientRect = view.ScreenToClient(screenRect);
								}
							PixelRect cellRect = metrics.CellRect(range, false, CellMetrics.RectMode.Full);
							// Scrolls only if the cell does not lie fully inside the usable area.
							if (!clientRect.Contains(cellRect))
								{
								if (row >= topRow && row <= bottomRow)
									{
									// Scrolls so the row sits about half the usable height plus
									// one row from the top, roughly mid-area.
									int offset = clientRect.Height / 2 + rowHeight;
									int scrollRow = metrics.FindScrollRow(context, row, offset);
									// A window that uses window info is scrolled through it;
									// otherwise the pane's scroller is used.
									if (window.UsesWindowInfo)
										window.WindowInfo.ScrollRow = scrollRow;
									else
										pane.Scroller.ScrollToRow(scrollRow);
									}
								if (col >= leftCol && col <= rightCol)
									{
									int offset = clientRect.Width / 2 + colWidth;
									int scrollColumn = metrics.FindScrollColumn(context, col, offset);
									if (window.UsesWindowInfo)
										window.WindowInfo.ScrollColumn = scrollColumn;
									else
										pane.Scroller.ScrollToColumn(scrollColumn);
									}
								}
							}
						finally
							{
							((ILayoutSource)window).EndLayout();
							}
						}
					// Focus returns to the dialog after the cell has been selected.
					Activate();
					});
			}
		private void Replace_Click(object sender, EventArgs e)
			{
			// Ignored while a Find All runs.
			if (!backgroundWorkerFindAll.IsBusy)
				{
				UtilityMethods.MoveItemToTop(comboBoxReplace, _findReplaceListLimit);
				ClearAllErrors();
				Replace();
				}
			}
		// replace the current cell and find the next
		private void Replace()
			{
			// Only the active cell is replaced, and only if it passes the protection check.
			List<SpreadsheetGear.IRange> list = new List<SpreadsheetGear.IRange>();
			GetLock();
			try
				{
				AddRange(list, this.ActiveCell, true);
				}
			finally
				{
				ReleaseLock();
				}
			if (list.Count > 0)
				{
				DialogCommands.ReplaceCommand command = new DialogCommands.ReplaceCommand(list, this.RangeSelection, this.ActiveCell, FindText, ReplaceText,
					SelectedLookAt, SelectedSearchOrder, SelectedCaseSensitive);
				// After a successful replace the next match is found without showing an error if
				// none is left.
				if (RunCommand(command))
					FindNext(false);
				else
					ShowReplaceError("No match was found.");
				}
			else
				ShowReplaceError("Locked cells cannot be modified when protection is enabled.");
			}
		private void ReplaceAll_Click(object sender, EventArgs e)
			{
			if (!backgroundWorkerFindAll.IsBusy)
				{
				UtilityMethods.MoveItemToTop(comboBoxReplace, _findReplaceListLimit);
				ClearAllErrors();
				ReplaceAll();
				}
			}
		// replaces all items
		private void ReplaceAll()
			{
			// Returns an empty list if any range in scope is locked, so no replacement is done.
			List<SpreadsheetGear.IRange> searchRanges = GetAllRanges(true);
			if (searchRanges.Count > 0)
				{
				DialogCommands.ReplaceCommand command = new DialogCommands.ReplaceCommand(searchRanges, this.RangeSelection, this.ActiveCell,
					FindText, ReplaceText, SelectedLookAt, SelectedSearchOrder, SelectedCaseSensitive);
				if (!RunCommand(command))
					ShowReplaceError("No match was found.");
				}
			else
				ShowReplaceError("Locked cells cannot be modified when protection is enabled.");
			}
		private void Close_Click(object sender, EventArgs e)
			{
			// Ignored while a Find All runs, matching Form_Closing.
			if (!backgroundWorkerFindAll.IsBusy)
				Close();
			}
		#endregion

		#region CheckedChanged / TextValueChanged - clear findAll and errors
		/// <summary>
		/// Option changes only clear errors; earlier Find All results stay listed.
		/// </summary>
		private void CheckedChanged(object sender, EventArgs e)
			{
			ClearAllErrors();
			}
		private void TextValueChanged(object sender, EventArgs e)
			{
			ClearAllErrors();
			}
		// User changing selection in the list - goto selection and clear error
		private void listViewRanges_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
			{
			// The event fires for both selection and deselection, so either one goes to the item's
			// cell.
			ClearAllErrors();
			GetLock();
			try
				{
				// An index past the end gives null and no move.
				SpreadsheetGear.IRange range = _findAll.GetRange(e.ItemIndex);
				if (range != null)
					GoTo(range, false);
				}
			finally
				{
				ReleaseLock();
				}
			}
		/// <summary>
		/// One-shot request set by FinishFindAll and consumed by the next CacheVirtualItems.
		/// </summary>
		bool _autoSizeListRangesOnCacheVirtualItems;
		private void listViewRanges_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
			{
			if (_autoSizeListRangesOnCacheVirtualItems)
				{
				// Reset first so later scrolling does not resize the columns again.
				_autoSizeListRangesOnCacheVirtualItems = false;
				// Only the rows the list is about to show are measured, keeping sizing cheap for
				// long result lists.
				AutoSizeRangeList(e.StartIndex, e.EndIndex);
				}
			}
		/// <summary>
		/// A shared blank row returned when an index has no match; it is created once and reused.
		/// </summary>
		ListViewItem _cacheTempItem;
		private void listViewRanges_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
			{
			// The lock is held because building a row reads cell values.
			GetLock();
			try
				{
				ListViewItem cacheItem = _findAll.GetListViewItem(e.ItemIndex);
				if (cacheItem != null)
					e.Item = cacheItem;
				else
					{
					if (_cacheTempItem == null)
						{
						string[] arr = new string[6];
						// Six empty strings, one per column, so the blank row has every subitem.
						for (int i = 0; i < arr.Length; i++)
							arr[i] = "";
						_cacheTempItem = new ListViewItem(arr);
						}
					e.Item = _cacheTempItem;
					}
				}
			finally
				{
				ReleaseLock();
				}
			}
		#endregion

		#region Properties
		private string FindText { get { return comboBoxFind.Text; } }
		private string ReplaceText { get { return comboBoxReplace.Text; } }
		private bool SelectedCaseSensitive { get { return checkBoxCaseSensitive.Checked; } }
		private SpreadsheetGear.LookAt SelectedLookAt { get { return checkBoxEntireCells.Checked ? SpreadsheetGear.LookAt.Whole : SpreadsheetGear.LookAt.Part; } }
		/// <summary>
		/// Index 1 is Values; every other index, including -1, is Formulas.
		/// </summary>
		private SpreadsheetGear.FindLookIn SelectedLookIn { get { return comboBoxLookIn.SelectedIndex == 1 ? SpreadsheetGear.FindLookIn.Values : SpreadsheetGear.FindLookIn.Formulas; } }
		/// <summary>
		/// Index 1 is By Columns; every other index is By Rows.
		/// </summary>
		private SpreadsheetGear.SearchOrder SelectedSearchOrder { get { return comboBoxSearchOrder.SelectedIndex == 1 ? SpreadsheetGear.SearchOrder.ByColumns : SpreadsheetGear.SearchOrder.ByRows; } }
		/// <summary>
		/// An index of -1 or out of range falls back to Sheet.
		/// </summary>
		private Within SelectedWithin { get { switch (comboBoxWithin.SelectedIndex) { case 0: return Within.Sheet; case 1: return Within.Workbook; case 2: return Within.WorkbookSet; } return Within.Sheet; } }
		#endregion

		#region Other Methods
		// auto size the range list
		private void AutoSizeRangeList(int startIndex, int endIndex)
			{
			// Both the lock and BeginUpdate are released in finally.
			GetLock();
			listViewRanges.BeginUpdate();
			try
				{
				using (Graphics graphics = this.CreateGraphics())
					{
					ListView.ColumnHeaderCollection headers = listViewRanges.Columns;
					List<RangeItem> itemList = _findAll != null ? _findAll.ListRanges : null;
					int headersCount = headers.Count;
					int itemCount = itemList != null ? itemList.Count : 0;
					int clientWidth = listViewRanges.ClientSize.Width;
					int allWidth = 0;
					int padding = 12;
					// Each column is as wide as the widest of its header and its item texts in the
					// start-to-end span, plus 12 pixels of padding.
					for (int i = 0; i < headersCount; i++)
						{
						ColumnHeader h = headers[i];
						string headerText = h.Text;
						Size s = TextRenderer.MeasureText(graphics, headerText, System.Drawing.SystemFonts.DefaultFont);
						int width = s.Width + padding;
						for (int j = startIndex; j <= endIndex; j++)
							{
							string itemText = itemList[j].ListViewItem.SubItems[i].Text;
							s = TextRenderer.MeasureText(graphics, itemText, System.Drawing.SystemFonts.DefaultFont);
							width = Math.Max(width, s.Width + padding);
							}
						allWidth += width;
						// When there are matches, the last column grows to fill the rest of the
						// list. For example, columns totalling 400 in a 446 pixel client area make
						// it 46 pixels wider.
						if (itemCount > 0 && i == headersCount - 1)
							{
							int fill = clientWidth - allWidth;
							if (fill > 0)
								width += fill;
							}
						h.Width = width;
						}
					}
				}
			finally
				{
				listViewRanges.EndUpdate();
				ReleaseLock();
				}
			}
		private void ClearAllErrors()
			{
			ErrorProvider.Clear();
			}
		private void ShowFindError(string value)
			{
			ErrorProvider.SetError(comboBoxFind, value);
			}
		private void ShowReplaceError(string value)
			{
			ErrorProvider.SetError(comboBoxReplace, value);
			}
		void IFindReplaceDialog.ClearReplaceAndFocusFind()
			{
			// Empties the replace box, then selects the find text so typing replaces it.
			comboBoxReplace.Text = "";
			comboBoxFind.SelectAll();
			comboBoxFind.Focus();
			}
		void IFindReplaceDialog.FocusFind()
			{
			comboBoxFind.SelectAll();
			comboBoxFind.Focus();
			}
		#endregion

		#endregion

		#region Windows Form Designer generated code
		// Clean up any resources being used.
	    protected override void Dispose( bool disposing )
			{
			// The timer is disposed here because it was created in code and is not part of the
			// components container.
			if (disposing)
				timerFindAll.Dispose();
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
			}

		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
        private void InitializeComponent()
			{
			tableLayoutPanelMain = new TableLayoutPanel();
			labelFind = new Label();
			listViewRanges = new ListView();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			columnHeader3 = new ColumnHeader();
			columnHeader4 = new ColumnHeader();
			columnHeader5 = new ColumnHeader();
			columnHeader6 = new ColumnHeader();
			tableLayoutPanelButtons = new TableLayoutPanel();
			buttonReplace = new Button();
			buttonFindNext = new Button();
			buttonFindAll = new Button();
			buttonReplaceAll = new Button();
			buttonClose = new Button();
			labelReplace = new Label();
			comboBoxFind = new ComboBox();
			comboBoxReplace = new ComboBox();
			tableLayoutPanelOptions = new TableLayoutPanel();
			checkBoxEntireCells = new DialogCheckBox();
			checkBoxCaseSensitive = new DialogCheckBox();
			labelSearchOrder = new Label();
			comboBoxSearchOrder = new ComboBox();
			labelLookIn = new Label();
			comboBoxLookIn = new ComboBox();
			labelWithin = new Label();
			comboBoxWithin = new ComboBox();
			labelFindAllCount = new Label();
			tableLayoutPanelMain.SuspendLayout();
			tableLayoutPanelButtons.SuspendLayout();
			tableLayoutPanelOptions.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanelMain
			// 
			tableLayoutPanelMain.ColumnCount = 6;
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
			tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelMain.Controls.Add(labelFind, 0, 0);
			tableLayoutPanelMain.Controls.Add(listViewRanges, 0, 7);
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelButtons, 5, 0);
			tableLayoutPanelMain.Controls.Add(labelReplace, 0, 1);
			tableLayoutPanelMain.Controls.Add(comboBoxFind, 1, 0);
			tableLayoutPanelMain.Controls.Add(comboBoxReplace, 1, 1);
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelOptions, 3, 3);
			tableLayoutPanelMain.Controls.Add(labelSearchOrder, 0, 5);
			tableLayoutPanelMain.Controls.Add(comboBoxSearchOrder, 1, 5);
			tableLayoutPanelMain.Controls.Add(labelLookIn, 0, 4);
			tableLayoutPanelMain.Controls.Add(comboBoxLookIn, 1, 4);
			tableLayoutPanelMain.Controls.Add(labelWithin, 0, 3);
			tableLayoutPanelMain.Controls.Add(comboBoxWithin, 1, 3);
			tableLayoutPanelMain.Controls.Add(labelFindAllCount, 3, 5);
			tableLayoutPanelMain.Dock = DockStyle.Fill;
			tableLayoutPanelMain.Location = new Point(0, 0);
			tableLayoutPanelMain.Margin = new Padding(0);
			tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			tableLayoutPanelMain.Padding = new Padding(10);
			tableLayoutPanelMain.RowCount = 8;
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle());
			tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanelMain.Size = new Size(472, 231);
			tableLayoutPanelMain.TabIndex = 0;
			// 
			// labelFind
			// 
			labelFind.Anchor = AnchorStyles.Left;
			labelFind.AutoSize = true;
			labelFind.Location = new Point(13, 17);
			labelFind.Name = "labelFind";
			labelFind.Size = new Size(30, 13);
			labelFind.TabIndex = 0;
			labelFind.Text = "Fi&nd:";
			// 
			// listViewRanges
			// 
			listViewRanges.Activation = ItemActivation.OneClick;
			listViewRanges.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader4, columnHeader5, columnHeader6 });
			tableLayoutPanelMain.SetColumnSpan(listViewRanges, 6);
			listViewRanges.Dock = DockStyle.Fill;
			listViewRanges.FullRowSelect = true;
			listViewRanges.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			listViewRanges.Location = new Point(13, 161);
			listViewRanges.MultiSelect = false;
			listViewRanges.Name = "listViewRanges";
			listViewRanges.Size = new Size(446, 57);
			listViewRanges.TabIndex = 12;
			listViewRanges.UseCompatibleStateImageBehavior = false;
			listViewRanges.View = View.Details;
			listViewRanges.VirtualMode = true;
			listViewRanges.CacheVirtualItems += new CacheVirtualItemsEventHandler(listViewRanges_CacheVirtualItems);
			listViewRanges.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(listViewRanges_ItemSelectionChanged);
			listViewRanges.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(listViewRanges_RetrieveVirtualItem);
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "Book";
			columnHeader1.Width = 70;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "Sheet";
			columnHeader2.Width = 70;
			// 
			// columnHeader3
			// 
			columnHeader3.Text = "Name";
			columnHeader3.Width = 75;
			// 
			// columnHeader4
			// 
			columnHeader4.Text = "Address";
			columnHeader4.Width = 75;
			// 
			// columnHeader5
			// 
			columnHeader5.Text = "Value";
			columnHeader5.Width = 75;
			// 
			// columnHeader6
			// 
			columnHeader6.Text = "Formula";
			columnHeader6.Width = 75;
			// 
			// tableLayoutPanelButtons
			// 
			tableLayoutPanelButtons.AutoSize = true;
			tableLayoutPanelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelButtons.ColumnCount = 1;
			tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelButtons.Controls.Add(buttonReplace, 0, 2);
			tableLayoutPanelButtons.Controls.Add(buttonFindNext, 0, 0);
			tableLayoutPanelButtons.Controls.Add(buttonFindAll, 0, 1);
			tableLayoutPanelButtons.Controls.Add(buttonReplaceAll, 0, 3);
			tableLayoutPanelButtons.Controls.Add(buttonClose, 0, 4);
			tableLayoutPanelButtons.Location = new Point(381, 10);
			tableLayoutPanelButtons.Margin = new Padding(3, 0, 0, 3);
			tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
			tableLayoutPanelButtons.RowCount = 5;
			tableLayoutPanelMain.SetRowSpan(tableLayoutPanelButtons, 7);
			tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
			tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			tableLayoutPanelButtons.Size = new Size(81, 145);
			tableLayoutPanelButtons.TabIndex = 11;
			// 
			// buttonReplace
			// 
			buttonReplace.AutoSize = true;
			buttonReplace.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonReplace.Location = new Point(3, 61);
			buttonReplace.MinimumSize = new Size(75, 0);
			buttonReplace.Name = "buttonReplace";
			buttonReplace.Size = new Size(75, 23);
			buttonReplace.TabIndex = 2;
			buttonReplace.Text = "&Replace";
			buttonReplace.UseVisualStyleBackColor = true;
			buttonReplace.Click += new EventHandler(Replace_Click);
			// 
			// buttonFindNext
			// 
			buttonFindNext.AutoSize = true;
			buttonFindNext.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonFindNext.Location = new Point(3, 3);
			buttonFindNext.MinimumSize = new Size(75, 0);
			buttonFindNext.Name = "buttonFindNext";
			buttonFindNext.Size = new Size(75, 23);
			buttonFindNext.TabIndex = 0;
			buttonFindNext.Text = "&Find Next";
			buttonFindNext.UseVisualStyleBackColor = true;
			buttonFindNext.Click += new EventHandler(FindNext_Click);
			// 
			// buttonFindAll
			// 
			buttonFindAll.AutoSize = true;
			buttonFindAll.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonFindAll.Location = new Point(3, 32);
			buttonFindAll.MinimumSize = new Size(75, 0);
			buttonFindAll.Name = "buttonFindAll";
			buttonFindAll.Size = new Size(75, 23);
			buttonFindAll.TabIndex = 1;
			buttonFindAll.Text = "F&ind All";
			buttonFindAll.UseVisualStyleBackColor = true;
			buttonFindAll.Click += new EventHandler(FindAll_Click);
			// 
			// buttonReplaceAll
			// 
			buttonReplaceAll.AutoSize = true;
			buttonReplaceAll.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonReplaceAll.Location = new Point(3, 90);
			buttonReplaceAll.MinimumSize = new Size(75, 0);
			buttonReplaceAll.Name = "buttonReplaceAll";
			buttonReplaceAll.Size = new Size(75, 23);
			buttonReplaceAll.TabIndex = 3;
			buttonReplaceAll.Text = "Replace &All";
			buttonReplaceAll.UseVisualStyleBackColor = true;
			buttonReplaceAll.Click += new EventHandler(ReplaceAll_Click);
			// 
			// buttonClose
			// 
			buttonClose.AutoSize = true;
			buttonClose.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			buttonClose.DialogResult = DialogResult.Cancel;
			buttonClose.Location = new Point(3, 119);
			buttonClose.MinimumSize = new Size(75, 0);
			buttonClose.Name = "buttonClose";
			buttonClose.Size = new Size(75, 23);
			buttonClose.TabIndex = 4;
			buttonClose.Text = "Close";
			buttonClose.UseVisualStyleBackColor = true;
			buttonClose.Click += new EventHandler(Close_Click);
			// 
			// labelReplace
			// 
			labelReplace.Anchor = AnchorStyles.Left;
			labelReplace.AutoSize = true;
			labelReplace.Location = new Point(13, 44);
			labelReplace.Name = "labelReplace";
			labelReplace.Size = new Size(50, 13);
			labelReplace.TabIndex = 2;
			labelReplace.Text = "R&eplace:";
			// 
			// comboBoxFind
			// 
			comboBoxFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tableLayoutPanelMain.SetColumnSpan(comboBoxFind, 3);
			comboBoxFind.FormattingEnabled = true;
			comboBoxFind.Location = new Point(69, 13);
			comboBoxFind.MaxDropDownItems = 10;
			comboBoxFind.Name = "comboBoxFind";
			comboBoxFind.Size = new Size(296, 21);
			comboBoxFind.TabIndex = 1;
			comboBoxFind.TextChanged += new EventHandler(TextValueChanged);
			// 
			// comboBoxReplace
			// 
			comboBoxReplace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tableLayoutPanelMain.SetColumnSpan(comboBoxReplace, 3);
			comboBoxReplace.FormattingEnabled = true;
			comboBoxReplace.Location = new Point(69, 40);
			comboBoxReplace.MaxDropDownItems = 10;
			comboBoxReplace.Name = "comboBoxReplace";
			comboBoxReplace.Size = new Size(296, 21);
			comboBoxReplace.TabIndex = 3;
			comboBoxReplace.TextChanged += new EventHandler(TextValueChanged);
			// 
			// tableLayoutPanelOptions
			// 
			tableLayoutPanelOptions.AutoSize = true;
			tableLayoutPanelOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanelOptions.ColumnCount = 1;
			tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			tableLayoutPanelOptions.Controls.Add(checkBoxEntireCells, 0, 1);
			tableLayoutPanelOptions.Controls.Add(checkBoxCaseSensitive, 0, 0);
			tableLayoutPanelOptions.Location = new Point(206, 72);
			tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
			tableLayoutPanelOptions.RowCount = 2;
			tableLayoutPanelMain.SetRowSpan(tableLayoutPanelOptions, 2);
			tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
			tableLayoutPanelOptions.Size = new Size(137, 46);
			tableLayoutPanelOptions.TabIndex = 10;
			// 
			// checkBoxEntireCells
			// 
			checkBoxEntireCells.AutoSize = true;
			checkBoxEntireCells.Location = new Point(3, 26);
			checkBoxEntireCells.Name = "checkBoxEntireCells";
			checkBoxEntireCells.Size = new Size(131, 17);
			checkBoxEntireCells.TabIndex = 1;
			checkBoxEntireCells.Text = "Match entire cells &only";
			checkBoxEntireCells.UseVisualStyleBackColor = true;
			checkBoxEntireCells.CheckedChanged += new EventHandler(CheckedChanged);
			// 
			// checkBoxCaseSensitive
			// 
			checkBoxCaseSensitive.AutoSize = true;
			checkBoxCaseSensitive.Location = new Point(3, 3);
			checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
			checkBoxCaseSensitive.Size = new Size(82, 17);
			checkBoxCaseSensitive.TabIndex = 0;
			checkBoxCaseSensitive.Text = "Match &case";
			checkBoxCaseSensitive.UseVisualStyleBackColor = true;
			checkBoxCaseSensitive.CheckedChanged += new EventHandler(CheckedChanged);
			// 
			// labelSearchOrder
			// 
			labelSearchOrder.Anchor = AnchorStyles.Left;
			labelSearchOrder.AutoSize = true;
			labelSearchOrder.Location = new Point(13, 130);
			labelSearchOrder.Name = "labelSearchOrder";
			labelSearchOrder.Size = new Size(44, 13);
			labelSearchOrder.TabIndex = 8;
			labelSearchOrder.Text = "&Search:";
			// 
			// comboBoxSearchOrder
			// 
			comboBoxSearchOrder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBoxSearchOrder.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxSearchOrder.FormattingEnabled = true;
			comboBoxSearchOrder.Items.AddRange(new object[] { "By Rows", "By Columns" });
			comboBoxSearchOrder.Location = new Point(69, 126);
			comboBoxSearchOrder.Name = "comboBoxSearchOrder";
			comboBoxSearchOrder.Size = new Size(121, 21);
			comboBoxSearchOrder.TabIndex = 9;
			comboBoxSearchOrder.TextChanged += new EventHandler(TextValueChanged);
			// 
			// labelLookIn
			// 
			labelLookIn.Anchor = AnchorStyles.Left;
			labelLookIn.AutoSize = true;
			labelLookIn.Location = new Point(13, 103);
			labelLookIn.Name = "labelLookIn";
			labelLookIn.Size = new Size(45, 13);
			labelLookIn.TabIndex = 6;
			labelLookIn.Text = "&Look in:";
			// 
			// comboBoxLookIn
			// 
			comboBoxLookIn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBoxLookIn.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxLookIn.FormattingEnabled = true;
			comboBoxLookIn.Items.AddRange(new object[] { "Formulas", "Values" });
			comboBoxLookIn.Location = new Point(69, 99);
			comboBoxLookIn.Name = "comboBoxLookIn";
			comboBoxLookIn.Size = new Size(121, 21);
			comboBoxLookIn.TabIndex = 7;
			comboBoxLookIn.TextChanged += new EventHandler(TextValueChanged);
			// 
			// labelWithin
			// 
			labelWithin.Anchor = AnchorStyles.Left;
			labelWithin.AutoSize = true;
			labelWithin.Location = new Point(13, 76);
			labelWithin.Name = "labelWithin";
			labelWithin.Size = new Size(40, 13);
			labelWithin.TabIndex = 4;
			labelWithin.Text = "Wit&hin:";
			// 
			// comboBoxWithin
			// 
			comboBoxWithin.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxWithin.FormattingEnabled = true;
			comboBoxWithin.Items.AddRange(new object[] { "Sheet", "Workbook", "All Workbooks" });
			comboBoxWithin.Location = new Point(69, 72);
			comboBoxWithin.Name = "comboBoxWithin";
			comboBoxWithin.Size = new Size(121, 21);
			comboBoxWithin.TabIndex = 5;
			comboBoxWithin.TextChanged += new EventHandler(TextValueChanged);
			// 
			// labelFindAllCount
			// 
			labelFindAllCount.Anchor = AnchorStyles.Left;
			labelFindAllCount.AutoSize = true;
			labelFindAllCount.Location = new Point(206, 130);
			labelFindAllCount.Name = "labelFindAllCount";
			labelFindAllCount.Size = new Size(70, 13);
			labelFindAllCount.TabIndex = 13;
			labelFindAllCount.Text = "Find all count";
			labelFindAllCount.Visible = false;
			// 
			// FindReplaceDialog
			// 
			AcceptButton = this.buttonFindNext;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = this.buttonClose;
			ClientSize = new Size(472, 231);
			Controls.Add(tableLayoutPanelMain);
			DataBindings.Add(new System.Windows.Forms.Binding("Location", global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default, "FindReplaceDialogLocation", true, DataSourceUpdateMode.OnPropertyChanged));
			Location = global::SpreadsheetGear.Windows.Forms.Properties.Settings.Default.FindReplaceDialogLocation;
			Margin = new Padding(2);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(240, 75);
			Name = "FindReplaceDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Show;
			StartPosition = FormStartPosition.Manual;
			Text = "Find and Replace";
			tableLayoutPanelMain.ResumeLayout(false);
			tableLayoutPanelMain.PerformLayout();
			tableLayoutPanelButtons.ResumeLayout(false);
			tableLayoutPanelButtons.PerformLayout();
			tableLayoutPanelOptions.ResumeLayout(false);
			tableLayoutPanelOptions.PerformLayout();
			ResumeLayout(false);
			}
		#endregion
		}
	}
