/*
 * Implements a WPF formula bar control whose template supplies an address combo box and a formula
 * text box, and which shows and edits the selection of a workbook view. Keyboard, text, focus and
 * mouse events from the two parts become KeyArgs, KeyPressArgs or MouseArgs and are handed to jobs
 * queued on the connected WorkbookUIManager. Formula box input goes to the cell edit manager,
 * while address box input goes to navigation or to the address box handler. Focus, key-down and
 * text-change jobs first lock the active workbook view and retry until that view stays the same
 * across the lock. The event handlers and queued jobs share the focus flags, the drop-down flag
 * and a deferred address box enable flag, and members that reach the edit manager need a manager
 * connected through ConnectUIManagerAsync.
 */
using SpreadsheetGear.Advanced;
using System.Runtime.CompilerServices;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Controls;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
namespace SpreadsheetGear.Windows.Controls
{
    [TemplatePart(Name = "FormulaBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "AddressBox", Type = typeof(ComboBox))]
    [TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    public partial class FormulaBar :
        Control, 
        IFormulaBarView, 
        IViewElement, 
        IEditTextBox, 
        IFocusTarget
    {
        /// <summary>
        /// Fetched from the UI manager on every access, so it needs a connected manager; it
        /// dereferences UIManager without a null check.
        /// </summary>
        internal CellEditManager EditManager
        {
            get { return UIManager.GetEditManager(); }
        }

        internal bool HasUIManager
        {
            get { return UIManager != null; }
        }

        internal bool IsDisposedView
        {
            get { return _disposed; }
        }

        /// <summary>
        /// Asks the connected manager whether a cell edit is in progress; like EditManager, it
        /// needs UIManager to be non-null.
        /// </summary>
        internal bool IsEditing
        {
            get { return ((IUIManagerServices)UIManager).IsEditing(); }
        }

        /// <summary>
        /// Read through _uiManager.Target, so it becomes null after DisconnectUIManager(true) or
        /// Dispose.
        /// </summary>
        internal WorkbookUIManager UIManager
        {
            get { return _uiManager.Target; }
        }

        /// <summary>
        /// Runs WorkbookUIManager.Initialize once, before the first FormulaBar is created or any
        /// static member is used.
        /// </summary>
        static FormulaBar()
        {
            WorkbookUIManager.Initialize();
        }

        /// <summary>
        /// Runs when keyboard focus arrives. If this bar is not the manager's active formula bar
        /// and its parent workbook view is not active, a focus job stops any immediate edit and
        /// activates that view only when stopping succeeded. The result of the queue call is
        /// ignored, and the method returns true in every case.
        /// </summary>
        internal async Task<bool> CheckActivateWorkbookView()
        {
            if (HasUIManager && UIManager.ActiveFormulaBar != this)
            {
                var workbookView = GetParentWorkbookView();
                if (workbookView != null && !((IWorkbookViewJobs)workbookView).IsActive())
                {
                    await UITask.Guard(false, UIManager.QueueJob(UIJob.Priority.Focus, async (uiJob) =>
                    {
                        if (await UITask.Guard(uiJob, EditManager.StopImmediateEditAsync(uiJob)))
                            await ((IWorkbookViewJobs)workbookView).ActivateAsync(uiJob, false);
                        return;
                    }));
                }
            }
            return true;
        }

        /// <summary>
        /// Hands keyboard focus back to the parent or default workbook view; when neither exists,
        /// it does nothing.
        /// </summary>
        internal void CheckWorkbookFocus()
        {
            var workbookView = GetActiveWorkbookView();
            if (workbookView != null)
                ((IFocusTarget)workbookView).SetFocus();
        }

        /// <summary>
        /// Builds a painter for the current formula box text from the edit manager's editor;
        /// HandleTextChanged passes it along while an edit runs.
        /// </summary>
        internal EditPainter CreateEditPainter()
        {
            return EditManager.GetEditor().GetPainterFactory().CreatePainter(Entry, true);
        }
        
        /// <summary>
        /// Guarded by IsDisposedView, so a second call, for example from the finalizer after
        /// Dispose, does not disconnect again.
        /// </summary>
        internal void DisposeShared()
        {
            if (!IsDisposedView)
            {
                // Passing true both releases the active formula bar slot and drops the manager
                // reference.
                DisconnectUIManager(true);
                _disposed = true;
            }
        }

        /// <summary>
        /// Common ending for address box actions: refresh both boxes from the selection, then
        /// return focus to the workbook view.
        /// </summary>
        internal async Task FinishAsync(UIJob uiJob)
        {
            await UITask.GuardJob(uiJob, UpdateEntriesAsync(uiJob));
            CheckWorkbookFocus();
        }

        /// <summary>
        /// Prefers the workbook view registered as this bar's parent and falls back to the
        /// manager's default view. It returns null when no manager is connected or neither view
        /// exists, and Address and Entry then read as empty.
        /// </summary>
        internal IWorkbookView GetActiveWorkbookView()
        {
            var workbookView = GetParentWorkbookView();
            if (workbookView == null)
                workbookView = UIManager?.GetDefaultWorkbookView();
            return workbookView;
        }

        /// <summary>
        /// Navigates only when a manager is connected and no cell edit is running. An
        /// ArgumentException from the manager's goto is shown as an error instead of propagating,
        /// and FinishAsync runs on both paths.
        /// </summary>
        internal async Task GotoAsync(UIJob uiJob, KeyArgs e, string text)
        {
            if (HasUIManager && !IsEditing)
            {
                try
                {
                    // Control takes precedence over Shift: Ctrl+Shift+Enter gives
                    // GotoMode.Control, Shift+Enter gives Extend, and a plain Enter gives Default.
                    GotoMode mode;
                    if (e.Control)
                        mode = GotoMode.Control;
                    else if (e.Shift)
                        mode = GotoMode.Extend;
                    else
                        mode = GotoMode.Default;
                    await UITask.GuardJob(uiJob, UIManager.GotoAsync(uiJob, text, mode));
                }
                catch (ArgumentException ex)
                {
                    await UITask.GuardJob(uiJob, ((IUIManagerServices)UIManager).ShowErrorAsync(uiJob, ex));
                }

                await UITask.GuardJob(uiJob, FinishAsync(uiJob));
            }
        }

        /// <summary>
        /// Runs funcAsync inside a queued job with the active workbook view locked. Each pass
        /// captures the current manager and queues a job. If the manager was swapped after queuing,
        /// the pass ends unfinished, so the loop queues again on the new manager, or stops when
        /// none is connected. When there is no active view, the loop ends without calling
        /// funcAsync.
        /// </summary>
        internal async Task WithActiveWorkbookViewUIJobAndLockAsync(UIJob.Priority type, Func<UIJob, Task> funcAsync)
        {
            var finished = false;

            while (!finished)
            {
                var uiManager = UIManager;
                if (uiManager == null)
                    break;

                await UITask.Guard(false, uiManager.QueueJob(type, async (uiJob) =>
                {
                    if (uiManager == UIManager)
                    {
                        var workbookView = GetActiveWorkbookView();
                        if (workbookView == null)
                        {
                            finished = true;
                            return;
                        }
                        // Awaiting the lock can let the active view change. The view is read again
                        // afterwards, and funcAsync runs only if it is still the view that was
                        // locked; otherwise finished stays false and another job is queued.
                        await ((IWorkbookViewJobs)workbookView).LockAsync(uiJob);
                        var oldWorkbookView = workbookView;

                        workbookView = GetActiveWorkbookView();
                        if (oldWorkbookView == workbookView)
                        {
                            // The pass is marked finished before the call, so funcAsync runs at
                            // most once per call of this method.
                            finished = true;
                            await funcAsync(uiJob);
                        }
                    }
                }));
            };
        }

        /// <summary>
        /// Declared async void because the focus override calls it. _InGotFocus stops a nested
        /// focus arrival from starting a second edit. _editFailed records that the last attempt
        /// could not start editing, so the next arrival only clears the flag and sends focus back
        /// to the workbook view.
        /// </summary>
        internal async void HandleGotFocus()
        {
            await UITask.Guard(false, WithActiveWorkbookViewUIJobAndLockAsync(UIJob.Priority.Focus, async (uiJob) =>
            {
                // Clipboard mode is ended on every focus arrival, before the edit checks.
                EditManager.StopClipboardMode(ClipboardStopReason.Focus);

                if (!_InGotFocus && !IsEditing)
                {
                    _InGotFocus = true;

                    if (_editFailed)
                    {
                        _editFailed = false;
                        CheckWorkbookFocus();
                    }
                    else
                    {
                        // Editing starts only when the workbook state exists, is not busy, and any
                        // pending final edit has been committed successfully.
                        var workbookState = GetActiveWorkbookView().GetWorkbookState();

                        var canEdit = workbookState != null && !workbookState.IsBusy();
                        if (canEdit)
                            canEdit = await UITask.Guard(uiJob, EditManager.FinishFinalEditAsync(uiJob, FinishEditMode.Commit));

                        // On success the formula box takes the current entry with the caret at its
                        // end. On failure focus goes back to the workbook view and the failure is
                        // remembered for the next arrival.
                        if (canEdit)
                            StartEdit(Entry);
                        else
                        {
                            _editFailed = true;
                            CheckWorkbookFocus();
                        }
                    }

                    // Reset at the end so later focus arrivals are processed again; while it is
                    // set, nested arrivals only clear _editFailed.
                    _InGotFocus = false;
                }
                else
                    _editFailed = false;
            }));

            return;
        }

        internal void HandleLostFocus()
        {
            /* nothing to do */
        }

        /// <summary>
        /// address tells which part sent the key. Address box keys are handled only while no cell
        /// edit runs. Enter applies the typed text through the address box handler when that
        /// handler accepts the active validator, and otherwise navigates to it. Tab and Escape only
        /// restore the boxes and refocus the workbook. Every formula box key goes to the edit
        /// manager.
        /// </summary>
        internal void HandleKeyDown(object sender, KeyArgs e, bool address)
        {
            UITask.Forget(false, WithActiveWorkbookViewUIJobAndLockAsync(UIJob.Priority.KeyDown, async (uiJob) =>
            {
                if (address)
                {
                    if (!IsEditing)
                    {
                        switch (e.Key)
                        {
                            case EditKey.Enter:
                                e.SuppressKeyPress = true;
                                e.Handled = true;
                                var validator = await UIManager.GetValidationManager().GetActiveValidatorAsync(uiJob);
                                // Both branches end with FinishAsync; GotoAsync calls it itself
                                // after the goto.
                                if (UIManager.GetAddressBoxHandler().Accepts(validator))
                                {
                                    await UITask.GuardJob(uiJob, UIManager.GetAddressBoxHandler().ApplyAsync(uiJob, Address));
                                    await UITask.GuardJob(uiJob, FinishAsync(uiJob));
                                }
                                else
                                    await UITask.GuardJob(uiJob, GotoAsync(uiJob, e, Address));
                                break;
                            case EditKey.Tab:
                            case EditKey.Escape:
                                e.SuppressKeyPress = true;
                                e.Handled = true;
                                await UITask.GuardJob(uiJob, FinishAsync(uiJob));
                                break;
                        }
                    }
                }
                else
                    await UITask.GuardJob(uiJob, EditManager.HandleKeyDownAsync(uiJob, sender, e));
            }));
        }

        /// <summary>
        /// Key presses and mouse downs are queued straight onto the manager, without the view lock
        /// and retry loop, and are ignored while no manager is connected.
        /// </summary>
        internal void HandleKeyPress(object sender, KeyPressArgs e)
        {
            if (HasUIManager)
                UITask.Forget(false, UIManager.QueueJob(UIJob.Priority.KeyPress, (uiJob) =>
                {
                    return EditManager.HandleKeyPressAsync(uiJob, sender, e);
                }));
        }

        /// <summary>
        /// Runs synchronously. For the address box, Tab, Enter and Escape are only marked handled,
        /// so OnKeyUp skips the base handler, and other keys pass through unchanged. Formula box
        /// key-ups go to the edit manager.
        /// </summary>
        internal void HandleKeyUp(object sender, KeyArgs e, bool address)
        {
            if (HasUIManager)
            {
                if (address)
                {
                    switch (e.Key)
                    {
                        case EditKey.Tab: case EditKey.Enter: case EditKey.Escape:
                            e.Handled = true;
                            break;
                    }
                }
                else
                    EditManager.HandleKeyUp(sender, e);
            }
        }

        internal void HandleMouseDown(object sender, MouseArgs e)
        {
            if (HasUIManager)
                UITask.Forget(false, UIManager.QueueJob(UIJob.Priority.MouseDown, (uiJob) =>
                {
                    return EditManager.HandleMouseDownAsync(uiJob, sender, e);
                }));
        }

        /// <summary>
        /// Text changes reach the edit manager only during a cell edit. Changes made outside an
        /// edit, such as UpdateEntriesAsync writing Entry, are ignored.
        /// </summary>
        internal void HandleTextChanged(object sender)
        {
            UITask.Forget(false, WithActiveWorkbookViewUIJobAndLockAsync(UIJob.Priority.TextChanged, (uiJob) =>
            {
                if (IsEditing)
                    EditManager.OnTextChanged(sender, CreateEditPainter());

                return UITask.Completed;
            }));
        }

        /// <summary>
        /// While a cell edit runs nothing is written, so the user's text is kept. Otherwise the
        /// active view is locked before the address and entry of its selection are read and copied
        /// in.
        /// </summary>
        internal async Task UpdateEntriesAsync(UIJob uiJob)
        {
            var workbookView = GetActiveWorkbookView();
            if (workbookView != null)
            {
                if (!IsEditing)
                {
                    await UITask.GuardJob(uiJob, ((IWorkbookViewJobs)workbookView).LockAsync(uiJob));
                    var selection = workbookView.GetSelectionInfo();
                    Address = selection.GetAddress();
                    Entry = selection.GetEntry();
                }
            }
            else
            {
                Address = "";
                Entry = "";
            }
        }

        // ---------------------------------------------------------------------------------- //
        // properties
        // ---------------------------------------------------------------------------------- //
        private ComboBox AddressBoxElement
        {
            get { return _addressBox; }
            // Moves the drop-down and selection handlers from the old combo box to the new one.
            // Reapplying the template therefore neither leaves handlers on a discarded part nor
            // subscribes twice.
            set {
                if (_addressBox != value)
                {
                    if (HasAddressBox)
                    {
                        AddressBoxElement.DropDownOpened -= OnDropDownOpened;
                        AddressBoxElement.DropDownClosed -= OnDropDownClosed;
                        AddressBoxElement.SelectionChanged -= OnSelectionChanged;
                    }
                    _addressBox = value;
                    if (HasAddressBox)
                    {
                        AddressBoxElement.DropDownOpened += OnDropDownOpened;
                        AddressBoxElement.DropDownClosed += OnDropDownClosed;
                        AddressBoxElement.SelectionChanged += OnSelectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Write-only; ignored when there is no active view or no address box.
        /// </summary>
        private bool AddressBoxEnabled
        {
            set {
                if (HasAddressBoxActive)
                    AddressBoxElement.IsEnabled = value;
            }
        }

        /// <summary>
        /// Reads as empty when there is no active view or no address box, and the setter ignores
        /// writes in those cases. Otherwise it writes only when the text differs.
        /// </summary>
        private string Address
        {
            get { return HasAddressBoxActive ? AddressBoxElement.Text : ""; }
            set { if (HasAddressBoxActive && !String.Equals(AddressBoxElement.Text, value)) AddressBoxElement.Text = value; }
        }

        /// <summary>
        /// Follows the same rules as Address, applied to the formula box; StartEdit, SetText and
        /// UpdateEntriesAsync all go through it.
        /// </summary>
        private string Entry
        {
            get { return HasFormulaBoxActive ? FormulaBoxElement.Text : ""; }
            set { if (HasFormulaBoxActive && !String.Equals(FormulaBoxElement.Text, value)) FormulaBoxElement.Text = value; }
        }

        private TextBox FormulaBoxElement
        {
            get { return _formulaBox; }
            // TextChanged feeds HandleTextChanged and PreviewTextInput feeds HandleKeyPress;
            // handlers are swapped the same way as for the address box.
            set {
                if (_formulaBox != value)
                {
                    if (HasFormulaBox)
                    {
                        FormulaBoxElement.TextChanged -= OnTextChanged;
                        FormulaBoxElement.PreviewTextInput -= OnTextInput;
                    }
                    _formulaBox = value;
                    if (HasFormulaBox)
                    {
                        FormulaBoxElement.TextChanged += OnTextChanged;
                        FormulaBoxElement.PreviewTextInput += OnTextInput;
                    }
                }
            }
        }

        private bool HasAddressBox
        {
            get { return AddressBoxElement != null; }
        }

        /// <summary>
        /// Active means the part exists and a workbook view, parent or default, can be found.
        /// </summary>
        private bool HasAddressBoxActive
        {
            get { return GetActiveWorkbookView() != null && HasAddressBox; }
        }

        private bool HasFormulaBox
        {
            get { return FormulaBoxElement != null; }
        }

        private bool HasFormulaBoxActive
        {
            get { return GetActiveWorkbookView() != null && HasFormulaBox; }
        }

        // ---------------------------------------------------------------------------------- //
        // methods
        // ---------------------------------------------------------------------------------- //
        private void DisconnectUIManager(bool clear)
        {
            // Releases the manager's active formula bar slot only when it points at this bar.
            // Passing false keeps the manager reference, so a later ConnectUIManagerAsync with the
            // same manager can make the bar active again without reconnecting.
            if (HasUIManager)
            {
                if (UIManager.ActiveFormulaBar == this)
                    UIManager.ActiveFormulaBar = null;

                if (clear)
                    _uiManager.Target = null;
            }
        }

        private IWorkbookView GetParentWorkbookView()
        {
            // Looks this control up in the manager's view registry; the result is null when no
            // manager is connected.
            return HasUIManager ? ((IUIManagerServices)UIManager).GetViewRegistry().GetWorkbookView(this) : null;
        }

        /// <summary>
        /// Only records that the enable state is stale; the actual change waits for UpdateFinished.
        /// </summary>
        private void InvalidateFlagAddressBoxEnableState()
        {
            _flags |= FormulaBarFlags.AddressBoxEnabled;
        }

        /// <summary>
        /// Applies pending flag work once per manager update. The address box is enabled when no
        /// manager is connected or no cell edit runs, so it is disabled during editing. All flags
        /// are cleared afterwards, including any not handled here.
        /// </summary>
        private void FinishInvalidateFlags()
        {
            if ((_flags & FormulaBarFlags.AddressBoxEnabled) != 0)
                AddressBoxEnabled = !HasUIManager || !IsEditing;

            _flags = FormulaBarFlags.None;
        }

        string IFormulaBarView.Address
        {
            get { return Address; }
        }

        string IFormulaBarView.Entry
        {
            get { return Entry; }
            set { Entry = value; }
        }

        bool IFormulaBarView.IsDisposed
        {
            get { return IsDisposedView; }
        }

        WorkbookUIManager IFormulaBarView.UIManager
        {
            get { return UIManager; }
        }

        /// <summary>
        /// Connecting to a different manager first releases the old one, including its active bar
        /// slot. setActive makes this bar the manager's active formula bar, and updateEntries
        /// refreshes both boxes; otherwise a completed task is returned.
        /// </summary>
        Task IFormulaBarView.ConnectUIManagerAsync(UIJob uiJob, WorkbookUIManager uiManager, bool setActive, bool updateEntries)
        {
            if (_uiManager.Target != uiManager)
            {
                DisconnectUIManager(true);
                _uiManager.Target = uiManager;
            }

            if (setActive && HasUIManager)
                UIManager.ActiveFormulaBar = this;

            return updateEntries ? UITask.GuardJob(uiJob, UpdateEntriesAsync(uiJob)) : UITask.Completed;
        }

        void IFormulaBarView.DisconnectUIManager(bool clear)
        {
            DisconnectUIManager(clear);
        }

        Task IFormulaBarView.UpdateEntriesAsync(UIJob uiJob)
        {
            return UpdateEntriesAsync(uiJob);
        }

        void IFormulaBarView.MoveCaretToEnd()
        {
            MoveCaretToEnd();
        }

        void IFormulaBarView.SetText(EditPainter editPainter)
        {
            SetText(editPainter);
        }

        /// <summary>
        /// An edit mode change only marks the address box state stale, and the end of an update
        /// applies it, so the box toggles at most once per update.
        /// </summary>
        void IFormulaBarView.OnUIManagerEvent(object sender, UIManagerEventArgs e)
        {
            switch (e.EventType)
            {
                case UIManagerEventType.UpdateFinished:
                    FinishInvalidateFlags();
                    break;
                case UIManagerEventType.EditModeChanged:
                    InvalidateFlagAddressBoxEnableState();
                    break;
            }
        }

        Task IViewElement.RefreshAsync(UIJob uiJob)
        {
            return UpdateEntriesAsync(uiJob);
        }

        // ---------------------------------------------------------------------------------- //
        // constructors
        // ---------------------------------------------------------------------------------- //
        public FormulaBar()
        {
            // The default style key selects this type's themed template, whose AddressBox and
            // FormulaBox parts are wired in OnApplyTemplate.
            DefaultStyleKey = typeof(FormulaBar);
            // Visual state is updated only when IsEnabled changes.
            IsEnabledChanged += FormulaBar_IsEnabledChanged;
        }

        // ---------------------------------------------------------------------------------- //
        // public methods and functions
        // ---------------------------------------------------------------------------------- //
        public override void OnApplyTemplate()
        {

            // A disposed bar keeps its cleared parts. Parts that are missing or of the wrong type
            // become null through the as casts, and the Has checks then treat them as absent.
            if (!IsDisposedView) {
                var addressBox = GetTemplateChild("AddressBox");
                var formulaBox = GetTemplateChild("FormulaBox");
                AddressBoxElement = (addressBox as ComboBox);
                FormulaBoxElement = (formulaBox as TextBox);


            }

            base.OnApplyTemplate();
        }

        protected override Size ArrangeOverride (Size arrangeBounds)
        {
            return base.ArrangeOverride (arrangeBounds);
        }

        protected override Size MeasureOverride (Size availableSize)
        {
            return base.MeasureOverride (availableSize);
        }

        protected override void OnGotKeyboardFocus (KeyboardFocusChangedEventArgs e)
        {
            // Activation of the parent workbook view is queued for every keyboard focus arrival
            // inside the control, while edit start runs only for the formula box.
            UITask.Guard(CheckActivateWorkbookView());
            base.OnGotKeyboardFocus (e);
            if (IsFormulaBoxEvent (e))
                HandleGotFocus ();
        }

        protected override void OnLostKeyboardFocus (KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus (e);
            if (IsFormulaBoxEvent (e))
                HandleLostFocus ();
        }

        /// <summary>
        /// Key events from either part are converted to KeyArgs, dispatched by original source, and
        /// copied back; the base handler runs only when the key was left unhandled.
        /// </summary>
        protected override void OnKeyDown (KeyEventArgs e)
        {
            var args = ControlHelper.CreateArgs(e);

            if (IsAddressBoxEvent(e))
                HandleKeyDown (AddressBoxElement, args, true);
            else if (IsFormulaBoxEvent (e))
                HandleKeyDown (FormulaBoxElement, args, false);

            ControlHelper.UpdateArgs(e, args);

            if (!e.Handled)
                base.OnKeyDown(e);
        }

        protected override void OnKeyUp (KeyEventArgs e)
        {
            var args = ControlHelper.CreateArgs(e);

            if (IsAddressBoxEvent(e))
                HandleKeyUp (AddressBoxElement, args, true);
            else if (IsFormulaBoxEvent (e))
                HandleKeyUp (FormulaBoxElement, args, false);

            ControlHelper.UpdateArgs(e, args);

            if (!e.Handled)
                base.OnKeyUp(e);
        }

        protected override void OnMouseDown (MouseButtonEventArgs e)
        {
            // The base handler runs before the formula box check, whereas the key handlers call it
            // afterwards and only when the key is unhandled.
            base.OnMouseDown (e);

            var args = ControlHelper.CreateArgs(e, this);
            OnMouseDown (e, args);
            ControlHelper.UpdateArgs(e, args);
        }

        private void OnMouseDown (MouseButtonEventArgs e, MouseArgs args)
        {
            if (IsFormulaBoxEvent (e))
                HandleMouseDown (FormulaBoxElement,  args);
        }

        /// <summary>
        /// Hooked to the formula box's PreviewTextInput, so typed characters reach the edit manager
        /// as key presses before the text box processes them.
        /// </summary>
        private void OnTextInput (object sender, TextCompositionEventArgs e)
        {
            if (IsFormulaBoxEvent (e))
            {
                var args = ControlHelper.CreateArgs(e);
                HandleKeyPress(FormulaBoxElement, args);
                ControlHelper.UpdateArgs(e, args);
            }
        }

        private void OnTextChanged (object sender, TextChangedEventArgs e)
        {
            if (IsFormulaBoxEvent (e))
                HandleTextChanged(FormulaBoxElement);
        }

        /// <summary>
        /// Opening the drop-down arms _handleSelectedIndexChanged, so only choices made while the
        /// list is open navigate. The list is filled with the manager's names when no edit runs and
        /// emptied during an edit.
        /// </summary>
        private void OnDropDownOpened (object sender, EventArgs e)
        {
            if (IsDisposedView)
                return;

            _handleSelectedIndexChanged = true;

            if (HasUIManager)
            {
                var itemCollection = AddressBoxElement.Items;

                if (!IsEditing)
                    ControlHelper.SetItems(UIManager.GetNames(false).ToArray(), itemCollection);
                else
                    itemCollection.Clear();
            }
        }

        private void OnDropDownClosed (object sender, EventArgs e)
        {
            if (IsDisposedView)
                return;

            _handleSelectedIndexChanged = false;
        }

        /// <summary>
        /// Navigates only when the drop-down is armed and exactly one item was newly chosen. Ctrl
        /// and Shift are read from the current keyboard state: Ctrl while choosing a name goes to
        /// it with GotoMode.Control, and Shift alone extends. The other KeyArgs flags are false.
        /// </summary>
        private void OnSelectionChanged (object sender, SelectionChangedEventArgs e)
        {
            if (!HasUIManager || IsDisposedView)
                return;

            if (_handleSelectedIndexChanged &&e.AddedItems.Count == 1) {
                var text = e.AddedItems [0] as string;
                var modifierKeys = Keyboard.Modifiers;
                var args = new KeyArgs (EditKey.None, (modifierKeys & ModifierKeys.Control) != 0,
                                     false,
                                     (modifierKeys & ModifierKeys.Shift) != 0, 
                                     false, false
                );

                // Queued as a navigate job; GotoAsync still skips the goto if a cell edit has
                // started by the time it runs.
                UIManager.QueueJob(UIJob.Priority.Navigate, (uiJob) =>
                {
                    UIJobRunner.Run(uiJob, GotoAsync(uiJob, args, text));
                });
            }
        }

        // ---------------------------------------------------------------------------------- //
        // private methods and functions
        // ---------------------------------------------------------------------------------- //
        private void ChangeStates (bool useTransitions)
        {
            // Enabled bars go to Normal; disabled bars request Disabled, with Normal passed as
            // well.
            if (IsEnabled) {
                ControlHelper.GoToState(this, useTransitions, "Normal");
            } else {
                ControlHelper.GoToState(this, useTransitions, "Disabled", "Normal");
            }

        }

        /// <summary>
        /// Any TextBox source other than the formula box counts as the address box, which covers
        /// the editable text box inside the combo box's template. Both checks report false once
        /// disposed, which silences every routed handler.
        /// </summary>
        private bool IsAddressBoxEvent(RoutedEventArgs e)
        {
            if (IsDisposedView)
                return false;
            var source = e.OriginalSource;
            return source == AddressBoxElement || (source is TextBox && !IsFormulaBoxEvent(e));
        }

        private bool IsFormulaBoxEvent(RoutedEventArgs e)
        {
            if (IsDisposedView)
                return false;
            return e.OriginalSource == FormulaBoxElement;
        }

        private bool IsFormulaBoxEvent(object source)
        {
            if (IsDisposedView)
                return false;
            return source == FormulaBoxElement;
        }

        private void MoveCaretToEnd()
        {
            ((IEditTextBox)this).SelectEnd();
        }

        private void SetFormulaBoxFocus()
        {
            ControlHelper.Focus(FormulaBoxElement);
        }

        /// <summary>
        /// Copies the painter's text into the formula box and, when the painter carries a caret,
        /// places the caret there with no selection. A caret of -1 means the end, so for "=A1+B1"
        /// the caret goes to 6.
        /// </summary>
        private void SetText(EditPainter editPainter)
        {
            var text = ((IEditText)editPainter).GetText();
            Entry = text;

            if (editPainter.HasCaretPosition())
            {
                var start = editPainter.GetCaretPosition();
                if (start == -1)
                    start = text.Length;

                if (HasFormulaBox)
                    FormulaBoxElement.Select(start, 0);
            }
        }

        /// <summary>
        /// The text is written first because SelectEnd measures the new Entry length; focus moves
        /// to the formula box last.
        /// </summary>
        private void StartEdit(string text)
        {
            Entry = text;
            MoveCaretToEnd();
            SetFormulaBoxFocus();
        }

        private void FormulaBar_IsEnabledChanged (object sender, DependencyPropertyChangedEventArgs e)
        {
            ChangeStates (true);
        }

        // ---------------------------------------------------------------------------------- //
        // Dispose
        // ---------------------------------------------------------------------------------- //

        /// <summary>
        /// A destructor.
        /// </summary>
        ~FormulaBar()
        {
            // The finalizer takes the same Dispose path; after an explicit Dispose, IsDisposedView
            // is already true, so nothing repeats.
            Dispose();
        }

        /// <summary>
        /// Dispose of this instance.
        /// </summary>
        public void Dispose()
        {
            // Disconnects once, then drops the template part references; afterwards the event
            // checks and drop-down handlers return early.
            if (!IsDisposedView)
            {
                DisposeShared();

                _addressBox = null;
                _formulaBox = null;
            }
        }

        /// <summary>
        /// Always reports a non-empty selection, whatever the formula box holds.
        /// </summary>
        bool IEditTextBox.SelectionEmpty
        {
            get { return false; }
        }

        IFont IEditTextBox.Font
        {
            get { return null; }
        }

        IEditTextBox IViewElement.EditTextBox
        {
            get { return this; }
        }

        /// <summary>
        /// Exposes the formula box, not this control, as the element's control.
        /// </summary>
        object IViewElement.Control
        {
            get { return FormulaBoxElement; }
        }

        /// <summary>
        /// Hidden and Collapsed both count as not visible.
        /// </summary>
        bool IViewElement.IsVisible
        {
            get { return Visibility == Visibility.Visible; }
        }

        /// <summary>
        /// Tab stop and focus ability are those of the formula box, which is where SetFocus sends
        /// focus.
        /// </summary>
        bool IFocusTarget.IsTabStop
        {
            get { return ControlHelper.IsTabStop(FormulaBoxElement); }
        }

        bool IFocusTarget.Focusable
        {
            get { return ControlHelper.IsFocusable(FormulaBoxElement); }
        }

        /// <summary>
        /// Always reports CaptureMode.None and ignores assignments.
        /// </summary>
        CaptureMode IFocusTarget.Capture
        {
            get { return CaptureMode.None; }
            set { }
        }

        void IFocusTarget.SetFocus()
        {
            SetFormulaBoxFocus();
        }


        /// <summary>
        /// These read the formula box directly, so the template must have been applied before they
        /// are used.
        /// </summary>
        int IEditTextBox.SelectionLength
        {
            get { return FormulaBoxElement.SelectionLength; }
        }

        int IEditTextBox.SelectionStart
        {
            get { return FormulaBoxElement.SelectionStart; }
        }

        /// <summary>
        /// Select-all and highlight requests are accepted and do nothing.
        /// </summary>
        void IEditTextBox.SelectAll()
        {
            /* nothing to do */
        }

        void IEditTextBox.Highlight(int start, int count)
        {
            /* nothing to do */
        }

        /// <summary>
        /// Cut, Copy and Paste act on the formula box text.
        /// </summary>
        void IEditTextBox.Cut()
        {
            FormulaBoxElement.Cut();
        }

        void IEditTextBox.Copy()
        {
            FormulaBoxElement.Copy();
        }

        void IEditTextBox.Paste()
        {
            FormulaBoxElement.Paste();
        }

        /// <summary>
        /// Entry.Length is 0 when no active view exists, so the caret then goes to the start.
        /// </summary>
        void IEditTextBox.SelectEnd()
        {
            FormulaBoxElement.Select(Entry.Length, 0);
        }

        void IEditTextBox.Select(int start, int length)
        {
            FormulaBoxElement.Select(start, length);
        }

        void IEditTextBox.SetText(EditPainter editPainter)
        {
            SetText(editPainter);
        }
    }
}
