/*
 * Records the result of hit-testing a point in a WorksheetView: the kind and area of what was hit,
 * an index and offset, the cell range it covers, and flags for enabling, editing, moving and
 * resizing. The three constructors chain down to the full one, so a single row and column becomes
 * a one-cell range whose first and last bounds coincide. Value, IsSelected, IsHandled and
 * IsModified are set by no constructor and start as null or false for callers to fill in. The
 * range bounds are set only at construction, and Matches compares them with another range.
 */
using System;
using SpreadsheetGear.Windows.Core;

namespace SpreadsheetGear.Windows.Internal;

internal class HitTestInfo
{
	private object value;

	private HitKind kind;

	private bool isEnabled;

	private bool isSelected;

	private bool isHandled;

	private bool canEdit;

	private bool canMove;

	private bool canResize;

	private WorksheetView owner;

	private int index;

	private int offset;

	private HitArea area;

	private bool isModified;

	private int lastRow;

	private int lastColumn;

	private int firstRow;

	private int firstColumn;

	/// <summary>
	/// In this shortest form, kind and area are None and the hit is always enabled.
	/// </summary>
	internal HitTestInfo(WorksheetView owner, int index, int row, int column, int offset, bool canEdit, bool canMove, bool canResize)
		: this(owner, HitKind.None, HitArea.None, index, row, column, offset, true, canEdit, canMove, canResize)
	{
	}

	/// <summary>
	/// Passes row and column as both the first and the last bounds; for example, row 3 and column 5
	/// give the range from 3,5 to 3,5.
	/// </summary>
	internal HitTestInfo(WorksheetView owner, HitKind kind, HitArea area, int index, int row, int column, int offset, bool isEnabled, bool canEdit, bool canMove, bool canResize)
		: this(owner, kind, area, index, row, column, row, column, offset, isEnabled, canEdit, canMove, canResize)
	{
	}

	internal HitTestInfo(WorksheetView owner, HitKind kind, HitArea area, int index, int firstRow, int firstColumn, int lastRow, int lastColumn, int offset, bool isEnabled, bool canEdit, bool canMove, bool canResize)
	{
		Owner = owner;
		Kind = kind;
		Area = area;
		Index = index;
		FirstRow = firstRow;
		FirstColumn = firstColumn;
		LastRow = lastRow;
		LastColumn = lastColumn;
		Offset = offset;
		IsEnabled = isEnabled;
		CanEdit = canEdit;
		CanMove = canMove;
		CanResize = canResize;
	}

	/// <summary>
	/// True only for HitKind.Cell hits; because Kind has a setter, this follows any later change to
	/// it.
	/// </summary>
	internal bool IsCell
	{
		get
		{
			return Kind == HitKind.Cell;
		}
	}

	internal object Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
		}
	}

	internal HitKind Kind
	{
		get
		{
			return kind;
		}
		set
		{
			kind = value;
		}
	}

	internal bool IsEnabled
	{
		get
		{
			return isEnabled;
		}
		set
		{
			isEnabled = value;
		}
	}

	internal bool IsSelected
	{
		get
		{
			return isSelected;
		}
		set
		{
			isSelected = value;
		}
	}

	internal bool IsHandled
	{
		get
		{
			return isHandled;
		}
		set
		{
			isHandled = value;
		}
	}

	internal bool CanEdit
	{
		get
		{
			return canEdit;
		}
		set
		{
			canEdit = value;
		}
	}

	internal bool CanMove
	{
		get
		{
			return canMove;
		}
		set
		{
			canMove = value;
		}
	}

	internal bool CanResize
	{
		get
		{
			return canResize;
		}
		set
		{
			canResize = value;
		}
	}

	internal WorksheetView Owner
	{
		get
		{
			return owner;
		}
		set
		{
			owner = value;
		}
	}

	internal int Index
	{
		get
		{
			return index;
		}
		set
		{
			index = value;
		}
	}

	internal int Offset
	{
		get
		{
			return offset;
		}
		set
		{
			offset = value;
		}
	}

	internal HitArea Area
	{
		get
		{
			return area;
		}
		set
		{
			area = value;
		}
	}

	internal bool IsModified
	{
		get
		{
			return isModified;
		}
		set
		{
			isModified = value;
		}
	}

	/// <summary>
	/// The setters of the four range bounds are private, so the bounds are fixed once the
	/// constructor has run.
	/// </summary>
	internal int LastRow
	{
		get
		{
			return lastRow;
		}
		private set
		{
			lastRow = value;
		}
	}

	internal int LastColumn
	{
		get
		{
			return lastColumn;
		}
		private set
		{
			lastColumn = value;
		}
	}

	internal int FirstRow
	{
		get
		{
			return firstRow;
		}
		private set
		{
			firstRow = value;
		}
	}

	internal int FirstColumn
	{
		get
		{
			return firstColumn;
		}
		private set
		{
			firstColumn = value;
		}
	}

	/// <summary>
	/// Requires exact equality on all four bounds, so the same cells given with first and last
	/// swapped do not match.
	/// </summary>
	internal bool Matches(int firstRow, int firstColumn, int lastRow, int lastColumn)
	{
		return FirstRow == firstRow && FirstColumn == firstColumn && LastRow == lastRow && LastColumn == lastColumn;
	}
}
