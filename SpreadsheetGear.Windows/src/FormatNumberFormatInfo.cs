/*
 * Describes the places whose number format can be edited, which are a chart element, a conditional
 * format and the selected cell range, and records the edit to make. Each NumberFormatTarget gets
 * visibility and enablement from the active CommandValidator, reports the current format code and
 * creates a command paired with the FormatNumberFormatInfo it exposes. The validator, chart and
 * range are re-read through the command manager on every access, so a target keeps only its
 * provider and its element or condition. FormatNumberFormatInfo stores a format code and a
 * link-to-source value, with bits recording which of the two were set.
 */
using System;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Commands;

internal abstract class NumberFormatCommands
{
	internal abstract class NumberFormatTarget
	{
		#region Instance Fields

		readonly CommandManagerSource _commandManagerProvider;

		#endregion

		#region Constructor

		internal NumberFormatTarget(CommandManagerSource commandManagerProvider)
		{
			_commandManagerProvider = commandManagerProvider;
		}

		#endregion

		#region Instance Properties

		/// <summary>
		/// Re-read on each access, so a target follows whatever validator is active when it is
		/// queried.
		/// </summary>
		internal CommandValidator Validator =>
			CommandManager.ActiveValidator;

		internal CommandManager CommandManager =>
			CommandManagerProvider.CommandManager;

		internal virtual bool IsChart => false;

		internal CommandManagerSource CommandManagerProvider => _commandManagerProvider;

		internal abstract bool IsVisible { get; }

		internal abstract bool IsEnabled { get; }

		#endregion

		#region Instance Methods

		internal abstract void CreateCommand(out Command command, out FormatNumberFormatInfo numberFormatInfo);

		internal abstract void GetCurrentFormat(out string formatCode, out bool linkToSource, out bool formatCodeDefined);

		#endregion

		#region Type ChartNumberFormatTarget

		internal class ChartNumberFormatTarget : NumberFormatTarget
		{
			readonly ChartElementPath _element;

			internal ChartNumberFormatTarget(CommandManagerSource commandManagerProvider, ChartElementPath element)
				: base(commandManagerProvider)
			{
				_element = element;
			}

			internal ChartNumberFormatTarget(CommandManagerSource commandManagerProvider, ChartElementKind elementKind)
				: this(commandManagerProvider, ChartElementPath.FromKind(elementKind))
			{
			}

			/// <summary>
			/// Visible only when the element reports a non-null format code; with no active chart
			/// the code is null, so the target is hidden.
			/// </summary>
			internal override bool IsVisible =>
				HasFormat;

			/// <summary>
			/// Requires both the validator's permission and a visible target, unlike the cell
			/// targets, which check permission only.
			/// </summary>
			internal override bool IsEnabled =>
				Validator.CanFormatChartNumber && IsVisible;

			internal override bool IsChart => true;

			/// <summary>
			/// Chart comes from the currently active chart at the moment the command is built.
			/// </summary>
			internal override void CreateCommand(out Command command, out FormatNumberFormatInfo numberFormatInfo)
			{
				var c = new ChartCommands.FormatNumber(Chart, _element);
				command = c;
				numberFormatInfo = c.NumberFormatInfo;
			}

			/// <summary>
			/// With no active chart, all three outputs are cleared: a null code and two false
			/// flags.
			/// </summary>
			internal override void GetCurrentFormat(out string formatCode, out bool linkToSource, out bool formatCodeDefined)
			{
				if (HasChart)
				{
					_element.GetNumberFormat(Chart, out formatCode, out linkToSource, out formatCodeDefined);
					return;
				}
				formatCode = null;
				linkToSource = false;
				formatCodeDefined = false;
			}

			IChart Chart => Validator.ActiveChart;

			bool HasChart => Validator.HasActiveChart;

			bool HasFormat
			{
				get
				{
					// Only the format code matters here; the other two outputs are discarded.
					GetCurrentFormat(out string formatCode, out _, out _);
					return formatCode != null;
				}
			}
		}

		#endregion

		#region Type ConditionNumberFormatTarget

		internal class ConditionNumberFormatTarget : NumberFormatTarget
		{
			readonly IFormatCondition _condition;

			internal ConditionNumberFormatTarget(CommandManagerSource commandManagerProvider, IFormatCondition condition)
				: base(commandManagerProvider)
			{
				_condition = condition;
			}

			/// <summary>
			/// Visible exactly when a condition was given; GetCurrentFormat reads _condition
			/// directly, so it needs a non-null condition.
			/// </summary>
			internal override bool IsVisible =>
				_condition != null;

			internal override bool IsEnabled =>
				Validator.CanFormatCells;

			internal override void CreateCommand(out Command command, out FormatNumberFormatInfo numberFormatInfo)
			{
				var c = new CellCommands.FormatConditionNumber(Range, _condition);
				command = c;
				numberFormatInfo = c.NumberFormatInfo;
			}

			internal override void GetCurrentFormat(out string formatCode, out bool linkToSource, out bool formatCodeDefined)
			{
				formatCode = _condition.NumberFormat;
				linkToSource = false;
				// A condition never links to source, and it counts as defined exactly when its
				// code is non-null.
				formatCodeDefined = formatCode != null;
			}

			IRange Range => Validator.Range;
		}

		#endregion

		#region Type RangeNumberFormatTarget

		internal class RangeNumberFormatTarget : NumberFormatTarget
		{
			internal RangeNumberFormatTarget(CommandManagerSource commandManagerProvider)
				: base(commandManagerProvider)
			{
			}

			internal override bool IsVisible =>
				Validator.HasRange;

			internal override bool IsEnabled =>
				Validator.CanFormatCells;

			internal override void CreateCommand(out Command command, out FormatNumberFormatInfo numberFormatInfo)
			{
				var c = new CellCommands.FormatNumber(Range);
				command = c;
				numberFormatInfo = c.NumberFormatInfo;
			}

			/// <summary>
			/// NumberFormatDefined comes from the range itself rather than from whether the code is
			/// null.
			/// </summary>
			internal override void GetCurrentFormat(out string formatCode, out bool linkToSource, out bool formatCodeDefined)
			{
				formatCode = Range.NumberFormat;
				linkToSource = false;
				formatCodeDefined = Range.NumberFormatDefined;
			}

			IRange Range => Validator.Range;
		}

		#endregion
	}

	internal class FormatNumberFormatInfo
	{
		string _formatCode;
		bool _linkToSource;
		Options _options;
		
		internal FormatNumberFormatInfo()
		{
			_options = Options.None;
		}
		
		#region Instance Properties
		
		internal string Name =>
			"Format Number Format";

		/// <summary>
		/// A null or empty value is stored as "General", so setting "" stores "General" and still
		/// marks FormatCode as set.
		/// </summary>
		internal string FormatCode
		{
			get => _formatCode;
			set
			{
				if (value == null || value.Length == 0)
					value = "General";
				_formatCode = value;
				_options |= Options.FormatCode;
			}
		}

		/// <summary>
		/// The flag is set even when the value is false, so an explicit false can be told apart
		/// from a value that was never set.
		/// </summary>
		internal bool LinkToSource
		{
			get => _linkToSource;
			set
			{
				_linkToSource = value;
				_options |= Options.LinkToSource;
			}
		}

		internal bool HasFormatCode =>
			(_options & Options.FormatCode) != 0;

		internal bool HasLinkToSource =>
			(_options & Options.LinkToSource) != 0;

		#endregion
		
		/// <summary>
		/// Values are distinct bits, so both options can be combined in _options with |.
		/// </summary>
		internal enum Options
		{
			None = 0,
			FormatCode = 1,
			LinkToSource = 2
		}
	}
}
