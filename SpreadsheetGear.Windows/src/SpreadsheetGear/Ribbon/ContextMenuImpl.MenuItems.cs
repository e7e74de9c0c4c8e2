/*
 * Builds the context menu's items once, using the abstract Create, CreateSeparator and Add methods
 * that derived classes implement. The items are stored in the fields declared in
 * ContextMenuImpl.cs so that the opening and click code can reach them. CustomOpeningAsync reads
 * those fields without null checks, so LoadMenuItems must run before the menu first opens. The
 * rest of this part exposes shortcuts from the Application to its host, command manager, tool
 * windows, owner and view state. It also adds helpers that show a named dialog and ask whether the
 * active sheet can be edited.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Commands;
#nullable disable warnings
#pragma warning disable 108 // new keyword hiding

namespace SpreadsheetGear.Ribbon
{
    internal abstract partial class ContextMenuImpl
    {
        /// <summary>
        /// Set only on the last line of LoadMenuItems. If Create or Add throws partway through, the
        /// flag stays false and the next call rebuilds every item from scratch.
        /// </summary>
        private bool MenuItemsLoaded { get; set; }

        internal void LoadMenuItems()
        {
            // A second call returns before any Create call, so Add never receives a duplicate set
            // of items.
            if (MenuItemsLoaded)
            {
                return;
            }
            // The name argument is documented as the item's internal name.
            // CustomMenuItemClickAsync dispatches on MenuItem.Name against these same strings, so
            // a rename here needs a matching rename in its case labels.
            cutMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "cutMenuItem", "Cu&t");
            copyMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "copyMenuItem", "&Copy");
            insertCellsMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "insertCellsMenuItem", "&Insert...");
            deleteCellsMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "deleteCellsMenuItem", "&Delete...");
            pasteMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "pasteMenuItem", "&Paste");
            pasteSpecialMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "pasteSpecialMenuItem", "Paste &Special...");
            clearMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "clearMenuItem", "Clear Co&ntents");

            findReplaceMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "findReplaceMenuItem", "&Find and Replace...");
            workbookDesignerMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "workbookDesignerMenuItem", "Workbook Designer...");
            workbookExplorerMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "workbookExplorerMenuItem", "Workbook Explorer...");
            rangeExplorerMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "rangeExplorerMenuItem", "Range Explorer...");
            chartExplorerMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "chartExplorerMenuItem", "Chart Explorer...");
            shapeExplorerMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "shapeExplorerMenuItem", "Shape Explorer...");

            hyperlinkMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "hyperlinkMenuItem", "Hyperlink...");

            // The popup parents are created with ToolLevel.None and their sub-items with
            // ToolLevel.Standard. Each popup gets its children through AddSubItemsToMenuItem
            // rather than through Add.
            shapeOrderMenuItem = Create(MenuItemType.Popup, ToolLevel.None, "shapeOrderMenuItem", "O&rder");
            // Click dispatch follows the name strings, not these local names. For example,
            // itemSendBackward carries "shapeOrderBringForwardMenuItem" and itemSendForward
            // carries "shapeOrderSendBackwardMenuItem".
            MenuItem itemBringForward = Create(MenuItemType.SubItem, ToolLevel.Standard, "shapeOrderBringToFrontMenuItem", "Bring to Fron&t");
            MenuItem itemSendToBack = Create(MenuItemType.SubItem, ToolLevel.Standard, "shapeOrderSendToBackMenuItem", "Send to Bac&k");
            MenuItem itemSendBackward = Create(MenuItemType.SubItem, ToolLevel.Standard, "shapeOrderBringForwardMenuItem", "Bring &Forward");
            MenuItem itemSendForward = Create(MenuItemType.SubItem, ToolLevel.Standard, "shapeOrderSendBackwardMenuItem", "Send &Backward");
            // These four sub-items live only in locals and are reachable only through the popup.
            // CustomOpeningAsync can therefore enable or disable the Order popup as a whole, but
            // cannot change the individual entries.
            AddSubItemsToMenuItem(shapeOrderMenuItem, new MenuItem[] {
                itemBringForward, itemSendToBack, itemSendBackward, itemSendForward
            });
            // Unlike the order sub-items, Group and Ungroup are kept in fields, because
            // CustomOpeningAsync sets their Visible property for each shape selection.
            shapeGroupMenuItem = Create(MenuItemType.Popup, ToolLevel.None, "shapeGroupMenuItem", "Grou&p");
            shapeGroupGroupMenuItem = Create(MenuItemType.SubItem, ToolLevel.Standard, "shapeGroupGroupMenuItem", "&Group");
            shapeGroupUngroupMenuItem = Create(MenuItemType.SubItem, ToolLevel.Standard, "shapeGroupUngroupMenuItem", "&Ungroup");
            AddSubItemsToMenuItem(shapeGroupMenuItem, new MenuItem[] { shapeGroupGroupMenuItem, shapeGroupUngroupMenuItem });
            insertCommentMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "insertCommentMenuItem", "Insert Co&mment");
            editCommentMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "editCommentMenuItem", "&Edit Comment");
            deleteCommentsMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "deleteCommentsMenuItem", "Delete Co&mments");
            showCommentsMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "showCommentsMenuItem", "S&how Comments");
            hideCommentsMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "hideCommentsMenuItem", "&Hide Comments");

            // This is the only separator kept in a field. CustomOpeningAsync enables it only when
            // at least one comment command applies.
            commentsSeparator = CreateSeparator();
            gotoMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "gotoMenuItem", "&Go To...");
            buyNowMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "buyNowMenuItem", "Buy Now...");
            aboutMenuItem = Create(MenuItemType.Normal, ToolLevel.Standard, "aboutMenuItem", "SpreadsheetGear...");

            // Add receives the top-level items in this order. The inline separators are not stored
            // anywhere. The popup sub-items are not listed here and reach the menu only through
            // their parents.
            Add(new MenuItem[]
            {
                cutMenuItem,
                copyMenuItem,
                pasteMenuItem,
                pasteSpecialMenuItem,

                CreateSeparator(),

                insertCellsMenuItem,
                deleteCellsMenuItem,
                clearMenuItem,

                shapeOrderMenuItem,
                shapeGroupMenuItem,

                commentsSeparator,

                insertCommentMenuItem,
                editCommentMenuItem,
                deleteCommentsMenuItem,
                showCommentsMenuItem,
                hideCommentsMenuItem,

                CreateSeparator(),

                gotoMenuItem,
                findReplaceMenuItem,
                rangeExplorerMenuItem,
                chartExplorerMenuItem,
                shapeExplorerMenuItem,
                workbookExplorerMenuItem,
                workbookDesignerMenuItem,

                CreateSeparator(),
                hyperlinkMenuItem,
                    buyNowMenuItem, 
	            aboutMenuItem,
                    });
            // Set only after Add returns, so a failed build is retried on the next call.
            MenuItemsLoaded = true;
        }

        /// <summary>
        /// Empty by default. Derived classes may override it to do extra work when the menu opens.
        /// </summary>
        internal virtual void ExtraInOpening()
        {
        }

        /// <summary>
        /// When parentItem is null, the sub-items are not attached anywhere and no error is raised.
        /// </summary>
        private void AddSubItemsToMenuItem(MenuItem parentItem, MenuItem[] subItems)
        {
            if (parentItem != null)
            {
                parentItem.AddSubItems(subItems);
            }
        }

        /// <summary>
        /// Each expression-bodied shortcut re-reads Application on every access instead of caching,
        /// so it always reflects the Application's current Host.
        /// </summary>
        private CommandManager CommandManager => Host.CommandManager;

        private ToolWindowService ToolWindows => Application.ToolWindows;

        private object Owner => Application.Owner;

        private CommandActions Actions => Host.Actions;

        private ViewState ViewState => Application.ViewState;

        private AppHost Host => Application.Host;

        /// <summary>
        /// Assigned by the constructor. Every shortcut above goes through it, so it must not be
        /// null.
        /// </summary>
        protected Application Application => _application;

        /// <summary>
        /// Casts Application to IEditHost. The cast throws InvalidCastException if the Application
        /// does not implement that interface.
        /// </summary>
        internal bool IsEditing => ((IEditHost)Application).IsEditing;

        /// <summary>
        /// Passes Owner as the dialog's owner. The click handler discards the returned
        /// DialogRequest.
        /// </summary>
        private DialogRequest ShowDialog(string dialogName)
        {
            return Host.ShowDialog(Owner, dialogName);
        }

        /// <summary>
        /// Awaits the sheet state through TaskHelper.WithContext, the same wrapper used for every
        /// awaited call in this class, and returns its CanEdit flag.
        /// </summary>
        internal async Task<bool> CanEditAsync(AppHostContext context)
        {
            SheetState state = await TaskHelper.WithContext<SheetState>(context, Application.GetSheetStateAsync(context));
            return state.CanEdit;
        }
    }
}
