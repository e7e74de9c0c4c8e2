/*
 * Adapts a MouseTracker to a WorkbookView with two Windows Forms timers whose ticks call back into
 * the base class on the UI thread. The 50 ms update timer repeats while 荤 has it enabled, until 莽
 * stops it. The 250 ms delay timer is restarted by each 茋 call and keeps ticking until 萖 disables
 * it. 芲 disposes both timers, after which the timer methods do nothing.
 */
using SpreadsheetGear;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Windows.Forms;
using WorkbookView = SpreadsheetGear.WorkbookView;
using System;
using System.Windows.Forms;

internal class WorkbookViewAdapter : MouseTracker
{
    private Timer updateTimer;

    private Timer delayTimer;

    internal WorkbookViewAdapter(廣 A_0)
        : base(A_0)
    {
        updateTimer = new Timer();
        updateTimer.Interval = 50;
        updateTimer.Tick += OnUpdateTimerTick;
        delayTimer = new Timer();
        delayTimer.Interval = 250;
        delayTimer.Tick += OnDelayTimerTick;
    }

    internal override void 艙(䈈 A_0)
    {
        // Skips the assignment when no cursor maps to the kind or the view already shows it.
        Cursor cursor = global::艙.CursorKindToCursor(A_0);
        if (cursor != null && cursor != GetWorkbookView().Cursor)
        {
            GetWorkbookView().Cursor = cursor;
        }
    }

    internal override void 芲()
    {
        if (updateTimer != null)
        {
            updateTimer.Enabled = false;
            updateTimer.Dispose();
            updateTimer = null;
        }
        if (delayTimer != null)
        {
            delayTimer.Enabled = false;
            delayTimer.Dispose();
            delayTimer = null;
        }
    }

    internal override void 茋()
    {
        if (delayTimer != null)
        {
            // Stop then Start resets the countdown, so the tick comes 250 ms after the latest
            // call: calls at 0 ms and 200 ms give a first tick near 450 ms.
            if (!delayTimer.Enabled)
            {
                delayTimer.Enabled = true;
            }
            delayTimer.Stop();
            delayTimer.Start();
        }
    }

    internal override void 荤()
    {
        if (updateTimer != null)
        {
            updateTimer.Enabled = true;
        }
    }

    internal override void 莽()
    {
        if (updateTimer != null)
        {
            updateTimer.Enabled = false;
        }
    }

    internal override void 萖()
    {
        if (delayTimer != null)
        {
            delayTimer.Enabled = false;
        }
    }

    private WorkbookView GetWorkbookView()
    {
        return (WorkbookView)(object)base.__nb1fc52e581a17bb45e0b942f();
    }

    private void OnUpdateTimerTick(object A_0, EventArgs A_1)
    {
        base.__nc2d5df78c1455fd4954029ed();
    }

    private void OnDelayTimerTick(object A_0, EventArgs A_1)
    {
        base.__na51d692a2a39900fb89d01f7();
    }
}
