/*
 * Adapters for a Windows property page that read current alignment, border and chart-type settings
 * and build the format commands that change them. Each abstract property class keeps its property
 * page and reaches an IValidator through the page's CommandManager on every access. Its concrete
 * subclasses read values from the validator's current range, shape range or chart, or from a
 * stored format condition or series, and create the matching command. The alignment and border
 * params classes pair each value with a bit in a flags mask, so only fields given through a setter
 * count as set. Because nothing about the target is cached, every read reflects whatever the
 * command manager has active at that moment.
 */
using System;
using Point = System.Drawing.Point;
using SpreadsheetGear.Advanced.Cells;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;
using IBorders = SpreadsheetGear.IBorders;
using IColors = SpreadsheetGear.IColors;
using IFormatCondition = SpreadsheetGear.IFormatCondition;
using IRange = SpreadsheetGear.IRange;
using IShapeRange = SpreadsheetGear.Shapes.IShapeRange;
using IValidation = SpreadsheetGear.IValidation;

#pragma warning disable 618

namespace SpreadsheetGear.Windows.UI.Properties;


/// <summary>
/// Abstract, and used here only as an enclosing scope for the nested alignment property and
/// parameter types.
/// </summary>
internal abstract class WindowsAlignmentProperties
{
    protected WindowsAlignmentProperties()
    {
    }

    /// <summary>
    /// Every capability defaults to false and every value to undefined, so a subclass opts into
    /// only the alignment features its target supports and inherits "not available" for the rest.
    /// </summary>
    internal abstract class WindowsAlignmentProperty
    {
        private readonly WindowsPropertyPage _propertyPage;

        internal WindowsAlignmentProperty(WindowsPropertyPage propertyPage)
        {
            _propertyPage = propertyPage;
        }

        /// <summary>
        /// Resolved through PropertyPage.CommandManager on each read rather than stored, so the
        /// property follows a change of active validator without being rebuilt.
        /// </summary>
        internal IValidator ActiveValidator => CommandManager.ActiveValidator;

        internal CommandManager CommandManager => PropertyPage.CommandManager;

        internal WindowsPropertyPage PropertyPage => _propertyPage;

        internal abstract bool HasValue { get; }

        internal abstract bool IsEnabled { get; }

        internal virtual bool CanAutoSize => false;

        internal virtual bool IsAlignmentEnabled => false;

        internal virtual bool CanMergeAndCenter => false;

        internal virtual bool CanWrapText => false;

        internal virtual bool CanChangeOrientation => false;

        internal virtual bool CanChangeOrientationDegrees => false;

        /// <summary>
        /// Virtual so the cells subclass can offer its own list, CellHorizontalAlignments, in place
        /// of this default.
        /// </summary>
        internal virtual HAlign[] HorizontalAlignments =>
            AlignmentPropertyTab.DefaultHorizontalAlignments;

        /// <summary>
        /// Not virtual: every subclass offers the same default vertical list.
        /// </summary>
        internal VAlign[] VerticalAlignments => AlignmentPropertyTab.DefaultVerticalAlignments;

        internal virtual bool ValueIsAutoSize => false;

        internal virtual bool AutoSizeIsDefined => false;

        /// <summary>
        /// The Center default means nothing by itself while HorizontalAlignmentIsDefined stays
        /// false; only subclasses that override both report a real value.
        /// </summary>
        internal virtual HAlign HorizontalAlignment => HAlign.Center;

        internal virtual bool HorizontalAlignmentIsDefined => false;

        internal virtual bool MergeCells => false;

        internal virtual bool MergeCellsIsDefined => false;

        /// <summary>
        /// Abstract, unlike most members here, so every subclass must report an orientation even
        /// when it offers no other alignment value.
        /// </summary>
        internal abstract int Orientation { get; }

        internal abstract bool OrientationIsDefined { get; }

        internal virtual VAlign VerticalAlignment => VAlign.Center;

        internal virtual bool VerticalAlignmentIsDefined => false;

        internal virtual bool WrapText => false;

        internal virtual bool WrapTextIsDefined => false;

        /// <summary>
        /// Both outs refer to one object: properties is the new command's own CommandProperties, so
        /// fields set on it configure that same command.
        /// </summary>
        internal abstract void CreateCommand(out Command command, out WindowsPropertyParams properties);

        /// <summary>
        /// Targets one text element of the active chart and supports orientation only; all other
        /// capabilities keep the base defaults.
        /// </summary>
        internal class ChartProperty : WindowsAlignmentProperty
        {
            private readonly ChartTextElement _textElement;

            internal ChartProperty(WindowsPropertyPage propertyPage, ChartTextElement textElement)
                : base(propertyPage)
            {
                _textElement = textElement;
            }

            /// <summary>
            /// Builds the text element from an element type with ChartTextElement.Create and then
            /// runs the other constructor.
            /// </summary>
            internal ChartProperty(WindowsPropertyPage propertyPage, ChartElementType elementType)
                : this(propertyPage, ChartTextElement.Create(elementType))
            {
            }

            /// <summary>
            /// True only when the chart data validates and the text element itself reports an
            /// orientation.
            /// </summary>
            internal override bool HasValue => HasOrientation;

            /// <summary>
            /// Requires both an editable chart and a value, so a chart that can be edited but has
            /// no orientation for this element stays disabled.
            /// </summary>
            internal override bool IsEnabled => ActiveValidator.CanEditChart() && HasValue;

            internal override int Orientation
            {
                get
                {
                    // Each getter runs GetOrientation on its own, so reading Orientation and
                    // OrientationIsDefined validates and queries the chart twice.
                    GetOrientation(out int orientation, out bool orientationIsDefined);
                    return orientation;
                }
            }

            internal override bool OrientationIsDefined
            {
                get
                {
                    GetOrientation(out int orientation, out bool orientationIsDefined);
                    return orientationIsDefined;
                }
            }

            internal override bool CanChangeOrientationDegrees => true;

            internal override bool CanChangeOrientation => true;

            internal override void CreateCommand(out Command command, out WindowsPropertyParams properties)
            {
                var cmd = new ChartCommands.FormatAlignmentCommand(CommandChart, _textElement);
                command = cmd;
                properties = cmd.CommandProperties;
            }

            private SpreadsheetGear.Charts.IChart CommandChart => ActiveValidator.Chart;

            private bool ChartDataIsValid => ActiveValidator.ValidateChartData();

            private bool HasOrientation => GetOrientation(out int orientation, out bool orientationIsDefined);

            /// <summary>
            /// When chart data fails validation the outs become 0 and false and the element is
            /// never asked; otherwise the text element alone decides the result for CommandChart.
            /// </summary>
            private bool GetOrientation(out int orientation, out bool orientationIsDefined)
            {
                if (ChartDataIsValid)
                    return _textElement.GetOrientation(CommandChart, out orientation, out orientationIsDefined);
                orientation = 0;
                orientationIsDefined = false;
                return false;
            }
        }

        /// <summary>
        /// Reads every value from the validator's current range and enables all features except
        /// auto-size, which stays false.
        /// </summary>
        internal class CellsProperty : WindowsAlignmentProperty
        {
            internal CellsProperty(WindowsPropertyPage propertyPage)
                : base(propertyPage)
            {
            }

            internal override bool IsAlignmentEnabled => true;

            /// <summary>
            /// HasValue uses ValidateRangeData while IsEnabled uses ValidateData, two separate
            /// checks, so the two can disagree.
            /// </summary>
            internal override bool HasValue => ActiveValidator.ValidateRangeData();

            internal override bool IsEnabled => ActiveValidator.ValidateData();

            internal override HAlign HorizontalAlignment => CommandRange.HorizontalAlignment;

            internal override bool HorizontalAlignmentIsDefined => CommandRange.HorizontalAlignmentDefined;

            internal override HAlign[] HorizontalAlignments => AlignmentPropertyTab.CellHorizontalAlignments;

            internal override bool MergeCells => CommandRange.MergeCells;

            internal override bool MergeCellsIsDefined => CommandRange.MergeCellsDefined;

            internal override bool CanMergeAndCenter => true;

            internal override int Orientation => CommandRange.Orientation;

            internal override bool OrientationIsDefined => CommandRange.OrientationDefined;

            internal override bool CanChangeOrientationDegrees => true;

            internal override bool CanChangeOrientation => true;

            internal override VAlign VerticalAlignment => CommandRange.VerticalAlignment;

            internal override bool VerticalAlignmentIsDefined => CommandRange.VerticalAlignmentDefined;

            internal override bool WrapText => CommandRange.WrapText;

            internal override bool WrapTextIsDefined => CommandRange.WrapTextDefined;

            internal override bool CanWrapText => true;

            internal override void CreateCommand(out Command command, out WindowsPropertyParams properties)
            {
                var cmd = new RangeCommands.FormatAlignmentCommand(CommandRange);
                command = cmd;
                properties = cmd.CommandProperties;
            }

            /// <summary>
            /// Fetched anew on each access, so every value above comes from whichever range is
            /// active when it is read.
            /// </summary>
            private IRange CommandRange => ActiveValidator.Range;
        }

        /// <summary>
        /// Reads and writes the text frame of the validator's current shape range.
        /// </summary>
        internal class ShapesProperty : WindowsAlignmentProperty
        {
            internal ShapesProperty(WindowsPropertyPage propertyPage)
                : base(propertyPage)
            {
            }

            internal override bool IsAlignmentEnabled => true;

            internal override bool ValueIsAutoSize => CommandShapes.TextFrame.AutoSize;

            internal override bool AutoSizeIsDefined => CommandShapes.TextFrame.AutoSizeDefined;

            /// <summary>
            /// Auto-size is offered only when the shape data validates and the range's ShapeType is
            /// Comment; a text box, for example, gets false.
            /// </summary>
            internal override bool CanAutoSize => ShapesAreValid && CommandShapes.ShapeType == ShapeType.Comment;

            /// <summary>
            /// The Text bit must be present in ShapeSelection; any other bits in the flags do not
            /// affect the result.
            /// </summary>
            internal override bool HasValue =>
                ShapesAreValid && (ActiveValidator.ShapeSelection & ShapeSelectionFlags.Text) != 0;

            internal override bool IsEnabled => ActiveValidator.CanEditShapes();

            internal override HAlign HorizontalAlignment => CommandShapes.TextFrame.HorizontalAlignment;

            internal override bool HorizontalAlignmentIsDefined => CommandShapes.TextFrame.HorizontalAlignmentDefined;

            /// <summary>
            /// TextOrientationConverter.ToDegrees turns the text frame's orientation into a degree
            /// value before it is returned.
            /// </summary>
            internal override int Orientation => TextOrientationConverter.ToDegrees(CommandShapes.TextFrame.Orientation);

            internal override bool OrientationIsDefined => CommandShapes.TextFrame.OrientationDefined;

            /// <summary>
            /// True only for a valid shape range whose type is Comment or TextBox;
            /// CanChangeOrientationDegrees is not overridden and stays false for shapes.
            /// </summary>
            internal override bool CanChangeOrientation
            {
                get
                {
                    if (ShapesAreValid)
                    {
                        ShapeType shapeType = CommandShapes.ShapeType;
                        if (shapeType == ShapeType.Comment || shapeType == ShapeType.TextBox)
                            return true;
                    }
                    return false;
                }
            }

            internal override VAlign VerticalAlignment => CommandShapes.TextFrame.VerticalAlignment;

            internal override bool VerticalAlignmentIsDefined => CommandShapes.TextFrame.VerticalAlignmentDefined;

            internal override void CreateCommand(out Command command, out WindowsPropertyParams properties)
            {
                var cmd = new ShapeCommands.FormatAlignmentCommand(CommandShapes);
                command = cmd;
                properties = cmd.CommandProperties;
            }

            private bool ShapesAreValid => ActiveValidator.ValidateShapeData();

            private IShapeRange CommandShapes => ActiveValidator.ShapeRange;
        }
    }

    /// <summary>
    /// Each setter stores its value and sets the matching bit in _fieldsSet, so a field left at its
    /// default can be told apart from one explicitly given that same value.
    /// </summary>
    internal class WindowsPropertyParams
    {
        [Flags]
        internal enum Fields
        {
            None = 0,
            HorizontalAlignment = 1,
            VerticalAlignment = 2,
            WrapText = 4,
            MergeCells = 8,
            Orientation = 16,
            AutoSize = 32,
            /// <summary>
            /// All sets the six defined bits plus unused higher bits up to 0xffff.
            /// </summary>
            All = 0xffff
        }
        private HAlign _horizontalAlignment;
        private VAlign _verticalAlignment;
        private bool _wrapText;
        private bool _mergeCells;
        private bool _autoSize;
        private int _orientation;
        /// <summary>
        /// Starts at None, so a fresh object reports every field unset; no member here clears a bit
        /// once set.
        /// </summary>
        private Fields _fieldsSet = Fields.None;

        internal WindowsPropertyParams()
        {
        }

        /// <summary>
        /// Returns false if SetAutoSize was never called, so AutoSizeIsSet should be checked before
        /// trusting the result; the other getters behave the same way.
        /// </summary>
        internal bool GetAutoSize()
        {
            return _autoSize;
        }

        internal void SetAutoSize(bool value)
        {
            _autoSize = value;
            _fieldsSet |= Fields.AutoSize;
        }

        internal bool AutoSizeIsSet => ((_fieldsSet & Fields.AutoSize) != 0);

        /// <summary>
        /// Fixed text, the same for cells, shapes and charts.
        /// </summary>
        internal string CommandName => "Format Alignment";

        internal HAlign GetHorizontalAlignment()
        {
            return _horizontalAlignment;
        }

        internal void SetHorizontalAlignment(HAlign value)
        {
            _horizontalAlignment = value;
            _fieldsSet |= Fields.HorizontalAlignment;
        }

        internal bool HorizontalAlignmentIsSet => ((_fieldsSet & Fields.HorizontalAlignment) != 0);

        internal VAlign GetVerticalAlignment()
        {
            return _verticalAlignment;
        }

        internal void SetVerticalAlignment(VAlign value)
        {
            _verticalAlignment = value;
            _fieldsSet |= Fields.VerticalAlignment;
        }

        internal bool VerticalAlignmentIsSet => ((_fieldsSet & Fields.VerticalAlignment) != 0);

        internal bool GetMergeCells()
        {
            return _mergeCells;
        }

        internal void SetMergeCells(bool value)
        {
            _mergeCells = value;
            _fieldsSet |= Fields.MergeCells;
        }

        internal bool MergeCellsIsSet => ((_fieldsSet & Fields.MergeCells) != 0);

        internal int GetOrientation()
        {
            return _orientation;
        }

        /// <summary>
        /// The value is stored as given, with no range check or conversion.
        /// </summary>
        internal void SetOrientation(int value)
        {
            _orientation = value;
            _fieldsSet |= Fields.Orientation;
        }

        internal bool OrientationIsSet => ((_fieldsSet & Fields.Orientation) != 0);

        internal bool GetWrapText()
        {
            return _wrapText;
        }

        internal void SetWrapText(bool value)
        {
            _wrapText = value;
            _fieldsSet |= Fields.WrapText;
        }

        internal bool WrapTextIsSet => ((_fieldsSet & Fields.WrapText) != 0);
    }
}

/// <summary>
/// Abstract, and used here only as an enclosing scope for the nested border property and parameter
/// types.
/// </summary>
internal abstract class WindowsBorderProperties
{
    protected WindowsBorderProperties()
    {
    }

    /// <summary>
    /// Row and column application default to false; only the cells subclass overrides them.
    /// </summary>
    internal abstract class WindowsBorderProperty
    {
        private readonly WindowsPropertyPage _propertyPage;

        internal WindowsBorderProperty(WindowsPropertyPage propertyPage)
        {
            _propertyPage = propertyPage;
        }

        internal CommandManager CommandManager => PropertyPage.CommandManager;

        internal WindowsPropertyPage PropertyPage => _propertyPage;

        internal IValidator ActiveValidator => CommandManager.ActiveValidator;

        /// <summary>
        /// The active workbook's colors, again reached through the validator on each read.
        /// </summary>
        internal IColors ActiveWorkbookColors => ActiveValidator.Colors;

        internal virtual bool CanApplyToRow => false;

        internal virtual bool CanApplyToColumn => false;

        internal abstract bool HasValue { get; }

        internal abstract IBorders Borders { get; }

        internal abstract bool IsUIEnabled { get; }

        internal abstract void CreateCommand(out Command command, out WindowsBordersParams properties);

        /// <summary>
        /// Edits the borders of one stored conditional format rather than those of the cells.
        /// </summary>
        internal class FormatConditionProperty : WindowsBorderProperty
        {
            private readonly IFormatCondition _formatCondition;

            internal FormatConditionProperty(WindowsPropertyPage propertyPage, IFormatCondition formatCondtion)
                : base(propertyPage)
            {
                _formatCondition = formatCondtion;
            }

            internal override IBorders Borders => _formatCondition.Borders;

            /// <summary>
            /// Only checks that a format condition was supplied; the active range plays no part.
            /// </summary>
            internal override bool HasValue => (_formatCondition != null);

            internal override bool IsUIEnabled => ActiveValidator.ValidateData();

            internal override void CreateCommand(out Command command, out WindowsBordersParams properties)
            {
                // The command receives both the active range and the stored condition.
                var cmd = new RangeCommands.FormatFormatConditionBordersCommand(CommandRange, _formatCondition);
                command = cmd;
                properties = cmd.CommandProperties;
            }

            private IRange CommandRange => ActiveValidator.Range;
        }

        /// <summary>
        /// Edits the borders of the validator's current range.
        /// </summary>
        internal class CellsProperty : WindowsBorderProperty
        {
            internal CellsProperty(WindowsPropertyPage propertyPage)
                : base(propertyPage)
            {
            }

            /// <summary>
            /// Needs valid range data and more than one row; for A1:A3, RowCount is 3 and
            /// ColumnCount is 1, so rows can be chosen and columns cannot.
            /// </summary>
            internal override bool CanApplyToRow => RangeDataIsValid && CommandRange.RowCount > 1;

            internal override bool CanApplyToColumn => RangeDataIsValid && CommandRange.ColumnCount > 1;

            internal override IBorders Borders => CommandRange.Borders;

            internal override bool HasValue => RangeDataIsValid;

            internal override bool IsUIEnabled => ActiveValidator.ValidateData();

            internal override void CreateCommand(out Command command, out WindowsBordersParams properties)
            {
                var cmd = new RangeCommands.FormatBordersCommand(CommandRange);
                command = cmd;
                properties = cmd.CommandProperties;
            }

            private bool RangeDataIsValid => ActiveValidator.ValidateRangeData();

            private IRange CommandRange => ActiveValidator.Range;
        }
    }

    /// <summary>
    /// Color, line style and weight are tracked in _fieldsSet, but the edge selection is not;
    /// _edges starts at zero, so SetBordersProperties changes nothing until SetEdges supplies
    /// flags.
    /// </summary>
    internal class WindowsBordersParams
    {
        [Flags]
        internal enum Fields
        {
            None = 0,
            Color = 1,
            LineStyle = 2,
            Weight = 4,
            /// <summary>
            /// All sets the three defined bits plus unused bits up to 255.
            /// </summary>
            All = 255
        }

        private IColor _color;
        private LineStyle _lineStyle;
        private BorderWeight _weight;
        private BorderEdgeFlags _edges;
        private Fields _fieldsSet = Fields.None;

        internal string CommandName
            => "Format Borders";

        /// <summary>
        /// Visits the selected edges in fixed order: top, right, left, bottom, inside horizontal,
        /// inside vertical. With Top and Bottom set, only EdgeTop and EdgeBottom are written.
        /// </summary>
        internal void SetBordersProperties(IBorders borders)
        {
            if ((_edges & BorderEdgeFlags.Top) != 0)
                SetBorderProperties(borders[BordersIndex.EdgeTop]);
            if ((_edges & BorderEdgeFlags.Right) != 0)
                SetBorderProperties(borders[BordersIndex.EdgeRight]);
            if ((_edges & BorderEdgeFlags.Left) != 0)
                SetBorderProperties(borders[BordersIndex.EdgeLeft]);
            if ((_edges & BorderEdgeFlags.Bottom) != 0)
                SetBorderProperties(borders[BordersIndex.EdgeBottom]);
            if ((_edges & BorderEdgeFlags.InsideHorizontal) != 0)
                SetBorderProperties(borders[BordersIndex.InsideHorizontal]);
            if ((_edges & BorderEdgeFlags.InsideVertical) != 0)
                SetBorderProperties(borders[BordersIndex.InsideVertical]);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any IBorder that is not an AbstractBorder.
        /// </summary>
        internal void SetBorderProperties(IBorder border)
            => SetBorderProperties((AbstractBorder)border);

        /// <summary>
        /// Line style is applied first; when it is None the method returns at once, so a weight or
        /// color also set is not written to a removed border.
        /// </summary>
        internal void SetBorderProperties(AbstractBorder border)
        {
            if (LineStyleIsSet)
            {
                border.LineStyle = _lineStyle;

                if (_lineStyle == LineStyle.None)
                    return;
            }

            if (WeightIsSet)
                border.Weight = _weight;

            // Color goes through SetBorderColor with the stored IColor and is written only if
            // SetColor was called.
            if (ColorIsSet)
                border.SetBorderColor(_color);
        }

        internal void SetColor(IColor value)
        {
            _color = value;
            _fieldsSet |= Fields.Color;
        }

        internal void SetLineStyle(LineStyle value)
        {
            _lineStyle = value;
            _fieldsSet |= Fields.LineStyle;
        }

        internal void SetWeight(BorderWeight value)
        {
            _weight = value;
            _fieldsSet |= Fields.Weight;
        }

        internal BorderEdgeFlags GetEdges()
        {
            return _edges;
        }

        /// <summary>
        /// Replaces the whole edge set rather than adding to it, and leaves _fieldsSet untouched.
        /// </summary>
        internal void SetEdges(BorderEdgeFlags value)
        {
            _edges = value;
        }

        private bool ColorIsSet => ((_fieldsSet & Fields.Color) != 0);

        private bool LineStyleIsSet => ((_fieldsSet & Fields.LineStyle) != 0);

        private bool WeightIsSet => ((_fieldsSet & Fields.Weight) != 0);
    }
}

/// <summary>
/// Abstract, and used here only as an enclosing scope for the nested chart-type property types.
/// </summary>
internal abstract class WindowsChartTypeProperties
{
    protected WindowsChartTypeProperties()
    {
    }

    /// <summary>
    /// Unlike the alignment and border properties, the command takes the new chart type directly
    /// and is returned rather than paired with a params object.
    /// </summary>
    internal abstract class WindowsChartTypeProperty
    {
        private readonly WindowsPropertyPage _propertyPage;

        internal WindowsChartTypeProperty(WindowsPropertyPage propertyPage)
        {
            _propertyPage = propertyPage;
        }

        internal IValidator ActiveValidator => CommandManager.ActiveValidator;

        internal CommandManager CommandManager => PropertyPage.CommandManager;

        internal WindowsPropertyPage PropertyPage => _propertyPage;

        internal abstract SpreadsheetGear.Charts.ChartType ChartType { get; }

        internal abstract string CommandName { get; }

        internal abstract Command CreateCommand(SpreadsheetGear.Charts.ChartType chartType);

        internal class Chart : WindowsChartTypeProperty
        {
            internal Chart(WindowsPropertyPage propertyPage)
                : base(propertyPage)
            {
            }

            /// <summary>
            /// Falls back to Combination when the active chart's data fails validation, so a caller
            /// always receives some chart type.
            /// </summary>
            internal override SpreadsheetGear.Charts.ChartType ChartType
            {
                get
                {
                    if (CommandChartDataIsValid)
                        return CommandChart.ChartType;
                    return SpreadsheetGear.Charts.ChartType.Combination;
                }
            }

            internal override string CommandName
                => "Chart type";

            /// <summary>
            /// Uses the active chart without running ValidateChartData first.
            /// </summary>
            internal override Command CreateCommand(SpreadsheetGear.Charts.ChartType chartType)
                => new ChartCommands.FormatChartTypeCommand(CommandChart, chartType);

            private SpreadsheetGear.Charts.IChart CommandChart => ActiveValidator.Chart;

            private bool CommandChartDataIsValid => ActiveValidator.ValidateChartData();
        }

        /// <summary>
        /// Changes the chart type of one series only, working from the stored series instead of the
        /// active validator.
        /// </summary>
        internal class SeriesChart : WindowsChartTypeProperty
        {
            private readonly SpreadsheetGear.Charts.ISeries _series;

            internal SeriesChart(WindowsPropertyPage propertyPage, SpreadsheetGear.Charts.ISeries series)
                : base(propertyPage)
            {
                _series = series;
            }

            internal override SpreadsheetGear.Charts.ChartType ChartType => _series.ChartType;

            internal override string CommandName => "Series chart type";

            internal override Command CreateCommand(SpreadsheetGear.Charts.ChartType chartType)
            {
                // The command is built for the whole chart, then AddSeries narrows it to the
                // stored series.
                var cmd = new ChartCommands.FormatChartTypeCommand(CommandChart, chartType);
                cmd.AddSeries(_series);
                return cmd;
            }

            /// <summary>
            /// The chart is found from the series itself: the series is cast to ChartSeries, then
            /// its ChartGroup, then that group's Chart.
            /// </summary>
            private SpreadsheetGear.Charts.IChart CommandChart => CommandChartGroup.Chart;

            private SpreadsheetGear.Charts.IChartGroup CommandChartGroup => CommandSeriesChartGroup;

            private ChartGroup CommandSeriesChartGroup => CommandSeries.ChartGroup;

            /// <summary>
            /// Throws InvalidCastException if the stored ISeries is not a ChartSeries.
            /// </summary>
            private ChartSeries CommandSeries => (ChartSeries)_series;
        }
    }
}
