/*
 * Edits the options of one chart series in a Windows Forms panel whose controls are arranged in
 * titled groups, one per kind of option. SetSeries stores the series, and the Series, ChartGroup
 * and Chart properties all derive from that one field. UpdateView asks GetInfo which options
 * apply, copies current values from the chart, chart group or series into the controls, and then
 * shows, hides and enables each group. In the other direction, control events pass the control to
 * RefreshValue, and ApplyValue turns that control into a single axis-group, chart-group or series
 * command. The constructor builds the controls, turns off slider auto-sizing and sets slider
 * ranges, in that order, before any series is loaded.
 */
using AxisGroupCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.SeriesAxisGroupCommand;
using ChartGroupCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.GroupOptionsCommand;
using SeriesSettingCommand = SpreadsheetGear.Commands.Charts.SetChartCommand.SeriesOptionsCommand;
using SpreadsheetGear.Windows.Forms;
using System;
using System.Windows.Forms;

partial class ChartSeriesPanel : PanelBase
{
	/// <summary>
	/// The series being edited. It is null until SetSeries is called, and every property that
	/// reaches the chart or chart group reads through it.
	/// </summary>
	SpreadsheetGear.Charts.ISeries series = null;

	/// <summary>
	/// Designer container. Dispose releases it only when it is not null.
	/// </summary>
	private System.ComponentModel.IContainer components = null;
	/// <summary>
	/// Each option group is a TableLayoutPanel that holds a LineLabel header and its controls. The
	/// private UpdateView shows or hides whole groups through these panel fields.
	/// </summary>
	private TableLayoutPanel tableLayoutPanelMain;
	private TableLayoutPanel tableLayoutPanelAxisGroupOptions;
	private OptionRadioButton radioButtonAxisGroupSecondary;
	private OptionRadioButton radioButtonAxisGroupPrimary;
	private TableLayoutPanel tableLayoutPanelAxisGroup;
	private LineLabel lineLabelAxisGroup;
	private TableLayoutPanel tableLayoutPanelOverlap;
	private LineLabel lineLabelOverlap;
	private TrackBar trackBarOverlap;
	private TableLayoutPanel tableLayoutPanelGapWidth;
	private LineLabel lineLabelGapWidth;
	private TrackBar trackBarGapWidth;
	private TableLayoutPanel tableLayoutPanelGapDepth;
	private LineLabel lineLabelGapDepth;
	private TrackBar trackBarGapDepth;
	private TableLayoutPanel tableLayoutPanelFirstSliceAngle;
	private LineLabel lineLabelFirstSliceAngle;
	private TrackBar trackBarFirstSliceAngle;
	private TableLayoutPanel tableLayoutPanelExplosion;
	private LineLabel lineLabelExplosion;
	private TrackBar trackBarExplosion;
	private TableLayoutPanel tableLayoutPanelDoughnutHoleSize;
	private LineLabel lineLabelDoughnutHoleSize;
	private TrackBar trackBarDoughnutHoleSize;
	private TableLayoutPanel tableLayoutPanelBubbleOptions;
	private LineLabel lineLabelBubbleScale;
	private TrackBar trackBarBubbleScale;
	private LineLabel lineLabelBubbleSize;
	private TableLayoutPanel tableLayoutPanelBubbleSize;
	private OptionRadioButton radioButtonBubbleSizeWidth;
	private OptionRadioButton radioButtonBubbleSizeArea;
	private OptionCheckBox checkBoxBubbleShowNegative;
	private TableLayoutPanel tableLayoutPanelStock;
	private TableLayoutPanel tableLayoutPanelStockOptions;
	private LineLabel lineLabelStock;
	private OptionCheckBox checkBoxHighLowLines;
	private OptionCheckBox checkBoxUpDownBars;
	private OptionCheckBox checkBoxDropLines;
	private TableLayoutPanel tableLayoutPanelEffects;
	private TableLayoutPanel tableLayoutPanelEffectsOptions;
	private OptionCheckBox checkBoxSmooth;
	private LineLabel lineLabelEffects;
	private OptionCheckBox checkBoxVaryByCategories;
	private TableLayoutPanel tableLayoutPanelRadar;
	private TableLayoutPanel tableLayoutPanelRadarOptions;
	private OptionCheckBox checkBoxRadarAxisLabels;
	private LineLabel lineLabelRadar;
	private TableLayoutPanel tableLayoutPanelBoxWhisker;
	private TableLayoutPanel tableLayoutPanelBoxWhiskerOptions;
	private OptionCheckBox checkBoxMeanMarkers;
	private OptionCheckBox checkBoxMeanLine;
	private OptionCheckBox checkBoxOutlierPoints;
	private OptionCheckBox checkBoxInnerPoints;
	private LineLabel lineLabelQuartileOptions;

	/// <summary>
	/// Chains to the internal constructor with no ApplicationState, so the controls and slider
	/// ranges are set up the same way on both paths.
	/// </summary>
	public ChartSeriesPanel() : this(null)
	{
	}

	internal ChartSeriesPanel(ApplicationState state) : base(state)
	{
		this.InitializeComponent();
		// AdjustLayout must run after InitializeComponent, because it turns off AutoSize on
		// sliders that InitializeComponent creates.
		this.AdjustLayout();
		// Ranges are set after the designer code, because the designer leaves each slider at its
		// default range. The range limits are what the clamps in UpdateView check against.
		this.InitializeTrackBar(this.trackBarOverlap, -100, 100);
		this.InitializeTrackBar(this.trackBarGapWidth, 0, 500);
		this.InitializeTrackBar(this.trackBarGapDepth, 0, 500);
		// The remaining ranges give ticks every 25 for Gap depth, every 18 for First slice angle,
		// every 20 for Explosion and every 15 for Bubble scale.
		this.InitializeTrackBar(this.trackBarFirstSliceAngle, 0, 360);
		this.InitializeTrackBar(this.trackBarExplosion, 0, 400);
		this.InitializeTrackBar(this.trackBarDoughnutHoleSize, 10, 90);
		this.InitializeTrackBar(this.trackBarBubbleScale, 0, 300);
	}

	/// <summary>
	/// The new modifier hides Control.Update. A call through a ChartSeriesPanel reference runs this
	/// method, but a call through a Control reference still runs the base repaint.
	/// </summary>
	internal new void Update()
	{
		// The whole panel is enabled only while the active validator reports open. UpdateView
		// passes the same flag to every group it shows.
		this.Enabled = this.DemoIsOpen;
	}
		
	/// <summary>
	/// A new series is stored and the panel refreshed at once. Chart, ChartGroup and the commands
	/// all go through this series, so it must not be null while any option control can raise an
	/// event.
	/// </summary>
	internal void SetSeries(SpreadsheetGear.Charts.ISeries series)
	{
		this.series = series;
		// The field is assigned first, because the refresh reads the series through the Series,
		// ChartGroup and Chart properties.
		this.PerformUpdate();
	}

	/// <summary>
	/// Works in two phases. This override copies model values into the controls, and then the
	/// private overload decides which groups are visible and enabled.
	/// </summary>
	internal override void UpdateView()
	{
		SpreadsheetGear.Charts.IsInfo isInfo;
		SpreadsheetGear.Charts.IpInfo ipInfo;
		bool validInfo;
		// GetInfo returns which options apply to this series: isInfo holds chart-group options and
		// ipInfo holds per-series options. validInfo is false when there is no usable series; the
		// panel then shows Primary axis and leaves the other controls as they were.
		SpreadsheetGearDemoUtility.GetInfo(this.series, out isInfo, out ipInfo, out validInfo);
		if (validInfo)
		{
			// The switch has no default case. If the axis group is neither Primary nor Secondary,
			// both radio buttons keep their previous state.
			switch (this.series.AxisGroup)
			{
				case SpreadsheetGear.Charts.AxisGroup.Primary: this.radioButtonAxisGroupPrimary.Checked = true; break;
				case SpreadsheetGear.Charts.AxisGroup.Secondary: this.radioButtonAxisGroupSecondary.Checked = true; break;
			}
		}
		else
		{
			this.radioButtonAxisGroupPrimary.Checked = true;
			// Returning here also skips the visibility pass, so each group keeps whatever
			// visibility the last valid series gave it.
			return;
		}
		// Both are fetched once for this pass. Each getter goes through the Series cast, so they
		// are read only after validInfo confirms there is a series.
		SpreadsheetGear.Charts.IChart chart = this.Chart;
		SpreadsheetGear.Charts.IChartGroup chartGroup = this.ChartGroup;
		// Each control is filled only when its option applies. Reading an option the chart type
		// does not support is avoided, and a hidden control keeps its last value.
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.SizeRepresents) != 0)
		{
			// As with the axis group, a SizeRepresents value other than Area or Width leaves both
			// bubble-size radio buttons unchanged.
			switch (chartGroup.SizeRepresents)
			{
				case SpreadsheetGear.Charts.SizeRepresents.Area: this.radioButtonBubbleSizeArea.Checked = true; break;
				case SpreadsheetGear.Charts.SizeRepresents.Width: this.radioButtonBubbleSizeWidth.Checked = true; break;
			}
			this.checkBoxBubbleShowNegative.Checked = chartGroup.ShowNegativeBubbles;
			// BubbleScale is truncated to int and is not clamped. A value outside 0..300 would
			// throw when assigned to the slider.
			this.trackBarBubbleScale.Value = (int)chartGroup.BubbleScale;
		}
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.HasDropLines) != 0)
			this.checkBoxDropLines.Checked = chartGroup.HasDropLines;
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.HasHiLoLines) != 0)
			this.checkBoxHighLowLines.Checked = chartGroup.HasHiLoLines;
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.HasUpDownBars) != 0)
			this.checkBoxUpDownBars.Checked = chartGroup.HasUpDownBars;
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.HasRadarAxisLabels) != 0)
			this.checkBoxRadarAxisLabels.Checked = chartGroup.HasRadarAxisLabels;
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.VaryByCategories) != 0)
			this.checkBoxVaryByCategories.Checked = chartGroup.VaryByCategories;
		if ((ipInfo & SpreadsheetGear.Charts.IpInfo.Smooth) != 0)
			this.checkBoxSmooth.Checked = this.series.Smooth;
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.Overlap) != 0)
			this.trackBarOverlap.Value = (int)chartGroup.Overlap;
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.GapWidth) != 0)
			this.trackBarGapWidth.Value = (int)chartGroup.GapWidth;
		// Gap depth is read from the chart here, while ApplyValue writes it through the
		// chart-group command.
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.GapDepth) != 0)
			this.trackBarGapDepth.Value = (int)chart.GapDepth;
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.FirstSliceAngle) != 0)
			this.trackBarFirstSliceAngle.Value = (int)chartGroup.FirstSliceAngle;
		if ((ipInfo & SpreadsheetGear.Charts.IpInfo.Explosion) != 0)
			this.trackBarExplosion.Value = (int)System.Math.Min(this.series.Explosion, this.trackBarExplosion.Maximum);
		if ((isInfo & SpreadsheetGear.Charts.IsInfo.DoughnutHoleSize) != 0)
			this.trackBarDoughnutHoleSize.Value = (int)System.Math.Max(chartGroup.DoughnutHoleSize, this.trackBarDoughnutHoleSize.Minimum);
		// The values are set before visibility is decided, so a group already holds the right
		// values when it is shown.
		this.UpdateView(isInfo, ipInfo);
	}

	/// <summary>
	/// The source control picks exactly one setting to change, and each change is sent as its own
	/// command. A control with no branch here changes nothing.
	/// </summary>
	internal override void ApplyValue(object source)
	{
		// Both radio buttons share this branch. The command always uses the current pair state,
		// whichever button raised the event.
		if (source == this.radioButtonAxisGroupPrimary || source == this.radioButtonAxisGroupSecondary)
		{
			SpreadsheetGear.Charts.AxisGroup axisGroup;
			// If Primary is not checked, Secondary is chosen. For example, clicking Secondary
			// unchecks Primary, which gives AxisGroup.Secondary.
			if (this.radioButtonAxisGroupPrimary.Checked)
				axisGroup = SpreadsheetGear.Charts.AxisGroup.Primary;
			else
				axisGroup = SpreadsheetGear.Charts.AxisGroup.Secondary;
			// This is the only branch that checks the result of ExecuteCommand. The other branches
			// ignore a failure and leave the control showing the value that was not applied.
			AxisGroupCommand command = new AxisGroupCommand(this.Chart, this.series, axisGroup);
			// If the axis-group command fails, the panel is refreshed from the series so the radio
			// buttons go back to the axis the series is really on.
			if (!this.ExecuteCommand(command))
				this.PerformUpdate();
		}
		else if (source == this.trackBarOverlap)
		{
			// A new command is built for each change and targets the chart group of the current
			// series, so every setting is applied as a separate command.
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetOverlap(this.trackBarOverlap.Value);
			this.ExecuteCommand(command);
		}
		else if (source == this.trackBarGapWidth)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetGapWidth(this.trackBarGapWidth.Value);
			this.ExecuteCommand(command);
		}
		else if (source == this.trackBarGapDepth)
		{
			// The value goes to the chart-group command, although UpdateView reads gap depth from
			// the chart.
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetGapDepth(this.trackBarGapDepth.Value);
			this.ExecuteCommand(command);
		}
		else if (source == this.trackBarFirstSliceAngle)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetFirstSliceAngle(this.trackBarFirstSliceAngle.Value);
			this.ExecuteCommand(command);
		}
		else if (source == this.trackBarExplosion)
		{
			// Explosion and smoothing belong to the series, so they use SeriesSettingCommand. The
			// other options apply to the whole chart group, which every series in that group
			// shares.
			SeriesSettingCommand command = new SeriesSettingCommand(this.Chart, this.series);
			command.SetExplosion(this.trackBarExplosion.Value);
			this.ExecuteCommand(command);
		}
		else if (source == this.trackBarDoughnutHoleSize)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetDoughnutHoleSize(this.trackBarDoughnutHoleSize.Value);
			this.ExecuteCommand(command);
		}
		else if (source == this.checkBoxDropLines)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetHasDropLines(this.checkBoxDropLines.Checked);
			this.ExecuteCommand(command);
		}
		else if (source == this.checkBoxHighLowLines)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetHasHiLoLines(this.checkBoxHighLowLines.Checked);
			this.ExecuteCommand(command);
		}
		else if (source == this.checkBoxUpDownBars)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetHasUpDownBars(this.checkBoxUpDownBars.Checked);
			this.ExecuteCommand(command);
		}
		else if (source == this.checkBoxRadarAxisLabels)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetHasRadarAxisLabels(this.checkBoxRadarAxisLabels.Checked);
			this.ExecuteCommand(command);
		}
		else if (source == this.checkBoxVaryByCategories)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetVaryByCategories(this.checkBoxVaryByCategories.Checked);
			this.ExecuteCommand(command);
		}
		else if (source == this.checkBoxBubbleShowNegative)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetShowNegativeBubbles(this.checkBoxBubbleShowNegative.Checked);
			this.ExecuteCommand(command);
		}
		else if (source == this.radioButtonBubbleSizeArea || source == this.radioButtonBubbleSizeWidth)
		{
			SpreadsheetGear.Charts.SizeRepresents sizeRepresents;
			// If Area is not checked, Width is chosen, the same pattern as the axis-group pair.
			if (this.radioButtonBubbleSizeArea.Checked)
				sizeRepresents = SpreadsheetGear.Charts.SizeRepresents.Area;
			else
				sizeRepresents = SpreadsheetGear.Charts.SizeRepresents.Width;
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetSizeRepresents(sizeRepresents);
			this.ExecuteCommand(command);
		}
		else if (source == this.trackBarBubbleScale)
		{
			ChartGroupCommand command = new ChartGroupCommand(this.ChartGroup);
			command.SetBubbleScale(this.trackBarBubbleScale.Value);
			this.ExecuteCommand(command);
		}
		else if (source == this.checkBoxSmooth)
		{
			SeriesSettingCommand command = new SeriesSettingCommand(this.Chart, this.series);
			command.SetSmooth(this.checkBoxSmooth.Checked);
			this.ExecuteCommand(command);
		}
	}

	/// <summary>
	/// Fixed caption text returned for this panel.
	/// </summary>
	internal override string Description
	{
		get { return "Select series options"; }
	}

	/// <summary>
	/// Despite its name, this handler is wired to CheckedChanged on the checkboxes. It therefore
	/// runs on every toggle, including the Checked assignments that UpdateView makes.
	/// </summary>
	private void OnCommandClick(object sender, EventArgs e)
	{
		this.RefreshValue(sender);
	}

	private void OnCommandCheckedChanged(object sender, EventArgs e)
	{
		// A radio button raises CheckedChanged both when it turns on and when its partner turns
		// off. Only the newly checked one is applied, so one click gives one command, not two.
		if (((OptionRadioButton)sender).Checked)
			this.RefreshValue(sender);
	}

	/// <summary>
	/// Wired to ValueChanged, not Scroll. It therefore runs for drags, key steps and the Value
	/// assignments made in UpdateView.
	/// </summary>
	private void OnTrackBarScroll(object sender, EventArgs e)
	{
		this.RefreshValue(sender);
	}

	/// <summary>
	/// Evaluated on each access along the path series, chart group, chart, so it always follows the
	/// series that is current at the time.
	/// </summary>
	private SpreadsheetGear.Charts.IChart Chart
	{
		get { return this.ChartGroup.Chart; }
	}

	/// <summary>
	/// Queried again on each access. Update and the private UpdateView each read it fresh.
	/// </summary>
	private bool DemoIsOpen
	{
		get { return this.GetActiveValidator().IsOpen; }
	}

	/// <summary>
	/// Returns the chart group of the current series. Every chart-group command in ApplyValue is
	/// built from it.
	/// </summary>
	private SpreadsheetGear.Charts.IChartGroup ChartGroup
	{
		get { return this.Series.ChartGroup; }
	}

	/// <summary>
	/// Series.ChartGroup is returned here without a cast, so its declared type converts to
	/// ChartGroupImpl. This typed view is used only to read the Irregular flag.
	/// </summary>
	private ChartGroupImpl InternalChartGroup
	{
		get { return this.Series.ChartGroup; }
	}

	private Series Series
	{
		// This cast assumes the ISeries given to SetSeries is the concrete Series type. Any other
		// implementation throws here, and so do ChartGroup and Chart, which depend on it.
		get { return (Series)this.series; }
	}

	/// <summary>
	/// Sets the range and the stepping of one slider. The range must be set before UpdateView
	/// assigns Value, because TrackBar rejects values outside Minimum..Maximum.
	/// </summary>
	private void InitializeTrackBar(TrackBar trackBar, int min, int max)
	{
		trackBar.Minimum = min;
		trackBar.Maximum = max;
		// Each slider gets twenty ticks across its range, and a page step equals one tick. For
		// Overlap (-100..100) that is 200 / 20 = 10, for Gap width (0..500) it is 25, and for
		// Doughnut hole size (10..90) it is 4.
		int tickFrequency = (max - min) / 20;
		trackBar.TickFrequency = tickFrequency;
		trackBar.LargeChange = tickFrequency;
		// Arrow keys move the slider by one unit, while Page Up and Page Down move it by one tick.
		trackBar.SmallChange = 1;
	}

	/// <summary>
	/// Decides visibility and enabled state together for each group or control. Every call here
	/// passes the same enabled flag, taken once from DemoIsOpen.
	/// </summary>
	private void UpdateView(SpreadsheetGear.Charts.IsInfo isInfo, SpreadsheetGear.Charts.IpInfo ipInfo)
	{
		// Layout is suspended while many groups change visibility, so the table re-flows once on
		// resume instead of once per group.
		this.tableLayoutPanelMain.SuspendLayout();
		bool enabled = this.DemoIsOpen;
		// Each flag tests one bit of the GetInfo masks. These are the same bits the value-filling
		// override checks, so a group is visible exactly when its values were loaded, except for
		// vary-by-categories.
		bool hasOverlap = (isInfo & SpreadsheetGear.Charts.IsInfo.Overlap) != 0;
		bool bhasGapWidth = (isInfo & SpreadsheetGear.Charts.IsInfo.GapWidth) != 0;
		bool hasGapDepth = (isInfo & SpreadsheetGear.Charts.IsInfo.GapDepth) != 0;
		bool hasFirstSliceAngle = (isInfo & SpreadsheetGear.Charts.IsInfo.FirstSliceAngle) != 0;
		bool hasExplosion = (ipInfo & SpreadsheetGear.Charts.IpInfo.Explosion) != 0;
		bool hasDoughnutHoleSize = (isInfo & SpreadsheetGear.Charts.IsInfo.DoughnutHoleSize) != 0;
		bool hasBubbleSize = (isInfo & SpreadsheetGear.Charts.IsInfo.SizeRepresents) != 0;
		bool hasRadarAxisLabels = (isInfo & SpreadsheetGear.Charts.IsInfo.HasRadarAxisLabels) != 0;
		bool hasDropLines = (isInfo & SpreadsheetGear.Charts.IsInfo.HasDropLines) != 0;
		bool hasHiLoLines = (isInfo & SpreadsheetGear.Charts.IsInfo.HasHiLoLines) != 0;
		bool hasUpDownBars = (isInfo & SpreadsheetGear.Charts.IsInfo.HasUpDownBars) != 0;
		// Vary-by-categories is offered only when the group reports the option and its Irregular
		// flag is set. Without both, the checkbox stays hidden even where the flag allows it.
		bool hasVaryByCategories = (isInfo & SpreadsheetGear.Charts.IsInfo.VaryByCategories) != 0 && this.InternalChartGroup.Irregular;
		bool hasSmooth = (ipInfo & SpreadsheetGear.Charts.IpInfo.Smooth) != 0;
		// SetVisibleEnabled receives both the visibility and the shared enabled flag, so a visible
		// group is still greyed out while DemoIsOpen is false.
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelOverlap, hasOverlap, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelGapWidth, bhasGapWidth, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelGapDepth, hasGapDepth, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelFirstSliceAngle, hasFirstSliceAngle, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelExplosion, hasExplosion, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelDoughnutHoleSize, hasDoughnutHoleSize, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelBubbleOptions, hasBubbleSize, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelRadar, hasRadarAxisLabels, enabled);
		// The stock group is shown when any one of its three options applies. Each checkbox is
		// then shown or hidden on its own, so only the lines or bars the chart type supports
		// appear.
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelStock, hasDropLines | hasHiLoLines | hasUpDownBars, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.checkBoxDropLines, hasDropLines, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.checkBoxHighLowLines, hasHiLoLines, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.checkBoxUpDownBars, hasUpDownBars, enabled);
		// The Effects group is shown when either of its checkboxes applies. hasVaryByCategories
		// here already includes the Irregular test.
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelEffects, hasSmooth || hasVaryByCategories, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.checkBoxSmooth, hasSmooth, enabled);
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.checkBoxVaryByCategories, hasVaryByCategories, enabled);
		// The statistics (box and whisker) group is never shown, because this flag is always
		// false. Its checkboxes are wired to OnCommandClick, but ApplyValue has no branch for
		// them.
		bool hasStatistics = false;
		SpreadsheetGearDemoUtility.SetVisibleEnabled(this.tableLayoutPanelBoxWhisker, hasStatistics, enabled);
		// The parameterless ResumeLayout performs the pending layout, so the table re-flows once
		// for all the visibility changes above.
		this.tableLayoutPanelMain.ResumeLayout();
	}

	/// <summary>
	/// The base adjustments run first. The seven sliders then get AutoSize off, so each keeps the
	/// size set in InitializeComponent instead of a height chosen by TrackBar.
	/// </summary>
	protected override void AdjustLayout()
	{
		base.AdjustLayout();
		this.trackBarBubbleScale.AutoSize = false;
		this.trackBarDoughnutHoleSize.AutoSize = false;
		this.trackBarExplosion.AutoSize = false;
		this.trackBarFirstSliceAngle.AutoSize = false;
		this.trackBarGapDepth.AutoSize = false;
		this.trackBarGapWidth.AutoSize = false;
		this.trackBarOverlap.AutoSize = false;
	}

	/// <summary>
	/// Releases the designer container when it exists, then lets the base class dispose the
	/// controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
			this.components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the control tree: a 12-row main table with Axis group in row 0, the sliders in rows 1
	/// to 6, then Bubble, Radar, Stock, Effects and Statistics in rows 7 to 11. It also wires
	/// events: radio buttons to OnCommandCheckedChanged, checkboxes to OnCommandClick and slider
	/// ValueChanged to OnTrackBarScroll. Slider ranges are not set here, so the sliders keep their
	/// default ranges until the constructor changes them.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanelMain = new TableLayoutPanel();
		this.tableLayoutPanelBoxWhisker = new TableLayoutPanel();
		this.tableLayoutPanelBoxWhiskerOptions = new TableLayoutPanel();
		this.checkBoxMeanMarkers = new OptionCheckBox();
		this.checkBoxMeanLine = new OptionCheckBox();
		this.checkBoxOutlierPoints = new OptionCheckBox();
		this.checkBoxInnerPoints = new OptionCheckBox();
		this.lineLabelQuartileOptions = new LineLabel();
		this.tableLayoutPanelRadar = new TableLayoutPanel();
		this.tableLayoutPanelRadarOptions = new TableLayoutPanel();
		this.checkBoxRadarAxisLabels = new OptionCheckBox();
		this.lineLabelRadar = new LineLabel();
		this.tableLayoutPanelEffects = new TableLayoutPanel();
		this.tableLayoutPanelEffectsOptions = new TableLayoutPanel();
		this.checkBoxSmooth = new OptionCheckBox();
		this.checkBoxVaryByCategories = new OptionCheckBox();
		this.lineLabelEffects = new LineLabel();
		this.tableLayoutPanelStock = new TableLayoutPanel();
		this.tableLayoutPanelStockOptions = new TableLayoutPanel();
		this.checkBoxUpDownBars = new OptionCheckBox();
		this.checkBoxHighLowLines = new OptionCheckBox();
		this.checkBoxDropLines = new OptionCheckBox();
		this.lineLabelStock = new LineLabel();
		this.tableLayoutPanelBubbleOptions = new TableLayoutPanel();
		this.tableLayoutPanelBubbleSize = new TableLayoutPanel();
		this.radioButtonBubbleSizeWidth = new OptionRadioButton();
		this.radioButtonBubbleSizeArea = new OptionRadioButton();
		this.checkBoxBubbleShowNegative = new OptionCheckBox();
		this.lineLabelBubbleScale = new LineLabel();
		this.trackBarBubbleScale = new TrackBar();
		this.lineLabelBubbleSize = new LineLabel();
		this.tableLayoutPanelDoughnutHoleSize = new TableLayoutPanel();
		this.lineLabelDoughnutHoleSize = new LineLabel();
		this.trackBarDoughnutHoleSize = new TrackBar();
		this.tableLayoutPanelExplosion = new TableLayoutPanel();
		this.lineLabelExplosion = new LineLabel();
		this.trackBarExplosion = new TrackBar();
		this.tableLayoutPanelFirstSliceAngle = new TableLayoutPanel();
		this.lineLabelFirstSliceAngle = new LineLabel();
		this.trackBarFirstSliceAngle = new TrackBar();
		this.tableLayoutPanelGapDepth = new TableLayoutPanel();
		this.lineLabelGapDepth = new LineLabel();
		this.trackBarGapDepth = new TrackBar();
		this.tableLayoutPanelGapWidth = new TableLayoutPanel();
		this.lineLabelGapWidth = new LineLabel();
		this.trackBarGapWidth = new TrackBar();
		this.tableLayoutPanelAxisGroup = new TableLayoutPanel();
		this.tableLayoutPanelAxisGroupOptions = new TableLayoutPanel();
		this.radioButtonAxisGroupSecondary = new OptionRadioButton();
		this.radioButtonAxisGroupPrimary = new OptionRadioButton();
		this.lineLabelAxisGroup = new LineLabel();
		this.tableLayoutPanelOverlap = new TableLayoutPanel();
		this.lineLabelOverlap = new LineLabel();
		this.trackBarOverlap = new TrackBar();
		this.tableLayoutPanelMain.SuspendLayout();
		this.tableLayoutPanelBoxWhisker.SuspendLayout();
		this.tableLayoutPanelBoxWhiskerOptions.SuspendLayout();
		this.tableLayoutPanelRadar.SuspendLayout();
		this.tableLayoutPanelRadarOptions.SuspendLayout();
		this.tableLayoutPanelEffects.SuspendLayout();
		this.tableLayoutPanelEffectsOptions.SuspendLayout();
		this.tableLayoutPanelStock.SuspendLayout();
		this.tableLayoutPanelStockOptions.SuspendLayout();
		this.tableLayoutPanelBubbleOptions.SuspendLayout();
		this.tableLayoutPanelBubbleSize.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarBubbleScale)).BeginInit();
		this.tableLayoutPanelDoughnutHoleSize.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarDoughnutHoleSize)).BeginInit();
		this.tableLayoutPanelExplosion.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarExplosion)).BeginInit();
		this.tableLayoutPanelFirstSliceAngle.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarFirstSliceAngle)).BeginInit();
		this.tableLayoutPanelGapDepth.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarGapDepth)).BeginInit();
		this.tableLayoutPanelGapWidth.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarGapWidth)).BeginInit();
		this.tableLayoutPanelAxisGroup.SuspendLayout();
		this.tableLayoutPanelAxisGroupOptions.SuspendLayout();
		this.tableLayoutPanelOverlap.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarOverlap)).BeginInit();
		this.SuspendLayout();
		// 
		// tableLayoutPanelMain
		// 
		this.tableLayoutPanelMain.ColumnCount = 1;
		this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelBoxWhisker, 0, 11);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelRadar, 0, 8);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelEffects, 0, 10);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelStock, 0, 9);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelBubbleOptions, 0, 7);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelDoughnutHoleSize, 0, 6);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelExplosion, 0, 5);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelFirstSliceAngle, 0, 4);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelGapDepth, 0, 3);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelGapWidth, 0, 2);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelAxisGroup, 0, 0);
		this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelOverlap, 0, 1);
		this.tableLayoutPanelMain.Dock = DockStyle.Fill;
		this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanelMain.Margin = new Padding(0);
		this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
		this.tableLayoutPanelMain.Padding = new Padding(8, 5, 8, 8);
		this.tableLayoutPanelMain.RowCount = 12;
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelMain.Size = new System.Drawing.Size(480, 936);
		this.tableLayoutPanelMain.TabIndex = 0;
		// 
		// tableLayoutPanelBoxWhisker
		// 
		this.tableLayoutPanelBoxWhisker.AutoSize = true;
		this.tableLayoutPanelBoxWhisker.ColumnCount = 1;
		this.tableLayoutPanelBoxWhisker.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelBoxWhisker.Controls.Add(this.tableLayoutPanelBoxWhiskerOptions, 0, 1);
		this.tableLayoutPanelBoxWhisker.Controls.Add(this.lineLabelQuartileOptions, 0, 0);
		this.tableLayoutPanelBoxWhisker.Dock = DockStyle.Fill;
		this.tableLayoutPanelBoxWhisker.Location = new System.Drawing.Point(8, 855);
		this.tableLayoutPanelBoxWhisker.Margin = new Padding(0);
		this.tableLayoutPanelBoxWhisker.Name = "tableLayoutPanelBoxWhisker";
		this.tableLayoutPanelBoxWhisker.RowCount = 3;
		this.tableLayoutPanelBoxWhisker.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBoxWhisker.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBoxWhisker.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelBoxWhisker.Size = new System.Drawing.Size(464, 73);
		this.tableLayoutPanelBoxWhisker.TabIndex = 11;
		// 
		// tableLayoutPanelBoxWhiskerOptions
		// 
		this.tableLayoutPanelBoxWhiskerOptions.AutoSize = true;
		this.tableLayoutPanelBoxWhiskerOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelBoxWhiskerOptions.ColumnCount = 4;
		this.tableLayoutPanelBoxWhiskerOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelBoxWhiskerOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelBoxWhiskerOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelBoxWhiskerOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelBoxWhiskerOptions.Controls.Add(this.checkBoxMeanMarkers, 2, 0);
		this.tableLayoutPanelBoxWhiskerOptions.Controls.Add(this.checkBoxMeanLine, 3, 0);
		this.tableLayoutPanelBoxWhiskerOptions.Controls.Add(this.checkBoxOutlierPoints, 1, 0);
		this.tableLayoutPanelBoxWhiskerOptions.Controls.Add(this.checkBoxInnerPoints, 0, 0);
		this.tableLayoutPanelBoxWhiskerOptions.Location = new System.Drawing.Point(3, 24);
		this.tableLayoutPanelBoxWhiskerOptions.Name = "tableLayoutPanelBoxWhiskerOptions";
		this.tableLayoutPanelBoxWhiskerOptions.RowCount = 1;
		this.tableLayoutPanelBoxWhiskerOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBoxWhiskerOptions.Size = new System.Drawing.Size(385, 23);
		this.tableLayoutPanelBoxWhiskerOptions.TabIndex = 1;
		// 
		// checkBoxMeanMarkers
		// 
		this.checkBoxMeanMarkers.AutoSize = true;
		this.checkBoxMeanMarkers.Location = new System.Drawing.Point(197, 3);
		this.checkBoxMeanMarkers.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxMeanMarkers.Name = "checkBoxMeanMarkers";
		this.checkBoxMeanMarkers.Size = new System.Drawing.Size(93, 17);
		this.checkBoxMeanMarkers.TabIndex = 3;
		this.checkBoxMeanMarkers.Text = "&Mean markers";
		this.checkBoxMeanMarkers.UseVisualStyleBackColor = true;
		this.checkBoxMeanMarkers.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// checkBoxMeanLine
		// 
		this.checkBoxMeanLine.AutoSize = true;
		this.checkBoxMeanLine.Location = new System.Drawing.Point(303, 3);
		this.checkBoxMeanLine.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxMeanLine.Name = "checkBoxMeanLine";
		this.checkBoxMeanLine.Size = new System.Drawing.Size(72, 17);
		this.checkBoxMeanLine.TabIndex = 2;
		this.checkBoxMeanLine.Text = "Mean &line";
		this.checkBoxMeanLine.UseVisualStyleBackColor = true;
		this.checkBoxMeanLine.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// checkBoxOutlierPoints
		// 
		this.checkBoxOutlierPoints.AutoSize = true;
		this.checkBoxOutlierPoints.Location = new System.Drawing.Point(97, 3);
		this.checkBoxOutlierPoints.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxOutlierPoints.Name = "checkBoxOutlierPoints";
		this.checkBoxOutlierPoints.Size = new System.Drawing.Size(87, 17);
		this.checkBoxOutlierPoints.TabIndex = 1;
		this.checkBoxOutlierPoints.Text = "&Outlier points";
		this.checkBoxOutlierPoints.UseVisualStyleBackColor = true;
		this.checkBoxOutlierPoints.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// checkBoxInnerPoints
		// 
		this.checkBoxInnerPoints.AutoSize = true;
		this.checkBoxInnerPoints.Location = new System.Drawing.Point(3, 3);
		this.checkBoxInnerPoints.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxInnerPoints.Name = "checkBoxInnerPoints";
		this.checkBoxInnerPoints.Size = new System.Drawing.Size(81, 17);
		this.checkBoxInnerPoints.TabIndex = 0;
		this.checkBoxInnerPoints.Text = "I&nner points";
		this.checkBoxInnerPoints.UseVisualStyleBackColor = true;
		this.checkBoxInnerPoints.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// lineLabelQuartileOptions
		// 
		this.lineLabelQuartileOptions.Dock = DockStyle.Top;
		this.lineLabelQuartileOptions.Location = new System.Drawing.Point(3, 3);
		this.lineLabelQuartileOptions.Name = "lineLabelQuartileOptions";
		this.lineLabelQuartileOptions.Size = new System.Drawing.Size(458, 15);
		this.lineLabelQuartileOptions.TabIndex = 0;
		this.lineLabelQuartileOptions.TabStop = false;
		this.lineLabelQuartileOptions.Text = "Statistics options";
		// 
		// tableLayoutPanelRadar
		// 
		this.tableLayoutPanelRadar.AutoSize = true;
		this.tableLayoutPanelRadar.ColumnCount = 1;
		this.tableLayoutPanelRadar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelRadar.Controls.Add(this.tableLayoutPanelRadarOptions, 0, 1);
		this.tableLayoutPanelRadar.Controls.Add(this.lineLabelRadar, 0, 0);
		this.tableLayoutPanelRadar.Dock = DockStyle.Fill;
		this.tableLayoutPanelRadar.Location = new System.Drawing.Point(8, 675);
		this.tableLayoutPanelRadar.Margin = new Padding(0);
		this.tableLayoutPanelRadar.Name = "tableLayoutPanelRadar";
		this.tableLayoutPanelRadar.RowCount = 3;
		this.tableLayoutPanelRadar.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelRadar.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelRadar.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelRadar.Size = new System.Drawing.Size(464, 60);
		this.tableLayoutPanelRadar.TabIndex = 8;
		// 
		// tableLayoutPanelRadarOptions
		// 
		this.tableLayoutPanelRadarOptions.AutoSize = true;
		this.tableLayoutPanelRadarOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelRadarOptions.ColumnCount = 3;
		this.tableLayoutPanelRadarOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelRadarOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelRadarOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelRadarOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelRadarOptions.Controls.Add(this.checkBoxRadarAxisLabels, 0, 0);
		this.tableLayoutPanelRadarOptions.Location = new System.Drawing.Point(3, 24);
		this.tableLayoutPanelRadarOptions.Name = "tableLayoutPanelRadarOptions";
		this.tableLayoutPanelRadarOptions.RowCount = 1;
		this.tableLayoutPanelRadarOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelRadarOptions.Size = new System.Drawing.Size(132, 23);
		this.tableLayoutPanelRadarOptions.TabIndex = 0;
		// 
		// checkBoxRadarAxisLabels
		// 
		this.checkBoxRadarAxisLabels.AutoSize = true;
		this.checkBoxRadarAxisLabels.Location = new System.Drawing.Point(3, 3);
		this.checkBoxRadarAxisLabels.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxRadarAxisLabels.Name = "checkBoxRadarAxisLabels";
		this.checkBoxRadarAxisLabels.Size = new System.Drawing.Size(119, 17);
		this.checkBoxRadarAxisLabels.TabIndex = 0;
		this.checkBoxRadarAxisLabels.Text = "&Category axis labels";
		this.checkBoxRadarAxisLabels.UseVisualStyleBackColor = true;
		this.checkBoxRadarAxisLabels.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// lineLabelRadar
		// 
		this.lineLabelRadar.Dock = DockStyle.Top;
		this.lineLabelRadar.Location = new System.Drawing.Point(3, 3);
		this.lineLabelRadar.Name = "lineLabelRadar";
		this.lineLabelRadar.Size = new System.Drawing.Size(458, 15);
		this.lineLabelRadar.TabIndex = 1;
		this.lineLabelRadar.TabStop = false;
		this.lineLabelRadar.Text = "Radar options";
		// 
		// tableLayoutPanelEffects
		// 
		this.tableLayoutPanelEffects.AutoSize = true;
		this.tableLayoutPanelEffects.ColumnCount = 1;
		this.tableLayoutPanelEffects.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelEffects.Controls.Add(this.tableLayoutPanelEffectsOptions, 0, 1);
		this.tableLayoutPanelEffects.Controls.Add(this.lineLabelEffects, 0, 0);
		this.tableLayoutPanelEffects.Dock = DockStyle.Fill;
		this.tableLayoutPanelEffects.Location = new System.Drawing.Point(8, 795);
		this.tableLayoutPanelEffects.Margin = new Padding(0);
		this.tableLayoutPanelEffects.Name = "tableLayoutPanelEffects";
		this.tableLayoutPanelEffects.RowCount = 3;
		this.tableLayoutPanelEffects.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelEffects.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelEffects.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelEffects.Size = new System.Drawing.Size(464, 60);
		this.tableLayoutPanelEffects.TabIndex = 10;
		// 
		// tableLayoutPanelEffectsOptions
		// 
		this.tableLayoutPanelEffectsOptions.AutoSize = true;
		this.tableLayoutPanelEffectsOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelEffectsOptions.ColumnCount = 2;
		this.tableLayoutPanelEffectsOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelEffectsOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelEffectsOptions.Controls.Add(this.checkBoxSmooth, 0, 0);
		this.tableLayoutPanelEffectsOptions.Controls.Add(this.checkBoxVaryByCategories, 1, 0);
		this.tableLayoutPanelEffectsOptions.Location = new System.Drawing.Point(3, 24);
		this.tableLayoutPanelEffectsOptions.Name = "tableLayoutPanelEffectsOptions";
		this.tableLayoutPanelEffectsOptions.RowCount = 1;
		this.tableLayoutPanelEffectsOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelEffectsOptions.Size = new System.Drawing.Size(254, 23);
		this.tableLayoutPanelEffectsOptions.TabIndex = 1;
		// 
		// checkBoxSmooth
		// 
		this.checkBoxSmooth.AutoSize = true;
		this.checkBoxSmooth.Location = new System.Drawing.Point(3, 3);
		this.checkBoxSmooth.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxSmooth.Name = "checkBoxSmooth";
		this.checkBoxSmooth.Size = new System.Drawing.Size(86, 17);
		this.checkBoxSmooth.TabIndex = 0;
		this.checkBoxSmooth.Text = "S&mooth lines";
		this.checkBoxSmooth.UseVisualStyleBackColor = true;
		this.checkBoxSmooth.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// checkBoxVaryByCategories
		// 
		this.checkBoxVaryByCategories.AutoSize = true;
		this.checkBoxVaryByCategories.Location = new System.Drawing.Point(102, 3);
		this.checkBoxVaryByCategories.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxVaryByCategories.Name = "checkBoxVaryByCategories";
		this.checkBoxVaryByCategories.Size = new System.Drawing.Size(142, 17);
		this.checkBoxVaryByCategories.TabIndex = 1;
		this.checkBoxVaryByCategories.Text = "&Vary colors by data point";
		this.checkBoxVaryByCategories.UseVisualStyleBackColor = true;
		this.checkBoxVaryByCategories.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// lineLabelEffects
		// 
		this.lineLabelEffects.Dock = DockStyle.Top;
		this.lineLabelEffects.Location = new System.Drawing.Point(3, 3);
		this.lineLabelEffects.Name = "lineLabelEffects";
		this.lineLabelEffects.Size = new System.Drawing.Size(458, 15);
		this.lineLabelEffects.TabIndex = 0;
		this.lineLabelEffects.TabStop = false;
		this.lineLabelEffects.Text = "Effects";
		// 
		// tableLayoutPanelStock
		// 
		this.tableLayoutPanelStock.AutoSize = true;
		this.tableLayoutPanelStock.ColumnCount = 1;
		this.tableLayoutPanelStock.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelStock.Controls.Add(this.tableLayoutPanelStockOptions, 0, 1);
		this.tableLayoutPanelStock.Controls.Add(this.lineLabelStock, 0, 0);
		this.tableLayoutPanelStock.Dock = DockStyle.Fill;
		this.tableLayoutPanelStock.Location = new System.Drawing.Point(8, 735);
		this.tableLayoutPanelStock.Margin = new Padding(0);
		this.tableLayoutPanelStock.Name = "tableLayoutPanelStock";
		this.tableLayoutPanelStock.RowCount = 3;
		this.tableLayoutPanelStock.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelStock.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelStock.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelStock.Size = new System.Drawing.Size(464, 60);
		this.tableLayoutPanelStock.TabIndex = 9;
		// 
		// tableLayoutPanelStockOptions
		// 
		this.tableLayoutPanelStockOptions.AutoSize = true;
		this.tableLayoutPanelStockOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelStockOptions.ColumnCount = 3;
		this.tableLayoutPanelStockOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelStockOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelStockOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelStockOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelStockOptions.Controls.Add(this.checkBoxUpDownBars, 2, 0);
		this.tableLayoutPanelStockOptions.Controls.Add(this.checkBoxHighLowLines, 1, 0);
		this.tableLayoutPanelStockOptions.Controls.Add(this.checkBoxDropLines, 0, 0);
		this.tableLayoutPanelStockOptions.Location = new System.Drawing.Point(3, 24);
		this.tableLayoutPanelStockOptions.Name = "tableLayoutPanelStockOptions";
		this.tableLayoutPanelStockOptions.RowCount = 1;
		this.tableLayoutPanelStockOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelStockOptions.Size = new System.Drawing.Size(295, 23);
		this.tableLayoutPanelStockOptions.TabIndex = 1;
		// 
		// checkBoxUpDownBars
		// 
		this.checkBoxUpDownBars.AutoSize = true;
		this.checkBoxUpDownBars.Location = new System.Drawing.Point(193, 3);
		this.checkBoxUpDownBars.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxUpDownBars.Name = "checkBoxUpDownBars";
		this.checkBoxUpDownBars.Size = new System.Drawing.Size(92, 17);
		this.checkBoxUpDownBars.TabIndex = 2;
		this.checkBoxUpDownBars.Text = "&Up-down bars";
		this.checkBoxUpDownBars.UseVisualStyleBackColor = true;
		this.checkBoxUpDownBars.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// checkBoxHighLowLines
		// 
		this.checkBoxHighLowLines.AutoSize = true;
		this.checkBoxHighLowLines.Location = new System.Drawing.Point(89, 3);
		this.checkBoxHighLowLines.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxHighLowLines.Name = "checkBoxHighLowLines";
		this.checkBoxHighLowLines.Size = new System.Drawing.Size(91, 17);
		this.checkBoxHighLowLines.TabIndex = 1;
		this.checkBoxHighLowLines.Text = "&High-low lines";
		this.checkBoxHighLowLines.UseVisualStyleBackColor = true;
		this.checkBoxHighLowLines.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// checkBoxDropLines
		// 
		this.checkBoxDropLines.AutoSize = true;
		this.checkBoxDropLines.Location = new System.Drawing.Point(3, 3);
		this.checkBoxDropLines.Margin = new Padding(3, 3, 10, 3);
		this.checkBoxDropLines.Name = "checkBoxDropLines";
		this.checkBoxDropLines.Size = new System.Drawing.Size(73, 17);
		this.checkBoxDropLines.TabIndex = 0;
		this.checkBoxDropLines.Text = "&Drop lines";
		this.checkBoxDropLines.UseVisualStyleBackColor = true;
		this.checkBoxDropLines.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// lineLabelStock
		// 
		this.lineLabelStock.Dock = DockStyle.Top;
		this.lineLabelStock.Location = new System.Drawing.Point(3, 3);
		this.lineLabelStock.Name = "lineLabelStock";
		this.lineLabelStock.Size = new System.Drawing.Size(458, 15);
		this.lineLabelStock.TabIndex = 0;
		this.lineLabelStock.TabStop = false;
		this.lineLabelStock.Text = "Stock options";
		// 
		// tableLayoutPanelBubbleOptions
		// 
		this.tableLayoutPanelBubbleOptions.AutoSize = true;
		this.tableLayoutPanelBubbleOptions.ColumnCount = 1;
		this.tableLayoutPanelBubbleOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelBubbleOptions.Controls.Add(this.tableLayoutPanelBubbleSize, 0, 1);
		this.tableLayoutPanelBubbleOptions.Controls.Add(this.lineLabelBubbleScale, 0, 3);
		this.tableLayoutPanelBubbleOptions.Controls.Add(this.trackBarBubbleScale, 0, 4);
		this.tableLayoutPanelBubbleOptions.Controls.Add(this.lineLabelBubbleSize, 0, 0);
		this.tableLayoutPanelBubbleOptions.Dock = DockStyle.Fill;
		this.tableLayoutPanelBubbleOptions.Location = new System.Drawing.Point(8, 520);
		this.tableLayoutPanelBubbleOptions.Margin = new Padding(0);
		this.tableLayoutPanelBubbleOptions.Name = "tableLayoutPanelBubbleOptions";
		this.tableLayoutPanelBubbleOptions.RowCount = 5;
		this.tableLayoutPanelBubbleOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBubbleOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBubbleOptions.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelBubbleOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBubbleOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBubbleOptions.Size = new System.Drawing.Size(464, 155);
		this.tableLayoutPanelBubbleOptions.TabIndex = 7;
		// 
		// tableLayoutPanelBubbleSize
		// 
		this.tableLayoutPanelBubbleSize.AutoSize = true;
		this.tableLayoutPanelBubbleSize.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelBubbleSize.ColumnCount = 3;
		this.tableLayoutPanelBubbleSize.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelBubbleSize.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelBubbleSize.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelBubbleSize.Controls.Add(this.radioButtonBubbleSizeWidth, 0, 1);
		this.tableLayoutPanelBubbleSize.Controls.Add(this.radioButtonBubbleSizeArea, 0, 0);
		this.tableLayoutPanelBubbleSize.Controls.Add(this.checkBoxBubbleShowNegative, 2, 0);
		this.tableLayoutPanelBubbleSize.Location = new System.Drawing.Point(3, 24);
		this.tableLayoutPanelBubbleSize.Name = "tableLayoutPanelBubbleSize";
		this.tableLayoutPanelBubbleSize.RowCount = 2;
		this.tableLayoutPanelBubbleSize.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBubbleSize.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelBubbleSize.Size = new System.Drawing.Size(293, 46);
		this.tableLayoutPanelBubbleSize.TabIndex = 1;
		// 
		// radioButtonBubbleSizeWidth
		// 
		this.radioButtonBubbleSizeWidth.AutoSize = true;
		this.radioButtonBubbleSizeWidth.Location = new System.Drawing.Point(3, 26);
		this.radioButtonBubbleSizeWidth.Name = "radioButtonBubbleSizeWidth";
		this.radioButtonBubbleSizeWidth.Size = new System.Drawing.Size(105, 17);
		this.radioButtonBubbleSizeWidth.TabIndex = 1;
		this.radioButtonBubbleSizeWidth.TabStop = true;
		this.radioButtonBubbleSizeWidth.Text = "&Width of bubbles";
		this.radioButtonBubbleSizeWidth.UseVisualStyleBackColor = true;
		this.radioButtonBubbleSizeWidth.CheckedChanged += new EventHandler(this.OnCommandCheckedChanged);
		// 
		// radioButtonBubbleSizeArea
		// 
		this.radioButtonBubbleSizeArea.AutoSize = true;
		this.radioButtonBubbleSizeArea.Location = new System.Drawing.Point(3, 3);
		this.radioButtonBubbleSizeArea.Name = "radioButtonBubbleSizeArea";
		this.radioButtonBubbleSizeArea.Size = new System.Drawing.Size(99, 17);
		this.radioButtonBubbleSizeArea.TabIndex = 0;
		this.radioButtonBubbleSizeArea.TabStop = true;
		this.radioButtonBubbleSizeArea.Text = "&Area of bubbles";
		this.radioButtonBubbleSizeArea.UseVisualStyleBackColor = true;
		this.radioButtonBubbleSizeArea.CheckedChanged += new EventHandler(this.OnCommandCheckedChanged);
		// 
		// checkBoxBubbleShowNegative
		// 
		this.checkBoxBubbleShowNegative.AutoSize = true;
		this.checkBoxBubbleShowNegative.Location = new System.Drawing.Point(124, 3);
		this.checkBoxBubbleShowNegative.Name = "checkBoxBubbleShowNegative";
		this.checkBoxBubbleShowNegative.Size = new System.Drawing.Size(166, 17);
		this.checkBoxBubbleShowNegative.TabIndex = 2;
		this.checkBoxBubbleShowNegative.Text = "Show &negative bubble values";
		this.checkBoxBubbleShowNegative.UseVisualStyleBackColor = true;
		this.checkBoxBubbleShowNegative.CheckedChanged += new EventHandler(this.OnCommandClick);
		// 
		// lineLabelBubbleScale
		// 
		this.lineLabelBubbleScale.Dock = DockStyle.Top;
		this.lineLabelBubbleScale.Location = new System.Drawing.Point(3, 86);
		this.lineLabelBubbleScale.Name = "lineLabelBubbleScale";
		this.lineLabelBubbleScale.Size = new System.Drawing.Size(458, 15);
		this.lineLabelBubbleScale.TabIndex = 2;
		this.lineLabelBubbleScale.TabStop = false;
		this.lineLabelBubbleScale.Text = "Bubble scale";
		// 
		// trackBarBubbleScale
		// 
		this.trackBarBubbleScale.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this.trackBarBubbleScale.Location = new System.Drawing.Point(3, 107);
		this.trackBarBubbleScale.Name = "trackBarBubbleScale";
		this.trackBarBubbleScale.Size = new System.Drawing.Size(458, 45);
		this.trackBarBubbleScale.TabIndex = 3;
		this.trackBarBubbleScale.ValueChanged += new EventHandler(this.OnTrackBarScroll);
		// 
		// lineLabelBubbleSize
		// 
		this.lineLabelBubbleSize.Dock = DockStyle.Top;
		this.lineLabelBubbleSize.Location = new System.Drawing.Point(3, 3);
		this.lineLabelBubbleSize.Name = "lineLabelBubbleSize";
		this.lineLabelBubbleSize.Size = new System.Drawing.Size(458, 15);
		this.lineLabelBubbleSize.TabIndex = 0;
		this.lineLabelBubbleSize.TabStop = false;
		this.lineLabelBubbleSize.Text = "Bubble size";
		// 
		// tableLayoutPanelDoughnutHoleSize
		// 
		this.tableLayoutPanelDoughnutHoleSize.AutoSize = true;
		this.tableLayoutPanelDoughnutHoleSize.ColumnCount = 1;
		this.tableLayoutPanelDoughnutHoleSize.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelDoughnutHoleSize.Controls.Add(this.lineLabelDoughnutHoleSize, 0, 0);
		this.tableLayoutPanelDoughnutHoleSize.Controls.Add(this.trackBarDoughnutHoleSize, 0, 1);
		this.tableLayoutPanelDoughnutHoleSize.Dock = DockStyle.Fill;
		this.tableLayoutPanelDoughnutHoleSize.Location = new System.Drawing.Point(8, 448);
		this.tableLayoutPanelDoughnutHoleSize.Margin = new Padding(0);
		this.tableLayoutPanelDoughnutHoleSize.Name = "tableLayoutPanelDoughnutHoleSize";
		this.tableLayoutPanelDoughnutHoleSize.RowCount = 2;
		this.tableLayoutPanelDoughnutHoleSize.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelDoughnutHoleSize.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelDoughnutHoleSize.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelDoughnutHoleSize.Size = new System.Drawing.Size(464, 72);
		this.tableLayoutPanelDoughnutHoleSize.TabIndex = 6;
		// 
		// lineLabelDoughnutHoleSize
		// 
		this.lineLabelDoughnutHoleSize.Dock = DockStyle.Top;
		this.lineLabelDoughnutHoleSize.Location = new System.Drawing.Point(3, 3);
		this.lineLabelDoughnutHoleSize.Name = "lineLabelDoughnutHoleSize";
		this.lineLabelDoughnutHoleSize.Size = new System.Drawing.Size(458, 15);
		this.lineLabelDoughnutHoleSize.TabIndex = 0;
		this.lineLabelDoughnutHoleSize.TabStop = false;
		this.lineLabelDoughnutHoleSize.Text = "Doughnut hole size";
		// 
		// trackBarDoughnutHoleSize
		// 
		this.trackBarDoughnutHoleSize.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this.trackBarDoughnutHoleSize.Location = new System.Drawing.Point(3, 24);
		this.trackBarDoughnutHoleSize.Name = "trackBarDoughnutHoleSize";
		this.trackBarDoughnutHoleSize.Size = new System.Drawing.Size(458, 45);
		this.trackBarDoughnutHoleSize.TabIndex = 1;
		this.trackBarDoughnutHoleSize.ValueChanged += new EventHandler(this.OnTrackBarScroll);
		// 
		// tableLayoutPanelExplosion
		// 
		this.tableLayoutPanelExplosion.AutoSize = true;
		this.tableLayoutPanelExplosion.ColumnCount = 1;
		this.tableLayoutPanelExplosion.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelExplosion.Controls.Add(this.lineLabelExplosion, 0, 0);
		this.tableLayoutPanelExplosion.Controls.Add(this.trackBarExplosion, 0, 1);
		this.tableLayoutPanelExplosion.Dock = DockStyle.Fill;
		this.tableLayoutPanelExplosion.Location = new System.Drawing.Point(8, 376);
		this.tableLayoutPanelExplosion.Margin = new Padding(0);
		this.tableLayoutPanelExplosion.Name = "tableLayoutPanelExplosion";
		this.tableLayoutPanelExplosion.RowCount = 2;
		this.tableLayoutPanelExplosion.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelExplosion.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelExplosion.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelExplosion.Size = new System.Drawing.Size(464, 72);
		this.tableLayoutPanelExplosion.TabIndex = 5;
		// 
		// lineLabelExplosion
		// 
		this.lineLabelExplosion.Dock = DockStyle.Top;
		this.lineLabelExplosion.Location = new System.Drawing.Point(3, 3);
		this.lineLabelExplosion.Name = "lineLabelExplosion";
		this.lineLabelExplosion.Size = new System.Drawing.Size(458, 15);
		this.lineLabelExplosion.TabIndex = 0;
		this.lineLabelExplosion.TabStop = false;
		this.lineLabelExplosion.Text = "Explosion";
		// 
		// trackBarExplosion
		// 
		this.trackBarExplosion.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this.trackBarExplosion.Location = new System.Drawing.Point(3, 24);
		this.trackBarExplosion.Name = "trackBarExplosion";
		this.trackBarExplosion.Size = new System.Drawing.Size(458, 45);
		this.trackBarExplosion.TabIndex = 1;
		this.trackBarExplosion.ValueChanged += new EventHandler(this.OnTrackBarScroll);
		// 
		// tableLayoutPanelFirstSliceAngle
		// 
		this.tableLayoutPanelFirstSliceAngle.AutoSize = true;
		this.tableLayoutPanelFirstSliceAngle.ColumnCount = 1;
		this.tableLayoutPanelFirstSliceAngle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelFirstSliceAngle.Controls.Add(this.lineLabelFirstSliceAngle, 0, 0);
		this.tableLayoutPanelFirstSliceAngle.Controls.Add(this.trackBarFirstSliceAngle, 0, 1);
		this.tableLayoutPanelFirstSliceAngle.Dock = DockStyle.Fill;
		this.tableLayoutPanelFirstSliceAngle.Location = new System.Drawing.Point(8, 304);
		this.tableLayoutPanelFirstSliceAngle.Margin = new Padding(0);
		this.tableLayoutPanelFirstSliceAngle.Name = "tableLayoutPanelFirstSliceAngle";
		this.tableLayoutPanelFirstSliceAngle.RowCount = 2;
		this.tableLayoutPanelFirstSliceAngle.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelFirstSliceAngle.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelFirstSliceAngle.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelFirstSliceAngle.Size = new System.Drawing.Size(464, 72);
		this.tableLayoutPanelFirstSliceAngle.TabIndex = 4;
		// 
		// lineLabelFirstSliceAngle
		// 
		this.lineLabelFirstSliceAngle.Dock = DockStyle.Top;
		this.lineLabelFirstSliceAngle.Location = new System.Drawing.Point(3, 3);
		this.lineLabelFirstSliceAngle.Name = "lineLabelFirstSliceAngle";
		this.lineLabelFirstSliceAngle.Size = new System.Drawing.Size(458, 15);
		this.lineLabelFirstSliceAngle.TabIndex = 0;
		this.lineLabelFirstSliceAngle.TabStop = false;
		this.lineLabelFirstSliceAngle.Text = "First slice angle";
		// 
		// trackBarFirstSliceAngle
		// 
		this.trackBarFirstSliceAngle.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this.trackBarFirstSliceAngle.Location = new System.Drawing.Point(3, 24);
		this.trackBarFirstSliceAngle.Name = "trackBarFirstSliceAngle";
		this.trackBarFirstSliceAngle.Size = new System.Drawing.Size(458, 45);
		this.trackBarFirstSliceAngle.TabIndex = 1;
		this.trackBarFirstSliceAngle.ValueChanged += new EventHandler(this.OnTrackBarScroll);
		// 
		// tableLayoutPanelGapDepth
		// 
		this.tableLayoutPanelGapDepth.AutoSize = true;
		this.tableLayoutPanelGapDepth.ColumnCount = 1;
		this.tableLayoutPanelGapDepth.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelGapDepth.Controls.Add(this.lineLabelGapDepth, 0, 0);
		this.tableLayoutPanelGapDepth.Controls.Add(this.trackBarGapDepth, 0, 1);
		this.tableLayoutPanelGapDepth.Dock = DockStyle.Fill;
		this.tableLayoutPanelGapDepth.Location = new System.Drawing.Point(8, 232);
		this.tableLayoutPanelGapDepth.Margin = new Padding(0);
		this.tableLayoutPanelGapDepth.Name = "tableLayoutPanelGapDepth";
		this.tableLayoutPanelGapDepth.RowCount = 2;
		this.tableLayoutPanelGapDepth.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelGapDepth.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelGapDepth.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelGapDepth.Size = new System.Drawing.Size(464, 72);
		this.tableLayoutPanelGapDepth.TabIndex = 3;
		// 
		// lineLabelGapDepth
		// 
		this.lineLabelGapDepth.Dock = DockStyle.Top;
		this.lineLabelGapDepth.Location = new System.Drawing.Point(3, 3);
		this.lineLabelGapDepth.Name = "lineLabelGapDepth";
		this.lineLabelGapDepth.Size = new System.Drawing.Size(458, 15);
		this.lineLabelGapDepth.TabIndex = 0;
		this.lineLabelGapDepth.TabStop = false;
		this.lineLabelGapDepth.Text = "Gap depth";
		// 
		// trackBarGapDepth
		// 
		this.trackBarGapDepth.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this.trackBarGapDepth.Location = new System.Drawing.Point(3, 24);
		this.trackBarGapDepth.Name = "trackBarGapDepth";
		this.trackBarGapDepth.Size = new System.Drawing.Size(458, 45);
		this.trackBarGapDepth.TabIndex = 1;
		this.trackBarGapDepth.ValueChanged += new EventHandler(this.OnTrackBarScroll);
		// 
		// tableLayoutPanelGapWidth
		// 
		this.tableLayoutPanelGapWidth.AutoSize = true;
		this.tableLayoutPanelGapWidth.ColumnCount = 1;
		this.tableLayoutPanelGapWidth.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelGapWidth.Controls.Add(this.lineLabelGapWidth, 0, 0);
		this.tableLayoutPanelGapWidth.Controls.Add(this.trackBarGapWidth, 0, 1);
		this.tableLayoutPanelGapWidth.Dock = DockStyle.Fill;
		this.tableLayoutPanelGapWidth.Location = new System.Drawing.Point(8, 160);
		this.tableLayoutPanelGapWidth.Margin = new Padding(0);
		this.tableLayoutPanelGapWidth.Name = "tableLayoutPanelGapWidth";
		this.tableLayoutPanelGapWidth.RowCount = 2;
		this.tableLayoutPanelGapWidth.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelGapWidth.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelGapWidth.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelGapWidth.Size = new System.Drawing.Size(464, 72);
		this.tableLayoutPanelGapWidth.TabIndex = 2;
		// 
		// lineLabelGapWidth
		// 
		this.lineLabelGapWidth.Dock = DockStyle.Top;
		this.lineLabelGapWidth.Location = new System.Drawing.Point(3, 3);
		this.lineLabelGapWidth.Name = "lineLabelGapWidth";
		this.lineLabelGapWidth.Size = new System.Drawing.Size(458, 15);
		this.lineLabelGapWidth.TabIndex = 0;
		this.lineLabelGapWidth.TabStop = false;
		this.lineLabelGapWidth.Text = "Gap width";
		// 
		// trackBarGapWidth
		// 
		this.trackBarGapWidth.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this.trackBarGapWidth.Location = new System.Drawing.Point(3, 24);
		this.trackBarGapWidth.Name = "trackBarGapWidth";
		this.trackBarGapWidth.Size = new System.Drawing.Size(458, 45);
		this.trackBarGapWidth.TabIndex = 1;
		this.trackBarGapWidth.ValueChanged += new EventHandler(this.OnTrackBarScroll);
		// 
		// tableLayoutPanelAxisGroup
		// 
		this.tableLayoutPanelAxisGroup.AutoSize = true;
		this.tableLayoutPanelAxisGroup.ColumnCount = 1;
		this.tableLayoutPanelAxisGroup.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelAxisGroup.Controls.Add(this.tableLayoutPanelAxisGroupOptions, 0, 1);
		this.tableLayoutPanelAxisGroup.Controls.Add(this.lineLabelAxisGroup, 0, 0);
		this.tableLayoutPanelAxisGroup.Dock = DockStyle.Fill;
		this.tableLayoutPanelAxisGroup.Location = new System.Drawing.Point(8, 5);
		this.tableLayoutPanelAxisGroup.Margin = new Padding(0);
		this.tableLayoutPanelAxisGroup.Name = "tableLayoutPanelAxisGroup";
		this.tableLayoutPanelAxisGroup.RowCount = 3;
		this.tableLayoutPanelAxisGroup.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelAxisGroup.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelAxisGroup.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
		this.tableLayoutPanelAxisGroup.Size = new System.Drawing.Size(464, 83);
		this.tableLayoutPanelAxisGroup.TabIndex = 0;
		// 
		// tableLayoutPanelAxisGroupOptions
		// 
		this.tableLayoutPanelAxisGroupOptions.AutoSize = true;
		this.tableLayoutPanelAxisGroupOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanelAxisGroupOptions.ColumnCount = 1;
		this.tableLayoutPanelAxisGroupOptions.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanelAxisGroupOptions.Controls.Add(this.radioButtonAxisGroupSecondary, 0, 1);
		this.tableLayoutPanelAxisGroupOptions.Controls.Add(this.radioButtonAxisGroupPrimary, 0, 0);
		this.tableLayoutPanelAxisGroupOptions.Location = new System.Drawing.Point(3, 24);
		this.tableLayoutPanelAxisGroupOptions.Name = "tableLayoutPanelAxisGroupOptions";
		this.tableLayoutPanelAxisGroupOptions.RowCount = 2;
		this.tableLayoutPanelAxisGroupOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelAxisGroupOptions.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelAxisGroupOptions.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelAxisGroupOptions.Size = new System.Drawing.Size(103, 46);
		this.tableLayoutPanelAxisGroupOptions.TabIndex = 1;
		// 
		// radioButtonAxisGroupSecondary
		// 
		this.radioButtonAxisGroupSecondary.AutoSize = true;
		this.radioButtonAxisGroupSecondary.Location = new System.Drawing.Point(3, 26);
		this.radioButtonAxisGroupSecondary.Name = "radioButtonAxisGroupSecondary";
		this.radioButtonAxisGroupSecondary.Size = new System.Drawing.Size(97, 17);
		this.radioButtonAxisGroupSecondary.TabIndex = 1;
		this.radioButtonAxisGroupSecondary.TabStop = true;
		this.radioButtonAxisGroupSecondary.Text = "&Secondary axis";
		this.radioButtonAxisGroupSecondary.UseVisualStyleBackColor = true;
		this.radioButtonAxisGroupSecondary.CheckedChanged += new EventHandler(this.OnCommandCheckedChanged);
		// 
		// radioButtonAxisGroupPrimary
		// 
		this.radioButtonAxisGroupPrimary.AutoSize = true;
		this.radioButtonAxisGroupPrimary.Location = new System.Drawing.Point(3, 3);
		this.radioButtonAxisGroupPrimary.Name = "radioButtonAxisGroupPrimary";
		this.radioButtonAxisGroupPrimary.Size = new System.Drawing.Size(80, 17);
		this.radioButtonAxisGroupPrimary.TabIndex = 0;
		this.radioButtonAxisGroupPrimary.TabStop = true;
		this.radioButtonAxisGroupPrimary.Text = "&Primary axis";
		this.radioButtonAxisGroupPrimary.UseVisualStyleBackColor = true;
		this.radioButtonAxisGroupPrimary.CheckedChanged += new EventHandler(this.OnCommandCheckedChanged);
		// 
		// lineLabelAxisGroup
		// 
		this.lineLabelAxisGroup.Dock = DockStyle.Top;
		this.lineLabelAxisGroup.Location = new System.Drawing.Point(3, 3);
		this.lineLabelAxisGroup.Name = "lineLabelAxisGroup";
		this.lineLabelAxisGroup.Size = new System.Drawing.Size(458, 15);
		this.lineLabelAxisGroup.TabIndex = 0;
		this.lineLabelAxisGroup.TabStop = false;
		this.lineLabelAxisGroup.Text = "Axis group";
		// 
		// tableLayoutPanelOverlap
		// 
		this.tableLayoutPanelOverlap.AutoSize = true;
		this.tableLayoutPanelOverlap.ColumnCount = 1;
		this.tableLayoutPanelOverlap.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanelOverlap.Controls.Add(this.lineLabelOverlap, 0, 0);
		this.tableLayoutPanelOverlap.Controls.Add(this.trackBarOverlap, 0, 1);
		this.tableLayoutPanelOverlap.Dock = DockStyle.Fill;
		this.tableLayoutPanelOverlap.Location = new System.Drawing.Point(8, 88);
		this.tableLayoutPanelOverlap.Margin = new Padding(0);
		this.tableLayoutPanelOverlap.Name = "tableLayoutPanelOverlap";
		this.tableLayoutPanelOverlap.RowCount = 2;
		this.tableLayoutPanelOverlap.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelOverlap.RowStyles.Add(new RowStyle());
		this.tableLayoutPanelOverlap.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanelOverlap.Size = new System.Drawing.Size(464, 72);
		this.tableLayoutPanelOverlap.TabIndex = 1;
		// 
		// lineLabelOverlap
		// 
		this.lineLabelOverlap.Dock = DockStyle.Top;
		this.lineLabelOverlap.Location = new System.Drawing.Point(3, 3);
		this.lineLabelOverlap.Name = "lineLabelOverlap";
		this.lineLabelOverlap.Size = new System.Drawing.Size(458, 15);
		this.lineLabelOverlap.TabIndex = 0;
		this.lineLabelOverlap.TabStop = false;
		this.lineLabelOverlap.Text = "Overlap";
		// 
		// trackBarOverlap
		// 
		this.trackBarOverlap.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		this.trackBarOverlap.Location = new System.Drawing.Point(3, 24);
		this.trackBarOverlap.Name = "trackBarOverlap";
		this.trackBarOverlap.Size = new System.Drawing.Size(458, 45);
		this.trackBarOverlap.TabIndex = 1;
		this.trackBarOverlap.ValueChanged += new EventHandler(this.OnTrackBarScroll);
		// 
		// ChartSeriesPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanelMain);
		this.Name = "PanelChartSeries";
		this.Size = new System.Drawing.Size(480, 936);
		this.tableLayoutPanelMain.ResumeLayout(false);
		this.tableLayoutPanelMain.PerformLayout();
		this.tableLayoutPanelBoxWhisker.ResumeLayout(false);
		this.tableLayoutPanelBoxWhisker.PerformLayout();
		this.tableLayoutPanelBoxWhiskerOptions.ResumeLayout(false);
		this.tableLayoutPanelBoxWhiskerOptions.PerformLayout();
		this.tableLayoutPanelRadar.ResumeLayout(false);
		this.tableLayoutPanelRadar.PerformLayout();
		this.tableLayoutPanelRadarOptions.ResumeLayout(false);
		this.tableLayoutPanelRadarOptions.PerformLayout();
		this.tableLayoutPanelEffects.ResumeLayout(false);
		this.tableLayoutPanelEffects.PerformLayout();
		this.tableLayoutPanelEffectsOptions.ResumeLayout(false);
		this.tableLayoutPanelEffectsOptions.PerformLayout();
		this.tableLayoutPanelStock.ResumeLayout(false);
		this.tableLayoutPanelStock.PerformLayout();
		this.tableLayoutPanelStockOptions.ResumeLayout(false);
		this.tableLayoutPanelStockOptions.PerformLayout();
		this.tableLayoutPanelBubbleOptions.ResumeLayout(false);
		this.tableLayoutPanelBubbleOptions.PerformLayout();
		this.tableLayoutPanelBubbleSize.ResumeLayout(false);
		this.tableLayoutPanelBubbleSize.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarBubbleScale)).EndInit();
		this.tableLayoutPanelDoughnutHoleSize.ResumeLayout(false);
		this.tableLayoutPanelDoughnutHoleSize.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarDoughnutHoleSize)).EndInit();
		this.tableLayoutPanelExplosion.ResumeLayout(false);
		this.tableLayoutPanelExplosion.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarExplosion)).EndInit();
		this.tableLayoutPanelFirstSliceAngle.ResumeLayout(false);
		this.tableLayoutPanelFirstSliceAngle.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarFirstSliceAngle)).EndInit();
		this.tableLayoutPanelGapDepth.ResumeLayout(false);
		this.tableLayoutPanelGapDepth.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarGapDepth)).EndInit();
		this.tableLayoutPanelGapWidth.ResumeLayout(false);
		this.tableLayoutPanelGapWidth.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarGapWidth)).EndInit();
		this.tableLayoutPanelAxisGroup.ResumeLayout(false);
		this.tableLayoutPanelAxisGroup.PerformLayout();
		this.tableLayoutPanelAxisGroupOptions.ResumeLayout(false);
		this.tableLayoutPanelAxisGroupOptions.PerformLayout();
		this.tableLayoutPanelOverlap.ResumeLayout(false);
		this.tableLayoutPanelOverlap.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.trackBarOverlap)).EndInit();
		this.ResumeLayout(false);
	}
}
