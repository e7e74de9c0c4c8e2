/*
 * Adapts the WPF ContextMenu to the IContextMenu interface. Its properties forward to the base
 * control. The factory methods build menu items but never add them, so callers pass the items back
 * through the Items overloads. The size method measures with an unbounded constraint and returns
 * the result.
 */
using System.Windows;
using System.Windows.Controls;

namespace RENNOTIA.Windows.Xaml
{
	internal partial class ContextMenu : System.Windows.Controls.ContextMenu, IContextMenu
	{
		bool IContextMenu.IsOpen { get { return base.IsOpen; } set { base.IsOpen = value; } }
		string IContextMenu.Name { get { return base.Name; } set { base.Name = value; } }
		double IContextMenu.HorizontalOffset { get { return base.HorizontalOffset; } set { base.HorizontalOffset = value; } }
		double IContextMenu.VerticalOffset { get { return base.VerticalOffset; } set { base.VerticalOffset = value; } }

		void IContextMenu.__nc2d5df78c1455fd4954029ed(RoutedEventHandler opened, RoutedEventHandler closed)
		{
			// Each handler is attached only when it is non-null, so either one may be omitted.
			if (opened != null)
				base.Opened += opened;
			if (closed != null)
				base.Closed += closed;
		}

		void IContextMenu.__nc2d5df78c1455fd4954029ed(object obj)
		{
			base.Items.Add(obj);
		}
		
		void IContextMenu.__nc2d5df78c1455fd4954029ed(尛[] items)
		{
			伾.__nd3d5aef8d9089b9a45e08a37(base.Items, items);
		}

		尛 IContextMenu.__nc2d5df78c1455fd4954029ed(䞘 type, RoutedEventHandler click)
		{
			RENNOTIA.Windows.Xaml.MenuItem mi;

			// Any 䞘 value not listed here falls to the default branch and gets a plain MenuItem.
			switch (type)
			{
				default: mi = new RENNOTIA.Windows.Xaml.MenuItem(); break;
				case 䞘.fresh: mi = new RENNOTIA.Windows.Xaml.MenuItem.HeaderMenuItem(); break;
				case 䞘.cf_colors: mi = new RENNOTIA.Windows.Xaml.MenuItem.ColorMenuItem(); break;
				case 䞘.cf_fcolors: mi = new RENNOTIA.Windows.Xaml.MenuItem.ey(); break;
			}

			if (click != null)
				mi.Click += click;
			
			return mi;
		}

		尛 IContextMenu.__nb1fc52e581a17bb45e0b942f(object header)
		{
			return new RENNOTIA.Windows.Xaml.MenuItem.LabelMenuItem() {Header=header};
		}

		尛 IContextMenu.__nf948e5fa7573f70eb0bf311f()
		{
			return new 뙿();
		}

		System.Windows.Size IContextMenu.__n31bf2dd0fe11c38dfb1669b9()
		{
			// An infinite width and height let the menu take its natural size, which DesiredSize
			// then reports.
			base.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
			return base.DesiredSize;
		}
	}
}
