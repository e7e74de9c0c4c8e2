/*
 * Builds a text-only panel for custom document properties. A one-column table layout holds a
 * heading line label in row 0 and, in row 1, the steps for adding a property through the context
 * menu. SetDocument stores the given properties and then calls UpdateUIInternal, while the UI
 * refresh and control-change overrides are empty.
 */
using SpreadsheetGear.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;

#nullable disable
internal partial class CustomPropertiesPanel : PanelBase
{
    private IDocumentProperties caDocumentProperties;
    private IContainer components;
    private TableLayoutPanel tableLayoutPanelMain;
    private Label labelNotes;
    private LineLabel lineLabelCustomDocumentProperties;

    public CustomPropertiesPanel()
      : this((ControlHost) null)
    {
    }

    internal CustomPropertiesPanel(ControlHost ownerControlHost)
      : base(ownerControlHost)
    {
      this.InitializeComponent();
      this.Localize();
    }

    internal void SetDocument(IDocumentProperties documentProperties)
    {
      // The properties are stored and the UI is refreshed. Nothing here is edited, because
      // ApplyControlChange does nothing.
      this.caDocumentProperties = documentProperties;
      this.UpdateUIInternal();
    }

    internal override void OnUpdateUI()
    {
    }

    internal override void ApplyControlChange(object sender)
    {
    }

    internal override string HelpText
    {
      get
      {
        // Status hint that points to the context menu, where properties are added.
        return "Right click Custom properties for available actions";
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended on the table and on the panel while properties are set, then resumed at
    /// the end, so layout is worked out once instead of after each change.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanelMain = new TableLayoutPanel();
      this.labelNotes = new Label();
      this.lineLabelCustomDocumentProperties = new LineLabel();
      this.tableLayoutPanelMain.SuspendLayout();
      this.SuspendLayout();
      this.tableLayoutPanelMain.ColumnCount = 1;
      this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanelMain.Controls.Add((Control) this.labelNotes, 0, 1);
      this.tableLayoutPanelMain.Controls.Add((Control) this.lineLabelCustomDocumentProperties, 0, 0);
      this.tableLayoutPanelMain.Dock = DockStyle.Fill;
      this.tableLayoutPanelMain.Location = new Point(0, 0);
      this.tableLayoutPanelMain.Margin = new Padding(0);
      this.tableLayoutPanelMain.MinimumSize = new Size(280, 220);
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
      this.labelNotes.Size = new Size(268, 117);
      this.labelNotes.TabIndex = 1;
      this.labelNotes.Text = "To Add a Custom Document Property:\r\n\r\n  Right click on \"Custom Properties\",\r\n\r\n  Choose \"New Custom Document Property\".\r\n\r\n  Type the name of the new custom document property.\r\n\r\n  Set the custom property type and value.";

      this.lineLabelCustomDocumentProperties.Dock = DockStyle.Top;
      this.lineLabelCustomDocumentProperties.Location = new Point(11, 8);
      this.lineLabelCustomDocumentProperties.Name = "lineLabelCustomDocumentProperties";
      this.lineLabelCustomDocumentProperties.Size = new Size(458, 15);
      this.lineLabelCustomDocumentProperties.TabIndex = 0;
      this.lineLabelCustomDocumentProperties.TabStop = false;
      this.lineLabelCustomDocumentProperties.Text = "Custom document properties";

      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add((Control) this.tableLayoutPanelMain);
      this.Name = "PanelCustomDocumentProperties";
      this.Size = new Size(480, 480);
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.tableLayoutPanelMain.PerformLayout();
      this.ResumeLayout(false);
    }
}
