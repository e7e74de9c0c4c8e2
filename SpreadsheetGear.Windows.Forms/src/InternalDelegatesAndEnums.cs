/*
 * Declares internal event delegates and enums. Flag enums combine bits, and their "all" members
 * are the OR of every single flag.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;

internal delegate void SenderArgsHandler(object sender, EditorEventArgs e);

internal delegate void GenericEventHandler(object sender, EventArgs e);

internal delegate void CancelRequestHandler(object sender, CancelEventArgs e);

/// <summary>
/// Hidden is 0, so it is the default value of a new field.
/// </summary>
internal enum ItemVisibility
{
	Hidden = 0,
	Visible = 1,
	Collapsed = 2
}

[Flags]
internal enum QuadrantFlags
{
	None = 0,
	First = 1,
	Second = 2,
	Third = 4,
	Fourth = 8,
	/// <summary>
	/// 15 is First|Second|Third|Fourth.
	/// </summary>
	All = 15
}

internal enum SizeClass
{
	Small = 0,
	Medium = 1,
	Large = 2,
	Huge = 3
}

internal enum ChartCategory
{
	Stage0 = 0,
	Stage1 = 1,
	Stage2 = 2,
	Stage3 = 3,
	Stage4 = 4,
	Stage5 = 5,
	Stage6 = 6,
	Stage7 = 7,
	Stage8 = 8,
	Stage9 = 9,
	Stage10 = 10,
	Stage11 = 11
}

internal enum AxisGroupKind
{
	Primary = 2,
	Secondary = 3
}

[Flags]
internal enum PaneDisplayFlags
{
	Plain = 0,
	Shown = 1,
	Pinned = 2,
	/// <summary>
	/// Visible has the same value as Shown, so both names test the same bit.
	/// </summary>
	Visible = 1
}

internal enum SwitchState
{
	Off = 0,
	On = 1
}

internal enum NestingLevel
{
	Level0 = 0,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4
}

[Flags]
internal enum BorderSides
{
	None = 0,
	Left = 1,
	Right = 2,
	Top = 4,
	Bottom = 8,
	/// <summary>
	/// 15 is Left|Right|Top|Bottom.
	/// </summary>
	AllSides = 15
}

[Flags]
internal enum FontEmphasis
{
	None = 0,
	Bold = 1,
	Italic = 2,
	/// <summary>
	/// BoldItalic is Bold|Italic.
	/// </summary>
	BoldItalic = 3
}

[Flags]
internal enum ScrollAxes
{
	None = 0,
	Horizontal = 1,
	Vertical = 2,
	Wrap = 4,
	/// <summary>
	/// Both is Horizontal|Vertical and does not include Wrap.
	/// </summary>
	Both = 3
}

internal enum RunState
{
	Idle = 0,
	Starting = 1,
	Running = 2,
	Paused = 3,
	Stopping = 4,
	Stopped = 5,
	Failed = 6
}

[Flags]
internal enum TableElementFlags
{
	None = 0,
	Borders = 1,
	Gridlines = 2,
	Headers = 4,
	Totals = 8,
	Filters = 16,
	Sorting = 32,
	/// <summary>
	/// 63 is the OR of the six flags above it.
	/// </summary>
	All = 63
}
