/*
 * Answers geometry questions against the virtual screen, the rectangle spanning all monitors,
 * whose bounds ScreenSizeProvider reads from SystemParameters on every call, so monitor changes
 * are picked up. ScreenInfo turns caller points into Rects and tests them against that rectangle.
 * WindowPositioner uses the overlap test to decide whether a saved position is still visible.
 */
using System.Windows;
using System.Windows.Forms;
using Point = System.Windows.Point;

namespace AlbeTix.MaintWinState;

public interface IScreenInfo
{
    bool IsPointOnScreen(Point point, int extent = 1);
    bool IsAnyPartOfWindowOnScreen(Point topLeft, Point bottomRight);
    System.Drawing.Rectangle ParentScreenDimensions(UIElement parent);
}

public class ScreenInfo : IScreenInfo
{
    private readonly IScreenSizeProvider _screenSizeProvider;
    private readonly Point _origin = new(0, 0);

    public ScreenInfo()
    {
        _screenSizeProvider = new ScreenSizeProvider();
    }
    
    public bool IsAnyPartOfWindowOnScreen(Point topLeft, Point bottomRight)
    {
        var window = new Rect(topLeft, bottomRight);
        return window.IntersectsWith(GetScreen());
    }

    /// <summary>
    /// True only when the whole square of side 2·extent centred on the point lies inside the
    /// virtual screen. With extent 1 and a screen starting at 0,0, the point (0,0) gives the square
    /// -1..1, which is not contained, so the result is false.
    /// </summary>
    public bool IsPointOnScreen(Point point, int extent = 1)
    {
        var pointRect = new Rect(point.X - extent, point.Y - extent, extent * 2, extent * 2);
        return GetScreen().Contains(pointRect);
    }

    /// <summary>
    /// Truncates the parent's screen position and render size to ints, then asks Windows Forms for
    /// the bounds of the display holding that rectangle.
    /// </summary>
    public System.Drawing.Rectangle ParentScreenDimensions(UIElement parent)
    {
        var pt = parent.PointToScreen(_origin);
        return Screen.GetBounds(new System.Drawing.Rectangle(new System.Drawing.Point((int)pt.X, (int)pt.Y), new System.Drawing.Size((int)parent.RenderSize.Width, (int)parent.RenderSize.Height)));
    }

    private Rect GetScreen()
    {
        return new Rect(_screenSizeProvider.Left, _screenSizeProvider.Top, _screenSizeProvider.Width, _screenSizeProvider.Height);
    }
}

public interface IScreenSizeProvider
{
    double Left { get; }
    double Top { get; }
    double Width { get; }
    double Height { get; }
}

public class ScreenSizeProvider : IScreenSizeProvider
{
    public double Left => SystemParameters.VirtualScreenLeft;
    public double Top => SystemParameters.VirtualScreenTop;
    public double Width => SystemParameters.VirtualScreenWidth;
    public double Height => SystemParameters.VirtualScreenHeight;
}
