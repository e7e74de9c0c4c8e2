/*
 * Tracks which shapes on a panel are selected and routes mouse input to one of five handlers that
 * the constructor builds through the abstract factory methods. Selecting works in two steps:
 * selectShapeAsync changes the working shape selection and records a mode and flags, then
 * commitSelectionAsync compares that selection with the panel's range, pushes it through the
 * controller and clears the mode. Moving shapes goes through beginMove, then any number of
 * moveShapes calls, then endMoveAsync, which share savedPositions and movedRange. The explicit 墡
 * members forward to these methods or straight to the panel.
 */
using ShapeMouseHandler = SpreadsheetGear.Windows.Shapes.ShapeMouseHandler;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;

internal abstract partial class SelectionController : 墡
{
    /// <summary>
    /// Provides the application, the controller, and the object whose Ⳡ() result decides whether
    /// syncShapeSelection does anything.
    /// </summary>
    private readonly 澓 owner;
    /// <summary>
    /// Last fallback of resolveToolbarAsync when neither the item nor the selected shape yields a
    /// chart toolbar.
    /// </summary>
    private 忮 defaultToolbar;
    /// <summary>
    /// Each handler is created once in the constructor and never replaced; resolveHandlerAsync
    /// picks among them, so a handler returned earlier stays the same object.
    /// </summary>
    private 攥 baseHandler;
    private 攥 chartHandler;
    /// <summary>
    /// Tried before trailingHandler when the area's Ⳡ() is true, so it wins if both accept the
    /// area.
    /// </summary>
    private 攥 leadingHandler;
    private 攥 shapeHandler;
    private 攥 trailingHandler;
    /// <summary>
    /// Working selection that selectShapeAsync edits; getShapeSelection re-syncs it from the panel
    /// first, while peekShapeSelection and setShapeSelection do not.
    /// </summary>
    private 馱 shapeSelection;
    /// <summary>
    /// Any value other than None makes isSelecting true, which keeps syncShapeSelection from
    /// overwriting an unfinished selection with the panel's range.
    /// </summary>
    private 䪹 selectMode;
    private 䩠 selectFlags;
    /// <summary>
    /// Captured once by beginMove and passed unchanged to every moveShapes call, so each step
    /// starts from the same snapshot rather than from the previous step's result.
    /// </summary>
    private List<驣> savedPositions;
    /// <summary>
    /// Set only when a move step succeeds, so it stays null in endMoveAsync if nothing moved.
    /// </summary>
    private IShapeRange movedRange;

    /// <summary>
    /// Called from the base constructor, so an override runs after derived field initializers but
    /// before the derived constructor body.
    /// </summary>
    internal abstract 忮 createDefaultToolbar();
    internal abstract 攥 createHandler(䨇 kind);

    /// <summary>
    /// fmi is assigned before the factory calls, so an override that reaches getPanel already gets
    /// the panel.
    /// </summary>
    internal SelectionController(澓 owner, 屴 panel) {
        this.owner = owner;
        fmi = panel;
        defaultToolbar = createDefaultToolbar();
        baseHandler = createHandler(䨇.Base);
        chartHandler = createHandler(䨇.Chart);
        leadingHandler = createHandler(䨇.Leading);
        shapeHandler = createHandler(䨇.Shape);
        trailingHandler = createHandler(䨇.Trailing);
        shapeSelection = new 馱();
        selectMode = 䪹.None;
        selectFlags = 䩠.None;
    }
    /// <summary>
    /// Builds fmk with ꅊ() on first use and returns the same object afterwards; hassel checks for
    /// it without creating it.
    /// </summary>
    internal 㚏 getSelection() {
        if (fmk == null) {
            fmk = ꅊ();
        }
        return fmk;
    }
    internal 馱 getShapeSelection() {
        syncShapeSelection();
        return shapeSelection;
    }
    internal CommandManager getCommands() {
        return getApplication().㙃();
    }
    internal 劸 getErrorHandler() {
        return getApplication().fzk();
    }
    internal bool hassel() {
        return fmk != null;
    }
    internal bool isRevealRequested() {
        return (selectFlags & 䩠.Reveal) != 0;
    }
    internal bool isRefreshDeferred() {
        return (selectFlags & 䩠.DeferRefresh) != 0;
    }
    /// <summary>
    /// The hassel test comes first so that asking isSelecting never creates the selection object.
    /// </summary>
    internal bool isSelecting() {
        return selectMode != 䪹.None || this.hassel() && this.getSelection().zw();
    }
    internal 憫 getView() {
        return getController().埼();
    }
    internal MouseTracker getWorkbook() {
        return getController().塕();
    }
    internal 攥 getBaseHandler() {
        return baseHandler;
    }
    internal 枔 getChartHandler() {
        return chartHandler as 枔;
    }
    internal ShapeMouseHandler getShapeHandler() {
        return (ShapeMouseHandler)shapeHandler;
    }
    internal 骼.__nd3d5aef8d9089b9a45e08a37 getCurrentItem() {
        return fmr;
    }
    internal string getText() {
        // An existing selection whose zv() is true hides the shape text and yields an empty
        // string.
        if (this.hassel() && this.getSelection().zv()) {
            return "";
        }
        return this.getShapeSelection().__nc2d5df78c1455fd4954029ed();
    }
    internal string getFormatText() {
        if (this.hassel() && this.getSelection().zv()) {
            // Passes a null session to aad; when no shape comes back it falls through to the shape
            // selection's text.
            Ꚏ shape = this.getSelection().aad((ᡐ)null);
            if (shape != null) {
                return 퍧.__nd3d5aef8d9089b9a45e08a37(shape.__n21c46a61a5a1bff62d72788a());
            }
        }
        return this.getShapeSelection().__na51d692a2a39900fb89d01f7();
    }
    internal 馱 peekShapeSelection() {
        return shapeSelection;
    }
    internal void setShapeSelection(馱 selection) {
        shapeSelection = selection;
    }
    internal 屴 getPanel() {
        return fmi;
    }
    internal IShapes getShapes() {
        return getPanel().__nc2d5df78c1455fd4954029ed();
    }
    internal ᥛ.ShapeImpl.__nd4fe012e34da90638e4e5613 getShapeCollection() {
        return getShapes() as ᥛ.ShapeImpl.__nd4fe012e34da90638e4e5613;
    }
    internal IShapeRange getSelectedRange() {
        return getPanel().__nb1fc52e581a17bb45e0b942f();
    }
    internal 澓 getOwner() {
        return owner;
    }
    internal 爂 getApplication() {
        return getOwner().Ⱞ();
    }
    internal 廣 getController() {
        return getOwner().fsc();
    }
    /// <summary>
    /// Does nothing unless the owner's Ⳡ() check passes. Outside a selection it clears the working
    /// selection and refills it from the panel's selected range, or leaves it empty when that range
    /// is null; the final call runs whether or not a selection is in progress.
    /// </summary>
    internal void syncShapeSelection() {
        if (getOwner().Ⳡ().__n8ef59e451053c3625cb5d1c4()) {
            if (!isSelecting()) {
                shapeSelection.__nd3d5aef8d9089b9a45e08a37(false);
                IShapeRange sr = getSelectedRange();
                if (sr != null) {
                    shapeSelection.__nd3d5aef8d9089b9a45e08a37(sr);
                }
            }
            getOwner().Ⳡ().__nd4fe012e34da90638e4e5613(__ne2c4a7e98e584d0e1f7442a7.Shapes);
        }
    }
    internal async Task<Tuple<骼, 毀>> findItemAsync(ᡐ session, IShape shape, bool exact) {
        // The scope from ꌇ() is disposed only after the awaited lookup finishes, so it covers the
        // whole search.
        using (議 scope = getOwner().ꌇ()) {
            return await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<Tuple<骼, 毀>>(session, getPanel().__n3acd49dc108b274cd968b1cf(session, scope, shape, exact));
        }
    }
    internal void resetMode() {
        selectMode = 䪹.None;
        selectFlags = 䩠.None;
    }
    /// <summary>
    /// Reads both corners from the item, lets the panel adjust each row and column pair by
    /// reference with the same offset, and writes the adjusted values back. The column setter goes
    /// through dynamic, so it binds at run time.
    /// </summary>
    internal void getItemBounds(int offset, 骼 item, out 鄀 topLeft, out 鄀 bottomRight) {
        topLeft = item.__ne2c4a7e98e584d0e1f7442a7();
        bottomRight = item.Ⱞ().__nd3d5aef8d9089b9a45e08a37(膴.First);
        int r = topLeft.__nc7445d8d9791d5c6b618d16d();
        int c = topLeft.__nb1fc52e581a17bb45e0b942f();
        getPanel().__n3acd49dc108b274cd968b1cf(item, offset, ref r, ref c);
        topLeft.__na51d692a2a39900fb89d01f7(r);
        ((dynamic)topLeft).__n3acd49dc108b274cd968b1cf(c);
        r = bottomRight.__nc7445d8d9791d5c6b618d16d();
        c = bottomRight.__nb1fc52e581a17bb45e0b942f();
        getPanel().__n3acd49dc108b274cd968b1cf(item, offset, ref r, ref c);
        bottomRight.__na51d692a2a39900fb89d01f7(r);
        ((dynamic)bottomRight).__n3acd49dc108b274cd968b1cf(c);
    }

    internal 詥 getViewport() {
        return getPanel().__na51d692a2a39900fb89d01f7();
    }
    internal void clearPanelSelection() {
        getPanel().__nc7445d8d9791d5c6b618d16d();
    }
    /// <summary>
    /// Returns null unless the shape selection's __n31bf2dd0fe11c38dfb1669b9() is true. It then
    /// tries, in order, a toolbar for the item's chart, a toolbar for the single selected chart
    /// shape, and finally defaultToolbar.
    /// </summary>
    internal async Task<忮> resolveToolbarAsync(ᡐ session, 骼.__nd3d5aef8d9089b9a45e08a37 item) {
        if (this.getShapeSelection().__n31bf2dd0fe11c38dfb1669b9()) {
            鳒 chart;
            雩 chartItem;
            if (tryGetChartParts(item.__nbcf23ff3fc4f10c0ccc7715e(), out chart, out chartItem)) {
                忮 toolbar = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<忮>(session, this.getSelection().aad(session, chart, ((骼)chartItem).Ⳡ()));
                if (toolbar != null) {
                    return toolbar;
                }
            }
            雩 found = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<雩>(session, this.findSelectedChartAsync(session));
            if (found != null) {
                return this.getSelection().aad(((骼)found).Ⳡ());
            }
            return this.defaultToolbar;
        }
        return null;
    }
    internal async Task<攥> resolveHandlerAsync(ᡐ session, 骼.__nd3d5aef8d9089b9a45e08a37 item, 㰟 area) {
        // The item is stored before any test, so getCurrentItem reflects it even when no handler
        // is returned.
        fmr = item;
        // When the area's Ⳡ() is true, only the leading and trailing handlers are asked, and chart
        // or shape hits are never checked.
        if (area.Ⳡ()) {
            if (await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, this.leadingHandler.兔(session, area))) {
                return this.leadingHandler;
            }
            if (await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, this.trailingHandler.兔(session, area))) {
                return this.trailingHandler;
            }
            return null;
        }
        // Charts are hit-tested before plain shapes, so a point over both is given to the chart
        // path; a chart-specific handler from the selection wins over chartHandler.
        Tuple<bool, 骼> tuple = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<Tuple<bool, 骼>>(session, this.getChartHandler().ehf(session, area));
        if (tuple.Item1) {
            鳒 chart;
            雩 chartItem;
            if (tryGetChartParts(tuple.Item2, out chart, out chartItem)) {
                攥 c = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(session, this.getSelection().aad(session, chart, ((骼)chartItem).Ⳡ(), getChartHandler().ehd()));
                if (c != null)
                {
                    return c;
                }
            }
            return this.chartHandler;
        }
        tuple = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<Tuple<bool, 骼>>(session, getShapeHandler().eem(session, area));
        // Nothing under the area: no handler is returned.
        if (!tuple.Item1) {
            return null;
        }
        骼 res = tuple.Item2;
        // When eej() is true only the chart parts of the hit item are tried; otherwise a hit 雩 is
        // passed with both of its offset-like values negated.
        if (getShapeHandler().eej()) {
            鳒 result;
            雩 powAdd;
            if (tryGetChartParts(tuple.Item2, out result, out powAdd)) {
                攥 c = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(session, this.getSelection().aad(session, result, ((骼)powAdd).Ⳡ(), res));
                if (c != null)
                {
                    return c;
                }
            }
        }
        else if (res is 雩 powAdd)
        {
            攥 c = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(session, this.getSelection().aad(session, powAdd.__nbc987b8a2ef6c371173c3c4c(), ((骼)powAdd).Ⳡ(), area, -((骼)powAdd).__n03bc9369f9184ab0da6a86e4(), -((骼)powAdd).__nd7c2d6609dfc1f24263e80b6()));
            if (c != null)
            {
                return c;
            }
        }
        return this.shapeHandler;
    }

    internal bool containsShape(IShape shape)
    {
        return this.getShapeSelection().__nd4fe012e34da90638e4e5613(shape);
    }

    /// <summary>
    /// A null range makes one call with a null shape and full refresh. For a range of three with
    /// Single mode the calls are: first Single, no flags, no refresh; second Add, no flags, no
    /// refresh; third Add, Reveal, full refresh. The commit runs even for an empty range, where it
    /// returns false unless a selection is already active.
    /// </summary>
    internal async Task selectShapesAsync(ᡐ session, IShapeRange shapes, 䪹 mode) {
        if (shapes == null) {
            await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, selectShapeAsync(session, null, mode, 䩠.None, __nd7c2d6609dfc1f24263e80b6.All));
        } else {
            bool single = mode == 䪹.Single;
            int count = shapes.Count;
            for (int i = 0; i < count; i++) {
                IShape shape = shapes[i];
                // After the first shape, Single becomes Add, so later shapes join the selection
                // instead of replacing it.
                if (single && i > 0) {
                    mode = 䪹.Add;
                }
                bool last = i == count - 1;
                䩠 flags = last ? 䩠.Reveal : 䩠.None;
                __nd7c2d6609dfc1f24263e80b6 refresh = last ? __nd7c2d6609dfc1f24263e80b6.All : __nd7c2d6609dfc1f24263e80b6.None;
                await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, selectShapeAsync(session, shape, mode, flags, refresh));
            }
        }
        await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, commitSelectionAsync(session));
    }

    internal async Task<bool> selectShapeAsync(ᡐ session, IShape shape, 䪹 mode, 䩠 flags, __nd7c2d6609dfc1f24263e80b6 refresh) {
        // A chart whose ProtectSelection is set, or a shape whose info reports 㫈(), is forced into
        // Locked mode whatever the caller asked for.
        if (shape != null) {
            if (shape.HasChart && shape.Chart.ProtectSelection) {
                mode = 䪹.Locked;
            } else {
                발 info = (shape as ᥛ.ShapeImpl).㒆();
                if (info != null && info.㫈()) {
                    mode = 䪹.Locked;
                }
            }
        }
        // Mode and flags are stored before the switch because isRevealRequested and
        // isRefreshDeferred read them below.
        selectMode = mode;
        selectFlags = flags;
        bool changed;
        switch (mode) {
        // Add always counts as a change; the other cases report whatever the selection returns.
        // The default case covers Single and any mode not listed.
        case 䪹.Add:
            getShapeSelection().__nbc987b8a2ef6c371173c3c4c(shape);
            changed = true;
            break;
        case 䪹.Locked:
            changed = getShapeSelection().__nbc987b8a2ef6c371173c3c4c(shape, true);
            break;
        case 䪹.All:
            changed = getShapeSelection().__nd3d5aef8d9089b9a45e08a37(true);
            break;
        default:
            changed = getShapeSelection().__nd3d5aef8d9089b9a45e08a37(shape, true);
            break;
        }
        // Reveal needs an actual change and a real shape; the refresh runs on any change unless it
        // is deferred to the commit.
        if (changed && shape != null && isRevealRequested()) {
            await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, getPanel().__n3acd49dc108b274cd968b1cf(session, shape));
        }
        if (changed && !isRefreshDeferred()) {
            await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, getPanel().__n3acd49dc108b274cd968b1cf(session, refresh));
        }
        return changed;
    }

    /// <summary>
    /// Returns false when no selection is in progress and true otherwise, whether the controller
    /// accepts or rejects the new selection.
    /// </summary>
    internal async Task<bool> commitSelectionAsync(ᡐ session) {
        if (!isSelecting()) {
            return false;
        }
        // Read before resetMode, which clears the flag the deferred refresh depends on.
        bool deferred = isRefreshDeferred();
        resetMode();
        IShapeRange current = getSelectedRange();
        IShapeRange selected = getSelectedShapes();
        // When the panel already holds the same range, nothing is pushed and no event is raised.
        if (!韴.__nd3d5aef8d9089b9a45e08a37(current, selected)) {
            if (await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, getController().㠀(session, selected))) {
                ((コ)getController()).㠀(㖑.Suspended);
                getPanel().__na51d692a2a39900fb89d01f7(selected);
                ((コ)getController()).㠀(㖑.Normal);
                await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, ((コ)getController()).㠀(session, 㔸.SelectionChanged));
            } else {
                await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, ((コ)getController()).㠀(session, 㔸.SelectionRejected));
            }
        }
        // Completes a refresh postponed by DeferRefresh, such as the select-all in the explicit 墡
        // member below.
        if (deferred) {
            await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, getPanel().__n3acd49dc108b274cd968b1cf(session, __nd7c2d6609dfc1f24263e80b6.All));
        }
        return true;
    }

    /// <summary>
    /// False when no move is active or when the number of saved positions differs from the current
    /// selection count.
    /// </summary>
    internal bool hasSavedPositions() {
        return savedPositions != null && savedPositions.Count == this.getShapeSelection().__n9139585261fde91a8abefa0e();
    }

    internal bool isPanelSelected() {
        return this.getShapeSelection().__nd3d5aef8d9089b9a45e08a37((__nc4a40ea8fe35627476f7f8cb)getPanel());
    }

    internal async Task cancelSelectionAsync(ᡐ session) {
        // Acts only during a selection and only when the panel's test with a null area succeeds;
        // the exclusive hold is released in finally even if the reset or refresh throws.
        if (isSelecting() && getPanel().__na51d692a2a39900fb89d01f7((㰟)null)) {
            await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, session.寂(ᡐ.__nd4fe012e34da90638e4e5613.Exclusive));
            try {
                resetMode();
                getOwner().Ⳡ().__nd3d5aef8d9089b9a45e08a37(__ne2c4a7e98e584d0e1f7442a7.Shapes);
                await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, getPanel().__n3acd49dc108b274cd968b1cf(session, __nd7c2d6609dfc1f24263e80b6.All));
            } finally {
                await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, session.尛());
            }
        }
    }

    /// <summary>
    /// Snapshots the selected shapes' positions for the whole move and clears any range left from
    /// an earlier move.
    /// </summary>
    internal void beginMove() {
        IShapeRange shapes = getSelectedShapes();
        savedPositions = getPanel().__n3acd49dc108b274cd968b1cf(shapes);
        movedRange = null;
        getShapeCollection().__nc2d5df78c1455fd4954029ed();
    }

    internal void moveShapes(int left, int top, int width, int height, 錖 mode) {
        IShapeRange shapes = getSelectedShapes();
        // The panel gets the original snapshot plus the new rectangle; only when it reports a
        // change are the range recorded and the controller told to redo layout.
        if (getPanel().__n3acd49dc108b274cd968b1cf(shapes, savedPositions, left, top, width, height, mode)) {
            movedRange = shapes;
            getController().㠀(鄀.__n3acd49dc108b274cd968b1cf, 䚍.Moved, __nd7c2d6609dfc1f24263e80b6.Layout);
        }
    }

    /// <summary>
    /// Holds the session exclusively while handing movedRange to the shape collection. The as-casts
    /// give null when nothing moved or the range is of another type. Move state is cleared in
    /// finally, so a failed call still ends the move.
    /// </summary>
    internal async Task endMoveAsync(ᡐ session) {
        await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, session.寂(ᡐ.__nd4fe012e34da90638e4e5613.Exclusive));
        try {
            ᥛ.ShapeImpl.__nd4fe012e34da90638e4e5613 shapes = getShapeCollection();
            if (shapes != null) {
                shapes.__nd3d5aef8d9089b9a45e08a37((__nc9f6b6a204f9322f702088b6)(movedRange as __n1df259ec4faa8152dc7a1df8));
            }
        } finally {
            savedPositions = null;
            movedRange = null;
            await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, session.尛());
        }
    }

    private async Task<雩> findSelectedChartAsync(ᡐ session) {
        馱 selection = getShapeSelection();
        // Only when the selection's __nc7445d8d9791d5c6b618d16d() is true; the shape it returns is
        // looked up non-exactly and kept only if its type is Chart.
        if (selection.__nc7445d8d9791d5c6b618d16d()) {
            IShape shape = selection.__n3dbd8a0ced0f8fcadc81d608();
            骼 item = (await findItemAsync(session, shape, false)).Item1;
            if (item != null && item.__n9139585261fde91a8abefa0e() == ShapeType.Chart) {
                return (雩)item;
            }
        }
        return null;
    }

    /// <summary>
    /// True only when the item exists, yields a 鳒 and that chart yields a 雩; on false both outputs
    /// may be null.
    /// </summary>
    private bool tryGetChartParts(骼 item, out 鳒 chart, out 雩 chartItem) {
        chart = item != null ? item.__nbc0b6466571a030ee443aeda() as 鳒 : null;
        chartItem = chart != null ? chart.ㆾ() as 雩 : null;
        return chart != null && chartItem != null;
    }

    /// <summary>
    /// An empty selection gives null rather than an empty range, which is what commitSelectionAsync
    /// compares with the panel's range.
    /// </summary>
    private IShapeRange getSelectedShapes() {
        List<IShape> shapes = this.getShapeSelection().__n3acd49dc108b274cd968b1cf();
        if (shapes.Count > 0) {
            return getShapes().GetShapeRange(shapes.ToArray());
        }
        return null;
    }

    Task 墡.__nc7445d8d9791d5c6b618d16d(ᡐ session) {
        return getPanel().__n3acd49dc108b274cd968b1cf(session);
    }
    Task<bool> 墡.__nf948e5fa7573f70eb0bf311f(ᡐ session) {
        // Selects everything with refresh deferred: the stored DeferRefresh flag skips the refresh
        // here, and commitSelectionAsync later sees it and refreshes everything.
        return selectShapeAsync(session, null, 䪹.All, 䩠.DeferRefresh, __nd7c2d6609dfc1f24263e80b6.None);
    }
    Task 墡.__n3dbd8a0ced0f8fcadc81d608(ᡐ session) {
        return __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, commitSelectionAsync(session));
    }
    Task 墡.__n31bf2dd0fe11c38dfb1669b9(ᡐ session) {
        return __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, cancelSelectionAsync(session));
    }
    /// <summary>
    /// In formatting mode it declines when the shape handler is not ready, the area reports byh()
    /// or byl(), the chart check fails or ProtectFormatting is set; otherwise it gives the handler
    /// to the base handler and returns that. Otherwise ProtectSelection declines, and some cases
    /// route to shapeHandler with the selection flagged false.
    /// </summary>
    async Task<Tuple<bool, 攥>> 墡.__nc7445d8d9791d5c6b618d16d(ᡐ session, 鳒 chart, 㰟 area, 攥 handler, bool formatting) {
        bool shapeHandlerReady = shapeHandler.ecg();
        bool first = area.byh();
        bool second = area.byl();
        if (formatting) {
            if (!shapeHandlerReady || first || second || !chart.__n3dbd8a0ced0f8fcadc81d608().__nc2d5df78c1455fd4954029ed() || chart.__n7f1d77d5e38baf25638efc9d().ProtectFormatting) {
                return new Tuple<bool, 攥>(false, null);
            }
            getBaseHandler().eca(handler);
            return new Tuple<bool, 攥>(true, getBaseHandler());
        }
        if (chart.__n7f1d77d5e38baf25638efc9d().ProtectSelection) {
            return new Tuple<bool, 攥>(false, null);
        }
        雩 chartItem = chart.ㆾ() as 雩;
        馱 selection = getShapeSelection();
        bool hasShapes = selection.__nc7445d8d9791d5c6b618d16d();
        if (((阷)chartItem).__nbc987b8a2ef6c371173c3c4c() && !hasShapes) {
            return new Tuple<bool, 攥>(true, shapeHandler);
        }
        if ((first || second) && !hasShapes) {
            selection.__nd4fe012e34da90638e4e5613(false);
            return new Tuple<bool, 攥>(true, shapeHandler);
        }
        // From here the result always carries a null handler; it is true when the chart item
        // handles the input itself or when the error handler's cwc() returns false.
        selection.__nd4fe012e34da90638e4e5613(true);
        bool handled = ((骼)chartItem).__n796d19cfee394d00c0e2d24e();
        if (!handled) {
            handled = !await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, getErrorHandler().cwc(session));
        }
        if (handled) {
            return new Tuple<bool, 攥>(true, null);
        }
        return new Tuple<bool, 攥>(false, null);
    }
    /// <summary>
    /// Returns null when no item exists at the index or the item is not a chart.
    /// </summary>
    鳒 墡.__nc7445d8d9791d5c6b618d16d(ᡐ session, int index) {
        骼 si = getPanel().__n3acd49dc108b274cd968b1cf(session, index);
        if (si != null && si.__n9139585261fde91a8abefa0e() == ShapeType.Chart) {
            return (si as 雩).__nbc987b8a2ef6c371173c3c4c();
        }
        return null;
    }
    IShapeRange 墡.__nf948e5fa7573f70eb0bf311f() {
        return getSelectedRange();
    }
    void 墡.__nc7445d8d9791d5c6b618d16d(IShapeRange range) {
        getPanel().__na51d692a2a39900fb89d01f7(range);
    }
    詥 墡.__nc7445d8d9791d5c6b618d16d() {
        return getViewport();
    }
    void 墡.__n31bf2dd0fe11c38dfb1669b9() {
        clearPanelSelection();
    }
    㰟 墡.__nc7445d8d9791d5c6b618d16d(㰟 area) {
        return getPanel().__n3acd49dc108b274cd968b1cf(area);
    }
    /// <summary>
    /// The panel call completes before the chart's shape is selected as a single shape with no
    /// reveal; because refresh is not deferred, the refresh call still runs, with None.
    /// </summary>
    async Task<bool> 墡.__nc7445d8d9791d5c6b618d16d(ᡐ session, 鳒 chart) {
        await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(session, getPanel().__n3acd49dc108b274cd968b1cf(session));
        return await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(session, selectShapeAsync(session, (IShape)chart.__n26105a95c99d4febb64daa02().ず(), 䪹.Single, 䩠.None, __nd7c2d6609dfc1f24263e80b6.None));
    }
    Task 墡.__nc7445d8d9791d5c6b618d16d(ᡐ session, __nd7c2d6609dfc1f24263e80b6 refresh) {
        return getPanel().__n3acd49dc108b274cd968b1cf(session, refresh);
    }
    bool 墡.__nf948e5fa7573f70eb0bf311f(㰟 area) {
        return getPanel().__na51d692a2a39900fb89d01f7(area);
    }
}
