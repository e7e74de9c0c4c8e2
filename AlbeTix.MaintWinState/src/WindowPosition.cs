/*
 * Hands out staggered screen positions for new windows from an endless lazy sequence. Each
 * GetWindowPosition call advances it one step and reads the keyboard-focused element, or else the
 * main window, at that moment to pick the monitor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using Point = System.Windows.Point;

namespace AlbeTix.MaintWinState;

public interface IWindowPosition
{
    Point GetWindowPosition();
}

public class WindowPosition : IWindowPosition
{
    private readonly IEnumerator<Point> _cascadeWindowPositionSequence;

    public WindowPosition()
    {
        _cascadeWindowPositionSequence = NextNewWindowPosition().GetEnumerator();
    }

    public Point GetWindowPosition()
    {
        _ = _cascadeWindowPositionSequence.MoveNext();
        return _cascadeWindowPositionSequence.Current;
    }

    private static IEnumerable<Point> NextNewWindowPosition()
    {
        var cascadeIdx = 0;
        System.Windows.Forms.Screen lastFocusedScreen = null;

        while (true)
        {
            Point scrPoint;
            if (Keyboard.FocusedElement is FrameworkElement element)
            {
                scrPoint = element.PointToScreen(new Point());
            }
            else
            {
                scrPoint = new Point(Application.Current.MainWindow.Left, Application.Current.MainWindow.Top);
            }

            var screen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)scrPoint.X, (int)scrPoint.Y));
            // The index rises by one while successive calls land on the same monitor, and resets
            // to 0 after 10 or on a monitor change. Offsets therefore run 150, 180 … 450 pixels
            // from that monitor's top-left corner, then restart at 150.
            cascadeIdx = screen != null && lastFocusedScreen != null && screen.Bounds == lastFocusedScreen.Bounds ? cascadeIdx < 10 ? cascadeIdx + 1 : 0 : 0;
            lastFocusedScreen = screen;
            yield return new Point(150 + cascadeIdx * 30 + screen.Bounds.Left, 150 + cascadeIdx * 30 + screen.Bounds.Top);
        }
    }
}
