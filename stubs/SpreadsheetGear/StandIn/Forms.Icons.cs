// Stand-in for the spreadsheet library (not served), written by hand from the WinForms part's calls.

/// <summary>
/// A list of icons that can be edited in place: the icons, the list's name and the icon picked from it (the WinForms
/// icon palette is one).
/// </summary>
public partial interface 寂
{
	System.Collections.Generic.List<SpreadsheetGear.Icon> __n3acd49dc108b274cd968b1cf();
	void ath(System.Collections.Generic.List<SpreadsheetGear.Icon> icons);
	string __na51d692a2a39900fb89d01f7();
	void atf(string name);
	SpreadsheetGear.Icon __nc2d5df78c1455fd4954029ed();
	void ath(SpreadsheetGear.Icon icon);
}

namespace SpreadsheetGear
{
	/// <summary>A cell editor's text box: the cell editor focuses it.</summary>
	public partial interface ICellEditorTextBox
	{
		void 㤋() { }
	}
}

/// <summary>
/// The sheet grid names a nested type (how much of a cell block counts) where the WinForms part calls a method of
/// the same name; C# holds no member beside a nested type of one name, so the calls go through these extensions.
/// </summary>
public static class SheetGridClashes
{
	/// <summary>Whether the block of rows and columns lies within the grid's visible area.</summary>
	public static bool __nd3d5aef8d9089b9a45e08a37(this global::SheetGrid self, int firstRow, int firstColumn, int lastRow, int lastColumn, global::SheetGrid.__nd3d5aef8d9089b9a45e08a37 mode) => default;
	/// <summary>The pixel rectangle of the cell area within the grid.</summary>
	public static global::鄀 __nd3d5aef8d9089b9a45e08a37(this global::SheetGrid self, global::皔 area, bool merged, global::SheetGrid.__nd3d5aef8d9089b9a45e08a37 mode) => default;
}

/// <summary>An edited block of rich text: the rich cell editor asks whether another block holds the same.</summary>
partial class 匑
{
	public virtual bool __nd3d5aef8d9089b9a45e08a37(匑 other) => default;
}

namespace SpreadsheetGear.Windows.Controls
{
	/// <summary>A context menu: before it opens, a job asks whether it may open.</summary>
	partial class ContextMenuBase
	{
		public virtual System.Threading.Tasks.Task<bool> __n21c46a61a5a1bff62d72788a(global::UiJob job) => default;
	}
}
