/*
 * Hosts a chart sheet page inside a spreadsheet control. It lays the page out centered in the view
 * with a margin, scrolls it when it is larger than the view, and draws it through a lazily created
 * drawing object editor. Layout is recomputed only while the page frame is empty, so scroll,
 * resize and refresh paths clear the frame and queue a layout invalidation. Scroll state, zoom and
 * size-with-window values are kept between layouts so that a zoom or sizing change can reposition
 * the page. View changes and actions go to the chart page manager first and fall back to local
 * handling.
 */
using System;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Drawing;
using System.Threading.Tasks;
using SpreadsheetGear.Charts;

namespace SpreadsheetGear.Windows
{
  internal abstract class ChartControlBase : ViewerControl, IDisplayInfoProvider, IChartViewHost
  {
    #region Internal Interface

    internal ChartControlBase(SpreadsheetGear.Windows.Controls.SpreadsheetControl parentSpreadsheetControl) : base(parentSpreadsheetControl)
    {
      // The frame starts with empty bounds, which makes NeedsLayout true until the first
      // UpdateLayout.
      m_pageBackground = new PageBackground();
      m_pageFrame = new PageFrame();
      m_chartPageManager = CreateChartPageManager();
      m_viewAttributes = CreateViewAttributes();
      // A resize change is answered with these fixed attributes in UpdateViewAsync instead of
      // asking the page manager.
      m_resizeAttributes = new ResizeViewAttributes(base.GetWindow(), false);
    }

    /// <summary>
    /// Returns the chart page manager.
    /// </summary>
    internal ChartPageManager PageManager
    {
      get { return m_chartPageManager; }
    }

    internal override IWorksheetWindowInfo WorksheetWindowInfo
    {
      get { return TopWindowInfo; }
    }

    /// <summary>
    /// Returns true while the page rectangle has not been laid out.
    /// </summary>
    internal bool NeedsLayout
    {
      get { return PageRectangle.IsEmpty(); }
    }

    internal override bool HasEditorChanges
    {
      // Reading this creates the editor if it does not exist yet.
      get { return GetDrawingObjectEditor().GetState().HasChanges(); }
    }

    /// <summary>
    /// Returns the horizontal and vertical page scroll state.
    /// </summary>
    internal PageScrollState ScrollState
    {
      get { return m_pageScroll; }
    }

    internal override string ControlTypeName
    {
      get
      {
        return "SpreadsheetGear.Windows.ChartControlBase";
      }
    }

    internal override string StatusText
    {
      get
      {
        // A chart page selection or a shape selection takes priority; otherwise the name of the
        // selected chart element is shown, taken from the editor while an element is being edited.
        if(IsChartPageActive || HasShapeSelection)
          return ChartPage.GetSelectionText();

        ChartElement element;

        if(PageManager.IsEditingElement() && m_drawingObjectEditor != null)
          element = m_drawingObjectEditor.GetSelection().SelectedElement();
        else
          element = ChartSelection.SelectedElement();

        return ChartElementNames.GetName(element);
      }
    }

    /// <summary>
    /// Returns the current chart page.
    /// </summary>
    internal IChartPage ChartPage
    {
      get { return PageManager.ChartPage(); }
    }

    internal override void UpdateLayout(DrawContext context)
    {
      // Runs only after ResetPageFrame has emptied the bounds, so a plain redraw keeps the current
      // page position.
      if(NeedsLayout)
      {
        DisplayInfo display = context.GetCanvas().GetDisplayInfo();
        ChartImpl.PageSize size = ChartImpl.GetPageSize();

        // The page size is in points and is converted with the display's resolution.
        int pageWidth = display.PointsToPixelsX(size.Width());
        int pageHeight = display.PointsToPixelsY(size.Height());

        int viewWidth = ViewWidth, viewHeight = ViewHeight;
        // 480 twips is a third of an inch, which is 32 pixels at 96 dpi, left around every side of
        // the page.
        int marginX = display.TwipsToPixelsX(480);
        int marginY = display.TwipsToPixelsY(480);

        int tempWidth = pageWidth + marginX * 2;
        int tempHeight = pageHeight + marginY * 2;

        int offsetX = ViewLeft + marginX;

        // Example at 96 dpi: page 600 px wide gives tempWidth 664; in a 500 px view the maximum is
        // 164 and an undefined position starts at 82, the midpoint.
        if(tempWidth > viewWidth)
        {
          m_pageScroll.HorizontalMaximum = tempWidth - viewWidth;
          
          if(!m_pageScroll.HasHorizontalPosition)
            m_pageScroll.HorizontalPosition = m_pageScroll.HorizontalMaximum / 2;

          // After a zoom or size-with-window change the position is set to the margin, which puts
          // the page's left edge at the view's left edge (offsetX becomes ViewLeft).
          if(m_lastZoom != TopWindowInfo.Zoom || m_lastSizeWithWindow != TopWindowInfo.SizeWithWindow())
            m_pageScroll.HorizontalPosition = marginX;
          
          // The maximum can shrink between layouts, so an older position is clamped to it.
          m_pageScroll.HorizontalPosition = Math.Min(m_pageScroll.HorizontalPosition,
                                                     m_pageScroll.HorizontalMaximum);
          offsetX -= m_pageScroll.HorizontalPosition;
        }
        else
        {
          m_pageScroll.Reset(true, false);
          // When everything fits, scrolling is turned off and the page is centered: an 800 px view
          // with tempWidth 664 gives offsetX = ViewLeft + 32 + 68.
          offsetX += (viewWidth - tempWidth) / 2;
        }

        
        int offsetY = ViewTop + marginY;

        if(tempHeight > viewHeight)
        {
          m_pageScroll.VerticalMaximum = tempHeight - viewHeight;
          if(!m_pageScroll.HasVerticalPosition)
            m_pageScroll.VerticalPosition = m_pageScroll.VerticalMaximum / 2;

          // Same repositioning rule as the horizontal case; both axes compare against the values
          // saved below, so those must be updated only after both checks.
          if(m_lastZoom != TopWindowInfo.Zoom || m_lastSizeWithWindow != TopWindowInfo.SizeWithWindow())
            m_pageScroll.VerticalPosition = marginY;

          m_pageScroll.VerticalPosition = Math.Min(m_pageScroll.VerticalPosition,
                                                   m_pageScroll.VerticalMaximum);
          offsetY -= m_pageScroll.VerticalPosition;
        }
        else
        {
          m_pageScroll.Reset(false, true);
          offsetY += (viewHeight - tempHeight) / 2;
        }

        m_lastZoom = TopWindowInfo.Zoom;
        m_lastSizeWithWindow = TopWindowInfo.SizeWithWindow();
        
        int right = offsetX + pageWidth;
        int bottom = offsetY + pageHeight;

        RectangleI rectI = RectangleI.FromLTRB(offsetX,
                                               offsetY,
                                               right,
                                               bottom);
        m_pageFrame.Bounds = rectI;

        // The editor works in page coordinates and only needs the page's size, not its position in
        // the view.
        GetDrawingObjectEditor().SetPageSize(rectI.Width(), rectI.Height());
      }

      // Invalidation and the scroll bar post happen on every call, whether or not layout ran.
      PageManager.Invalidate();

      UpdateScrollBars();
    }

    /// <summary>
    /// Scrolls the page horizontally or vertically.  With PageScroll.Auto the amount is
    /// the new position, otherwise it is a number of small or large steps.
    /// </summary>
    internal bool ScrollPage(bool vertical, PageScroll direction, bool largeStep, int amount)
    {
      bool changed = false;      
      // The value is copied out of the struct; changes are written back through the properties
      // below.
      int current = vertical ? m_pageScroll.VerticalPosition : m_pageScroll.HorizontalPosition;	
      int currentMax = vertical ? m_pageScroll.VerticalMaximum : m_pageScroll.HorizontalMaximum;
      if(direction == PageScroll.Auto)
      {
        // Auto turns a target position into a signed distance: target 30 from current 100 becomes
        // Decrease by 70.
        if(amount < current)
        {
          direction = PageScroll.Decrease;
          amount = current - amount;
        }
        else
        {
          amount -= current;
          direction = PageScroll.Increase;
        }

      }
      else
      {
        // Each unit is 10 pixels for a small step and 50 for a large one.
        amount = (largeStep) ? amount * 50 : amount * 10;
      }
      if(direction == PageScroll.Decrease)
        amount = -amount;

      // With a maximum of 0 the axis is not scrollable, nothing moves and false is returned.
      if(currentMax > 0)
      {
        // Example: current 40, maximum 164, three large steps give 190, clamped to 164.
        int value = MathUtil.Clamp(0, current + amount, currentMax);
        if(current != value)
        {
          if(vertical)
            m_pageScroll.VerticalPosition = value;
          else
            m_pageScroll.HorizontalPosition = value;
          changed = true;
        }
      }

      if(changed)
      {  
        // Emptying the frame makes the next UpdateLayout place the page at the new scroll
        // position.
        ResetPageFrame();
        GetUpdateQueue().Add(ViewInvalidation.Layout);
        QueueUpdate(ViewUpdate.Content | ViewUpdate.Selection);
        OnEditorAction(Modifiers.None, EditorAction.Layout, EditorElements.None);
      }
      return changed;
    }

    internal virtual void OnPageChanged(object state)
    {}
    
    internal virtual void OnViewChanged(object state)
    {}

    internal override void ReleaseCanvas()
    {
      // Only an editor that already exists is detached; none is created here.
      if(m_drawingObjectEditor != null)
        m_drawingObjectEditor.SetCanvas(null);
    }
	 
    internal override async Task<ChartAction> GetActionAsync(ChangeSource source)
    {
      // The page manager's asynchronous action wins; the synchronous action is asked only when it
      // yields null.
      ChartAction action = await AsyncUtil.Track(source, PageManager.GetActionAsync(source, m_drawingObjectEditor, SheetIndex));
      if(action != null)
        return action;

      return PageManager.GetAction(SheetIndex);
    }
    
    internal override async Task<ViewAttributes> UpdateViewAsync(ChangeSource source, ViewChange change)
    {
      if(change.IsResize())
        return m_resizeAttributes;

      // The negated page origin is passed so that view coordinates can be shifted into page
      // coordinates.
      ViewAttributes attributes = await AsyncUtil.Track(source, PageManager.UpdateViewAsync(source, m_drawingObjectEditor, SheetIndex, change,
                                                                                            -PageRectangle.Left(), -PageRectangle.Top()));
      if(attributes != null)
        return attributes;

      // Returns null when neither the page manager nor the local attributes handled the change.
      if(await AsyncUtil.Track(source, m_viewAttributes.UpdateAsync(source, change)))
        return m_viewAttributes;

      return null;
    }

    internal override void QueueUpdate(ViewUpdate update)
    {
      GetUpdateQueue().Add(update);

      // Any pending update also repaints the background.
      if(GetUpdateQueue().HasPending())
        GetUpdateQueue().Add(ViewUpdate.Background);

      UpdateScrollBars();
    }

    internal override void SetBounds(ServerCanvas canvas, RectangleI bounds)
    {
      // Order matters: layout is invalidated and the editor refreshed before the scroll state and
      // frame are reset, and the print scale is computed last from the new view size.
      base.SetBounds(canvas, bounds);

      GetUpdateQueue().Add(ViewInvalidation.Layout);
      OnEditorAction(Modifiers.None, EditorAction.All, EditorElements.All);

      GetWorkbookView().SetPending(false);

      // Selection is reset only when a chart exists, since ChartPage goes through the page
      // manager.
      if(IsChartAvailable)
        ChartPage.ResetSelection();
      
      // Clearing both positions to undefined makes the next layout start each scrollable axis at
      // its midpoint.
      m_pageScroll.Reset(true, true);

      ResetPageFrame();
      CalculatePrintScale();
    }

    internal override void OnEditorAction(Modifiers modifiers, EditorAction action, EditorElements elements)
    {
      // The editor state records the action first; its flags then decide which updates are queued.
      EditorState state = GetDrawingObjectEditor().GetState();
      state.Update(elements, action);

      if(state.HasChanges())
        QueueUpdate(ViewUpdate.Content | ViewUpdate.Selection);
      if(state.SelectionChanged())
        QueueUpdate(ViewUpdate.Background | ViewUpdate.Overlay);
    }

    /// <summary>
    /// Like ScrollPage, but also redraws the rulers and recomputes the print scale.
    /// </summary>
    internal override void RefreshLayout()
    {
      ResetPageFrame();
      GetUpdateQueue().Add(ViewInvalidation.Layout);
      QueueUpdate(ViewUpdate.Rulers);
      QueueUpdate(ViewUpdate.Content | ViewUpdate.Selection);
      OnEditorAction(Modifiers.None, EditorAction.Layout, EditorElements.None);
      CalculatePrintScale();
    }

    /// <summary>
    /// Only hides the selection of the host's chart view; the selection itself is unchanged.
    /// </summary>
    internal override void HideSelection()
    {
      ((ChartView)GetChartHost().GetView()).GetSelection().SetVisible(false);
    }

    internal override void ResetEditor()
    {
      DrawingObjectEditorControl doe = GetDrawingObjectEditor();
      // An existing selection is reported first, then every visual element of the editor is
      // refreshed.
      if(doe.IsLoaded() && doe.GetManager().HasSelection())
        OnEditorAction(Modifiers.None, EditorAction.Selection, EditorElements.None);
      
      OnEditorAction(Modifiers.None, EditorAction.None,
                     EditorElements.Handles | EditorElements.Outline | EditorElements.Text | EditorElements.Fill |
                     EditorElements.Line | EditorElements.Font | EditorElements.Selection);
    }
    
    internal override Task RefreshAsync(ChangeSource source)
    {
      var task = GetWorkbookView().RefreshAsync(source);
      return task;
    }

    internal override void OnIdle()
    {
    }

    internal override async Task DrawAsync(ChangeSource source, DrawContext context, bool force)
    {
      Canvas img = context.GetCanvas();
      // The frame's clip is begun before the workspace is painted and applied afterwards, so only
      // the Display aspect fills the area around the page.
      img.SetClip(m_pageBackground);
      ((CanvasElement.IClip)m_pageFrame).Begin(img);

      if(context.GetAspect() == DrawingAspect.Display)
      {
        CanvasBrush brush = img.GetBrush(CanvasColor.Workspace);
        m_pageBackground.SetBounds(ViewLeft, ViewTop, ViewWidth, ViewHeight);
        ((CanvasElement)m_pageBackground).Fill(img, brush, null);
      }

      ((CanvasElement.IClip)m_pageFrame).Apply(img, true);

      // Drawing is done in page coordinates: the canvas is moved to the page origin and moved back
      // after each case.
      RectangleI pageRectangle = PageRectangle;
      int x = pageRectangle.Left();
      int y = pageRectangle.Top();

      switch(context.GetAspect())
      {
        case DrawingAspect.Display:
          {
            img.Translate(x, y);
            ((CanvasElement)GetDrawingObjectEditor()).DrawOverlay(img);
            img.Translate(-x, -y);
          }
          break;

        case DrawingAspect.Screen:
          {
            img.Translate(x, y);
            GetDrawingObjectEditor().Draw(img);
            img.Translate(-x, -y);
          }
          break;

        case DrawingAspect.Print:
        {
          DrawingObjectEditorControl doe = GetDrawingObjectEditor();
          // For printing only the selection indicator is drawn, and only when the editor has been
          // loaded.
          if(doe.IsLoaded())
          {
            SelectionIndicator selIndi = doe.GetManager().GetSelectionIndicator();
            img.Translate(x, y);
            await AsyncUtil.Track(source, ((CanvasElement)selIndi).DrawAsync(source, img));
            img.Translate(-x, -y);
          }
        }
        break;
      }

      ((CanvasElement.IClip)m_pageFrame).End(img, true);
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// Returns the chart.
    /// </summary>
    IChart Chart
    {
      // Goes through the chart host on each read, so it follows whatever sheet the host currently
      // exposes.
      get { return ChartSheet.Chart; }
    }

    /// <summary>
    /// Returns the chart's implementation.
    /// </summary>
    ChartImpl ChartImpl
    {
      // The cast assumes the chart is the ChartImpl implementation; GetPageSize and GetSelection
      // need it.
      get { return (ChartImpl)Chart; }
    }

    /// <summary>
    /// Returns the page rectangle in view coordinates.
    /// </summary>
    RectangleI PageRectangle
    {
      // Empty until UpdateLayout runs; ScrollPage, SetBounds and RefreshLayout empty it again.
      get { return m_pageFrame.Bounds; }
    }

    /// <summary>
    /// Returns the chart sheet.
    /// </summary>
    IChartSheet ChartSheet
    {
      get { return GetChartHost().GetChartSheet(); }
    }

    /// <summary>
    /// Returns the IChartSheetWindowInfo.
    /// </summary>
    IChartSheetWindowInfo ChartWindowInfo
    {
      get { return GetChartHost().GetChartSheetWindowInfo(); }
    }

    ChartSheetWindowInfoImpl ChartWindowInfoImpl
    {
      // A window info of another type gives null, which TopWindowInfo would then dereference.
      get { return ChartWindowInfo as ChartSheetWindowInfoImpl; }
    }

    internal bool IsChartAvailable
    {
      get { return PageManager.IsChartAvailable(); }
    }

    /// <summary>
    /// Returns true if this control has a shape selected.
    /// </summary>
    internal bool HasShapeSelection
    {
      get { return ShapeSelection != null; }
    }

    bool IsChartPageActive
    {
      get { return PageManager.IsChartPageActive(); }
    }

    ChartImpl.SelectionInfo ChartSelection
    {
      get { return ChartImpl.GetSelection(); }
    }

    int SheetIndex
    {
      // The control shows one chart page, so index 0 is passed to the page manager.
      get { return 0; }
    }
	
    internal IShapeRange ShapeSelection
    {
      get { return ChartWindowInfo.ShapeSelection; }
    }

    /// <summary>
    /// Return the window info.
    /// </summary>
    WorksheetWindowInfoImpl TopWindowInfo
    {
      get { return ChartWindowInfoImpl.GetWorksheetWindowInfo(); }
    }

    void UpdateScrollBars()
    {
      // Posted rather than added, unlike the other updates queued here.
      GetUpdateQueue().Post(ViewUpdate.ScrollBars | ViewUpdate.ScrollPosition);
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// The editor is created on first use; code that reads m_drawingObjectEditor directly must
    /// allow for null.
    /// </summary>
    DrawingObjectEditorControl GetDrawingObjectEditor()
    {
      if(m_drawingObjectEditor == null)
        m_drawingObjectEditor = new DrawingObjectEditorControl(this);

      return m_drawingObjectEditor;
    }

    void CalculatePrintScale()
    {
      // Runs only while the chart sizes with the window and the view has a size.
      if(TopWindowInfo.SizeWithWindow() && ViewWidth > 0 && ViewHeight > 0)
      {
        DisplayInfo display = AcquireDisplayInfo();
        try
        {
          ChartImpl.PageSize size = ChartImpl.GetPageSize();
          double w = size.Width();
          double h = size.Height();
          // Points are 1/72 inch: a 720 x 540 point page at 96 dpi is 960 x 720 pixels.
          double pageWidthInPixels = w * display.DpiX() / 72d;
          double pageHeightInPixels = h * display.DpiY() / 72d;

          // Percentage of the page that fits each way: a 480 x 360 view gives 50 and 50, so the
          // scale is 50.
          double wPrintScale = Math.Round(ViewWidth * 100d / pageWidthInPixels);
          double hPrintScale = Math.Round(ViewHeight * 100d / pageHeightInPixels);

          ushort minimumPrintScale = (ushort)(Math.Min(wPrintScale, hPrintScale));
          // The scale is kept between 10 and 200.
          if(minimumPrintScale < 10)
            minimumPrintScale = 10;
          if(minimumPrintScale > 200)
            minimumPrintScale = 200;

          // The status bar and editor are updated only when the stored scale actually changes.
          if(TopWindowInfo.PrintScale != minimumPrintScale)
          {
            TopWindowInfo.PrintScale = minimumPrintScale;
            GetUpdateQueue().Add(StatusUpdate.PrintScale);

            OnEditorAction(Modifiers.None, EditorAction.Scale, EditorElements.Size);
          }
        }
        finally
        {
          // Display info is released even if the calculation throws.
          ReleaseDisplayInfo();
        }
      }
    }

    void ResetPageFrame()
    {
      m_pageFrame.Bounds = RectangleI.Empty;
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// Returns the chart.
    /// </summary>
    IChart CurrentChart
    {
      get { return Chart; }
    }

    ChartImpl.SelectionInfo CurrentSelection
    {
      get { return ChartSelection; }
    }

    void OnPageChangedCallback(object state)
    {
      OnPageChanged(state);
    }

    void OnViewChangedCallback(object state)
    {
      OnViewChanged(state);
    }

    ShapeView CreateShapeView(ShapeContext context, IShape shape)
    {
      return CreateShapeAdapter(context, shape);
    }

    ShapeView CreateShapeEditView(ShapeContext context, IShape shape)
    {
      return CreateShapeEditor(context, shape);
    }

    /// <summary>
    /// Returns 0, 0, page width, page height as a rectangle.
    /// </summary>
    RectangleI PageSizeRectangle()
    {
      // The page's own extent with origin 0,0, as the editor sees it.
      return new RectangleI(0, 0, PageRectangle.Width(), PageRectangle.Height());
    }

    /// <summary>
    /// Returns the view relative to the page for some alignments, otherwise the given rectangle.
    /// </summary>
    RectangleI GetChartClip(RectangleI rectangle, PageAlignment alignment)
    {	
      // For these alignments the visible view is returned in page coordinates, so it moves with
      // scrolling.
      if(alignment == PageAlignment.Near || alignment == PageAlignment.Justify ||
         alignment == PageAlignment.Far)
      {
        return new RectangleI(ViewLeft - PageRectangle.Left(),
                              ViewTop - PageRectangle.Top(),
                              ViewWidth,
                              ViewHeight);
      }
      return rectangle;
    }
    
    ChartPageState GetChartPageState()
    {
      return PageManager.ChartPage().GetState();
    }
    
    #endregion

    #region Interface Implementations

    DisplayInfo IDisplayInfoProvider.AcquireDisplayInfo()
    {
      return AcquireDisplayInfo();
    }

    void IDisplayInfoProvider.ReleaseDisplayInfo()
    {
      ReleaseDisplayInfo();
    }
    
    void OffsetToPage(int index, ref int x, ref int y)
    {
      // Inverse of the shift passed to UpdateViewAsync: page coordinates plus the page origin give
      // view coordinates.
      x += PageRectangle.Left();
      y += PageRectangle.Top();
    }

    /// <summary>
    /// Activation, deactivation and commit complete at once, and editing is refused.
    /// </summary>
    Task IChartViewHost.ActivateAsync(ChangeSource source)
    {
      return AsyncUtil.CompletedTask;
    }

    Task<bool> IChartViewHost.TryEditAsync(ChangeSource source)
    {
      return AsyncUtil.FromResult(false);
    }

    Task IChartViewHost.DeactivateAsync(ChangeSource source)
    {
      return AsyncUtil.CompletedTask;
    }

    Task IChartViewHost.CommitAsync(ChangeSource source)
    {
      return AsyncUtil.CompletedTask;
    }

    Task<Tuple<bool, ViewAttributes>> IChartViewHost.HandleViewChangeAsync(ChangeSource source, 
                                                                          DrawingObjectEditorControl editor,
                                                                          ViewChange change,
                                                                          ViewAttributes attributes,
                                                                          bool force)
    {
      // False with null attributes leaves the change to the normal view update path.
      return AsyncUtil.FromResult(new Tuple<bool, ViewAttributes>(false, null));
    }

    DrawingObjectEditorControl IChartViewHost.GetEditor(ChangeSource source, int index)
    {
      // Returns the editor only if it has already been created.
      return index >= 0 ? m_drawingObjectEditor : null;
    }

    IShapeRange IChartViewHost.GetShapeSelection()
    {
      return ShapeSelection;
    }

    void IChartViewHost.SetShapeSelection(IShapeRange range)
    {
      TopWindowInfo.SetShapeSelection((DrawingObjectRange)range);
    }

    DisplayInfo IChartViewHost.GetDisplayInfo()
    {
      // Each call must be paired with ReleaseDisplayInfo.
      return AcquireDisplayInfo();
    }
    
    void IChartViewHost.ReleaseDisplayInfo()
    {
      ReleaseDisplayInfo();
    }

    ViewChange IChartViewHost.AdjustViewChange(ViewChange change)
    {
      return change;
    }
    
    async Task<bool> IChartViewHost.ClearSelectionAsync(ChangeSource source, DrawingObjectEditorControl editor)
    {
      // False means there was no chart or no selection to clear.
      if(!IsChartAvailable || !ChartPage.GetState().HasSelection())
        return false;

      await AsyncUtil.Track(source, ChartPage.SelectShapesAsync(source, null, ShapeSelectMode.Clear));

      return true;
    }

    async Task IChartViewHost.CommitShapeChangesAsync(ChangeSource source, IShapeChangeHelper helper)
    {
      // Shape changes are committed before the views are refreshed so the refresh sees them.
      await AsyncUtil.Track(source, GetShapeHost().CommitAsync(source));

      RefreshShapes(helper, ViewUpdate.Background | ViewUpdate.Selection);
    }
    
    bool IChartViewHost.IsViewChangeHandled(ViewChange change)
    {
      // Read-only views report every change as handled.
      return IsReadOnly();
    }
    
    #endregion

    #region Fields

    ChartPageManager m_chartPageManager;
    PageFrame m_pageFrame;
    PageBackground m_pageBackground;
    ViewAttributes m_viewAttributes;
    ResizeViewAttributes m_resizeAttributes;
    /// <summary>
    /// A struct held by value; ScrollState hands out a copy. A new control has zero positions, not
    /// -1, until Reset runs.
    /// </summary>
    PageScrollState m_pageScroll;
    DrawingObjectEditorControl m_drawingObjectEditor;
    /// <summary>
    /// Values from the last layout, compared to detect zoom or size-with-window changes.
    /// </summary>
    bool m_lastSizeWithWindow;
    int m_lastZoom;

    #endregion

    /// <summary>
    /// Scroll positions and maximums of the page; a position of -1 is undefined.
    /// </summary>
    internal struct PageScrollState
    {
      int m_horizontalPosition;
      int m_horizontalMaximum;
      int m_verticalPosition;
      int m_verticalMaximum;

      internal bool HasHorizontalPosition
      {
        // -1 is set by Reset and makes the next layout start at the midpoint of the range.
        get { return m_horizontalPosition != -1; }
      }
      
      internal bool HasVerticalPosition
      {
        get { return m_verticalPosition != -1; }
      }

      internal int HorizontalPosition
      {
        get { return m_horizontalPosition; }
        set { m_horizontalPosition = value; }
      }

      internal int HorizontalMaximum
      {
        get { return m_horizontalMaximum; }
        set { m_horizontalMaximum = value; }
      }

      internal int VerticalPosition
      {
        get { return m_verticalPosition; }
        set { m_verticalPosition = value; }
      }

      internal int VerticalMaximum
      {
        get { return m_verticalMaximum; }
        set { m_verticalMaximum = value; }
      }
      
      /// <summary>
      /// A cleared axis gets an undefined position and a maximum of 0, so it cannot be scrolled
      /// until a layout sets a maximum.
      /// </summary>
      internal void Reset(bool horizontal = true, bool vertical = true)
      {
        if(horizontal)
        {
          m_horizontalPosition = -1;
          m_horizontalMaximum = 0;
        }
        
        if(vertical)
        {
          m_verticalPosition = -1;
          m_verticalMaximum = 0;
        }
      }
    }
  }
}
