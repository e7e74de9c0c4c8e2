/*
 * Keeps the WorkbookView control in step with its workbook: it selects ranges and shapes, switches
 * the active workbook set, workbook and sheet, and handles tab layout and trial or lock-warning
 * tips. Most changes are first recorded as bit flags by the Invalidate methods, on LayoutDetail or
 * in _updateFlags, _componentFlags and _eventFlags. The Check and Validate methods act on those
 * flags later and clear the field flags once they are handled. Async work runs under an IUIJob,
 * and nested tasks are awaited through UIJobTask so they stay tied to that job. Activation runs in
 * a chain from workbook set to workbook, then sheet, then selection, with a layout check and a
 * cached state check after each step.
 */
using SpreadsheetGear.Advanced;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.Controls
{
    #region WorkbookView

    /// <summary>
    /// Displays a single SpreadsheetGear.IWorkbook with optional scroll bars and worksheet tabs.
    /// </summary>
    /// <remarks>
    /// <h4>The default SpreadsheetGear.Windows.Controls.WorkbookView control template requires several named items to be defined</h4>
    /// <p>If you set the System.Windows.Controls.Control.Template property of a WorkbookView to a
    /// new control template, the new template must include several named items that have the
    /// same types as those in the default template:</p>
    /// <ul>
    /// <li><p>XAML Name: <code>SheetPresenter</code>, XAML Type: <c>SpreadsheetGear.Windows.Controls.SheetPresenter</c></p></li>
    /// <li><p>XAML Name: <code>HorizontalScrollbarsPresenter</code>, XAML Type: <c>SpreadsheetGear.Windows.Controls.HorizontalScrollbarsPresenter</c></p></li>
    /// <li><p>XAML Name: <code>VerticalScrollbarsPresenter</code>, XAML Type: <c>SpreadsheetGear.Windows.Controls.VerticalScrollbarsPresenter</c></p></li>
    /// </ul>
    ///
    /// <p><img src="WorkbookView.gif" alt="WorkbookView.gif"/></p>
    /// </remarks>
    /// <seealso cref="SpreadsheetGear.Windows.Controls.SheetView"/>
    /// <example>
    /// <para>The following example shows how to display a workbook.</para>
    /// 
    /// <p>Create a new project in Visual Studio, add a reference to SpreadsheetGear.dll and edit MainWindow.xaml
    /// so that it resembles the following:</p>
    /// <code lang="xml"><pre>
    /// <![CDATA[
    ///&lt;Window x:Class="WorkbookViewDemo.MainWindow"
    /// xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation"
    /// xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
    /// xmlns:sg="clr-namespace:SpreadsheetGear.Windows.Controls;assembly=SpreadsheetGear.Windows.Wpf"
    ///    Title="WorkbookViewDemo"&gt;
    ///    &lt;Grid&gt;
    ///        &lt;Grid.ColumnDefinitions&gt;
    ///            &lt;ColumnDefinition MinWidth="300" Width="80*"/&gt;
    ///            &lt;ColumnDefinition MinWidth="200"/&gt;
    ///        &lt;/Grid.ColumnDefinitions&gt;
    ///        &lt;sg:WorkbookView Name="workbookView" Grid.Column="0" /&gt;
    ///        &lt;sg:SheetView Grid.Column="1" Workbook="{Binding ElementName=workbookView, Path=ActiveWorkbook}" /&gt;
    ///    &lt;/Grid&gt;
    /// &lt;/Window&gt;
    /// ]]>
    /// </pre></code>
    ///
    /// <p>Edit MainWindow.xaml.cs so that it resembles the following:</p>
    /// <code lang="cs"><pre xml:space="preserve">
    /// using System;
    /// using System.Windows;
    /// using System.Windows.Controls;
    /// using SpreadsheetGear;
    /// using SpreadsheetGear.Windows.Controls;
    /// 
    /// namespace WorkbookViewDemo
    ///{
    ///    /// &lt;summary>
    ///    /// Interaction logic for MainWindow.xaml
    ///    /// &lt;/summary>
    ///    public partial class MainWindow : Window
    ///    {
    ///        public MainWindow()
    ///        {
    ///            InitializeComponent();
    ///        }
    ///    }
    ///}
    ///    </pre></code></example>
    [StyleTypedProperty(Property = "RowHeaderStyle", StyleTargetType = typeof(RowHeader))]
    [TemplatePart(Name = "VerticalScrollbarsPresenter", Type = typeof(VerticalScrollbarsPresenter))]
    [DefaultEvent("RangeSelectionChanged")]
    [StyleTypedProperty(Property = "SheetTabStyle", StyleTargetType = typeof(SheetTab))]
    [StyleTypedProperty(Property = "SheetTabScrollButtonStyle", StyleTargetType = typeof(SheetTabScrollButton))]
    [TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [StyleTypedProperty(Property = "ColumnHeaderStyle", StyleTargetType = typeof(ColumnHeader))]
    [TemplatePart(Name = "SheetPresenter", Type = typeof(SheetPresenter))]
    [TemplatePart(Name = "HorizontalScrollbarsPresenter", Type = typeof(HorizontalScrollbarsPresenter))]
    public partial class WorkbookView : Control, IWorkbookViewInternal, IWorkbookView, IUIManagerClient, IWorkbookViewHost, IDisposable
    {
        /// <summary>
        /// Can first make the range's worksheet the current tab. It then checks the layout and only
        /// after that reads ActiveWorksheetPainterVerified to draw the selection, so the painter
        /// reflects any tab change just made.
        /// </summary>
        internal async Task SelectRangeAsync(IUIJob uiJob, IRange range, SelectionState state, bool activateSheet, bool wasShiftKeyDown)
        {
            if (activateSheet)
                await TabsInternal.CheckActiveTabAsync(uiJob, range.Worksheet, true);

            // The cast requires the concrete SpreadsheetGear.UIJob. Any other IUIJob
            // implementation throws InvalidCastException here.
            await UIJobTask.Await(uiJob, CheckLayoutAsync((SpreadsheetGear.UIJob)uiJob));
            await UIJobTask.Await(uiJob, ActiveWorksheetPainterVerified.SelectRangeAsync(uiJob, range, state, wasShiftKeyDown));
        }

        /// <summary>
        /// Same order as SelectRangeAsync but with no tab activation: the layout is checked, then
        /// the active worksheet painter's shapes painter applies the shape selection.
        /// </summary>
        internal async Task SelectShapeAsync(IUIJob uiJob, SpreadsheetGear.Shapes.IShapeRange shapeRange, ShapeSelectionState state)
        {
            await UIJobTask.Await(uiJob, CheckLayoutAsync((SpreadsheetGear.UIJob)uiJob));
            await UIJobTask.Await(uiJob, ActiveWorksheetPainterVerified.ShapesPainter.SelectShapeAsync(uiJob, shapeRange, state));
        }

        /// <summary>
        /// Read-only view of _deviceType. Change it only through SetDeviceType, which also
        /// invalidates the layout.
        /// </summary>
        internal SpreadsheetGear.Windows.Controls.DeviceType DeviceType
        {
            get { return _deviceType; }
        }

        /// <summary>
        /// Does nothing when the type is unchanged. Otherwise it stores the new type, marks the tab
        /// bar and control visibility for relayout, passes the change to the sheet panel and
        /// requests a new measure.
        /// </summary>
        internal void SetDeviceType(DeviceType type)
        {
            if (_deviceType != type)
            {
                _deviceType = type;
                // With these arguments only the tab bar flag and the SetVisibility flag are set.
                // The display and graphics core flags are left as they are.
                InvalidateLayout(false, true, true, false);
                SheetPanel.SetDeviceType(false);
                SheetPanel.InvalidateMeasure(ReentrantFlags.Reentrant);
            }
        }

        /// <summary>
        /// The stored design object is used by ValidateComponentFlags. Null is allowed and means no
        /// size-related validation is run.
        /// </summary>
        internal void SetWorkbookViewDesign(WorkbookViewDesign workbookViewDesign)
        {
            _workbookViewDesign = workbookViewDesign;
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed from builds that
        /// do not define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        internal void BeginDebugDontCalculate()
        {
        }
        
        [Conditional("DEBUG")]
        internal void EndDebugDontCalculate()
        {
        }

        #region Non-interface methods

        /// <summary>
        /// The backing field is cleared before the workbook is added, so a default workbook is
        /// created at most once. Setting CreateDefaultDisplay makes the next
        /// CheckLayoutDisplayAsync rebuild the tabs for it. _workbookSet must already exist when
        /// this runs.
        /// </summary>
        private void CheckCreateDefaultWorkbook()
        {
            if (CreateDefaultWorkbook)
            {
                _createDefaultWorkbook = false;
                LayoutDetail.SetFlags(VSFlags.CreateDefaultDisplay);
                InitWorkbook(_workbookSet.WorkbooksInternal.Add());
            }
        }

        /// <summary>
        /// Only call this from the UI thread.
        /// </summary>
        private void CheckDisposedAndUIThread()
        {
            CheckDisposed();
        }

        /// <summary>
        /// Throws InvalidOperationException as soon as the view reports itself disposed.
        /// </summary>
        private void CheckDisposed()
        {
            if (IsDisposedView)
                throw new System.InvalidOperationException("WorkbookView has been disposed.");
        }

        /// <summary>
        /// Because of the Conditional attribute, calls are compiled away unless the ASYNC symbol is
        /// defined.
        /// </summary>
        [Conditional("ASYNC")]
        private void CheckUIThread()
        {
        }

        /// <summary>
        /// Fires each event only when the new selection is a different object reference from the
        /// last one seen. The last value is stored only after the event task finishes, so a handler
        /// that throws leaves the old value and the event fires again next time. Example: null then
        /// null fires nothing, while rangeA then null fires once with null.
        /// </summary>
        private async Task CheckFireSelectionChangedAsync(IUIJob uiJob, IRange range, SpreadsheetGear.Shapes.IShapeRange shapeRange)
        {
            if (!ReferenceEquals(_lastRangeSelection, range))
            {
                await UIJobTask.Await(uiJob, FireRangeSelectionChangedAsync(uiJob, range));
                _lastRangeSelection = range;
            }
            if (!ReferenceEquals(_lastShapeSelection, shapeRange))
            {
                await UIJobTask.Await(uiJob, FireShapeSelectionChangedAsync(uiJob, shapeRange));
                _lastShapeSelection = shapeRange;
            }
        }
        /// <summary>
        /// Runs the GUI invalidations that were deferred by LayoutDetail flags while the lock was
        /// held, in this order: tab bar, custom sheet panel parts, then the whole sheet panel.
        /// </summary>
        private void CheckInvalidateGUIOnReleaseLock(ReentrantFlags flags)
        {
            if (LayoutDetail.IsInvalidateTabBarWhenDone)
                ((ITabBar)TabBar).Invalidate(flags);
            if (LayoutDetail.IsInvalidateSheetPanelCustomWhenDone)
                InvalidateGUI(GUIComponent.SheetPanel, (SpreadsheetGear.InvalidateGUIType)ApplyToWhom.Custom, ReentrantFlags.None);
            if (LayoutDetail.IsInvalidateSheetPanelWhenDone)
                InvalidateGUI(GUIComponent.SheetPanel, (SpreadsheetGear.InvalidateGUIType)ApplyToWhom.All, ReentrantFlags.None);
        }
        /// <summary>
        /// True only when a UI manager exists, it has initiators, and the caller is on the
        /// control's dispatcher thread. _uiManager is copied to a local so the null test and the
        /// use see the same reference.
        /// </summary>
        private bool ShouldFireCachedStateChanges
        {
            get
            {
                var uiManager = _uiManager;
                return uiManager != null && ((IUIManager)uiManager).IsAnyInitiators && !InvokeRequired;
            }
        }
        /// <summary>
        /// Returns a completed task when there is no UI manager, so callers can always await the
        /// result.
        /// </summary>
        private Task CheckFireCachedStateChangesAsync(IUIJob uiJob)
        {
            var uiManager = _uiManager;
            return (uiManager == null) ? Task.CompletedTask : uiManager.CheckFireCachedStateChangesAsync(uiJob, this);
        }

        /// <summary>
        /// Blocking counterpart of CheckLayoutActiveWithLockAsync. The lock is reserved only when
        /// NeedsLockForCheckLayoutActive says pending work needs it, and the finally block releases
        /// it even if the layout check throws.
        /// </summary>
        private void CheckLayoutActiveWithLock(IUIJob uiJob)
        {
            if (NeedsLockForCheckLayoutActive)
            {
                ((UIJob)uiJob).ReserveAndCheckAcquireLock(IUIJob.LockFlags.Reserve);
                try
                {
                    UIJobSync.Wait(uiJob, CheckLayoutActiveAsync(uiJob));
                }
                finally
                {
                    uiJob.LoseAndCheckReleaseLock(true);
                }
            }
            else
                UIJobSync.Wait(uiJob, CheckLayoutActiveAsync(uiJob));
        }
        /// <summary>
        /// True while any setup or layout work is still pending or running: no workbook set yet,
        /// active initiators, default workbook or display creation outstanding, stale update flags,
        /// or an async layout in progress on the sheet panel or tab bar.
        /// </summary>
        private bool IsLayoutActiveInvalid
        {
            get
            {
                return !HasWorkbookSet ||
                    ((IUIManager)_uiManager).IsAnyInitiators ||
                    CreateDefaultWorkbook ||
                    LayoutDetail.IsCreateDefaultDisplaySet ||
                    IsUpdateFlagsInvalid ||
                    SheetPanel.LayoutInProcessAsync ||
                    TabBar.LayoutInProcessAsync;
            }
        }
        /// <summary>
        /// Narrower than IsLayoutActiveInvalid. It ignores a layout already running on the panel or
        /// tab bar and checks for pending rather than set default display. It counts initiators
        /// only through ShouldFireCachedStateChanges, which also needs the dispatcher thread.
        /// </summary>
        private bool NeedsLockForCheckLayoutActive
        {
            get
            {
                return
                    !HasWorkbookSet ||
                    CreateDefaultWorkbook ||
                    LayoutDetail.IsCreateDefaultDisplayPending ||
                    IsUpdateFlagsInvalid ||
                    ShouldFireCachedStateChanges;
            }
        }

        /// <summary>
        /// Awaits the lock release inside finally, so the reserved lock is given back whether or
        /// not CheckLayoutActiveAsync throws.
        /// </summary>
        private async Task CheckLayoutActiveWithLockAsync(IUIJob uiJob)
        {
            if (NeedsLockForCheckLayoutActive)
            {
                await uiJob.ReserveAndCheckAcquireLockAsync(IUIJob.LockFlags.Reserve);
                try
                {
                    await CheckLayoutActiveAsync(uiJob);
                }
                finally
                {
                    await UIJobTask.Await(uiJob, uiJob.LoseAndCheckReleaseLockAsync());
                }
            }
            else
            {
                await CheckLayoutActiveAsync(uiJob);
            }
        }
        /// <summary>
        /// Acts only when CreateDefaultDisplay is set and rebuilds the tabs in one of three ways.
        /// If the display reference names a workbook in the set, that workbook's sheets become the
        /// tabs. If it does not, the reference is evaluated as ranges, one tab per range. With no
        /// display reference, the current workbook's sheets are used.
        /// </summary>
        private async Task CheckLayoutDisplayAsync(IUIJob uiJob)
        {
            if (LayoutDetail.IsCreateDefaultDisplaySet)
            {
                // If the tab count changes to 1 or more, then notify the tab bar that the layout has been displayed.
                int oldTabCount = TabsInternal.TabCount;
                WorkbookSet workbookSet = ActiveWorkbookSetInternal;
                Workbook workbook;

                if (HasDisplayReference)
                {
                    // A null result means the display reference is not a workbook name, so it is
                    // treated as a list of ranges.
                    workbook = workbookSet.Lookup(_displayReference);
                    if (workbook == null)
                    {
                        workbook = _workbook;
                        // Falls back to the first workbook in the set when the view has none of
                        // its own.
                        if (workbook == null && workbookSet.Count > 0)
                            workbook = workbookSet[0];
                        IRange[] ranges = null;
                        if (workbook != null)
                        {
                            // The reference is evaluated against the first sheet of the chosen
                            // workbook, so that workbook must have at least one sheet. With no
                            // workbook, ranges stays null.
                            ranges = workbook.Sheets[0].EvaluateRanges(_displayReference);
                        }
                        // See if these workbook view tabs match.  If they do, then we don't need to invalidate tabs.
                        bool doInvalidate = true;
                        // The loop stops at the first tab whose view does not match its range, so
                        // i reaches ranges.Length only when every tab matches. Example: 3 tabs and
                        // 3 ranges with a mismatch at index 1 leaves i at 1, and the tabs are
                        // rebuilt.
                        if (ranges != null && TabsInternal.Tabs.Count == ranges.Length)
                        {
                            int i;
                            for (i = 0; i < ranges.Length; ++i)
                            {
                                var tab = TabsInternal.Tabs[i];
                                if (!TabsInternal.CompareViews(tab.WorkbookView, ranges[i]))
                                    break;
                            }
                            if (i == ranges.Length)
                                doInvalidate = false;
                        }
                        // Any edit in progress is cancelled before the tabs are replaced. When
                        // ranges is null, doInvalidate stays true and the tabs are set from null.
                        if (doInvalidate)
                        {
                            await UIJobTask.AwaitResult(uiJob, ((IEditManager)EditManager).CancelEditAsync(uiJob, this));

                            TabsInternal.SetTabsAndSelectedTabIndex(ranges);
                        }
                    }
                    else
                    {
                        await TabsInternal.CheckTabsAsync(uiJob, workbook, EditManager);
                    }
                    // Tab names are read as values of the name reference, evaluated on the active
                    // sheet of the chosen workbook.
                    if (HasDisplayReferenceName && TabsInternal.TabCount > 0)
                    {
                        object[] names = workbook.ActiveSheet.EvaluateValues(_displayReferenceName);
                        TabsInternal.SetTabNames(workbookSet, names);
                    }
                }
                else
                {
                    // Unlike the display-reference path, the fallback to the set's first workbook
                    // applies only when DisplayReferenceSupported is true.
                    workbook = _workbook;
                    if (workbook == null && DisplayReferenceSupported && workbookSet.Count > 0)
                        workbook = workbookSet[0];
                    await TabsInternal.CheckTabsAsync(uiJob, workbook, EditManager);
                }

                // A null workbook leaves _workbook unchanged.
                InitWorkbook(workbook);
                // Replaces the layout flags with CheckLayout, so a normal layout check follows the
                // display rebuild.
                LayoutDetail.ReplaceFlags(VSFlags.CheckLayout);
                await TabsInternal.CheckActiveTabAsync(uiJob);

                int tabCount = TabsInternal.TabCount;
                if (oldTabCount != tabCount && tabCount > 0)
                    ((ITabBar)TabBar).LayoutDisplayed.TrySetResult(0, ReentrantFlags.Reentrant);
            }
        }

        /// <summary>
        /// Stops the locking-message timer and hides its tip. It does nothing once the view is
        /// disposed.
        /// </summary>
        private void CheckHideLockingMessage()
        {
            if (!IsDisposedView)
            {
                SetLockingMessageTimer(false);
                ToolTipManager.Hide(ToolTipKey.LockingMessage);
            }
        }

        /// <summary>
        /// Shows the lock warning only when this UI job does not hold the lock, a debugger is
        /// attached and _showLockingMessage is true. If the first two hold but _showLockingMessage
        /// is false, nothing is shown or hidden. In every other case the timer stops and the tip is
        /// hidden.
        /// </summary>
        private void CheckShowLockingMessage(IUIJob uiJob)
        {
            if (!IsDisposedView)
            {
                // The IsAttached check is here so that unit tests do not cause a tool tip to be displayed.
                if (!uiJob.IsLocked && Debugger.IsAttached)
                {
                    if (_showLockingMessage)
                    {
                        SetLockingMessageTimer(true);
                        ToolTipManager.Show(
                            ToolTipKey.LockingMessage,
                            ToolTipIcon.Warning,
                            "Warning:  WorkbookSet is locked!",
                            "Each call to GetLock must be followed by a corresponding call to ReleaseLock.\r\nSee the SpreadsheetGear.IWorkbookSet.GetLock documentation for recommended best practices and examples.",
                            64,
                            32,
                            1000000,
                            true);
                    }
                }
                else
                {
                    SetLockingMessageTimer(false);
                    ToolTipManager.Hide(ToolTipKey.LockingMessage);
                }
            }
        }

        /// <summary>
        /// The one-time guard is set before posting, so repeated calls post the check only once
        /// until CheckShowTrialMessageReset rearms it. The work is queued at SystemIdle priority so
        /// it runs after other pending dispatcher work. The returned task completes at once and
        /// does not wait for the posted check.
        /// </summary>
        private Task CheckShowTrialMessageAsync(IUIJob uiJob)
        {
            if (!_checkShowTrialMessageInvoked)
            {
                _checkShowTrialMessageInvoked = true;
                // Must delay so that the OwnerWindow is run.
                var delayAndDo = new Action(() => { UIJobSync.Wait(uiJob, _CheckShowTrialMessageAsync(uiJob)); });
                base.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, delayAndDo);
            }
            return Task.CompletedTask;
        }
        /// <summary>
        /// If not in trial mode, the message is switched off for good. In trial mode it is shown
        /// only when this view is active; otherwise _checkShowTrialMessage stays set. After 30 days
        /// the first showing is a modal dialog and later ones are a tip; before then a tip appears
        /// only if _checkShowTrial30DayMessage is set.
        /// </summary>
        private async Task _CheckShowTrialMessageAsync(IUIJob uiJob)
        {
            if (!_checkShowTrialMessage || IsDisposedView)
                return;
            await CheckLayoutActiveWithLockAsync(uiJob);
            var uiManager = ActiveUIManagerInternal;
            if (!((IUIManager)uiManager).IsInTrialMode)
            {
                _checkShowTrialMessage = false;
            }
            else if (IsActiveView)
            {
                _checkShowTrialMessage = false;
                string message = "SpreadsheetGear Evaluation Version";
                try
                {
                    // The version is appended inside try, so any failure reading it keeps the
                    // message without a version.
                    message = String.Concat(message, " ", AssemblyVersion<WorkbookView>.Version.ToString());
                }
                catch (Exception)
                {
                }
                if (((IUIManager)uiManager).IsInTrialModeAfter30Days)
                {
                    if (_checkShowTrialExpiredDialog)
                    {
                        _checkShowTrialExpiredDialog = false;
                        // ShowDialog blocks until the dialog closes. The dialog is centred on the
                        // owning window when one is found and on the screen otherwise.
                        var dialog = new Forms.Dialogs.EvaluationExpiredDialog();
                        var window = System.Windows.Window.GetWindow(this);
                        if (window != null)
                        {
                            dialog.Owner = window;
                            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        }
                        else
                            dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        dialog.Title = message;
                        dialog.ShowDialog();
                    }
                    else
                        ToolTipManager.Show(ToolTipKey.TrialMessage, ToolTipIcon.Information, message, WorkbookSet.EmptyString, 64, 32, 15000, true);
                }
                else if (_checkShowTrial30DayMessage)
                    ToolTipManager.Show(ToolTipKey.TrialMessage, ToolTipIcon.Information, message, "Please contact SpreadsheetGear LLC to license SpreadsheetGear for .NET.", 64, 32, 4000, true);
            }
        }
        /// <summary>
        /// Rearms the message only after both the message and the expired dialog have been used up,
        /// and only while still past 30 days. Because _checkShowTrialExpiredDialog stays false,
        /// later showings use the tip rather than the dialog.
        /// </summary>
        private void CheckShowTrialMessageReset()
        {
            if (!_checkShowTrialMessage && !_checkShowTrialExpiredDialog)
            {
                var uiManager = _uiManager;
                if (uiManager != null && ((IUIManager)uiManager).IsInTrialModeAfter30Days)
                {
                    _checkShowTrialMessage = true;
                    _checkShowTrialMessageInvoked = false;
                }
            }
        }
        /// <summary>
        /// Either the system colour bit or the theme colour bit triggers the colour check. All
        /// update flags are then cleared, including bits this method does not handle.
        /// </summary>
        private void CheckUpdateFlags()
        {
            if ((_updateFlags & (WVUpdateFlags.DefaultSystemColors | WVUpdateFlags.ThemeColors)) != WVUpdateFlags.None)
                CheckDefaultSystemColors();
            _updateFlags = WVUpdateFlags.None;
        }

        /// <summary>
        /// Creates a new workbook set for the current culture.
        /// </summary>
        /// <returns>Returns the new workbook set.</returns>
        private WorkbookSet CreateWorkbookSet()
        {
            // The workbook set takes its culture from the calling thread's current culture at the
            // time of the call.
            return WorkbookSetCast.ToWorkbookSet(WorkbookSet.GetFactory().Create(System.Globalization.CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// In coordination with call to BeginEdit outside of a UIJob lock.
        /// </summary>
        private void EndEditForced()
        {
            if (_uiManager != null)
            {
                var editManager = _uiManager.GetEditManagerDetail();
                if (((IEditManager)editManager).IsAnyEditVerifiedAsync)
                {
                    WithUIJobAndLock(IUIJob.LockImportance.EndEdit, (UIJobBase uiJob) =>
                    {
                        UIJobSync.Wait(uiJob, editManager.CancelEditAsync(uiJob));
                    });
                }
            }
        }

        /// <summary>
        /// Recorded here and acted on by ValidateComponentFlags, which then clears it.
        /// </summary>
        private void InvalidateComponentFlagChanged()
        {
            _componentFlags |= ComponentFlags.ComponentFlagChanged;
        }

        /// <summary>
        /// Only sets the flag. Passing false never clears a Calculate that is already pending.
        /// </summary>
        private void InvalidateEventFlag(bool calculate)
        {
            if (calculate)
                _eventFlags |= EventFlags.Calculate;
        }
        /// <summary>
        /// Bits accumulate until CheckUpdateFlags handles and clears them.
        /// </summary>
        private void InvalidateUpdateFlags(WVUpdateFlags flags)
        {
            _updateFlags |= flags;
        }
        private void InvalidateThemeColors()
        {
            // See SheetView.OnRender
            _updateFlags |= WVUpdateFlags.ThemeColors;
        }

        /// <summary>
        /// The painter flag is consumed wherever the layout flags are checked.
        /// </summary>
        private void InvalidateSheetPainter()
        {
            LayoutDetail.SetFlags(VSPainterFlags.SheetPainterInvalid);
        }
        /// <summary>
        /// Ignored unless windowInfo is the active workbook's own active window info, checked by
        /// reference on both.
        /// </summary>
        private void InvalidateLayout(IWorkbookWindowInfo windowInfo, bool display, bool tabBar, bool controls, bool graphicsCore)
        {
            if (IsActiveWorkbookWindowInfo(windowInfo))
                InvalidateLayout(display, tabBar, controls, graphicsCore);
        }
        /// <summary>
        /// Each true argument sets one flag: display sets CheckLayout, tabBar the standard tab bar
        /// invalidation, controls SetVisibility, graphicsCore the sheet panel graphics update. A
        /// false argument never clears a flag.
        /// </summary>
        private void InvalidateLayout(bool display, bool tabBar, bool controls, bool graphicsCore)
        {
            if (display)
                LayoutDetail.SetFlags(VSFlags.CheckLayout);
            if (tabBar)
                LayoutDetail.SetFlags(VSTabBarFlags.InvalidateTabBarStandardWhenDone);
            if (controls)
                LayoutDetail.SetFlags(VSFlags.SetVisibility);
            if (graphicsCore)
                LayoutDetail.SetFlags(VSFlags.UpdateSheetPanelGraphicsCore);
        }
        /// <summary>
        /// Returns true only when the workbook is the active one by reference and the flags were
        /// set.
        /// </summary>
        private bool InvalidateLayout(IWorkbook workbook, bool display, bool tabBar, bool controls, bool graphicsCore)
        {
            if (ReferenceEquals(workbook, ActiveWorkbookInternal))
            {
                InvalidateLayout(display, tabBar, controls, graphicsCore);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Forces a full rebuild: the painter is invalid, the tab bar is redrawn, and
        /// CreateDefaultDisplay makes CheckLayoutDisplayAsync redo the tabs.
        /// </summary>
        private void InvalidateLayoutAll()
        {
            InvalidateSheetPainter();
            LayoutDetail.SetFlags(VSTabBarFlags.InvalidateTabBarStandardWhenDone);
            LayoutDetail.SetFlags(VSFlags.CreateDefaultDisplay);
        }
        /// <summary>
        /// Only for tabs defined by a display reference. The controls visibility flag is not set.
        /// </summary>
        private void InvalidateLayoutCustomTabs()
        {
            if (HasDisplayReference)
                InvalidateLayout(true, true, false, true);
        }
        private bool InvalidateLayoutStandardTabs(IWorkbook workbook)
        {
            // Only when tabs are not defined by the display reference and the workbook is the active one.
            return !HasDisplayReference && InvalidateLayout(workbook, true, true, true, true);
        }

        /// <summary>
        /// Both the workbook and the window info must match by reference, so a window info of
        /// another workbook never counts as active.
        /// </summary>
        private bool IsActiveWorkbookWindowInfo(IWorkbookWindowInfo windowInfo)
        {
            return ReferenceEquals(ActiveWorkbookInternal, windowInfo.Workbook) && ReferenceEquals(ActiveWorkbookWindowInfoInternal, windowInfo);
        }
        private bool IsActiveWorksheetWindowInfo(IWorksheetWindowInfo windowInfo)
        {
            return ReferenceEquals(ActiveWorkbookInternal, windowInfo.Worksheet.Workbook) && ReferenceEquals(ActiveWorksheetWindowInfoInternal, windowInfo);
        }
        private bool IsActiveChartSheetWindowInfo(IWorksheetWindowInfo windowInfo)
        {
            return ReferenceEquals(ActiveWorkbookInternal, windowInfo.Worksheet.Workbook) && ReferenceEquals(((IChartHolder)ActiveChartSheetWindowInfoInternal).GetChart(), windowInfo);
        }

        /// <summary>
        /// Component flags are validated synchronously before the event flags are awaited.
        /// </summary>
        private Task ValidateFlagsAsync(IUIJob uiJob)
        {
            ValidateComponentFlags();
            return ValidateEventFlagsAsync(uiJob);
        }
        /// <summary>
        /// The design object is notified only when a component flag changed. All component flags
        /// are cleared whether or not it was notified.
        /// </summary>
        private void ValidateComponentFlags()
        {
            if ((_componentFlags & ComponentFlags.ComponentFlagChanged) != ComponentFlags.None)
            {
                if (_workbookViewDesign != null)
                    _workbookViewDesign.ValidateSizeRelatedPropertyChanged();
            }
            _componentFlags = ComponentFlags.None;
        }
        /// <summary>
        /// Flags are cleared only after FireCalculateAsync completes, so if it throws, Calculate
        /// stays pending and fires on the next validation.
        /// </summary>
        private async Task ValidateEventFlagsAsync(IUIJob uiJob)
        {
            if ((_eventFlags & EventFlags.Calculate) != EventFlags.None)
                await FireCalculateAsync(uiJob);
            _eventFlags = EventFlags.None;
        }
        /// <summary>
        /// Setting a non-null workbook turns off default workbook creation. Setting null leaves
        /// that setting untouched.
        /// </summary>
        private void InitWorkbook(Workbook workbook)
        {
            if (!ReferenceEquals(_workbook, workbook))
            {
                _workbook = workbook;
                if (workbook != null)
                    _createDefaultWorkbook = false;
            }
        }
        /// <summary>
        /// Activating the range's worksheet also activates its workbook. After a layout check the
        /// selection goes to the verified window info, if one exists, and cached state changes are
        /// fired last.
        /// </summary>
        private async Task SetRangeSelectionInternalAsync(IUIJob uiJob, IRange rangeSelection)
        {
            await SetActiveSheetInternalAsync(uiJob, rangeSelection.Worksheet);
            await UIJobTask.Await(uiJob, CheckLayoutActiveAsync(uiJob));

            IWorksheetWindowInfo windowInfo = ActiveWorksheetWindowInfoVerified;
            if (windowInfo != null)
                windowInfo.RangeSelection = rangeSelection;

            await UIJobTask.Await(uiJob, CheckFireCachedStateChangesAsync(uiJob));
        }
        /// <summary>
        /// Applies to the worksheet window info when the active sheet is a worksheet, and to the
        /// chart sheet window info otherwise.
        /// </summary>
        private async Task SetShapeSelectionInternalAsync(IUIJob uiJob, SpreadsheetGear.Shapes.IShapeRange shapeSelection)
        {
            await UIJobTask.Await(uiJob, SetActiveSheetInternalAsync(uiJob, shapeSelection.Sheet));
            await UIJobTask.Await(uiJob, CheckLayoutActiveAsync(uiJob));

            IWorksheetWindowInfo worksheetWindowInfo = ActiveWorksheetWindowInfoVerified;
            if (worksheetWindowInfo != null)
            {
                worksheetWindowInfo.ShapeSelection = shapeSelection;
            }
            else
            {
                IChartSheetWindowInfo chartSheetWindowInfo = ActiveChartSheetWindowInfoVerified;
                if (chartSheetWindowInfo != null)
                    chartSheetWindowInfo.ShapeSelection = shapeSelection;
            }

            await UIJobTask.Await(uiJob, CheckFireCachedStateChangesAsync(uiJob));
        }
        /// <summary>
        /// The workbook is activated without its own layout check because one follows right after.
        /// </summary>
        private async Task SetActiveSheetInternalAsync(IUIJob uiJob, ISheet sheet)
        {
            await UIJobTask.Await(uiJob, SetActiveWorkbookInternalAsync(uiJob, sheet.Workbook as Workbook, false));
            await UIJobTask.Await(uiJob, CheckLayoutActiveAsync(uiJob));

            IWorkbookWindowInfo windowInfo = ActiveWorkbookWindowInfoInternal;
            if (windowInfo != null)
                windowInfo.ActiveSheet = sheet;

            // Clear the tracked last selections since the active sheet is changing.
            if (_lastRangeSelection != null && !ReferenceEquals(_lastRangeSelection.Worksheet, sheet))
                _lastRangeSelection = null;
            if (_lastShapeSelection != null && !ReferenceEquals(_lastShapeSelection.Sheet, sheet))
                _lastShapeSelection = null;

            await UIJobTask.Await(uiJob, CheckFireCachedStateChangesAsync(uiJob));
        }
        /// <summary>
        /// Does nothing when the workbook is already active by reference, so no state change is
        /// fired.
        /// </summary>
        private async Task SetActiveWorkbookInternalAsync(IUIJob uiJob, Workbook workbook, bool checkLayoutActive)
        {
            if (!ReferenceEquals(_workbook, workbook))
            {
                InitWorkbook(workbook);
                await FireUIStateChangeAsync(uiJob, UIStateChangeFlags.SetActiveCellPosition);
                if (checkLayoutActive)
                    await CheckLayoutActiveAsync(uiJob);
            }
        }

        /// <summary>
        /// Starting from no set, the helper supplies the UI job. Otherwise a job with a reserved
        /// lock is taken first. With release true the job is released and null returned; with false
        /// the caller owns the job and must release it.
        /// </summary>
        private async Task<UIJob> SetActiveWorkbookSetInternalAsync(WorkbookSet workbookSet, bool checkLayoutActive, bool release)
        {
            UIJob uiJob;
            if (_workbookSet == null)
            {
                uiJob = await SetActiveWorkbookSetFromNullAsync(workbookSet, checkLayoutActive);
            }
            else
            {
                uiJob = await GetUIJobAsync(IUIJob.LockImportance.Normal, reserveLock: true, fireSetActiveCellPositionChangedIfWait: true, flags: IUIJob.LockFlags.None);
                uiJob = await SetActiveWorkbookSetFromNonNullAsync(uiJob, workbookSet, checkLayoutActive);
            }

            if (release)
            {
                await ReleaseUIJobAndLockAsync(uiJob); // lose lock in case we're not going to call CheckLayoutActiveAsync.
                uiJob = null;
            }

            return uiJob;
        }

        /// <summary>
        /// Applies at most one target, in this priority: workbook, sheet, range, then shape.
        /// Example: passing both a sheet and a range selection applies only the sheet. The job is
        /// released in finally even if a step throws.
        /// </summary>
        private async Task SetActiveWorkbookSetPlusInternalAsync(IWorkbookSet workbookSet, IWorkbook workbook = null, ISheet sheet = null, IRange rangeSelection = null, SpreadsheetGear.Shapes.IShapeRange shapeSelection = null)
        {
            var uiJob = await SetActiveWorkbookSetInternalAsync(workbookSet as WorkbookSet, checkLayoutActive: false, release: false);
            try
            {
                if (workbook != null)
                    await SetActiveWorkbookInternalAsync(uiJob, workbook as Workbook, false);
                else
                {
                    if (sheet != null)
                        await SetActiveSheetInternalAsync(uiJob, sheet);
                    else if (rangeSelection != null)
                        await SetRangeSelectionInternalAsync(uiJob, rangeSelection);
                    else if (shapeSelection != null)
                        await SetShapeSelectionInternalAsync(uiJob, shapeSelection);
                }

                await CheckLayoutActiveAsync(uiJob);
            }
            finally
            {
                await ReleaseUIJobAndLockAsync(uiJob);
            }
        }

        /// <summary>
        /// Like the other DEBUG-conditional checks here, calls disappear from builds without the
        /// DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        internal void AssertValid(IUIJob uiJob)
        {
        }

        [Conditional("DEBUG")]
        internal void AssertValidActiveInternal()
        {
        }

        [Conditional("DEBUG")]
        internal void AssertValidActiveVerified()
        {
        }

        #endregion
    }

    #endregion
}
