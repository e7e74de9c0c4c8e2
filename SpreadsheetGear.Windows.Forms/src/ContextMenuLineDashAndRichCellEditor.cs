/*
 * Supplies WinForms pieces for a spreadsheet view: a context menu controller that builds a
 * ContextMenuStrip and forwards its events to its base, check boxes and radio buttons widened by a
 * padding value found on an ancestor, a one-column picker of ten line dash styles, and a rich-text
 * cell editor. LineDashStylePicker creates a LineDashStyleList, which creates a LineDashStyleItems
 * layout, and each item reads its line color back from that layout at paint time. RichCellEditor
 * owns a RichCellEditorPanel holding a borderless text box. The panel joins the parent view's
 * controls when editing starts, is shown and laid out by Activate, and is removed when editing
 * ends. Layout sizes the panel over the edited cell and widens or heightens it into neighbouring
 * cells until the text fits.
 */
using ContextMenuBase = SpreadsheetGear.Windows.Controls.ContextMenuBase;
using SpreadsheetGear;
using Color = System.Drawing.Color;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Forms.Properties;

/// <summary>
/// Wraps one ContextMenuStrip; the base class drives item creation through the overrides below.
/// </summary>
internal class ContextMenuController : ContextMenuBase {
  /// <summary>
  /// Null until InitializeContextMenu runs and again after 瘮 disposes it.
  /// </summary>
  private System.Windows.Forms.ContextMenuStrip contextMenuStrip;

  internal ContextMenuController(廣 A_0) : base(A_0) {}

  internal System.Windows.Forms.ContextMenuStrip ContextMenuStrip() {return contextMenuStrip;}
  internal void ContextMenuStrip(System.Windows.Forms.ContextMenuStrip A_0) {contextMenuStrip = A_0;}

  /// <summary>
  /// The base teardown runs first, then the strip is disposed; nulling it makes a second call skip
  /// the dispose.
  /// </summary>
  internal override void 瘮() {
    base.瘮();
    if (ContextMenuStrip() != null) 
    {ContextMenuStrip().Dispose(); ContextMenuStrip(null);}
  }

  /// <summary>
  /// Must run before 皇 or any handler, since they dereference ContextMenuStrip() without a null
  /// check; passing A_0 lets the container dispose the strip as well.
  /// </summary>
  internal void InitializeContextMenu(IContainer A_0){
    ContextMenuStrip(new System.Windows.Forms.ContextMenuStrip(A_0));
    ContextMenuStrip().Name = "contextMenuStrip";
    ContextMenuStrip().Opened += OnOpened;
    ContextMenuStrip().Opening += OnOpening;
  }

  protected override void 皇(尛[] A_0) {
    // Layout is suspended while 伾 replaces the items, so the strip lays out once instead of once
    // per item.
    ContextMenuStrip().SuspendLayout();
    伾.__nd3d5aef8d9089b9a45e08a37(ContextMenuStrip().Items, A_0);
    ContextMenuStrip().ResumeLayout();
  }
  /// <summary>
  /// Builds one item named A_2 with caption A_3; only the cut, copy and paste names get an icon,
  /// with black as the transparent color, and any other name has no image.
  /// </summary>
  protected override 尛 盠(䞘 A_0, 䜿 A_1, string A_2, string A_3) {
    鍢 @as = new 鍢();
    @as.Name = A_2;
    @as.Text = A_3;
    switch (A_2){
    case "cutMenuItem":
      @as.Image = (Image)Resources.editCut_Image;
      @as.ImageTransparentColor = Color.Black;
      break;
    case "copyMenuItem":
      @as.Image = (Image)Resources.editCopy_Image;
      @as.ImageTransparentColor = Color.Black;
      break;
    case "pasteMenuItem":
      @as.Image = (Image)Resources.editPaste_Image;
      @as.ImageTransparentColor = Color.Black;
      break;
    }
    // Items without the Clickable flag get no handler, so clicking them never reaches OnItemClick.
    if ((A_1 & 䜿.Clickable) != 0)
      @as.Click += OnItemClick;
    return @as;
  }

  protected override 尛 眹() {return new 鎻();}
  /// <summary>
  /// The sender is handed to the base member, and its result is passed on to 㑹.
  /// </summary>
  private void OnItemClick(object A_0, EventArgs A_1) {
    㑹.__nd3d5aef8d9089b9a45e08a37(base.__nd3d5aef8d9089b9a45e08a37(A_0));
  }
  private void OnOpened(object A_0, EventArgs A_1) {
    base.__n31bf2dd0fe11c38dfb1669b9();
  }
  private void OnOpening(object A_0, CancelEventArgs A_1) {
    base.__nc7445d8d9791d5c6b618d16d();
    // The lambda sets Cancel to the negation of the bool result, so a false result keeps the menu
    // from opening.
    base.__nd4fe012e34da90638e4e5613().㢲(UiJob.__nd3d5aef8d9089b9a45e08a37.ContextMenuOpening, job => {
      A_1.Cancel = !㑹.__nd3d5aef8d9089b9a45e08a37<bool>(job, __n21c46a61a5a1bff62d72788a(job));
    });
  }
}

/// <summary>
/// Reports a preferred width larger than the stock check box, by the amount Metrics().aaa(6)
/// returns.
/// </summary>
internal class PaddedCheckBox : CheckBox {
  private IPaddingProvider provider;
  public override Size GetPreferredSize(Size proposedSize) {
    Size @as = base.GetPreferredSize(proposedSize);
    @as.Width += Metrics().aaa(6);
    return @as;
  }
  private 舀 Metrics() {
    // Itself or an ancestor must implement IPaddingProvider when the control is sized; if none
    // does, FindProvider returns null and the GetPadding call throws.
    return IPaddingProvider.FindProvider(this, ref provider).GetPadding();
  }
  public PaddedCheckBox() {}
}

internal class PaddedRadioButton : RadioButton {
  private IPaddingProvider provider;
  /// <summary>
  /// Same widening as PaddedCheckBox, applied to the stock radio button size.
  /// </summary>
  public override Size GetPreferredSize(Size proposedSize) {
    Size @as = base.GetPreferredSize(proposedSize);
    @as.Width += Metrics().aaa(6);
    return @as;
  }
  private 舀 Metrics() {
    return IPaddingProvider.FindProvider(this, ref provider).GetPadding();
  }
  public PaddedRadioButton() {}
}

internal interface IPaddingProvider {
  舀 GetPadding();
  /// <summary>
  /// Walks from the control itself up the Parent chain to the first IPaddingProvider and caches it
  /// in A_1. While nothing is found the cache stays null, so the search repeats on the next call.
  /// Once set, the cached provider is kept even if the control is later reparented.
  /// </summary>
  internal static IPaddingProvider FindProvider(Control A_0, ref IPaddingProvider A_1) {
    if (A_1 == null) {
      while (A_0 != null && !(A_0 is IPaddingProvider))
        A_0 = A_0.Parent;
      A_1 = A_0 as IPaddingProvider;
    }
    return A_1;
  }
}

/// <summary>
/// items is assigned only in 泋, so LineColor and DashStyle need 泋 to have run first.
/// </summary>
internal class LineDashStyleList : PickerGrid<LineDashStyleItem> {
  private LineDashStyleItems items;

  public LineDashStyleList(){}

  internal override PickerGridLayout<LineDashStyleItem> 泋() {
    return items = new LineDashStyleItems(this);
  }

  internal Color LineColor() {
    return items.LineColor();
  }
  internal void LineColor(Color A_0) {
    // Repaints only on a real change, so setting the same color twice costs nothing.
    if (items.LineColor() != A_0){
      items.LineColor(A_0);
      Invalidate();
    }
  }

  internal LineDashStyle DashStyle() {
    LineDashStyleItem @as = SelectedStyleItem();
    // With no selected item the list reports Solid.
    if (@as == null)
      return LineDashStyle.Solid;
    return @as.DashStyle();
  }
  internal void DashStyle(LineDashStyle A_0) {
    // Hands SetHoveredWhere a predicate matching the item whose style equals A_0.
    SetHoveredWhere(item => item.DashStyle() == A_0);
  }
  private LineDashStyleItem SelectedStyleItem() {return GetSelectedItem();}
}

internal partial class LineDashStyleItem : PickerGridCell {
  private LineDashStyleItems items;
  private LineDashStyle dashStyle;

  /// <summary>
  /// A_1 is the cell index given to the base cell. A_0 is the shared layout, so a color change
  /// there shows on the next paint without rebuilding items.
  /// </summary>
  internal LineDashStyleItem(LineDashStyleItems A_0, int A_1, LineDashStyle A_2) : base(A_1) {
    items = A_0;
    dashStyle = A_2;
  }

  internal LineDashStyle DashStyle() {return dashStyle;}
  /// <summary>
  /// Returns the display name for the dash style; any style outside the ten named cases falls back
  /// to its enum name.
  /// </summary>
  internal override string 满() {
    string @as;
    switch (DashStyle()){
      case LineDashStyle.Solid:
        @as = "Solid";
        break;
      case LineDashStyle.SystemDot:
        @as = "Dot";
        break;
      case LineDashStyle.SystemDash:
        @as = "Dash";
        break;
      case LineDashStyle.SystemDashDot:
        @as = "Dash Dot";
        break;
      case LineDashStyle.DashDotDot:
        @as = "Dash Dot Dot";
        break;
      case LineDashStyle.Dash:
        @as = "Medium Dash";
        break;
      case LineDashStyle.DashDot:
        @as = "Medium Dash Dot";
        break;
      case LineDashStyle.LongDash:
        @as = "Long Dash";
        break;
      case LineDashStyle.LongDashDot:
        @as = "Long Dash Dot";
        break;
      case LineDashStyle.LongDashDotDot:
        @as = "Long Dash Dot Dot";
        break;
      default:
        @as = DashStyle().ToString();
        break;
    }
    return @as;
  }

  internal override void 漺(議 A_0, Graphics A_1, 舀 A_2, Rectangle A_3, bool A_4, bool A_5) {
    Color color = items.LineColor();
    // The line is inset 7 pixels from each side and centred vertically; for A_3 = (10, 20, 100,
    // 16) it runs from x 17 to 103 at y 28.
    int x1 = A_3.X + 7;
    int x2 = A_3.Right - 7;
    int y = A_3.Y + A_3.Height / 2;
    // The pen is 3 wide with flat caps, and the using block disposes it after the one DrawLine.
    Pen pen = GeometryHelper.__nd3d5aef8d9089b9a45e08a37(color, 3d, System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineJoin.Miter, DashStyle()); using (pen)
      A_1.DrawLine(pen, x1, y, x2, y);
    // The border is drawn after the line so it stays on top; A_4 and A_5 pass straight through to
    // DrawBorder.
    DrawBorder(A_1, A_3, A_4, A_5);
  }
}

internal partial class LineDashStylePicker : PickerGridDropDown<LineDashStyleItem> {
  private LineDashStyleList list;

  public LineDashStylePicker(){}

  /// <summary>
  /// Keeps the list it creates, because Selector and every accessor below go through it.
  /// </summary>
  internal override PickerGrid<LineDashStyleItem> 洤() {
    return list = new LineDashStyleList();
  }

  internal LineDashStyleList Selector() {
    return list;
  }
  internal Color LineColor() {
    return Selector().LineColor();
  }
  internal void LineColor(Color A_0) {
    // The list invalidates itself in its own setter; this also invalidates the drop-down control.
    if (Selector().LineColor() != A_0){
      Selector().LineColor(A_0);
      Invalidate();
    }
  }
  internal LineDashStyle DashStyle() {
    return Selector().DashStyle();
  }
  internal void DashStyle(LineDashStyle A_0) {
    Selector().DashStyle(A_0);
  }
}

internal class LineDashStyleItems : PickerGridLayout<LineDashStyleItem> {
  /// <summary>
  /// The grid is fixed at 10 rows by 1 column; 港 and 溈 both rely on these counts.
  /// </summary>
  private const int RowCount = 10;
  private const int ColumnCount = 1;
  /// <summary>
  /// Defaults to the system text color until a caller sets another.
  /// </summary>
  private Color lineColor = SystemColors.WindowText;

  internal LineDashStyleItems(PickerGridLayout<LineDashStyleItem>.IRenderContextProvider A_0) : base(A_0) {}

  /// <summary>
  /// Builds the ten items in a fixed order, with the loop index doubling as the cell index. The
  /// default branch handles i = 9.
  /// </summary>
  internal override List<LineDashStyleItem> 淖() {
    int count = 10;
    List<LineDashStyleItem> result = new List<LineDashStyleItem>(count);
    for (int i = 0; i < count; i++){
      LineDashStyle style;
      switch (i){
        case 0:
          style = LineDashStyle.Solid;
          break;
        case 1:
          style = LineDashStyle.SystemDot;
          break;
        case 2:
          style = LineDashStyle.SystemDash;
          break;
        case 3:
          style = LineDashStyle.SystemDashDot;
          break;
        case 4:
          style = LineDashStyle.DashDotDot;
          break;
        case 5:
          style = LineDashStyle.Dash;
          break;
        case 6:
          style = LineDashStyle.DashDot;
          break;
        case 7:
          style = LineDashStyle.LongDash;
          break;
        case 8:
          style = LineDashStyle.LongDashDot;
          break;
        default:
          style = LineDashStyle.LongDashDotDot;
          break;
      }
      result.Add(new LineDashStyleItem(this, i, style));
    }
    return result;
  }
  /// <summary>
  /// Places items top to bottom. Because ColumnCount is 1, the column counter wraps after every
  /// item, so item i sits at (margin, margin + i × itemHeight). The size comes from RowCount, not
  /// ItemCount: with margin 2 and 100×16 items it is 104×164.
  /// </summary>
  internal override Size 港(舀 A_0) {
    int margin = A_0.zr();
    int itemWidth = A_0.Ⳡ();
    int itemHeight = A_0.ⲇ();
    int x = margin;
    int y = margin;
    int column = 0;
    for (int i = 0; i < ItemCount(); i++){
      GetItems()[i].Bounds(new Rectangle(x, y, itemWidth, itemHeight));
      x += itemWidth;
      column++;
      if (column >= ColumnCount){
        column = 0;
        x = margin;
        y += itemHeight;
      }
    }
    return new Size(itemWidth + margin * 2, itemHeight * RowCount + margin * 2);
  }

  internal Color LineColor() {return lineColor;}
  internal void LineColor(Color A_0) {lineColor = A_0;}

  internal override int 溈(int A_0, bool A_1, bool A_2) {
    // Passes A_0, both flags and the 10×1 grid shape to 艙.aac, so that result depends on these
    // constants matching the layout.
    return 艙.aac(A_0, RowCount, ColumnCount, A_1, A_2);
  }
}

internal partial class RichCellEditor : CellEditor {
  private RichCellEditorPanel panel;
  internal RichCellEditor(劸 A_0) : base(A_0) {
    // The panel is created here but only joins a control tree in 磶.
    panel = new RichCellEditorPanel(this);
  }

  internal SpreadsheetGear.Windows.Forms.WorkbookView WorkbookView() {
    return (SpreadsheetGear.Windows.Forms.WorkbookView)(object)base.ㅥ();
  }

  internal override ICellEditorTextBox 矫() {
    // While the base flag is set, the box from base.Ⳡ() is used instead of the panel's own text
    // box.
    if (base.__nf948e5fa7573f70eb0bf311f()) 
      return base.Ⳡ().__nd4fe012e34da90638e4e5613();
    return TextEditor();
  }

  internal SpreadsheetGear.Windows.Forms.WorkbookView ParentWorkbookView() {
    return (SpreadsheetGear.Windows.Forms.WorkbookView)(object)base.ⶒ();
  }

  internal override 䌓 硄() {return 䌓.RichText;}

  internal override void 碝(bool A_0) {
    // Visibility follows the base flag and is only assigned when it differs. A relayout happens
    // only when A_0 is true, and uses Layout(false) so the size is measured from the cell rather
    // than grown from the current bounds.
    if (panel.Visible != base.__nc7445d8d9791d5c6b618d16d())
      panel.Visible = base.__nc7445d8d9791d5c6b618d16d();
    if (A_0)
      panel.Layout(false);
  }
  internal override void 磶(CellEditor.gp A_0) {
    // The base step runs before the panel is added to the parent view.
    base.磶(A_0);
    ParentWorkbookView().Controls.Add(panel);
  }
  internal override void 祏() {
    // The panel is removed from the parent view before the base teardown runs.
    ParentWorkbookView().Controls.Remove(panel);
    base.祏();
  }
  internal override void 禨() {
    爂 @as = base.__nc2d5df78c1455fd4954029ed();
    // @do is read before base.禨 runs and is used after it.
    緡 @do = @as != null ? ((㙃)@as).__nd3d5aef8d9089b9a45e08a37 : null;
    base.禨();
    if (panel != null) {
      // Disposal is bracketed by two @do calls; the second sits in finally, so it runs even if
      // Dispose throws. Nulling panel makes a repeat call skip this block.
      @do?.__n21c46a61a5a1bff62d72788a();
      try {panel.Dispose();}
      finally {@do?.__nbc987b8a2ef6c371173c3c4c();}
      panel = null;
    }
  }

  internal override Task RefreshAsync(UiJob A_0) {
    // Reset hides, collapses and clears the panel before the base refresh runs; the base task is
    // handed to 㑹 together with the job.
    panel.Reset();
    global::㑹.__nd3d5aef8d9089b9a45e08a37(A_0, base.RefreshAsync(A_0));
    return CompletedTask.__nd3d5aef8d9089b9a45e08a37;
  }
  internal override Task ProcessKeyAsync(UiJob A_0, object A_1, 㯆 A_2) {
    // Tab, line feed and carriage return are only marked on A_2 and never reach the base handler;
    // every other key goes to the base.
    switch (A_2.__nbc987b8a2ef6c371173c3c4c()){
      case '\t':
      case '\n':
      case '\r':
        A_2.__nd3d5aef8d9089b9a45e08a37(true);
        break;
      default:
        global::㑹.__nd3d5aef8d9089b9a45e08a37(A_0, base.ProcessKeyAsync(A_0, A_1, A_2));
        break;
    }
    return CompletedTask.__nd3d5aef8d9089b9a45e08a37;
  }
  internal void HandleMouseWheel3(MouseEventArgs A_0) {
    WorkbookView().HandleMouseWheel(A_0);
  }
  internal override void 稁(object A_0, 匑 A_1) {
    // Acts only when A_1 differs from the current value. It stores A_1, reads it back, and pushes
    // the result to the text box unless that box sent it unchanged. It mirrors the value to Ⳡ when
    // Ⱞ holds, skipping the echo back to that source.
    if (!base.__nc4a40ea8fe35627476f7f8cb().__nbc0b6466571a030ee443aeda().__nd3d5aef8d9089b9a45e08a37(A_1)) {
      base.__nc4a40ea8fe35627476f7f8cb().㝁(A_1);
      匑 @as = base.__nc4a40ea8fe35627476f7f8cb().__nbc0b6466571a030ee443aeda();
      if (A_0 != (object)TextEditor() || (object)@as != (object)A_1)
        TextEditor().㠀(@as);
      if (base.Ⱞ()) {
        if (!base.__nd3d5aef8d9089b9a45e08a37(A_0) || (object)@as != (object)A_1)
          base.Ⳡ().__nd3d5aef8d9089b9a45e08a37(@as);
      }
    }
  }
  internal override Task 穚(UiJob A_0) {
    // The base step runs first, then the panel is shown and focused, then Ⳡ gets the current value
    // when Ⱞ holds.
    global::㑹.__nd3d5aef8d9089b9a45e08a37(A_0, base.穚(A_0));
    panel.Activate();
    if (base.Ⱞ())
      base.Ⳡ().__nd3d5aef8d9089b9a45e08a37(base.__nc4a40ea8fe35627476f7f8cb().__nbc0b6466571a030ee443aeda());
    return CompletedTask.__nd3d5aef8d9089b9a45e08a37;
  }

  private ICellEditorTextBox TextEditor() {return panel.EditBox();}

  internal partial class RichCellEditorPanel : Control {
    private RichCellEditor owner;
    internal RichCellEditorPanel(RichCellEditor A_0) {
      owner = A_0;
      // User painting with double buffering and resize redraw lets the panel repaint itself
      // cleanly as Layout resizes it.
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      SuspendLayout();
      Cursor = Cursors.IBeam;
      DoubleBuffered = true;
      Margin = new Padding(0, 0, 0, 0);
      Padding = new Padding(0, 0, 0, 0);
      // A borderless multiline box with zero margins, so the offsets Layout assigns place it
      // exactly relative to the panel's edges.
      aee = new RichCellTextBox(this);
      aee.BorderStyle = BorderStyle.None;
      aee.Margin = new Padding(0, 0, 0, 0);
      aee.Padding = new Padding(0, 0, 0, 0);
      aee.Multiline = true;
      Controls.Add(aee);
      ResumeLayout(false);
      // Leaves the new panel hidden and zero-sized until Activate.
      Reset();
    }
    internal RichCellTextBox EditBox() {return aee;}
    protected override void Dispose(bool disposing) {
      // The text box is disposed once and nulled, so a second Dispose(true) skips it.
      if (disposing && aee != null){
        aee.Dispose();
        aee = null;
      }
      base.Dispose(disposing);
    }
    internal void Reset() {
      Visible = false;
      Collapse();
      aee.ResetEditor();
    }
    /// <summary>
    /// With A_0 true, the rect may only grow left, up and right from the current bounds, so the
    /// panel does not shrink while typing. It returns early when Owner()'s flag is false, and
    /// collapses when hidden. The owner calls around the try/finally always pair up.
    /// </summary>
    internal new void Layout(bool A_0) {
      SpreadsheetGear.HAlign hAlign = default;
      SpreadsheetGear.VAlign vAlign = default;
      bool wrap = default;
      if (!Owner().__nbc0b6466571a030ee443aeda()) 
        return;
      if (!Visible) {
        Collapse();
        return;
      }
      ((CellEditor)Owner()).__nd4fe012e34da90638e4e5613();
      try {
        EditorSelection selection = Selection();
        牛 sheet = selection.__n3acd49dc108b274cd968b1cf();
        SpreadsheetGear.IRange cell = selection.__n31bf2dd0fe11c38dfb1669b9().MergeArea;
        毀 sheetLayout = sheet.__nbc0b6466571a030ee443aeda().__nd3d5aef8d9089b9a45e08a37(cell.Row, cell.Column, 㺎.Editing, true);
        SheetGrid grid = sheetLayout.コ();
        皔 area = 궂.__nd4fe012e34da90638e4e5613(cell);
        if (!grid.__nd3d5aef8d9089b9a45e08a37(area.__n9139585261fde91a8abefa0e(), area.__n9585c29cb665133719204cff(), area.__n9139585261fde91a8abefa0e(), area.__n9585c29cb665133719204cff(), SheetGrid.__nd3d5aef8d9089b9a45e08a37.Clipped)) {
          Collapse();
          return;
        }
        鄀 cellRect = grid.__nd3d5aef8d9089b9a45e08a37(area, true, SheetGrid.__nd3d5aef8d9089b9a45e08a37.Clipped);
        int left = cellRect.__nc7445d8d9791d5c6b618d16d();
        int top = cellRect.__nb1fc52e581a17bb45e0b942f();
        int right = cellRect.__n21c46a61a5a1bff62d72788a();
        int bottom = cellRect.__nd4fe012e34da90638e4e5613();
        int borderX = 1;
        int borderY = 1;
        if (A_0){
          if (!Size.IsEmpty){
            left = Math.Min(left, Location.X - borderX);
            top = Math.Min(top, Location.Y - borderY);
            right = Math.Max(right, Right);
          }
        }
        selection.__nd3d5aef8d9089b9a45e08a37(ref hAlign, ref vAlign, ref wrap);
        if (Owner().__nbcf23ff3fc4f10c0ccc7715e().__n3dbd8a0ced0f8fcadc81d608()) 
          hAlign = SpreadsheetGear.HAlign.Left;
        // Without wrap, text may spill to the grid's edges; with wrap, it is held to the cell.
        // Both limits are capped by the sheet layout.
        int minLeft = wrap ? left : grid.㙃();
        int minTop = grid.㗪();
        int maxRight = Math.Min(wrap ? right : grid.__nd8d2aadf63aa358978a23c34(), sheetLayout.㦽());
        int maxBottom = Math.Min(grid.㐭(), sheetLayout.㨖());
        left = Math.Max(left, minLeft);
        top = Math.Max(top, minTop);
        right = Math.Min(right, maxRight);
        bottom = Math.Min(bottom, maxBottom);
        int centerX = (left + right) / 2;

        int offsetX;
        int boxWidth;
        switch (hAlign){
          // Widens equally on both sides by the smaller room. For left 100, right 160, minLeft 0
          // and maxRight 300, room is 100, so the box spans 0 to 260, centred on 130, with offsetX
          // −100.
          case SpreadsheetGear.HAlign.Center: {
            int roomLeft = left - minLeft;
            int roomRight = maxRight - right;
            int room = Math.Min(roomLeft, roomRight);
            minLeft = left - room;
            maxRight = right + room;
            offsetX = minLeft - left;
            boxWidth = maxRight - minLeft;
            aee.TextAlign = HorizontalAlignment.Center;
            break;
          }
          case SpreadsheetGear.HAlign.Right:
            // The box runs from minLeft to the cell's right edge; the negative offsetX lines its
            // right edge up with the cell.
            offsetX = minLeft - left;
            boxWidth = right - minLeft;
            aee.TextAlign = HorizontalAlignment.Right;
            break;
          default:
            offsetX = 0;
            boxWidth = maxRight - left - offsetX;
            aee.TextAlign = HorizontalAlignment.Left;
            break;
        }

        int lineHeight = aee.GetLineHeight();
        int offsetY;
        switch (vAlign){
          case SpreadsheetGear.VAlign.Center:
            // For top 0, bottom 20 and lineHeight 14, centre gives offsetY 3 and bottom gives 5.
            offsetY = (bottom - top - lineHeight) / 2;
            break;
          case SpreadsheetGear.VAlign.Bottom:
            offsetY = bottom - top - lineHeight - 1;
            break;
          default:
            offsetY = 0;
            break;
        }
        int boxHeight = maxBottom - top - offsetY;

        aee.Width = boxWidth;
        aee.Height = boxHeight;
        // GetLineFromCharIndex at TextLength gives the zero-based last line, so adding one counts
        // the lines.
        int lastLine = aee.GetLineFromCharIndex(aee.TextLength);
        int textWidth = aee.PreferredSize.Width;
        int textHeight = (lastLine + 1) * lineHeight;
        // Wrapped text taller than the cell shifts up, but never above the cell's top.
        if (wrap) {
          int textBottom = top + offsetY + textHeight;
          if (bottom < textBottom)
            offsetY -= textBottom - bottom;
          offsetY = Math.Max(offsetY, 0);
        } else {
          int textTop = top + offsetY;
          // Only true when offsetY went negative, such as a line taller than the cell; the area
          // then grows upward to the row under textTop.
          if (top > textTop) {
            瘻 hit = grid.__nd4fe012e34da90638e4e5613(left, textTop);
            area.__n21c46a61a5a1bff62d72788a(hit.__nbc987b8a2ef6c371173c3c4c());
            鄀 grown = grid.__nd3d5aef8d9089b9a45e08a37(area, true, SheetGrid.__nd3d5aef8d9089b9a45e08a37.Clipped);
            int delta = top - grown.__nb1fc52e581a17bb45e0b942f();
            offsetY += delta;
            top = grown.__nb1fc52e581a17bb45e0b942f();
            bottom = grown.__nd4fe012e34da90638e4e5613();
          }
        }
        int textEnd = top + offsetY + textHeight;
        // Text running past the bottom grows the area down to the row that contains the text's
        // end.
        if (bottom < textEnd) {
          瘻 hit = grid.__nd4fe012e34da90638e4e5613(left, textEnd);
          area.__nbc987b8a2ef6c371173c3c4c(hit.__nbc987b8a2ef6c371173c3c4c());
          鄀 grown = grid.__nd3d5aef8d9089b9a45e08a37(area, true, SheetGrid.__nd3d5aef8d9089b9a45e08a37.Clipped);
          top = grown.__nb1fc52e581a17bb45e0b942f();
          bottom = grown.__nd4fe012e34da90638e4e5613();
        }
        if (!wrap) {
          switch (hAlign){
            case SpreadsheetGear.HAlign.Center: {
              int half = textWidth / 2;
              int textLeft = centerX - half;
              int textRight = centerX + half;
              // Grows to the columns under both text ends, then keeps the span symmetric about
              // centerX within minLeft and maxRight.
              if (left > textLeft || right < textRight) {
                瘻 hitLeft = grid.__nd4fe012e34da90638e4e5613(textLeft, top);
                瘻 hitRight = grid.__nd4fe012e34da90638e4e5613(textRight, top);
                area.__na51d692a2a39900fb89d01f7(hitLeft.__nb1fc52e581a17bb45e0b942f());
                area.__n3acd49dc108b274cd968b1cf(hitRight.__nb1fc52e581a17bb45e0b942f());
                鄀 grown = grid.__nd3d5aef8d9089b9a45e08a37(area, true, SheetGrid.__nd3d5aef8d9089b9a45e08a37.Clipped);
                int spanLeft = Math.Max(grown.__nc7445d8d9791d5c6b618d16d(), minLeft);
                int spanRight = Math.Min(grown.__n21c46a61a5a1bff62d72788a(), maxRight);
                int halfSpan = Math.Min(centerX - spanLeft, spanRight - centerX);
                left = centerX - halfSpan;
                right = centerX + halfSpan;
                offsetX = minLeft - left;
              }
              break;
            }
            case SpreadsheetGear.HAlign.Right: {
              // Right-aligned text overflowing leftward grows the area left to the column under
              // its start.
              int textLeft = right - textWidth;
              if (left > textLeft) {
                area.__na51d692a2a39900fb89d01f7(grid.__nd4fe012e34da90638e4e5613(textLeft, top).__nb1fc52e581a17bb45e0b942f());
                鄀 grown = grid.__nd3d5aef8d9089b9a45e08a37(area, true, SheetGrid.__nd3d5aef8d9089b9a45e08a37.Clipped);
                left = grown.__nc7445d8d9791d5c6b618d16d();
                right = grown.__n21c46a61a5a1bff62d72788a();
                offsetX = minLeft - left;
              }
              break;
            }
            default: {
              // Left-aligned text overflowing rightward grows the area right to the column under
              // its end.
              int textRight = left + textWidth;
              if (right < textRight) {
                瘻 hit = grid.__nd4fe012e34da90638e4e5613(textRight, top);
                area.__n3acd49dc108b274cd968b1cf(hit.__nb1fc52e581a17bb45e0b942f());
                鄀 grown = grid.__nd3d5aef8d9089b9a45e08a37(area, true, SheetGrid.__nd3d5aef8d9089b9a45e08a37.Clipped);
                left = grown.__nc7445d8d9791d5c6b618d16d();
                right = grown.__n21c46a61a5a1bff62d72788a();
              }
              break;
            }
          }
        }
        aee.Location = new Point(offsetX, offsetY);
        // The final bounds are clamped to the limits and shifted one pixel right and down by the
        // border offsets.
        left = Math.Max(left, minLeft) + borderX;
        top = Math.Max(top, minTop) + borderY;
        right = Math.Min(right, maxRight);
        bottom = Math.Min(bottom, maxBottom);
        SetBounds(left, top, right - left, bottom - top);
      } finally {((CellEditor)Owner()).__nd3d5aef8d9089b9a45e08a37();}
    }
    protected override void OnGotFocus(EventArgs e) {
      base.OnGotFocus(e);
      // Focus is forwarded so that keystrokes reach the text box, not the panel.
      aee.Focus();
    }
    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);
      // A click in the panel's margin takes focus, and OnGotFocus then passes it to the text box.
      Focus();
    }
    protected override void OnMouseWheel(MouseEventArgs e) {
      // The wheel is not passed to the base; it goes to the workbook view instead.
      Owner().HandleMouseWheel3(e);
    }
    internal void Activate() {
      // The cell format is applied first, so Layout sees its alignment and line height. Collapsing
      // lets Layout(false) start fresh, and Visible must be set before Layout, since Layout
      // collapses a hidden panel.
      aee.ApplyCellFormat();
      Collapse();
      Visible = true;
      Layout(false);
      aee.Focus();
    }
    private RichCellEditor Owner() {return owner;}
    private EditorSelection Selection() {return Owner().__na51d692a2a39900fb89d01f7();}
    private void Collapse() {
      // SetBounds is skipped when the bounds are already empty.
      if (!Bounds.IsEmpty)
        SetBounds(0, 0, 0, 0);
    }
  }
}
