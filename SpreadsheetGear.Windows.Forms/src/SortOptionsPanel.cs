/*
 * Edits sort orientation and case sensitivity on a 濬 supplied through SetPresenter. 鮺 reads the
 * 濬's orientation into the two radio buttons and its bool into the case check box. 鰓 writes the
 * controls back into the 濬 and then hands it to the 灅 from GetSortTarget. Every option control's
 * CheckedChanged goes through OnOptionChanged to RefreshValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;

internal partial class SortOptionsPanel : PanelBase
{
	private 濬 sortOptions;

	private IContainer components;

	private TableLayoutPanel tableLayoutPanelMain;

	private TableLayoutPanel tableLayoutPanelOrientation;

	private 錉 lineLabelOrientation;

	private 荤 radioButtonOrientationRows;

	private 荤 radioButtonOrientationColumns;

	private TableLayoutPanel tableLayoutPanelDataOption;

	private 錉 lineLabelDataOptions;

	private 茋 checkBoxCaseSensitive;

	private 錉 lineLabelSortKeys;

	private Label labelNotes;

	internal override string 骯()
	{
		return null;
	}

	private 灅 GetSortTarget()
	{
		return GetContext().__n31bf2dd0fe11c38dfb1669b9();
	}

	public SortOptionsPanel()
		: this(null)
	{
	}

	internal SortOptionsPanel(爂? A_0)
		: base(A_0)
	{
		InitializeComponent();
		this.鬈();
	}

	internal void SetPresenter(濬 A_0)
	{
		sortOptions = A_0;
		// sortOptions must be set before 鮺 or 鰓 run, since both use it without a null check.
		base.鸩();
	}

	internal override void 魡()
	{
		Enabled = GetActiveValidator().䚚();
	}

	internal override void 鮺()
	{
		// An orientation other than Rows or Columns matches no case, so both radio buttons keep
		// their previous state.
		switch (sortOptions.__nc7445d8d9791d5c6b618d16d())
		{
		case SortOrientation.Rows:
			radioButtonOrientationRows.Checked = true;
			break;
		case SortOrientation.Columns:
			radioButtonOrientationColumns.Checked = true;
			break;
		}
		checkBoxCaseSensitive.Checked = sortOptions.__n31bf2dd0fe11c38dfb1669b9();
	}

	internal override void 鰓(object A_0)
	{
		// If neither radio button is checked, the 濬's orientation is left as it was and only the
		// case flag is written.
		if (radioButtonOrientationRows.Checked)
		{
			sortOptions.__nd3d5aef8d9089b9a45e08a37(SortOrientation.Rows);
		}
		else if (radioButtonOrientationColumns.Checked)
		{
			sortOptions.__nd3d5aef8d9089b9a45e08a37(SortOrientation.Columns);
		}
		sortOptions.__nd3d5aef8d9089b9a45e08a37(checkBoxCaseSensitive.Checked);
		GetSortTarget().__nd3d5aef8d9089b9a45e08a37(sortOptions);
	}

	private void OnOptionChanged(object? A_0, EventArgs A_1)
	{
		RefreshValue(A_0);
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
		tableLayoutPanelDataOption = new TableLayoutPanel();
		checkBoxCaseSensitive = new 茋();
		tableLayoutPanelOrientation = new TableLayoutPanel();
		radioButtonOrientationRows = new 荤();
		radioButtonOrientationColumns = new 荤();
		lineLabelOrientation = new 錉();
		lineLabelDataOptions = new 錉();
		lineLabelSortKeys = new 錉();
		labelNotes = new Label();
		tableLayoutPanelMain.SuspendLayout();
		tableLayoutPanelDataOption.SuspendLayout();
		tableLayoutPanelOrientation.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tableLayoutPanelMain.Controls.Add(labelNotes, 0, 1);
		tableLayoutPanelMain.Controls.Add(tableLayoutPanelDataOption, 0, 7);
		tableLayoutPanelMain.Controls.Add(tableLayoutPanelOrientation, 0, 4);
		tableLayoutPanelMain.Controls.Add(lineLabelOrientation, 0, 3);
		tableLayoutPanelMain.Controls.Add(lineLabelDataOptions, 0, 6);
		tableLayoutPanelMain.Controls.Add(lineLabelSortKeys, 0, 0);
		tableLayoutPanelMain.Dock = DockStyle.Fill;
		tableLayoutPanelMain.Location = new Point(0, 0);
		tableLayoutPanelMain.Margin = new Padding(0);
		tableLayoutPanelMain.MinimumSize = new Size(220, 220);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
		tableLayoutPanelMain.RowCount = 8;
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.Size = new Size(480, 480);
		tableLayoutPanelMain.TabIndex = 0;
		tableLayoutPanelDataOption.AutoSize = true;
		tableLayoutPanelDataOption.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		tableLayoutPanelDataOption.ColumnCount = 1;
		tableLayoutPanelDataOption.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanelDataOption.Controls.Add(checkBoxCaseSensitive, 0, 0);
		tableLayoutPanelDataOption.Location = new Point(11, 240);
		tableLayoutPanelDataOption.Name = "tableLayoutPanelDataOption";
		tableLayoutPanelDataOption.RowCount = 1;
		tableLayoutPanelDataOption.RowStyles.Add(new RowStyle());
		tableLayoutPanelDataOption.Size = new Size(100, 23);
		tableLayoutPanelDataOption.TabIndex = 3;
		checkBoxCaseSensitive.AutoSize = true;
		checkBoxCaseSensitive.Location = new Point(3, 3);
		checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
		checkBoxCaseSensitive.Size = new Size(94, 17);
		checkBoxCaseSensitive.TabIndex = 0;
		checkBoxCaseSensitive.Text = "&Case sensitive";
		checkBoxCaseSensitive.UseVisualStyleBackColor = true;
		checkBoxCaseSensitive.CheckedChanged += OnOptionChanged;
		tableLayoutPanelOrientation.AutoSize = true;
		tableLayoutPanelOrientation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		tableLayoutPanelOrientation.ColumnCount = 1;
		tableLayoutPanelOrientation.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanelOrientation.Controls.Add(radioButtonOrientationRows, 0, 0);
		tableLayoutPanelOrientation.Controls.Add(radioButtonOrientationColumns, 0, 1);
		tableLayoutPanelOrientation.Location = new Point(11, 157);
		tableLayoutPanelOrientation.Name = "tableLayoutPanelOrientation";
		tableLayoutPanelOrientation.RowCount = 2;
		tableLayoutPanelOrientation.RowStyles.Add(new RowStyle());
		tableLayoutPanelOrientation.RowStyles.Add(new RowStyle());
		tableLayoutPanelOrientation.Size = new Size(115, 46);
		tableLayoutPanelOrientation.TabIndex = 1;
		radioButtonOrientationRows.AutoSize = true;
		radioButtonOrientationRows.Location = new Point(3, 3);
		radioButtonOrientationRows.Name = "radioButtonOrientationRows";
		radioButtonOrientationRows.Size = new Size(109, 17);
		radioButtonOrientationRows.TabIndex = 0;
		radioButtonOrientationRows.TabStop = true;
		radioButtonOrientationRows.Text = "Sort &top to bottom";
		radioButtonOrientationRows.UseVisualStyleBackColor = true;
		radioButtonOrientationRows.CheckedChanged += OnOptionChanged;
		radioButtonOrientationColumns.AutoSize = true;
		radioButtonOrientationColumns.Location = new Point(3, 26);
		radioButtonOrientationColumns.Name = "radioButtonOrientationColumns";
		radioButtonOrientationColumns.Size = new Size(96, 17);
		radioButtonOrientationColumns.TabIndex = 1;
		radioButtonOrientationColumns.TabStop = true;
		radioButtonOrientationColumns.Text = "Sort &left to right";
		radioButtonOrientationColumns.UseVisualStyleBackColor = true;
		radioButtonOrientationColumns.CheckedChanged += OnOptionChanged;
		lineLabelOrientation.Dock = DockStyle.Top;
		lineLabelOrientation.Location = new Point(11, 136);
		lineLabelOrientation.Name = "lineLabelOrientation";
		lineLabelOrientation.Size = new Size(458, 15);
		lineLabelOrientation.TabIndex = 0;
		lineLabelOrientation.TabStop = false;
		lineLabelOrientation.Text = "Orientation";
		lineLabelDataOptions.Dock = DockStyle.Top;
		lineLabelDataOptions.Location = new Point(11, 219);
		lineLabelDataOptions.Name = "lineLabelDataOptions";
		lineLabelDataOptions.Size = new Size(458, 15);
		lineLabelDataOptions.TabIndex = 2;
		lineLabelDataOptions.TabStop = false;
		lineLabelDataOptions.Text = "Data options";
		lineLabelSortKeys.Dock = DockStyle.Top;
		lineLabelSortKeys.Location = new Point(11, 8);
		lineLabelSortKeys.Name = "lineLabelSortKeys";
		lineLabelSortKeys.Size = new Size(458, 15);
		lineLabelSortKeys.TabIndex = 4;
		lineLabelSortKeys.TabStop = false;
		lineLabelSortKeys.Text = "Key";
		labelNotes.AutoSize = true;
		labelNotes.Location = new Point(11, 29);
		labelNotes.Margin = new Padding(3);
		labelNotes.Name = "labelNotes";
		labelNotes.Size = new Size(152, 91);
		labelNotes.TabIndex = 5;
		labelNotes.Text = "To Add a Sort Key:\r\n\r\n  Right click on \"Sort Options\",\r\n\r\n  Choose \"New Sort Key\".\r\n\r\n  Set sort key options.";
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(tableLayoutPanelMain);
		Name = "PanelSort";
		Size = new Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		tableLayoutPanelDataOption.ResumeLayout(false);
		tableLayoutPanelDataOption.PerformLayout();
		tableLayoutPanelOrientation.ResumeLayout(false);
		tableLayoutPanelOrientation.PerformLayout();
		ResumeLayout(false);
	}
}
