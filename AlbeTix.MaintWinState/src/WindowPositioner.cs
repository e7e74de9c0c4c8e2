/*
 * Applies a saved size, window state and position to a window, falling back to a fixed offset when
 * the saved rectangle no longer overlaps any monitor.
 */
using System.Windows;

namespace AlbeTix.MaintWinState;

public class WindowPositioner
{
    public const double DefaultXOffset = 100;
    public const double DefaultYOffset = 100;
    private readonly IScreenInfo _screenInfo;
    private readonly IWindowPosition _windowPosition;

    public WindowPositioner()
    {
        _screenInfo = new ScreenInfo();
        _windowPosition = new WindowPosition();
    }

    public void PlaceWindow(Window win, double left, double right, double top, double bottom, double width, double height, bool maximized, bool minimized)
    {
        // The window is parked far outside the virtual screen while its state and size change, and
        // is moved to its final position only afterwards.
        win.Left = -50000;
        win.Top = -50000;

        if (maximized)
        {
            win.WindowState = WindowState.Maximized;
        }
        else
            if (minimized)
        {
            win.WindowState = WindowState.Minimized;
        }
        else
        {
            win.Width = width;
            win.Height = height;
            win.WindowState = WindowState.Normal;
        }

        // don't place the window entirely off the screen
        if (!_screenInfo.IsAnyPartOfWindowOnScreen(new Point(left, top), new Point(right, bottom)))
        {
            // Falls back to 100,100 in virtual-screen coordinates, for example when a rectangle
            // was saved at left 5000 on a monitor that is no longer attached.
            left = DefaultXOffset;
            top = DefaultYOffset;
        }

        win.Dispatcher.Invoke(() =>
        {
            win.Left = left;
            win.Top = top;
        });
    }

}
