/*
 * Groups the commands that edit a chart: each one captures a target chart object and the new
 * values when it is built, then writes them into the chart model when it runs. Every nested class
 * derives from SetChartCommand, which hands the chart's workbook to the base Command and exposes
 * the chart to subclasses. Many commands use a two-step protocol. The caller constructs the
 * command, then calls only the setters or Set methods for values the user changed, and each call
 * ORs a bit into a private PropertyFlags value. Execute then writes only the flagged values. Every
 * command here reports CommandUndoSupport.None, and one deletion command waits for a confirmation
 * before it runs.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;

namespace SpreadsheetGear.Commands.Charts
{
	/// <summary>
	/// A command that changes a chart.
	/// </summary>
	internal abstract partial class SetChartCommand : Command
	{
		/// <summary>
		/// The chart under edit, fixed at construction. Subclasses read it through the Chart
		/// property. Several commands also hold a sub-object such as an axis or series, and they
		/// write to that object directly.
		/// </summary>
		private IChart chart;

		/// <summary>
		/// The base call reads chart.Sheet.Workbook before the field is assigned, so a null chart
		/// throws NullReferenceException here and no command is created.
		/// </summary>
		internal SetChartCommand(IChart chart) : base(chart.Sheet.Workbook)
		{
			this.chart = chart;
		}

		/// <summary>
		/// Read-only access for nested commands. No setter exists, so a command always targets the
		/// chart it was built with.
		/// </summary>
		protected IChart Chart
			{get{return chart;}}

		/// <summary>
		/// A command for adding new series.
		/// </summary>
		internal class AddSeriesCommand : SetChartCommand
		{
			internal AddSeriesCommand(IChart chart) : base(chart)
			{
			}

			public override string DisplayText
				{get{return "Add Series";}}

			/// <summary>
			/// No undo is offered; every command in this class returns the same value. Once run, a
			/// change can only be reversed by running another command.
			/// </summary>
			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Takes no arguments. The contents and placement of the new series are left
				// entirely to SeriesCollection.Add.
				Chart.SeriesCollection.Add();
				// Returns true without any check, because this command has no failure path of its
				// own. Exceptions from Add propagate to the caller.
				return true;
			}
		}

		/// <summary>
		/// A command for adding new trendlines to series.
		/// </summary>
		internal class AddTrendlineCommand : SetChartCommand
		{
			/// <summary>
			/// The series that receives the new trendline. The chart passed to the constructor only
			/// feeds the base class and is not consulted in Execute.
			/// </summary>
			private ISeries series;

			internal AddTrendlineCommand(IChart chart, ISeries series) : base(chart)
			{
				this.series = series;
			}

			public override string DisplayText
				{get{return "Add Trendline";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Passes TrendlineType.Undefined rather than a concrete kind. What kind of
				// trendline results is decided inside Trendlines.Add.
				series.Trendlines.Add(TrendlineType.Undefined);
				return true;
			}
		}

		/// <summary>
		/// A command for changing axis options
		/// </summary>
		internal class AxisOptionsCommand : SetChartCommand
		{
			/// <summary>
			/// Identifies the axis by group and type rather than by an IAxis reference, so Execute
			/// looks the axis up in the chart each time it runs.
			/// </summary>
			private AxisGroup axisGroup;
			private AxisType type;
			private bool isVisible;
			private bool hasMajorGridlines;
			private bool hasMinorGridlines;

			internal AxisOptionsCommand(IChart chart, AxisGroup axisGroup, AxisType type, bool isVisible, bool hasMajorGridlines, bool hasMinorGridlines) : base(chart)
			{
				this.axisGroup			= axisGroup;
				this.type				= type;
				this.isVisible			= isVisible;
				this.hasMajorGridlines	= hasMajorGridlines;
				this.hasMinorGridlines	= hasMinorGridlines;
			}

			public override string DisplayText
				{get{return "Axis Options";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Switches the axis on before reading Chart.Axes, so the gridline flags are
				// written to the axis even when the requested end state is hidden. Example:
				// isVisible=false with hasMajorGridlines=true turns the axis on, sets major
				// gridlines, and turns it off again.
				Chart.HasAxis[type, axisGroup]		= true;
				var axis					= Chart.Axes[type, axisGroup];
				axis.HasMajorGridlines	= hasMajorGridlines;
				axis.HasMinorGridlines	= hasMinorGridlines;
				// Written last so that the requested visibility overrides the temporary true set
				// above.
				Chart.HasAxis[type, axisGroup]		= isVisible;
				return true;
			}
		}

		/// <summary>
		/// A command for changing category axis scale options
		/// </summary>
		internal class CategoryAxisScaleCommand : SetChartCommand
		{
			private IAxis axis;
			private int tickMarkSpacing;
			private int tickLabelSpacing;
			private bool tickLabelSpacingIsAuto;
			/// <summary>
			/// Records which setters have run. It starts at None, so an Execute with no prior Set
			/// calls changes nothing on the axis.
			/// </summary>
			private PropertyFlags flags;

			internal CategoryAxisScaleCommand(IChart chart, IAxis axis) : base(chart)
			{
				this.axis			= axis;
				flags				= PropertyFlags.None;
			}

			public override string DisplayText
				{get{return "Axis Category Scale";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Each value is written only when its flag is set, so a property the caller never
				// touched keeps the axis's current value.
				if(TickMarkSpacingChanged)
					Axis.TickMarkSpacing = tickMarkSpacing;

				if(TickLabelSpacingChanged)
				{
					// When isAuto is true, the stored number is discarded. Example:
					// SetTickLabelSpacing(5, true) turns automatic label spacing on and never
					// writes 5.
					if(tickLabelSpacingIsAuto)
						Axis.TickLabelSpacingIsAuto = true;
					else
						Axis.TickLabelSpacing = tickLabelSpacing;
				}
				return true;
			}

			internal IAxis Axis
				{get{return axis;}}

			/// <summary>
			/// Stores the spacing and marks it for commit. A second call overwrites the first, so
			/// the last value wins.
			/// </summary>
			internal void SetTickMarkSpacing(int spacing)
			{
				tickMarkSpacing = spacing;
				flags |= PropertyFlags.HasTickMarkSpacing;
			}

			/// <summary>
			/// The spacing and its auto choice share one flag, so they are always committed
			/// together and read in Execute as a pair.
			/// </summary>
			internal void SetTickLabelSpacing(int spacing, bool isAuto)
			{
				tickLabelSpacing = spacing;
				tickLabelSpacingIsAuto = isAuto;
				flags |= PropertyFlags.HasTickLabelSpacing;
			}

			/// <summary>
			/// True once SetTickMarkSpacing has run at least once on this command.
			/// </summary>
			private bool TickMarkSpacingChanged
				{get{return (flags & PropertyFlags.HasTickMarkSpacing) != 0;}}

			private bool TickLabelSpacingChanged
				{get{return (flags & PropertyFlags.HasTickLabelSpacing) != 0;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				/// <summary>
				/// Each member is a distinct power of two, so members can be ORed into one value
				/// and tested separately. Calling both Set methods gives 1|2 = 3.
				/// </summary>
				None = 0,
				HasTickMarkSpacing = 1,
				HasTickLabelSpacing = 2,
				All = 255
			}
		}

		/// <summary>
		/// A command for changing the category type of an axis
		/// </summary>
		internal class AxisTypeCommand : SetChartCommand
		{
			private AxisGroup axisGroup;
			private AxisType axisType;
			private CategoryType categoryType;

			internal AxisTypeCommand(IChart chart, AxisGroup axisGroup, AxisType axisType, CategoryType categoryType) : base(chart)
			{
				this.axisGroup			= axisGroup;
				this.axisType			= axisType;
				this.categoryType		= categoryType;
			}

			public override string DisplayText
				{get{return "Axis Type";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Remembers the current visibility and turns the axis on only if it was hidden. It
				// then sets CategoryType and hides the axis again only in that case, so the axis
				// ends up as visible or hidden as it began. Example: a hidden axis goes true, its
				// type is set, then it goes false; a visible axis is never toggled.
				var isVisible					= Chart.HasAxis[axisType, axisGroup];
				if(!isVisible)
					Chart.HasAxis[axisType, axisGroup] = true;
				Chart.Axes[axisType, axisGroup].CategoryType = categoryType;
				if(!isVisible)
					Chart.HasAxis[axisType, axisGroup] = isVisible;
				return true;
			}
		}

		/// <summary>
		/// A command for changing axis crossing options
		/// </summary>
		internal class AxisCrossesCommand : SetChartCommand
		{
			private IAxis axis;
			private AxisCrosses axisCrosses;
			private double crossesAt;
			private bool axisBetweenCategories;
			/// <summary>
			/// Holds bit 4 when the AxisBetweenCategories setter has run. The crossing bits are set
			/// in the constructor.
			/// </summary>
			private PropertyFlags flags;

			internal AxisCrossesCommand(IChart chart, IAxis axis, AxisCrosses axisCrosses, double crossesAt) : base(chart)
			{
				this.axis			= axis;
				this.axisCrosses	= axisCrosses;
				this.crossesAt		= crossesAt;
				// Starts at HasCrosses|HasCrossesAt, which is 1|2 = 3. Only the
				// HasAxisBetweenCategories bit (4) is added later, through the write-only
				// property.
				flags				= PropertyFlags.HasCrosses | PropertyFlags.HasCrossesAt;
			}

			public override string DisplayText
				{get{return "Axis Crosses";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Crosses is written on every run. CrossesAt is written only when the mode is
				// Custom, so a crossesAt value given with any other mode is dropped. Example:
				// Custom with 2.5 sets the crossing point to 2.5, while another mode with 2.5
				// leaves CrossesAt untouched.
				axis.Crosses = axisCrosses;
				if(axisCrosses == AxisCrosses.Custom)
					axis.CrossesAt = crossesAt;
				// Optional setting: written only if AxisBetweenCategories was assigned after
				// construction.
				if(AxisBetweenCategoriesChanged)
					axis.AxisBetweenCategories = axisBetweenCategories;
				return true;
			}

			/// <summary>
			/// Write-only property. It stores the value and adds flag bit 4 so that Execute commits
			/// it.
			/// </summary>
			internal bool AxisBetweenCategories
			{
				set
				{
					axisBetweenCategories = value;
					flags |= PropertyFlags.HasAxisBetweenCategories;
				}
			}

			private bool AxisBetweenCategoriesChanged
				{get{return (flags & PropertyFlags.HasAxisBetweenCategories) != 0;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				None = 0,
				HasCrosses = 1,
				HasCrossesAt = 2,
				HasAxisBetweenCategories = 4,
				All = 255
			}
		}

		/// <summary>
		/// A command for changing date axis scale options
		/// </summary>
		internal class DateAxisScaleCommand : SetChartCommand
		{
			private IAxis axis;
			private double minimumScale;
			private double maximumScale;
			private double majorUnit;
			private double minorUnit;
			private bool minimumScaleIsAuto;
			private bool maximumScaleIsAuto;
			private bool majorUnitIsAuto;
			private bool minorUnitIsAuto;
			private bool baseUnitIsAuto;
			private TimeUnit majorUnitScale;
			private TimeUnit minorUnitScale;
			private TimeUnit baseUnit;
			/// <summary>
			/// Collects one bit per Set method that has run. None at construction means an
			/// untouched command leaves the date axis unchanged.
			/// </summary>
			private PropertyFlags flags;

			internal DateAxisScaleCommand(IChart chart, IAxis axis) : base(chart)
			{
				this.axis			= axis;
				flags				= PropertyFlags.None;
			}

			public override string DisplayText
				{get{return "Axis Date Scale";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// The five groups below share one rule. If the flag is clear, the axis property is
				// untouched. If the flag is set and the auto choice is true, the axis switches to
				// automatic and the stored number is ignored. Otherwise the explicit value is
				// written.
				if(MinimumScaleChanged)
				{
					if(minimumScaleIsAuto)
						Axis.MinimumScaleIsAuto = true;
					else
						Axis.MinimumScale = minimumScale;
				}

				if(MaximumScaleChanged)
				{
					if(maximumScaleIsAuto)
						Axis.MaximumScaleIsAuto = true;
					else
						Axis.MaximumScale = maximumScale;
				}

				if(MajorUnitChanged)
				{
					if(majorUnitIsAuto)
						Axis.MajorUnitIsAuto = true;
					else
					{
						// For an explicit major unit, the unit scale is assigned before the
						// numeric unit. Both values come from the same SetMajorUnit call.
						Axis.MajorUnitScale = majorUnitScale;
						Axis.MajorUnit = majorUnit;
					}
				}

				if(MinorUnitChanged)
				{
					if(minorUnitIsAuto)
						Axis.MinorUnitIsAuto = true;
					else
					{
						// Same ordering as the major unit: the minor unit scale first, then the
						// numeric minor unit.
						Axis.MinorUnitScale = minorUnitScale;
						Axis.MinorUnit = minorUnit;
					}
				}

				// The base unit is handled last. It is either switched to automatic or set to the
				// stored TimeUnit.
				if(BaseUnitChanged)
				{
					if(baseUnitIsAuto)
						Axis.BaseUnitIsAuto = true;
					else
						Axis.BaseUnit = baseUnit;
				}
				return true;
			}

			internal IAxis Axis
				{get{return axis;}}

			/// <summary>
			/// Stores the base unit and its auto choice under flag 16. When isAuto is true, the
			/// unit argument is kept but never written.
			/// </summary>
			internal void SetBaseUnit(TimeUnit unit, bool isAuto)
			{
				baseUnit = unit;
				baseUnitIsAuto = isAuto;
				flags |= PropertyFlags.HasBaseUnit;
			}

			/// <summary>
			/// Stores the minimum and its auto choice under flag 1. The value is ignored at commit
			/// when isAuto is true.
			/// </summary>
			internal void SetMinimumScale(double value, bool isAuto)
			{
				minimumScale = value;
				minimumScaleIsAuto = isAuto;
				flags |= PropertyFlags.HasMinimumScale;
			}

			internal void SetMaximumScale(double value, bool isAuto)
			{
				maximumScale = value;
				maximumScaleIsAuto = isAuto;
				flags |= PropertyFlags.HasMaximumScale;
			}

			/// <summary>
			/// Stores the unit scale, the number and the auto choice under one flag (4). When
			/// isAuto is true, Execute writes neither the scale nor the number.
			/// </summary>
			internal void SetMajorUnit(TimeUnit unitScale, double value, bool isAuto)
			{
				majorUnitScale = unitScale;
				majorUnit = value;
				majorUnitIsAuto = isAuto;
				flags |= PropertyFlags.HasMajorUnit;
			}

			/// <summary>
			/// Same as SetMajorUnit, but for the minor unit under flag 8.
			/// </summary>
			internal void SetMinorUnit(TimeUnit unitScale, double value, bool isAuto)
			{
				minorUnitScale = unitScale;
				minorUnit = value;
				minorUnitIsAuto = isAuto;
				flags |= PropertyFlags.HasMinorUnit;
			}

			private bool BaseUnitChanged
				{get{return (flags & PropertyFlags.HasBaseUnit) != 0;}}

			private bool MinimumScaleChanged
				{get{return (flags & PropertyFlags.HasMinimumScale) != 0;}}

			private bool MaximumScaleChanged
				{get{return (flags & PropertyFlags.HasMaximumScale) != 0;}}

			private bool MajorUnitChanged
				{get{return (flags & PropertyFlags.HasMajorUnit) != 0;}}

			private bool MinorUnitChanged
				{get{return (flags & PropertyFlags.HasMinorUnit) != 0;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				/// <summary>
				/// Bits 1 through 16, one per Set method. Example: calling SetMinimumScale and
				/// SetMajorUnit gives 1|4 = 5, so Execute commits only the minimum scale and the
				/// major unit.
				/// </summary>
				None = 0,
				HasMinimumScale = 1,
				HasMaximumScale = 2,
				HasMajorUnit = 4,
				HasMinorUnit = 8,
				HasBaseUnit = 16,
				All = 255
			}
		}

		/// <summary>
		/// A command for changing the axis group of a series
		/// </summary>
		internal class SeriesAxisGroupCommand : SetChartCommand
		{
			private ISeries series;
			private AxisGroup axisGroup;

			internal SeriesAxisGroupCommand(IChart chart, ISeries series, AxisGroup axisGroup) : base(chart)
			{
				this.series			= series;
				this.axisGroup		= axisGroup;
			}

			public override string DisplayText
				{get{return "Axis Group";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Moves the series to the requested axis group by a single assignment. The chart
				// is used only by the base class.
				series.AxisGroup = axisGroup;
				return true;
			}
		}

		/// <summary>
		/// A command for changing axis options
		/// </summary>
		internal class AxisOptions2Command : SetChartCommand
		{
			private IAxis axis;
			private bool isVisible;
			private bool hasMajorGridlines;
			private bool hasMinorGridlines;
			private bool reversePlotOrder;
			private TickMark majorTickMark;
			private TickMark minorTickMark;
			private TickLabelPosition tickLabelPosition;
			/// <summary>
			/// One bit per write-only property assigned since construction. Execute consults it to
			/// skip everything the caller left alone.
			/// </summary>
			private PropertyFlags flags;

			internal AxisOptions2Command(IChart chart, IAxis axis) : base(chart)
			{
				this.axis			= axis;
				flags				= PropertyFlags.None;
			}

			public override string DisplayText
				{get{return "Axis Options";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Visibility goes through the chart's HasAxis indexer, keyed by this axis's own
				// Type and AxisGroup. The other flagged settings are written directly onto the
				// axis in the fixed order below, whatever order the setters were called in.
				if(IsVisibleChanged)
					Chart.HasAxis[Axis.Type, Axis.AxisGroup]		= isVisible;
				if(HasMajorGridlinesChanged)
					Axis.HasMajorGridlines									= hasMajorGridlines;
				if(HasMinorGridlinesChanged)
					Axis.HasMinorGridlines									= hasMinorGridlines;
				if(MajorTickMarkChanged)
					Axis.MajorTickMark										= majorTickMark;
				if(MinorTickMarkChanged)
					Axis.MinorTickMark										= minorTickMark;
				if(ReversePlotOrderChanged)
					Axis.ReversePlotOrder									= reversePlotOrder;
				if(TickLabelPositionChanged)
					Axis.TickLabelPosition = tickLabelPosition;
				return true;
			}

			internal IAxis Axis
				{get{return axis;}}

			/// <summary>
			/// Casts the held axis to AxisImpl. A non-null axis of any other type throws
			/// InvalidCastException when this is read.
			/// </summary>
			internal AxisImpl AxisImplementation
				{get{return (AxisImpl)axis;}}

			/// <summary>
			/// Write-only. It stores the requested visibility and sets bit 1, so Execute writes
			/// visibility only when this was assigned.
			/// </summary>
			internal bool IsVisible
			{
				set
				{
					isVisible = value;
					flags |= PropertyFlags.HasIsVisible;
				}
			}

			internal bool HasMajorGridlines
			{
				set
				{
					hasMajorGridlines = value;
					flags |= PropertyFlags.HasHasMajorGridlines;
				}
			}

			internal bool HasMinorGridlines
			{
				set
				{
					hasMinorGridlines = value;
					flags |= PropertyFlags.HasHasMinorGridlines;
				}
			}

			/// <summary>
			/// Write-only. It records the major tick mark style and sets bit 16.
			/// </summary>
			internal TickMark MajorTickMark
			{
				set
				{
					majorTickMark = value;
					flags |= PropertyFlags.HasMajorTickMark;
				}
			}

			internal TickMark MinorTickMark
			{
				set
				{
					minorTickMark = value;
					flags |= PropertyFlags.HasMinorTickMark;
				}
			}

			internal bool ReversePlotOrder
			{
				set
				{
					reversePlotOrder = value;
					flags |= PropertyFlags.HasReversePlotOrder;
				}
			}

			/// <summary>
			/// Write-only. It records the label position and sets bit 64, the highest bit this enum
			/// uses.
			/// </summary>
			internal TickLabelPosition TickLabelPosition
			{
				set
				{
					tickLabelPosition = value;
					flags |= PropertyFlags.HasTickLabelPosition;
				}
			}

			private bool IsVisibleChanged
				{get{return (flags & PropertyFlags.HasIsVisible) != 0;}}

			private bool HasMajorGridlinesChanged
				{get{return (flags & PropertyFlags.HasHasMajorGridlines) != 0;}}

			private bool HasMinorGridlinesChanged
				{get{return (flags & PropertyFlags.HasHasMinorGridlines) != 0;}}

			private bool MajorTickMarkChanged
				{get{return (flags & PropertyFlags.HasMajorTickMark) != 0;}}

			private bool MinorTickMarkChanged
				{get{return (flags & PropertyFlags.HasMinorTickMark) != 0;}}

			private bool ReversePlotOrderChanged
				{get{return (flags & PropertyFlags.HasReversePlotOrder) != 0;}}

			private bool TickLabelPositionChanged
				{get{return (flags & PropertyFlags.HasTickLabelPosition) != 0;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				/// <summary>
				/// The bit values do not follow Execute's write order; they only mark what was
				/// assigned. Example: setting IsVisible=false and MajorTickMark gives 1|16 = 17, so
				/// only those two are committed.
				/// </summary>
				None = 0,
				HasIsVisible = 1,
				HasHasMajorGridlines = 2,
				HasHasMinorGridlines = 4,
				HasReversePlotOrder = 8,
				HasMajorTickMark = 16,
				HasMinorTickMark = 32,
				HasTickLabelPosition = 64,
				All = 255
			}
		}

		/// <summary>
		/// A command for changing the axis title
		/// </summary>
		internal class AxisTitleCommand : SetChartCommand
		{
			private IAxis axis;
			private string title;

			internal AxisTitleCommand(IChart chart, IAxis axis, string title) : base(chart)
			{
				this.axis			= axis;
				this.title			= title;
			}

			public override string DisplayText
				{get{return "Axis Title";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// A null or empty title removes the axis title. Otherwise HasTitle is turned on
				// before AxisTitle is read and given its text. Example: "" sets HasTitle false,
				// while "Revenue" shows a title reading Revenue. The text is set through a cast to
				// AxisImpl.AxisTitleImpl, which throws InvalidCastException for any other title
				// type.
				if(title != null && title.Length > 0)
				{
					axis.HasTitle = true;
					((AxisImpl.AxisTitleImpl)axis.AxisTitle).SetText(title);
				}
				else
					axis.HasTitle = false;
				return true;
			}
		}

		/// <summary>
		/// A command for changing the axis title layout
		/// </summary>
		internal class AxisTitleLayoutCommand : SetChartCommand
		{
			private IAxis axis;
			private bool includeInLayout;

			internal AxisTitleLayoutCommand(IChart chart, IAxis axis, bool includeInLayout) : base(chart)
			{
				this.axis				= axis;
				this.includeInLayout	= includeInLayout;
			}

			public override string DisplayText
				{get{return "Axis Title Layout";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Writes the flag onto the axis title without checking HasTitle first.
				axis.AxisTitle.IncludeInLayout = includeInLayout;
				return true;
			}
		}

		/// <summary>
		/// A command for changing value axis scale options
		/// </summary>
		internal class AxisOptions3Command : SetChartCommand
		{
			private IAxis axis;
			private ScaleType scaleType;
			private double minimumScale;
			private double maximumScale;
			private double majorUnit;
			private double minorUnit;
			private double logBase;
			private bool minimumScaleIsAuto;
			private bool maximumScaleIsAuto;
			private bool majorUnitIsAuto;
			private bool minorUnitIsAuto;
			/// <summary>
			/// Tracks which of the five value-scale settings were requested; None at construction.
			/// </summary>
			private PropertyFlags flags;

			internal AxisOptions3Command(IChart chart, IAxis axis) : base(chart)
			{
				this.axis			= axis;
				flags				= PropertyFlags.None;
			}

			public override string DisplayText
				{get{return "Axis Value Scale";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Same auto-or-explicit rule as the date axis, but the units are plain numbers
				// with no time-unit scale.
				if(MinimumScaleChanged)
				{
					if(minimumScaleIsAuto)
						Axis.MinimumScaleIsAuto = true;
					else
						Axis.MinimumScale = minimumScale;
				}

				if(MaximumScaleChanged)
				{
					if(maximumScaleIsAuto)
						Axis.MaximumScaleIsAuto = true;
					else
						Axis.MaximumScale = maximumScale;
				}

				if(MajorUnitChanged)
				{
					if(majorUnitIsAuto)
						Axis.MajorUnitIsAuto = true;
					else
						Axis.MajorUnit = majorUnit;
				}

				if(MinorUnitChanged)
				{
					if(minorUnitIsAuto)
						Axis.MinorUnitIsAuto = true;
					else
						Axis.MinorUnit = minorUnit;
				}

				// The scale type is written after the bounds and units. LogBase is written only
				// when the type is Logarithmic. Example: SetScaleType(Logarithmic, 10) sets the
				// type and then base 10; any other type with 10 leaves LogBase untouched.
				if(ScaleTypeChanged)
				{
					Axis.ScaleType = scaleType;
					if(scaleType == ScaleType.Logarithmic)
						Axis.LogBase = logBase;
				}
				return true;
			}

			internal IAxis Axis
				{get{return axis;}}

			internal void SetMinimumScale(double value, bool isAuto)
			{
				minimumScale = value;
				minimumScaleIsAuto = isAuto;
				flags |= PropertyFlags.HasMinimumScale;
			}

			internal void SetMaximumScale(double value, bool isAuto)
			{
				maximumScale = value;
				maximumScaleIsAuto = isAuto;
				flags |= PropertyFlags.HasMaximumScale;
			}

			internal void SetMajorUnit(double value, bool isAuto)
			{
				majorUnit = value;
				majorUnitIsAuto = isAuto;
				flags |= PropertyFlags.HasMajorUnit;
			}

			internal void SetMinorUnit(double value, bool isAuto)
			{
				minorUnit = value;
				minorUnitIsAuto = isAuto;
				flags |= PropertyFlags.HasMinorUnit;
			}

			/// <summary>
			/// Stores the type and log base together under flag 16. The base matters only if the
			/// type is Logarithmic.
			/// </summary>
			internal void SetScaleType(ScaleType type, double logarithmBase)
			{
				scaleType = type;
				logBase = logarithmBase;
				flags |= PropertyFlags.HasScaleType;
			}

			private bool MinimumScaleChanged
				{get{return (flags & PropertyFlags.HasMinimumScale) != 0;}}

			private bool MaximumScaleChanged
				{get{return (flags & PropertyFlags.HasMaximumScale) != 0;}}

			private bool MajorUnitChanged
				{get{return (flags & PropertyFlags.HasMajorUnit) != 0;}}

			private bool MinorUnitChanged
				{get{return (flags & PropertyFlags.HasMinorUnit) != 0;}}

			private bool ScaleTypeChanged
				{get{return (flags & PropertyFlags.HasScaleType) != 0;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				/// <summary>
				/// Bits 1 to 16. Example: only SetScaleType called gives 16, so Execute changes
				/// just the scale type and possibly the log base.
				/// </summary>
				None = 0,
				HasMinimumScale = 1,
				HasMaximumScale = 2,
				HasMajorUnit = 4,
				HasMinorUnit = 8,
				HasScaleType = 16,
				All = 255
			}
		}

		/// <summary>
		/// A command to update chart group options
		/// </summary>
		internal class GroupOptionsCommand : SetChartCommand
		{
			private IChartGroup chartGroup;
			private double overlap;
			private double gapWidth;
			private double gapDepth;
			private double firstSliceAngle;
			private double doughnutHoleSize;
			private double bubbleScale;
			private bool showNegativeBubbles;
			private bool hasDropLines;
			private bool hasHiLoLines;
			private bool hasUpDownBars;
			private bool hasRadarAxisLabels;
			private bool varyByCategories;
			private SizeRepresents sizeRepresents;
			private PropertyFlags flags;

			/// <summary>
			/// The chart comes from the group's Chart property, so the command's Chart is the
			/// group's owning chart. A null group throws NullReferenceException in the base-call
			/// argument.
			/// </summary>
			internal GroupOptionsCommand(IChartGroup chartGroup) : base(chartGroup.Chart)
			{
				this.chartGroup		= chartGroup;
				flags				= PropertyFlags.None;
			}

			public override string DisplayText
				{get{return "ChartGroup Options";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			/// <summary>
			/// Each flagged value is written to the chart group, in the fixed order below. Values
			/// that were never assigned are skipped.
			/// </summary>
			protected override bool Execute()
			{
				if(BubbleScaleChanged)
					ChartGroup.BubbleScale = bubbleScale;
				if(DoughnutHoleSizeChanged)
					ChartGroup.DoughnutHoleSize = doughnutHoleSize;
				if(FirstSliceAngleChanged)
					ChartGroup.FirstSliceAngle = firstSliceAngle;
				// Gap depth is the one setting written to the chart itself rather than to the
				// chart group.
				if(GapDepthChanged)
					Chart.GapDepth = gapDepth;
				if(GapWidthChanged)
					ChartGroup.GapWidth = gapWidth;
				if(HasDropLinesChanged)
					ChartGroup.HasDropLines = hasDropLines;
				if(HasHiLoLinesChanged)
					ChartGroup.HasHiLoLines = hasHiLoLines;
				if(HasUpDownBarsChanged)
					ChartGroup.HasUpDownBars = hasUpDownBars;
				if(HasRadarAxisLabelsChanged)
					ChartGroup.HasRadarAxisLabels = hasRadarAxisLabels;
				if(OverlapChanged)
					ChartGroup.Overlap = overlap;
				if(ShowNegativeBubblesChanged)
					ChartGroup.ShowNegativeBubbles = showNegativeBubbles;
				if(SizeRepresentsChanged)
					ChartGroup.SizeRepresents = sizeRepresents;
				if(VaryByCategoriesChanged)
					ChartGroup.VaryByCategories = varyByCategories;
				return true;
			}

			internal IChartGroup ChartGroup
				{get{return chartGroup;}}

			/// <summary>
			/// Each write-only property below follows one pattern: store the value, then OR in its
			/// own flag bit. Assigning twice keeps the last value.
			/// </summary>
			internal double BubbleScale
			{
				set
				{
					bubbleScale = value;
					flags |= PropertyFlags.HasBubbleScale;
				}
			}

			internal double DoughnutHoleSize
			{
				set
				{
					doughnutHoleSize = value;
					flags |= PropertyFlags.HasDoughnutHoleSize;
				}
			}

			internal double FirstSliceAngle
			{
				set
				{
					firstSliceAngle = value;
					flags |= PropertyFlags.HasFirstSliceAngle;
				}
			}

			internal double GapDepth
			{
				set
				{
					gapDepth = value;
					flags |= PropertyFlags.HasGapDepth;
				}
			}

			internal double GapWidth
			{
				set
				{
					gapWidth = value;
					flags |= PropertyFlags.HasGapWidth;
				}
			}

			internal bool HasDropLines
			{
				set
				{
					hasDropLines = value;
					flags |= PropertyFlags.HasHasDropLines;
				}
			}

			internal bool HasHiLoLines
			{
				set
				{
					hasHiLoLines = value;
					flags |= PropertyFlags.HasHasHiLoLines;
				}
			}

			internal bool HasUpDownBars
			{
				set
				{
					hasUpDownBars = value;
					flags |= PropertyFlags.HasHasUpDownBars;
				}
			}

			internal bool HasRadarAxisLabels
			{
				set
				{
					hasRadarAxisLabels = value;
					flags |= PropertyFlags.HasHasRadarAxisLabels;
				}
			}

			internal double Overlap
			{
				set
				{
					overlap = value;
					flags |= PropertyFlags.HasOverlap;
				}
			}

			internal bool ShowNegativeBubbles
			{
				set
				{
					showNegativeBubbles = value;
					flags |= PropertyFlags.HasShowNegativeBubbles;
				}
			}

			internal SizeRepresents SizeRepresents
			{
				set
				{
					sizeRepresents = value;
					flags |= PropertyFlags.HasSizeRepresents;
				}
			}

			internal bool VaryByCategories
			{
				set
				{
					varyByCategories = value;
					flags |= PropertyFlags.HasVaryByCategories;
				}
			}

			private bool BubbleScaleChanged
				{get{return (flags & PropertyFlags.HasBubbleScale) != 0;}}

			private bool DoughnutHoleSizeChanged
				{get{return (flags & PropertyFlags.HasDoughnutHoleSize) != 0;}}

			private bool FirstSliceAngleChanged
				{get{return (flags & PropertyFlags.HasFirstSliceAngle) != 0;}}

			private bool GapDepthChanged
				{get{return (flags & PropertyFlags.HasGapDepth) != 0;}}

			private bool GapWidthChanged
				{get{return (flags & PropertyFlags.HasGapWidth) != 0;}}

			private bool HasDropLinesChanged
				{get{return (flags & PropertyFlags.HasHasDropLines) != 0;}}

			private bool HasHiLoLinesChanged
				{get{return (flags & PropertyFlags.HasHasHiLoLines) != 0;}}

			private bool HasUpDownBarsChanged
				{get{return (flags & PropertyFlags.HasHasUpDownBars) != 0;}}

			private bool HasRadarAxisLabelsChanged
				{get{return (flags & PropertyFlags.HasHasRadarAxisLabels) != 0;}}

			private bool OverlapChanged
				{get{return (flags & PropertyFlags.HasOverlap) != 0;}}

			private bool ShowNegativeBubblesChanged
				{get{return (flags & PropertyFlags.HasShowNegativeBubbles) != 0;}}

			private bool SizeRepresentsChanged
				{get{return (flags & PropertyFlags.HasSizeRepresents) != 0;}}

			private bool VaryByCategoriesChanged
				{get{return (flags & PropertyFlags.HasVaryByCategories) != 0;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				/// <summary>
				/// Thirteen bits from 1 to 4096; values beyond 128 go past one byte, and All here
				/// is 65535. Example: Overlap plus HasDropLines gives 1|256 = 257.
				/// </summary>
				None = 0,
				HasOverlap = 1,
				HasGapWidth = 2,
				HasGapDepth = 4,
				HasFirstSliceAngle = 8,
				HasDoughnutHoleSize = 16,
				HasBubbleScale = 32,
				HasSizeRepresents = 64,
				HasShowNegativeBubbles = 128,
				HasHasDropLines = 256,
				HasHasHiLoLines = 512,
				HasHasUpDownBars = 1024,
				HasHasRadarAxisLabels = 2048,
				HasVaryByCategories = 4096,
				All = 65535
			}
		}

		/// <summary>
		/// A command for changing the chart title
		/// </summary>
		internal class ChartTitleCommand : SetChartCommand
		{
			private string title;

			internal ChartTitleCommand(IChart chart, string title) : base(chart)
			{
				this.title			= title;
			}

			public override string DisplayText
				{get{return "Chart Title";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Mirrors the axis title rule. A null or empty string sets HasTitle false;
				// otherwise the title is enabled, then its text is set through a cast to
				// ChartImpl.ChartTitleImpl, which throws InvalidCastException for any other title
				// type.
				if(title != null && title.Length > 0)
				{
					Chart.HasTitle = true;
					((ChartImpl.ChartTitleImpl)Chart.ChartTitle).SetText(title);
				}
				else
					Chart.HasTitle = false;
				return true;
			}
		}

		/// <summary>
		/// A command for changing the chart title layout
		/// </summary>
		internal class ChartTitleLayoutCommand : SetChartCommand
		{
			private bool includeInLayout;

			internal ChartTitleLayoutCommand(IChart chart, bool includeInLayout) : base(chart)
			{
				this.includeInLayout	= includeInLayout;
			}

			public override string DisplayText
				{get{return "Chart Title Layout";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Sets the layout flag on the chart title regardless of whether the chart
				// currently has a title.
				Chart.ChartTitle.IncludeInLayout = includeInLayout;
				return true;
			}
		}

		/// <summary>
		/// A command for changing the ChartType
		/// </summary>
		internal class ChartTypeCommand : SetChartCommand
		{
			/// <summary>
			/// Optional target series. It is null unless the Series setter is called, and in that
			/// case the whole chart's type is changed.
			/// </summary>
			private ISeries series;
			private ChartType chartType;

			internal ChartTypeCommand(IChart chart, ChartType chartType) : base(chart)
			{
				this.chartType		= chartType;
			}

			public override string DisplayText
				{get{return "Chart Type";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			/// <summary>
			/// True once a non-null series has been assigned through Series. It chooses between the
			/// per-series branch and the chart-wide branch in Execute.
			/// </summary>
			internal bool HasSeries
				{get{return series != null;}}

			internal ISeries Series
				{set{series = value;}}

			/// <summary>
			/// Casts to SeriesImpl. A non-null series of another type throws InvalidCastException
			/// when the per-series branch runs.
			/// </summary>
			private SeriesImpl SeriesImplementation
				{get{return (SeriesImpl)series;}}

			protected override bool Execute()
			{
				// With a series, only that series changes type, through
				// SeriesImpl.SetChartType(chartType, false); otherwise the chart's ChartType is
				// assigned.
				if(HasSeries)
					SeriesImplementation.SetChartType(chartType, false);
				else
					Chart.ChartType = chartType;
				return true;
			}
		}

		/// <summary>
		/// A command for changing the chart's source data
		/// </summary>
		internal class ChartSourceCommand : SetChartCommand
		{
			private IRange source;
			private RowCol seriesType;

			internal ChartSourceCommand(IChart chart, IRange source, RowCol seriesType) : base(chart)
			{
				this.source			= source;
				this.seriesType		= seriesType;
			}

			public override string DisplayText
				{get{return "Chart Data Source";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Passes the range and the RowCol value to SetSourceData in one call. How series
				// are built from them is decided there.
				Chart.SetSourceData(source, seriesType);
				return true;
			}
		}

		/// <summary>
		/// A command for changing chart data options
		/// </summary>
		internal class ChartDataOptionsCommand : SetChartCommand
		{
			private DisplayBlanksAs displayBlanksAs;
			private bool plotVisibleOnly;

			internal ChartDataOptionsCommand(IChart chart, DisplayBlanksAs displayBlanksAs, bool plotVisibleOnly) : base(chart)
			{
				this.displayBlanksAs	= displayBlanksAs;
				this.plotVisibleOnly	= plotVisibleOnly;
			}

			public override string DisplayText
				{get{return "Chart Data Options";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Both settings are written on every run; this command has no flags, so the caller
				// must supply both values.
				Chart.DisplayBlanksAs = displayBlanksAs;
				Chart.PlotVisibleOnly = plotVisibleOnly;
				return true;
			}
		}

		/// <summary>
		/// A command for deleting a series after confirmation.
		/// </summary>
		internal class SeriesDeleteCommand : SetChartCommand
		{
			private ISeries series;

			internal SeriesDeleteCommand(IChart chart, ISeries series) : base(chart)
			{
				this.series			= series;
			}

			public override string DisplayText
				{get{return "Delete Series";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			/// <summary>
			/// Overrides DoWorkAsync rather than Execute. It awaits a confirmation tracked on
			/// uiJob, and any result other than Delete returns false and leaves the series in
			/// place. Only a Delete result runs the deletion and returns true.
			/// </summary>
			internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				ConfirmationResult result = await UIJobTasks.TrackResult<ConfirmationResult>(uiJob, ShowConfirmationWithEventAsync(uiJob, "This series will be permanently deleted from the chart.", ConfirmationButtons.Delete));
				if(result != ConfirmationResult.Delete)
					return false;
				// The deletion runs as an Action through WorkbookSet.InvokeAsync, and the task is
				// tracked on uiJob before returning.
				await UIJobTasks.Track(uiJob, WorkbookSet.InvokeAsync(uiJob, new Action(DeleteSeries)));
				return true;
			}

			private void DeleteSeries()
			{
				// Removes the series from its chart. It is reached only after the confirmation
				// above returns Delete.
				series.Delete();
			}
		}

		/// <summary>
		/// A command for deleting a trendline
		/// </summary>
		internal class TrendlineDeleteCommand : SetChartCommand
		{
			private ITrendline trendline;

			internal TrendlineDeleteCommand(IChart chart, ITrendline trendline) : base(chart)
			{
				this.trendline		= trendline;
			}

			public override string DisplayText
				{get{return "Delete Trendline";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Deletes the trendline immediately, without the confirmation step used for series
				// deletion.
				trendline.Delete();
				return true;
			}
		}

		/// <summary>
		/// A command for formatting error bars.
		/// </summary>
		internal class sErrorBarsFormatCommand : SetChartCommand
		{
			private ISeries series;
			private ErrorBarDirection errorBarDirection;
			private ErrorBarInclude errorBarInclude;
			private ErrorBarType errorBarType;
			private EndStyleCap endStyle;
			/// <summary>
			/// Numeric amount used for every type except Custom. For Custom, the two range strings
			/// are used instead.
			/// </summary>
			private double value;
			private string rangeLeftOrAbove;
			private string rangeRightOrBelow;

			internal sErrorBarsFormatCommand(IChart chart, ISeries series, ErrorBarDirection errorBarDirection, ErrorBarInclude errorBarInclude, ErrorBarType errorBarType, EndStyleCap endStyle, double value, string rangeLeftOrAbove, string rangeRightOrBelow) : base(chart)
			{
				this.series				= series;
				this.errorBarDirection	= errorBarDirection;
				this.errorBarInclude	= errorBarInclude;
				this.errorBarType		= errorBarType;
				this.endStyle			= endStyle;
				this.value				= value;
				this.rangeLeftOrAbove	= rangeLeftOrAbove;
				this.rangeRightOrBelow	= rangeRightOrBelow;
			}

			public override string DisplayText
				{get{return "Format Error Bars";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				IErrorBars		errorBars = null;
				// A Custom type calls the ErrorBar overload that takes the two range strings, and
				// value is ignored. Any other type calls the numeric overload, and the ranges are
				// ignored. Example: a non-Custom type with value 5 calls ErrorBar(direction,
				// include, type, 5).
				if(errorBarType		== ErrorBarType.Custom)
					errorBars							= series.ErrorBar(errorBarDirection, errorBarInclude, errorBarType, rangeLeftOrAbove, rangeRightOrBelow);
				else
					errorBars							= series.ErrorBar(errorBarDirection, errorBarInclude, errorBarType, value);

				// The end style is applied only when ErrorBar returned an object. A null result
				// skips it, and the command still returns true.
				if(errorBars						!= null)
					errorBars.EndStyle				= endStyle;
				return true;
			}
		}

		/// <summary>
		/// A command for applying data label options.
		/// </summary>
		internal class DataLabelOptionsCommand : SetChartCommand
		{
			private DataLabelsImpl dataLabels;
			/// <summary>
			/// Created empty in the constructor. The caller fills it through Options before the
			/// command runs.
			/// </summary>
			private DataLabelOptionsPanel.Settings options;

			internal DataLabelOptionsCommand(IChart chart, DataLabelsImpl dataLabels) : base(chart)
			{
				this.dataLabels		= dataLabels;
				options				= new DataLabelOptionsPanel.Settings();
			}

			/// <summary>
			/// Computed from the settings each time it is read, so the text follows whatever has
			/// been put into Options.
			/// </summary>
			public override string DisplayText
				{get{return Options.GetDisplayText();}}

			internal DataLabelOptionsPanel.Settings Options
				{get{return options;}}

			public override CommandUndoSupport UndoSupport
			{
				get{return CommandUndoSupport.None;}
			}

			protected override bool Execute()
			{
				// Nothing is written unless the settings report changes. Otherwise GetOptions is
				// handed to dataLabels.Apply together with the chart.
				if(options.HasChanges())
					dataLabels.Apply(Chart, options.GetOptions());
				return true;
			}
		}

		/// <summary>
		/// A command for changing the fill format
		/// </summary>
		internal class SeriesChartFormatCommand : SetChartCommand
		{
			private IChartFormat chartFormat;
			/// <summary>
			/// Created empty in the constructor and filled by the caller through FillSettings
			/// before Execute.
			/// </summary>
			private FillFormatPanel.Settings fillSettings;

			internal SeriesChartFormatCommand(IChart chart, IChartFormat chartFormat) : base(chart)
			{
				this.chartFormat		= chartFormat;
				fillSettings			= new FillFormatPanel.Settings();
			}

			public override string DisplayText
				{get{return FillSettings.GetDisplayText();}}

			internal FillFormatPanel.Settings FillSettings
				{get{return fillSettings;}}

			public override CommandUndoSupport UndoSupport
			{
				get{return CommandUndoSupport.None;}
			}

			protected override bool Execute()
			{
				// An automatic fill is set by type. PointFormat is tested first and uses
				// SetAutomaticFill; any other ChartFormatImpl uses SetFillIsAutomatic; a format of
				// neither type is left unchanged. A non-automatic fill is copied onto
				// chartFormat.Fill.
				if(FillSettings.IsAutomatic())
				{
					if(chartFormat is ChartFormatImpl.PointFormat)
						((ChartFormatImpl.PointFormat)chartFormat).SetAutomaticFill(true);
					else if(chartFormat is ChartFormatImpl)
						((ChartFormatImpl)chartFormat).SetFillIsAutomatic(true);
				}
				else
					FillSettings.ApplyTo(chartFormat.Fill);
				return true;
			}
		}

		/// <summary>
		/// A command for changing the font format
		/// </summary>
		internal class FontFormatCommand : SetChartCommand
		{
			private IFont font;
			private FontFormatPanel.Settings fontSettings;

			internal FontFormatCommand(IChart chart, IFont font) : base(chart)
			{
				this.font				= font;
				fontSettings			= new FontFormatPanel.Settings();
			}

			public override string DisplayText
				{get{return FontSettings.GetDisplayText();}}

			internal FontFormatPanel.Settings FontSettings
				{get{return fontSettings;}}

			public override CommandUndoSupport UndoSupport
			{
				get{return CommandUndoSupport.None;}
			}

			protected override bool Execute()
			{
				// Always applies the settings to the font. Unlike the fill and line commands,
				// there is no automatic branch.
				FontSettings.ApplyTo(font);
				return true;
			}
		}

		/// <summary>
		/// A command for changing the line format
		/// </summary>
		internal class DataLabelFormatCommand : SetChartCommand
		{
			private IChartFormat chartFormat;
			private LineFormatPanel.Settings lineSettings;

			internal DataLabelFormatCommand(IChart chart, IChartFormat chartFormat) : base(chart)
			{
				this.chartFormat		= chartFormat;
				lineSettings			= new LineFormatPanel.Settings();
			}

			public override string DisplayText
				{get{return LineSettings.GetDisplayText();}}

			internal LineFormatPanel.Settings LineSettings
				{get{return lineSettings;}}

			public override CommandUndoSupport UndoSupport
			{
				get{return CommandUndoSupport.None;}
			}

			protected override bool Execute()
			{
				// The same type dispatch as the fill command, applied to lines. PointFormat uses
				// SetAutomaticLine, and another ChartFormatImpl uses SetLineIsAutomatic. A
				// non-automatic setting is copied onto chartFormat.Line.
				if(LineSettings.IsAutomatic())
				{
					if(chartFormat is ChartFormatImpl.PointFormat)
						((ChartFormatImpl.PointFormat)chartFormat).SetAutomaticLine(true);
					else if(chartFormat is ChartFormatImpl)
						((ChartFormatImpl)chartFormat).SetLineIsAutomatic(true);
				}
				else
					LineSettings.ApplyTo(chartFormat.Line);
				return true;
			}
		}

		/// <summary>
		/// A command for applying label text and alignment options
		/// </summary>
		internal class DataLabelFramingCommand : SetChartCommand
		{
			private DataLabelsImpl dataLabels;
			private DataLabelFramingPanel.Settings options;

			internal DataLabelFramingCommand(IChart chart, DataLabelsImpl dataLabels) : base(chart)
			{
				this.dataLabels		= dataLabels;
				options				= new DataLabelFramingPanel.Settings();
			}

			public override string DisplayText
				{get{return Options.GetDisplayText();}}

			internal DataLabelFramingPanel.Settings Options
				{get{return options;}}

			public override CommandUndoSupport UndoSupport
			{
				get{return CommandUndoSupport.None;}
			}

			protected override bool Execute()
			{
				// A missing text becomes null and a missing alignment becomes false. Apply is
				// called on every run, even when the settings contain neither.
				string		text		= Options.HasText() ? Options.GetText() : null;
				bool		formatTextAlignment			= Options.HasAlignment() ? Options.GetAlignment() : false;
				dataLabels.Apply(Chart, text, formatTextAlignment);
				return true;
			}
		}

		/// <summary>
		/// A command for changing legend options
		/// </summary>
		internal class LegendIncludeInLayoutCommand : SetChartCommand
		{
			private bool includeInLayout;

			internal LegendIncludeInLayoutCommand(IChart chart, bool includeInLayout) : base(chart)
			{
				this.includeInLayout	= includeInLayout;
			}

			public override string DisplayText
				{get{return "Legend Layout";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Writes the layout flag to Chart.Legend without changing HasLegend.
				Chart.Legend.IncludeInLayout = includeInLayout;
				return true;
			}
		}

		/// <summary>
		/// A command for changing legend options
		/// </summary>
		internal class LegendPositionCommand : SetChartCommand
		{
			private LegendPosition position;
			private bool visible;

			internal LegendPositionCommand(IChart chart, LegendPosition position, bool visible) : base(chart)
			{
				this.position		= position;
				this.visible		= visible;
			}

			public override string DisplayText
				{get{return "Legend Position";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// The legend is turned on before its position is written. When visible is false,
				// the legend is removed and the stored position is ignored.
				if(visible)
				{
					Chart.HasLegend = true;
					Chart.Legend.Position = position;
				}
				else
					Chart.HasLegend = false;
				return true;
			}
		}

		/// <summary>
		/// A command to update series options
		/// </summary>
		internal class SeriesDataCommand : SetChartCommand
		{
			private ISeries series;
			private string seriesName;
			private string categoryValuesSource;
			private string xValuesSource;
			private string valuesSource;
			/// <summary>
			/// One bit per source string assigned. An assigned null still counts, because the bit
			/// is set regardless of the value.
			/// </summary>
			private PropertyFlags flags;

			internal SeriesDataCommand(IChart chart, ISeries series) : base(chart)
			{
				this.series			= series;
				flags				= PropertyFlags.None;
			}

			public override string DisplayText
				{get{return "Series Data";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			/// <summary>
			/// Each flagged string goes to its SeriesImpl setter in a fixed order: name, category
			/// values, X values, then values. The cast to SeriesImpl throws InvalidCastException
			/// for a non-null series of another type.
			/// </summary>
			protected override bool Execute()
			{
				if(SeriesNameChanged)
					SeriesImplementation.SetNameSource(seriesName);
				if(CategoryValuesSourceChanged)
					SeriesImplementation.SetCategoryValuesSource(categoryValuesSource);
				if(XValuesSourceChanged)
					SeriesImplementation.SetXValuesSource(xValuesSource);
				if(ValuesSourceChanged)
					SeriesImplementation.SetValuesSource(valuesSource);
				return true;
			}

			internal string SeriesName
			{
				set
				{
					seriesName = value;
					flags |= PropertyFlags.HasSeriesName;
				}
			}

			internal string CategoryValuesSource
			{
				set
				{
					categoryValuesSource = value;
					flags |= PropertyFlags.HasCategoryValuesSource;
				}
			}

			internal string XValuesSource
			{
				set
				{
					xValuesSource = value;
					flags |= PropertyFlags.HasXValuesSource;
				}
			}

			internal string ValuesSource
			{
				set
				{
					valuesSource = value;
					flags |= PropertyFlags.HasValueSource;
				}
			}

			private bool SeriesNameChanged
				{get{return (flags & PropertyFlags.HasSeriesName) != 0;}}

			private bool CategoryValuesSourceChanged
				{get{return (flags & PropertyFlags.HasCategoryValuesSource) != 0;}}

			private bool XValuesSourceChanged
				{get{return (flags & PropertyFlags.HasXValuesSource) != 0;}}

			private bool ValuesSourceChanged
				{get{return (flags & PropertyFlags.HasValueSource) != 0;}}

			private SeriesImpl SeriesImplementation
				{get{return (SeriesImpl)series;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				None = 0,
				HasSeriesName = 1,
				HasCategoryValuesSource = 2,
				HasXValuesSource = 4,
				/// <summary>
				/// Example: assigning XValuesSource and ValuesSource gives 4|8 = 12, so only those
				/// two setters are called.
				/// </summary>
				HasValueSource = 8,
				All = 255
			}
		}

		/// <summary>
		/// A command for changing series options
		/// </summary>
		internal class SeriesOptionsCommand : SetChartCommand
		{
			private ISeries series;
			private double explosion;
			private bool smooth;
			private PropertyFlags flags;

			internal SeriesOptionsCommand(IChart chart, ISeries series) : base(chart)
			{
				this.series			= series;
				flags				= PropertyFlags.None;
			}

			public override string DisplayText
				{get{return "Series Options";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// Explosion and Smooth are written only if assigned, through the Series getter,
				// which returns the series held since construction.
				if(ExplosionChanged)
					Series.Explosion						= explosion;
				if(SmoothChanged)
					Series.Smooth						= smooth;
				return true;
			}

			internal ISeries Series
				{get{return series;}}

			internal double Explosion
			{
				set
				{
					explosion = value;
					flags |= PropertyFlags.HasExplosion;
				}
			}

			internal bool Smooth
			{
				set
				{
					smooth = value;
					flags |= PropertyFlags.HasSmooth;
				}
			}

			private bool ExplosionChanged
				{get{return (flags & PropertyFlags.HasExplosion) != 0;}}

			private bool SmoothChanged
				{get{return (flags & PropertyFlags.HasSmooth) != 0;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				None = 0,
				HasExplosion = 1,
				HasSmooth = 2,
				All = 255
			}
		}

		/// <summary>
		/// A command to update trendline options
		/// </summary>
		internal class TrendlineOptionsCommand : SetChartCommand
		{
			private ITrendline trendline;
			private TrendlineType type;
			private int order;
			private int period;
			private double forward;
			private double backward;
			private double intercept;
			private bool interceptIsAuto;
			private string name;
			private bool nameIsAuto;
			private bool displayEquation;
			private bool displayRSquared;
			private PropertyFlags flags;

			internal TrendlineOptionsCommand(IChart chart, ITrendline trendline) : base(chart)
			{
				this.trendline		= trendline;
				flags				= PropertyFlags.None;
			}

			public override string DisplayText
				{get{return "Trendline Options";}}

			public override CommandUndoSupport UndoSupport
				{get{return CommandUndoSupport.None;}}

			protected override bool Execute()
			{
				// The type is committed first, through TrendlineImpl.SetType(type, false), before
				// order, period and the other settings are written.
				if(TypeChanged)
					TrendlineImplementation.SetType(type, false);
				if(OrderChanged)
					Trendline.Order						= order;
				if(PeriodChanged)
					Trendline.Period						= period;
				if(ForwardChanged)
					Trendline.Forward						= forward;
				if(BackwardChanged)
					Trendline.Backward						= backward;
				// In the auto branch, nameIsAuto is always true, so NameIsAuto is set true and the
				// stored name is ignored. Example: SetName("Trend", true) turns on the automatic
				// name and never writes "Trend".
				if(NameChanged)
				{
					if(nameIsAuto)
						Trendline.NameIsAuto = nameIsAuto;
					else
						Trendline.Name = name;
				}
				if(InterceptChanged)
				{
					// The same rule as the name: a true auto choice sets InterceptIsAuto, and
					// otherwise the explicit intercept is written.
					if(interceptIsAuto)
						Trendline.InterceptIsAuto = interceptIsAuto;
					else
						Trendline.Intercept = intercept;
				}
				if(DisplayEquationChanged)
					Trendline.DisplayEquation = displayEquation;
				if(DisplayRSquaredChanged)
					Trendline.DisplayRSquared = displayRSquared;
				return true;
			}

			internal ITrendline Trendline
				{get{return trendline;}}

			/// <summary>
			/// Casts the held trendline to SeriesImpl.TrendlineImpl. It is read only when the type
			/// flag is set, and a non-null trendline of another type throws InvalidCastException
			/// there.
			/// </summary>
			internal SeriesImpl.TrendlineImpl TrendlineImplementation
				{get{return (SeriesImpl.TrendlineImpl)Trendline;}}

			internal double Backward
			{
				set
				{
					backward = value;
					flags |= PropertyFlags.HasBackward;
				}
			}

			private bool BackwardChanged
				{get{return (flags & PropertyFlags.HasBackward) != 0;}}

			internal bool DisplayEquation
			{
				set
				{
					displayEquation = value;
					flags |= PropertyFlags.HasDisplayEquation;
				}
			}

			private bool DisplayEquationChanged
				{get{return (flags & PropertyFlags.HasDisplayEquation) != 0;}}

			internal bool DisplayRSquared
			{
				set
				{
					displayRSquared = value;
					flags |= PropertyFlags.HasDisplayRSquared;
				}
			}

			private bool DisplayRSquaredChanged
				{get{return (flags & PropertyFlags.HasDisplayRSquared) != 0;}}

			internal double Forward
			{
				set
				{
					forward = value;
					flags |= PropertyFlags.HasForward;
				}
			}

			private bool ForwardChanged
				{get{return (flags & PropertyFlags.HasForward) != 0;}}

			internal int Order
			{
				set
				{
					order = value;
					flags |= PropertyFlags.HasOrder;
				}
			}

			private bool OrderChanged
				{get{return (flags & PropertyFlags.HasOrder) != 0;}}

			internal int Period
			{
				set
				{
					period = value;
					flags |= PropertyFlags.HasPeriod;
				}
			}

			private bool PeriodChanged
				{get{return (flags & PropertyFlags.HasPeriod) != 0;}}

			internal TrendlineType Type
			{
				set
				{
					type = value;
					flags |= PropertyFlags.HasType;
				}
			}

			private bool TypeChanged
				{get{return (flags & PropertyFlags.HasType) != 0;}}

			/// <summary>
			/// Stores the intercept and its auto choice under one flag (32). The number is ignored
			/// at commit when isAuto is true.
			/// </summary>
			internal void SetIntercept(double value, bool isAuto)
			{
				intercept = value;
				interceptIsAuto = isAuto;
				flags |= PropertyFlags.HasIntercept;
			}

			private bool InterceptChanged
				{get{return (flags & PropertyFlags.HasIntercept) != 0;}}

			/// <summary>
			/// Stores the name and its auto choice under flag 64. When isAuto is true, the string
			/// is kept but never written.
			/// </summary>
			internal void SetName(string value, bool isAuto)
			{
				name = value;
				nameIsAuto = isAuto;
				flags |= PropertyFlags.HasName;
			}

			private bool NameChanged
				{get{return (flags & PropertyFlags.HasName) != 0;}}

			/// <summary>
			/// A bit flag indicating what types of properties need to have their values committed.
			/// </summary>
			internal enum PropertyFlags
			{
				/// <summary>
				/// Nine bits from 1 to 256; HasDisplayRSquared needs a ninth bit, and All here is
				/// 65535. Example: Type plus Name gives 1|64 = 65.
				/// </summary>
				None = 0,
				HasType = 1,
				HasOrder = 2,
				HasPeriod = 4,
				HasForward = 8,
				HasBackward = 16,
				HasIntercept = 32,
				HasName = 64,
				HasDisplayEquation = 128,
				HasDisplayRSquared = 256,
				All = 65535
			}
		}
	}
}
