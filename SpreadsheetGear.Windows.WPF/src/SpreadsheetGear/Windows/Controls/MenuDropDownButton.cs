/*
 * Ties the drop-down button's open state to a DropDownMenu that Init creates and hooks up, leaving
 * subclasses to fill the menu in PrepareMenu and to act on item clicks in OnMenuCommandAsync.
 * Opening first runs OnMenuOpening, which calls PrepareMenu under the UI manager's lock, and then
 * opens the menu. Exceptions from both steps go to the UI manager's OnError. The menu's opened and
 * closed events call UpdateDropDownOpenState so the pressed look follows the menu. A click on a
 * clickable item runs the command through the UI manager with the clicked item as the tag.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace SpreadsheetGear.Windows.Controls
{
	internal abstract class MenuDropDownButton : DropDownButton
	{
		private DropDownMenu _menu;
		private bool _isOpening;

		internal DropDownMenu Menu
		{
			get { return _menu; }
			set { _menu = value; }
		}

		internal bool IsOpening
		{
			get { return _isOpening; }
			set { _isOpening = value; }
		}

		internal override bool IsDropDownOpen
		{
			// Reads the menu directly, so Init must have run before this is used.
			get { return this.Menu.IsOpen; }
			set
			{
				if (this.IsDropDownOpen != value)
				{
					// Does nothing when the state already matches; menu preparation happens only
					// when opening.
					if (value)
						OnMenuOpening();
					try
					{
						this.Menu.IsOpen = value;
					}
					catch (Exception e)
					{
						this.UIManager.OnError(e);
					}
				}
			}
		}

		internal DropDownMenuItem AddMenuItem(MenuItemKind kind, MenuItemOptions options, string name, string text)
		{
			// Only items with the Clickable option get the click handler; other items are added
			// with no handler.
			RoutedEventHandler handler = (options & MenuItemOptions.Clickable) != 0 ? new RoutedEventHandler(OnMenuItemClick) : null;
			DropDownMenuItem item = this.Menu.AddItem(kind, handler);
			// AddItem may return null, in which case the null is returned without setting a name
			// or text.
			if (item != null)
			{
				item.Name = name;
				item.Text = text;
			}
			return item;
		}

		internal DropDownMenuItem GetMenuItem(object tag)
		{
			return this.Menu.GetItem(tag);
		}

		internal DropDownMenuItem GetDefaultMenuItem()
		{
			return this.Menu.GetDefaultItem();
		}

		internal override void Init(FormControl formControl, ISheet sheet)
		{
			base.Init(formControl, sheet);
			this.Menu = VSM.CreateDropDownMenu();
			this.Menu.AddHandlers(new RoutedEventHandler(OnMenuOpened), new RoutedEventHandler(OnMenuClosed));
		}

		internal void OnMenuOpening()
		{
			// IsOpening stays true only while PrepareMenu runs. The finally block clears it and
			// releases the lock even when preparation fails.
			this.IsOpening = true;
			GetLock();
			try
			{
				this.PrepareMenu();
			}
			catch (Exception e)
			{
				this.UIManager.OnError(e);
			}
			finally
			{
				this.IsOpening = false;
				ReleaseLock();
			}
		}

		internal virtual void PrepareMenu()
		{
			((RENNOTIA.Windows.Xaml.ContextMenu)(object)this.Menu).Placement = PlacementMode.Bottom;
			((RENNOTIA.Windows.Xaml.ContextMenu)(object)this.Menu).PlacementTarget = this;
		}

		internal void ExecuteMenuCommand(object tag)
		{
			// Blocks until the command completes; the clicked menu item itself is the tag passed
			// to OnMenuCommandAsync.
			AsyncHelper.Run(this.UIManager.ExecuteAsync(this.WorkbookView, UIContext.Operation.MenuCommand,
				context => OnMenuCommandAsync(context, tag)));
		}

		internal virtual Task OnMenuCommandAsync(UIContext context, object tag)
		{
			// Default does nothing, so menu clicks have no effect unless a subclass overrides
			// this.
			return Task.CompletedTask;
		}

		protected virtual void OnMenuClosed(object sender, RoutedEventArgs e)
		{
			UpdateDropDownOpenState();
		}

		protected virtual void OnMenuOpened(object sender, RoutedEventArgs e)
		{
			UpdateDropDownOpenState();
		}

		private void OnMenuItemClick(object sender, RoutedEventArgs e)
		{
			ExecuteMenuCommand(sender);
		}

		protected MenuDropDownButton()
		{
		}
	}
}
