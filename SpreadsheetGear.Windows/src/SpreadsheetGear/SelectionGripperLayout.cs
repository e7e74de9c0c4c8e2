/*
 * Lays out, draws and hit-tests touch selection grippers and header resize handles for a sheet
 * view. UpdateLayout runs at the start of each Draw: it clears the four stored rectangles and
 * rebuilds them only when the host reports 㷜.Touch and the selection's area collection reports 1.
 * Draw renders whichever rectangles were set, and HitTest and HitTestGripper check a point against
 * those same rectangles grown by a margin, so they reflect the most recent Draw.
 * GetHeaderResizeInfoAsync reuses the header-handle test, fills the caller's 榪 with offsets and
 * asks the grid for row or column data between 寂 and 尛 on the given scope.
 */
using System;
using System.Threading.Tasks;

namespace SpreadsheetGear
{
internal partial class SelectionGripperLayout
{

    private bool entireRows;
    private bool entireColumns;
    private 皔 area;
    /// <summary>
    /// Bounds of Area as returned by Owner.fmh(Area, true) during UpdateLayout; the gripper and
    /// handle rectangles are placed from its edges, and GetHeaderResizeInfoAsync reads its size
    /// from it.
    /// </summary>
    private 鄀 areaBounds;
    private 鄀 startGripper;
    private 鄀 endGripper;
    private 鄀 rowHandle;
    private 鄀 columnHandle;
    /// <summary>
    /// Stores the owner in fvu, which Owner returns; View, Grid, Host, HeaderLayout and
    /// WorksheetView are fetched through it on every access rather than cached here.
    /// </summary>
    internal SelectionGripperLayout(港 owner) { fvu = owner; }

    internal bool EntireRows
    {
        get { return entireRows; }
        set { entireRows = value; }
    }

    internal bool EntireColumns
    {
        get { return entireColumns; }
        set { entireColumns = value; }
    }

    internal 皔 Area
    {
        get { return area; }
        set { area = value; }
    }

    /// <summary>
    /// True for a hit on either gripper or on a header handle; the gripper test runs first, and the
    /// column handle is tried before the row handle.
    /// </summary>
    internal bool HitTest(int x, int y, 攥 scaler)
    {
        return this.HitTestGripper(x, y) != 䥕.None ||
            HitTestHeaderHandle(x, y, false, scaler) ||
            HitTestHeaderHandle(x, y, true, scaler);
    }
    
    /// <summary>
    /// The start gripper is tested before the end gripper, so a point inside both reports
    /// StartGripper; a gripper not set by the last layout is skipped.
    /// </summary>
    internal 䥕 HitTestGripper(int x, int y)
    {
        if (this.HasStartGripper)
        {
            鄀 bounds = this.StartGripper;
            // Grows the hit area by 75% of the bounds' __nc2d5df78c1455fd4954029ed() value on each
            // axis, with integer truncation: a value of 41 gives 41*75/100 = 30.
            int inflate = bounds.__nc2d5df78c1455fd4954029ed() * 75 / 100;
            bounds.__nd4fe012e34da90638e4e5613(inflate, inflate);
            if (bounds.__nbc987b8a2ef6c371173c3c4c(x, y))
            {
                return 䥕.StartGripper;
            }
        }
        if (this.HasEndGripper)
        {
            鄀 bounds = this.EndGripper;
            int inflate = bounds.__nc2d5df78c1455fd4954029ed() * 75 / 100;
            bounds.__nd4fe012e34da90638e4e5613(inflate, inflate);
            if (bounds.__nbc987b8a2ef6c371173c3c4c(x, y))
            {
                return 䥕.EndGripper;
            }
        }
        return 䥕.None;
    }
    /// <summary>
    /// Tests a point against the column handle (rows false) or the row handle (rows true) after
    /// growing it by scaled amounts; a handle rejected by the same check the Has* properties use is
    /// never hit.
    /// </summary>
    internal bool HitTestHeaderHandle(int x, int y, bool rows, 攥 scaler)
    {
        鄀 bounds;
        if ((bounds = ((!rows) ? this.ColumnHandle : this.RowHandle)).__nd3d5aef8d9089b9a45e08a37())
        {
            return false;
        }
        int width = scaler.ecl(150);
        int height = scaler.eca(75);
        // For row handles the two scaled amounts are exchanged, so eca(75) becomes the first
        // growth argument and ecl(150) the second.
        if (rows)
        {
            int swap =
                    width;
            width = height;
            height = swap;
        }
        bounds.__nd4fe012e34da90638e4e5613(width, height);
        return bounds.__nbc987b8a2ef6c371173c3c4c(x, y);
    }

    /// <summary>
    /// Resets info, then returns null when the point misses the requested handle. On a hit it
    /// records offsets in info and returns either a fresh 녕 for an area whose size is zero or less,
    /// or the entry the grid reports for the index taken from Area.
    /// </summary>
    internal async Task<녕> GetHeaderResizeInfoAsync(ᡐ scope, int x, int y, bool rows, 榪 info)
    {
        // These defaults are what the caller sees in info whenever the method returns null.
        info.eqm(-1);
        info.eqm(false);
        녕 result = null;
        // info doubles as the scaler, so the hit margins follow info's own ecl and eca scaling.
        if (!this.HitTestHeaderHandle(x, y, rows, (攥)info))
        {
            return result;
        }
        int index;
        int size;
        // For rows eqh is zero and eqi holds the metrics value for y minus y; the column branch
        // mirrors this, setting eqh from x and eqi to zero.
        if (rows)
        {
            index = this.Area.__n3dbd8a0ced0f8fcadc81d608();
            size = this.AreaBounds.__na51d692a2a39900fb89d01f7();
            info.eqm(this.AreaBounds.__nd4fe012e34da90638e4e5613());
            info.eqh = 0;
            info.eqi = (this.Metrics.__n3acd49dc108b274cd968b1cf(y) - y);
        }
        else
        {
            index = this.Area.ⶒ();
            size = this.AreaBounds.__nc2d5df78c1455fd4954029ed();
            info.eqm(this.AreaBounds.__n21c46a61a5a1bff62d72788a());
            info.eqh = (this.Metrics.__na51d692a2a39900fb89d01f7(x) - x);
            info.eqi = 0;
        }
        // A size of zero or less skips both the scope and the grid lookup: the returned 녕 is set
        // from (index, 0) and info.eqm(true) is recorded.
        if (size <= 0)
        {
            result = new 녕();
            result.__nd3d5aef8d9089b9a45e08a37(index, 0);
            info.eqm(true);
            return result;
        }
        // Enters the scope in Auto mode before touching the view; the finally block pairs it with
        // 尛, so the scope is left even if the grid lookup throws.
        await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(scope, scope.寂(ᡐ.__nd4fe012e34da90638e4e5613.Auto));
        // eyp and eyq bracket the grid query; eyq runs in the finally block before the scope is
        // left, keeping the two pairs nested.
        this.View.eyp();
        try
        {
            if (!rows)
            {
                result = this.Grid.__n26105a95c99d4febb64daa02().__nd3d5aef8d9089b9a45e08a37(index);
            }
            else
            {
                result = this.Grid.ㆾ().__nd3d5aef8d9089b9a45e08a37(index);
            }
        }
        finally
        {
            this.View.eyq();
            await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(scope, scope.尛());
        }
        return result;
    }

    /// <summary>
    /// The layout is rebuilt first, so what is drawn and what later hit tests see come from this
    /// call's layout.
    /// </summary>
    internal void Draw(議 canvas)
    {
        this.UpdateLayout(canvas);
        if (this.HasStartGripper)
        {
            翷 fill = canvas.ῶ(薇.SelectionGripper);
            Stroke pen = canvas.__nc9f6b6a204f9322f702088b6(蔮.SelectionGripper);
            canvas.詥(fill, pen, this.StartGripper);
        }
        if (this.HasEndGripper)
        {
            翷 fill = canvas.ῶ(薇.SelectionGripper);
            Stroke pen = canvas.__nc9f6b6a204f9322f702088b6(蔮.SelectionGripper);
            canvas.詥(fill, pen, this.EndGripper);
        }
        if (this.HasColumnHandle)
        {
            Stroke pen = canvas.__nc9f6b6a204f9322f702088b6(蔮.HeaderResizeHandle);
            鄀 bounds = this.ColumnHandle;
            // Only the vertical view origin is subtracted from the column handle, and only the
            // horizontal origin from the row handle below; the grippers are drawn with no origin
            // shift.
            bounds.__nd3d5aef8d9089b9a45e08a37(0, -this.OriginY);
            int x1 = bounds.__nc7445d8d9791d5c6b618d16d();
            int x2 = bounds.__n21c46a61a5a1bff62d72788a();
            int y1 = bounds.__nb1fc52e581a17bb45e0b942f();
            int y2 = bounds.__nd4fe012e34da90638e4e5613();
            // Passes the column handle's two side edges, each spanning y1 to y2, to 銽 with the
            // HeaderResizeHandle pen; nothing is passed for the area between them.
            canvas.銽(pen, x1, y1, x1, y2);
            canvas.銽(pen, x2, y1, x2, y2);
        }
        if (this.HasRowHandle)
        {
            Stroke pen = canvas.__nc9f6b6a204f9322f702088b6(蔮.HeaderResizeHandle);
            鄀 bounds = this.RowHandle;
            bounds.__nd3d5aef8d9089b9a45e08a37(-this.OriginX, 0);
            int x1 = bounds.__nc7445d8d9791d5c6b618d16d();
            int x2 = bounds.__n21c46a61a5a1bff62d72788a();
            int y1 = bounds.__nb1fc52e581a17bb45e0b942f();
            int y2 = bounds.__nd4fe012e34da90638e4e5613();
            // Row counterpart: the top and bottom edges, each spanning x1 to x2.
            canvas.銽(pen, x1, y1, x2, y1);
            canvas.銽(pen, x1, y2, x2, y2);
        }
    }

    /// <summary>
    /// Gives all four rectangles the same 鄀.__n3acd49dc108b274cd968b1cf value, so nothing from a
    /// previous layout survives when UpdateLayout returns early.
    /// </summary>
    private void ResetGrippers()
    {
        鄀 empty = 鄀.__n3acd49dc108b274cd968b1cf;
        this.ColumnHandle = empty;
        this.RowHandle = empty;
        this.EndGripper = empty;
        this.StartGripper = empty;
    }

    /// <summary>
    /// Each Has* property negates __nd3d5aef8d9089b9a45e08a37() on its stored rectangle, the same
    /// test HitTestHeaderHandle uses to reject a handle.
    /// </summary>
    private bool HasRowHandle
    {
        get { return !this.RowHandle.__nd3d5aef8d9089b9a45e08a37(); }
    }

    private bool HasColumnHandle
    {
        get { return !this.ColumnHandle.__nd3d5aef8d9089b9a45e08a37(); }
    }

    private bool HasStartGripper
    {
        get { return !this.StartGripper.__nd3d5aef8d9089b9a45e08a37(); }
    }

    private bool HasEndGripper
    {
        get { return !this.EndGripper.__nd3d5aef8d9089b9a45e08a37(); }
    }

    private 귛 HeaderLayout
    {
        get { return this.Owner.fmd(); }
    }

    private int OriginX
    {
        get { return this.View.㲅(); }
    }

    private int OriginY
    {
        get { return this.View.㰬(); }
    }

    private 毀 View
    {
        get { return this.Owner.fme(); }
    }

    private 鄀 AreaBounds
    {
        get { return this.areaBounds; }
        set { this.areaBounds = value; }
    }

    private 鄀 StartGripper
    {
        get { return this.startGripper; }
        set { this.startGripper = value; }
    }

    private 鄀 EndGripper
    {
        get { return this.endGripper; }
        set { this.endGripper = value; }
    }

    private 鄀 RowHandle
    {
        get { return this.rowHandle; }
        set { this.rowHandle = value; }
    }

    private 鄀 ColumnHandle
    {
        get { return this.columnHandle; }
        set { this.columnHandle = value; }
    }

    private SheetGrid Grid
    {
        get { return this.Owner.fmf(); }
    }

    private 낣 Metrics
    {
        get { return this.View.ㄌ(); }
    }

    private 港 Owner
    {
        get { return this.fvu; }
    }

    private 廣 Host
    {
        get { return this.Owner.fmg(); }
    }

    private 㛵 Selection
    {
        get { return this.WorksheetView.aez(); }
    }

    private 牛 WorksheetView
    {
        get { return this.Owner.fmh(); }
    }

    /// <summary>
    /// Recomputes every gripper and handle rectangle from the current selection. Each early return
    /// leaves the rectangles as ResetGrippers set them, so on a non-touch host, or when the area
    /// count is not 1, nothing is drawn or hit.
    /// </summary>
    private void UpdateLayout(議 canvas)
    {
        this.ResetGrippers();
        if (this.Host.剬() != 㷜.Touch)
        {
            return;
        }
        牛 view = this.WorksheetView;
        놮 areas = view.㯓().__nbc987b8a2ef6c371173c3c4c();
        // When this count is not 1, Area, AreaBounds and the Entire* flags keep their values from
        // the last layout that got this far.
        if (areas.__nd4fe012e34da90638e4e5613() == 1)
        {
            this.Area = areas.__n21c46a61a5a1bff62d72788a();
            // Area is assigned before this test, so when Selection rejects it Area already holds
            // the new area while AreaBounds and the Entire* flags keep their old values.
            if (!this.Selection.__nd3d5aef8d9089b9a45e08a37(this.Area))
            {
                this.AreaBounds = this.Owner.fmh(this.Area, true);
                if (!this.AreaBounds.__nd3d5aef8d9089b9a45e08a37())
                {
                    詥 scale =
                            canvas.__n31bf2dd0fe11c38dfb1669b9();
                    SheetGrid grid =
                            this.Grid;
                    귛 headers =
                            this.HeaderLayout;
                    int originX =
                            this.OriginX;
                    int originY =
                            this.OriginY;
                    int areaX =
                            this.AreaBounds.__n21c46a61a5a1bff62d72788a();
                    int areaY =
                            this.AreaBounds.__nd4fe012e34da90638e4e5613();
                    // Gripper squares are 2*radius on a side, radius being half of the scaled 210:
                    // if scaling returns 60, radius is 30 and a gripper centred at (100, 40) spans
                    // (70, 10) to (130, 70).
                    int radius =
                            scale.__na51d692a2a39900fb89d01f7(210) / 2;
                    this.EntireRows = this.Selection.__nd4fe012e34da90638e4e5613(this.Area);
                    this.EntireColumns = this.Selection.__nbc987b8a2ef6c371173c3c4c(this.Area);
                    // Pane centre in metrics terms, used instead of an area edge on any axis the
                    // selection spans entirely.
                    int centerX =
                            this.Metrics.__n21c46a61a5a1bff62d72788a(((PaneViewBase)view).ㅥ() + ((PaneViewBase)view).コ() / 2);
                    int centerY =
                            this.Metrics.__nbc987b8a2ef6c371173c3c4c(((PaneViewBase)view).ㄌ() + ((PaneViewBase)view).ず() / 2);
                    // For whole-row selections the start gripper sits at the pane's horizontal
                    // centre, for whole-column selections at its vertical centre, and otherwise at
                    // the AreaBounds corner.
                    int x =
                            this.EntireRows ? centerX : areaX;
                    int y =
                            this.EntireColumns ? centerY : areaY;
                    // The gripper is created only when grid accepts the point after the view
                    // origin is added back; otherwise StartGripper stays unset.
                    if (grid.__n21c46a61a5a1bff62d72788a(x + originX, y + originY))
                    {
                        int x1 =
                                x - radius;
                        int y1 =
                                y - radius;
                        int x2 =
                                x + radius;
                        int y2 =
                                y + radius;
                        this.StartGripper = 鄀.__nd3d5aef8d9089b9a45e08a37(x1, y1, x2, y2);
                    }
                    x = (this.EntireRows ? centerX : ((dynamic)this.AreaBounds).__n3acd49dc108b274cd968b1cf());
                    y = (this.EntireColumns ? centerY : this.AreaBounds.__nbc987b8a2ef6c371173c3c4c());
                    if (grid.__n21c46a61a5a1bff62d72788a(x + originX, y + originY))
                    {
                        // For an area that is neither whole rows nor whole columns, when the
                        // headers flag is set and both of Area's compared values are at or below
                        // the grid's, the end gripper stays unset even though its point passed the
                        // grid test.
                        bool hideEndGripper =
                                !this.EntireRows && !this.EntireColumns && headers.__na51d692a2a39900fb89d01f7()
                                && this.Area.__n9139585261fde91a8abefa0e() <= grid.ず()
                                && this.Area.__n9585c29cb665133719204cff() <= grid.__nddb00664ff8c7c4d4cb34d6e();
                        if (!hideEndGripper)
                        {
                            int x1 =
                                    x - radius;
                            int y1 =
                                    y - radius;
                            int x2 =
                                    x + radius;
                            int y2 =
                                    y + radius;
                            this.EndGripper = 鄀.__nd3d5aef8d9089b9a45e08a37(x1, y1, x2, y2);
                        }
                    }
                    // The column handle needs whole columns, the headers flag and areaX at or
                    // below grid.㞧(); the row handle has the mirror conditions.
                    bool
                            showColumnHandle = this.EntireColumns && headers.__nb41abe4c845720c436dd2e2b() && areaX <= grid.㞧();
                    bool
                            showRowHandle = this.EntireRows && headers.ⲇ() && areaY <= grid.㠀();
                    if (showColumnHandle || showRowHandle)
                    {
                        // All three sizes are scaled: thickness across the handle, length along
                        // it, and margin from the area edge and header ends.
                        int thickness =
                                scale.__nc2d5df78c1455fd4954029ed(45);
                        int length =
                                scale.__na51d692a2a39900fb89d01f7(270);
                        int margin =
                                scale.__na51d692a2a39900fb89d01f7(30);
                        if (showColumnHandle)
                        {
                            int headerTop =
                                    headers.__nddb00664ff8c7c4d4cb34d6e();
                            int headerBottom =
                                    headers.ず();
                            // Inset centres a handle of the scaled length within the header's
                            // extent but never falls below margin: extent 100, length 60, margin 8
                            // gives max(20, 8) = 20; extent 50 gives max(-5, 8) = 8.
                            int inset =
                                    Math.Max((headers.__nc4a40ea8fe35627476f7f8cb() - length) / 2, margin);
                            // The handle starts margin past areaX and is thickness wide, spanning
                            // the header from top plus inset to bottom minus inset.
                            int x1 =
                                    areaX + margin;
                            int y1 =
                                    headerTop + inset;
                            int x2 =
                                    x1 + thickness;
                            int y2 =
                                    headerBottom - inset;
                            this.ColumnHandle = 鄀.__nd3d5aef8d9089b9a45e08a37(x1, y1, x2, y2);
                        }
                        if (showRowHandle)
                        {
                            int headerLeft =
                                    headers.__nbc0b6466571a030ee443aeda();
                            int headerRight =
                                    headers.Ⳡ();
                            // Same inset rule for the row handle, with headers.Ⱞ() as the extent.
                            int inset =
                                    Math.Max((headers.Ⱞ() - length) / 2, margin);
                            int x1 =
                                    headerLeft + inset;
                            int y1 =
                                    areaY + margin;
                            int x2 =
                                    headerRight - inset;
                            int y2 =
                                    y1 + thickness;
                            this.RowHandle = 鄀.__nd3d5aef8d9089b9a45e08a37(x1, y1, x2, y2);
                        }
                    }
                }
            }
        }
    }
}}
