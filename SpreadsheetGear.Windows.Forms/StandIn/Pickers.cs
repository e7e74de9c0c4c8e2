// Stand-in, written by hand from this part's files: the picker grids' item lists and the fields their classes use but
// do not declare. They store what is set; the rest returns default.
using System.Collections.Generic;
using SpreadsheetGear;
using Icon = SpreadsheetGear.Icon;

/// <summary>The colour picker's cells (automatic, none and the palette swatches) and its selection.</summary>
internal class ColorPickerLayout : PickerGridLayout<ColorPickerItem>
{
	private System.Drawing.Color selectedColor;
	private IColors colors;
	private bool automatic;
	private bool none;

	internal ColorPickerLayout(PickerGridLayout<ColorPickerItem>.IRenderContextProvider provider) : base(provider) { }

	internal override List<ColorPickerItem> 淖() => default;
	internal override int 溈(int index, bool horizontal, bool forward) => default;
	internal override System.Drawing.Size 港(舀 metrics) => default;

	internal System.Drawing.Color vi() => selectedColor;
	internal void vj(System.Drawing.Color value) => selectedColor = value;
	internal IColors vk() => colors;
	internal void vh(IColors value) => colors = value;
	internal bool vl() => automatic;
	internal void vh(bool value) => automatic = value;
	internal bool vm() => none;
	internal void vj(bool value) => none = value;

	/// <summary>The cell's index in the palette.</summary>
	internal static int vm(ColorPickerItem item) => item.Index();
	internal static string vl(ColorPickerItem item) => default;
	/// <summary>Whether the cell is the Automatic cell.</summary>
	internal static bool vn(ColorPickerItem item) => default;
	/// <summary>Whether the cell is the None cell.</summary>
	internal static bool vj(ColorPickerItem item) => default;
}

/// <summary>One arrowhead-size cell of the arrowhead-size grid.</summary>
internal class ArrowheadSizeCell : PickerGridCell
{
	private ArrowheadSizeLayout grid;
	private 㸵 size;

	internal ArrowheadSizeCell(ArrowheadSizeLayout grid, int index, 㸵 size) : base(index)
	{
		this.grid = grid;
		this.size = size;
	}

	internal override string 满() => default;
	internal override void 漺(議 context, System.Drawing.Graphics graphics, 舀 metrics, System.Drawing.Rectangle bounds, bool drawBorder, bool showFocus) { }
}

/// <summary>The icon-set list's cells, drawn from the worksheet's workbook icon sets.</summary>
internal class IconSetListLayout : PickerGridLayout<IconSetItem>
{
	private IWorksheet worksheet;

	internal IconSetListLayout(PickerGridLayout<IconSetItem>.IRenderContextProvider provider) : base(provider) { }

	internal override List<IconSetItem> 淖() => default;
	internal override int 溈(int index, bool horizontal, bool forward) => default;
	internal override System.Drawing.Size 港(舀 metrics) => default;

	internal IWorksheet GetWorksheet() => worksheet;
	internal void SetWorksheet(IWorksheet value) => worksheet = value;
	internal IIconSets IconSets() => (worksheet != null) ? ((ISheet)worksheet).Workbook.IconSets : null;
}

partial class FormulaBarTextBox { private SpreadsheetGear.Windows.Forms.FormulaBar owner; }

partial class IconList
{
	private IconListLayout layout;
	partial class IconMatch { internal Icon TargetIcon; }
}

partial class IconPalette
{
	private IconPaletteLayout layout;
	partial class IconListMatch { internal Icon TargetIcon; }
}

partial class IconSetList
{
	private IconSetListLayout layout;
	partial class IconSetMatch { internal IconSet TargetIconSet; }
}

partial class IconComboBox { private IconList iconList; }

partial class IconSetComboBox { private IconSetList iconSetList; }

partial class IconItem
{
	private IconListLayout owner;
	private Icon icon;
	private 鄀 bounds;
}

partial class IconPaletteItem
{
	private IconPaletteLayout owner;
	private Icon icon;
	private 鄀 bounds;
}

partial class IconSetItem
{
	private IconSetListLayout owner;
	private IconSet iconSet;
	private 鄀 bounds;
}

partial class IconListLayout { private IWorksheet worksheet; }

partial class IconPaletteLayout
{
	private List<Icon> icons;
	private IWorksheet worksheet;
}

// The cell editor's steps this editor's files do not carry.
partial class RichCellEditor
{
	internal override 䐞 ヿ() => default;
	internal override System.Threading.Tasks.Task<bool> __n1775baf5ce3259d10e664464(ᡐ context, CellEditor.gp item) => default;
	internal override System.Threading.Tasks.Task<bool> __n447c8415bda303d1f2581b75(ᡐ context, 䉡 args) => default;
	internal override System.Threading.Tasks.Task<䏅> __n678544b44735ee619f1aa606(ᡐ context, 䓐 request, 䉡 args) => default;
}

// The colour selector and its cells call the palette's members by their short names; they hand on to the palette's own.
partial class ColorPalettePanel
{
	internal static bool djp(ColorItem item) => IsMoreColors(item);
	internal static bool dju(ColorItem item) => IsAutomatic(item);
	internal static bool djw(ColorItem item) => IsNone(item);
	internal static string djp(ColorItem item, 勅 selection) => GetMenuItemText(item, selection as ThemeSource);
	internal void djp(勅 selection, bool hasSelection) => Init(selection as ThemeSource, hasSelection);
	internal void djp(bool value) => ShowThemeColors = value;
	internal void dju(bool value) => ShowStandardColors = value;
	internal void djw(bool value) => ShowMoreColors = value;
}

// After a failed command the data-bar panel reloads its controls from the rule, which LoadValues does.
partial class DataBarPanel { private void RestoreValues() => LoadValues(); }
