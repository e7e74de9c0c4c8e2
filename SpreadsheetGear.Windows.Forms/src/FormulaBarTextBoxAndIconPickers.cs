/*
 * Supplies the text box inside the formula bar and a set of picker grids for choosing single icons
 * and icon sets. FormulaBarTextBox passes focus, key, mouse and text events to its owning
 * FormulaBar, and exposes editing operations through ICellEditorTextBox. Each picker (IconList,
 * IconPalette, IconSetList) builds a layout object on request. That layout creates the cells,
 * places them on a grid and works out keyboard moves. The cells paint themselves through
 * ItemPainter, which reads bounds the cell stores just before each paint call. The combo boxes
 * wrap a list and pass worksheet and selection calls through to it, and a value of -1 means no
 * selection throughout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SpreadsheetGear;
using Icon = SpreadsheetGear.Icon;

internal partial class FormulaBarTextBox : TextBox, ICellEditorTextBox, IFocusTarget
{
	/// <summary>
	/// Keeps the formula bar so every override below can report to it through GetOwner.
	/// </summary>
	internal FormulaBarTextBox(SpreadsheetGear.Windows.Forms.FormulaBar formulaBar)
	{
		owner = formulaBar;
	}
	/// <summary>
	/// Treating Tab as an input key lets it reach OnKeyDown and the owner instead of being taken by
	/// the form to move focus; all other keys keep the default rule.
	/// </summary>
	protected override bool IsInputKey(Keys keyData)
	{
		bool result;
		if (keyData == Keys.Tab) {
			result = true;
		} else {
			result = base.IsInputKey(keyData);
		}
		return result;
	}
	/// <summary>
	/// The owner first checks whether its workbook view must be activated, then handles the focus
	/// gain, in that order.
	/// </summary>
	protected override void OnGotFocus(EventArgs e)
	{
		GetOwner().CheckActivateWorkbookView();
		GetOwner().HandleGotFocus();
	}
	protected override void OnLostFocus(EventArgs e)
	{
		base.OnLostFocus(e);
		GetOwner().HandleLostFocus();
	}
	/// <summary>
	/// The key is converted to the shortcut form, offered to the owner, then written back into the
	/// event args by 艙.aac; the TextBox's own handling runs only if the event is still unhandled
	/// afterwards, so the owner can swallow keys.
	/// </summary>
	protected override void OnKeyDown(KeyEventArgs e)
	{
		㭭 @value = 艙.ToKeyShortcut(e);
		GetOwner().HandleKeyDown(this, @value, false);
		艙.aac(e, @value);
		if (!e.Handled) {
			base.OnKeyDown(e);
		}
	}
	/// <summary>
	/// Same sequence as OnKeyDown, using key-press info so the owner can suppress a typed character
	/// before it reaches the text.
	/// </summary>
	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		㯆 @value = 艙.ToKeyPressInfo(e);
		GetOwner().HandleKeyPress(this, @value);
		艙.aac(e, @value);
		if (!e.Handled) {
			base.OnKeyPress(e);
		}
	}
	/// <summary>
	/// Key release follows the same convert, handle, write-back sequence, with the same false
	/// argument OnKeyDown passes.
	/// </summary>
	protected override void OnKeyUp(KeyEventArgs e)
	{
		㭭 @value = 艙.ToKeyShortcut(e);
		GetOwner().HandleKeyUp(this, @value, false);
		艙.aac(e, @value);
		if (!e.Handled) {
			base.OnKeyUp(e);
		}
	}
	/// <summary>
	/// Base raises MouseDown first, then the owner receives the converted mouse info.
	/// </summary>
	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		GetOwner().HandleMouseDown(this, 艙.ToMouseInfo(e));
	}
	/// <summary>
	/// Fires for user typing and for SetEditorText alike, so the owner hears of programmatic
	/// changes too.
	/// </summary>
	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		GetOwner().HandleTextChanged(this);
	}
	internal string EditorText()
	{
		return Text;
	}
	/// <summary>
	/// Equal text is skipped, so no TextChanged reaches the owner when nothing changed; otherwise
	/// Update repaints the box at once rather than waiting for the next paint message.
	/// </summary>
	internal void SetEditorText(string text)
	{
		if (!string.Equals(Text, text)) {
			Text = text;
			Update();
		}
	}
	private SpreadsheetGear.Windows.Forms.FormulaBar GetOwner()
	{
		return owner;
	}
	/// <summary>
	/// Replaces the text with the state's text, then, only if the state's flag is set, places an
	/// empty selection at the given position; -1 means the end, so for text "abc" the caret lands
	/// at 3.
	/// </summary>
	private void ApplyEditState(匑 state)
	{
		string text = ((閅)state).ⲇ();
		SetEditorText(text);
		if (state.__na51d692a2a39900fb89d01f7()) {
			int selectionStart = state.__nd4fe012e34da90638e4e5613();
			if (selectionStart == -1) {
				selectionStart = text.Length;
			}
			Select(selectionStart, 0);
		}
	}
	bool IFocusTarget.㠀()
	{
		return ContainsFocus;
	}
	bool IFocusTarget.㡙()
	{
		return Focused;
	}
	/// <summary>
	/// The mode is fixed: this getter returns one value and the setter below ignores its argument.
	/// </summary>
	鑺 IFocusTarget.㢲()
	{
		return 鑺.__nbc987b8a2ef6c371173c3c4c;
	}
	void IFocusTarget.㠀(鑺 mode)
	{
	}
	void IFocusTarget.㤋()
	{
		Focus();
	}
	/// <summary>
	/// Returns false here and a null font below; the two void members after the selection start do
	/// nothing.
	/// </summary>
	bool ICellEditorTextBox.䋇()
	{
		return false;
	}
	IFont ICellEditorTextBox.䌠()
	{
		return null;
	}
	int ICellEditorTextBox.SelectionLength => SelectionLength;
	int ICellEditorTextBox.䍹()
	{
		return SelectionStart;
	}
	void ICellEditorTextBox.䏒()
	{
	}
	void ICellEditorTextBox.㠀(int start, int length)
	{
	}
	void ICellEditorTextBox.䐫()
	{
		Cut();
	}
	void ICellEditorTextBox.䒄()
	{
		Copy();
	}
	void ICellEditorTextBox.䓝()
	{
		Paste();
	}
	void ICellEditorTextBox.䔶()
	{
		// Collapses the selection to an empty caret at the end of the text.
		Select(Text.Length, 0);
	}
	void ICellEditorTextBox.㡙(int start, int length)
	{
		Select(start, length);
	}
	void ICellEditorTextBox.㠀(匑 state)
	{
		ApplyEditState(state);
	}
}
internal partial class IconList : PickerGrid<IconItem>
{
	public IconList()
	{
	}
	/// <summary>
	/// Creates the layout and stores it in the field the other members read, so they rely on this
	/// having run first.
	/// </summary>
	internal override PickerGridLayout<IconItem> 泋()
	{
		return (layout = new IconListLayout(this));
	}
	internal IWorksheet Worksheet()
	{
		return layout.Worksheet();
	}
	internal void SetWorksheet(IWorksheet worksheet)
	{
		// Invalidates only on a real change, since the layout takes its drawing context from this
		// worksheet.
		if (Worksheet() != worksheet) {
			layout.SetWorksheet(worksheet);
			Invalidate();
		}
	}
	internal Icon SelectedIcon()
	{
		IconItem item = SelectedItem();
		// With no selected item the result is (Icon)(-1), the same value the first list cell
		// holds.
		return (item != null) ? item.Icon() : ((Icon)(-1));
	}
	internal void SetSelectedIcon(Icon icon)
	{
		// Hands SetHoveredWhere a predicate that compares each item's icon with the target, so
		// passing -1 matches the first cell.
		IconMatch match = new IconMatch();
		match.TargetIcon = icon;
		SetHoveredWhere(match.IsMatch);
	}
	private IconItem SelectedItem()
	{
		return GetSelectedItem();
	}
	private sealed partial class IconMatch
	{
		public IconMatch()
		{
		}
		internal bool IsMatch(IconItem item)
		{
			return item.Icon() == TargetIcon;
		}
	}
}
internal partial class IconItem : PickerGridCell, ItemPainter.IPaintItem
{
	internal IconItem(IconListLayout layout, int index, Icon icon)
		: base(index)
	{
		owner = layout;
		this.icon = icon;
	}
	internal Icon Icon()
	{
		return icon;
	}
	/// <summary>
	/// Builds the caption from the enum name by putting a space before every capital after the
	/// first letter, so "AbcDef" becomes "Abc Def"; for the -1 value any "Cell " text is also
	/// removed.
	/// </summary>
	internal override string 满()
	{
		string text = Icon().ToString();
		StringBuilder stringBuilder = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++) {
			char letter = text[i];
			if (i > 0 && char.IsUpper(letter)) {
				stringBuilder.Append(" ");
			}
			stringBuilder.Append(letter);
		}
		object caption;
		if ((int)Icon() != -1) {
			caption = stringBuilder.ToString();
		} else {
			stringBuilder.Replace("Cell ", "");
			caption = stringBuilder.ToString();
		}
		return (string)caption;
	}
	internal override void 漺(議 context, Graphics graphics, 舀 style, System.Drawing.Rectangle rect, bool selected, bool highlighted)
	{
		// Nothing is painted without a context. The -1 icon is drawn as the text "No Icon"; other
		// icons go through an ItemPainter that reads its bounds from PaintBounds, so
		// SetPaintBounds must run before the painter is used.
		if (context != null) {
			if ((int)Icon() == -1) {
				艙.aac(graphics, style, FontStyle.Regular, rect, "No Icon", highlighted, -1);
				return;
			}
			ItemPainter painter = new ItemPainter(this);
			int x = rect.X;
			int y = rect.Y;
			int width = rect.Width;
			int height = rect.Height;
			// Icon size is three quarters of the cell height plus an amount the context derives
			// from 24; a 20-pixel cell gives 15 plus that amount.
			int size = (int)(height * 0.75) + context.__n31bf2dd0fe11c38dfb1669b9().__nc7445d8d9791d5c6b618d16d(24);
			SetPaintBounds(new 鄀(x, y, width, height));
			((阷)painter).萣();
			painter.__nd3d5aef8d9089b9a45e08a37(context, Icon(), size);
			((阷)painter).__na51d692a2a39900fb89d01f7(context);
		}
	}
	private 鄀 PaintBounds()
	{
		return bounds;
	}
	private void SetPaintBounds(鄀 value)
	{
		bounds = value;
	}
	/// <summary>
	/// No handle is supplied; the painter takes its position from the bounds member and centres the
	/// icon both ways.
	/// </summary>
	ItemPainter.IconPaintHandle ItemPainter.IPaintItem.__nbc987b8a2ef6c371173c3c4c()
	{
		return default;
	}
	鄀 ItemPainter.IPaintItem.__n21c46a61a5a1bff62d72788a()
	{
		return PaintBounds();
	}
	HAlign ItemPainter.IPaintItem.__n3acd49dc108b274cd968b1cf()
	{
		return HAlign.Center;
	}
	VAlign ItemPainter.IPaintItem.__na51d692a2a39900fb89d01f7()
	{
		return VAlign.Center;
	}
}
internal partial class IconPalette : PickerGrid<IconPaletteItem>, 寂
{
	public IconPalette()
	{
	}
	internal override PickerGridLayout<IconPaletteItem> 泋()
	{
		return (layout = new IconPaletteLayout(this));
	}
	internal List<Icon> Icons()
	{
		return layout.Icons();
	}
	internal void SetIcons(List<Icon> icons)
	{
		// Replacing the icons rebuilds the layout's cells, resets the control to its default size
		// and repaints.
		layout.SetIcons(icons);
		Size = DefaultSize;
		Invalidate();
	}
	internal Icon SelectedIcon()
	{
		IconPaletteItem item = SelectedItem();
		return (item != null) ? item.Icon() : ((Icon)(-1));
	}
	internal void SetSelectedIcon(Icon icon)
	{
		// Selects with the same icon-comparison predicate as IconList, applied to palette items.
		IconListMatch match = new IconListMatch();
		match.TargetIcon = icon;
		SetHoveredWhere(match.IsMatch);
	}
	internal IWorksheet Worksheet()
	{
		return layout.Worksheet();
	}
	internal void SetWorksheet(IWorksheet worksheet)
	{
		layout.SetWorksheet(worksheet);
	}
	private IconPaletteItem SelectedItem()
	{
		return GetSelectedItem();
	}
	/// <summary>
	/// The 寂 members map straight onto this control's icon list, name and selection members.
	/// </summary>
	List<Icon> 寂.__n3acd49dc108b274cd968b1cf()
	{
		return Icons();
	}
	void 寂.ath(List<Icon> icons)
	{
		SetIcons(icons);
	}
	string 寂.__na51d692a2a39900fb89d01f7()
	{
		return Name;
	}
	void 寂.atf(string name)
	{
		Name = name;
	}
	Icon 寂.__nc2d5df78c1455fd4954029ed()
	{
		return SelectedIcon();
	}
	void 寂.ath(Icon icon)
	{
		SetSelectedIcon(icon);
	}
	private sealed partial class IconListMatch
	{
		public IconListMatch()
		{
		}
		internal bool IsMatch(IconPaletteItem item)
		{
			return item.Icon() == TargetIcon;
		}
	}
}
internal partial class IconPaletteItem : PickerGridCell, ItemPainter.IPaintItem
{
	internal IconPaletteItem(IconPaletteLayout layout, int index, Icon icon)
		: base(index)
	{
		owner = layout;
		this.icon = icon;
	}
	internal Icon Icon()
	{
		return icon;
	}
	internal override string 满()
	{
		// Palette cells carry no caption text.
		return string.Empty;
	}
	internal override void 漺(議 context, Graphics graphics, 舀 style, System.Drawing.Rectangle rect, bool selected, bool highlighted)
	{
		// A cell holding -1, or painted without a context, stays blank; otherwise painting follows
		// IconItem with the same size rule.
		if (context != null && (int)Icon() != -1) {
			ItemPainter painter = new ItemPainter(this);
			int x = rect.X;
			int y = rect.Y;
			int width = rect.Width;
			int height = rect.Height;
			int size = (int)(height * 0.75) + context.__n31bf2dd0fe11c38dfb1669b9().__nc7445d8d9791d5c6b618d16d(24);
			SetPaintBounds(new 鄀(x, y, width, height));
			((阷)painter).萣();
			painter.__nd3d5aef8d9089b9a45e08a37(context, Icon(), size);
			((阷)painter).__na51d692a2a39900fb89d01f7(context);
		}
	}
	private 鄀 PaintBounds()
	{
		return bounds;
	}
	private void SetPaintBounds(鄀 value)
	{
		bounds = value;
	}
	ItemPainter.IconPaintHandle ItemPainter.IPaintItem.__nbc987b8a2ef6c371173c3c4c()
	{
		return default;
	}
	鄀 ItemPainter.IPaintItem.__n21c46a61a5a1bff62d72788a()
	{
		return PaintBounds();
	}
	HAlign ItemPainter.IPaintItem.__n3acd49dc108b274cd968b1cf()
	{
		return HAlign.Center;
	}
	VAlign ItemPainter.IPaintItem.__na51d692a2a39900fb89d01f7()
	{
		return VAlign.Center;
	}
}
internal partial class IconComboBox : PickerGridDropDown<IconItem>
{
	public IconComboBox()
	{
	}
	internal override bool 腎()
	{
		return true;
	}
	internal override PickerGrid<IconItem> 洤()
	{
		// Creates the drop-down's list and keeps it for the members below; Layout returns that
		// list.
		return (iconList = new IconList());
	}
	internal IconList Layout()
	{
		return iconList;
	}
	internal IWorksheet Worksheet()
	{
		return iconList.Worksheet();
	}
	internal void SetWorksheet(IWorksheet worksheet)
	{
		// Repaints the combo box only when the worksheet changes; the list makes its own check and
		// invalidates itself.
		if (Worksheet() != worksheet) {
			iconList.SetWorksheet(worksheet);
			Invalidate();
		}
	}
	internal Icon SelectedIcon()
	{
		return Layout().SelectedIcon();
	}
	internal void SetSelectedIcon(Icon icon)
	{
		Layout().SetSelectedIcon(icon);
	}
}
internal partial class IconListLayout : PickerGridLayout<IconItem>
{
	internal IconListLayout(PickerGridLayout<IconItem>.IRenderContextProvider provider)
		: base(provider)
	{
	}
	internal override 議 浽(Graphics graphics, 舀 style)
	{
		// Uses a context the style builds from the worksheet when that worksheet's workbook gives
		// icon sets, otherwise the base context.
		if (HasIconSets()) {
			return style.aab(graphics, Worksheet());
		}
		return base.浽(graphics, style);
	}
	internal override List<IconItem> 淖()
	{
		// Always builds 53 cells in a fixed display order: index 0 holds -1 and each other index
		// maps to one icon value, so cell order differs from numeric order. The default arm is
		// never reached because i stays below 53.
		List<IconItem> list = new List<IconItem>(53);
		for (int i = 0; i < 53; i++) {
			Icon icon = i switch {
				0 => (Icon)(-1),
				1 => (Icon)3,
				2 => (Icon)26,
				3 => (Icon)2,
				4 => (Icon)25,
				5 => (Icon)1,
				6 => (Icon)16,
				7 => (Icon)15,
				8 => (Icon)14,
				9 => (Icon)6,
				10 => (Icon)28,
				11 => (Icon)5,
				12 => (Icon)27,
				13 => (Icon)4,
				14 => (Icon)47,
				15 => (Icon)46,
				16 => (Icon)45,
				17 => (Icon)18,
				18 => (Icon)17,
				19 => (Icon)21,
				20 => (Icon)20,
				21 => (Icon)19,
				22 => (Icon)24,
				23 => (Icon)23,
				24 => (Icon)22,
				25 => (Icon)32,
				26 => (Icon)31,
				27 => (Icon)30,
				28 => (Icon)29,
				29 => (Icon)13,
				30 => (Icon)12,
				31 => (Icon)11,
				32 => (Icon)10,
				33 => (Icon)37,
				34 => (Icon)38,
				35 => (Icon)39,
				36 => (Icon)40,
				37 => (Icon)41,
				38 => (Icon)44,
				39 => (Icon)43,
				40 => (Icon)42,
				41 => (Icon)9,
				42 => (Icon)8,
				43 => (Icon)7,
				44 => (Icon)52,
				45 => (Icon)51,
				46 => (Icon)50,
				47 => (Icon)49,
				48 => (Icon)48,
				49 => (Icon)36,
				50 => (Icon)35,
				51 => (Icon)34,
				52 => (Icon)33,
				_ => (Icon)i,
			};
			list.Add(new IconItem(this, i, icon));
		}
		return list;
	}
	internal override Size 港(舀 style)
	{
		// Lays out an 8-column grid. The first cell is 8 cells wide, and setting column to 8
		// before the increment makes it wrap at once, so it fills the first row alone. The other
		// 52 cells take six full rows plus four cells of a seventh, 8 rows in all, matching the
		// returned height of cellSize * 8 plus both margins.
		int margin = style.zr();
		int cellSize = style.aaa();
		int x = margin;
		int y = margin;
		int column = 0;
		for (int i = 0; i < ItemCount(); i++) {
			int itemWidth = cellSize;
			int itemHeight = cellSize;
			if (i == 0) {
				itemWidth *= 8;
				column = 8;
			}
			GetItems()[i].Bounds(new System.Drawing.Rectangle(x, y, itemWidth, itemHeight));
			column++;
			if (column >= 8) {
				column = 0;
				x = margin;
				y += cellSize;
			} else {
				x += cellSize;
			}
		}
		return new Size(cellSize * 8 + margin * 2, cellSize * 8 + margin * 2);
	}
	internal bool HasIconSets()
	{
		return IconSets() != null;
	}
	internal IIconSets IconSets()
	{
		// Null when no worksheet is set, which makes HasIconSets false and sends 浽 to the base
		// context.
		return (Worksheet() != null) ? ((ISheet)Worksheet()).Workbook.IconSets : null;
	}
	internal IWorksheet Worksheet()
	{
		return worksheet;
	}
	internal void SetWorksheet(IWorksheet value)
	{
		worksheet = value;
	}
	internal override int 溈(int index, bool vertical, bool forward)
	{
		// From the wide first cell, forward goes to index 1 across or index 4 down, and backward
		// wraps to the last index, 52. Other moves use the 8-by-8 grid helper, and any result past
		// 52 wraps to 0.
		int lastIndex = 52;
		if (index == 0) {
			return forward ? (vertical ? 4 : 1) : lastIndex;
		}
		int result = 艙.aac(index, 8, 8, vertical, forward);
		if (result > lastIndex) {
			result = 0;
		}
		return result;
	}
}
internal partial class IconPaletteLayout : PickerGridLayout<IconPaletteItem>
{
	internal IconPaletteLayout(PickerGridLayout<IconPaletteItem>.IRenderContextProvider provider)
		: base(provider)
	{
	}
	internal int ColumnCount()
	{
		// At most six columns, and fewer when there are fewer icons.
		return System.Math.Min(ItemCount3(), 6);
	}
	internal int ItemCount3()
	{
		// Only the first 96 icons become cells.
		return System.Math.Min(Icons().Count, 96);
	}
	internal List<Icon> Icons()
	{
		// Supplies a three-icon default list the first time it is read with no list set.
		if (icons == null) {
			icons = new List<Icon>(3);
			icons.Add((Icon)1);
			icons.Add((Icon)2);
			icons.Add((Icon)3);
		}
		return icons;
	}
	internal void SetIcons(List<Icon> iconList)
	{
		icons = iconList;
		// Rebuild runs so the cells follow the new list.
		Rebuild();
	}
	internal int RowCount()
	{
		// Ceiling division: 10 icons over 6 columns gives 1 row with remainder 4, so 2 rows.
		int count = ItemCount3();
		int columns = ColumnCount();
		int rows = count / columns;
		if (count % columns > 0) {
			rows++;
		}
		return rows;
	}
	internal IWorksheet Worksheet()
	{
		return worksheet;
	}
	internal void SetWorksheet(IWorksheet value)
	{
		worksheet = value;
	}
	internal override 議 浽(Graphics graphics, 舀 style)
	{
		if (Worksheet() != null) {
			return style.aab(graphics, Worksheet());
		}
		return base.浽(graphics, style);
	}
	internal override List<IconPaletteItem> 淖()
	{
		List<IconPaletteItem> list = new List<IconPaletteItem>(ItemCount3());
		for (int i = 0; i < ItemCount3(); i++) {
			list.Add(new IconPaletteItem(this, i, Icons()[i]));
		}
		return list;
	}
	internal override Size 港(舀 style)
	{
		// Fills rows left to right and wraps after ColumnCount cells; 10 icons make rows of 6 and
		// 4, and the size is 6 cells wide by 2 high plus the margins.
		int margin = style.zr();
		int cellSize = style.aaa();
		int x = margin;
		int y = margin;
		int column = 0;
		int columns = ColumnCount();
		for (int i = 0; i < GetItems().Count; i++) {
			GetItems()[i].Bounds(new System.Drawing.Rectangle(x, y, cellSize, cellSize));
			x += cellSize;
			column++;
			if (column >= columns) {
				column = 0;
				x = margin;
				y += cellSize;
			}
		}
		return new Size(cellSize * ColumnCount() + margin * 2, cellSize * RowCount() + margin * 2);
	}
	internal override int 溈(int index, bool vertical, bool forward)
	{
		// Moves through the grid helper, then handles a move past the last cell: forward wraps to
		// 0 and backward goes to the last index.
		index = 艙.aac(index, RowCount(), ColumnCount(), vertical, forward);
		int lastIndex = ItemCount3() - 1;
		if (index > lastIndex) {
			index = (forward ? 0 : lastIndex);
		}
		return index;
	}
}
internal partial class IconSetList : PickerGrid<IconSetItem>
{
	public IconSetList()
	{
	}
	internal override PickerGridLayout<IconSetItem> 泋()
	{
		return (layout = new IconSetListLayout(this));
	}
	internal IWorksheet Worksheet()
	{
		return layout.GetWorksheet();
	}
	internal void SetWorksheet(IWorksheet worksheet)
	{
		if (Worksheet() != worksheet) {
			layout.SetWorksheet(worksheet);
			Invalidate();
		}
	}
	internal IconSet SelectedIconSet()
	{
		IconSetItem item = SelectedItem();
		// -1 when nothing is selected, which IconSetComboBox draws as "Custom".
		return (item != null) ? item.IconSet() : ((IconSet)(-1));
	}
	internal void SetSelectedIconSet(IconSet iconSet)
	{
		IconSetMatch match = new IconSetMatch();
		match.TargetIconSet = iconSet;
		SetHoveredWhere(match.IsMatch);
	}
	private IconSetItem SelectedItem()
	{
		return GetSelectedItem();
	}
	private sealed partial class IconSetMatch
	{
		public IconSetMatch()
		{
		}
		internal bool IsMatch(IconSetItem item)
		{
			return item.IconSet() == TargetIconSet;
		}
	}
}
internal partial class IconSetItem : PickerGridCell, ItemPainter.IPaintItem
{
	internal IconSetItem(IconSetListLayout layout, int index, IconSet iconSet)
		: base(index)
	{
		owner = layout;
		this.iconSet = iconSet;
	}
	internal IconSet IconSet()
	{
		return iconSet;
	}
	internal override string 满()
	{
		// Uses the same spacing rule as IconItem's caption, then trims the trailing character for
		// three sets, so ThreeTrafficLights1 reads "Three Traffic Lights", and turns "Four C R V"
		// into "Four Ratings".
		string text = IconSet().ToString();
		StringBuilder stringBuilder = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++) {
			char letter = text[i];
			if (i > 0 && char.IsUpper(letter)) {
				stringBuilder.Append(" ");
			}
			stringBuilder.Append(letter);
		}
		switch (IconSet()) {
		case SpreadsheetGear.IconSet.ThreeTrafficLights1:
		case SpreadsheetGear.IconSet.ThreeTrafficLights2:
		case SpreadsheetGear.IconSet.ThreeSymbols2:
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
			break;
		case SpreadsheetGear.IconSet.FourCRV:
		case SpreadsheetGear.IconSet.FiveCRV:
			stringBuilder.Replace("C R V", "Ratings");
			break;
		}

		return stringBuilder.ToString();
	}
	internal override void 漺(議 context, Graphics graphics, 舀 style, System.Drawing.Rectangle rect, bool selected, bool highlighted)
	{
		// Looks up the set's definition through the layout and paints each icon side by side in
		// slots one fifth of the cell wide, starting one pixel in; a 100-pixel cell gives 20-pixel
		// slots at X+1, X+21 and so on. Bounds are reset before each icon so the painter uses that
		// slot.
		if (context != null) {
			ItemPainter painter = new ItemPainter(this);
			IIconSet definition = owner.IconSets()[IconSet()];
			int x = rect.X + 1;
			int y = rect.Y;
			int cellWidth = (int)((double)(rect.Width * 100) / 500.0);
			int height = rect.Height;
			for (int i = 0; i < definition.Count; i++) {
				Icon icon = (definition[i] as 杈).__nbc987b8a2ef6c371173c3c4c();
				int size = (int)(height * 0.75) + context.__n31bf2dd0fe11c38dfb1669b9().__nc7445d8d9791d5c6b618d16d(24);
				SetPaintBounds(new 鄀(x, y, cellWidth, height));
				x += cellWidth;
				((阷)painter).萣();
				painter.__nd3d5aef8d9089b9a45e08a37(context, icon, size);
				((阷)painter).__na51d692a2a39900fb89d01f7(context);
			}
		}
	}

	private 鄀 PaintBounds()
	{
		return bounds;
	}
	private void SetPaintBounds(鄀 value)
	{
		bounds = value;
	}
	ItemPainter.IconPaintHandle ItemPainter.IPaintItem.__nbc987b8a2ef6c371173c3c4c()
	{
		return default(ItemPainter.IconPaintHandle);
	}
	鄀 ItemPainter.IPaintItem.__n21c46a61a5a1bff62d72788a()
	{
		return PaintBounds();
	}
	HAlign ItemPainter.IPaintItem.__n3acd49dc108b274cd968b1cf()
	{
		return HAlign.Center;
	}
	VAlign ItemPainter.IPaintItem.__na51d692a2a39900fb89d01f7()
	{
		return VAlign.Center;
	}
}
internal partial class IconSetComboBox : PickerGridDropDown<IconSetItem>
{
	public IconSetComboBox()
	{
	}
	internal override bool 腎()
	{
		return true;
	}
	internal override PickerGrid<IconSetItem> 洤()
	{
		return (iconSetList = new IconSetList());
	}
	internal IconSetList Layout()
	{
		return iconSetList;
	}
	internal IWorksheet Worksheet()
	{
		return iconSetList.Worksheet();
	}
	internal void SetWorksheet(IWorksheet worksheet)
	{
		if (Worksheet() != worksheet) {
			iconSetList.SetWorksheet(worksheet);
			Invalidate();
		}
	}
	internal IconSet SelectedIconSet()
	{
		return Layout().SelectedIconSet();
	}
	internal void SetSelectedIconSet(IconSet iconSet)
	{
		Layout().SetSelectedIconSet(iconSet);
	}
	internal override void 膧(Graphics graphics, 舀 style, System.Drawing.Rectangle rect, bool highlighted)
	{
		// With no set selected (-1), the closed box shows the text "Custom" instead of the base
		// drawing.
		if ((int)SelectedIconSet() == -1) {
			艙.aac(graphics, style, FontStyle.Regular, rect, "Custom", highlighted, -1);
			return;
		}
		base.膧(graphics, style, rect, highlighted);
	}
}
