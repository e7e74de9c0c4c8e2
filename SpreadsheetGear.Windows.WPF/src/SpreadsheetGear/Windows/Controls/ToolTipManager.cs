using FontWeights = System.Windows.FontWeights;
using Thickness = System.Windows.Thickness;
using RoutedEventArgs = System.Windows.RoutedEventArgs;
using Size = System.Windows.Size;
using UIElement = System.Windows.UIElement;
namespace SpreadsheetGear.Windows.Controls;

#nullable enable

using System.Collections.Generic;

/// <summary>
/// ToolTipManager manages the tool tips shown by WorkbookView.  Each kind of tool tip
/// has its own tool tip which closes itself once its duration has elapsed.
/// </summary>
internal partial class ToolTipManager : INotifier 
{
    #region Public Methods

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="host">The WorkbookView which owns the tool tips.</param>
    internal ToolTipManager(IWorkbookViewHost host)
    {
        _host = host;
    }
    
    /// <summary>
    /// Call this when the UI thread owned by WorkbookView is about to go away. 
    /// </summary>
    internal void Dispose()
    {
        // Nothing to do when no tool tip was ever created or the dictionary is empty, so a manager
        // that never showed a tip only drops its host.
        if (HasToolTips)
        {
            // Each tip is disposed while the dictionary is only read; the dictionary itself is
            // dropped afterwards, so no entry is removed during the loop.
            foreach (ToolTipKind kind in _toolTips!.Keys)
            {
                TimedToolTip? toolTip = GetToolTip(kind);
                if (toolTip != null)
                    toolTip.Dispose();
            }
            // After this the manager holds no tips; a later SetToolTip would build a new
            // dictionary but would fail on the null host.
            _toolTips = null;
        }
        // Host, and the WorkbookView cast from it, must not be used after Dispose.
        _host = null;
    }

    /// <summary>
    /// Clear the tool tip of the given kind.
    /// </summary>
    internal void Clear(ToolTipKind kind)
    {
        ClearToolTip(kind);
    }

    /// <summary>
    /// Clear all tool tips.
    /// </summary>
    internal void ClearAll()
    {
        // Tips are left as they are while the view reports itself busy, so ClearAll does nothing
        // then; Clear of a single kind has no such check.
        if (HasToolTips && !((IViewState)Host).IsBusy())
        {
            foreach (ToolTipKind kind in _toolTips!.Keys)
                ClearToolTip(kind);
        }
    }

    /// <summary>
    /// Sets the ToolTip on the UI thread.  
    /// </summary>
    /// <param name="kind">The kind of tool tip.</param>
    /// <param name="source">The source of the tool tip.</param>
    /// <param name="title">ToolTip title or null.</param>
    /// <param name="text">ToolTip text.</param>
    /// <param name="horizontalOffset">
    /// Horizontal offset of the tooltip, added to the width of the tooltip.
    /// </param>
    /// <param name="verticalOffset">
    /// Vertical offset of the tooltip.
    /// </param>
    /// <param name="duration">How long the tooltip will remain visible in ms.</param>
    /// <param name="keepOpen">Whether the tool tip should be kept open.</param>
    internal void SetToolTip(
        ToolTipKind kind,
        ToolTipSource source,
        string? title,
        string? text,
        int horizontalOffset,
        int verticalOffset,
        int duration,
        bool keepOpen)
    {
        // One TimedToolTip per kind is reused for every later call of that kind, so a new call
        // replaces the content and restarts the timer rather than opening a second tip.
        TimedToolTip? toolTip = GetToolTip(kind);
        if (toolTip == null)
        {
            toolTip = new TimedToolTip(this);
            // The dictionary is created lazily on the first tip, which is why every reader checks
            // it for null.
            if (_toolTips == null)
                _toolTips = new Dictionary<ToolTipKind, TimedToolTip>();
            _toolTips.Add(kind, toolTip);
        }
        // keepOpen is not passed on, so each tip still closes after its duration.
        toolTip.SetToolTip(title, text, WorkbookView, horizontalOffset, verticalOffset, duration);
    }
    #endregion
    #region Private Methods

    /// <summary>
    /// True only when at least one tip has been created; an empty or null dictionary both mean
    /// none.
    /// </summary>
    private bool HasToolTips => _toolTips != null && _toolTips.Count > 0;

    /// <summary>
    /// Assumes Dispose has not run; after it this returns null and callers fail.
    /// </summary>
    private IWorkbookViewHost Host => _host!;

    /// <summary>
    /// The host is assumed to be a WorkbookView; any other IWorkbookViewHost throws here.
    /// </summary>
    private WorkbookView WorkbookView => (WorkbookView)Host;

    /// <summary>
    /// Returns null both when no dictionary exists yet and when this kind has no tip.
    /// </summary>
    private TimedToolTip? GetToolTip(ToolTipKind kind)
    {
        TimedToolTip? toolTip;
        if (_toolTips != null)
            _toolTips.TryGetValue(kind, out toolTip);
        else
            toolTip = null;
        return toolTip;
    }

    private void ClearToolTip(ToolTipKind kind)
    {
        TimedToolTip? toolTip = GetToolTip(kind);
        if (toolTip != null)
            toolTip.Clear();
    }
    #endregion // Private Methods

    #region Private Members
    // These are our tooltips, one per kind.
    private Dictionary<ToolTipKind, TimedToolTip>? _toolTips;

    // This is our WorkbookView.
    private IWorkbookViewHost? _host;
    #endregion // Private Members

    /// <summary>
    /// A tool tip which closes itself once its duration has elapsed.
    /// </summary>
    private class TimedToolTip : System.Windows.Controls.ToolTip
    {
        /// <summary>
        /// The timer and both handlers are set up once per tip and kept for its whole life; Dispose
        /// removes the handlers.
        /// </summary>
        internal TimedToolTip(ToolTipManager manager)
        {
            _manager = manager;
            _timer = new global::System.Windows.Threading.DispatcherTimer();
            _timer.Tick += OnTimerTick;
            Closed += OnToolTipClosed;
        }

        /// <summary>
        /// Call this when the UI thread owned by WorkbookView is about to go away. 
        /// </summary>
        internal void Dispose()
        {
            // Unhooking and closing touch the WPF tip and timer, which is only allowed on the
            // view's UI thread; off that thread only the references are dropped.
            if (CheckViewAccess())
            {
                Closed -= OnToolTipClosed;
                if (Timer != null)
                    Timer.Tick -= OnTimerTick;
                Clear();
            }
            _timer = null;
            _manager = null;
        }

        /// <summary>
        /// Clear the tool tip.
        /// </summary>
        internal void Clear()
        {
            // Stopping first keeps a pending tick from clearing a tip again after it was closed.
            StopTimer();
            IsOpen = false;
            // Releasing the target lets the tip no longer hold a reference to the view while
            // closed.
            PlacementTarget = null;
        }

        /// <summary>
        /// Sets the ToolTip on the UI thread.  
        /// </summary>
        internal void SetToolTip(
            string? title,
            string? text,
            UIElement? placementTarget,
            int horizontalOffset,
            int verticalOffset,
            int duration)
        {
            Size size;
            // The panel is measured here so its width is known before placement.
            Content = CreateToolTipPanel(title, text, out size);
            PlacementTarget = placementTarget;
            // With Left placement the tip's right edge sits at the target's left edge; adding its
            // own width below shifts it back so its left edge is at the target plus
            // horizontalOffset. Example: a 120 wide tip with offset 10 gets HorizontalOffset 130.
            Placement = System.Windows.Controls.Primitives.PlacementMode.Left;
            HorizontalOffset = size.Width + horizontalOffset;
            VerticalOffset = verticalOffset;
            IsOpen = true;
            // duration is in milliseconds; setting Interval before Start means a repeat call
            // restarts the full duration rather than continuing the old one.
            Timer!.Interval = TimeSpan.FromMilliseconds(duration);
            StartTimer();
        }

        private bool HasTimer => Timer != null;

        private global::System.Windows.Threading.DispatcherTimer? Timer => _timer;

        private ToolTipManager Manager => _manager!;

        private WorkbookView WorkbookView => Manager.WorkbookView;

        private bool CheckViewAccess() => WorkbookView.CheckAccessEx();

        private UIElement CreateToolTipPanel(string? title, string? text, out Size size)
        {
            // The same margin is added on both sides of the measured size below, so the width used
            // for placement matches the padded panel.
            int margin = 2;
            bool hasTitle = !string.IsNullOrEmpty(title);
            bool hasText = !string.IsNullOrEmpty(text);
            var panel = new System.Windows.Controls.StackPanel() { Margin = new Thickness(margin) };
            if (hasTitle)
                panel.Children.Add(new System.Windows.Controls.TextBlock() 
                { 
                    FontWeight = FontWeights.Bold, 
                    Text = title 
                });
            if (hasText)
                panel.Children.Add(new System.Windows.Controls.TextBlock() 
                { 
                    Text = hasTitle ? "\n" + text : text 
                });
            // Measuring with unbounded space gives the panel's natural size, with no wrapping
            // forced by an available width.
            panel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            size = panel.DesiredSize;
            // DesiredSize is padded by the margin on each side. Example: 100 x 30 becomes 104 x
            // 34.
            size = new Size(size.Width + (margin * 2), size.Height + (margin * 2));
            return panel; 
        }

        private void StartTimer()
        {
            if (HasTimer)
                Timer!.Start();
        }

        private void StopTimer()
        {
            if (HasTimer)
                Timer!.Stop();
        }

        /// <summary>
        /// Handle the tick event of our timer -- The duration has elapsed, so close the tool tip.
        /// </summary>
        private void OnTimerTick(object? sender, EventArgs e)
        {
            // Closing on the first tick also stops the timer, so a tick never fires twice for one
            // showing.
            Clear();
        }

        /// <summary>
        /// Handle the closing event of the tool tip -- Stop the timer.
        /// </summary>
        private void OnToolTipClosed(object sender, RoutedEventArgs e)
        {
            // A tip can close without the timer, for instance by WPF itself; stopping here keeps a
            // stale tick from firing later.
            StopTimer();
        }

        // This closes the tool tip once its duration has elapsed.
        private global::System.Windows.Threading.DispatcherTimer? _timer;

        // This is our ToolTipManager.
        private ToolTipManager? _manager;
    }
}
