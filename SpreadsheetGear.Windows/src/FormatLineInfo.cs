/*
 * Holds a pending line-format change and writes it onto an ILineFormat. _outerMode picks what
 * Apply does: Invisible hides the line, Modified shows it and copies only the values whose bit is
 * set in _lineOptions, and Unchanged or Automatic write nothing. SetLine supplies the mode, the
 * flag set and the basic values, and SetArrowheads stores arrowhead values without touching mode
 * or flags. Arrowhead values therefore reach the format only when the flags passed to SetLine
 * include the arrowhead bits. SetAutomatic and SetInvisible clear the flags.
 */
using SpreadsheetGear.Shapes;


internal abstract partial class LineFormatCommands
{
    /// <summary>
    /// A new instance is in Unchanged mode, so Apply does nothing until one of the Set methods
    /// runs.
    /// </summary>
    internal class FormatLineInfo
    {
        #region Instance Fields

        /// <summary>
        /// Selects the branch Apply takes; only SetLine sets it to Modified.
        /// </summary>
        LineOuterMode _outerMode;
        /// <summary>
        /// Bit flags naming which stored values Apply writes in Modified mode; values whose bit is
        /// clear are left alone on the target.
        /// </summary>
        ShapeCommandLineOptions _lineOptions;
        ColorValue _foreColor;
        LineDashStyle _dashStyle;
        double _transparency;
        double _weight;
        /// <summary>
        /// The begin and end arrowhead fields are written only by SetArrowheads, and SetLine never
        /// resets them.
        /// </summary>
        ArrowheadStyle _beginArrowheadStyle;
        ArrowheadWidth _beginArrowheadWidth;
        ArrowheadLength _beginArrowheadLength;
        ArrowheadStyle _endArrowheadStyle;
        ArrowheadWidth _endArrowheadWidth;
        ArrowheadLength _endArrowheadLength;

        #endregion

        #region Constructor
        
        internal FormatLineInfo()
        {
            _outerMode = LineOuterMode.Unchanged;
            _lineOptions = ShapeCommandLineOptions.None;
        }
        
        #endregion
        
        #region Instance Properties
        
        internal string Name =>
            "Format Line";

        /// <summary>
        /// Apply writes nothing in Automatic mode; this property is the only way the mode is
        /// exposed.
        /// </summary>
        internal bool IsAutomatic =>
            _outerMode == LineOuterMode.Automatic;

        internal void Apply(ILineFormat format)
        {
            // Unchanged and Automatic match no case, so the format is left exactly as it was.
            switch (_outerMode)
            {
                case LineOuterMode.Invisible:
                    format.Visible = false;
                    break;
                case LineOuterMode.Modified:
                    // Visible is forced true before any value is copied, so a hidden line is shown
                    // even when no flag is set.
                    format.Visible = true;
                    if (HasForeColor)
                        ((ColorFormat)format.ForeColor).SetColor(_foreColor);
                    if (HasDashStyle)
                        format.DashStyle = _dashStyle;
                    if (HasTransparency)
                        format.Transparency = _transparency;
                    if (HasWeight)
                        format.Weight = _weight;
                    if (HasBeginArrowheadStyle)
                        format.BeginArrowheadStyle = _beginArrowheadStyle;
                    // One flag covers both length and width, because SetArrowheads derives both
                    // from a single ArrowheadSize.
                    if (HasBeginArrowheadLength)
                    {
                        format.BeginArrowheadLength = _beginArrowheadLength;
                        format.BeginArrowheadWidth = _beginArrowheadWidth;
                    }
                    if (HasEndArrowheadStyle)
                        format.EndArrowheadStyle = _endArrowheadStyle;
                    if (HasEndArrowheadLength)
                    {
                        format.EndArrowheadLength = _endArrowheadLength;
                        format.EndArrowheadWidth = _endArrowheadWidth;
                    }
                    break;
            }
        }

        #endregion
        
        #region Instance Methods

        internal void SetAutomatic()
        {
            _outerMode = LineOuterMode.Automatic;
            // Clearing the flags drops the choices made by an earlier SetLine; a later SetLine
            // supplies a fresh set.
            _lineOptions = ShapeCommandLineOptions.None;
        }

        internal void SetInvisible()
        {
            _outerMode = LineOuterMode.Invisible;
            _lineOptions = ShapeCommandLineOptions.None;
        }

        /// <summary>
        /// Replaces the whole flag set; arrowhead bits in lineOptions refer to values already
        /// stored by SetArrowheads, which this method leaves untouched.
        /// </summary>
        internal void SetLine(ShapeCommandLineOptions lineOptions, ColorValue foreColor, LineDashStyle dashStyle, double transparency, double weight)
        {
            _outerMode = LineOuterMode.Modified;
            _lineOptions = lineOptions;
            _foreColor = foreColor;
            _dashStyle = dashStyle;
            _transparency = transparency;
            _weight = weight;
        }

        /// <summary>
        /// Splits each combined size into width and length, for example WideShort into Wide and
        /// Short; mode and flags are not changed.
        /// </summary>
        internal void SetArrowheads(ArrowheadStyle beginArrowheadStyle, ArrowheadSize beginArrowheadLength, ArrowheadStyle endArrowheadStyle, ArrowheadSize endArrowheadLength)
        {
            ArrowheadWidth beginArrowWidth, endArrowWidth;
            ArrowheadLength beginArrowLength, endArrowLength;
            GetArrowheadDimensions(beginArrowheadLength, out beginArrowWidth, out beginArrowLength);
            _beginArrowheadStyle = beginArrowheadStyle;
            _beginArrowheadWidth = beginArrowWidth;
            _beginArrowheadLength = beginArrowLength;
            GetArrowheadDimensions(endArrowheadLength, out endArrowWidth, out endArrowLength);
            _endArrowheadStyle = endArrowheadStyle;
            _endArrowheadWidth = endArrowWidth;
            _endArrowheadLength = endArrowLength;
        }

        /// <summary>
        /// Maps one combined size to its width and length; MediumMedium and any value not listed
        /// fall to the default branch and give Medium and Medium.
        /// </summary>
        internal static void GetArrowheadDimensions(ArrowheadSize arrowheadSize, out ArrowheadWidth arrowheadWidth, out ArrowheadLength arrowheadLength)
        {
            switch (arrowheadSize)
            {
                case ArrowheadSize.NarrowShort:
                    arrowheadWidth = ArrowheadWidth.Narrow;
                    arrowheadLength = ArrowheadLength.Short;
                    break;
                case ArrowheadSize.NarrowMedium:
                    arrowheadWidth = ArrowheadWidth.Narrow;
                    arrowheadLength = ArrowheadLength.Medium;
                    break;
                case ArrowheadSize.NarrowLong:
                    arrowheadWidth = ArrowheadWidth.Narrow;
                    arrowheadLength = ArrowheadLength.Long;
                    break;
                case ArrowheadSize.MediumShort:
                    arrowheadWidth = ArrowheadWidth.Medium;
                    arrowheadLength = ArrowheadLength.Short;
                    break;
                // The default branch sits mid-switch, but C# does not match cases in textual
                // order, so its position changes nothing.
                default:
                    arrowheadWidth = ArrowheadWidth.Medium;
                    arrowheadLength = ArrowheadLength.Medium;
                    break;
                case ArrowheadSize.MediumLong:
                    arrowheadWidth = ArrowheadWidth.Medium;
                    arrowheadLength = ArrowheadLength.Long;
                    break;
                case ArrowheadSize.WideShort:
                    arrowheadWidth = ArrowheadWidth.Wide;
                    arrowheadLength = ArrowheadLength.Short;
                    break;
                case ArrowheadSize.WideMedium:
                    arrowheadWidth = ArrowheadWidth.Wide;
                    arrowheadLength = ArrowheadLength.Medium;
                    break;
                case ArrowheadSize.WideLong:
                    arrowheadWidth = ArrowheadWidth.Wide;
                    arrowheadLength = ArrowheadLength.Long;
                    break;
            }
        }

        /// <summary>
        /// Each Has* property tests one bit of _lineOptions; several can be true at once.
        /// </summary>
        bool HasForeColor =>
            (_lineOptions & ShapeCommandLineOptions.ForeColor) != 0;

        bool HasDashStyle =>
            (_lineOptions & ShapeCommandLineOptions.DashStyle) != 0;

        bool HasTransparency =>
            (_lineOptions & ShapeCommandLineOptions.Transparency) != 0;

        bool HasWeight =>
            (_lineOptions & ShapeCommandLineOptions.Weight) != 0;

        bool HasBeginArrowheadStyle =>
            (_lineOptions & ShapeCommandLineOptions.BeginArrowheadStyle) != 0;

        bool HasBeginArrowheadLength =>
            (_lineOptions & ShapeCommandLineOptions.BeginArrowheadLength) != 0;

        bool HasEndArrowheadStyle =>
            (_lineOptions & ShapeCommandLineOptions.EndArrowheadStyle) != 0;

        bool HasEndArrowheadLength =>
            (_lineOptions & ShapeCommandLineOptions.EndArrowheadLength) != 0;

        #endregion
    }
}
