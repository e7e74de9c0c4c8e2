/*
 * Builds a WPF context menu for the base class's menu logic. Initialize must run first, because it
 * creates the menu and hooks its Opened handler; before that, ContextMenuStrip is null. The base
 * class then calls the overrides to add items and separators. An item gets the shared click
 * handler only when its flags include Click. Clicks and menu openings are passed back to
 * base-class members.
 */
using System.Windows;

namespace SpreadsheetGear.Windows.Controls
{
    internal class ContextMenuNonAlgorithmic : ContextMenuBase
    {
        private IContextMenu contextMenuStrip;

        internal ContextMenuNonAlgorithmic(廣 A_0) : base(A_0)
        {
        }

        internal IContextMenu ContextMenuStrip
        {
            get { return this.contextMenuStrip; }
            set { this.contextMenuStrip = value; }
        }

        internal void Initialize()
        {
            this.ContextMenuStrip = SpreadsheetControls.NewContextMenu();
            this.ContextMenuStrip.Name = "contextMenuStrip";
            // The second argument is null, so only the Opened handler is attached.
            this.ContextMenuStrip.__nc2d5df78c1455fd4954029ed(new RoutedEventHandler(this.ContextMenu_Opened), (RoutedEventHandler)null);
        }

        protected override void 皇(尛[] A_0)
        {
            this.ContextMenuStrip.__nc2d5df78c1455fd4954029ed(A_0);
        }

        protected override 尛 盠(䞘 A_0, 䜿 A_1, string A_2, string A_3)
        {
            // Items without the Click flag are added with no handler, so clicking them does
            // nothing here.
            RoutedEventHandler a_ = (A_1 & 䜿.Click) != 0 ? new RoutedEventHandler(this.MenuItem_Click) : null;
            尛 e_ = this.ContextMenuStrip.__nc2d5df78c1455fd4954029ed(A_0, a_);
            // When the menu returns no item, naming and icon setup are skipped and null goes back
            // to the caller.
            if (e_ != null)
            {
                e_.Name = A_2;
                e_.Text = A_3;
                // Cut, copy and paste are matched by their item names to set their DefaultResources images, so
                // renaming these items drops the image.
                switch (A_2)
                {
                    case "cutMenuItem":
                        e_.__nbc0b6466571a030ee443aeda(DefaultResources.pk);
                        break;
                    case "copyMenuItem":
                        e_.__nbc0b6466571a030ee443aeda(DefaultResources.pl);
                        break;
                    case "pasteMenuItem":
                        e_.__nbc0b6466571a030ee443aeda(DefaultResources.pm);
                        break;
                }
            }
            return e_;
        }

        protected override 尛 眹()
        {
            return this.ContextMenuStrip.__nf948e5fa7573f70eb0bf311f();
        }

        private void MenuItem_Click(object A_0, RoutedEventArgs A_1)
        {
            㑹.__nd3d5aef8d9089b9a45e08a37(base.__nd3d5aef8d9089b9a45e08a37(A_0));
        }

        /// <summary>
        /// Runs two base members in this order each time the menu opens, before it is shown.
        /// </summary>
        private void ContextMenu_Opened(object A_0, RoutedEventArgs A_1)
        {
            base.__nc7445d8d9791d5c6b618d16d();
            base.__n31bf2dd0fe11c38dfb1669b9();
        }
    }
}
