/*
 * Describes the places whose line format can be edited: a chart element or the selected shapes.
 * Each LineFormatTarget gets visibility and enablement from the active CommandValidator and
 * creates a command paired with the FormatLineInfo it exposes. GetCurrentFormat reports the
 * current ILineFormat together with a width multiplier, an automatic flag, a defined flag and a
 * picture flag. Chart targets take these from the element's chart format, with separate handling
 * for series, while shape targets use fixed values. The validator, chart and shape selection are
 * re-read through the command manager on each access.
 */
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;

internal abstract partial class LineFormatCommands
{
    internal abstract class LineFormatTarget
    {
        #region Instance Fields

        readonly CommandManagerSource _commandManagerProvider;

        #endregion

        #region Constructor

        internal LineFormatTarget(CommandManagerSource commandManagerProvider)
        {
            _commandManagerProvider = commandManagerProvider;
        }

        #endregion

        #region Instance Properties

        internal CommandManagerSource CommandManagerProvider => _commandManagerProvider;

        /// <summary>
        /// Re-read from the provider on each access, so no command manager is held by the target.
        /// </summary>
        internal CommandManager _commandManager =>
            CommandManagerProvider.CommandManager;

        internal CommandValidator Validator =>
            _commandManager.ActiveValidator;

        internal virtual bool IsChart => false;

        internal abstract bool IsVisible { get; }

        internal abstract bool IsEnabled { get; }

        #endregion

        #region Instance Methods

        internal abstract void CreateCommand(out Command command, out FormatLineInfo lineOptions);

        internal abstract void GetCurrentFormat(out ILineFormat currentFormat, out double widthMultiplier, out bool isAutomatic, out bool currentVisibleDefined, out bool usePicture);

        #endregion

        #region Type ChartLineFormatTarget

        internal class ChartLineFormatTarget : LineFormatTarget
        {
            #region Instance Fields

            readonly ChartElementPath _element;

            #endregion

            #region Constructor

            internal ChartLineFormatTarget(CommandManagerSource commandManagerProvider, ChartElementPath element)
                : base(commandManagerProvider)
            {
                _element = element;
            }

            internal ChartLineFormatTarget(CommandManagerSource commandManagerProvider, ChartElementKind elementKind)
                : this(commandManagerProvider, ChartElementPath.FromKind(elementKind))
            {
            }

            #endregion

            #region Instance Properties

            internal override bool IsChart => true;

            /// <summary>
            /// Visible only while the element resolves to a non-null chart format on the active
            /// chart.
            /// </summary>
            internal override bool IsVisible =>
                HasFormat;

            /// <summary>
            /// Requires both permission and visibility; the shape target checks permission only.
            /// </summary>
            internal override bool IsEnabled =>
                Validator.CanFormatChartLine && IsVisible;

            #endregion

            #region Instance Methods

            internal override void CreateCommand(out Command command, out FormatLineInfo lineOptions)
            {
                // Format is null when no chart is active, so this is meant to run only while
                // IsVisible holds.
                var c = new ChartCommands.FormatLine(Chart, Format);
                command = c;
                lineOptions = c.LineInfo;
            }

            internal override void GetCurrentFormat(out ILineFormat currentFormat, out double widthMultiplier, out bool isAutomatic, out bool currentVisibleDefined, out bool usePicture)
            {
                // Format is resolved once here and reused, so all outputs come from the same chart
                // format object.
                var chartFormat = Format;
                currentFormat = chartFormat.Line;
                bool visibleDefinedIsTrue;
                // Series formats answer through series-specific methods; every other format must
                // be a ChartFormat, or the cast throws InvalidCastException.
                if (chartFormat is ChartFormat.SeriesFormat scf)
                {
                    widthMultiplier = scf.GetSeriesLineWidthMultiplier();
                    isAutomatic = scf.IsSeriesLineAutomatic();
                    visibleDefinedIsTrue = scf.IsSeriesLineDefined();
                }
                else
                {
                    var cf = (ChartFormat)chartFormat;
                    widthMultiplier = cf.GetLineWidthMultiplier();
                    isAutomatic = cf.IsLineAutomatic();
                    // Non-series formats do not limit the defined flag, so the result is just the
                    // line's own VisibleDefined.
                    visibleDefinedIsTrue = true;
                }
                usePicture = false;
                // Both conditions must hold; a series whose line is not defined reports false even
                // when its line format says it is defined.
                currentVisibleDefined = visibleDefinedIsTrue && currentFormat.VisibleDefined;
            }

            /// <summary>
            /// Resolved afresh on each access, so HasFormat, CreateCommand and GetCurrentFormat
            /// each walk the element path again.
            /// </summary>
            IChartFormat Format =>
                HasChart ? _element.GetFormat(Chart) : null;

            IChart Chart => Validator.ActiveChart;

            bool HasFormat => Format != null;

            bool HasChart => Validator.HasActiveChart;

            #endregion
        }

        #endregion

        #region Type ShapeLineFormatTarget

        internal class ShapeLineFormatTarget : LineFormatTarget
        {
            #region Constructor

            internal ShapeLineFormatTarget(CommandManagerSource commandManagerProvider)
                : base(commandManagerProvider)
            {
            }

            #endregion

            #region Instance Properties

            /// <summary>
            /// Needs a shape selection in which the ObjectType.LineDrawing bit is set.
            /// </summary>
            internal override bool IsVisible =>
                Validator.HasShapeSelection && (Validator.SelectedObjectTypes & ObjectType.LineDrawing) != 0;

            internal override bool IsEnabled =>
                Validator.CanFormatShapes;

            #endregion

            #region Instance Methods

            internal override void CreateCommand(out Command command, out FormatLineInfo lineOptions)
            {
                var c = new ShapeCommands.FormatLine(SelectedShapes);
                command = c;
                lineOptions = c.LineInfo;
            }

            internal override void GetCurrentFormat(out ILineFormat currentFormat, out double widthMultiplier, out bool isAutomatic, out bool currentVisibleDefined, out bool usePicture)
            {
                currentFormat = SelectedShapes.Line;
                // Shapes always use a multiplier of 2.0 and are never automatic.
                widthMultiplier = 2.0;
                isAutomatic = false;
                currentVisibleDefined = currentFormat.VisibleDefined;
                // usePicture is true only when the selection's ShapeType equals this one fixed
                // value.
                usePicture = SelectedShapes.ShapeType == (ShapeType)10;
            }

            /// <summary>
            /// Converts the validator's selection on each access, so GetCurrentFormat converts it
            /// twice.
            /// </summary>
            IShapeRange SelectedShapes =>
                ShapeRangeHelper.ToShapeRange(Validator.ShapeSelection);

            #endregion
        }

        #endregion
    }
}
