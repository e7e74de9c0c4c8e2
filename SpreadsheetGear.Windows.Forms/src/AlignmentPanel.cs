/*
 * Builds a settings page with two alignment lists, four orientation radio buttons with a custom
 * angle box, and three text check boxes, then hands all of these controls to an AlignmentBinding
 * that links them to settings. The constructor runs InitializeComponent, then InitializeLayout,
 * then builds the binding. ApplyOptions shows or hides each section from the options and then
 * passes the options on to the binding.
 */
using SpreadsheetGear.Windows.Forms;
#nullable disable

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class AlignmentPanel : PanelBase
{
	/// <summary>
	/// Holds every control-to-setting link for this page; ApplyOptions forwards the options to it.
	/// </summary>
	private AlignmentBinding binding;
	private IContainer components;
	private TableLayoutPanel tableLayoutPanelMain;
	private Label labelHorizontal;
	private Label labelVertical;
	private ListBox listBoxHorizontal;
	private ListBox listBoxVertical;
	private TableLayoutPanel tableLayoutPanelTextOptions;
	private PanelCheckBox checkBoxMergeCells;
	private PanelCheckBox checkBoxWrapText;
	private LineLabel lineLabelTextOptions;
	private TableLayoutPanel tableLayoutPanelOrientation;
	private NumericUpDown numericUpDownOrientCustom;
	private PanelRadioButton radioButtonOrientVert;
	private PanelRadioButton radioButtonOrientDown;
	private PanelRadioButton radioButtonOrientUp;
	private PanelRadioButton radioButtonOrientHorz;
	private LineLabel lineLabelOrientation;
	private TableLayoutPanel tableLayoutPanelOrientCustom;
	private Label labelCustomAngle;
	private PanelCheckBox checkBoxAutoSizeText;

	/// <summary>
	/// Passes a null host, so GetContext returns null for this instance and the binding is built
	/// with that null context.
	/// </summary>
	public AlignmentPanel() : this(null)
	{
	}

	internal AlignmentPanel(IPanelHost host) : base(host)
	{
		InitializeComponent();
		// Layout must run after InitializeComponent, because SetMargin needs the numeric control
		// to exist.
		this.InitializeLayout();
		// The binding takes the error provider and controls created above, so it has to be built
		// last.
		binding = new AlignmentBinding(this.GetContext(), this, this.GetErrorProvider(), this.listBoxHorizontal, this.listBoxVertical, this.radioButtonOrientHorz, this.radioButtonOrientUp, this.radioButtonOrientDown, this.radioButtonOrientVert, this.numericUpDownOrientCustom, this.checkBoxWrapText, this.checkBoxMergeCells, this.checkBoxAutoSizeText);
	}

	internal void ApplyOptions(AlignmentOptions options)
	{
		// Each option is read once; the flags are reused below for the combined visibility of the
		// custom angle row and the text options heading.
		bool showAlignment = options.ShowAlignment();
		bool showOrientation = options.ShowOrientation();
		bool showCustomAngle = options.ShowCustomAngle();
		bool showMergeCells = options.ShowMergeCells();
		bool showWrapText = options.ShowWrapText();
		bool showAutoSize = options.ShowAutoSize();
		this.labelHorizontal.Visible = showAlignment;
		this.labelVertical.Visible = showAlignment;
		this.listBoxHorizontal.Visible = showAlignment;
		this.listBoxVertical.Visible = showAlignment;
		if (!showAlignment) {
			// Row 2 is the absolute 10-pixel spacer under the alignment lists; zeroing it stops an
			// empty gap above the orientation section once the lists are hidden.
			this.tableLayoutPanelMain.RowStyles[2].Height = 0f;
		}
		this.lineLabelOrientation.Visible = showOrientation;
		this.tableLayoutPanelOrientation.Visible = showOrientation;
		// The custom angle row shows only when orientation itself is shown, so showCustomAngle
		// alone never reveals it.
		this.tableLayoutPanelOrientCustom.Visible = showOrientation & showCustomAngle;
		this.checkBoxMergeCells.Visible = showMergeCells;
		this.checkBoxWrapText.Visible = showWrapText;
		this.checkBoxAutoSizeText.Visible = showAutoSize;
		// The text options heading stays visible while at least one of its three check boxes is
		// visible.
		this.lineLabelTextOptions.Visible = showMergeCells | showWrapText | showAutoSize;
		// Visibility is set before the binding state so the binding sees the final layout.
		binding.SetAlignmentState(options);
	}

	internal override string GetDescription()
	{
		return "Select alignment options";
	}

	/// <summary>
	/// The base layout step runs first; the custom angle box then gets a margin of 3 on each side,
	/// scaled for the current DPI.
	/// </summary>
	protected override void InitializeLayout()
	{
		base.InitializeLayout();
		Padding margin = new Padding(3);
		this.SetMargin(this.numericUpDownOrientCustom, margin);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null)) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Controls are built while layout is suspended. The main table puts the alignment labels in
	/// row 0, the lists in row 1, the orientation heading and buttons in rows 3 and 4, and the text
	/// options heading and check boxes in rows 6 and 7. Row 2 is the spacer that ApplyOptions
	/// collapses. The angle box is limited to -90 through 90.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new TableLayoutPanel();
		this.labelHorizontal = new Label();
		this.labelVertical = new Label();
		this.listBoxHorizontal = new ListBox();
		this.listBoxVertical = new ListBox();
		this.lineLabelTextOptions = new LineLabel();
		this.tableLayoutPanelTextOptions = new TableLayoutPanel();
		this.checkBoxAutoSizeText = new PanelCheckBox();
		this.checkBoxMergeCells = new PanelCheckBox();
		this.checkBoxWrapText = new PanelCheckBox();
		this.lineLabelOrientation = new LineLabel();
		this.tableLayoutPanelOrientation = new TableLayoutPanel();
		this.radioButtonOrientHorz = new PanelRadioButton();
		this.radioButtonOrientDown = new PanelRadioButton();
		this.radioButtonOrientUp = new PanelRadioButton();
		this.radioButtonOrientVert = new PanelRadioButton();
		this.tableLayoutPanelOrientCustom = new TableLayoutPanel();
		this.labelCustomAngle = new Label();
		this.numericUpDownOrientCustom = new NumericUpDown();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelTextOptions.SuspendLayout();
		this.tableLayoutPanelOrientation.SuspendLayout();
		this.tableLayoutPanelOrientCustom.SuspendLayout();
		((ISupportInitialize)(this.numericUpDownOrientCustom)).BeginInit();
		this.SuspendLayout();
		//
		// tableLayoutPanelMain
		//
		this.tableLayoutPanelMain.ColumnCount = 3;
		this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
		this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
		this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
		this.tableLayoutPanelMain.Controls.Add(this.labelHorizontal, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.labelVertical, 2, 0);
		this.tableLayoutPanelMain.Controls.Add(this.listBoxHorizontal, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.listBoxVertical, 2, 1);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelTextOptions, 0, 6);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelTextOptions, 0, 7);
		this.tableLayoutPanelMain.Controls.Add(this.lineLabelOrientation, 0, 3);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelOrientation, 0, 4);
		this.tableLayoutPanelMain.Dock = DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new Point(0, 0);
		this.tableLayoutPanelMain.Margin = new Padding(0);
		this.tableLayoutPanelMain.MinimumSize = new Size(280, 220);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new Padding(8);
		this.tableLayoutPanelMain.RowCount = 8;
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelMain.Size = new Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		//
		// labelHorizontal
		//
		this.labelHorizontal.AutoSize = true;
		this.labelHorizontal.Location = new Point(11, 8);
		this.labelHorizontal.Name = "labelHorizontal";
		this.labelHorizontal.Size = new Size(57, 13);
		this.labelHorizontal.TabIndex = 0;
		this.labelHorizontal.Text = "&Horizontal:";
		//
		// labelVertical
		//
		this.labelVertical.AutoSize = true;
		this.labelVertical.Location = new Point(245, 8);
		this.labelVertical.Name = "labelVertical";
		this.labelVertical.Size = new Size(45, 13);
		this.labelVertical.TabIndex = 2;
		this.labelVertical.Text = "&Vertical:";
		//
		// listBoxHorizontal
		//
		this.listBoxHorizontal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.listBoxHorizontal.FormattingEnabled = true;
		this.listBoxHorizontal.Location = new Point(11, 24);
		this.listBoxHorizontal.Name = "listBoxHorizontal";
		this.listBoxHorizontal.ScrollAlwaysVisible = true;
		this.listBoxHorizontal.Size = new Size(223, 108);
		this.listBoxHorizontal.TabIndex = 1;
		//
		// listBoxVertical
		//
		this.listBoxVertical.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.listBoxVertical.FormattingEnabled = true;
		this.listBoxVertical.Location = new Point(245, 24);
		this.listBoxVertical.Name = "listBoxVertical";
		this.listBoxVertical.ScrollAlwaysVisible = true;
		this.listBoxVertical.Size = new Size(224, 108);
		this.listBoxVertical.TabIndex = 3;
		//
		// lineLabelTextOptions
		//
		this.tableLayoutPanelMain.SetColumnSpan(this.lineLabelTextOptions, 3);
		this.lineLabelTextOptions.Dock = DockStyle.Top;
		this.lineLabelTextOptions.Location = new Point(11, 245);
		this.lineLabelTextOptions.Name = "lineLabelTextOptions";
		this.lineLabelTextOptions.Size = new Size(458, 15);
		this.lineLabelTextOptions.TabIndex = 6;
		this.lineLabelTextOptions.TabStop = false;
		this.lineLabelTextOptions.Text = "Text options";
		//
		// tableLayoutPanelTextOptions
		//
		this.tableLayoutPanelTextOptions.AutoSize = true;
		this.tableLayoutPanelTextOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelTextOptions.ColumnCount = 3;
		this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanelTextOptions, 3);
		this.tableLayoutPanelTextOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelTextOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelTextOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelTextOptions.Controls.Add(this.checkBoxAutoSizeText, 0, 0);
		this.tableLayoutPanelTextOptions.Controls.Add(this.checkBoxMergeCells, 0, 0);
		this.tableLayoutPanelTextOptions.Controls.Add(this.checkBoxWrapText, 0, 0);
		this.tableLayoutPanelTextOptions.Location = new Point(11, 266);
		this.tableLayoutPanelTextOptions.Name = "tableLayoutPanelTextOptions";
		this.tableLayoutPanelTextOptions.RowCount = 1;
		this.tableLayoutPanelTextOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelTextOptions.Size = new Size(264, 23);
		this.tableLayoutPanelTextOptions.TabIndex = 7;
		//
		// checkBoxAutoSizeText
		//
		this.checkBoxAutoSizeText.AutoSize = true;
		this.checkBoxAutoSizeText.Location = new Point(167, 3);
		this.checkBoxAutoSizeText.Name = "checkBoxAutoSizeText";
		this.checkBoxAutoSizeText.Size = new Size(94, 17);
		this.checkBoxAutoSizeText.TabIndex = 2;
		this.checkBoxAutoSizeText.Text = "Au&tomatic size";
		this.checkBoxAutoSizeText.UseVisualStyleBackColor = true;
		//
		// checkBoxMergeCells
		//
		this.checkBoxMergeCells.AutoSize = true;
		this.checkBoxMergeCells.Location = new Point(81, 3);
		this.checkBoxMergeCells.Name = "checkBoxMergeCells";
		this.checkBoxMergeCells.Size = new Size(80, 17);
		this.checkBoxMergeCells.TabIndex = 1;
		this.checkBoxMergeCells.Text = "&Merge cells";
		this.checkBoxMergeCells.UseVisualStyleBackColor = true;
		//
		// checkBoxWrapText
		//
		this.checkBoxWrapText.AutoSize = true;
		this.checkBoxWrapText.Location = new Point(3, 3);
		this.checkBoxWrapText.Name = "checkBoxWrapText";
		this.checkBoxWrapText.Size = new Size(72, 17);
		this.checkBoxWrapText.TabIndex = 0;
		this.checkBoxWrapText.Text = "&Wrap text";
		this.checkBoxWrapText.UseVisualStyleBackColor = true;
		//
		// lineLabelOrientation
		//
		this.tableLayoutPanelMain.SetColumnSpan(this.lineLabelOrientation, 3);
		this.lineLabelOrientation.Dock = DockStyle.Top;
		this.lineLabelOrientation.Location = new Point(11, 148);
		this.lineLabelOrientation.Name = "lineLabelOrientation";
		this.lineLabelOrientation.Size = new Size(458, 15);
		this.lineLabelOrientation.TabIndex = 4;
		this.lineLabelOrientation.TabStop = false;
		this.lineLabelOrientation.Text = "Orientation";
		//
		// tableLayoutPanelOrientation
		//
		this.tableLayoutPanelOrientation.AutoSize = true;
		this.tableLayoutPanelOrientation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelOrientation.ColumnCount = 4;
		this.tableLayoutPanelMain.SetColumnSpan(this.tableLayoutPanelOrientation, 3);
		this.tableLayoutPanelOrientation.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOrientation.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOrientation.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOrientation.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOrientation.Controls.Add(this.radioButtonOrientHorz, 0, 0);
		this.tableLayoutPanelOrientation.Controls.Add(this.radioButtonOrientDown, 2, 0);
		this.tableLayoutPanelOrientation.Controls.Add(this.radioButtonOrientUp, 1, 0);
		this.tableLayoutPanelOrientation.Controls.Add(this.radioButtonOrientVert, 3, 0);
		this.tableLayoutPanelOrientation.Controls.Add(this.tableLayoutPanelOrientCustom, 0, 2);
		this.tableLayoutPanelOrientation.Location = new Point(11, 169);
		this.tableLayoutPanelOrientation.Name = "tableLayoutPanelOrientation";
		this.tableLayoutPanelOrientation.RowCount = 3;
		this.tableLayoutPanelOrientation.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelOrientation.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
		this.tableLayoutPanelOrientation.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelOrientation.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelOrientation.Size = new Size(294, 60);
		this.tableLayoutPanelOrientation.TabIndex = 5;
		//
		// radioButtonOrientHorz
		//
		this.radioButtonOrientHorz.AutoSize = true;
		this.radioButtonOrientHorz.Location = new Point(3, 3);
		this.radioButtonOrientHorz.Name = "radioButtonOrientHorz";
		this.radioButtonOrientHorz.Size = new Size(72, 17);
		this.radioButtonOrientHorz.TabIndex = 0;
		this.radioButtonOrientHorz.TabStop = true;
		this.radioButtonOrientHorz.Text = "H&orizontal";
		this.radioButtonOrientHorz.UseVisualStyleBackColor = true;
		//
		// radioButtonOrientDown
		//
		this.radioButtonOrientDown.AutoSize = true;
		this.radioButtonOrientDown.Location = new Point(149, 3);
		this.radioButtonOrientDown.Name = "radioButtonOrientDown";
		this.radioButtonOrientDown.Size = new Size(76, 17);
		this.radioButtonOrientDown.TabIndex = 2;
		this.radioButtonOrientDown.TabStop = true;
		this.radioButtonOrientDown.Text = "&Downward";
		this.radioButtonOrientDown.UseVisualStyleBackColor = true;
		//
		// radioButtonOrientUp
		//
		this.radioButtonOrientUp.AutoSize = true;
		this.radioButtonOrientUp.Location = new Point(81, 3);
		this.radioButtonOrientUp.Name = "radioButtonOrientUp";
		this.radioButtonOrientUp.Size = new Size(62, 17);
		this.radioButtonOrientUp.TabIndex = 1;
		this.radioButtonOrientUp.TabStop = true;
		this.radioButtonOrientUp.Text = "Upw&ard";
		this.radioButtonOrientUp.UseVisualStyleBackColor = true;
		//
		// radioButtonOrientVert
		//
		this.radioButtonOrientVert.AutoSize = true;
		this.radioButtonOrientVert.Location = new Point(231, 3);
		this.radioButtonOrientVert.Name = "radioButtonOrientVert";
		this.radioButtonOrientVert.Size = new Size(60, 17);
		this.radioButtonOrientVert.TabIndex = 3;
		this.radioButtonOrientVert.TabStop = true;
		this.radioButtonOrientVert.Text = "V&ertical";
		this.radioButtonOrientVert.UseVisualStyleBackColor = true;
		//
		// tableLayoutPanelOrientCustom
		//
		this.tableLayoutPanelOrientCustom.AutoSize = true;
		this.tableLayoutPanelOrientCustom.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelOrientCustom.ColumnCount = 2;
		this.tableLayoutPanelOrientation.SetColumnSpan(this.tableLayoutPanelOrientCustom, 4);
		this.tableLayoutPanelOrientCustom.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOrientCustom.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelOrientCustom.Controls.Add(this.labelCustomAngle, 0, 0);
		this.tableLayoutPanelOrientCustom.Controls.Add(this.numericUpDownOrientCustom, 1, 0);
		this.tableLayoutPanelOrientCustom.Location = new Point(3, 31);
		this.tableLayoutPanelOrientCustom.Name = "tableLayoutPanelOrientCustom";
		this.tableLayoutPanelOrientCustom.RowCount = 1;
		this.tableLayoutPanelOrientCustom.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelOrientCustom.Size = new Size(136, 26);
		this.tableLayoutPanelOrientCustom.TabIndex = 4;
		//
		// labelCustomAngle
		//
		this.labelCustomAngle.Anchor = AnchorStyles.Left;
		this.labelCustomAngle.AutoSize = true;
		this.labelCustomAngle.Location = new Point(3, 6);
		this.labelCustomAngle.Name = "label1";
		this.labelCustomAngle.Size = new Size(74, 13);
		this.labelCustomAngle.TabIndex = 0;
		this.labelCustomAngle.Text = "C&ustom angle:";
		//
		// numericUpDownOrientCustom
		//
		this.numericUpDownOrientCustom.Location = new Point(83, 3);
		this.numericUpDownOrientCustom.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
		this.numericUpDownOrientCustom.Minimum = new decimal(new int[] { 90, 0, 0, -2147483648 });
		this.numericUpDownOrientCustom.Name = "numericUpDownOrientCustom";
		this.numericUpDownOrientCustom.Size = new Size(50, 20);
		this.numericUpDownOrientCustom.TabIndex = 1;
		//
		// AlignmentPanel
		//
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelAlignment";
		this.Size = new Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelTextOptions.ResumeLayout(false);
		this.tableLayoutPanelTextOptions.PerformLayout();
		this.tableLayoutPanelOrientation.ResumeLayout(false);
		this.tableLayoutPanelOrientation.PerformLayout();
		this.tableLayoutPanelOrientCustom.ResumeLayout(false);
		this.tableLayoutPanelOrientCustom.PerformLayout();
		((ISupportInitialize)(this.numericUpDownOrientCustom)).EndInit();
		this.ResumeLayout(false);
	}
}
