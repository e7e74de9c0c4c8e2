/*
 * Print preview window that remembers its view. Columns, rows, zoom and auto-zoom live in static
 * fields shared by every instance for the life of the process, while window location, size and
 * state go through Settings.Default. Load applies the stored view and placement, and FormClosed
 * captures the current view and saves the settings. The location and size handlers record bounds
 * only in the Normal state, so maximized or minimized bounds never overwrite them. Escape closes
 * the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear.Windows.Forms.Properties;

internal class PrintPreviewDialog : System.Windows.Forms.PrintPreviewDialog
{
  internal PrintPreviewDialog(Control owner)
  {
    // The owner is replaced by its top-level control when there is one, so Load passes the
    // containing window rather than a nested control.
    this.owner = owner;
    if (this.owner != null)
    {
      Control topLevel = this.owner.TopLevelControl;
      if (topLevel != null)
        this.owner = topLevel;
    }
    // A manual start position makes the form use whatever Location is assigned instead of one
    // chosen by the system.
    base.StartPosition = FormStartPosition.Manual;
    this.Text = "Print Preview";
    this.FormClosed += new FormClosedEventHandler(this.PrintPreviewDialog_FormClosed);
    base.Load += new EventHandler(this.PrintPreviewDialog_Load);
    base.LocationChanged += new EventHandler(this.PrintPreviewDialog_LocationChanged);
    base.SizeChanged += new EventHandler(this.PrintPreviewDialog_SizeChanged);
  }
  private Control owner;
  private static int Columns = 1;
  private static int Rows = 1;
  private static double Zoom = 1.0d;
  private static bool AutoZoom = true;

  protected override bool ProcessDialogKey(Keys keyData)
  {
    bool processed = false;
    if (keyData == Keys.Escape)
    {
      this.Close();
      processed = true;
    }
    return processed || base.ProcessDialogKey(keyData);
  }

  private void PrintPreviewDialog_Load()
  {
    PrintPreviewControl previewControl = base.PrintPreviewControl;
    previewControl.Columns = PrintPreviewDialog.Columns;
    previewControl.Rows = PrintPreviewDialog.Rows;
    previewControl.AutoZoom = PrintPreviewDialog.AutoZoom;
    // Zoom is applied only when AutoZoom is off, because setting PrintPreviewControl.Zoom switches
    // AutoZoom off.
    if (!PrintPreviewDialog.AutoZoom)
      previewControl.Zoom = PrintPreviewDialog.Zoom;
    艙.aac( this, this.owner, Settings.Default.PrintPreviewLocation, new Point( 100, 100 ), Settings.Default.PrintPreviewSize, new Size(720, 540), Settings.Default.PrintPreviewWindowState );
  }

  private void PrintPreviewDialog_FormClosed()
  {
    // Any exception while reading the control or saving the settings is swallowed, so closing the
    // window never fails on it.
    try
    {
      PrintPreviewControl previewControl = base.PrintPreviewControl;
      PrintPreviewDialog.Columns = previewControl.Columns;
      PrintPreviewDialog.Rows = previewControl.Rows;
      PrintPreviewDialog.Zoom = previewControl.Zoom;
      PrintPreviewDialog.AutoZoom = previewControl.AutoZoom;
      Settings.Default.PrintPreviewWindowState = this.WindowState;
      Settings.Default.Save();
    }
    catch
    {
    }
  }
  private void PrintPreviewDialog_FormClosed(object sender, FormClosedEventArgs e)
  {
    this.PrintPreviewDialog_FormClosed();
  }
  private void PrintPreviewDialog_Load(object sender, EventArgs e)
  {
    this.PrintPreviewDialog_Load();
  }
  private void PrintPreviewDialog_LocationChanged(object sender, EventArgs e)
  {
    if (this.WindowState == FormWindowState.Normal)
      Settings.Default.PrintPreviewLocation = this.Location;
  }
  private void PrintPreviewDialog_SizeChanged(object sender, EventArgs e)
  {
    if (this.WindowState == FormWindowState.Normal)
      Settings.Default.PrintPreviewSize = this.Size;
  }
}
