/*
 * Records which font properties a control's Style sets directly, for each kind of header element,
 * and for sheet tabs also captures their section background and foreground brushes. Each nested
 * state measures its element only once: it runs a zero-size layout measure, scans the style's
 * setters, and then marks itself measured. The flags are only ever set to true, so Caches must
 * drop a state to have it measured again.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using SpreadsheetGear.Windows.Controls;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	class RepresentationalStates
	{
	}

	// FONT STATES
	class FontStates
	{
		bool _isMeasured;
		bool _fontFamilyIsSet;
		bool _fontSizeIsSet;
		bool _fontStyleIsSet;
		bool _fontWeightIsSet;
		bool _defaultFontIsUsed;
		internal bool FontFamilyIsSet { get { return this._fontFamilyIsSet; } set { this._fontFamilyIsSet = value; } }
		internal bool FontSizeIsSet { get { return this._fontSizeIsSet; } set { this._fontSizeIsSet = value; } }
		internal bool FontStyleIsSet { get { return this._fontStyleIsSet; } set { this._fontStyleIsSet = value; } }
		internal bool FontWeightIsSet { get { return this._fontWeightIsSet; } set { this._fontWeightIsSet = value; } }
		internal bool DefaultFontIsUsed { get { return this._defaultFontIsUsed; } set { this._defaultFontIsUsed = value; } }

		bool IsMeasured { get { return this._isMeasured; } set { this._isMeasured = value; } }

		/// <summary>
		/// Only Setter entries in the style's own Setters collection are read. A BasedOn style and
		/// triggers are not visited, and a null style leaves every flag false.
		/// </summary>
		void MeasureIfNotYetMeasured(Style style)
		{
			if (style != null)
			{
				SetterBaseCollection setters = style.Setters;
				for (int i = 0; i < setters.Count; i++)
				{
					Setter setter = setters[i] as Setter;
					if (setter != null)
					{
						System.Windows.DependencyProperty property = setter.Property;
						if (property == Control.FontFamilyProperty)
							FontFamilyIsSet = true;
						else if (property == Control.FontSizeProperty)
							FontSizeIsSet = true;
						else if (property == Control.FontStyleProperty)
							FontStyleIsSet = true;
						else if (property == Control.FontWeightProperty)
							FontWeightIsSet = true;
					}
				}
			}
		}

		internal class ColumnHeaderMeasureState : FontStates
		{
			internal void MeasureIfNotYetMeasured(ColumnHeader columnHeader)
			{
				// A WPF measure pass applies the control's template and style, so template parts
				// such as a tab's section elements can be read afterwards.
				if (!this.IsMeasured)
				{
					columnHeader.Measure(new Size(0, 0));
					MeasureIfNotYetMeasured(columnHeader.Style);
					this.IsMeasured = true;
				}
			}
		}

		internal class RowHeaderMeasureState : FontStates
		{
			internal void MeasureIfNotYetMeasured(RowHeader rowHeader)
			{
				if (!IsMeasured)
				{
					rowHeader.Measure(new Size(0, 0));
					MeasureIfNotYetMeasured(rowHeader.Style);
					this.IsMeasured = true;
				}
			}
		}

		internal class SheetTabMeasureState : FontStates
		{
			Brush _mtm_sectionBackground;
			Brush _mtm_foreground;
			internal Brush MTM_SectionBackground { get { return this._mtm_sectionBackground; } set { this._mtm_sectionBackground = value; } }
			internal Brush MTM_Foreground { get { return this._mtm_foreground; } set { this._mtm_foreground = value; } }

			internal void MeasureIfNotYetMeasured(SheetTab tab)
			{
				if (!IsMeasured)
				{
					tab.Measure(new Size(0, 0));
					MeasureIfNotYetMeasured(tab.Style);
					// The left section's Background takes precedence over the right section's
					// Fill. If the tab has neither, MTM_SectionBackground stays null.
					if (tab.HasLeftSectionElement)
						this.MTM_SectionBackground = tab.LeftSectionElement.Background;
					else if (tab.HasRightSectionElement)
						this.MTM_SectionBackground = tab.RightSectionElement.Fill;
					this.MTM_Foreground = tab.Foreground;
					IsMeasured = true;
				}
			}
		}

		internal class HeaderCornerMeasureState : FontStates
		{
			/// <summary>
			/// No element is measured or inspected. The corner is simply marked as using the
			/// default font.
			/// </summary>
			internal void MeasureIfNotYetMeasured(HeaderCorner corner)
			{
				if (!IsMeasured)
				{
					this.DefaultFontIsUsed = true;
					IsMeasured = true;
				}
			}
		}
	}
}
