/*
 * Static helpers for the Windows Forms editing UI. They hold fixed choice lists and label strings,
 * and convert library enums to and from the text shown in combo and list boxes. They also parse
 * and format numbers, booleans and dates against a workbook, draw hover frames, drop buttons and
 * check glyphs with GDI+, and place forms on screen. Most enums follow one pattern: an ordered
 * array, a method that maps a value to its label, a list overload that turns the array into combo
 * items, and a Parse method that searches the same array for an exact label match and otherwise
 * returns a fixed default. Form placement runs in passes: first a rough position on a screen, then
 * the size, then centering over a reference rectangle or clamping into a working area. The static
 * constructor fills the font and gradient lists before any member can be read, and
 * Formatter.InvariantSharedFormatter is the one formatter instance that all number formatting here
 * goes through.
 */
using WorkbookImpl = SpreadsheetGear.Advanced.Ranges.WorkbookImpl;
using Brush = System.Drawing.Brush;
using SpreadsheetGear.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Shapes;

/// <summary>
/// Shared class for any constants or mbrs that are shared by multiple controls
/// or classes.
/// </summary>
internal partial class Shared : _Shared
{
	/// <summary>
	/// Built once in the static constructor from the font families installed when the type is first
	/// used; the readonly list is never refilled, so fonts installed later do not appear.
	/// </summary>
	internal static readonly List<string> FontNames;
	/// <summary>
	/// The order of these entries is a contract: GetFontStyle and SetFontStyle address them by
	/// index, with 0 regular, 1 italic, 2 bold and 3 bold italic, so inserting or reordering
	/// entries breaks both methods.
	/// </summary>
	internal static readonly List<string> FontStyles;
	/// <summary>
	/// Point sizes are stored as strings so the list can go straight to SetList without conversion.
	/// </summary>
	internal static readonly List<string> FontSizes;

	/// <summary>
	/// Runs before any static member of the class is touched, so the gradient arrays and font lists
	/// are always populated when the combo helpers read them.
	/// </summary>
	static Shared()
	{
		// Shapes offer all four gradient kinds but cells only linear and rectangular;
		// ToGradientType searches the shape array, so it can parse labels coming from either
		// combo.
		GradientTypeListShapes = new GradientKind[] { GradientKind.Linear, GradientKind.Radial, GradientKind.Rectangular, GradientKind.Path };
		GradientTypeListCells = new GradientKind[] { GradientKind.Linear, GradientKind.Rectangular };

		FontNames = new List<string>();
		foreach (var family in System.Drawing.FontFamily.Families)
			FontNames.Add(family.Name);

		// SetFontStyle matches these English labels exactly through IndexOf, so any other spelling
		// or casing yields neither bold nor italic.
		FontStyles = new List<string>();
		FontStyles.Add("Regular");
		FontStyles.Add("Italic");
		FontStyles.Add("Bold");
		FontStyles.Add("Bold Italic");

		FontSizes = new List<string>();
		FontSizes.Add("8");
		FontSizes.Add("9");
		FontSizes.Add("10");
		FontSizes.Add("11");
		FontSizes.Add("12");
		FontSizes.Add("14");
		FontSizes.Add("16");
		FontSizes.Add("18");
		FontSizes.Add("20");
		FontSizes.Add("22");
		FontSizes.Add("24");
		FontSizes.Add("26");
		FontSizes.Add("28");
		FontSizes.Add("36");
		FontSizes.Add("48");
		FontSizes.Add("72");
	}

	internal const string MsgExceptionPasswordInvalid = "You have entered an invalid password.";
	internal const string MsgExceptionPasswordInvalidConfirmation = "Confirmation password must be identical to password.";
	internal const string MsgExceptionNoMatchFound = "No match was found.";

	internal const string StatusInfoDefault = "Ready";
	internal const string StatusInfoAlignment = "Select alignment options";
	internal const string StatusInfoBorders = "Select border options";
	internal const string StatusInfoChartAxes = "Select axes options";
	internal const string StatusInfoChartArea = "Select chart area options";
	internal const string StatusInfoChartAreaFormat = "Select fill and line format options";
	internal const string StatusInfoChartAxisCategory = "Select or enter category axis options";
	internal const string StatusInfoChartAxisDate = "Select or enter date axis options";
	internal const string StatusInfoChartAxisTitle = "Select or enter axis title options";
	internal const string StatusInfoChartAxisValue = "Select or enter value axis options";
	internal const string StatusInfoChartData = "Select or enter chart data options";
	internal const string StatusInfoChartLegend = "Select legend options";
	internal const string StatusInfoChartRadarAxisLabels = "Select radar category axis label options";
	internal const string StatusInfoChartSeries = "Select series options";
	internal const string StatusInfoChartSeriesErrorBars = "Select or enter series error bar options";
	internal const string StatusInfoChartSeriesCollection = "Right click Series for available actions";
	internal const string StatusInfoChartSeriesData = "Select or enter series data options";
	internal const string StatusInfoChartTitle = "Select or enter chart title options";
	internal const string StatusInfoChartTrendline = "Select trendline options";
	internal const string StatusInfoChartTrendlines = "Right click Trendlines for available actions";
	internal const string StatusInfoChartType = "Select chart type options";
	internal const string StatusInfoConditionalFormat = "Select or enter conditional format options";
	internal const string StatusInfoConditionalFormats = "Right click Conditional Formats for available actions";
	/// <summary>
	/// The {0} placeholder must be filled in, for example with string.Format, before the text is
	/// shown; otherwise the braces appear literally in the status text.
	/// </summary>
	internal const string StatusInfoCustomProperty = "Set custom document property options, or right click {0} for available actions";
	internal const string StatusInfoCustomProperties = "Right click Custom properties for available actions";
	internal const string StatusInfoDocumentProperties = "Select document properties options";
	internal const string StatusInfoDocumentStatistics = "Select document statistics options";
	internal const string StatusInfoFill = "Select fill options";
	internal const string StatusInfoFont = "Select or enter font options";
	internal const string StatusInfoHyperlink = "Select or enter hyperlink options";
	internal const string StatusInfoInterior = "Select interior options";
	internal const string StatusInfoLine = "Select line options";
	internal const string StatusInfoName = "Set defined name options, or right click {0} for available actions";
	internal const string StatusInfoNames = "Right click Defined Names for available actions";
	internal const string StatusInfoNumberFormat = "Select or enter a number format";
	internal const string StatusInfoOutline = "Select outline options";
	internal const string StatusInfoPageSetup = "Select or enter page setup options";
	internal const string StatusInfoPageSetupImage = "Select picture options, or right click for available actions";
	internal const string StatusInfoProtection = "Select protection options";
	internal const string StatusInfoRange = "Select formatting options";
	internal const string StatusInfoShapeRange = "Select or enter formatting options";
	internal const string StatusInfoShapeRangeAutoShape = "Select auto shape options";
	internal const string StatusInfoShapeRangeControl = "Select or enter control options";
	internal const string StatusInfoValidation = @"Use the Apply or Clear buttons to update validation";
	internal const string StatusInfoWorkbook = "Select workbook options, or right click {0} for available actions";
	internal const string StatusInfoDefaultWorkbookName = "workbook";
	internal const string StatusInfoWorkbookSet = @"Select or enter workbook set options, or right click WorkbookSet for available actions";
	internal const string StatusInfoWorksheet = "Select worksheet options, or right click {0} for available actions";
	internal const string StatusInfoDefaultWorksheetName = "worksheet";
	internal const string StatusInfoChartSheet = "Select chart sheet options";
	internal const string StatusInfoTextBoxEntry = "Use the Enter key to apply the value";
	internal const string StatusInfoNumericUpDownEntry = "Use the spin buttons or Enter key to apply the value";

	internal const string LabelThemeColors = "Theme colors";
	internal const string LabelStandardColors = "Standard colors";
	internal const string LabelChartFills = "Chart fills";
	internal const string LabelChartLines = "Chart lines";
	internal const string LabelMoreColors = "More Colors...";
	internal const string LabelAutomatic = "Automatic";
	internal const string LabelNone = "None";
	internal const string LabelEmptyColor = "Empty Color";
	/// <summary>
	/// Both labels carry a {0} slot for the percentage number, so "Darker {0}%" formatted with 25
	/// reads "Darker 25%".
	/// </summary>
	internal const string LabelDarkerPercent = "Darker {0}%";
	internal const string LabelLighterPercent = "Lighter {0}%";

	/// <summary>
	/// Twelve labels; any code that picks an entry by position relies on this order staying fixed.
	/// </summary>
	internal static readonly string[] ThemeColorNames = { "Background 1", "Text 1", "Background 2", "Text 2", "Accent 1", "Accent 2", "Accent 3", "Accent 4", "Accent 5", "Accent 6", "Hyperlink", "Followed Hyperlink" };

	internal const string LabelEvalVersion = @"Evaluation Version";
	internal const string LabelEvalVersionDesigner = @"SpreadsheetGear Evaluation Version";

	/// <summary>
	/// These keys are compared as plain text, so two constants with the same value act as one key.
	/// </summary>
	internal const string NodeNameAlignment = "Alignment";
	internal const string NodeNameAutoShape = "AutoShape";
	internal const string NodeNameBorders = "Borders";
	internal const string NodeNameBordersEdge = "BordersEdge";
	internal const string NodeNameChart = "Chart";
	internal const string NodeNameChartArea = "ChartArea";
	internal const string NodeNameChartAxes = "Axes";
	internal const string NodeNameChartAxis = "Axis";
	internal const string NodeNameChartAxisTitle = "AxisTitle";
	internal const string NodeNameChartData = "ChartData";
	internal const string NodeNameChartDownBars = "DownBars";
	internal const string NodeNameChartDropLines = "DropLines";
	internal const string NodeNameChartHighLowLines = "HighLowLines";
	internal const string NodeNameChartGridlines = "Gridlines";
	internal const string NodeNameChartLegend = "Legend";
	internal const string NodeNameChartPlotArea = "PlotArea";
	internal const string NodeNameChartRadarAxisLabels = "RadarAxisLabels";
	internal const string NodeNameChartSeries = "Series";
	internal const string NodeNameChartSeriesErrorBars = "SeriesErrorBars";
	internal const string NodeNameChartSeriesCollection = "SeriesCollection";
	internal const string NodeNameChartSeriesChartType = "SeriesChartType";
	internal const string NodeNameChartSeriesData = "SeriesData";
	internal const string NodeNameChartTitle = "ChartTitle";
	internal const string NodeNameChartTrendline = "Trendline";
	internal const string NodeNameChartTrendlines = "Trendlines";
	internal const string NodeNameChartUpBars = "UpBars";
	/// <summary>
	/// Holds the same text as NodeNameChartAxis, so the two constants cannot be told apart by
	/// value.
	/// </summary>
	internal const string NodeNameCFDatabarAxis = "Axis";
	internal const string NodeNameConditionalFormat = "ConditionalFormat";
	internal const string NodeNameConditionalFormats = "ConditionalFormats";
	internal const string NodeNameControl = "Control";
	internal const string NodeNameDebug = "Debug";
	internal const string NodeNameCustomDocumentProperties = "CustomDocumentProperties";
	internal const string NodeNameCustomDocumentProperty = "CustomDocumentProperty";
	internal const string NodeNameDefinedName = "DefinedName";
	internal const string NodeNameDefinedNames = "DefinedNames";
	internal const string NodeNameDocumentProperties = "DocumentProperties";
	internal const string NodeNameDocumentStatistics = "DocumentStatistics";
	internal const string NodeNameFill = "Fill";
	internal const string NodeNameFont = "Font";
	internal const string NodeNameHyperlink = "Hyperlink";
	internal const string NodeNameInterior = "Interior";
	internal const string NodeNameLine = "Line";
	internal const string NodeNameNumberFormat = "NumberFormat";
	internal const string NodeNameOutline = "Outline";
	internal const string NodeNamePageSetup = "PageSetup";
	// Note that the keys for page setup chart and image need to be unique from the other page setup keys.
	internal const string NodeNamePageSetupChart = "PageSetupChart";
	internal const string NodeNamePageSetupFooter = "PageSetupFooter";
	internal const string NodeNamePageSetupHeader = "PageSetupHeader";
	internal const string NodeNamePageSetupImage = "PageSetupImage";
	internal const string NodeNamePageSetupMargins = "PageSetupMargins";
	internal const string NodeNamePageSetupSheet = "PageSetupSheet";
	internal const string NodeNameProtection = "Protection";
	internal const string NodeNameRange = "Range";
	internal const string NodeNameShape = "Shape";
	internal const string NodeNameSheet = "Sheet";
	internal const string NodeNameSort = "Sort";
	internal const string NodeNameSortKey = "SortKey";
	internal const string NodeNameValidation = "Validation";
	internal const string NodeNameWorkbook = "Workbook";
	internal const string NodeNameWorkbookSet = "WorkbookSet";

	internal const string DefaultFontDefault = "Default";

	/// <summary>
	/// Each array below fixes both the order in which its matching list overload produces labels
	/// and the order in which its Parse method searches; a value left out of an array still gets a
	/// label from its text method, but parsing that label falls back to the default.
	/// </summary>
	internal static readonly ValidationAlertStyle[] ValidationAlertStyleList
		= { ValidationAlertStyle.Stop, ValidationAlertStyle.Warning, ValidationAlertStyle.Information };

	internal static readonly ValidationType[] ValidationTypeList
		= { ValidationType.AnyValue, ValidationType.WholeNumber, ValidationType.Decimal, ValidationType.List, ValidationType.Date, ValidationType.Time, ValidationType.TextLength, ValidationType.Custom };

	internal static readonly ValidationOperator[] ValidationOperatorList
		= { ValidationOperator.Between, ValidationOperator.NotBetween, ValidationOperator.Equal, ValidationOperator.NotEqual, ValidationOperator.GreaterThan, ValidationOperator.LessThan, ValidationOperator.GreaterThanOrEqual, ValidationOperator.LessThanOrEqual };

	internal static readonly FormatConditionType[] FormatConditionTypeList
		= {
			FormatConditionType.CellValue,
			FormatConditionType.TextString,
			FormatConditionType.TimePeriod,
			FormatConditionType.Top10,
			FormatConditionType.AboveAverage,
			FormatConditionType.UniqueValues,
			FormatConditionType.ColorScale,
			FormatConditionType.DataBar,
			FormatConditionType.IconSet,
			FormatConditionType.Blanks,
			FormatConditionType.NoBlanks,
			FormatConditionType.Errors,
			FormatConditionType.NoErrors,
			FormatConditionType.Expression,
		};
	internal static readonly FormatConditionOperator[] FormatConditionOperatorList
		= { FormatConditionOperator.Between, FormatConditionOperator.NotBetween, FormatConditionOperator.Equal, FormatConditionOperator.NotEqual, FormatConditionOperator.GreaterThan, FormatConditionOperator.LessThan, FormatConditionOperator.GreaterThanOrEqual, FormatConditionOperator.LessThanOrEqual };
	/// <summary>
	/// Two-entry list paired with ToStringIC and ToFormatConditionOperatorIC, whose labels are the
	/// symbols "&gt;=" and "&gt;".
	/// </summary>
	internal static readonly FormatConditionOperator[] FormatConditionOperatorListIC
		= { FormatConditionOperator.GreaterThanOrEqual, FormatConditionOperator.GreaterThan };
	internal static readonly ContainsOperator[] ContainsOperatorList
		= { ContainsOperator.Contains, ContainsOperator.DoesNotContain, ContainsOperator.BeginsWith, ContainsOperator.EndsWith };

	/// <summary>
	/// The data bar min and max lists differ only in their automatic and extreme entries; since
	/// AutomaticMin and AutomaticMax share the label Automatic, ToConditionValueType must get the
	/// same list the combo was filled from to return the right member.
	/// </summary>
	internal static readonly ConditionValueTypes[] ConditionValueIconCriterionTypesList 
		= { ConditionValueTypes.Number, ConditionValueTypes.Percent, ConditionValueTypes.Formula, ConditionValueTypes.Percentile };
	internal static readonly ConditionValueTypes[] ConditionValueDataBarMinTypesList 
		= { ConditionValueTypes.AutomaticMin, ConditionValueTypes.LowestValue, ConditionValueTypes.Number, ConditionValueTypes.Percent, ConditionValueTypes.Formula, ConditionValueTypes.Percentile };
	internal static readonly ConditionValueTypes[] ConditionValueDataBarMaxTypesList 
		= { ConditionValueTypes.AutomaticMax, ConditionValueTypes.HighestValue, ConditionValueTypes.Number, ConditionValueTypes.Percent, ConditionValueTypes.Formula, ConditionValueTypes.Percentile };
	internal static readonly ConditionValueTypes[] ConditionValueColorScaleMinTypesList 
		= { ConditionValueTypes.LowestValue, ConditionValueTypes.Number, ConditionValueTypes.Percent, ConditionValueTypes.Formula, ConditionValueTypes.Percentile };
	internal static readonly ConditionValueTypes[] ConditionValueColorScaleMidTypesList 
		= { ConditionValueTypes.Number, ConditionValueTypes.Percent, ConditionValueTypes.Formula, ConditionValueTypes.Percentile };
	internal static readonly ConditionValueTypes[] ConditionValueColorScaleMaxTypesList 
		= { ConditionValueTypes.HighestValue, ConditionValueTypes.Number, ConditionValueTypes.Percent, ConditionValueTypes.Formula, ConditionValueTypes.Percentile };

	internal static readonly DataBarFillType[] DataBarFillTypeList
		= { DataBarFillType.Solid, DataBarFillType.Gradient };
	internal static readonly DataBarBorderType[] DataBarBorderTypeList
		= { DataBarBorderType.None, DataBarBorderType.Solid };
	internal static readonly DataBarNegativeColorType[] DataBarNegativeColorTypeList
		= { DataBarNegativeColorType.SpecifyColor, DataBarNegativeColorType.SameAsPositive };
	/// <summary>
	/// Two entries only; ToString(ColorScaleType) asserts that any value other than Color3 is
	/// Color2.
	/// </summary>
	internal static readonly ColorScaleType[] ColorScaleTypeList = { ColorScaleType.Color2, ColorScaleType.Color3 };
	internal static readonly TimePeriods[] TimePeriodsList
		= { TimePeriods.Yesterday, TimePeriods.Today, TimePeriods.Tomorrow, TimePeriods.Last7days, TimePeriods.LastWeek, TimePeriods.ThisWeek, TimePeriods.NextWeek, TimePeriods.LastMonth, TimePeriods.ThisMonth, TimePeriods.NextMonth };
	internal static readonly DupeUnique[] DupeUniqueList = { DupeUnique.Dupe, DupeUnique.Unique };
	internal static readonly TopBottom[] TopBottomList = { TopBottom.Top, TopBottom.Bottom };
	/// <summary>
	/// Flattens an AboveBelow choice plus a standard-deviation count of 1, 2 or 3 into one value
	/// per combo entry; ToString(AboveBelow, int) builds it and ToAS splits it back.
	/// </summary>
	internal enum AboveAverageType { Above, Below, EqualOrAbove, EqualOrBelow, OneStdDevAbove, OneStdDevBelow, TwoStdDevAbove, TwoStdDevBelow, ThreeStdDevAbove, ThreeStdDevBelow }
	internal static readonly AboveAverageType[] AboveAverageList
		= { AboveAverageType.Above, AboveAverageType.Below, AboveAverageType.EqualOrAbove, AboveAverageType.EqualOrBelow, AboveAverageType.OneStdDevAbove, AboveAverageType.OneStdDevBelow, AboveAverageType.TwoStdDevAbove, AboveAverageType.TwoStdDevBelow, AboveAverageType.ThreeStdDevAbove, AboveAverageType.ThreeStdDevBelow };

	/// <summary>
	/// Doughnut, Surface and None are absent, so ParseChartCategory can only return one of these
	/// nine categories or None.
	/// </summary>
	internal static readonly ChartTypeCategory[] ChartTypeCategoryList
		= { ChartTypeCategory.Column, ChartTypeCategory.Line, ChartTypeCategory.Pie, ChartTypeCategory.Bar, ChartTypeCategory.Area, ChartTypeCategory.Scatter, ChartTypeCategory.Stock, ChartTypeCategory.Bubble, ChartTypeCategory.Radar };

	/// <summary>
	/// Values without a case display as Center, the same value ParseHAlign returns for unmatched
	/// text, so an unmapped value round-trips to Center.
	/// </summary>
	static internal string HAlignToText(HAlign value)
	{
		switch (value)
		{
			case HAlign.Center:
				return "Center";
			case HAlign.CenterAcrossSelection:
				return "Center Across Selection";
			case HAlign.Distributed:
				return "Distributed";
			case HAlign.Fill:
				return "Fill";
			case HAlign.General:
				return "General";
			case HAlign.Justify:
				return "Justify";
			case HAlign.Left:
				return "Left";
			case HAlign.Right:
				return "Right";
			default:
				return "Center";
		}
	}

	/// <summary>
	/// Takes the designer's SyncRoot lock around the form manager dispatch; the finally block
	/// releases it even when a handler throws, so no later call is left waiting on the lock.
	/// </summary>
	static internal void RaiseFormEvent(Designer d, object sender, FormEventArgs e)
	{
		var sync = ((DesignerBase)d).SyncRoot;
		sync.GetLock();
		try
		{
			d.GetFormManager().OnFormEvent(sender, e);
		}
		finally
		{
			sync.ReleaseLock();
		}
	}

	/// <summary>
	/// Produces one label per array element in array order, duplicates included, ready for SetList
	/// or SetListItemsIfChanged.
	/// </summary>
	static internal List<string> ToString(HAlign[] hAlignList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < hAlignList.Length; i++)
			strList.Add(HAlignToText(hAlignList[i]));
		return strList;
	}

	/// <summary>
	/// Linear search of Shared.HAlignList that compares labels with ordinal, case-sensitive
	/// string.Equals; null, empty or unmatched text returns Center, so "center" in lower case also
	/// yields Center only by way of the fallback.
	/// </summary>
	static internal HAlign ParseHAlign(string name)
	{
		for (int i = 0; i < Shared.HAlignList.Length; i++)
		{
			HAlign halign = Shared.HAlignList[i];
			if (string.Equals(HAlignToText(halign), name))
				return halign;
		}
		return HAlign.Center;
	}

	/// <summary>
	/// Any unlisted value displays as Center, which matches ParseVAlign's fallback.
	/// </summary>
	static internal string VAlignToText(VAlign value)
	{
		switch (value)
		{
			case VAlign.Bottom:
				return "Bottom";
			case VAlign.Center:
				return "Center";
			case VAlign.Distributed:
				return "Distributed";
			case VAlign.Justify:
				return "Justify";
			case VAlign.Top:
				return "Top";
			default:
				return "Center";
		}
	}

	static internal List<string> ToString(VAlign[] vAlignList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < vAlignList.Length; i++)
			strList.Add(VAlignToText(vAlignList[i]));
		return strList;
	}

	/// <summary>
	/// Same search as ParseHAlign but over Shared.VAlignList; null or unknown text returns Center.
	/// </summary>
	static internal VAlign ParseVAlign(string name)
	{
		for (int i = 0; i < Shared.VAlignList.Length; i++)
		{
			VAlign valign = Shared.VAlignList[i];
			if (string.Equals(VAlignToText(valign), name))
				return valign;
		}
		return VAlign.Center;
	}

	/// <summary>
	/// None and any unlisted value both show LabelNone, so a label from an unlisted value parses
	/// back as UnderlineStyle.None.
	/// </summary>
	static internal string UnderlineStyleToText(UnderlineStyle value)
	{
		switch (value)
		{
			case UnderlineStyle.Double:
				return "Double";
			case UnderlineStyle.DoubleAccounting:
				return "Double Accounting";
			case UnderlineStyle.None:
				return Shared.LabelNone;
			case UnderlineStyle.Single:
				return "Single";
			case UnderlineStyle.SingleAccounting:
				return "Single Accounting";
			default:
				return Shared.LabelNone;
		}
	}

	static internal List<string> ToString(UnderlineStyle[] underlineStyleList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < underlineStyleList.Length; i++)
			strList.Add(UnderlineStyleToText(underlineStyleList[i]));
		return strList;
	}

	/// <summary>
	/// Searches Shared.UnderlineStyleList; a label missing from that list, or null, returns None.
	/// </summary>
	static internal UnderlineStyle ParseUnderlineStyle(string name)
	{
		for (int i = 0; i < Shared.UnderlineStyleList.Length; i++)
		{
			UnderlineStyle underlineStyle = Shared.UnderlineStyleList[i];
			if (string.Equals(UnderlineStyleToText(underlineStyle), name))
				return underlineStyle;
		}
		return UnderlineStyle.None;
	}

	/// <summary>
	/// Unlisted values display as Stop, the first entry of ValidationAlertStyleList and the
	/// fallback of ParseValidationAlertStyle.
	/// </summary>
	static internal string ValidationAlertStyleToText(ValidationAlertStyle value)
	{
		switch (value)
		{
			case ValidationAlertStyle.Stop:
				return "Stop";
			case ValidationAlertStyle.Warning:
				return "Warning";
			case ValidationAlertStyle.Information:
				return "Information";
			default:
				return "Stop";
		}
	}

	static internal List<string> ToString(ValidationAlertStyle[] vasList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < vasList.Length; i++)
			strList.Add(ValidationAlertStyleToText(vasList[i]));
		return strList;
	}

	/// <summary>
	/// Returns Stop when no label in ValidationAlertStyleList matches exactly.
	/// </summary>
	static internal ValidationAlertStyle ParseValidationAlertStyle(string name)
	{
		for (int i = 0; i < Shared.ValidationAlertStyleList.Length; i++)
		{
			ValidationAlertStyle vas = Shared.ValidationAlertStyleList[i];
			if (string.Equals(ValidationAlertStyleToText(vas), name))
				return vas;
		}
		return SpreadsheetGear.ValidationAlertStyle.Stop;
	}

	/// <summary>
	/// Labels use sentence case ("Whole number", "Text length"), and ParseValidationType requires
	/// that exact casing.
	/// </summary>
	static internal string ValidationTypeToText(ValidationType value)
	{
		switch (value)
		{
			case ValidationType.AnyValue:
				return "Any value";
			case ValidationType.WholeNumber:
				return "Whole number";
			case ValidationType.Decimal:
				return "Decimal";
			case ValidationType.List:
				return "List";
			case ValidationType.Date:
				return "Date";
			case ValidationType.Time:
				return "Time";
			case ValidationType.TextLength:
				return "Text length";
			case ValidationType.Custom:
				return "Custom";
			default:
				return "Any value";
		}
	}

	static internal List<string> ToString(ValidationType[] vtList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < vtList.Length; i++)
			strList.Add(ValidationTypeToText(vtList[i]));
		return strList;
	}

	/// <summary>
	/// Unmatched text, including text typed with other casing, becomes AnyValue.
	/// </summary>
	static internal ValidationType ParseValidationType(string name)
	{
		for (int i = 0; i < Shared.ValidationTypeList.Length; i++)
		{
			ValidationType vt = Shared.ValidationTypeList[i];
			if (string.Equals(ValidationTypeToText(vt), name))
				return vt;
		}
		return SpreadsheetGear.ValidationType.AnyValue;
	}

	/// <summary>
	/// These labels are identical to FormatConditionOperatorToText's, so the same combo text can be
	/// handed to either parser.
	/// </summary>
	static internal string ValidationOperatorToText(ValidationOperator value)
	{
		switch (value)
		{
			case ValidationOperator.Between:
				return "Between";
			case ValidationOperator.NotBetween:
				return "Not between";
			case ValidationOperator.Equal:
				return "Equal";
			case ValidationOperator.NotEqual:
				return "Not equal";
			case ValidationOperator.GreaterThan:
				return "Greater than";
			case ValidationOperator.LessThan:
				return "Less than";
			case ValidationOperator.GreaterThanOrEqual:
				return "Greater than or equal";
			case ValidationOperator.LessThanOrEqual:
				return "Less than or equal";
			default:
				return "Between";
		}
	}

	static internal List<string> ToString(ValidationOperator[] voList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < voList.Length; i++)
			strList.Add(ValidationOperatorToText(voList[i]));
		return strList;
	}

	/// <summary>
	/// Falls back to Between, the first entry of ValidationOperatorList.
	/// </summary>
	static internal ValidationOperator ParseValidationOperator(string name)
	{
		for (int i = 0; i < Shared.ValidationOperatorList.Length; i++)
		{
			ValidationOperator vo = Shared.ValidationOperatorList[i];
			if (string.Equals(ValidationOperatorToText(vo), name))
				return vo;
		}
		return SpreadsheetGear.ValidationOperator.Between;
	}

	/// <summary>
	/// The angle is truncated to int before matching, so 45.9 is read as 45; only multiples of 45
	/// from 0 to 315 have their own labels, and anything else, such as 360, -45 or 10, shows as
	/// Horizontal From Top.
	/// </summary>
	static internal string GradientAngleToText(double angle)
	{
		switch ((int)angle)
		{
			case 0:
				return "Vertical From Left";
			case 45:
				return "Diagonal From Upper Left";
			case 90:
				return "Horizontal From Top";
			case 135:
				return "Diagonal From Upper Right";
			case 180:
				return "Vertical From Right";
			case 225:
				return "Diagonal From Lower Right";
			case 270:
				return "Horizontal From Bottom";
			case 315:
				return "Diagonal From Lower Left";
			default:
				return "Horizontal From Top";
		}
	}

	/// <summary>
	/// Display only; there is no parser for these labels here, and unlisted values show as From
	/// Center.
	/// </summary>
	static internal string ToString(GradientColor value)
	{
		switch (value)
		{
			case GradientColor.FromCenter:
				return "From Center";
			case GradientColor.FromCornerUpperRight:
				return "From Corner Upper Right";
			case GradientColor.FromCornerUpperLeft:
				return "From Corner Upper Left";
			case GradientColor.FromCornerLowerRight:
				return "From Corner Lower Right";
			case GradientColor.FromCornerLowerLeft:
				return "From Corner Lower Left";
			default:
				return "From Center";
		}
	}

	/// <summary>
	/// Two null lists, or the same instance, count as equal; one null list or a count mismatch does
	/// not. Otherwise elements are compared pairwise with GradientStop.Equals, so the same stops in
	/// a different order count as different.
	/// </summary>
	static internal bool Equals(List<GradientStop> x, List<GradientStop> y)
	{
		if (x == y)
			return true;

		if (x == null || y == null || x.Count != y.Count)
			return false;

		for (int i= 0; i < x.Count; i++)
			if (!x[i].Equals(y[i]))
				return false;

		return true;
	}

	/// <summary>
	/// Unlisted kinds show as Linear, which is also ToGradientType's fallback.
	/// </summary>
	static internal string ToString(GradientKind value)
	{
		switch (value)
		{
			case GradientKind.Linear:
				return "Linear";
			case GradientKind.Radial:
				return "Radial";
			case GradientKind.Rectangular:
				return "Rectangular";
			case GradientKind.Path:
				return "Path";
			default:
				return "Linear";
		}
	}

	static internal List<string> ToString(GradientKind[] gtList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < gtList.Length; i++)
			strList.Add(ToString(gtList[i]));
		return strList;
	}

	/// <summary>
	/// Searches GradientTypeListShapes, which holds all four kinds, so labels from the cell list,
	/// which holds fewer, parse just as well.
	/// </summary>
	static internal GradientKind ToGradientType(string name)
	{
		for (int i = 0; i < Shared.GradientTypeListShapes.Length; i++)
		{
			GradientKind gradientType = Shared.GradientTypeListShapes[i];
			if (string.Equals(ToString(gradientType), name))
				return gradientType;
		}
		return GradientKind.Linear;
	}

	/// <summary>
	/// Only the listed presets get spaced names; every other value falls back to its enum
	/// identifier from value.ToString().
	/// </summary>
	static internal string ToString(PresetGradientType value)
	{
		switch (value)
		{
			case PresetGradientType.CalmWater:
				return "Calm Water";
			case PresetGradientType.ChromeII:
				return "Chrome II";
			case PresetGradientType.EarlySunset:
				return "Early Sunset";
			case PresetGradientType.GoldII:
				return "Gold II";
			case PresetGradientType.LateSunset:
				return "Late Sunset";
			case PresetGradientType.RainbowII:
				return "Rainbow II";
			default:
				return value.ToString();
		}
	}

	/// <summary>
	/// The labels for IconSet and DataBar are plural ("Icon Sets", "Data Bars"), and
	/// ParseFormatConditionType expects those exact plural forms.
	/// </summary>
	static internal string FormatConditionTypeToText(FormatConditionType value)
	{
		switch (value)
		{
			case FormatConditionType.CellValue:
				return "Cell Value";
			case FormatConditionType.TextString:
				return "Text String";
			case FormatConditionType.TimePeriod:
				return "Time Period";
			case FormatConditionType.Blanks:
				return "Blanks";
			case FormatConditionType.NoBlanks:
				return "No Blanks";
			case FormatConditionType.Errors:
				return "Errors";
			case FormatConditionType.NoErrors:
				return "No Errors";
			case FormatConditionType.Expression:
				return "Expression";
			case FormatConditionType.Top10:
				return "Top 10";
			case FormatConditionType.AboveAverage:
				return "Above Average";
			case FormatConditionType.UniqueValues:
				return "Unique Values";
			case FormatConditionType.IconSet:
				return "Icon Sets";
			case FormatConditionType.DataBar:
				return "Data Bars";
			case FormatConditionType.ColorScale:
				return "Color Scale";
			default:
				return "Cell Value";
		}
	}

	static internal List<string> ToString(FormatConditionType[] fctList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < fctList.Length; i++)
			strList.Add(FormatConditionTypeToText(fctList[i]));
		return strList;
	}

	/// <summary>
	/// Unmatched text becomes CellValue, the first entry of FormatConditionTypeList.
	/// </summary>
	static internal FormatConditionType ParseFormatConditionType(string name)
	{
		for (int i = 0; i < Shared.FormatConditionTypeList.Length; i++)
		{
			FormatConditionType fct = Shared.FormatConditionTypeList[i];
			if (string.Equals(FormatConditionTypeToText(fct), name))
				return fct;
		}
		return FormatConditionType.CellValue;
	}

	static internal string FormatConditionOperatorToText(FormatConditionOperator value)
	{
		switch (value)
		{
			case FormatConditionOperator.Between:
				return "Between";
			case FormatConditionOperator.NotBetween:
				return "Not between";
			case FormatConditionOperator.Equal:
				return "Equal";
			case FormatConditionOperator.NotEqual:
				return "Not equal";
			case FormatConditionOperator.GreaterThan:
				return "Greater than";
			case FormatConditionOperator.LessThan:
				return "Less than";
			case FormatConditionOperator.GreaterThanOrEqual:
				return "Greater than or equal";
			case FormatConditionOperator.LessThanOrEqual:
				return "Less than or equal";
			default:
				return "Between";
		}
	}

	static internal List<string> ToString(FormatConditionOperator[] bttOpList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < bttOpList.Length; i++)
			strList.Add(FormatConditionOperatorToText(bttOpList[i]));
		return strList;
	}

	/// <summary>
	/// Searches FormatConditionOperatorList; any other text gives Between.
	/// </summary>
	static internal FormatConditionOperator ParseFormatConditionOperator(string name)
	{
		for (int i = 0; i < Shared.FormatConditionOperatorList.Length; i++)
		{
			FormatConditionOperator op = Shared.FormatConditionOperatorList[i];
			if (string.Equals(FormatConditionOperatorToText(op), name))
				return op;
		}
		return FormatConditionOperator.Between;
	}

	/// <summary>
	/// Every value other than GreaterThan shows as "&gt;=", so Between or Equal would also display
	/// as "&gt;=".
	/// </summary>
	static internal string ToStringIC(FormatConditionOperator value)
	{
		if (value == FormatConditionOperator.GreaterThan)
			return ">";
		return ">=";
	}

	static internal List<string> ToStringIC(FormatConditionOperator[] bttOpList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < bttOpList.Length; i++)
			strList.Add(ToStringIC(bttOpList[i]));
		return strList;
	}

	/// <summary>
	/// Accepts only "&gt;=" and "&gt;"; any other input, including null, returns
	/// GreaterThanOrEqual.
	/// </summary>
	static internal FormatConditionOperator ToFormatConditionOperatorIC(string name)
	{
		for (int i = 0; i < Shared.FormatConditionOperatorListIC.Length; i++)
		{
			FormatConditionOperator op = Shared.FormatConditionOperatorListIC[i];
			if (string.Equals(ToStringIC(op), name))
				return op;
		}
		return FormatConditionOperator.GreaterThanOrEqual;
	}

	/// <summary>
	/// Unlisted operators show as Contains, matching ParseContainsOperator's fallback.
	/// </summary>
	static internal string ContainsOperatorToText(ContainsOperator value)
	{
		switch (value)
		{
			case ContainsOperator.Contains:
				return "Contains";
			case ContainsOperator.DoesNotContain:
				return "Does not contain";
			case ContainsOperator.BeginsWith:
				return "Begins with";
			case ContainsOperator.EndsWith:
				return "Ends with";
			default:
				return "Contains";
		}
	}

	static internal List<string> ToString(ContainsOperator[] co)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < co.Length; i++)
			strList.Add(ContainsOperatorToText(co[i]));
		return strList;
	}

	static internal ContainsOperator ParseContainsOperator(string name)
	{
		for (int i = 0; i < Shared.ContainsOperatorList.Length; i++)
		{
			ContainsOperator op = Shared.ContainsOperatorList[i];
			if (string.Equals(ContainsOperatorToText(op), name))
				return op;
		}
		return SpreadsheetGear.ContainsOperator.Contains;
	}

	/// <summary>
	/// AutomaticMin and AutomaticMax deliberately share LabelAutomatic; unlisted types show as
	/// Number.
	/// </summary>
	static internal string ToString(ConditionValueTypes value)
	{
		switch (value)
		{
			case ConditionValueTypes.Number:
				return "Number";
			case ConditionValueTypes.AutomaticMin:
			case ConditionValueTypes.AutomaticMax:
				return LabelAutomatic;
			case ConditionValueTypes.LowestValue:
				return "Lowest Value";
			case ConditionValueTypes.HighestValue:
				return "Highest Value";
			case ConditionValueTypes.Percent:
				return "Percent";
			case ConditionValueTypes.Formula:
				return "Formula";
			case ConditionValueTypes.Percentile:
				return "Percentile";
			default:
				return "Number";
		}
	}

	static internal List<string> ToString(ConditionValueTypes[] cvtList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < cvtList.Length; i++)
			strList.Add(ToString(cvtList[i]));
		return strList;
	}

	/// <summary>
	/// Searches only the list it is given, which resolves the shared Automatic label: with
	/// ConditionValueDataBarMinTypesList it returns AutomaticMin, and with
	/// ConditionValueDataBarMaxTypesList it returns AutomaticMax. Unmatched text returns Number.
	/// </summary>
	static internal ConditionValueTypes ToConditionValueType(
		ConditionValueTypes[] cvtList, string name)
	{
		for (int i = 0; i < cvtList.Length; i++)
		{
			ConditionValueTypes cvt = cvtList[i];
			if (string.Equals(ToString(cvt), name))
				return cvt;
		}
		return ConditionValueTypes.Number;
	}

	/// <summary>
	/// Returns the parenthesized name for condition value types that carry no value,
	/// or null for types that do.
	/// </summary>
	static internal string ToStringPF(ConditionValueTypes value)
	{
		switch (value)
		{
			case ConditionValueTypes.LowestValue:
			case ConditionValueTypes.HighestValue:
			case ConditionValueTypes.AutomaticMin:
			case ConditionValueTypes.AutomaticMax:
				// Wraps the plain label in parentheses, so LowestValue gives "(Lowest Value)" and
				// AutomaticMax gives "(Automatic)".
				return "(" + ToString(value) + ")";
			default:
				return null;
		}
	}

	/// <summary>
	/// Types that carry no value return boxed 0 whatever the text box holds. For other types the
	/// text is parsed as a number when possible and otherwise returned unchanged as a string, for
	/// example a formula.
	/// </summary>
	static internal object GetValue(ExcelFile ef, TextBox tb, ConditionValueTypes cvt)
	{
		switch (cvt)
		{
			case SpreadsheetGear.ConditionValueTypes.LowestValue:
			case SpreadsheetGear.ConditionValueTypes.HighestValue:
			case SpreadsheetGear.ConditionValueTypes.AutomaticMin:
			case SpreadsheetGear.ConditionValueTypes.AutomaticMax:
				return 0;
		}
		object value;
		string s = tb.Text;
		// The text box may still show a parenthesized placeholder from an earlier type; such text
		// is replaced with "0" so that it parses as the number 0 rather than being kept as a
		// string.
		if (string.Equals(ToStringPF(ConditionValueTypes.AutomaticMin), s)
			|| string.Equals(ToStringPF(ConditionValueTypes.AutomaticMax), s)
			|| string.Equals(ToStringPF(ConditionValueTypes.LowestValue), s)
			|| string.Equals(ToStringPF(ConditionValueTypes.HighestValue), s))
			s = "0";
		double d;
		// A parsed number is returned boxed as a double; if parsing fails, the raw text is
		// returned, so callers get either a double or a string.
		if (TryParse(ef, s, out d))
			value = d;
		else
			value = s;
		return value;
	}

	/// <summary>
	/// A parse succeeds only when SharedParser reads a number and then reaches the end of the
	/// input; d starts at 0.0 so the out value is always assigned.
	/// </summary>
	static internal bool TryParse(ExcelFile ef, string s, out double d)
	{
		d = 0.0;
		SharedParser p = new SharedParser(ef, s);
		// Requiring AtEnd makes "12abc" fail even though a number was read at its start.
		return p.TryGetDouble(ref d) && p.AtEnd();
	}

	/// <summary>
	/// The three criterion overloads just forward the criterion's Type and Value to
	/// ToString(ExcelFile, ConditionValueTypes, object).
	/// </summary>
	static internal string ToString(ExcelFile ef, IColorScaleCriterion csc)
	{
		return ToString(ef, csc.Type, csc.Value);
	}

	static internal string ToString(ExcelFile ef, IIconCriterion iconCriterion)
	{
		return ToString(ef, iconCriterion.Type, iconCriterion.Value);
	}

	static internal string ToString(ExcelFile ef, IConditionValue cv)
	{
		return ToString(ef, cv.Type, cv.Value);
	}

	/// <summary>
	/// Placeholder types return their parenthesized label whatever the value is; a double is
	/// formatted with the workbook's conventions; a string is returned as it is; any other object,
	/// null included, gives an empty string.
	/// </summary>
	static internal string ToString(ExcelFile ef, ConditionValueTypes cvt, object o)
	{
		switch (cvt)
		{
			case ConditionValueTypes.LowestValue:
			case ConditionValueTypes.HighestValue:
			case ConditionValueTypes.AutomaticMin:
			case ConditionValueTypes.AutomaticMax:
				return ToStringPF(cvt);
		}
		string s = string.Empty;
		// The "as double?" check matches only a boxed double, so a boxed int falls through to the
		// string test and yields an empty string.
		double? d2 = o as double?;
		if (d2 != null)
			s = ToString(ef, d2.Value);
		else
		{
			string s2 = o as string;
			if (s2 != null)
				s = s2;
		}
		return s;
	}

	static internal string ToString(ExcelFile ef, double value)
	{
		// The formatter is a single shared instance: Format writes into it and ToString reads the
		// result back, so these two calls must stay together with no other use of the formatter in
		// between.
		Formatter f = Formatter.InvariantSharedFormatter;
		f.Format(value, ef);
		return f.ToString();
	}

	/// <summary>
	/// The casts require the concrete types, so the workbook must be a WorkbookImpl and the color a
	/// FormatColor, or an InvalidCastException is thrown; the editor's empty-color behavior and
	/// italic flag are set before the color value is loaded.
	/// </summary>
	static internal void InitializeColorTypeEditorColor(ColorSwatchSource colorEditor, IFormatColor ifc, IWorkbook workbook)
	{
		colorEditor.InitializeEmptyColorIsAuto((WorkbookImpl)workbook, false);
		colorEditor.SetItalic(false);
		colorEditor.InitializeEmptyColorIsEmpty(false);
		colorEditor.InitializeColor(((FormatColor)ifc).GetColor());
	}

	/// <summary>
	/// Every value other than Gradient is labeled Solid.
	/// </summary>
	internal static string DataBarFillTypeToText(DataBarFillType value)
	{
		if (value == DataBarFillType.Gradient)
			return "Gradient";
		return "Solid";
	}

	internal static List<string> ToString(DataBarFillType[] dbFillTypeList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < dbFillTypeList.Length; i++)
			strList.Add(DataBarFillTypeToText(dbFillTypeList[i]));
		return strList;
	}

	internal static DataBarFillType ParseDataBarFillType(string name)
	{
		for (int i = 0; i < Shared.DataBarFillTypeList.Length; i++)
		{
			DataBarFillType dbFillType = Shared.DataBarFillTypeList[i];
			if (string.Equals(DataBarFillTypeToText(dbFillType), name))
				return dbFillType;
		}
		return SpreadsheetGear.DataBarFillType.Solid;
	}

	/// <summary>
	/// Every value other than Solid is labeled with LabelNone, which ParseDataBarBorderType maps
	/// back to None.
	/// </summary>
	internal static string DataBarBorderTypeToText(DataBarBorderType value)
	{
		if (value == DataBarBorderType.Solid)
			return "Solid";
		return LabelNone;
	}

	internal static List<string> ToString(DataBarBorderType[] dbBorderTypeList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < dbBorderTypeList.Length; i++)
			strList.Add(DataBarBorderTypeToText(dbBorderTypeList[i]));
		return strList;
	}

	internal static DataBarBorderType ParseDataBarBorderType(string name)
	{
		for (int i = 0; i < Shared.DataBarBorderTypeList.Length; i++)
		{
			DataBarBorderType dbBorderType = Shared.DataBarBorderTypeList[i];
			if (string.Equals(DataBarBorderTypeToText(dbBorderType), name))
				return dbBorderType;
		}
		return SpreadsheetGear.DataBarBorderType.None;
	}

	/// <summary>
	/// Every value other than SameAsPositive is labeled "Specified color".
	/// </summary>
	internal static string DataBarNegativeColorToText(DataBarNegativeColorType value)
	{
		if (value == DataBarNegativeColorType.SameAsPositive)
			return "Same as positive";
		return "Specified color";
	}

	internal static List<string> ToString(DataBarNegativeColorType[] dbncTypeList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < dbncTypeList.Length; i++)
			strList.Add(DataBarNegativeColorToText(dbncTypeList[i]));
		return strList;
	}

	/// <summary>
	/// The fallback is SameAsPositive, even though SpecifyColor is first in
	/// DataBarNegativeColorTypeList.
	/// </summary>
	internal static DataBarNegativeColorType ParseDataBarNegativeColor(string name)
	{
		for (int i = 0; i < Shared.DataBarNegativeColorTypeList.Length; i++)
		{
			DataBarNegativeColorType dbncType = Shared.DataBarNegativeColorTypeList[i];
			if (string.Equals(DataBarNegativeColorToText(dbncType), name))
				return dbncType;
		}
		return SpreadsheetGear.DataBarNegativeColorType.SameAsPositive;
	}

	/// <summary>
	/// The assert fires only in debug builds; in release builds any value other than Color3 is
	/// labeled "2-Color Scale".
	/// </summary>
	internal static string ToString(ColorScaleType scaleType)
	{
		if (scaleType == ColorScaleType.Color3)
			return "3-Color Scale";

		Debug.Assert(scaleType == ColorScaleType.Color2);
		return "2-Color Scale";
	}

	internal static List<string> ToString(ColorScaleType[] scaleTypeList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < scaleTypeList.Length; i++)
			strList.Add(ToString(scaleTypeList[i]));
		return strList;
	}

	/// <summary>
	/// Unmatched text returns Color2.
	/// </summary>
	internal static ColorScaleType ToColorScaleType(string name)
	{
		for (int i = 0; i < Shared.ColorScaleTypeList.Length; i++)
		{
			ColorScaleType scaleType = Shared.ColorScaleTypeList[i];
			if (string.Equals(ToString(scaleType), name))
				return scaleType;
		}
		return ColorScaleType.Color2;
	}

	/// <summary>
	/// Unlisted values display as Yesterday, the same value ParseTimePeriod falls back to.
	/// </summary>
	internal static string TimePeriodToText(TimePeriods value)
	{
		switch (value)
		{
			case TimePeriods.Yesterday:
				return "Yesterday";
			case TimePeriods.Today:
				return "Today";
			case TimePeriods.Tomorrow:
				return "Tomorrow";
			case TimePeriods.Last7days:
				return "Last 7 days";
			case TimePeriods.LastWeek:
				return "Last week";
			case TimePeriods.ThisWeek:
				return "This week";
			case TimePeriods.NextWeek:
				return "Next week";
			case TimePeriods.LastMonth:
				return "Last month";
			case TimePeriods.ThisMonth:
				return "This month";
			case TimePeriods.NextMonth:
				return "Next month";
			default:
				return "Yesterday";
		}
	}

	internal static List<string> ToString(TimePeriods[] tpList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < tpList.Length; i++)
			strList.Add(TimePeriodToText(tpList[i]));
		return strList;
	}

	internal static TimePeriods ParseTimePeriod(string name)
	{
		for (int i = 0; i < Shared.TimePeriodsList.Length; i++)
		{
			TimePeriods tp = Shared.TimePeriodsList[i];
			if (string.Equals(TimePeriodToText(tp), name))
				return tp;
		}
		return SpreadsheetGear.TimePeriods.Yesterday;
	}

	/// <summary>
	/// Dupe is labeled "Duplicate", not with its enum name, so ParseDupeUnique needs that word; the
	/// debug assert covers any other value.
	/// </summary>
	internal static string DupeUniqueToText(DupeUnique value)
	{
		if (value == SpreadsheetGear.DupeUnique.Dupe)
			return "Duplicate";

		Debug.Assert(value == SpreadsheetGear.DupeUnique.Unique);
		return "Unique";
	}

	internal static List<string> ToString(DupeUnique[] duList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < duList.Length; i++)
			strList.Add(DupeUniqueToText(duList[i]));
		return strList;
	}

	/// <summary>
	/// Unmatched text returns Dupe.
	/// </summary>
	internal static DupeUnique ParseDupeUnique(string name)
	{
		for (int i = 0; i < Shared.DupeUniqueList.Length; i++)
		{
			DupeUnique du = Shared.DupeUniqueList[i];
			if (string.Equals(DupeUniqueToText(du), name))
				return du;
		}
		return SpreadsheetGear.DupeUnique.Dupe;
	}

	/// <summary>
	/// Any value other than Top is asserted to be Bottom and labeled "Bottom".
	/// </summary>
	internal static string TopBottomToText(TopBottom tb)
	{
		if (tb == TopBottom.Top)
			return "Top";

		Debug.Assert(tb == TopBottom.Bottom);
		return "Bottom";
	}

	internal static List<string> ToString(TopBottom[] tbList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < tbList.Length; i++)
			strList.Add(TopBottomToText(tbList[i]));
		return strList;
	}

	internal static TopBottom ParseTopBottom(string name)
	{
		for (int i = 0; i < Shared.TopBottomList.Length; i++)
		{
			TopBottom tb = Shared.TopBottomList[i];
			if (string.Equals(TopBottomToText(tb), name))
				return tb;
		}
		return SpreadsheetGear.TopBottom.Top;
	}

	/// <summary>
	/// Unlisted values show as Above, which is also ToAS's default.
	/// </summary>
	static internal string ToString(AboveAverageType aa)
	{
		switch (aa)
		{
			case AboveAverageType.Above:
				return "Above";
			case AboveAverageType.Below:
				return "Below";
			case AboveAverageType.EqualOrAbove:
				return "Equal or above";
			case AboveAverageType.EqualOrBelow:
				return "Equal or below";
			case AboveAverageType.OneStdDevAbove:
				return "1 std dev above";
			case AboveAverageType.OneStdDevBelow:
				return "1 std dev below";
			case AboveAverageType.TwoStdDevAbove:
				return "2 std dev above";
			case AboveAverageType.TwoStdDevBelow:
				return "2 std dev below";
			case AboveAverageType.ThreeStdDevAbove:
				return "3 std dev above";
			case AboveAverageType.ThreeStdDevBelow:
				return "3 std dev below";
			default:
				return "Above";
		}
	}

	/// <summary>
	/// Builds the flattened AboveAverageType and returns its label; an unknown AboveBelow is
	/// treated as Above. Example: StdDevBelow with 2 gives TwoStdDevBelow and the label "2 std dev
	/// below".
	/// </summary>
	static internal string ToString(AboveBelow aboveBelow, int stdDev)
	{
		AboveAverageType aa;
		switch (aboveBelow)
		{
			default:
			case AboveBelow.Above:
				aa = AboveAverageType.Above;
				break;
			case AboveBelow.Below:
				aa = AboveAverageType.Below;
				break;
			case AboveBelow.EqualOrAbove:
				aa = AboveAverageType.EqualOrAbove;
				break;
			case AboveBelow.EqualOrBelow:
				aa = AboveAverageType.EqualOrBelow;
				break;
			case AboveBelow.StdDev:
				// The default label shares case 1, so any stdDev outside 1 to 3, such as 0 or 5,
				// is shown as one standard deviation.
				switch (stdDev)
				{
					default:
					case 1:
						aa = AboveAverageType.OneStdDevAbove;
						break;
					case 2:
						aa = AboveAverageType.TwoStdDevAbove;
						break;
					case 3:
						aa = AboveAverageType.ThreeStdDevAbove;
						break;
				}
				break;
			case AboveBelow.StdDevBelow:
				switch (stdDev)
				{
					default:
					case 1:
						aa = AboveAverageType.OneStdDevBelow;
						break;
					case 2:
						aa = AboveAverageType.TwoStdDevBelow;
						break;
					case 3:
						aa = AboveAverageType.ThreeStdDevBelow;
						break;
				}
				break;
		}
		return ToString(aa);
	}

	internal static List<string> ToString(AboveAverageType[] aaList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < aaList.Length; i++)
			strList.Add(ToString(aaList[i]));
		return strList;
	}

	/// <summary>
	/// Inverse of ToString(AboveBelow, int). The outputs start at Above and 1 and are changed only
	/// by a matching label, so unmatched text yields Above with 1. Example: "3 std dev above" gives
	/// StdDev with 3.
	/// </summary>
	internal static void ToAS(string s, out AboveBelow aboveBelow, out int stdDev)
	{
		aboveBelow = AboveBelow.Above;
		stdDev = 1;
		// The loop does not stop at a match; since the labels in AboveAverageList are distinct, at
		// most one iteration changes the outputs.
		for (int i = 0; i < AboveAverageList.Length; i++)
		{
			AboveAverageType aa = AboveAverageList[i];
			if (string.Equals(ToString(aa), s))
			{
				// Above has no case because the initial values already express it.
				switch (aa)
				{
					case AboveAverageType.Below:
						aboveBelow = AboveBelow.Below;
						break;
					case AboveAverageType.EqualOrAbove:
						aboveBelow = AboveBelow.EqualOrAbove;
						break;
					case AboveAverageType.EqualOrBelow:
						aboveBelow = AboveBelow.EqualOrBelow;
						break;
					case AboveAverageType.OneStdDevAbove:
						aboveBelow = AboveBelow.StdDev;
						break;
					case AboveAverageType.OneStdDevBelow:
						aboveBelow = AboveBelow.StdDevBelow;
						break;
					case AboveAverageType.TwoStdDevAbove:
						aboveBelow = AboveBelow.StdDev;
						stdDev = 2;
						break;
					case AboveAverageType.TwoStdDevBelow:
						aboveBelow = AboveBelow.StdDevBelow;
						stdDev = 2;
						break;
					case AboveAverageType.ThreeStdDevAbove:
						aboveBelow = AboveBelow.StdDev;
						stdDev = 3;
						break;
					case AboveAverageType.ThreeStdDevBelow:
						aboveBelow = AboveBelow.StdDevBelow;
						stdDev = 3;
						break;
				}
			}
		}
	}

	/// <summary>
	/// Only the listed 2-D types get a label; any other value, Column3D or Bubble3DEffect for
	/// example, returns an empty string.
	/// </summary>
	internal static string ToString(ChartType ct)
	{
		switch (ct)
		{
			case ChartType.Area: return "Area";
			case ChartType.AreaStacked: return "Area Stacked";
			case ChartType.AreaStacked100: return "Area Stacked 100%";
			case ChartType.BarClustered: return "Bar Clustered";
			case ChartType.BarStacked: return "Bar Stacked";
			case ChartType.BarStacked100: return "Bar Stacked 100%";
			case ChartType.Bubble: return "Bubble";
			case ChartType.ColumnClustered: return "Column Clustered";
			case ChartType.ColumnStacked: return "Column Stacked";
			case ChartType.ColumnStacked100: return "Column Stacked 100%";
			case ChartType.Line: return "Line";
			case ChartType.LineStacked: return "Line Stacked";
			case ChartType.LineStacked100: return "Line Stacked 100%";
			case ChartType.LineMarkers: return "Line with Markers";
			case ChartType.LineMarkersStacked: return "Line with Markers Stacked";
			case ChartType.LineMarkersStacked100: return "Line with Markers Stacked 100%";
			case ChartType.Pie: return "Pie";
			case ChartType.PieExploded: return "Pie Exploded";
			case ChartType.Radar: return "Radar";
			case ChartType.RadarFilled: return "Radar Filled";
			case ChartType.RadarMarkers: return "Radar with Markers";
			case ChartType.StockHLC: return "High-Low-Close";
			case ChartType.StockOHLC: return "Open-High-Low-Close";
			case ChartType.StockVHLC: return "Volume-High-Low-Close";
			case ChartType.StockVOHLC: return "Volume-Open-High-Low-Close";
			case ChartType.XYScatter: return "Scatter with Markers";
			case ChartType.XYScatterLinesMarkers: return "Scatter with Lines and Markers";
			case ChartType.XYScatterLines: return "Scatter with Lines";
			case ChartType.XYScatterSmoothLinesMarkers: return "Scatter with Smooth Lines and Markers";
			case ChartType.XYScatterSmoothLines: return "Scatter with Smooth Lines";
			default: return "";
		}
	}

	/// <summary>
	/// Maps a chart type to its category in two stages: explicit cases that override the group
	/// first, then ChartHelper.GetGroup for the rest; anything left over is None.
	/// </summary>
	internal static ChartTypeCategory ChartTypeToText(ChartType ct)
	{
		switch (ct)
		{
			case ChartType.Bubble:
			case ChartType.Bubble3DEffect:
				return ChartTypeCategory.Bubble;

			// Column3D is answered here with None, ahead of the group lookup below, so it never
			// reaches the Column3D group case.
			case ChartType.Column3D:
				return ChartTypeCategory.None;

			case ChartType.Radar:
			case ChartType.RadarFilled:
			case ChartType.RadarMarkers:
				return ChartTypeCategory.Radar;

			case ChartType.StockHLC:
			case ChartType.StockOHLC:
			case ChartType.StockVHLC:
			case ChartType.StockVOHLC:
				return ChartTypeCategory.Stock;
		}

		// Bubble, radar and stock types have already returned above, so only the remaining types
		// are classified by their group.
		switch (ChartHelper.GetGroup(ct))
		{
			case ChartTypeGroup.Area:
			case ChartTypeGroup.Area3D:
				return ChartTypeCategory.Area;

			case ChartTypeGroup.Bar:
			case ChartTypeGroup.Bar3D:
				return ChartTypeCategory.Bar;

			case ChartTypeGroup.Column:
			case ChartTypeGroup.Column3D:
				return ChartTypeCategory.Column;

			case ChartTypeGroup.Doughnut:
				return ChartTypeCategory.Doughnut;

			case ChartTypeGroup.Line:
			case ChartTypeGroup.Line3D:
				return ChartTypeCategory.Line;

			case ChartTypeGroup.Pie:
			case ChartTypeGroup.Pie3D:
				return ChartTypeCategory.Pie;

			case ChartTypeGroup.Radar:
				return ChartTypeCategory.Radar;

			case ChartTypeGroup.Scatter:
				return ChartTypeCategory.Scatter;

			case ChartTypeGroup.Surface:
				return ChartTypeCategory.Surface;
		}
		return ChartTypeCategory.None;
	}

	/// <summary>
	/// Doughnut, Surface and None have no label and return an empty string; the Line label comes
	/// from NodeNameLine, whose text is also "Line".
	/// </summary>
	internal static string ChartCategoryToText(ChartTypeCategory ctc)
	{
		switch (ctc)
		{
			case ChartTypeCategory.Column:
				return "Column";
			case ChartTypeCategory.Line:
				return NodeNameLine;
			case ChartTypeCategory.Pie:
				return "Pie";
			case ChartTypeCategory.Bar:
				return "Bar";
			case ChartTypeCategory.Area:
				return "Area";
			case ChartTypeCategory.Scatter:
				return "Scatter";
			case ChartTypeCategory.Stock:
				return "Stock";
			case ChartTypeCategory.Bubble:
				return "Bubble";
			case ChartTypeCategory.Radar:
				return "Radar";
		}
		return "";
	}

	internal static List<string> ToString(ChartTypeCategory[] ctcList)
	{
		List<string> strList = new List<string>();
		for (int i = 0; i < ctcList.Length; i++)
			strList.Add(ChartCategoryToText(ctcList[i]));
		return strList;
	}

	/// <summary>
	/// An empty or unmatched name returns None, since None is not in ChartTypeCategoryList.
	/// </summary>
	internal static ChartTypeCategory ParseChartCategory(string name)
	{
		for (int i = 0; i < Shared.ChartTypeCategoryList.Length; i++)
		{
			ChartTypeCategory ctc = Shared.ChartTypeCategoryList[i];
			if (string.Equals(ChartCategoryToText(ctc), name))
				return ctc;
		}
		return ChartTypeCategory.None;
	}

	/// <summary>
	/// With visual styles the rectangle is shrunk by one pixel in each direction before the border
	/// is drawn; without them a flat or sunken 3-D border is drawn at full size, depending on
	/// drawAsBordered.
	/// </summary>
	static internal void DrawHover(System.Drawing.Graphics g, Rectangle rect, bool drawAsBordered)
	{
		if (VisualStyleRenderer.IsSupported)
		{
			rect.Width--;
			rect.Height--;
			ControlPaint.DrawVisualStyleBorder(g, rect);
		}
		else
			ControlPaint.DrawBorder3D(g, rect, drawAsBordered ? Border3DStyle.Flat : Border3DStyle.Sunken);
	}

	/// <summary>
	/// Draws text centered in the button using the default UI font at a scaled pixel height.
	/// Passing scaledX overrides the horizontal position, and -1 means center. The measured size is
	/// returned so callers can lay out next to the text.
	/// </summary>
	static internal Size DrawText(System.Drawing.Graphics graphics, GraphicsScaling gs, FontStyle fontStyle, System.Drawing.Rectangle button, string text, bool enabled, int scaledX = -1)
	{
		System.Drawing.Font f = SystemFonts.DefaultFont;
		int height = (int)Math.Round(11.0);
		int scaledHeight = gs.GetScaledDimension(height);
		using (System.Drawing.Font font = new System.Drawing.Font(f.Name, scaledHeight, fontStyle, System.Drawing.GraphicsUnit.Pixel))
		{
			System.Drawing.Size textSize = TextRenderer.MeasureText(graphics, text, font);
			System.Drawing.Point textPoint = new System.Drawing.Point();
			// Example: for a button at X 10 and width 50 with text measuring 30 wide, X = 10 + 1 +
			// (50 - 30) / 2 = 21; integer division drops half pixels.
			textPoint.X = scaledX == -1 ? button.X + 1 + (button.Width - textSize.Width) / 2 : scaledX;
			textPoint.Y = button.Y + (button.Height - textSize.Height) / 2;
			// Disabled text is drawn in SystemColors.GrayText, enabled text in WindowText.
			System.Drawing.Color textColor = enabled ? SystemColors.WindowText : SystemColors.GrayText;
			TextRenderer.DrawText(graphics, text, font, textPoint, textColor);
			return textSize;
		}
	}

	/// <summary>
	/// The border rectangle is reduced by one pixel because Graphics.DrawRectangle paints one pixel
	/// beyond Width and Height; without this the outline would spill past the button.
	/// </summary>
	internal static void DrawDropButton(System.Drawing.Graphics graphics, Rectangle buttonBorder, Rectangle buttonArea, bool mouseOver)
	{
		buttonBorder.Width--;
		buttonBorder.Height--;
		if (mouseOver)
			DrawHover(graphics, buttonBorder);
		else
		{
			graphics.FillRectangle(SystemBrushes.ButtonFace, buttonBorder);
			graphics.DrawRectangle(SystemPens.ControlDark, buttonBorder);
		}
		// Unit-space coordinates centered on the origin: a flat edge at y -0.25 and the tip at y
		// 0.25. With y growing downward, this makes a downward-pointing arrow that DrawTriangles
		// maps into buttonArea.
		PointF[] points =
		{ 
			new PointF(-0.5f, -0.25f), 
			new PointF(0.5f, -0.25f), 
			new PointF(0.0f, 0.25f),
		};
		DrawTriangles(graphics, buttonArea, points);
	}

	/// <summary>
	/// The polygon is transformed by GeometryHelper.DrawAsShape against r before it is filled; the
	/// path is disposed in finally even when drawing throws.
	/// </summary>
	static internal void DrawTriangles(System.Drawing.Graphics graphics, Rectangle r, PointF[] points)
	{
		GraphicsPath gp = new GraphicsPath();
		try
		{
			gp.AddPolygon(points);
			GeometryHelper.DrawAsShape(gp, r, 0.0, false, false);
			graphics.FillPath(SystemBrushes.ControlDarkDark, gp);
		}
		finally
		{
			gp.Dispose();
		}
	}

	/// <summary>
	/// When GeometryHelper reports visual-style OS integration, the system highlight brush and pen
	/// are used. Otherwise a brush and pen are built from ProfessionalColors for this call only.
	/// </summary>
	static internal void DrawHover(System.Drawing.Graphics graphics, Rectangle r)
	{
		if (GeometryHelper.VisualStylesOSIntegrationEnabled())
		{
			graphics.FillRectangle(SystemBrushes.Highlight, r);
			graphics.DrawRectangle(SystemPens.HighlightText, r);
		}
		else
		{
			// These are created per call and disposed in finally; the SystemBrushes and SystemPens
			// objects in the other branch are shared system objects and are not disposed.
			Brush b = new SolidBrush(ProfessionalColors.ButtonSelectedGradientEnd);
			Pen p = new Pen(ProfessionalColors.ButtonSelectedHighlightBorder);
			try
			{
				graphics.FillRectangle(b, r);
				graphics.DrawRectangle(p, r);
			}
			finally
			{
				b.Dispose();
				p.Dispose();
			}
		}
	}

	/// <summary>
	/// Draws a check mark over a hover background: a short stroke down to a vertex and a longer
	/// stroke up to the right. Example: with center (10, 10) and a scaled delta of 3, the strokes
	/// run from (7, 10) to (10, 13) and from (16, 7) to (10, 13).
	/// </summary>
	internal static void Draw0Symbol(System.Drawing.Graphics graphics, GraphicsScaling gs, Rectangle r)
	{
		DrawHover(graphics, r);
		using (Pen p = new Pen(System.Drawing.Color.Black, 2))
		{
			int centerX = (r.Left + r.Right) / 2;
			int centerY = (r.Top + r.Bottom) / 2;
			int delta = gs.GetScaledDimension(3);
			int x, y;

			x = centerX - delta;
			y = centerY;
			int x2 = centerX;
			int y2 = centerY + delta;
			graphics.DrawLine(p, x, y, x2, y2);

			x = centerX + delta * 2;
			y = centerY - delta;
			graphics.DrawLine(p, x, y, x2, y2);
		}
	}

	/// <summary>
	/// CursorID.Null and any unlisted ID return null; DragMove and DragCopy both map to the default
	/// cursor, and CellSelect shares the cross cursor from CursorResources.
	/// </summary>
	internal static Cursor CursorKindToCursor(CursorID cursorID)
	{
		switch (cursorID)
		{
			case CursorID.Null: return null;
			case CursorID.Arrow: return System.Windows.Forms.Cursors.Arrow;
			case CursorID.Default: return System.Windows.Forms.Cursors.Default;
			case CursorID.Hand: return System.Windows.Forms.Cursors.Hand;
			case CursorID.IBeam: return System.Windows.Forms.Cursors.IBeam;
			case CursorID.SizeAll: return System.Windows.Forms.Cursors.SizeAll;
			case CursorID.SizeNeSw: return System.Windows.Forms.Cursors.SizeNESW;
			case CursorID.SizeNS: return System.Windows.Forms.Cursors.SizeNS;
			case CursorID.SizeNwSe: return System.Windows.Forms.Cursors.SizeNWSE;
			case CursorID.SizeWE: return System.Windows.Forms.Cursors.SizeWE;
			case CursorID.AutoFill: return CursorResources.AutoFillCursor;
			case CursorID.Cross: return CursorResources.CrossCursor;
			case CursorID.DownArrow: return CursorResources.DownArrowCursor;
			case CursorID.ResizeWE: return CursorResources.ResizeWECursor;
			case CursorID.ResizeNS: return CursorResources.ResizeNSCursor;
			case CursorID.RightArrow: return CursorResources.RightArrowCursor;
			case CursorID.DragMove: return System.Windows.Forms.Cursors.Default;
			case CursorID.DragCopy: return System.Windows.Forms.Cursors.Default;
			case CursorID.CellSelect: return CursorResources.CrossCursor;
			case CursorID.UnhideWE: return CursorResources.UnhideWECursor;
			case CursorID.UnhideNS: return CursorResources.UnhideNSCursor;
		}
		return null;
	}

	/// <summary>
	/// Translates the WinForms key into the library's KeyCode by enum name, so only keys whose Keys
	/// name also exists in KeyCode survive; others become KeyCode.None. Modifier flags come from
	/// the event, and the scroll-lock state is read at the moment of the call.
	/// </summary>
	internal static KeyShortcut ToKeyShortcut(KeyEventArgs kea)
	{
		KeyCode k;
		if (!Enum.TryParse(Enum.GetName(typeof(Keys), kea.KeyCode), out k))
			k = KeyCode.None;
		var sgkea = new KeyShortcut(k, kea.Control, kea.Alt, kea.Shift, IsScrollLock, kea.Handled);
		sgkea.SuppressKeyPress = kea.SuppressKeyPress;
		return sgkea;
	}

	/// <summary>
	/// Accepts YES, Y, NO or N and then falls back to the parser's own boolean form. In every case
	/// the whole input must be consumed. "YES" is tried before "Y" so that the longer word is
	/// matched completely instead of leaving "ES" behind and failing AtEnd.
	/// </summary>
	static internal bool TryParse(WorkbookImpl workbook, string s, out bool value)
	{
		SharedParser p = new SharedParser(workbook.GetExcelFile(), s);
		if (p.TryMatch("YES") || p.TryMatch("Y"))
		{
			value = true;
			return p.AtEnd();
		}
		if (p.TryMatch("NO") || p.TryMatch("N"))
		{
			value = false;
			return p.AtEnd();
		}
		return p.TryGetBool(out value) && p.AtEnd();
	}

	/// <summary>
	/// Tries three readings in order: DateTime.TryParse with the current culture, a plain number
	/// taken as a date serial, and the workbook's date syntax with the current year as the default
	/// year. Only the last two are checked against the workbook's 1900 or 1904 date system.
	/// </summary>
	static internal bool TryParse(WorkbookImpl workbook, string s, out DateTime value)
	{
		if (DateTime.TryParse(s, out value))
			return true;

		int format = 0;
		double d;
		if (!TryParse(workbook.GetExcelFile(), s, out d))
		{
			SharedParser p = new SharedParser(workbook.GetExcelFile(), s);
			if (!p.TryGetDate(ref d, ref format, workbook.Date1904, DateTime.Today.Year, false))
				return false;
		}
		// A serial that parsed but is outside the valid range for the workbook's date system fails
		// here; a valid one becomes a local-kind DateTime.
		if (DateSerial.IsValid(d, workbook.Date1904))
		{
			value = new DateTime(DateSerial.ToTicks(d, workbook.Date1904), DateTimeKind.Local);
			return true;
		}
		return false;
	}

	/// <summary>
	/// trim defaults to true; the text is passed through NormalizeText before it is returned.
	/// </summary>
	static internal string GetText(TextBox tb, bool trim = true)
	{
		return NormalizeText(tb.Text, trim);
	}

	/// <summary>
	/// A null text is treated as empty, and the setter is skipped when the text already matches, so
	/// nothing attached to the Text setter runs for a no-op.
	/// </summary>
	static internal void SetTextIfChanged(Control c, string text)
	{
		if (text == null)
			text = string.Empty;
		if (c.Text != text)
			c.Text = text;
	}

	/// <summary>
	/// Each bound is compared and assigned on its own, so an unchanged left or top is never
	/// written.
	/// </summary>
	static internal void SetBoundsIfChanged(Control c, int left, int top, int width, int height)
	{
		if (c.Left != left)
			c.Left = left;
		if (c.Top != top)
			c.Top = top;
		if (c.Width != width)
			c.Width = width;
		if (c.Height != height)
			c.Height = height;
	}

	/// <summary>
	/// Reads the live toggle state of the Scroll Lock key on every access; nothing is cached.
	/// </summary>
	public static bool IsScrollLock { get { return Control.IsKeyLocked(Keys.Scroll); } }

	/// <summary>
	/// Copies back only the two flags a handler can change, so the WinForms event sees whether the
	/// shortcut was handled.
	/// </summary>
	static internal void SetKeyEventArgsFromKey(KeyEventArgs kea, KeyShortcut sgkea)
	{
		kea.Handled = sgkea.Handled;
		kea.SuppressKeyPress = sgkea.SuppressKeyPress;
	}

	/// <summary>
	/// Modifier state is read from Control.ModifierKeys when this runs, not from the event itself.
	/// </summary>
	static internal KeyPressInfo ToKeyPressInfo(KeyPressEventArgs kpea)
	{
		string s = kpea.KeyChar.ToString();
		Keys keys = System.Windows.Forms.Control.ModifierKeys;

		return new KeyPressInfo(s, (keys & Keys.Control) != 0, (keys & Keys.Alt) != 0, (keys & Keys.Shift) != 0, kpea.Handled);
	}

	/// <summary>
	/// Writes back both the handled flag and the character, so a handler can replace the typed
	/// character.
	/// </summary>
	static internal void SetKeyPressEventArgsFromKeyPress(KeyPressEventArgs kpea, KeyPressInfo sgkpea)
	{
		kpea.Handled = sgkpea.Handled;
		kpea.KeyChar = sgkpea.KeyChar;
	}

	/// <summary>
	/// As with key presses, Ctrl, Alt and Shift are sampled from Control.ModifierKeys at call time.
	/// </summary>
	static internal MouseInfo ToMouseInfo(MouseEventArgs mea)
	{
		Keys keys = System.Windows.Forms.Control.ModifierKeys;

		return new MouseInfo(mea.Button, mea.Clicks, mea.X, mea.Y, mea.Delta,
			(keys & Keys.Control) != 0, (keys & Keys.Alt) != 0, (keys & Keys.Shift) != 0);
	}

	/// <summary>
	/// Each WinForms scroll type maps to the ScrollDirection member of the same name; any other
	/// value is reported as EndScroll.
	/// </summary>
	static internal ScrollInfo ToScrollInfo(ScrollEventArgs args)
	{
		ScrollDirection direction;
		switch (args.Type)
		{
			case ScrollEventType.EndScroll: direction = ScrollDirection.EndScroll; break;
			case ScrollEventType.First: direction = ScrollDirection.First; break;
			case ScrollEventType.Last: direction = ScrollDirection.Last; break;
			case ScrollEventType.LargeDecrement: direction = ScrollDirection.LargeDecrement; break;
			case ScrollEventType.LargeIncrement: direction = ScrollDirection.LargeIncrement; break;
			case ScrollEventType.SmallDecrement: direction = ScrollDirection.SmallDecrement; break;
			case ScrollEventType.SmallIncrement: direction = ScrollDirection.SmallIncrement; break;
			case ScrollEventType.ThumbPosition: direction = ScrollDirection.ThumbPosition; break;
			case ScrollEventType.ThumbTrack: direction = ScrollDirection.ThumbTrack; break;
			default: direction = ScrollDirection.EndScroll; break;
		}

		return new ScrollInfo(direction, args.NewValue);
	}

	/// <summary>
	/// Overwrites the event's NewValue with the scroll bar's current Value, so sender must be a
	/// ScrollBar or the cast throws.
	/// </summary>
	static internal void SetScrollEventArgsFromSgScroll(object sender, ScrollEventArgs args, ScrollInfo sgScroll)
	{
		args.NewValue = ((ScrollBar)sender).Value;
	}

	/// <summary>
	/// Collects axes group by group, category before value, skipping missing ones, so the result
	/// holds at most four entries. For example, a chart with only a primary group gives its
	/// category and value axes.
	/// </summary>
	static internal List<IAxis> GetAllAxes(IChart sgc)
	{
		List<IAxis> axisList = new List<IAxis>(2);
		for (int inAxGr = 0; inAxGr < 2; inAxGr++)
		{
			IAxis x = Shared.GetAxis(sgc, inAxGr, AxisType.Category);
			if (x != null)
				axisList.Add(x);
			IAxis y = Shared.GetAxis(sgc, inAxGr, AxisType.Value);
			if (y != null)
				axisList.Add(y);
		}
		return axisList;
	}

	/// <summary>
	/// Returns null when the chart is null, when the requested group index is beyond the chart's
	/// axis groups, or when that group has no axis of the requested type.
	/// </summary>
	static internal IAxis GetAxis(IChart sgc, int axisGroup, AxisType axisType)
	{
		if (sgc != null)
		{
			// The cast needs the chart's Axes to be the concrete AxisGroup.Collection.
			AxisGroup.Collection axColl = (AxisGroup.Collection)sgc.Axes;
			if (axColl.GetCount() > axisGroup)
			{
				AxisGroup ax = axColl.GetItem(axisGroup);
				if (ax.GetAxisTypes().Contains(axisType, false))
					return ax.GetAxis(axisType);
			}
		}
		return null;
	}

	static internal string GetAxisLabel(IAxis ax)
	{
		return GetAxisLabel(ax, (int)ax.AxisGroup, ax.Type);
	}

	/// <summary>
	/// Builds a label from the axis role and group: value axes are "Value Y", series axes "Series
	/// Z", and category axes depend on their actual scale type. Group 0 is tagged Primary and any
	/// other group Secondary. Example: a date-scaled category axis in group 1 gives "Date X
	/// (Secondary)".
	/// </summary>
	static internal string GetAxisLabel(IAxis ax, int axisGroup, AxisType axisType)
	{
		string suffixLabel;
		switch (axisType)
		{
			default:
			case AxisType.Value:
				suffixLabel = "Value Y";
				break;

			case AxisType.Category:
				// With no axis object, the scale type is taken as Category, so the label becomes
				// "Category X".
				AxisScaleKind st = ax != null ? ((Axis)ax).GetActualScaleType() : AxisScaleKind.Category;
				switch (st)
				{
					default:
					case AxisScaleKind.Value:
						suffixLabel = "Value X";
						break;
					case AxisScaleKind.Category:
						suffixLabel = "Category X";
						break;
					case AxisScaleKind.Date:
						suffixLabel = "Date X";
						break;
				}
				break;

			case AxisType.Series:
				suffixLabel = "Series Z";
				break;
		}
		if (axisGroup == 0)
			suffixLabel += " (Primary)";
		else
			suffixLabel += " (Secondary)";
		return suffixLabel;
	}

	/// <summary>
	/// A null axis reports AxisVisibility.None; otherwise the tick-mark visibility for the axis's
	/// default type is returned.
	/// </summary>
	static internal AxisVisibility GetVisible(IAxis ax)
	{
		if (ax == null)
			return AxisVisibility.None;
		Axis ca = (Axis)ax;
		return ca.GetTickMarksVisibility(ca.GetDefaultAxisType());
	}

	/// <summary>
	/// Reads the series' single value array and returns its value count, its values and whether its
	/// address type is a reference; the casts require the concrete Series type.
	/// </summary>
	static internal void GetCountAndEncodedAddress(ISeries s, out SeriesValueCount count, out SeriesValues cvs, out bool isReference)
	{
		Series coreSeries = (Series)s;
		SeriesArrays sa = coreSeries.GetArrays();
		isReference = ChartHelper.IsReference(sa.GetAddressType());
		SeriesArrayIndex inAry = sa.GetSingleArray();
		SeriesArray array = sa.GetArray(inAry);
		count = sa.GetArrayValueCount(inAry);
		cvs = coreSeries.GetSeriesValues(sa, array);
	}

	/// <summary>
	/// A user-set name wins. Otherwise MovingAvg is shown as "Moving Avg" and every other type by
	/// its enum name.
	/// </summary>
	static internal string GetTrendlineName(ITrendline trendline)
	{
		if (!trendline.NameIsAuto)
			return trendline.Name;
		if (trendline.Type == TrendlineType.MovingAvg)
			return "Moving Avg";
		return trendline.Type.ToString();
	}

	/// <summary>
	/// Only worksheets and charts have a page setup; any other printable gives null. Fetching a
	/// page setup also marks it used through SetUsed(true), so calling this is not free of side
	/// effects.
	/// </summary>
	static internal IPageSetup GetPageSetup(IPrintable printable)
	{
		IPageSetup pageSetup;
		if (printable is IWorksheet)
			pageSetup = ((IWorksheet)printable).PageSetup;
		else if (printable is IChart)
			pageSetup = ((IChart)printable).PageSetup;
		else
			pageSetup = null;
		if (pageSetup != null)
			((PageSetupImpl)pageSetup).SetUsed(true);
		return pageSetup;
	}

	/// <summary>
	/// Uses 72 points per inch, so 144 points is 2 inches; ToStringInches formats the result
	/// through the shared invariant formatter.
	/// </summary>
	static internal double PointsToInches(double points)
	{
		return points / 72.0;
	}

	static internal string ToStringInches(ExcelFile ef, double points)
	{
		return ToString(ef, PointsToInches(points));
	}

	static internal double InchesToPoints(double inches)
	{
		return inches * 72.0;
	}

	/// <summary>
	/// Restores a persisted form: a first pass puts it on the screen of the saved point, sizable
	/// forms get their saved or default size, optionally DPI-scaled, and a final pass either
	/// centers it or clamps the saved position into view. Saved values of -1 for both coordinates,
	/// or for both dimensions, mean nothing was saved.
	/// </summary>
	static internal void RestoreFormPlacement(Designer d, object sender, EventArgs e)
	{
		Form form = (Form)sender;
		IPersistentForm persistentForm = (IPersistentForm)sender;
		int x, y, width, height, defaultWidth, defaultHeight;
		bool scale;
		persistentForm.GetPlacement(out x, out y, out width, out height, out defaultWidth, out defaultHeight, out scale);
		Point location = new Point(x, y);
		bool useDefaultLocation = x == -1 && y == -1;
		// This first pass runs before the size is set, so the screen is chosen from the location
		// alone.
		DisplayFormInBounds(d, form, location, true);
		if (form.FormBorderStyle == FormBorderStyle.Sizable)
		{
			Size size = new Size(width, height);
			if (width == -1 && height == -1)
				size = new Size(defaultWidth, defaultHeight);
			if (scale)
				size = GetScaledSize(form, size);
			form.Size = size;
		}
		// Without a saved location the form is centered over its owner or saved reference area;
		// with one, it is only pulled back into a visible working area.
		if (useDefaultLocation)
			DisplayFormInBounds(d, form, false);
		else
			DisplayFormInBounds(form, null);
		// PlacementRestored is reported only after both passes have finished.
		persistentForm.PlacementRestored();
	}

	/// <summary>
	/// Saves the size in unscaled units so that it can be scaled again for a different DPI on
	/// restore; fixed-border forms save Size.Empty, which is 0 by 0. The form is then hidden and
	/// removed from the form manager, and the main window is reactivated only when the user closed
	/// the form or no reason was given.
	/// </summary>
	static internal void SaveFormPlacement(Designer d, object sender, FormClosedEventArgs e)
	{
		Form form = (Form)sender;
		IPersistentForm persistentForm = (IPersistentForm)sender;
		Size size = form.FormBorderStyle == FormBorderStyle.Sizable ? ScaleSizeUp(form, form.Size) : Size.Empty;
		persistentForm.SaveSize(size.Width, size.Height);
		form.Hide();
		d.GetFormManager().Remove((IPersistentForm)sender);
		if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
			d.ActivateMainWindow();
	}

	/// <summary>
	/// The owner window is stored in form.Tag before the form is shown, because GetWorkingArea
	/// later uses that Tag as the session key for the owner's saved bounds. Modal display blocks;
	/// modeless returns at once.
	/// </summary>
	static internal void ShowForm(Designer d, object owner, Form form, FormOptions options)
	{
		DialogService service = new DialogService();
		service.SetUiManager(d);
		IWin32Window ownerWindow = service.GetOwnerWindow(owner);
		form.Tag = ownerWindow;
		if (options != null && options.IsModal())
		{
			form.ShowDialog(ownerWindow);
			return;
		}
		form.Show(ownerWindow);
	}

	/// <summary>
	/// Closes and disposes the form after the dialog returns, so callers must read any results they
	/// need from the returned DialogResult and not from the form.
	/// </summary>
	static internal DialogResult ShowModalForm(Designer d, object owner, Form form)
	{
		DialogService service = new DialogService();
		service.SetUiManager(d);
		IWin32Window ownerWindow = service.GetOwnerWindow(owner);
		form.Tag = ownerWindow;
		DialogResult result = form.ShowDialog(ownerWindow);
		form.Close();
		form.Dispose();
		return result;
	}

	/// <summary>
	/// A filter index of 2 preselects the second filter, the Excel workbooks, because
	/// FileDialog.FilterIndex counts from 1.
	/// </summary>
	static internal string OpenFileDialog()
	{
		return DisplayOpenDialog("Open", "All Files (*.*)|*.*|Microsoft Excel Workbooks (*.xlsx;*.xlsm;*.xls;*.xlt)|*.xlsx;*.xlsm;*.xls;*.xlt|Text Files (*.txt;*.csv)|*.txt;*.csv", 2);
	}

	static internal string OpenPictureDialog()
	{
		// Index 2 here preselects the "All Pictures" filter.
		return DisplayOpenDialog("Insert Picture", "All Files (*.*)|*.*|All Pictures (*.emf;*.wmf;*.jpg;*.jpeg;*.png;*.bmp;*.dib;*.rle;*.gif)|*.emf;*.wmf;*.jpg;*.jpeg;*.png;*.bmp;*.dib;*.rle;*.gif|Windows Metafile (*.emf;*.wmf)|*.emf;*.wmf|JPEG File Interchange Format (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphics (*.png)|*.png|Windows Bitmap (*.bmp;*.dib;*.rle)|*.bmp;*.dib;*.rle|Graphics Interchange Format (*.gif)|*.gif", 2);
	}

	/// <summary>
	/// Returns the chosen path, or null when the dialog is cancelled or closed.
	/// </summary>
	static internal string DisplayOpenDialog(string title, string filter, int filterIndex)
	{
		OpenFileDialog dialog = new OpenFileDialog();
		dialog.Title = title;
		dialog.Filter = filter;
		dialog.FilterIndex = filterIndex;
		if (dialog.ShowDialog() == DialogResult.OK)
			return dialog.FileName;
		return null;
	}

	/// <summary>
	/// ToFileFormat derives the format from the name and may rewrite fileName through its ref
	/// parameter before the dialog opens.
	/// </summary>
	static internal DialogResult DisplaySaveDialog(System.ComponentModel.CancelEventHandler invoke, string fileName, object tag)
	{
		FileFormat fileFormat = ToFileFormat(fileName, ref fileName);
		return DisplaySaveDialog(invoke, fileName, fileFormat, tag);
	}

	/// <summary>
	/// Validation and saving happen in the FileOk handler passed in, which can cancel to keep the
	/// dialog open; tag reaches that handler through the dialog's Tag.
	/// </summary>
	static internal DialogResult DisplaySaveDialog(System.ComponentModel.CancelEventHandler invoke, string fileName, FileFormat fileFormat, object tag)
	{
		SaveFileDialog dialog = new SaveFileDialog();
		dialog.Tag = tag;

		fileName = GetOSSafeDiskFileName(fileName);
		dialog.FileName = fileName;
		dialog.Filter = "Microsoft Excel Workbook (*.xlsx)|*.xlsx|Microsoft Excel Macro-Enabled Workbook (*.xlsm)|*.xlsm|Microsoft Excel 97-2003 Workbook (*.xls)|*.xls|Unicode Text (*.txt)|*.txt|CSV (Comma delimited) (*.csv)|*.csv";
		// ToFilterIndex must agree with the order of the five filters in the string above.
		dialog.FilterIndex = ToFilterIndex(fileFormat);
		dialog.FileOk += invoke;
		return dialog.ShowDialog();
	}

	/// <summary>
	/// Indexes FontStyles directly. Example: bold without italic returns entry 2, "Bold", and both
	/// flags return entry 3, "Bold Italic".
	/// </summary>
	static internal string GetFontStyle(bool bold, bool italic)
	{
		if (bold)
		{
			if (!italic)
				return FontStyles[2];
			return FontStyles[3];
		}
		if (italic)
			return FontStyles[1];
		return FontStyles[0];
	}

	/// <summary>
	/// Text not in FontStyles gives index -1, so both flags come out false, the same as "Regular".
	/// </summary>
	static internal void SetFontStyle(string fontStyle, out bool bold, out bool italic)
	{
		int index = FontStyles.IndexOf(fontStyle);
		bold = index == 2 || index == 3;
		italic = index == 1 || index == 3;
	}

	/// <summary>
	/// Set a collection into a List or ComboBox, specifying if the
	/// first item should be selected or not.
	/// </summary>
	/// <param name="control">ComboBox or List</param>
	/// <param name="strColl">String collection to set.</param>
	/// <param name="selectFirstItem">
	/// True for the first item to be selected, false otherwise.
	/// </param>
	static internal void SetStringCollection(ListControl control, StringCollection strColl, bool selectFirstItem)
	{
		// A null collection leaves the control untouched rather than clearing it.
		if (strColl == null)
			return;
		SetList(control, ToStringList(strColl), selectFirstItem);
	}

	/// <summary>
	/// Assigns the List collection to the ListControl.
	/// </summary>
	/// <param name="control">ListComboBox or ListBox.</param>
	/// <param name="strings">List to set.</param>
	static internal void SetList(ListControl control, List<string> strings)
	{
		SetList(control, strings, false);
	}

	/// <summary>
	/// Assigns the List collection to the ListControl.
	/// </summary>
	/// <param name="control">ListComboBox or ListBox.</param>
	/// <param name="strings">List to set.</param>
	/// <param name="selectFirstItem">
	/// True for the first item to be selected, false otherwise.
	/// </param>
	static internal void SetList(ListControl control, List<string> strings, bool selectFirstItem)
	{
		// Existing items are replaced, not merged; any ListControl that is not a ListBox is
		// handled as a ComboBox.
		if (strings == null)
			return;

		if (control is ListBox)
		{
			ListBox lb = control as ListBox;
			if (lb.Items.Count > 0)
				lb.Items.Clear();
			// AddRange inserts all items in one call, in list order.
			lb.Items.AddRange(strings.ToArray());
			if (selectFirstItem && lb.Items.Count > 0)
				lb.SelectedIndex = 0;
		}
		else
		{
			ComboBox cb = control as ComboBox;
			if (cb.Items.Count > 0)
				cb.Items.Clear();
			cb.Items.AddRange(strings.ToArray());
			if (selectFirstItem && cb.Items.Count > 0)
				cb.SelectedIndex = 0;
		}
	}

	/// <summary>
	/// Set the supplied List into the ListControl, but only if the contents of
	/// the ListControl is not the same.
	/// </summary>
	/// <param name="control">ListBox or ComboBox to set.</param>
	/// <param name="stringList">List containing the new items.</param>
	static internal void SetListItemsIfChanged(ListControl control, List<string> stringList)
	{
		// The control is repopulated only when ItemsEqual reports a difference, so an unchanged
		// list keeps its current selection.
		System.Collections.IList items;
		if (control is System.Windows.Forms.ListBox)
			items = (control as ListBox).Items;
		else
			items = (control as ComboBox).Items;
		if (!ItemsEqual(stringList.ToArray(), items))
			SetList(control, stringList);
	}

	/// <summary>
	/// Convert combo box items into a string collection.
	/// </summary>
	/// <param name="comboBox">The ComboBox to extract items from.</param>
	/// <returns>
	/// StringCollection containing the items in the ComboBox, or null if it has none.
	/// </returns>
	static internal StringCollection GetStringCollection(System.Windows.Forms.ComboBox comboBox)
	{
		// An empty combo returns null rather than an empty collection, which SetStringCollection
		// in turn ignores.
		if (comboBox.Items.Count > 0)
		{
			StringCollection coll = new StringCollection();
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				string s = comboBox.Items[i].ToString();
				coll.Add(s);
			}
			return coll;
		}
		return null;
	}

	/// <summary>
	/// Moves the current text to the top of the items, adding it when absent, and trims the list to
	/// maxItems. Example: with maxItems 3, items a, b, c and text d, the list becomes d, a, b.
	/// Empty text changes nothing.
	/// </summary>
	static internal void MoveItemToTop(ComboBox cb, int maxItems)
	{
		string text = cb.Text;

		if (text.Length > 0)
		{
			if (cb.Items.IndexOf(text) != 0)
			{
				cb.Items.Remove(text);
				cb.Items.Insert(0, text);
				while (cb.Items.Count > maxItems)
					cb.Items.RemoveAt(maxItems);
			}
			cb.SelectedItem = text;
		}
	}

	/// <summary>
	/// Returns the widest measured width, using NoPadding and an empty constraint size. Only the
	/// first maxStringsToMeasure strings are measured, but a value of 0 or less never triggers the
	/// break, so every string is measured; an empty list gives 0.
	/// </summary>
	static internal int MeasureStrings(System.Drawing.Graphics g, System.Drawing.Font font, List<string> strings, int maxStringsToMeasure)
	{
		int maxWidth = 0;
		System.Drawing.Size size = Size.Empty;
		TextFormatFlags flags = TextFormatFlags.NoPadding;
		for (int i = 0; i < strings.Count; i++)
		{
			string s = strings[i];
			int width = TextRenderer.MeasureText(g, s, font, size, flags).Width;
			maxWidth = Math.Max(maxWidth, width);
			if (i + 1 == maxStringsToMeasure)
				break;
		}
		return maxWidth;
	}

	/// <summary>
	/// A null list means the combo's current items are measured. The width adds the drop-down
	/// padding, plus a scroll bar width when the items exceed MaxDropDownItems, and
	/// GetDropDownWidth combines it with the combo width and the scaled maximum.
	/// </summary>
	static internal void AutoSizeDropDownWidth(System.Windows.Forms.ComboBox comboBox, List<string> strings)
	{
		using (System.Drawing.Graphics g = comboBox.CreateGraphics())
		{
			if (strings == null)
			{
				strings = new List<string>();
				System.Windows.Forms.ComboBox.ObjectCollection items = comboBox.Items;
				for (int i = 0; i < items.Count; i++)
					strings.Add(items[i].ToString());
			}
			GraphicsScaling gs = GraphicsScaling.Get(comboBox);
			int c = strings.Count;
			int maxWidth = MeasureStrings(g, comboBox.Font, strings, c);
			maxWidth += gs.GetDropDownPadding();
			if (strings.Count > comboBox.MaxDropDownItems)
				maxWidth += gs.GetScrollBarWidth();
			comboBox.DropDownWidth = GetDropDownWidth(comboBox.Width, maxWidth, gs.GetMaxDropDownWidth());
		}
	}

	/// <summary>
	/// Make all separators visible again, then hide any separators left
	/// dangling at the end of the visible items.
	/// </summary>
	/// <param name="items">Items collection to update.</param>
	static internal void RemoveToolStripSeparators(ToolStripItemCollection items)
	{
		// First makes every separator visible, then hides the last visible item for as long as it
		// is a separator. Example: items File, separator, separator end with both separators
		// hidden. The loop stops when the last visible item is not a separator or when nothing
		// visible is left.
		RemoveSeparators(items);
		for (ToolStripItem tsi = GetLastToolStripItem(items); tsi is ToolStripSeparator; tsi = GetLastToolStripItem(items))
			tsi.Visible = false;
	}

	/// <summary>
	/// Toggle all separators to visible.
	/// </summary>
	/// <param name="items">Items collection to modify.</param>
	static private void RemoveSeparators(ToolStripItemCollection items)
	{
		for (int i = 0; i < items.Count; i++)
		{
			ToolStripItem tsi = items[i];
			if (tsi is ToolStripSeparator)
				((ToolStripSeparator)tsi).Visible = true;
		}
	}

	/// <summary>
	/// Return the last visible item of the items collection.
	/// </summary>
	/// <param name="items">Items collection to check.</param>
	/// <returns>
	/// Last visible item in the item collection, or null if none is visible.
	/// </returns>
	static private ToolStripItem GetLastToolStripItem(ToolStripItemCollection items)
	{
		// Scans the whole collection and returns the last visible item, or null when none is
		// visible.
		ToolStripItem last = null;
		for (int i = 0; i < items.Count; i++)
		{
			ToolStripItem tsi = items[i];
			if (tsi.Visible)
				last = tsi;
		}
		return last;
	}

	static internal void CenterFormOnScreen(Form parent)
	{
		foreach (Form child in parent.OwnedForms)
			child.Close();
	}

	/// <summary>
	/// The minimum is DPI-scaled first. The form only grows, never shrinks, and is brought back on
	/// screen only when its size actually changed.
	/// </summary>
	static internal void EnsureFormMinimumSize(Form form, Size size)
	{
		size = GetScaledSize(form, size);
		Size currentSize = form.Size;
		currentSize.Width = Math.Max(currentSize.Width, size.Width);
		currentSize.Height = Math.Max(currentSize.Height, size.Height);
		if (form.Size != currentSize)
		{
			form.Size = currentSize;
			DisplayFormInBounds(form, null);
		}
	}

	/// <summary>
	/// Checks to see if the form intersects the bounds of the screen,
	/// restricts it's size so it is in sight, and moves it back onto the
	/// screen (so it's in bounds), if necessary.
	/// </summary>
	/// <param name="form">Form to check and modify.</param>
	/// <param name="owner">Control whose screen is tried next.</param>
	static internal void DisplayFormInBounds(Form form, Control owner = null)
	{
		// A form already inside the working area of any screen is left alone. Otherwise it is
		// fitted into the working area of its own screen, and FormBoundsTest reports failure only
		// for an empty working area, so the owner's screen and then the primary screen are tried
		// only in that case.
		Rectangle workingArea = Screen.GetWorkingArea(form);
		Rectangle formBounds = form.Bounds;

		// If our form bounds is already contained inside the working area of any
		// screen, then leave it alone.
		//
		foreach (Screen s in Screen.AllScreens)
			if (s.WorkingArea.Contains(formBounds))
				return;

		// The owner fallback tries the passed owner first, then form.Owner, then form.ParentForm.
		if (FormBoundsTest(form, workingArea, formBounds))
			return;

		if (owner == null)
			owner = form.Owner;
		if (owner == null)
			owner = form.ParentForm;

		if (owner != null)
		{
			workingArea = Screen.GetWorkingArea(owner);
			if (FormBoundsTest(form, workingArea, formBounds))
				return;
		}

		// If we made it this far, we weren't contained inside any of the
		// computer's screens, so just move the form the primary screen
		// and be done with it.
		workingArea = Screen.PrimaryScreen.WorkingArea;
		FormBoundsTest(form, workingArea, formBounds);
	}

	/// <summary>
	/// Shrinks the bounds to fit the working area, then shifts them back inside, right and bottom
	/// first, then left and top. Example: in a 1920 by 1040 area at the origin, a 400 by 300 form
	/// at X 1800 moves to X 1520. Location and size are written only when they change.
	/// </summary>
	static bool FormBoundsTest(Form form, Rectangle workingArea, Rectangle formBounds)
	{
		if (workingArea.IsEmpty)
			return false;

		// shrink size as needed
		if (formBounds.Width > workingArea.Width)
			formBounds.Width = workingArea.Width;
		if (formBounds.Height > workingArea.Height)
			formBounds.Height = workingArea.Height;

		// move window back into working area as needed
		if (formBounds.Right > workingArea.Right)
			formBounds.X -= (formBounds.Right - workingArea.Right);
		if (formBounds.Bottom > workingArea.Bottom)
			formBounds.Y -= (formBounds.Bottom - workingArea.Bottom);
		if (formBounds.X < workingArea.X)
			formBounds.X = workingArea.X;
		if (formBounds.Y < workingArea.Y)
			formBounds.Y = workingArea.Y;

		if (form.Location != formBounds.Location)
			form.Location = formBounds.Location;
		if (form.Size != formBounds.Size)
			form.Size = formBounds.Size;

		return true;
	}

	/// <summary>
	/// Picks the screen to move to and the rectangle to center over. An owner form provides both
	/// its screen and its bounds. Otherwise the designer session string stored under form.Tag is
	/// read as a rectangle, and any failure there is swallowed. The last fallback is the form's own
	/// screen for both.
	/// </summary>
	private static void GetWorkingArea(Designer d, Form form,
		out Rectangle gotoScreen, out Rectangle fromScreen)
	{
		Form owner = form.Owner;
		if (owner == null)
			owner = form.ParentForm;

		if (owner != null)
		{
			gotoScreen = Screen.GetWorkingArea(owner);
			fromScreen = owner.Bounds;
			return;
		}

		if (d != null)
		{
			try
			{
				// form.Tag is the owner window set by ShowForm or ShowModalForm, so the lookup
				// fails, and falls through, for forms shown some other way.
				fromScreen = GeometryHelper.ToRectangle(d.GetSession().GetString(form.Tag));
				gotoScreen = Screen.GetWorkingArea(fromScreen);
				return;
			}
			catch
			{
			}
		}

		gotoScreen = Screen.GetWorkingArea(form);
		fromScreen = gotoScreen;
	}

	/// <summary>
	/// Center the form over its owner, or over its last saved position.
	/// </summary>
	/// <param name="form">Form to check and modify.</param>
	static internal void DisplayFormInBounds(Designer d, Form form, bool keepOwnerInBounds = true)
	{
		// Moves the form onto the right screen first, then centers it over the reference
		// rectangle, clamping only the left and top edges to the target working area. Example:
		// over 100, 100, 800 by 600, a 400 by 300 form lands at 300, 250.
		Rectangle gotoScreen, fromScreen;
		GetWorkingArea(d, form, out gotoScreen, out fromScreen);
		DisplayFormInBounds(d, form, fromScreen.Location, keepOwnerInBounds);

		// center form over owner
		Rectangle formBounds = form.Bounds;
		Point location = new Point(fromScreen.X + (fromScreen.Width - formBounds.Width) / 2, fromScreen.Y + (fromScreen.Height - formBounds.Height) / 2);
		location.X = Math.Max(location.X, gotoScreen.X);
		location.Y = Math.Max(location.Y, gotoScreen.Y);
		form.Location = location;
	}

	/// <summary>
	/// Sets DPI-based autoscaling against a 96 DPI baseline.
	/// </summary>
	static internal void ForceLayout(ContainerControl cont)
	{
		cont.AutoScaleMode = AutoScaleMode.Dpi;
		cont.AutoScaleDimensions = new SizeF(96, 96);
	}

	/// <summary>
	/// validXY is true when both coordinates are -1, which means no location was supplied. With
	/// more than one screen and keepInBounds set, the form jumps to the top-left of the first
	/// working area containing the reference point; a supplied location is then applied directly.
	/// </summary>
	static private void DisplayFormInBounds(Designer d, Form form, Point location, bool keepInBounds)
	{
		bool validXY = location.X == -1 && location.Y == -1;

		// With more than one screen, the form jumps to the working area of the first screen that
		// contains the reference point. With one screen it starts at the origin, and a
		// later DisplayFormInBounds call centers or clamps it.
		if (keepInBounds)
		{
			Screen[] allScreens = Screen.AllScreens;
			if (allScreens.Length > 1)
			{
				Point pt;
				if (validXY)
				{
					Rectangle fromScreen, formBounds;
					// With no location, the reference point is the top-left of the target working
					// area returned by GetWorkingArea.
					GetWorkingArea(d, form, out fromScreen, out formBounds);
					pt = fromScreen.Location;
				}
				else
					pt = location;

				foreach (Screen s in allScreens)
				{
					Rectangle workingArea = s.WorkingArea;
					if (workingArea.Contains(pt))
					{
						form.Location = s.WorkingArea.Location;
						break;
					}
				}
			}
			else
				form.Location = new Point(0,0);
		}
		// A supplied location always overrides the screen jump above; it is not clamped here, and
		// later passes bring it into view.
		if (!validXY)
			form.Location = location;
	}

	/// <summary>
	/// Substitutes the defaults for location and size when both coordinates or both dimensions are
	/// -1. The size is DPI-scaled before it is applied, and the form is then clamped on screen. A
	/// minimized state is restored as Normal so that the form never opens minimized.
	/// </summary>
	static internal void InitFormSizeAndLocation(
		Form form, Control parent, Point location, Point locationDefault, Size size, Size sizeDefault, FormWindowState windowState)
	{
		if (location.X == -1 && location.Y == -1)
			location = locationDefault;
		DisplayFormInBounds(null, form, location, true);
		if (size.Width == -1 && size.Height == -1)
			size = sizeDefault;
		size = GetScaledSize(form, size);
		if (form.Size != size)
			form.Size = size;
		DisplayFormInBounds(form, parent);
		if (windowState == FormWindowState.Minimized)
			windowState = FormWindowState.Normal;
		if (form.WindowState != windowState)
			form.WindowState = windowState;
	}

	/// <summary>
	/// Convert the supplied Logical size to a Device size.
	/// </summary>
	/// <param name="control">Control specifying DPI.</param>
	/// <param name="sz">Logical size to convert.</param>
	static internal Size GetScaledSize(Control control, Size sz)
	{
		// Multiplies logical sizes out to device pixels; ScaleSizeUp is its inverse, so saving
		// with one and restoring with the other keeps sizes stable across DPI changes.
		GraphicsScaling gs = GraphicsScaling.Get(control);
		sz.Width = gs.GetScaledDimension(sz.Width);
		sz.Height = gs.GetScaledDimension(sz.Height);
		return sz;
	}

	/// <summary>
	/// Convert the supplied Device size to a Logical size.
	/// </summary>
	/// <param name="control">Control specifying DPI.</param>
	/// <param name="sz">Device size to convert.</param>
	static internal Size ScaleSizeUp(Control control, Size sz)
	{
		GraphicsScaling gs = GraphicsScaling.Get(control);
		sz.Width = gs.GetUnscaledDimension(sz.Width);
		sz.Height = gs.GetUnscaledDimension(sz.Height);
		return sz;
	}

	/// <summary>
	/// Display the supplied "drop" control below the supplied "click" control.
	/// </summary>
	/// <param name="drop">Control to display below click.</param>
	/// <param name="click">Control to align drop with.</param>
	static internal void DropDownMenu(ToolStripDropDown drop, Control click)
	{
		// Places the drop-down just below the click control, shifts it left to stay within the
		// screen's right edge but not past the left edge, and flips it above the control when it
		// would overflow the bottom.
		Point origin = click.PointToScreen(new Point(0, click.Height));
		drop.Location = origin;
		Rectangle dropWorkingArea = Screen.GetWorkingArea(click);
		Rectangle dropBounds = drop.Bounds;
		if (dropBounds.Right > dropWorkingArea.Right)
			dropBounds.X = (dropWorkingArea.Right - dropBounds.Width);
		if (dropBounds.X < dropWorkingArea.X)
			dropBounds.X = dropWorkingArea.X;
		// When flipped, the bottom of the drop-down meets the top of the click control.
		if (dropBounds.Bottom > dropWorkingArea.Bottom)
		{
			origin = click.PointToScreen(new Point(0, 0));
			dropBounds.Y = (origin.Y - dropBounds.Height);
		}

		drop.Location = dropBounds.Location;
	}

	/// <summary>
	/// Return the first enabled control from the collection.
	/// </summary>
	/// <param name="c">Control containing a collection of other controls.</param>
	/// <returns>
	/// First enabled control of the collection, or null if none are enabled.
	/// </returns>
	static internal Control GetRadioButtonCollectionVisible(Control c)
	{
		// Returns the first enabled child whatever its type, not only radio buttons.
		Control.ControlCollection cc = c.Controls;
		for (int i = 0; i < cc.Count; i++)
		{
			Control control = cc[i];
			if (control.Enabled)
				return control;
		}
		return null;
	}

	/// <summary>
	/// Return the control from the collection that is checked.
	/// </summary>
	/// <param name="c">Control containing a collection of other controls.</param>
	/// <returns>
	/// Control from the collection that is checked, or null if none are checked.
	/// </returns>
	static internal RadioButton GetRadioButtonCollectionChecked(Control c)
	{
		// Returns the first checked RadioButton among the children; other child types are ignored.
		Control.ControlCollection cc = c.Controls;
		for (int i = 0; i < cc.Count; i++)
		{
			Control control = cc[i];
			if (control is RadioButton)
			{
				RadioButton rb = (RadioButton)control;
				if (rb.Checked)
					return rb;
			}
		}
		return null;
	}

	/// <summary>
	/// Return whether the checked radio button of the collection is enabled.
	/// </summary>
	/// <param name="c">Control containing a collection of other controls.</param>
	static internal bool GetRadioButtonCollectionVisibleEnabled(Control c)
	{
		// No checked radio button counts as false.
		RadioButton rb = GetRadioButtonCollectionChecked(c);
		return rb == null ? false : rb.Enabled;
	}

	/// <summary>
	/// Checks the first enabled radio button in the collection.
	/// </summary>
	/// <param name="c">Control containing a collection of other controls.</param>
	static internal void SetRadioButtonCollectionFirstChecked(Control c)
	{
		// Checks nothing when the first enabled child is not a RadioButton, even if an enabled
		// radio button follows it.
		Control control = GetRadioButtonCollectionVisible(c);
		if (control is RadioButton)
			((RadioButton)control).Checked = true;
	}

	/// <summary>
	/// Set a control to the specified visible/enabled state, changing
	/// only what differs.
	/// </summary>
	/// <param name="visible">True or false to set the visible state.</param>
	/// <param name="enabled">True or false to set the enabled state.</param>
	static internal void SetVisibleEnabled(Control c, bool visible, bool enabled)
	{
		// Each property is written only when it differs, so unchanged state causes no property
		// assignment.
		if (c.Visible != visible)
			c.Visible = visible;
		if (c.Enabled != enabled)
			c.Enabled = enabled;
	}
	
	/// <summary>
	/// When the selection agrees, the box becomes two-state showing ts; when it is mixed, the box
	/// becomes three-state and Indeterminate. CheckState is written before ThreeState, so returning
	/// to a uniform value sets Checked or Unchecked before three-state mode is turned off.
	/// </summary>
	static internal void SetCheckBoxState(CheckBox cb,
		bool ts, bool allSame, bool enabled)
	{
		bool threeState;
		CheckState checkState;
		if (allSame)
		{
			threeState = false;
			checkState = ts ? CheckState.Checked : CheckState.Unchecked;
		}
		else
		{
			threeState = true;
			checkState = CheckState.Indeterminate;
		}

		if (cb.CheckState != checkState)
			cb.CheckState = checkState;
		if (cb.ThreeState != threeState)
			cb.ThreeState = threeState;
		if (cb.Enabled != enabled)
			cb.Enabled = enabled;
	}

	static internal void SetRadioChecked(
		RadioButton radioButton, bool check, bool enabled)
	{
		// A disabled radio button is always left unchecked, even when check is true.
		bool @set = check && enabled;
		if (radioButton.Checked != @set)
			radioButton.Checked = @set;
	}

	/// <summary>
	/// When enabled, the text is set and then read back. If the control does not keep it, for
	/// example a list-style combo whose items lack the text, the text and selection are cleared.
	/// When disabled, they are cleared outright.
	/// </summary>
	static internal void SetListBoxText(ListControl lb, string text, bool enabled)
	{
		bool unset = !enabled;
		if (enabled)
		{
			if (!string.Equals(lb.Text, text))
				lb.Text = text;
			unset = !string.Equals(lb.Text, text);
		}
		if (unset)
		{
			if (!string.Equals(lb.Text, string.Empty))
				lb.Text = string.Empty;
			if (lb.SelectedIndex != -1)
				lb.SelectedIndex = -1;
		}
	}

	static internal void SetTextBoxText(TextBox tb, string text)
	{
		if (!string.Equals(tb.Text, text))
			tb.Text = text;
	}

	/// <summary>
	/// Refreshes only after an actual change, so identical text causes no repaint.
	/// </summary>
	static internal void SetVisibleText(CloseRequest n, string text)
	{
		if (!string.Equals(n.GetVisibleText(), text))
		{
			n.SetVisibleText(text);
			n.Refresh();
		}
	}

	/// <summary>
	/// True only for a value whose error type is NotApplicable and whose Value is null.
	/// </summary>
	static internal bool IsType(ExcelValue value)
	{
		return value.ErrorType == ExcelErrorType.NotApplicable
			&& value.Value == null;
	}

	#region Standard Message Boxes
	/// <summary>
	/// Display a generic message box with the supplied title and a warning symbol.
	/// </summary>
	static internal DialogResult DisplayMessageBox(string message, string messageBoxTitleMessage, MessageBoxButtons mbb)
	{
		// This overload uses the Exclamation icon and the caller's buttons, with no owner window.
		return MessageBox.Show(message,
							   messageBoxTitleMessage,
							   mbb,
							   MessageBoxIcon.Exclamation);
	}

	/// <summary>
	/// The displayed message has the command-exception prefix removed, and the chosen result is
	/// also written back into the event args for the raiser to read.
	/// </summary>
	static internal DialogResult DisplayMessageBox(ExceptionEventArgs args2)
	{
		DialogResult res = DisplayMessageBox(null, CompletedTask.RemoveCommandExceptionPrefix(args2), args2.Caption, args2.Buttons, args2.Icon, args2.DefaultButton);
		args2.DialogResult = res;
		return res;
	}

	static internal DialogResult DisplayMessageBox(Exception ex)
	{
		string err = CompletedTask.RemoveCommandExceptionPrefix(ex);
		// A null or empty message after prefix removal is replaced by "General Exception.", so the
		// box never shows blank.
		if (err == null || err.Length == 0)
			err = "General Exception.";
		return DisplayMessageBox(err);
	}

	static internal DialogResult DisplayMessageBox(string msg)
	{
		return DisplayMessageBox((IWin32Window)null, msg, "SpreadsheetGear");
	}

	static internal DialogResult DisplayMessageBox(string msg, string title)
	{
		return DisplayMessageBox((IWin32Window)null, msg, title);
	}

	static internal DialogResult DisplayMessageBox(IWin32Window owner, string msg)
	{
		return DisplayMessageBox(owner, msg, "SpreadsheetGear");
	}

	static internal DialogResult DisplayMessageBox(IWin32Window owner, string message, string kaption)
	{
		// Defaults used by the short overloads: an OK button, the Hand icon and the first button
		// as default.
		return DisplayMessageBox(owner, message, kaption, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
	}

	static internal DialogResult DisplayMessageBox(IWin32Window owner, string message, string kaption, MessageBoxButtons buttons, MessageBoxIcon severity, MessageBoxDefaultButton defaultButton) 
	{ 
		return MessageBox.Show(owner, message, kaption, buttons, severity, defaultButton);
	}
	#endregion

	/// <summary>
	/// Treats value1 as a position in a grid stored as value * count + off, with value in 0 to
	/// value2-1 and off in 0 to count-1. With wrap set, value steps and carries into off; without
	/// it, off steps and carries into value; both ends wrap around. Example with count 3 and value2
	/// 4: 5 steps to 8 with wrap and to 6 without.
	/// </summary>
	static internal int CycleIndex(int value1, int value2, int count, bool wrap, bool increment)
	{
		int value = value1 / count;
		int off = value1 % count;
		int next = value2 -1;
		int offNext = count -1;
		if (wrap)
		{
			if (increment)
			{
				value++;
				// Example: value1 11 is value 3 and off 2; incrementing with wrap takes value to
				// 4, which resets it to 0 and carries off to 3, which also wraps, giving 0.
				if (value > next)
				{
					value = 0;
					off++;
					if (off > offNext)
						off = 0;
				}
			}
			else
			{
				value--;
				if (value < 0)
				{
					value = next;
					off--;
					if (off < 0)
						off = offNext;
				}
			}
		}
		else
		{
			if (increment)
			{
				off++;
				if (off > offNext)
				{
					off = 0;
					value++;
					if (value > next)
						value = 0;
				}
			}
			else
			{
				off--;
				if (off < 0)
				{
					off = offNext;
					value--;
					if (value < 0)
						value = next;
				}
			}	
		}
		
		// Recombines the two parts; for a value1 inside the grid the result is always in 0 to
		// value2 * count - 1.
		value1 = value * count + off;
		return value1;
	}

	static internal List<string> ToStringList(StringCollection strColl)
	{
		// Copies in order with the capacity preset; a null collection throws, unlike
		// SetStringCollection, which checks for null first.
		List<string> strList = new List<string>(strColl.Count);
		for (int i = 0; i < strColl.Count; i++)
			strList.Add(strColl[i]);
		return strList;
	}

	static internal StringCollection ToStringCollection(List<string> strList)
	{
		// Order-preserving copy back into a StringCollection, for example for storing combo
		// history.
		StringCollection coll = new StringCollection();
		for (int i = 0; i < strList.Count; i++)
			coll.Add(strList[i]);
		return coll;
	}
}
