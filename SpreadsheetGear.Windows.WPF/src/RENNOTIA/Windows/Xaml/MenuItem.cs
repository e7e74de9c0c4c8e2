/*
 * Wraps the WPF MenuItem behind the 尛 interface and adds three variants: a colour swatch item, a
 * header item that ignores clicks and a label item that ignores clicks. The interface setters for
 * Checked and IsEnabled write only when the value changes. Tag and Text go through the virtual
 * TagEx and TextEx setters. The nested classes override 멒 and 몫 to fill their headers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RENNOTIA.Windows.Xaml
{
	internal partial class MenuItem : System.Windows.Controls.MenuItem, 尛
	{
		private object Icon { get { return base.Icon; } set { base.Icon = value; } }
		bool 尛.Checked { get { return base.IsChecked; } set { if (base.IsChecked != value) base.IsChecked = value; } }
		bool 尛.IsEnabled { get { return base.IsEnabled; } set { if (base.IsEnabled != value) base.IsEnabled = value; } }
		bool 尛.Visible { get { return 쉑.sy(this); } set { 쉑.sw(this, value); } }
		string 尛.Name { get { return base.Name; } set { base.Name = value; } }
		object 尛.Tag { get { return base.Tag; } set { TagEx = value; } }
		/// <summary>
		/// The getter always returns null, so the text can be set through the interface but not
		/// read back.
		/// </summary>
		string 尛.Text {get {return null;} set {TextEx = value;}}

		internal virtual object TagEx { set { base.Tag = value; } }
		internal virtual string TextEx { set {
			// Every ampersand is dropped, so "&Copy" shows as "Copy". The value must not be null,
			// because Replace is called on it.
			string s = value.Replace("&", "");
			base.Header = s;
		}}

		private void SetItems(尛[] items)
		{
			ItemCollection ic = base.Items;
			// Clearing first leaves the collection holding only the new items rather than a mix
			// with earlier ones.
			ic.Clear();
			伾.__nd3d5aef8d9089b9a45e08a37(ic, items);
			MenuItem item = this;
			item.IsChecked = 伾.__nd3d5aef8d9089b9a45e08a37(items);
		}

		void 尛.Dispose()
		{
		}
		
		internal class ColorMenuItem : RENNOTIA.Windows.Xaml.MenuItem
		{
			private Rectangle _rect;

			internal ColorMenuItem()
			{
				this._rect = new Rectangle();
				base.Header = this._rect;
			}

			internal Rectangle Rect { get { return this._rect; } set { this._rect = value; } }

			internal override void 멒(object obj)
			{
				base.TagEx = obj;
				㔫 colors = obj as 㔫;
				// The context is disposed when the block ends, after the brush has been built and
				// applied.
				using (쑧 context = new 쑧())
				{
					__nddb00664ff8c7c4d4cb34d6e blank = colors.__nd4fe012e34da90638e4e5613();
					罅 rectangle = new 罅();
					鄀 bounds = new 鄀(0, 0, 68, 16);
					// bounds starts at 68 by 16 and is passed by ref, so the width and height read
					// below come from whatever this call leaves in it.
					rectangle.__nd3d5aef8d9089b9a45e08a37(blank, ref bounds);
					翷 brush = rectangle.__nd3d5aef8d9089b9a45e08a37((議)context);
					Rect.Width = (double)bounds.__nc2d5df78c1455fd4954029ed();
					Rect.Height = (double)bounds.__na51d692a2a39900fb89d01f7();
					Rect.Fill = 쉑.sw(brush);
					Rect.Stroke = System.Windows.SystemColors.ControlDarkBrush;
					Rect.StrokeThickness = 1d;
				}
			}

			/// <summary>
			/// Left empty so the header stays the swatch rectangle and any text is ignored.
			/// </summary>
			internal override void 몫(string text)
			{
			}
		}

		internal class HeaderMenuItem : RENNOTIA.Windows.Xaml.MenuItem
		{
			internal HeaderMenuItem()
			{
				Brush brush;
				if (쉑.sw())
					brush = SystemColors.MenuHighlightBrush;
				else
				{
					Color c = SystemColors.MenuHighlightColor;
					// An alpha of 48 out of 255 gives the highlight colour at roughly 19 percent
					// opacity.
					brush = new SolidColorBrush(Color.FromArgb(48, c.R, c.G, c.B));
				}
				base.Background = brush;
				// Because StaysOpenOnClick is set and OnClick below is empty, a click neither
				// closes the menu nor raises Click.
				base.StaysOpenOnClick = true;
			}

			protected override void OnClick()
			{
			}

			protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
			{
			}

			protected override void OnPreviewGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
			{
				// Marking the focus change as handled before the base call keeps keyboard focus
				// off this item.
				e.Handled = true;
				base.OnPreviewGotKeyboardFocus(e);
			}

			internal override void 몫(string text)
			{
				TextBlock textBlock = new TextBlock();
				textBlock.Text = text;
				textBlock.TextAlignment = TextAlignment.Center;
				// These three titles get a width of 68, the same width as the swatch bounds in
				// ColorMenuItem. Every other title gets 200.
				if (text == "Cell Icons" || text == "Cell Colors" || text == "Font Colors")
					textBlock.Width = 68;
				else
					textBlock.Width = 200;
				base.Header = textBlock;
			}
		}

		/// <summary>
		/// Like HeaderMenuItem, a label ignores clicks, mouse entry and keyboard focus. It keeps
		/// the default background and does not set StaysOpenOnClick.
		/// </summary>
		internal class LabelMenuItem : RENNOTIA.Windows.Xaml.MenuItem
		{
			protected override void OnClick()
			{
			}

			protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
			{
			}

			protected override void OnPreviewGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
			{
				e.Handled = true;
				base.OnPreviewGotKeyboardFocus(e);
			}
		}
	}
}
