using SpreadsheetGear.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;

partial class ChartAxisValuePanel
{
  private System.ComponentModel.IContainer components = null;

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

  #region Component Designer generated code

  private void InitializeComponent()
  {
    this._tableLayoutPanelMain = new TableLayoutPanel();
    this._tableLayoutPanelCrosses = new TableLayoutPanel();
    this._radioButtonCrossesAuto = new RadioButtonEx();
    this._radioButtonCrossesMin = new RadioButtonEx();
    this._radioButtonCrossesMax = new RadioButtonEx();
    this._radioButtonCrossesCustom = new RadioButtonEx();
    this._textBoxCrosses = new TextBox();
    this._lineLabelCrosses = new LineLabel();
    this._lineLabelScale = new LineLabel();
    this._lineLabelDisplayOptions = new LineLabel();
    this._tableLayoutPanelDisplayOptions = new TableLayoutPanel();
    this._tableLayoutPanelOptions = new TableLayoutPanel();
    this._checkBoxHasAxis = new CheckBoxEx();
    this._checkBoxHasMajorGridlines = new CheckBoxEx();
    this._checkBoxHasMinorGridlines = new CheckBoxEx();
    this._checkBoxReversed = new CheckBoxEx();
    this._tableLayoutPanelTickLabels = new TableLayoutPanel();
    this._comboBoxMinorTickMark = new ComboBox();
    this._comboBoxTickLabelPosition = new ComboBox();
    this._comboBoxMajorTickMark = new ComboBox();
    this._labelTickLabelPosition = new Label();
    this._labelMajorTickMark = new Label();
    this._labelMinorTickMark = new Label();
    this._tableLayoutPanelScale = new TableLayoutPanel();
    this._labelMajor = new Label();
    this._labelMax = new Label();
    this._labelMin = new Label();
    this._labelMinor = new Label();
    this._tableLayoutPanelMin = new TableLayoutPanel();
    this._radioButtonMinAuto = new RadioButtonEx();
    this._radioButtonMinManual = new RadioButtonEx();
    this._textBoxMin = new TextBox();
    this._tableLayoutPanelMax = new TableLayoutPanel();
    this._radioButtonMaxAuto = new RadioButtonEx();
    this._radioButtonMaxManual = new RadioButtonEx();
    this._textBoxMax = new TextBox();
    this._tableLayoutPanelMajor = new TableLayoutPanel();
    this._radioButtonMajorAuto = new RadioButtonEx();
    this._radioButtonMajorManual = new RadioButtonEx();
    this._textBoxMajor = new TextBox();
    this._tableLayoutPanelMinor = new TableLayoutPanel();
    this._textBoxMinor = new TextBox();
    this._radioButtonMinorManual = new RadioButtonEx();
    this._radioButtonMinorAuto = new RadioButtonEx();
    this._tableLayoutPanelLogarithmic = new TableLayoutPanel();
    this._checkBoxLogarithmic = new CheckBoxEx();
    this._labelLogBase = new Label();
    this._textBoxLogBase = new TextBox();
    this._tableLayoutPanelMain.SuspendLayout();
    this._tableLayoutPanelCrosses.SuspendLayout();
    this._tableLayoutPanelDisplayOptions.SuspendLayout();
    this._tableLayoutPanelOptions.SuspendLayout();
    this._tableLayoutPanelTickLabels.SuspendLayout();
    this._tableLayoutPanelScale.SuspendLayout();
    this._tableLayoutPanelMin.SuspendLayout();
    this._tableLayoutPanelMax.SuspendLayout();
    this._tableLayoutPanelMajor.SuspendLayout();
    this._tableLayoutPanelMinor.SuspendLayout();
    this._tableLayoutPanelLogarithmic.SuspendLayout();
    this.SuspendLayout();
    // 
    // _tableLayoutPanelMain
    // 
    this._tableLayoutPanelMain.ColumnCount = 1;
    this._tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
    this._tableLayoutPanelMain.Controls.Add(this._tableLayoutPanelCrosses, 0, 8);
    this._tableLayoutPanelMain.Controls.Add(this._lineLabelCrosses, 0, 7);
    this._tableLayoutPanelMain.Controls.Add(this._lineLabelScale, 0, 3);
    this._tableLayoutPanelMain.Controls.Add(this._lineLabelDisplayOptions, 0, 0);
    this._tableLayoutPanelMain.Controls.Add(this._tableLayoutPanelDisplayOptions, 0, 1);
    this._tableLayoutPanelMain.Controls.Add(this._tableLayoutPanelScale, 0, 4);
    this._tableLayoutPanelMain.Controls.Add(this._tableLayoutPanelLogarithmic, 0, 5);
    this._tableLayoutPanelMain.Dock = DockStyle.Fill;
    this._tableLayoutPanelMain.Location = new Point(0, 0);
    this._tableLayoutPanelMain.Margin = new Padding(0);
    this._tableLayoutPanelMain.Name = "tableLayoutPanelMain";
    this._tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
    this._tableLayoutPanelMain.RowCount = 9;
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMain.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMain.Size = new Size(480, 480);
    this._tableLayoutPanelMain.TabIndex = 0;
    // 
    // _tableLayoutPanelCrosses
    // 
    this._tableLayoutPanelCrosses.AutoSize = true;
    this._tableLayoutPanelCrosses.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelCrosses.ColumnCount = 6;
    this._tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelCrosses.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
    this._tableLayoutPanelCrosses.Controls.Add(this._radioButtonCrossesAuto, 0, 0);
    this._tableLayoutPanelCrosses.Controls.Add(this._radioButtonCrossesMin, 1, 0);
    this._tableLayoutPanelCrosses.Controls.Add(this._radioButtonCrossesMax, 2, 0);
    this._tableLayoutPanelCrosses.Controls.Add(this._radioButtonCrossesCustom, 3, 0);
    this._tableLayoutPanelCrosses.Controls.Add(this._textBoxCrosses, 4, 0);
    this._tableLayoutPanelCrosses.Location = new Point(11, 303);
    this._tableLayoutPanelCrosses.Name = "tableLayoutPanelCrosses";
    this._tableLayoutPanelCrosses.RowCount = 1;
    this._tableLayoutPanelCrosses.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelCrosses.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
    this._tableLayoutPanelCrosses.Size = new Size(384, 23);
    this._tableLayoutPanelCrosses.TabIndex = 6;
    // 
    // _radioButtonCrossesAuto
    // 
    this._radioButtonCrossesAuto.AutoSize = true;
    this._radioButtonCrossesAuto.Location = new Point(3, 3);
    this._radioButtonCrossesAuto.Name = "radioButtonCrossesAuto";
    this._radioButtonCrossesAuto.Size = new Size(47, 17);
    this._radioButtonCrossesAuto.TabIndex = 0;
    this._radioButtonCrossesAuto.TabStop = true;
    this._radioButtonCrossesAuto.Text = "Aut&o";
    this._radioButtonCrossesAuto.UseVisualStyleBackColor = true;
    this._radioButtonCrossesAuto.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _radioButtonCrossesMin
    // 
    this._radioButtonCrossesMin.AutoSize = true;
    this._radioButtonCrossesMin.Location = new Point(56, 3);
    this._radioButtonCrossesMin.Name = "radioButtonCrossesMin";
    this._radioButtonCrossesMin.Size = new Size(66, 17);
    this._radioButtonCrossesMin.TabIndex = 1;
    this._radioButtonCrossesMin.TabStop = true;
    this._radioButtonCrossesMin.Text = "M&inimum";
    this._radioButtonCrossesMin.UseVisualStyleBackColor = true;
    this._radioButtonCrossesMin.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _radioButtonCrossesMax
    // 
    this._radioButtonCrossesMax.AutoSize = true;
    this._radioButtonCrossesMax.Location = new Point(128, 3);
    this._radioButtonCrossesMax.Name = "radioButtonCrossesMax";
    this._radioButtonCrossesMax.Size = new Size(69, 17);
    this._radioButtonCrossesMax.TabIndex = 2;
    this._radioButtonCrossesMax.TabStop = true;
    this._radioButtonCrossesMax.Text = "Ma&ximum";
    this._radioButtonCrossesMax.UseVisualStyleBackColor = true;
    this._radioButtonCrossesMax.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _radioButtonCrossesCustom
    // 
    this._radioButtonCrossesCustom.AutoSize = true;
    this._radioButtonCrossesCustom.Location = new Point(203, 3);
    this._radioButtonCrossesCustom.Name = "radioButtonCrossesCustom";
    this._radioButtonCrossesCustom.Size = new Size(60, 17);
    this._radioButtonCrossesCustom.TabIndex = 3;
    this._radioButtonCrossesCustom.TabStop = true;
    this._radioButtonCrossesCustom.Text = "&Custom";
    this._radioButtonCrossesCustom.UseVisualStyleBackColor = true;
    this._radioButtonCrossesCustom.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _textBoxCrosses
    // 
    this._textBoxCrosses.Location = new Point(269, 0);
    this._textBoxCrosses.Margin = new Padding(3, 0, 0, 0);
    this._textBoxCrosses.Name = "textBoxCrosses";
    this._textBoxCrosses.Size = new Size(75, 20);
    this._textBoxCrosses.TabIndex = 4;
    // 
    // _lineLabelCrosses
    // 
    this._lineLabelCrosses.Dock = DockStyle.Top;
    this._lineLabelCrosses.Location = new Point(11, 282);
    this._lineLabelCrosses.Name = "lineLabelCrosses";
    this._lineLabelCrosses.Size = new Size(458, 15);
    this._lineLabelCrosses.TabIndex = 5;
    this._lineLabelCrosses.TabStop = false;
    this._lineLabelCrosses.Text = "Axis crosses";
    // 
    // _lineLabelScale
    // 
    this._lineLabelScale.Dock = DockStyle.Top;
    this._lineLabelScale.Location = new Point(11, 132);
    this._lineLabelScale.Name = "lineLabelScale";
    this._lineLabelScale.Size = new Size(458, 15);
    this._lineLabelScale.TabIndex = 2;
    this._lineLabelScale.TabStop = false;
    this._lineLabelScale.Text = "Value scale";
    // 
    // _lineLabelDisplayOptions
    // 
    this._lineLabelDisplayOptions.Dock = DockStyle.Top;
    this._lineLabelDisplayOptions.Location = new Point(11, 8);
    this._lineLabelDisplayOptions.Name = "lineLabelDisplayOptions";
    this._lineLabelDisplayOptions.Size = new Size(458, 15);
    this._lineLabelDisplayOptions.TabIndex = 0;
    this._lineLabelDisplayOptions.TabStop = false;
    this._lineLabelDisplayOptions.Text = "Display options";
    // 
    // _tableLayoutPanelDisplayOptions
    // 
    this._tableLayoutPanelDisplayOptions.AutoSize = true;
    this._tableLayoutPanelDisplayOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelDisplayOptions.ColumnCount = 2;
    this._tableLayoutPanelDisplayOptions.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelDisplayOptions.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelDisplayOptions.Controls.Add(this._tableLayoutPanelOptions, 0, 0);
    this._tableLayoutPanelDisplayOptions.Controls.Add(this._tableLayoutPanelTickLabels, 1, 0);
    this._tableLayoutPanelDisplayOptions.Location = new Point(8, 26);
    this._tableLayoutPanelDisplayOptions.Margin = new Padding(0);
    this._tableLayoutPanelDisplayOptions.Name = "tableLayoutPanelDisplayOptions";
    this._tableLayoutPanelDisplayOptions.RowCount = 1;
    this._tableLayoutPanelDisplayOptions.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelDisplayOptions.Size = new Size(319, 98);
    this._tableLayoutPanelDisplayOptions.TabIndex = 1;
    // 
    // _tableLayoutPanelOptions
    // 
    this._tableLayoutPanelOptions.AutoSize = true;
    this._tableLayoutPanelOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelOptions.ColumnCount = 1;
    this._tableLayoutPanelOptions.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelOptions.Controls.Add(this._checkBoxHasAxis, 0, 0);
    this._tableLayoutPanelOptions.Controls.Add(this._checkBoxHasMajorGridlines, 0, 1);
    this._tableLayoutPanelOptions.Controls.Add(this._checkBoxHasMinorGridlines, 0, 2);
    this._tableLayoutPanelOptions.Controls.Add(this._checkBoxReversed, 0, 3);
    this._tableLayoutPanelOptions.Location = new Point(3, 3);
    this._tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
    this._tableLayoutPanelOptions.RowCount = 4;
    this._tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelOptions.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelOptions.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
    this._tableLayoutPanelOptions.Size = new Size(100, 92);
    this._tableLayoutPanelOptions.TabIndex = 0;
    // 
    // _checkBoxHasAxis
    // 
    this._checkBoxHasAxis.AutoSize = true;
    this._checkBoxHasAxis.Location = new Point(3, 3);
    this._checkBoxHasAxis.Name = "checkBoxHasAxis";
    this._checkBoxHasAxis.Size = new Size(74, 17);
    this._checkBoxHasAxis.TabIndex = 0;
    this._checkBoxHasAxis.Text = "&Show axis";
    this._checkBoxHasAxis.UseVisualStyleBackColor = true;
    this._checkBoxHasAxis.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
    // 
    // _checkBoxHasMajorGridlines
    // 
    this._checkBoxHasMajorGridlines.AutoSize = true;
    this._checkBoxHasMajorGridlines.Location = new Point(3, 26);
    this._checkBoxHasMajorGridlines.Name = "checkBoxHasMajorGridlines";
    this._checkBoxHasMajorGridlines.Size = new Size(93, 17);
    this._checkBoxHasMajorGridlines.TabIndex = 1;
    this._checkBoxHasMajorGridlines.Text = "Major gridlin&es";
    this._checkBoxHasMajorGridlines.UseVisualStyleBackColor = true;
    this._checkBoxHasMajorGridlines.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
    // 
    // _checkBoxHasMinorGridlines
    // 
    this._checkBoxHasMinorGridlines.AutoSize = true;
    this._checkBoxHasMinorGridlines.Location = new Point(3, 49);
    this._checkBoxHasMinorGridlines.Name = "checkBoxHasMinorGridlines";
    this._checkBoxHasMinorGridlines.Size = new Size(93, 17);
    this._checkBoxHasMinorGridlines.TabIndex = 2;
    this._checkBoxHasMinorGridlines.Text = "Minor gri&dlines";
    this._checkBoxHasMinorGridlines.UseVisualStyleBackColor = true;
    this._checkBoxHasMinorGridlines.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
    // 
    // _checkBoxReversed
    // 
    this._checkBoxReversed.AutoSize = true;
    this._checkBoxReversed.Location = new Point(3, 72);
    this._checkBoxReversed.Name = "checkBoxReversed";
    this._checkBoxReversed.Size = new Size(94, 17);
    this._checkBoxReversed.TabIndex = 3;
    this._checkBoxReversed.Text = "&Reverse scale";
    this._checkBoxReversed.UseVisualStyleBackColor = true;
    this._checkBoxReversed.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
    // 
    // _tableLayoutPanelTickLabels
    // 
    this._tableLayoutPanelTickLabels.AutoSize = true;
    this._tableLayoutPanelTickLabels.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelTickLabels.ColumnCount = 2;
    this._tableLayoutPanelTickLabels.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelTickLabels.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelTickLabels.Controls.Add(this._comboBoxMinorTickMark, 1, 1);
    this._tableLayoutPanelTickLabels.Controls.Add(this._comboBoxTickLabelPosition, 1, 2);
    this._tableLayoutPanelTickLabels.Controls.Add(this._comboBoxMajorTickMark, 1, 0);
    this._tableLayoutPanelTickLabels.Controls.Add(this._labelTickLabelPosition, 0, 2);
    this._tableLayoutPanelTickLabels.Controls.Add(this._labelMajorTickMark, 0, 0);
    this._tableLayoutPanelTickLabels.Controls.Add(this._labelMinorTickMark, 0, 1);
    this._tableLayoutPanelTickLabels.Location = new Point(109, 3);
    this._tableLayoutPanelTickLabels.Name = "tableLayoutPanelTickLabels";
    this._tableLayoutPanelTickLabels.RowCount = 3;
    this._tableLayoutPanelTickLabels.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelTickLabels.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelTickLabels.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelTickLabels.Size = new Size(207, 81);
    this._tableLayoutPanelTickLabels.TabIndex = 1;
    // 
    // _comboBoxMinorTickMark
    // 
    this._comboBoxMinorTickMark.DropDownStyle = ComboBoxStyle.DropDownList;
    this._comboBoxMinorTickMark.FormattingEnabled = true;
    this._comboBoxMinorTickMark.Items.AddRange(new object[] {
        "None",
        "Inside",
        "Outside",
        "Cross"});
    this._comboBoxMinorTickMark.Location = new Point(104, 30);
    this._comboBoxMinorTickMark.Name = "comboBoxMinorTickMark";
    this._comboBoxMinorTickMark.Size = new Size(100, 21);
    this._comboBoxMinorTickMark.TabIndex = 3;
    this._comboBoxMinorTickMark.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
    // 
    // _comboBoxTickLabelPosition
    // 
    this._comboBoxTickLabelPosition.DropDownStyle = ComboBoxStyle.DropDownList;
    this._comboBoxTickLabelPosition.FormattingEnabled = true;
    this._comboBoxTickLabelPosition.Items.AddRange(new object[] {
        "None",
        "Low",
        "High",
        "Next to Axis"});
    this._comboBoxTickLabelPosition.Location = new Point(104, 57);
    this._comboBoxTickLabelPosition.Name = "comboBoxTickLabelPosition";
    this._comboBoxTickLabelPosition.Size = new Size(100, 21);
    this._comboBoxTickLabelPosition.TabIndex = 5;
    this._comboBoxTickLabelPosition.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
    // 
    // _comboBoxMajorTickMark
    // 
    this._comboBoxMajorTickMark.DropDownStyle = ComboBoxStyle.DropDownList;
    this._comboBoxMajorTickMark.FormattingEnabled = true;
    this._comboBoxMajorTickMark.Items.AddRange(new object[] {
        "None",
        "Inside",
        "Outside",
        "Cross"});
    this._comboBoxMajorTickMark.Location = new Point(104, 3);
    this._comboBoxMajorTickMark.Name = "comboBoxMajorTickMark";
    this._comboBoxMajorTickMark.Size = new Size(100, 21);
    this._comboBoxMajorTickMark.TabIndex = 1;
    this._comboBoxMajorTickMark.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
    // 
    // _labelTickLabelPosition
    // 
    this._labelTickLabelPosition.Anchor = AnchorStyles.Left;
    this._labelTickLabelPosition.AutoSize = true;
    this._labelTickLabelPosition.Location = new Point(3, 61);
    this._labelTickLabelPosition.Name = "labelTickLabelPosition";
    this._labelTickLabelPosition.Size = new Size(95, 13);
    this._labelTickLabelPosition.TabIndex = 4;
    this._labelTickLabelPosition.Text = "Tick label &position:";
    // 
    // _labelMajorTickMark
    // 
    this._labelMajorTickMark.Anchor = AnchorStyles.Left;
    this._labelMajorTickMark.AutoSize = true;
    this._labelMajorTickMark.Location = new Point(3, 7);
    this._labelMajorTickMark.Name = "labelMajorTickMark";
    this._labelMajorTickMark.Size = new Size(87, 13);
    this._labelMajorTickMark.TabIndex = 0;
    this._labelMajorTickMark.Text = "Major tic&k marks:";
    // 
    // _labelMinorTickMark
    // 
    this._labelMinorTickMark.Anchor = AnchorStyles.Left;
    this._labelMinorTickMark.AutoSize = true;
    this._labelMinorTickMark.Location = new Point(3, 34);
    this._labelMinorTickMark.Name = "labelMinorTickMark";
    this._labelMinorTickMark.Size = new Size(87, 13);
    this._labelMinorTickMark.TabIndex = 2;
    this._labelMinorTickMark.Text = "Minor tic&k marks:";
    // 
    // _tableLayoutPanelScale
    // 
    this._tableLayoutPanelScale.AutoSize = true;
    this._tableLayoutPanelScale.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelScale.ColumnCount = 2;
    this._tableLayoutPanelScale.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelScale.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelScale.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
    this._tableLayoutPanelScale.Controls.Add(this._labelMajor, 0, 2);
    this._tableLayoutPanelScale.Controls.Add(this._labelMax, 0, 1);
    this._tableLayoutPanelScale.Controls.Add(this._labelMin, 0, 0);
    this._tableLayoutPanelScale.Controls.Add(this._labelMinor, 0, 3);
    this._tableLayoutPanelScale.Controls.Add(this._tableLayoutPanelMin, 1, 0);
    this._tableLayoutPanelScale.Controls.Add(this._tableLayoutPanelMax, 1, 1);
    this._tableLayoutPanelScale.Controls.Add(this._tableLayoutPanelMajor, 1, 2);
    this._tableLayoutPanelScale.Controls.Add(this._tableLayoutPanelMinor, 1, 3);
    this._tableLayoutPanelScale.Location = new Point(11, 153);
    this._tableLayoutPanelScale.Name = "tableLayoutPanelScale";
    this._tableLayoutPanelScale.RowCount = 4;
    this._tableLayoutPanelScale.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelScale.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelScale.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelScale.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelScale.Size = new Size(299, 92);
    this._tableLayoutPanelScale.TabIndex = 3;
    // 
    // _labelMajor
    // 
    this._labelMajor.Anchor = AnchorStyles.Left;
    this._labelMajor.AutoSize = true;
    this._labelMajor.Location = new Point(3, 51);
    this._labelMajor.Name = "labelMajor";
    this._labelMajor.Size = new Size(56, 13);
    this._labelMajor.TabIndex = 4;
    this._labelMajor.Text = "Major unit:";
    // 
    // _labelMax
    // 
    this._labelMax.Anchor = AnchorStyles.Left;
    this._labelMax.AutoSize = true;
    this._labelMax.Location = new Point(3, 28);
    this._labelMax.Name = "labelMax";
    this._labelMax.Size = new Size(54, 13);
    this._labelMax.TabIndex = 2;
    this._labelMax.Text = "Maximum:";
    // 
    // _labelMin
    // 
    this._labelMin.Anchor = AnchorStyles.Left;
    this._labelMin.AutoSize = true;
    this._labelMin.Location = new Point(3, 5);
    this._labelMin.Name = "labelMin";
    this._labelMin.Size = new Size(51, 13);
    this._labelMin.TabIndex = 0;
    this._labelMin.Text = "Minimum:";
    // 
    // _labelMinor
    // 
    this._labelMinor.Anchor = AnchorStyles.Left;
    this._labelMinor.AutoSize = true;
    this._labelMinor.Location = new Point(3, 74);
    this._labelMinor.Name = "labelMinor";
    this._labelMinor.Size = new Size(56, 13);
    this._labelMinor.TabIndex = 6;
    this._labelMinor.Text = "Minor unit:";
    // 
    // _tableLayoutPanelMin
    // 
    this._tableLayoutPanelMin.AutoSize = true;
    this._tableLayoutPanelMin.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelMin.ColumnCount = 4;
    this._tableLayoutPanelMin.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMin.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMin.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMin.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
    this._tableLayoutPanelMin.Controls.Add(this._radioButtonMinAuto, 0, 0);
    this._tableLayoutPanelMin.Controls.Add(this._radioButtonMinManual, 1, 0);
    this._tableLayoutPanelMin.Controls.Add(this._textBoxMin, 2, 0);
    this._tableLayoutPanelMin.Location = new Point(62, 0);
    this._tableLayoutPanelMin.Margin = new Padding(0);
    this._tableLayoutPanelMin.Name = "tableLayoutPanelMin";
    this._tableLayoutPanelMin.RowCount = 1;
    this._tableLayoutPanelMin.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMin.Size = new Size(237, 23);
    this._tableLayoutPanelMin.TabIndex = 1;
    // 
    // _radioButtonMinAuto
    // 
    this._radioButtonMinAuto.AutoSize = true;
    this._radioButtonMinAuto.Location = new Point(3, 3);
    this._radioButtonMinAuto.Name = "radioButtonMinAuto";
    this._radioButtonMinAuto.Size = new Size(47, 17);
    this._radioButtonMinAuto.TabIndex = 0;
    this._radioButtonMinAuto.TabStop = true;
    this._radioButtonMinAuto.Text = "&Auto";
    this._radioButtonMinAuto.UseVisualStyleBackColor = true;
    this._radioButtonMinAuto.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _radioButtonMinManual
    // 
    this._radioButtonMinManual.AutoSize = true;
    this._radioButtonMinManual.Location = new Point(56, 3);
    this._radioButtonMinManual.Name = "radioButtonMinManual";
    this._radioButtonMinManual.Size = new Size(60, 17);
    this._radioButtonMinManual.TabIndex = 1;
    this._radioButtonMinManual.TabStop = true;
    this._radioButtonMinManual.Text = "&Manual";
    this._radioButtonMinManual.UseVisualStyleBackColor = true;
    this._radioButtonMinManual.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _textBoxMin
    // 
    this._textBoxMin.Location = new Point(122, 0);
    this._textBoxMin.Margin = new Padding(3, 0, 0, 0);
    this._textBoxMin.Name = "textBoxMin";
    this._textBoxMin.Size = new Size(75, 20);
    this._textBoxMin.TabIndex = 2;
    // 
    // _tableLayoutPanelMax
    // 
    this._tableLayoutPanelMax.AutoSize = true;
    this._tableLayoutPanelMax.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelMax.ColumnCount = 4;
    this._tableLayoutPanelMax.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMax.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMax.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMax.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
    this._tableLayoutPanelMax.Controls.Add(this._radioButtonMaxAuto, 0, 0);
    this._tableLayoutPanelMax.Controls.Add(this._radioButtonMaxManual, 1, 0);
    this._tableLayoutPanelMax.Controls.Add(this._textBoxMax, 2, 0);
    this._tableLayoutPanelMax.Location = new Point(62, 23);
    this._tableLayoutPanelMax.Margin = new Padding(0);
    this._tableLayoutPanelMax.Name = "tableLayoutPanelMax";
    this._tableLayoutPanelMax.RowCount = 1;
    this._tableLayoutPanelMax.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMax.Size = new Size(237, 23);
    this._tableLayoutPanelMax.TabIndex = 3;
    // 
    // _radioButtonMaxAuto
    // 
    this._radioButtonMaxAuto.AutoSize = true;
    this._radioButtonMaxAuto.Location = new Point(3, 3);
    this._radioButtonMaxAuto.Name = "radioButtonMaxAuto";
    this._radioButtonMaxAuto.Size = new Size(47, 17);
    this._radioButtonMaxAuto.TabIndex = 0;
    this._radioButtonMaxAuto.TabStop = true;
    this._radioButtonMaxAuto.Text = "A&uto";
    this._radioButtonMaxAuto.UseVisualStyleBackColor = true;
    this._radioButtonMaxAuto.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _radioButtonMaxManual
    // 
    this._radioButtonMaxManual.AutoSize = true;
    this._radioButtonMaxManual.Location = new Point(56, 3);
    this._radioButtonMaxManual.Name = "radioButtonMaxManual";
    this._radioButtonMaxManual.Size = new Size(60, 17);
    this._radioButtonMaxManual.TabIndex = 1;
    this._radioButtonMaxManual.TabStop = true;
    this._radioButtonMaxManual.Text = "Ma&nual";
    this._radioButtonMaxManual.UseVisualStyleBackColor = true;
    this._radioButtonMaxManual.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _textBoxMax
    // 
    this._textBoxMax.Location = new Point(122, 0);
    this._textBoxMax.Margin = new Padding(3, 0, 0, 0);
    this._textBoxMax.Name = "textBoxMax";
    this._textBoxMax.Size = new Size(75, 20);
    this._textBoxMax.TabIndex = 2;
    // 
    // _tableLayoutPanelMajor
    // 
    this._tableLayoutPanelMajor.AutoSize = true;
    this._tableLayoutPanelMajor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelMajor.ColumnCount = 4;
    this._tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMajor.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
    this._tableLayoutPanelMajor.Controls.Add(this._radioButtonMajorAuto, 0, 0);
    this._tableLayoutPanelMajor.Controls.Add(this._radioButtonMajorManual, 1, 0);
    this._tableLayoutPanelMajor.Controls.Add(this._textBoxMajor, 2, 0);
    this._tableLayoutPanelMajor.Location = new Point(62, 46);
    this._tableLayoutPanelMajor.Margin = new Padding(0);
    this._tableLayoutPanelMajor.Name = "tableLayoutPanelMajor";
    this._tableLayoutPanelMajor.RowCount = 1;
    this._tableLayoutPanelMajor.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMajor.Size = new Size(237, 23);
    this._tableLayoutPanelMajor.TabIndex = 5;
    // 
    // _radioButtonMajorAuto
    // 
    this._radioButtonMajorAuto.AutoSize = true;
    this._radioButtonMajorAuto.Location = new Point(3, 3);
    this._radioButtonMajorAuto.Name = "radioButtonMajorAuto";
    this._radioButtonMajorAuto.Size = new Size(47, 17);
    this._radioButtonMajorAuto.TabIndex = 0;
    this._radioButtonMajorAuto.TabStop = true;
    this._radioButtonMajorAuto.Text = "Au&to";
    this._radioButtonMajorAuto.UseVisualStyleBackColor = true;
    this._radioButtonMajorAuto.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _radioButtonMajorManual
    // 
    this._radioButtonMajorManual.AutoSize = true;
    this._radioButtonMajorManual.Location = new Point(56, 3);
    this._radioButtonMajorManual.Name = "radioButtonMajorManual";
    this._radioButtonMajorManual.Size = new Size(60, 17);
    this._radioButtonMajorManual.TabIndex = 1;
    this._radioButtonMajorManual.TabStop = true;
    this._radioButtonMajorManual.Text = "Man&ual";
    this._radioButtonMajorManual.UseVisualStyleBackColor = true;
    this._radioButtonMajorManual.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _textBoxMajor
    // 
    this._textBoxMajor.Location = new Point(122, 0);
    this._textBoxMajor.Margin = new Padding(3, 0, 0, 0);
    this._textBoxMajor.Name = "textBoxMajor";
    this._textBoxMajor.Size = new Size(75, 20);
    this._textBoxMajor.TabIndex = 2;
    // 
    // _tableLayoutPanelMinor
    // 
    this._tableLayoutPanelMinor.AutoSize = true;
    this._tableLayoutPanelMinor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelMinor.ColumnCount = 4;
    this._tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelMinor.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
    this._tableLayoutPanelMinor.Controls.Add(this._textBoxMinor, 2, 0);
    this._tableLayoutPanelMinor.Controls.Add(this._radioButtonMinorManual, 1, 0);
    this._tableLayoutPanelMinor.Controls.Add(this._radioButtonMinorAuto, 0, 0);
    this._tableLayoutPanelMinor.Location = new Point(62, 69);
    this._tableLayoutPanelMinor.Margin = new Padding(0);
    this._tableLayoutPanelMinor.Name = "tableLayoutPanelMinor";
    this._tableLayoutPanelMinor.RowCount = 1;
    this._tableLayoutPanelMinor.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelMinor.Size = new Size(237, 23);
    this._tableLayoutPanelMinor.TabIndex = 7;
    // 
    // _textBoxMinor
    // 
    this._textBoxMinor.Location = new Point(122, 0);
    this._textBoxMinor.Margin = new Padding(3, 0, 0, 0);
    this._textBoxMinor.Name = "textBoxMinor";
    this._textBoxMinor.Size = new Size(75, 20);
    this._textBoxMinor.TabIndex = 2;
    // 
    // _radioButtonMinorManual
    // 
    this._radioButtonMinorManual.AutoSize = true;
    this._radioButtonMinorManual.Location = new Point(56, 3);
    this._radioButtonMinorManual.Name = "radioButtonMinorManual";
    this._radioButtonMinorManual.Size = new Size(60, 17);
    this._radioButtonMinorManual.TabIndex = 1;
    this._radioButtonMinorManual.TabStop = true;
    this._radioButtonMinorManual.Text = "Man&ual";
    this._radioButtonMinorManual.UseVisualStyleBackColor = true;
    this._radioButtonMinorManual.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _radioButtonMinorAuto
    // 
    this._radioButtonMinorAuto.AutoSize = true;
    this._radioButtonMinorAuto.Location = new Point(3, 3);
    this._radioButtonMinorAuto.Name = "radioButtonMinorAuto";
    this._radioButtonMinorAuto.Size = new Size(47, 17);
    this._radioButtonMinorAuto.TabIndex = 0;
    this._radioButtonMinorAuto.TabStop = true;
    this._radioButtonMinorAuto.Text = "Aut&o";
    this._radioButtonMinorAuto.UseVisualStyleBackColor = true;
    this._radioButtonMinorAuto.CheckedChanged += new System.EventHandler(this._radioButton_CheckedChanged);
    // 
    // _tableLayoutPanelLogarithmic
    // 
    this._tableLayoutPanelLogarithmic.AutoSize = true;
    this._tableLayoutPanelLogarithmic.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    this._tableLayoutPanelLogarithmic.ColumnCount = 5;
    this._tableLayoutPanelLogarithmic.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelLogarithmic.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
    this._tableLayoutPanelLogarithmic.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelLogarithmic.ColumnStyles.Add(new ColumnStyle());
    this._tableLayoutPanelLogarithmic.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
    this._tableLayoutPanelLogarithmic.Controls.Add(this._checkBoxLogarithmic, 0, 0);
    this._tableLayoutPanelLogarithmic.Controls.Add(this._labelLogBase, 2, 0);
    this._tableLayoutPanelLogarithmic.Controls.Add(this._textBoxLogBase, 3, 0);
    this._tableLayoutPanelLogarithmic.Location = new Point(11, 251);
    this._tableLayoutPanelLogarithmic.Name = "tableLayoutPanelLogarithmic";
    this._tableLayoutPanelLogarithmic.RowCount = 1;
    this._tableLayoutPanelLogarithmic.RowStyles.Add(new RowStyle());
    this._tableLayoutPanelLogarithmic.Size = new Size(221, 20);
    this._tableLayoutPanelLogarithmic.TabIndex = 4;
    // 
    // _checkBoxLogarithmic
    // 
    this._checkBoxLogarithmic.Anchor = AnchorStyles.Left;
    this._checkBoxLogarithmic.AutoSize = true;
    this._checkBoxLogarithmic.Location = new Point(6, 1);
    this._checkBoxLogarithmic.Margin = new Padding(6, 0, 0, 0);
    this._checkBoxLogarithmic.Name = "checkBoxLogarithmic";
    this._checkBoxLogarithmic.Size = new Size(80, 17);
    this._checkBoxLogarithmic.TabIndex = 0;
    this._checkBoxLogarithmic.Text = "&Logarithmic";
    this._checkBoxLogarithmic.UseVisualStyleBackColor = true;
    this._checkBoxLogarithmic.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
    // 
    // _labelLogBase
    // 
    this._labelLogBase.Anchor = AnchorStyles.Left;
    this._labelLogBase.AutoSize = true;
    this._labelLogBase.Location = new Point(97, 3);
    this._labelLogBase.Margin = new Padding(6, 0, 3, 0);
    this._labelLogBase.Name = "labelLogBase";
    this._labelLogBase.Size = new Size(34, 13);
    this._labelLogBase.TabIndex = 1;
    this._labelLogBase.Text = "&Base:";
    // 
    // _textBoxLogBase
    // 
    this._textBoxLogBase.Location = new Point(134, 0);
    this._textBoxLogBase.Margin = new Padding(0);
    this._textBoxLogBase.Name = "textBoxLogBase";
    this._textBoxLogBase.Size = new Size(47, 20);
    this._textBoxLogBase.TabIndex = 2;
    // 
    // ChartAxisValuePanel
    // 
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.Controls.Add(this._tableLayoutPanelMain);
    this.Name = "PanelChartAxisValue";
    this.Size = new Size(480, 480);
    this._tableLayoutPanelMain.ResumeLayout(false);
    this._tableLayoutPanelMain.PerformLayout();
    this._tableLayoutPanelCrosses.ResumeLayout(false);
    this._tableLayoutPanelCrosses.PerformLayout();
    this._tableLayoutPanelDisplayOptions.ResumeLayout(false);
    this._tableLayoutPanelDisplayOptions.PerformLayout();
    this._tableLayoutPanelOptions.ResumeLayout(false);
    this._tableLayoutPanelOptions.PerformLayout();
    this._tableLayoutPanelTickLabels.ResumeLayout(false);
    this._tableLayoutPanelTickLabels.PerformLayout();
    this._tableLayoutPanelScale.ResumeLayout(false);
    this._tableLayoutPanelScale.PerformLayout();
    this._tableLayoutPanelMin.ResumeLayout(false);
    this._tableLayoutPanelMin.PerformLayout();
    this._tableLayoutPanelMax.ResumeLayout(false);
    this._tableLayoutPanelMax.PerformLayout();
    this._tableLayoutPanelMajor.ResumeLayout(false);
    this._tableLayoutPanelMajor.PerformLayout();
    this._tableLayoutPanelMinor.ResumeLayout(false);
    this._tableLayoutPanelMinor.PerformLayout();
    this._tableLayoutPanelLogarithmic.ResumeLayout(false);
    this._tableLayoutPanelLogarithmic.PerformLayout();
    this.ResumeLayout(false);
  }

  #endregion

  private TableLayoutPanel _tableLayoutPanelMain;
  private LineLabel _lineLabelDisplayOptions;
  private TableLayoutPanel _tableLayoutPanelTickLabels;
  private CheckBoxEx _checkBoxHasAxis;
  private CheckBoxEx _checkBoxHasMajorGridlines;
  private CheckBoxEx _checkBoxReversed;
  private LineLabel _lineLabelScale;
  private Label _labelMajorTickMark;
  private Label _labelTickLabelPosition;
  private ComboBox _comboBoxMajorTickMark;
  private ComboBox _comboBoxTickLabelPosition;
  private Label _labelMin;
  private Label _labelMax;
  private Label _labelMajor;
  private Label _labelMinor;
  private RadioButtonEx _radioButtonMinAuto;
  private RadioButtonEx _radioButtonMaxAuto;
  private RadioButtonEx _radioButtonMajorAuto;
  private RadioButtonEx _radioButtonMinorAuto;
  private RadioButtonEx _radioButtonMinManual;
  private RadioButtonEx _radioButtonMaxManual;
  private RadioButtonEx _radioButtonMajorManual;
  private RadioButtonEx _radioButtonMinorManual;
  private TextBox _textBoxMin;
  private TextBox _textBoxMax;
  private TextBox _textBoxMajor;
  private TextBox _textBoxMinor;
  private TableLayoutPanel _tableLayoutPanelCrosses;
  private RadioButtonEx _radioButtonCrossesAuto;
  private RadioButtonEx _radioButtonCrossesMax;
  private RadioButtonEx _radioButtonCrossesCustom;
  private TextBox _textBoxCrosses;
  private LineLabel _lineLabelCrosses;
  private TableLayoutPanel _tableLayoutPanelOptions;
  private TableLayoutPanel _tableLayoutPanelDisplayOptions;
  private TableLayoutPanel _tableLayoutPanelScale;
  private TableLayoutPanel _tableLayoutPanelMin;
  private TableLayoutPanel _tableLayoutPanelMax;
  private TableLayoutPanel _tableLayoutPanelMajor;
  private TableLayoutPanel _tableLayoutPanelMinor;
  private TableLayoutPanel _tableLayoutPanelLogarithmic;
  private CheckBoxEx _checkBoxLogarithmic;
  private Label _labelLogBase;
  private TextBox _textBoxLogBase;
  private RadioButtonEx _radioButtonCrossesMin;
  private CheckBoxEx _checkBoxHasMinorGridlines;
  private ComboBox _comboBoxMinorTickMark;
  private Label _labelMinorTickMark;
}
