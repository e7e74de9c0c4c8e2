/*
 * Handles keyboard input for a cell editor tied to a window cursor. OnKeyDown sorts each key into
 * a group, and each group's processor asks the base class first and acts only if the base class
 * did not handle the key. Every await goes through TaskContext.Wrap or WrapAction with the same
 * lock context. Arrows are reported handled only without Ctrl or Shift, and Escape scrolls back to
 * the active cell. Page keys move the view one page, and Delete on a range selection clears its
 * contents. Text input is ignored, and key-up is always reported handled.
 */
namespace SpreadsheetGearImpl.Shared.Editing
{
    using SpreadsheetGear.Commands;
    using System.Threading.Tasks;
    internal abstract partial class CellEditorBase : KeyEventHandlerBase
    {
        /// <summary>
        /// The stored cursor is used for every active-item lookup, scroll and activation in this
        /// class.
        /// </summary>
        internal CellEditorBase ( EditorHost host, IWindowCursor windowCursor ) : base ( host )
        {
            m_windowCursor = windowCursor;
        }
        internal IWindowCursor WindowCursor
        {
            get { return m_windowCursor; }
        }
        internal override Task<bool> ProcessEditKey ( WorkbookLockContext context, KeyEventState keyState )
        {
            return ProcessEditKeyAsync(context, keyState);
        }
        private async Task<bool> ProcessEditKeyAsync(WorkbookLockContext context, KeyEventState keyState)
        {
            bool handled = await TaskContext.Wrap(context, base.ProcessEditKey(context, keyState));
            // Delete clears cells only if the base class declined the key, Ctrl is not pressed,
            // the view allows edit commands, an active item exists and its sheet's selection kind
            // is Range; Ctrl+Delete and non-range selections fall through unhandled.
            if (!handled &&
                !(bool)keyState.IsCtrlPressed && 
                (bool)GetWorkbookView().AllowEditCommands && 
                (bool)(keyState.Key == Key.Delete) && 
                GetActiveItem(context) is var item && (bool)(item != null) && 
                item.GetSelection().GetSheet().GetSelectionKind() is var kind && 
                kind == SelectionKind.Range) 
            {
                RangeSelection rangeSelection = await TaskContext.Wrap(context, GetSelectedRangeAsync(context));
                // When the selected range has no cells, no command runs and handled stays false.
                if (rangeSelection.HasCells()) 
                {
                    Command clear = new ClearCommands.ClearContents(rangeSelection.GetRange());
                    await TaskContext.Wrap(context, ExecuteCommandAsync(context, clear, true));
                    handled = true;
                }
            }
            return handled;
        }
        internal override Task<bool> ProcessFunctionKey ( WorkbookLockContext context, KeyEventState keyState )
        {
            return ProcessFunctionKeyAsync(context, keyState);
        }
        private async Task<bool> ProcessFunctionKeyAsync(WorkbookLockContext context, KeyEventState keyState)
        {
            bool handled = await TaskContext.Wrap(context, base.ProcessFunctionKey(context, keyState));
            // Shift+F6 with neither Ctrl nor Alt is only claimed as handled, when the chart
            // explorer is allowed and a "ChartExplorer" extension is found; this method performs
            // no further action for it.
            if(!handled && keyState.Key == Key.F6 && !keyState.IsCtrlPressed && !keyState.IsAltPressed && keyState.IsShiftPressed && 
                GetWorkbookView().AllowChartExplorer && FindExtension("ChartExplorer") is not null)
            {
                handled = true;
            }
            return handled;
        }
        internal override Task OnKeyDown ( WorkbookLockContext context, KeyEventState keyState )
        {
            return OnKeyDownAsync(context, keyState);
        }
        private async Task OnKeyDownAsync(WorkbookLockContext context, KeyEventState keyState)
        {
            keyState.IsHandled = true;
            // Each branch overwrites IsHandled, so the reported result is always the branch's own
            // value.
            switch(keyState.Key)
            {
                case Key.Escape:
                    {
                        keyState.IsHandled = await TaskContext.Wrap(context, CancelEditAsync(context, keyState));
                        break;
                    }
                case Key.Left:
                case Key.Right:
                case Key.Up:
                case Key.Down:
                    {
                        // No movement happens here; plain arrows, including with Alt, are reported
                        // handled, while Ctrl or Shift variants are passed on.
                        keyState.IsHandled = IsUnmodified(keyState);
                        break;
                    }
                case Key.PageUp:
                case Key.PageDown:
                    {
                        keyState.IsHandled = await TaskContext.Wrap(context, ProcessPageKey(context, keyState));
                        break;
                    }
                case Key.Delete:
                case Key.C:
                case Key.V:
                case Key.X:
                case Key.Y:
                case Key.Z:
                    {
                        // C, V, X, Y and Z reach ProcessEditKey too, but this class adds behavior
                        // only for Delete; for the other keys the result comes from the base
                        // class.
                        keyState.IsHandled = await TaskContext.Wrap(context, ProcessEditKey(context, keyState));
                        break;
                    }
                case Key.F2:
                case Key.F3:
                case Key.F6:
                case Key.F9:
                case Key.F12:
                    {
                        keyState.IsHandled = await TaskContext.Wrap(context, ProcessFunctionKey(context, keyState));
                        break;
                    }
                default:
                    {
                        keyState.IsHandled = false;
                        break;
                    }
            }
        }
        internal override Task OnTextInput ( WorkbookLockContext context, TextInputState textState )
        {
            return TaskContext.CompletedTask;
        }
        internal override Task OnKeyUp ( WorkbookLockContext context, KeyEventState keyState )
        {
            // Key-up is claimed for every key, regardless of what key-down reported.
            keyState.IsHandled = true;
            return TaskContext.CompletedTask;
        }
        internal override Task<bool> ProcessPageKey ( WorkbookLockContext context, KeyEventState keyState )
        {
            return ProcessPageKeyAsync(context, keyState);
        }
        private async Task<bool> ProcessPageKeyAsync(WorkbookLockContext context, KeyEventState keyState)
        {
            bool handled = await TaskContext.Wrap(context, base.ProcessPageKey(context, keyState));
            if (!handled)
            {
                // Without Ctrl, moveToSelected is true; for example, Ctrl+PageDown gives
                // moveToSelected false, direction Down, and a move of one page.
                bool moveToSelected = !keyState.IsCtrlPressed;
                // Any key other than PageDown maps to Up, which covers PageUp.
                PageDirection direction = keyState.Key switch { Key.PageDown => PageDirection.Down, _ => PageDirection.Up };
                await TaskContext.Wrap(context, GetWindowNavigator().MovePageAsync(context, moveToSelected, direction, true, 1));
                handled = true;
            }
            return handled;
        }
        private bool IsUnmodified(KeyEventState keyState)
        {
            if (keyState.IsCtrlPressed || keyState.IsShiftPressed)
            {
                return false;
            }
            return true;
        }
        private async Task<bool> CancelEditAsync(WorkbookLockContext context, KeyEventState keyState)
        {
            // Escape always reports handled, even when there is no active item to scroll to.
            await TaskContext.WrapAction(context, ScrollToActiveItemAsync(context, ScrollTarget.ActiveCell, ScrollMode.Default));
            return true;
        }
        private async Task ScrollToActiveItemAsync(WorkbookLockContext context, ScrollTarget target, ScrollMode mode)
        {
            WindowItem item = GetActiveItem(context);
            if (item != null)
            {
                // The view scrolls to the item with zero offsets and a full selection update
                // before the item is activated.
                await TaskContext.Wrap(context, WindowCursor.ScrollToItemAsync(context, item, 0, 0, target, mode, SelectionUpdateKind.Full));
                await TaskContext.Wrap(context, WindowCursor.ActivateItemAsync(context, item));
            }
        }
        private WindowItem GetActiveItem(WorkbookLockContext context)
        {
            // The returned item may be null, which ScrollToActiveItemAsync and the Delete
            // condition check before using it.
            return WindowCursor.GetActiveItem(context);
        }
    }
}
