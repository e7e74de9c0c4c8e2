/*
 * Shows a shape's text form in a multiline text box that fills the panel. SetShape stores the
 * shape and calls InvalidateControls. UpdateControls writes shape.ToString() into the box, and
 * edits made in the box are never written back to the shape.
 */
using System.Windows.Forms;

using sgs=SpreadsheetGear.Shapes;

internal partial class ShapeInfoPanel : PanelBase
{
    private sgs.IShape shape;
    private TextBox textBox;
    private System.ComponentModel.IContainer components;

    public ShapeInfoPanel()
        : this(null)
    {
    }

    internal ShapeInfoPanel(ExplorerWindow hWnd)
        : base(hWnd)
    {
        InitializeComponent();

        // The text box is created after InitializeComponent. Docking it to Fill makes it follow
        // the panel's size, and both scroll bars reach long or many lines.
        this.textBox = new TextBox();
        this.textBox.Multiline = true;
        this.textBox.ScrollBars = ScrollBars.Both;
        this.textBox.BorderStyle = BorderStyle.None;
        this.textBox.Dock = DockStyle.Fill;
        this.Controls.Add(this.textBox);
    }

    internal void SetShape(sgs.IShape shape)
    {
        this.shape = shape;
        InvalidateControls();
    }

    internal override void UpdateControls()
    {
        // Calls ToString on the stored shape with no null check, so SetShape must have been given
        // a shape before this runs.
        this.textBox.Text = shape.ToString();
    }

    internal override void OnControlChanged(object sender)
    {
    }

    internal override string Description
    {
        get
        {
            return "Shape information (Debug Build Only)";
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoScroll = true;
        this.Name = "PanelShape";
        this.Size = new System.Drawing.Size(271, 286);
        this.ResumeLayout(false);
    }
}
