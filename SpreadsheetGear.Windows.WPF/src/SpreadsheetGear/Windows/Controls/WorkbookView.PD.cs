/*
 * Declares the template parts, visual states and style target types that the WorkbookView template
 * is expected to supply. Also defines the WorkbookDesign string, which is stored in
 * WorkbookDesignProperty and hidden from browsing, editors and designer serialization.
 */
using System.ComponentModel;
using System.Windows;

namespace SpreadsheetGear.Windows.Controls
{
	[StyleTypedProperty(Property="RowHeaderStyle", StyleTargetType=typeof(RowHeader))]
	[TemplatePart(Name="VerticalScrollbarsPresenter", Type=typeof(VerticalScrollbarsPresenter))]

	[StyleTypedProperty(Property="SheetTabStyle", StyleTargetType=typeof(SheetTab))]
	[StyleTypedProperty(Property="SheetTabScrollButtonStyle", StyleTargetType=typeof(SheetTabScrollButton))]
	[TemplateVisualState(Name="Disabled", GroupName="CommonStates")]
	[TemplateVisualState(Name="Normal", GroupName="CommonStates")]
	[StyleTypedProperty(Property="ColumnHeaderStyle", StyleTargetType=typeof(ColumnHeader))]
	[TemplatePart(Name="SheetPresenter", Type=typeof(SheetPresenter))]

	[TemplatePart(Name="HorizontalScrollbarsPresenter", Type=typeof(HorizontalScrollbarsPresenter))]
	partial class WorkbookView
	{
		#region Properties
		/// <summary>
		/// Gets or sets the design string of the
		/// <see cref="SpreadsheetGear.Windows.Controls.WorkbookView"/>.
		/// <para>
		/// <b>NOTE:</b> This property is not serialized.
		/// </para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string WorkbookDesign
		{
			// The direct (string) cast throws if the stored value is not a string, unlike the 'as'
			// casts used by the other properties; null passes through.
			get { return (string)GetValue(WorkbookDesignProperty); }
			set { SetValue(WorkbookDesignProperty, value); }
		}
		#endregion
	}
}
