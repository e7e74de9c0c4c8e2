/*
 * Builds a panel that only shows text. A one-column table layout fills the panel, with a heading
 * line label in row 0 and, in row 1, the steps for adding a conditional format through the context
 * menu. It keeps no state, so its UI refresh does nothing and its help text is fixed.
 */
using SpreadsheetGear.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#nullable disable
internal partial class ConditionalFormatsPanel : PanelBase
{
    private IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;
    private Label labelNotes;
    private LineLabel lineLabelConditionalFormats;



    public ConditionalFormatsPanel()
      : this((ControlHost) null)
    {
    }

    internal ConditionalFormatsPanel(ControlHost ownerControlHost)
      : base(ownerControlHost)
    {
      this.InitializeComponent();
      this.Localize();
    }

    /// <summary>
    /// The panel has only static text, so it has nothing to refresh.
    /// </summary>
    internal override void OnUpdateUI()
    {
    }

    internal override string HelpText
    {
      get
      {
        // Shown as the status hint while this panel is active.
        return "Right click Conditional Formats for available actions";
      }
    }

    /// <summary>
    /// Child controls in Controls are disposed by the base Control.Dispose, so only the component
    /// container is handled here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.tableLayoutPanelMain = new TableLayoutPanel();
      this.labelNotes = new Label();
      this.lineLabelConditionalFormats = new LineLabel();
      this.tableLayoutPanelMain.SuspendLayout();
      this.SuspendLayout();
      this.tableLayoutPanelMain.ColumnCount = 1;
      this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanelMain.Controls.Add((Control) this.labelNotes, 0, 1);
      this.tableLayoutPanelMain.Controls.Add((Control) this.lineLabelConditionalFormats, 0, 0);
      this.tableLayoutPanelMain.Dock = DockStyle.Fill;
      this.tableLayoutPanelMain.Location = new Point(0, 0);
      this.tableLayoutPanelMain.Margin = new Padding(0);
      this.tableLayoutPanelMain.MinimumSize = new Size(320, 220);
      this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
      this.tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
      this.tableLayoutPanelMain.RowCount = 2;
      this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
      this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
      this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
      this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
      this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
      this.tableLayoutPanelMain.Size = new Size(480, 480);
      this.tableLayoutPanelMain.TabIndex = 0;

      this.labelNotes.AutoSize = true;
      this.labelNotes.Location = new Point(11, 29);
      this.labelNotes.Margin = new Padding(3);
      this.labelNotes.Name = "labelNotes";
      this.labelNotes.Size = new Size(231, 13);
      this.labelNotes.TabIndex = 1;
      this.labelNotes.Text = "To Add a Conditional Format:\r\n\r\n  Right click on \"Conditional Formats\",\r\n\r\n  Choose \"New Conditional Format\".\r\n\r\n  Set conditional format options.";

      this.lineLabelConditionalFormats.Dock = DockStyle.Top;
      this.lineLabelConditionalFormats.Location = new Point(11, 8);
      this.lineLabelConditionalFormats.Name = "lineLabelConditionalFormats";
      this.lineLabelConditionalFormats.Size = new Size(458, 15);
      this.lineLabelConditionalFormats.TabIndex = 0;
      this.lineLabelConditionalFormats.TabStop = false;
      this.lineLabelConditionalFormats.Text = "Conditional Formats";

      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add((Control) this.tableLayoutPanelMain);
      this.Name = "PanelConditionalFormats";
      this.Size = new Size(480, 480);
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.tableLayoutPanelMain.PerformLayout();
      this.ResumeLayout(false);
    }
}
