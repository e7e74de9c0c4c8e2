/*
 * Lays out a color selector and a line-style picker in a padded grid with two columns and hands
 * both to a BorderBinding. BindPanel forwards border sources and parts to that binding. The panel
 * itself loads no values and applies no changes.
 */
#nullable disable

using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal partial class BordersView : PanelBase
{
	private BorderBinding borderBinding;

	private IContainer components;

	private TableLayoutPanel tableLayoutPanelMain;

	private Label labelStyle;

	private Label labelColor;

	private BorderStylePicker borderPickerStyle;

	private ColorSelector themeColorPickerColor;

	public BordersView()
		: this(null)
	{
	}

	internal BordersView(PanelContext context)
		: base(context)
	{
		InitializeComponent();
		this.InitializeScaling();
		// Created after InitializeComponent because the binding takes the style and color pickers,
		// which are null before that call.
		borderBinding = new BorderBinding(GetContext(), this, borderPickerStyle, themeColorPickerColor);
	}

	internal void BindPanel(BorderSource source, BorderPart parts)
	{
		// The panel keeps no border state of its own; the source and parts go straight to the
		// binding.
		borderBinding.OnBordersChanged(source, parts);
	}

	/// <summary>
	/// Fixed text that names what the user chooses on this panel.
	/// </summary>
	[SpecialName]
	internal override string GetDescription()
	{
		return "Select border options";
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
		labelColor = new Label();
		labelStyle = new Label();
		borderPickerStyle = new BorderStylePicker();
		themeColorPickerColor = new ColorSelector();
		tableLayoutPanelMain.SuspendLayout();
		SuspendLayout();
		tableLayoutPanelMain.AutoSize = true;
		tableLayoutPanelMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		tableLayoutPanelMain.ColumnCount = 3;
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));
		tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanelMain.Controls.Add(labelColor, 0, 0);
		tableLayoutPanelMain.Controls.Add(labelStyle, 2, 0);
		tableLayoutPanelMain.Controls.Add(borderPickerStyle, 2, 1);
		tableLayoutPanelMain.Controls.Add(themeColorPickerColor, 0, 1);
		tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		tableLayoutPanelMain.Margin = new Padding(0);
		tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		tableLayoutPanelMain.Padding = new Padding(8);
		tableLayoutPanelMain.RowCount = 2;
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		tableLayoutPanelMain.Size = new System.Drawing.Size(375, 208);
		tableLayoutPanelMain.TabIndex = 0;
		labelColor.AutoSize = true;
		labelColor.Location = new System.Drawing.Point(11, 8);
		labelColor.Name = "labelColor";
		labelColor.Size = new System.Drawing.Size(34, 13);
		labelColor.TabIndex = 0;
		labelColor.Text = "&Color:";
		labelStyle.AutoSize = true;
		labelStyle.Location = new System.Drawing.Point(214, 8);
		labelStyle.Name = "labelStyle";
		labelStyle.Size = new System.Drawing.Size(54, 13);
		labelStyle.TabIndex = 2;
		labelStyle.Text = "Line &style:";
		borderPickerStyle.Location = new System.Drawing.Point(214, 24);
		borderPickerStyle.Name = "borderPickerStyle";
		borderPickerStyle.Size = new System.Drawing.Size(150, 79);
		borderPickerStyle.TabIndex = 3;
		themeColorPickerColor.Location = new System.Drawing.Point(11, 24);
		themeColorPickerColor.Name = "themeColorPickerColor";
		themeColorPickerColor.Size = new System.Drawing.Size(187, 173);
		themeColorPickerColor.TabIndex = 1;
		themeColorPickerColor.Text = "themeColorPicker1";
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(tableLayoutPanelMain);
		Name = "PanelBorders";
		Size = new System.Drawing.Size(480, 480);
		tableLayoutPanelMain.ResumeLayout(false);
		tableLayoutPanelMain.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
