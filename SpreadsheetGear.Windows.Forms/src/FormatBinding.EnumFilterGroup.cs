/*
 * One entry of a number-format filter list that collects the format strings falling under its
 * kind. All accepts every string, and General accepts only strings whose kind is exactly General.
 * Any other value accepts kinds sharing at least one flag bit with it, so one format string can
 * appear under several filters.
 */
using System.Collections.Generic;

internal abstract partial class FormatBinding
{
	internal partial class EnumFilterGroup : FormatBinding
	{
		internal class FlagEnumFilter : RENNOTIA.Windows.Forms.EnumDetail<NumberFormatParser.NumberFormatKind>
		{
			private List<string> filterValues;

			internal FlagEnumFilter(string text, NumberFormatParser.NumberFormatKind value) : base(text, value)
			{
				filterValues = new List<string>();
			}

			internal void AddIfMatched(string value, NumberFormatParser.NumberFormatKind kind)
			{
				bool matched;
				if (Value == NumberFormatParser.NumberFormatKind.All)
				{
					matched = true;
				}
				else if (Value == NumberFormatParser.NumberFormatKind.General)
				{
					matched = kind == Value;
				}
				else
				{
					matched = (kind & Value) != 0;
				}
				if (matched)
				{
					// No duplicate check is made, so adding the same string twice stores it twice.
					GetValues().Add(value);
				}
			}

			internal void ClearValues()
			{
				GetValues().Clear();
			}

			internal bool ContainsValue(string value)
			{
				return GetValues().Contains(value);
			}

			internal List<string> GetValues()
			{
				return filterValues;
			}
		}
	}
}
