/*
 * Exposes header styles and sheet brushes as CLR wrappers over dependency properties, so they can
 * be set from XAML, styles or bindings through the matching ...Property fields.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;

namespace SpreadsheetGear.Windows.Controls
{
	using Brush = System.Windows.Media.Brush;
	public partial class WorkbookView
	{
		/// <summary>
		/// Each getter uses an as cast, so a stored value of another type reads back as null. The
		/// class attributes declare ColumnHeaderStyle and RowHeaderStyle as targeting ColumnHeader
		/// and RowHeader.
		/// </summary>
		public Style ColumnHeaderStyle
		{
			get { return GetValue(ColumnHeaderStyleProperty) as Style; }
			set { SetValue(ColumnHeaderStyleProperty, value); }
		}

		public Brush GridlineBrush
		{
			get { return GetValue(GridlineBrushProperty) as Brush; }
			set { SetValue(GridlineBrushProperty, value); }
		}

		public Brush RangeSelectionBorderBrush
		{
			get { return GetValue(RangeSelectionBorderBrushProperty) as Brush; }
			set { SetValue(RangeSelectionBorderBrushProperty, value); }
		}

		public Brush RangeSelectionBrush
		{
			get { return GetValue(RangeSelectionBrushProperty) as Brush; }
			set { SetValue(RangeSelectionBrushProperty, value); }
		}

		public Brush RowColumnResizerBrush
		{
			get { return GetValue(RowColumnResizerBrushProperty) as Brush; }
			set { SetValue(RowColumnResizerBrushProperty, value); }
		}

		public Style RowHeaderStyle
		{
			get { return GetValue(RowHeaderStyleProperty) as Style; }
			set { SetValue(RowHeaderStyleProperty, value); }
		}

		public Brush SheetExtraBrush
		{
			get { return GetValue(SheetExtraBrushProperty) as Brush; }
			set { SetValue(SheetExtraBrushProperty, value); }
		}
	}
}
