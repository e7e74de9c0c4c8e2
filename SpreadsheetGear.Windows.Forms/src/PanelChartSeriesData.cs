/*
 * Lets the user edit the four formulas of one chart series: name, X or category values, Y values
 * and bubble sizes. SetSeries stores the series before refreshing the panel. InitializePanel
 * copies each formula into its text box and then calls UpdateUI. UpdateUI picks a layout from the
 * chart's 3D and bubble flags, moves the X and Y rows, relabels them and shows the bubble row only
 * for the bubble layout. OnFormulaInput turns one edited box into a SetSeriesData command and
 * reports whether it ran.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;

/// <summary>
/// Edits one series' name, X or category values, Y values and bubble sizes as formulas; layout and
/// labels follow the chart type.
/// </summary>
partial class PanelChartSeriesData : PanelBase
{

	public PanelChartSeriesData() : this(null) {}
	internal PanelChartSeriesData(AGoIPanelDialog panelHost) : base(panelHost)
	{
		InitializeComponent();
		this.InitializeBehavior();
		// Each text box is bound to its label; the bindings are what later route typed formulas
		// into OnFormulaInput.
		inputTextBehaviorSeriesName = CreateLinkedBinding(textBoxSeriesName, labelSeriesName, true);
		inputTextBehaviorSeriesXValues = CreateLinkedBinding(textBoxSeriesXValues, labelSeriesXValues, true);
		inputTextBehaviorSeriesYValues = CreateLinkedBinding(textBoxSeriesYValues, labelSeriesYValues, true);
		inputTextBehaviorSeriesBubbleSizes = CreateLinkedBinding(textBoxSeriesBubbleSizes, labelSeriesBubbleSizes, true);
		inputTextBehaviorSeriesName.AllowSelect = true;
		inputTextBehaviorSeriesXValues.AllowSelect = true;
		inputTextBehaviorSeriesYValues.AllowSelect = true;
		inputTextBehaviorSeriesBubbleSizes.AllowSelect = true;
		// None never matches a real layout, so the first UpdateUI always arranges the rows.
		currentSeriesType = SeriesType.None;
	}
	internal override void OnComponentBehaviorChanged() 
	{
		// The whole panel is disabled while the active validator is not active.
		base.Enabled = GetActiveValidator().IsActive;
	}

	/// <summary>
	/// Within this class only SetSeries assigns the series field.
	/// </summary>
	internal void SetSeries(SpreadsheetGear.Charts.ISeries series)
	{
		// Refreshing after the assignment matters, because InitializePanel reads the series
		// through DesignSeries.
		this.series = series;
		base.RefreshPanel();
	}

	/// <summary>
	/// Needs a series set through SetSeries first: with a null series the first DesignSeries member
	/// read throws, and with a series that is not a SeriesDesign the cast throws.
	/// </summary>
	internal override void InitializePanel()
	{
		// Text is set before InitializeInputControl so each binding starts from the series'
		// current formula.
		textBoxSeriesName.Text = DesignSeries.Name;
		textBoxSeriesXValues.Text = DesignSeries.XValues;
		textBoxSeriesYValues.Text = DesignSeries.Values;
		textBoxSeriesBubbleSizes.Text = DesignSeries.BubbleSizes;
		inputTextBehaviorSeriesName.InitializeInputControl();
		inputTextBehaviorSeriesXValues.InitializeInputControl();
		inputTextBehaviorSeriesYValues.InitializeInputControl();
		inputTextBehaviorSeriesBubbleSizes.InitializeInputControl();
		// UpdateUI runs on every initialize, so ProtectData is rechecked even when the layout kind
		// has not changed.
		UpdateUI();
	}

	internal override void OnPanelChanged(object sender) {}

	/// <summary>
	/// Builds one SetSeriesData command holding only the property of the text box that changed; any
	/// exception, including a null text box, reports failure instead of propagating.
	/// </summary>
	internal override bool OnFormulaInput(object input) 
	{
		bool success = true;
		try
		{
			TextBox textBox = input as TextBox;
			string formula = textBox.Text;
			// Chart is reached through the series' component behavior, so the command targets that
			// behavior's chart.
			ChartCommands.SetSeriesData c = new ChartCommands.SetSeriesData(Chart, Series);
			// At most one property is set; a text box matching none of the four still executes a
			// command with no new value.
			if (textBox == textBoxSeriesName)
				c.NewName = formula;
			else if (input == textBoxSeriesXValues)
				c.NewXValues = formula;
			else if (input == textBoxSeriesYValues)
				c.NewValues = formula;
			else if (textBox == textBoxSeriesBubbleSizes)
				c.NewBubbleSizes = formula;
			// Errors are not shown by the command; the false result is what tells the caller the
			// input failed.
			c.DisplayException = false;
			// success keeps this result only if nothing throws first; any exception goes to the
			// catch, which sets false.
			success = ExecuteCommand(c);
		}
		catch (Exception)
		{
			success = false;
		}
		return success; 
	}

	#region General Help: [PanelChartSeriesData.cs - General Help]
	internal override string LabelHelp { get { return @"Select or enter series data options"; } }
	#endregion General Help: [PanelChartSeriesData.cs - General Help]

	#region Private Methods

	/// <summary>
	/// Chart, ActiveComponentBehavior and Series all resolve through the series field, so they
	/// follow the latest SetSeries call.
	/// </summary>
	private IChart Chart { get { return ActiveComponentBehavior.Chart; } }
	private IChartComponentBehavior ActiveComponentBehavior {  get { return DesignSeries.ComponentBehavior; } }
	private ISeries Series { get { return series; } }
	/// <summary>
	/// Throws if the series is not a SeriesDesign, and Chart and ActiveComponentBehavior depend on
	/// this cast.
	/// </summary>
	private SeriesDesign DesignSeries { get { return (SeriesDesign)Series; } }
	/// <summary>
	/// Declared with new, so it hides the base UpdateUI; calls made through a PanelBase reference
	/// reach the base method instead.
	/// </summary>
	private new void UpdateUI()
	{
		IChartComponentBehavior ChartComponentBehavior = this.ActiveComponentBehavior;
		SeriesType uiSeriesType;
		// Bubble needs both IsType3D and IsBubbleType; any chart that is not 3D maps to Bar, even
		// when IsBubbleType is set.
		if (ChartComponentBehavior.IsType3D)
		{
			if (ChartComponentBehavior.IsBubbleType)
				uiSeriesType = SeriesType.Bubble;
			else
				uiSeriesType = SeriesType.Other3D;
		}
		else
			uiSeriesType = SeriesType.Bar;

		// Rows are only rearranged when the layout kind changes, so repeated refreshes of the same
		// chart type skip the remove and re-add.
		if (currentSeriesType != uiSeriesType)
		{
			tableLayoutPanelMain.SuspendLayout();
			// Determine places for the tableLayoutPanelX panels.
			bool labelsXAxisLabels = false;
			bool bubbleType = false;
			// Bar leaves both flags false, which puts Values above Category axis labels and hides
			// bubble sizes.
			switch (uiSeriesType)
			{
				case SeriesType.Other3D:
					labelsXAxisLabels = true;
					break;
				case SeriesType.Bubble:
					bubbleType = true;
					labelsXAxisLabels = true;
					break;
				case SeriesType.Bar:
					break;
			}
			int labelsRow, valuesRow;
			// Example: for a bubble chart the X panel moves to row 1 and Y to row 2; for Bar they
			// swap, putting values above category labels.
			if (labelsXAxisLabels)
			{
				labelsRow = 1;
				valuesRow = 2;
				// The ampersand marks the access key letter in each label text.
				labelSeriesXValues.Text = "&X values:";
				labelSeriesYValues.Text = "&Y values:";
			}
			else
			{
				labelsRow = 2;
				valuesRow = 1;
				labelSeriesXValues.Text = "&Category axis labels";
				labelSeriesYValues.Text = "&Values";
			}
			// Controls must be removed before being re-added at a new cell; TabIndex follows the
			// row so tab order matches what is shown.
			tableLayoutPanelMain.Controls.Remove(tableLayoutPanelSeriesXValues);
			tableLayoutPanelMain.Controls.Remove(tableLayoutPanelSeriesYValues);
			// The X panel goes to labelsRow whichever text its label now shows.
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelSeriesXValues, 0, labelsRow);
			tableLayoutPanelMain.Controls.Add(tableLayoutPanelSeriesYValues, 0, valuesRow);
			tableLayoutPanelSeriesXValues.TabIndex = labelsRow;
			tableLayoutPanelSeriesYValues.TabIndex = valuesRow;
			// The bubble sizes panel stays in row 3 in every layout; only its visibility changes.
			this.tableLayoutPanelSeriesBubbleSizes.Visible = bubbleType;
			tableLayoutPanelMain.ResumeLayout();
			currentSeriesType = uiSeriesType;
		}
		// Only X and Y formulas lock under protected data; name and bubble sizes stay editable.
		bool enableFormulas = !Chart.ProtectData;
		textBoxSeriesXValues.Enabled = enableFormulas;
		textBoxSeriesYValues.Enabled = enableFormulas;
	}

	#endregion Private Methods
	#region Designer Methods (don't edit)
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
		this.tableLayoutPanelSeriesXValues = new System.Windows.Forms.TableLayoutPanel();
		this.textBoxSeriesXValues = new System.Windows.Forms.TextBox();
		this.labelSeriesXValues = new System.Windows.Forms.Label();
		this.tableLayoutPanelSeriesName = new System.Windows.Forms.TableLayoutPanel();
		this.lineLabelSeriesData = new LineLabel();
		this.textBoxSeriesName = new System.Windows.Forms.TextBox();
		this.labelSeriesName = new System.Windows.Forms.Label();
		this.tableLayoutPanelSeriesYValues = new System.Windows.Forms.TableLayoutPanel();
		this.textBoxSeriesYValues = new System.Windows.Forms.TextBox();
		this.labelSeriesYValues = new System.Windows.Forms.Label();
		this.tableLayoutPanelSeriesBubbleSizes = new System.Windows.Forms.TableLayoutPanel();
		this.textBoxSeriesBubbleSizes = new System.Windows.Forms.TextBox();
		this.labelSeriesBubbleSizes = new System.Windows.Forms.Label();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelSeriesXValues.SuspendLayout();
		this.tableLayoutPanelSeriesName.SuspendLayout();
		this.tableLayoutPanelSeriesYValues.SuspendLayout();
		this.tableLayoutPanelSeriesBubbleSizes.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 1;
		this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSeriesBubbleSizes, 0, 3);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSeriesYValues, 0, 2);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSeriesXValues, 0, 1);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSeriesName, 0, 0);
		this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 4;
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.TabIndex = 0;
		// 
		// tableLayoutPanelSeriesXValues
		// 
		this.tableLayoutPanelSeriesXValues.AutoSize = true;
		this.tableLayoutPanelSeriesXValues.ColumnCount = 1;
		this.tableLayoutPanelSeriesXValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelSeriesXValues.Controls.Add(this.textBoxSeriesXValues, 0, 1);
		this.tableLayoutPanelSeriesXValues.Controls.Add(this.labelSeriesXValues, 0, 0);
		this.tableLayoutPanelSeriesXValues.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelSeriesXValues.Location = new System.Drawing.Point(8, 83);
		this.tableLayoutPanelSeriesXValues.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelSeriesXValues.Name = "tableLayoutPanelSeriesXValues";
		this.tableLayoutPanelSeriesXValues.RowCount = 3;
		this.tableLayoutPanelSeriesXValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesXValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesXValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelSeriesXValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelSeriesXValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelSeriesXValues.Size = new System.Drawing.Size(464, 49);
		this.tableLayoutPanelSeriesXValues.TabIndex = 1;
		// 
		// textBoxSeriesXValues
		// 
		this.textBoxSeriesXValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.textBoxSeriesXValues.Location = new System.Drawing.Point(3, 16);
		this.textBoxSeriesXValues.Name = "textBoxSeriesXValues";
		this.textBoxSeriesXValues.Size = new System.Drawing.Size(458, 20);
		this.textBoxSeriesXValues.TabIndex = 1;
		// 
		// labelSeriesXValues
		// 
		this.labelSeriesXValues.AutoSize = true;
		this.labelSeriesXValues.Location = new System.Drawing.Point(3, 0);
		this.labelSeriesXValues.Name = "labelSeriesXValues";
		this.labelSeriesXValues.Size = new System.Drawing.Size(51, 13);
		this.labelSeriesXValues.TabIndex = 0;
		this.labelSeriesXValues.Text = "&X values:";
		// 
		// tableLayoutPanelSeriesName
		// 
		this.tableLayoutPanelSeriesName.AutoSize = true;
		this.tableLayoutPanelSeriesName.ColumnCount = 1;
		this.tableLayoutPanelSeriesName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelSeriesName.Controls.Add(this.lineLabelSeriesData, 0, 0);
		this.tableLayoutPanelSeriesName.Controls.Add(this.textBoxSeriesName, 0, 3);
		this.tableLayoutPanelSeriesName.Controls.Add(this.labelSeriesName, 0, 2);
		this.tableLayoutPanelSeriesName.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelSeriesName.Location = new System.Drawing.Point(8, 5);
		this.tableLayoutPanelSeriesName.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelSeriesName.Name = "tableLayoutPanelSeriesName";
		this.tableLayoutPanelSeriesName.RowCount = 5;
		this.tableLayoutPanelSeriesName.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
		this.tableLayoutPanelSeriesName.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesName.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelSeriesName.Size = new System.Drawing.Size(464, 78);
		this.tableLayoutPanelSeriesName.TabIndex = 0;
		// 
		// lineLabelSeriesData
		// 
		this.lineLabelSeriesData.Dock = System.Windows.Forms.DockStyle.Top;
		this.lineLabelSeriesData.Location = new System.Drawing.Point(3, 3);
		this.lineLabelSeriesData.Name = "lineLabelSeriesData";
		this.lineLabelSeriesData.Size = new System.Drawing.Size(458, 15);
		this.lineLabelSeriesData.TabIndex = 0;
		this.lineLabelSeriesData.TabStop = false;
		this.lineLabelSeriesData.Text = "Series data";
		// 
		// textBoxSeriesName
		// 
		this.textBoxSeriesName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.textBoxSeriesName.Location = new System.Drawing.Point(3, 45);
		this.textBoxSeriesName.Name = "textBoxSeriesName";
		this.textBoxSeriesName.Size = new System.Drawing.Size(458, 20);
		this.textBoxSeriesName.TabIndex = 2;
		// 
		// labelSeriesName
		// 
		this.labelSeriesName.AutoSize = true;
		this.labelSeriesName.Location = new System.Drawing.Point(3, 29);
		this.labelSeriesName.Name = "labelSeriesName";
		this.labelSeriesName.Size = new System.Drawing.Size(38, 13);
		this.labelSeriesName.TabIndex = 1;
		this.labelSeriesName.Text = "&Name:";
		// 
		// tableLayoutPanelSeriesYValues
		// 
		this.tableLayoutPanelSeriesYValues.AutoSize = true;
		this.tableLayoutPanelSeriesYValues.ColumnCount = 1;
		this.tableLayoutPanelSeriesYValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelSeriesYValues.Controls.Add(this.textBoxSeriesYValues, 0, 1);
		this.tableLayoutPanelSeriesYValues.Controls.Add(this.labelSeriesYValues, 0, 0);
		this.tableLayoutPanelSeriesYValues.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelSeriesYValues.Location = new System.Drawing.Point(8, 132);
		this.tableLayoutPanelSeriesYValues.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelSeriesYValues.Name = "tableLayoutPanelSeriesYValues";
		this.tableLayoutPanelSeriesYValues.RowCount = 3;
		this.tableLayoutPanelSeriesYValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesYValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesYValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelSeriesYValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelSeriesYValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelSeriesYValues.Size = new System.Drawing.Size(464, 49);
		this.tableLayoutPanelSeriesYValues.TabIndex = 2;
		// 
		// textBoxSeriesYValues
		// 
		this.textBoxSeriesYValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.textBoxSeriesYValues.Location = new System.Drawing.Point(3, 16);
		this.textBoxSeriesYValues.Name = "textBoxSeriesYValues";
		this.textBoxSeriesYValues.Size = new System.Drawing.Size(458, 20);
		this.textBoxSeriesYValues.TabIndex = 1;
		// 
		// labelSeriesYValues
		// 
		this.labelSeriesYValues.AutoSize = true;
		this.labelSeriesYValues.Location = new System.Drawing.Point(3, 0);
		this.labelSeriesYValues.Name = "labelSeriesYValues";
		this.labelSeriesYValues.Size = new System.Drawing.Size(51, 13);
		this.labelSeriesYValues.TabIndex = 0;
		this.labelSeriesYValues.Text = "&Y values:";
		// 
		// tableLayoutPanelSeriesBubbleSizes
		// 
		this.tableLayoutPanelSeriesBubbleSizes.AutoSize = true;
		this.tableLayoutPanelSeriesBubbleSizes.ColumnCount = 1;
		this.tableLayoutPanelSeriesBubbleSizes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanelSeriesBubbleSizes.Controls.Add(this.textBoxSeriesBubbleSizes, 0, 1);
		this.tableLayoutPanelSeriesBubbleSizes.Controls.Add(this.labelSeriesBubbleSizes, 0, 0);
		this.tableLayoutPanelSeriesBubbleSizes.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanelSeriesBubbleSizes.Location = new System.Drawing.Point(8, 181);
		this.tableLayoutPanelSeriesBubbleSizes.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanelSeriesBubbleSizes.Name = "tableLayoutPanelSeriesBubbleSizes";
		this.tableLayoutPanelSeriesBubbleSizes.RowCount = 3;
		this.tableLayoutPanelSeriesBubbleSizes.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesBubbleSizes.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanelSeriesBubbleSizes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		this.tableLayoutPanelSeriesBubbleSizes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelSeriesBubbleSizes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanelSeriesBubbleSizes.Size = new System.Drawing.Size(464, 291);
		this.tableLayoutPanelSeriesBubbleSizes.TabIndex = 3;
		// 
		// textBoxSeriesBubbleSizes
		// 
		this.textBoxSeriesBubbleSizes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.textBoxSeriesBubbleSizes.Location = new System.Drawing.Point(3, 16);
		this.textBoxSeriesBubbleSizes.Name = "textBoxSeriesBubbleSizes";
		this.textBoxSeriesBubbleSizes.Size = new System.Drawing.Size(458, 20);
		this.textBoxSeriesBubbleSizes.TabIndex = 1;
		// 
		// labelSeriesBubbleSizes
		// 
		this.labelSeriesBubbleSizes.AutoSize = true;
		this.labelSeriesBubbleSizes.Location = new System.Drawing.Point(3, 0);
		this.labelSeriesBubbleSizes.Name = "labelSeriesBubbleSizes";
		this.labelSeriesBubbleSizes.Size = new System.Drawing.Size(69, 13);
		this.labelSeriesBubbleSizes.TabIndex = 0;
		this.labelSeriesBubbleSizes.Text = "Bubble &sizes:";
		// 
		// PanelChartSeriesData
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelChartSeriesData";
		this.Size = new System.Drawing.Size(480, 480);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelSeriesXValues.ResumeLayout(false);
		this.tableLayoutPanelSeriesXValues.PerformLayout();
		this.tableLayoutPanelSeriesName.ResumeLayout(false);
		this.tableLayoutPanelSeriesName.PerformLayout();
		this.tableLayoutPanelSeriesYValues.ResumeLayout(false);
		this.tableLayoutPanelSeriesYValues.PerformLayout();
		this.tableLayoutPanelSeriesBubbleSizes.ResumeLayout(false);
		this.tableLayoutPanelSeriesBubbleSizes.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion Designer Methods (don't edit)

	#region ***** Fields *****

	/// <summary>
	/// Null until SetSeries runs; every derived property reads through it.
	/// </summary>
	private SpreadsheetGear.Charts.ISeries series;
	private ControlBinding inputTextBehaviorSeriesName;
	private ControlBinding inputTextBehaviorSeriesXValues;
	private ControlBinding inputTextBehaviorSeriesYValues;
	private ControlBinding inputTextBehaviorSeriesBubbleSizes;
	/// <summary>
	/// Last layout applied by UpdateUI, compared with the newly chosen kind to decide whether rows
	/// move.
	/// </summary>
	private SeriesType currentSeriesType;
	private enum SeriesType
	{
		/// <summary>
		/// Only the starting value; UpdateUI always picks one of the other three.
		/// </summary>
		None = 0,
		Bar,
		Other3D,
		Bubble,
	}

	private System.ComponentModel.IContainer components = null;

	#endregion ***** Fields *****

	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSeriesXValues;
	private System.Windows.Forms.TextBox textBoxSeriesXValues;
	private System.Windows.Forms.Label labelSeriesXValues;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSeriesName;
	private LineLabel lineLabelSeriesData;
	private System.Windows.Forms.TextBox textBoxSeriesName;
	private System.Windows.Forms.Label labelSeriesName;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSeriesYValues;
	private System.Windows.Forms.TextBox textBoxSeriesYValues;
	private System.Windows.Forms.Label labelSeriesYValues;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSeriesBubbleSizes;
	private System.Windows.Forms.TextBox textBoxSeriesBubbleSizes;
	private System.Windows.Forms.Label labelSeriesBubbleSizes;
}
