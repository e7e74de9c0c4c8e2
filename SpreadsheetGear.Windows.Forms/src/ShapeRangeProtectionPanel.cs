/*
 * Lays out a Locked check box and a Lock text check box above a note, then gives both boxes, the
 * panel and its context to a ShapeLockBinder; 鸩 passes straight on to that binder's Refresh.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class ShapeRangeProtectionPanel : PanelBase
{
	private ShapeLockBinder shapeLockBinder;

	private IContainer components;

	private TableLayoutPanel tableLayoutPanelMain;

	private 茋 checkBoxLocked;

	private 茋 checkBoxLockText;

	private Label labelNotes;

	internal override string 骯()
	{
		return "Select protection options";
	}

	public ShapeRangeProtectionPanel()
		: this(null)
	{
	}

	internal ShapeRangeProtectionPanel(爂? A_0)
		: base(A_0)
	{
		InitializeComponent();
		this.鬈();
		// The binder is created after InitializeComponent because the check boxes it receives are
		// null until then.
		shapeLockBinder = new(GetContext(), this, checkBoxLocked, checkBoxLockText);
	}

	internal override void 鸩()
	{
		shapeLockBinder.Refresh();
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
		tableLayoutPanelMain = new TableLayoutPanel();
		checkBoxLocked = new 茋();
		labelNotes = new Label();
		checkBoxLockText = new 茋();
		tableLayoutPanelMain.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.Controls.Add(checkBoxLocked, 0, 0);
		tableLayoutPanelMain.Controls.Add(labelNotes, 0, 3);
		tableLayoutPanelMain.Controls.Add(checkBoxLockText, 0, 1);
		tableLayoutPanelMain.Dock = DockStyle.Fill;
		tableLayoutPanelMain.Location = new Point(0, 0);
		tableLayoutPanelMain.Margin = new Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.Padding = new Padding(8);
		tableLayoutPanelMain.RowCount = 4;
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.Size = new Size(480, 480);
		tableLayoutPanelMain.TabIndex = 0;
		checkBoxLocked.AutoSize = true;
		checkBoxLocked.Dock = DockStyle.Fill;
		checkBoxLocked.Location = new Point(11, 11);
		checkBoxLocked.Name = "checkBoxLocked";
		checkBoxLocked.Size = new Size(458, 17);
		checkBoxLocked.TabIndex = 0;
		checkBoxLocked.Text = "&Locked";
		checkBoxLocked.UseVisualStyleBackColor = true;
		labelNotes.AutoSize = true;
		labelNotes.Location = new Point(11, 97);
		labelNotes.Margin = new Padding(3);
		labelNotes.Name = "labelNotes";
		labelNotes.Size = new Size(319, 39);
		labelNotes.TabIndex = 2;
		labelNotes.Text = "You must enable worksheet protection in order for these options to\r\ntake affect.  Use the Workbook Explorer to enable and disable \r\nworksheet protection for any worksheet in a workbook.";
		checkBoxLockText.AutoSize = true;
		checkBoxLockText.Dock = DockStyle.Fill;
		checkBoxLockText.Location = new Point(11, 34);
		checkBoxLockText.Name = "checkBoxLockText";
		checkBoxLockText.Size = new Size(458, 17);
		checkBoxLockText.TabIndex = 1;
		checkBoxLockText.Text = "Lock &text";
		checkBoxLockText.UseVisualStyleBackColor = true;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(tableLayoutPanelMain);
		Name = "PanelShapeRangeProtection";
		Size = new Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
