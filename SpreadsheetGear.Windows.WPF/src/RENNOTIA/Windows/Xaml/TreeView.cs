/*
 * Adapts the WPF TreeView to ITreeView. Size properties forward to the base control, and item
 * arrays are passed together with the Items collection to 伾.__nd3d5aef8d9089b9a45e08a37.
 */
using System.Windows;
using System.Windows.Controls;

namespace RENNOTIA.Windows.Xaml
{
	internal partial class TreeView : System.Windows.Controls.TreeView, ITreeView
	{
		double ITreeView.Height { get { return base.Height; } set { base.Height = value; } }
		double ITreeView.Width { get { return base.Width; } set { base.Width = value; } }

		void ITreeView.__n21c46a61a5a1bff62d72788a(巘[] items)
		{
			伾.__nd3d5aef8d9089b9a45e08a37(base.Items, items);
		}

		巘 ITreeView.__n21c46a61a5a1bff62d72788a(RoutedEventHandler check, RoutedEventHandler uncheck)
		{
			TreeViewItem.fb t = new TreeViewItem.fb();
			// The two handlers go on the Checked and Unchecked events of the object that apu()
			// returns, not on the item itself.
			t.apu().Checked += check;
			t.apu().Unchecked += uncheck;
			return t;
		}

		void ITreeView.__na51d692a2a39900fb89d01f7()
		{
			// Turns on UI virtualization, so item containers are generated only for the nodes in
			// view.
			VirtualizingPanel.SetIsVirtualizing(this, true);
		}
	}
}
