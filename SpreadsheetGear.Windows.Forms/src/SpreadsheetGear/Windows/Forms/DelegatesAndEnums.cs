/*
 * Declares public event delegates and enums for the Windows Forms controls. In each category flag
 * enum, All is the OR of every named flag.
 */
using System;

namespace SpreadsheetGear.Windows.Forms
{
	public delegate
#nullable enable

	void ActiveTabChangedEventHandler
#nullable disable
		(object sender, ActiveTabChangedEventArgs e);

	public enum CellBeginEditReason
	{
		API,
		FormulaBar,
		KeyEvent,
		MouseEvent
	}

	[Flags]
	public enum ChartExplorerCategoryFlags
	{
		None
			= 0,
		Axes
			= 1,
		ChartData
			= 2,
		Legend
			= 4,
		SeriesCollection
			= 8,
		ChartArea
			= 16,
		ChartTitle
			= 32,
		PlotArea
			= 64,
		PageSetup
			= 128,
		/// <summary>
		/// The eight flags add up to 255.
		/// </summary>
		All
			= Axes |
			ChartData |
			Legend |
			SeriesCollection |
			ChartArea |
			ChartTitle |
			PlotArea |
			PageSetup
	}

	[Flags]
	public enum RangeExplorerCategoryFlags
	{
		None
			= 0,
		Alignment
			= 1,
		Borders
			= 2,
		Font
			= 4,
		Interior
			= 8,
		NumberFormat
			= 16,
		Protection
			= 32,
		Hyperlink
			= 64,
		Validation
			= 128,
		FormatConditions
			= 256,
		/// <summary>
		/// The nine flags add up to 511.
		/// </summary>
		All
			= Alignment |
			Borders |
			Font |
			Interior |
			NumberFormat |
			Protection |
			Hyperlink |
			Validation |
			FormatConditions
	}

	public delegate
#nullable enable

	void ScrollPositionChangedEventHandler
#nullable disable
		(object sender, ScrollPositionChangedEventArgs e);

	public enum ShapeActionType
	{
		CheckStateChanged,
		Click,
		DoubleClick,
		SelectedIndexChanged,
		TextChanged,
		ValueChanged
	}

	[Flags]
	public enum ShapeExplorerCategoryFlags
	{
		None
			= 0,
		Alignment
			= 1,
		AutoShape
			= 2,
		Control
			= 4,
		Fill
			= 8,
		Font
			= 16,
		Line
			= 32,
		Protection
			= 64,
		/// <summary>
		/// The seven flags add up to 127.
		/// </summary>
		All
			= Alignment |
			AutoShape |
			Control |
			Fill |
			Font |
			Line |
			Protection
	}
}
