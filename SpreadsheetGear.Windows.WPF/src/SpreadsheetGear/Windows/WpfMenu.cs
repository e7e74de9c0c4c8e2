/*
 * Gives the shared menu models WPF-named subclasses that only forward their arguments to the base
 * constructors, and adapts a WPF Separator to IMenuElement. Of the separator's properties, only
 * Visible does something on set; the other setters are ignored. The separator reports no image and
 * no text, and it is never checked.
 */
using System.Windows.Controls;

namespace SpreadsheetGear.Windows
{
    internal class WpfMenuItem : MenuItemModel
    {
        internal WpfMenuItem(MenuModel menu, MenuCommand command) : base(menu, command)
        {
        }
    }

    internal class WpfMenuSeparator : MenuSeparatorModel
    {
        internal WpfMenuSeparator(MenuModel menu) : base(menu)
        {
        }
    }

    internal class WpfSubMenu : SubMenuModel
    {
        internal WpfSubMenu(MenuModel menu, MenuGroup group) : base(menu, group)
        {
        }
    }

    internal class WpfMenuToggle : MenuToggleModel
    {
        internal WpfMenuToggle(MenuModel menu, MenuToggle toggle) : base(menu, toggle)
        {
        }
    }

    internal class WpfMenu : MenuModel
    {
        internal WpfMenu(MenuContext context) : base(context)
        {
        }
    }

    internal class SeparatorElement : Separator, IMenuElement
    {
        object IMenuElement.Image { get { return null; } set { } }

        bool IMenuElement.Checked { get { return false; } set { } }

        /// <summary>
        /// Reports the WPF IsEnabled value; setting it has no effect.
        /// </summary>
        bool IMenuElement.IsEnabled { get { return base.IsEnabled; } set { } }

        bool IMenuElement.Visible
        {
            get { return WpfHelper.IsVisible(this); }
            set { WpfHelper.SetVisible(this, value); }
        }

        string IMenuElement.Name { get { return base.Name; } set { } }

        object IMenuElement.Tag { get { return base.Tag; } set { } }

        string IMenuElement.Text { get { return null; } set { } }

        /// <summary>
        /// The items array is ignored.
        /// </summary>
        void IMenuElement.SetItems(IMenuElement[] items)
        {
        }

        void IMenuElement.Dispose()
        {
        }
    }
}
