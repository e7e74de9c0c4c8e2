/*
 * Holds the event-argument classes that WorkbookView passes to handlers. Each constructor forwards
 * the UiJob and the view to WorkbookViewEventArgs and stores the extra values it is given. The
 * constructors are internal, so only the library creates these objects. Handlers read the sheet,
 * range, reason or edit entry, and several classes expose settable Cancel and Entry properties
 * that let a handler pass a decision back.
 */
using System;

namespace SpreadsheetGear.Windows.Forms {
	public partial class ActiveTabChangingEventArgs : WorkbookViewEventArgs {
		
		internal ActiveTabChangingEventArgs(UiJob uiJob, WorkbookView workbookView, 
			SpreadsheetGear.ISheet sheet, int activeTabIndex) : 
			base(uiJob, workbookView) {
			_sheet = sheet;
			_activeTabIndex = activeTabIndex;
		}
		
		public bool Cancel {
			get {
				return _cancel;
			}
			set {
				_cancel = value;
			}
		}

		public ISheet Sheet {
			get {
				return _sheet;
			}
		}

		/// <summary>
		/// Returns the tab index passed to the constructor together with Sheet.
		/// </summary>
		public int TabIndex {
			get {
				return _activeTabIndex;
			}
		}
	}

	public partial class CalculateEventArgs : WorkbookViewEventArgs {
		
		internal CalculateEventArgs(UiJob uiJob, WorkbookView workbookView) :
			base(uiJob, workbookView) {
		}
	}

	public partial class CellBeginEditEventArgs : WorkbookViewEventArgs {
		
		internal CellBeginEditEventArgs(UiJob uiJob, WorkbookView workbookView, 
			CellBeginEditReason reason) : base (uiJob, workbookView) {
			_reason = reason;
		}

		public bool Cancel {
			get {
				return _cancel;
			}
			set {
				_cancel = value;
			}
		}

		public string Entry {
			get {
				// A null stored entry is returned as an empty string, so this Entry never gives
				// handlers null.
				return _entry is null ? "" : _entry;
			}
			set {
				_entry = value;
			}
		}

		public CellBeginEditReason Reason {
			get {
				return _reason;
			}
		}
	}

	public partial class CellCancelEditEventArgs : WorkbookViewEventArgs {
		
		internal CellCancelEditEventArgs(UiJob uiJob, WorkbookView workbookView, 
			IRange rangeSelection, IRange activeCell)
			: base(uiJob, workbookView) {

			_rangeSelection = rangeSelection;
			_activeCell = activeCell;
		}

		public IRange ActiveCell {
			get {
				return _activeCell;
			}

		}

		public IRange RangeSelection {
			get {
				return _rangeSelection;
			}
		}

		public bool Cancel {

			get {
				return _cancel;
			}
			set {
				_cancel = value;
			}

		}


		public string Entry {
			get {
				// Unlike CellBeginEditEventArgs.Entry, returns the stored value unchanged, so it
				// can be null.
				return _entry;
			}

			set {
				_entry = value;
			}
		}

	}

	public partial class CellEndEditEventArgs : WorkbookViewEventArgs {
		
		internal CellEndEditEventArgs(UiJob uiJob, WorkbookView workbookView, 
			IRange rangeSelection, IRange activeCell)
			: base(uiJob, workbookView) {

			_rangeSelection = rangeSelection;
			_activeCell = activeCell;
		}

		public IRange ActiveCell {
			get {
				return _activeCell;
			}

		}

		public IRange RangeSelection {
			get {
				return _rangeSelection;
			}
		}

		public bool Cancel {

			get {
				return _cancel;
			}
			set {
				_cancel = value;
			}

		}


		public string Entry {
			get {
				// Returns the stored value unchanged, with no substitution for null.
				return _entry;
			}

			set {
				_entry = value;
			}
		}
	}

	public partial class RangeChangedEventArgs : WorkbookViewEventArgs {
		
		/// <summary>
		/// Carries only the changed range in addition to the base values.
		/// </summary>
		internal RangeChangedEventArgs(UiJob uiJob, 
			WorkbookView workbookView, IRange range) : base(uiJob, workbookView) {
			_range = range;
		}
		
		public IRange Range {
			get {
				return _range;
			}
		}
	}
}
