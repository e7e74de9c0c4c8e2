/*
 * Edits the active chart's title text and whether the title takes part in automatic layout. 鮺
 * copies the current title into the text box and checkbox, and 魡 sets which controls are enabled.
 * The two control events pass their sender to RefreshValue, and 鰓 turns a known sender into a
 * command for the active chart and runs it through ExecuteCommand. The chart and title are looked
 * up through GetActiveValidator on every call and never kept in fields.
 */
using TitleTextCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.ChartTitleCommand;
using System;
using SpreadsheetGear.Charts;

internal partial class ChartTitlePanel : PanelBase
{
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;

	private System.Windows.Forms.Label labelText;

	private System.Windows.Forms.TextBox textBoxText;

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;

	private System.Windows.Forms.Button buttonApply;

	private 茋 checkBoxIncludeInLayout;

	public ChartTitlePanel()
		: this((爂)null)
	{
	}

	internal ChartTitlePanel(爂 A_0)
		: base(A_0)
	{
		InitializeComponent();
		this.鬈();
	}

	internal override void 魡()
	{
		// A disabled panel also shows its child controls as disabled, so the checkbox is left
		// unchanged in that case.
		base.Enabled = IsPanelEnabled();
		if (base.Enabled)
		{
			// Only the checkbox follows HasTitle, and only while the panel is enabled.
			checkBoxIncludeInLayout.Enabled = HasTitle();
		}
	}

	internal override void 鮺()
	{
		string text = "";
		// With no title, the text box is cleared and the checkbox unchecked. Setting Checked
		// raises CheckedChanged, which goes through RefreshValue like a click.
		bool num = false;
		// HasTitle guards both reads, so the proxy cast runs only when there is a chart that has a
		// title.
		if (HasTitle())
		{
			text = GetChartTitleProxy().__n21c46a61a5a1bff62d72788a();
			num = GetChartTitle().IncludeInLayout;
		}
		textBoxText.Text = text;
		checkBoxIncludeInLayout.Checked = num;
	}

	/// <summary>
	/// Text edits take effect only through Apply, which sends the whole text box. The checkbox
	/// applies as soon as it changes.
	/// </summary>
	internal override void 鰓(object A_0)
	{
		if (A_0 == buttonApply)
		{
			// The text is sent as typed, so an empty box or line breaks from this multiline,
			// AcceptsReturn box reach the command unchanged.
			string titleText = textBoxText.Text;
			TitleTextCommand command = new TitleTextCommand(GetChart(), titleText);
			ExecuteCommand(command);
		}
		else if (A_0 == checkBoxIncludeInLayout)
		{
			bool includeInLayout = checkBoxIncludeInLayout.Checked;
			㟳.ChartTitleLayoutCommand command2 = new 㟳.ChartTitleLayoutCommand(GetChart(), includeInLayout);
			ExecuteCommand(command2);
		}
	}

	internal override string 骯()
	{
		return "Select or enter chart title options";
	}

	private IChart GetChart()
	{
		return GetActiveValidator().䰪();
	}

	private IChartTitle GetChartTitle()
	{
		return GetChart().ChartTitle;
	}

	private ChartTitleProxy GetChartTitleProxy()
	{
		// Throws InvalidCastException if ChartTitle is not a ChartTitleProxy.
		return (ChartTitleProxy)GetChartTitle();
	}

	private bool IsPanelEnabled()
	{
		return GetActiveValidator().䟾();
	}

	private bool HasChart()
	{
		return GetActiveValidator().㯓();
	}

	private bool HasTitle()
	{
		// Checks for a chart before reading HasTitle from it.
		if (HasChart())
		{
			return GetChart().HasTitle;
		}
		return false;
	}

	private void ButtonApply_Click(object A_0, EventArgs A_1)
	{
		RefreshValue(A_0);
	}

	private void CheckBoxIncludeInLayout_CheckedChanged(object A_0, EventArgs A_1)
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

	/// <summary>
	/// Lays out five rows: the label, the text box, the Apply button anchored bottom-right, a
	/// 5-pixel spacer, then the checkbox. The Click and CheckedChanged handlers are attached here.
	/// </summary>
	private void InitializeComponent()
	{
		tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		checkBoxIncludeInLayout = new 茋();
		tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
		buttonApply = new System.Windows.Forms.Button();
		labelText = new System.Windows.Forms.Label();
		textBoxText = new System.Windows.Forms.TextBox();
		tableLayoutPanelMain.SuspendLayout();
		tableLayoutPanelButtons.SuspendLayout();
		base.SuspendLayout();
		tableLayoutPanelMain.ColumnCount = 1;
		tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		tableLayoutPanelMain.Controls.Add(checkBoxIncludeInLayout, 0, 4);
		tableLayoutPanelMain.Controls.Add(tableLayoutPanelButtons, 0, 2);
		tableLayoutPanelMain.Controls.Add(labelText, 0, 0);
		tableLayoutPanelMain.Controls.Add(textBoxText, 0, 1);
		tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8);
		tableLayoutPanelMain.RowCount = 5;
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5f));
		tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.TabIndex = 0;
		checkBoxIncludeInLayout.AutoSize = true;
		checkBoxIncludeInLayout.Location = new System.Drawing.Point(11, 164);
		checkBoxIncludeInLayout.Name = "checkBoxIncludeInLayout";
		checkBoxIncludeInLayout.Size = new System.Drawing.Size(243, 17);
		checkBoxIncludeInLayout.TabIndex = 3;
		checkBoxIncludeInLayout.Text = "&Include the chart title in automatic chart layout";
		checkBoxIncludeInLayout.UseVisualStyleBackColor = true;
		checkBoxIncludeInLayout.CheckedChanged += CheckBoxIncludeInLayout_CheckedChanged;
		tableLayoutPanelButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		tableLayoutPanelButtons.AutoSize = true;
		tableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		tableLayoutPanelButtons.ColumnCount = 1;
		tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
		tableLayoutPanelButtons.Controls.Add(buttonApply, 0, 0);
		tableLayoutPanelButtons.Location = new System.Drawing.Point(391, 124);
		tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
		tableLayoutPanelButtons.RowCount = 1;
		tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
		tableLayoutPanelButtons.Size = new System.Drawing.Size(78, 29);
		tableLayoutPanelButtons.TabIndex = 2;
		buttonApply.AutoSize = true;
		buttonApply.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		buttonApply.Location = new System.Drawing.Point(3, 3);
		buttonApply.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
		buttonApply.MinimumSize = new System.Drawing.Size(75, 0);
		buttonApply.Name = "buttonApply";
		buttonApply.Size = new System.Drawing.Size(75, 23);
		buttonApply.TabIndex = 0;
		buttonApply.Text = "&Apply";
		buttonApply.UseVisualStyleBackColor = true;
		buttonApply.Click += ButtonApply_Click;
		labelText.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		labelText.AutoSize = true;
		labelText.Location = new System.Drawing.Point(11, 8);
		labelText.Name = "labelText";
		labelText.Size = new System.Drawing.Size(458, 13);
		labelText.TabIndex = 0;
		labelText.Text = "&Text:";
		textBoxText.AcceptsReturn = true;
		textBoxText.Dock = System.Windows.Forms.DockStyle.Fill;
		textBoxText.Location = new System.Drawing.Point(11, 24);
		textBoxText.Multiline = true;
		textBoxText.Name = "textBoxText";
		textBoxText.Size = new System.Drawing.Size(458, 94);
		textBoxText.TabIndex = 1;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(tableLayoutPanelMain);
		base.Name = "PanelChartTitle";
		base.Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		tableLayoutPanelButtons.ResumeLayout(false);
		tableLayoutPanelButtons.PerformLayout();
		base.ResumeLayout(false);
	}
}
