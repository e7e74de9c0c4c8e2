/*
 * Captures one window's restore rectangle and its maximized and minimized flags under a
 * description, and serializes that record to XML through Tools. SetWinState reapplies a record to
 * a window through WindowPositioner. The description is trimmed on both set and get, so stored and
 * compared names never carry surrounding whitespace.
 */
using System;
using AlbeTix.XMLTools;
using System.Windows;
using System.Xml.Serialization;

namespace AlbeTix.MaintWinState;

public class WinState
{
    private string _WinStateDesc;
    [XmlAttribute(AttributeName = "WinStateDesc")]
    public string WinStateDesc
    { get { return _WinStateDesc.Trim(); } set { _WinStateDesc = value.Trim(); } }
    public Rect WinStateRect { get; set; }
    public bool WinStateMaximized { get; set; }
    public bool WinStateMinimized { get; set; }
    public WinState() { }
    public WinState(Window win, string winStateDesc)
    {
        // RestoreBounds is the normal-state rectangle even while the window is maximized or
        // minimized. An empty Rect cannot serve as a size, so it is replaced by a zero rectangle
        // and both sizes are clamped to at least 0.
        var restoreBounds = win.RestoreBounds;
        restoreBounds = restoreBounds.IsEmpty ? new Rect(0, 0, 0, 0) : restoreBounds;
        restoreBounds.Height = Math.Max(0, restoreBounds.Height);
        restoreBounds.Width = Math.Max(0, restoreBounds.Width);
        WinStateDesc = winStateDesc;
        WinStateMaximized = win.WindowState == WindowState.Maximized;
        WinStateMinimized = win.WindowState == WindowState.Minimized;
        WinStateRect = restoreBounds;
    }
    public WinState(string _WinStateDesc, Rect _WinStateRect, bool _WinStateMaximized, bool _WinStateMinimized)
    {
        WinStateDesc = _WinStateDesc;
        WinStateRect = _WinStateRect;
        WinStateMaximized = _WinStateMaximized;
        WinStateMinimized = _WinStateMinimized;
    }
    public static void SetWinState(Window win, WinState winState)
    {
        try
        {
            var windowPositioner = new WindowPositioner();
            // The size is the largest of the stored size, the shared WinStates minimum and the
            // window's own MinWidth/MinHeight. For example, a stored width of 0 with a shared
            // minimum of 300 gives 300. Right and bottom are derived from this size for the
            // visibility check.
            var width = Math.Max(winState.WinStateRect.Width, Math.Max(WinStates.WinStateMinWidth,win.MinWidth));
            var height = Math.Max(winState.WinStateRect.Height, Math.Max(WinStates.WinStateMinHeight,win.MinHeight));
            var left = winState.WinStateRect.Left;
            var top = winState.WinStateRect.Top;
            var maximized = winState.WinStateMaximized;
            var minimized = winState.WinStateMinimized;
            windowPositioner.PlaceWindow(win, left, width + left, top, height + top, width, height, maximized, minimized);
        }
        catch
        {
        }
    }
    public static string SerializeToXML(WinState dbfs)
    {
        return Tools.SerializeToXML<WinState>(dbfs);
    }

    public static WinState DeSerializeFromXML(string s)
    {
        return Tools.DeSerializeFromXML<WinState>(s);
    }
}
