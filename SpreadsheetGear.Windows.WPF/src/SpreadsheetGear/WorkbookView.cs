/*
 * A WPF control that shows a workbook set: its static constructor registers the style and brush
 * dependency properties, and the instance members expose behavior flags, display settings,
 * printing, locking and change events. Most work that touches the workbook set goes through one
 * shared UI job held in _uiJob. GetUIJob returns that job and may first fire pending UI state
 * changes. The WithUIJob and WithUIJobAndLock helpers then check that the view is not disposed,
 * take the workbook-set lock through the job, run the caller's delegate and release everything in
 * finally blocks. The public lock methods work on the active workbook set and first check disposal
 * and the calling thread.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using SpreadsheetGear;
using SpreadsheetGear.Printing;

namespace SpreadsheetGear
{
	namespace Windows
	{
		namespace Controls
		{
			[TemplatePart(Name = "VerticalScrollbarsPresenter", Type = typeof(VerticalScrollbarsPresenter))]
			[TemplatePart(Name = "SheetPresenter", Type = typeof(SheetPresenter))]
			[TemplatePart(Name = "HorizontalScrollbarsPresenter", Type = typeof(HorizontalScrollbarsPresenter))]
			[TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
			[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
			[StyleTypedProperty(Property = "ColumnHeaderStyle", StyleTargetType = typeof(ColumnHeader))]
			[StyleTypedProperty(Property = "RowHeaderStyle", StyleTargetType = typeof(RowHeader))]
			[StyleTypedProperty(Property = "SheetTabStyle", StyleTargetType = typeof(SheetTab))]
			[StyleTypedProperty(Property = "SheetTabScrollButtonStyle", StyleTargetType = typeof(SheetTabScrollButton))]
			public partial class WorkbookView : Control, Advanced.IWorkbookView, IUIJobHost, IPreloaded, ISheetView, IDisposable
			{
				/// <summary>
				/// Returns the single job shared by every helper below; GetUIJob hands back this
				/// same instance on each call rather than creating a new one.
				/// </summary>
				internal UIJob UIJob
				{
					get { return _uiJob; }
				}

				WorkbookSetImpl Advanced.IWorkbookView.WorkbookSetInternal
				{
					// The cast throws InvalidCastException if ActiveWorkbookSet holds an
					// IWorkbookSet that is not a WorkbookSetImpl.
					get { return (WorkbookSetImpl)ActiveWorkbookSet; }
					set { ActiveWorkbookSet = value; }
				}

				UIJob Advanced.IWorkbookView.UIJobInternal
				{
					get { return _uiJob; }
					// Assigns through IUIJobHost.SetUIJob instead of writing _uiJob directly, so
					// any work SetUIJob does when the job changes also runs here.
					set { ((IUIJobHost)this).SetUIJob(value); }
				}

				/// <summary>
				/// Runs once, before the first instance or static member is used, so every
				/// dependency property exists before any control reads or sets it. Each
				/// registration wires a static changed callback that reacts to new values. Only
				/// WorkbookDesign gives an explicit default, null. UIManager and image metrics are
				/// initialized after the properties are registered.
				/// </summary>
				static WorkbookView()
				{
					_checkShowTrialExpiredDialog = true;
					_checkShowTrial30DayMessage = true;

					ColumnHeaderStyleProperty = DependencyProperty.Register("ColumnHeaderStyle", typeof(Style), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnColumnHeaderStylePropertyChanged)));
					GridlineBrushProperty = DependencyProperty.Register("GridlineBrush", typeof(Brush), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnGridlineBrushPropertyChanged)));
					RangeSelectionBorderBrushProperty = DependencyProperty.Register("RangeSelectionBorderBrush", typeof(Brush), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnRangeSelectionBorderBrushPropertyChanged)));
					RangeSelectionBrushProperty = DependencyProperty.Register("RangeSelectionBrush", typeof(Brush), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnRangeSelectionBrushPropertyChanged)));
					RowColumnResizerBrushProperty = DependencyProperty.Register("RowColumnResizerBrush", typeof(Brush), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnRowColumnResizerBrushPropertyChanged)));
					RowHeaderStyleProperty = DependencyProperty.Register("RowHeaderStyle", typeof(Style), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnRowHeaderStylePropertyChanged)));
					SheetExtraBrushProperty = DependencyProperty.Register("SheetExtraBrush", typeof(Brush), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnSheetExtraBrushPropertyChanged)));
					SheetTabStyleProperty = DependencyProperty.Register("SheetTabStyle", typeof(Style), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnSheetTabStylePropertyChanged)));
					SheetTabScrollButtonStyleProperty = DependencyProperty.Register("SheetTabScrollButtonStyle", typeof(Style), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnSheetTabScrollButtonStylePropertyChanged)));
					WindowBrushProperty = DependencyProperty.Register("WindowBrush", typeof(SolidColorBrush), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnWindowBrushPropertyChanged)));
					WindowTextBrushProperty = DependencyProperty.Register("WindowTextBrush", typeof(SolidColorBrush), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnWindowTextBrushPropertyChanged)));
					WorkbookSetStateProperty = DependencyProperty.Register("WorkbookSetState", typeof(string), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnWorkbookSetStatePropertyChanged)));
					ActiveWorkbookSetProperty = DependencyProperty.Register("ActiveWorkbookSet", typeof(IWorkbookSet), typeof(WorkbookView), new PropertyMetadata(new PropertyChangedCallback(OnActiveWorkbookSetPropertyChanged)));
					WorkbookDesignProperty = DependencyProperty.Register("WorkbookDesign", typeof(string), typeof(WorkbookView), new PropertyMetadata(null, new PropertyChangedCallback(OnWorkbookDesignPropertyChanged)));

					UIManager.Initialize();
					Media.Image.InitImageMetrics();
				}

				/// <summary>
				/// Chains to the parameterless constructor first, so the control is fully built
				/// before ActiveWorkbook is assigned.
				/// </summary>
				public WorkbookView(IWorkbook workbook)
					: this()
				{
					ActiveWorkbook = workbook;
				}

				/// <summary>
				/// These Allow flags only store a value; unlike the display properties, setting
				/// them neither checks disposal or the calling thread nor raises a UI state change.
				/// </summary>
				[Category("Behavior")]
				[DefaultValue(true)]
				[Description("Determines whether the Chart Explorer can be launched from the control.")]
				public bool AllowChartExplorer
				{
					get { return _allowChartExplorer; }
					set { _allowChartExplorer = value; }
				}

				[Category("Behavior")]
				[DefaultValue(true)]
				[Description("Determines whether various workbook edit commands can be executed with the keyboard.")]
				public bool AllowEditCommands
				{
					get { return _allowEditCommands; }
					set { _allowEditCommands = value; }
				}

				[Category("Behavior")]
				[DefaultValue(true)]
				[Description("Determines whether the Range Explorer can be launched from the control.")]
				public bool AllowRangeExplorer
				{
					get { return _allowRangeExplorer; }
					set { _allowRangeExplorer = value; }
				}

				[Category("Behavior")]
				[DefaultValue(true)]
				[Description("Determines whether the Shape Explorer can be launched from the control.")]
				public bool AllowShapeExplorer
				{
					get { return _allowShapeExplorer; }
					set { _allowShapeExplorer = value; }
				}

				[Category("Behavior")]
				[DefaultValue(true)]
				[Description("Determines whether the Workbook Designer can be launched from the control.")]
				public bool AllowWorkbookDesigner
				{
					get { return _allowWorkbookDesigner; }
					set { _allowWorkbookDesigner = value; }
				}

				[Category("Behavior")]
				[DefaultValue(true)]
				[Description("Determines whether the Workbook Explorer can be launched from the control.")]
				public bool AllowWorkbookExplorer
				{
					get { return _allowWorkbookExplorer; }
					set { _allowWorkbookExplorer = value; }
				}

				[Category("Behavior")]
				[DefaultValue(true)]
				[Description("Specifies whether background calculation is enabled for the workbook set.")]
				public bool BackgroundCalculation
				{
					// Reads through the workbook set when one exists, so the getter reports the
					// set's live setting; with no set it returns the value cached in
					// _backgroundCalculation.
					get
					{
						WorkbookSetImpl workbookSet = WorkbookSetImplNoLock;
						if (workbookSet != null)
							return workbookSet.BackgroundCalculation;
						else
							return _backgroundCalculation;
					}
					set
					{
						// With no workbook set yet the value is only cached in the field.
						// WorkbookSetImplNoLock is read without taking the lock.
						WorkbookSetImpl workbookSet = WorkbookSetImplNoLock;
						if (workbookSet != null)
							workbookSet.BackgroundCalculation = value;
						else
							_backgroundCalculation = value;
					}
				}

				[Category("Display")]
				[DefaultValue("")]
				[Description("Determines which workbook or set of custom tabs to display in the control.")]
				public string DisplayReference
				{
					get { return _displayReference; }
					set
					{
						CheckDisposedAndUIThread();
						// Null is stored as "", so setting null when the value is already ""
						// counts as no change and triggers no refresh.
						if (value == null)
							value = "";
						if (!String.Equals(_displayReference, value))
						{
							_displayReference = value;
							// A new reference changes which tabs exist, so the full UI state is
							// invalidated rather than only repainted.
							InvokeUIStateChangeSafe(UIState.All);
						}
					}
				}

				[Category("Display")]
				[DefaultValue("")]
				[Description("Determines which name or names to display on custom tabs created with the DisplayReference property.")]
				public string DisplayReferenceName
				{
					get { return _displayReferenceName; }
					set
					{
						CheckDisposedAndUIThread();
						if (value == null)
							value = "";
						// Same null-to-"" rule as DisplayReference; only a real change invalidates
						// the whole UI state.
						if (!String.Equals(_displayReferenceName, value))
						{
							_displayReferenceName = value;
							InvokeUIStateChangeSafe(UIState.All);
						}
					}
				}

				public FormulaBar FormulaBar
				{
					// Returns null whenever the stored object is not a FormulaBar.
					get { return _formulaBar as FormulaBar; }
					set
					{
						// This first comparison skips the whole UI job when nothing changes; the
						// comparison is made again inside the job, after the lock is held.
						if (_formulaBar != value)
						{
							CheckDisposedAndUIThread();
							WithUIJobAndLock(UIJobBase.UIJobType.Sync, delegate(UIJobBase uiJob)
							{
								uiJob.CheckLayoutActive(CheckLayoutActiveAsync(uiJob));
								if (_formulaBar != value)
								{
									_formulaBar = value;
									if (_formulaBar != null)
										uiJob.CheckLayoutActive(_formulaBar.ListenActiveUIManagerChanged(uiJob, ActiveUIManagerInternal, false, true));
									// The bar is attached to the UI manager only while this view
									// is the active one.
									if (IsActiveView)
										uiJob.CheckLayoutActive(ActiveUIManagerInternal.AddFormulaBar(uiJob, _formulaBar));
								}
							} );
						}
					}
				}

				[Category("Appearance")]
				[DefaultValue(false)]
				[Description("Determines whether selections are painted hollow.")]
				public bool HollowSelection
				{
					get { return _hollowSelection; }
					set
					{
						CheckDisposedAndUIThread();
						if (_hollowSelection != value)
						{
							_hollowSelection = value;
							// Hollow painting changes only how the selection is drawn, so a
							// Refresh is enough instead of UIState.All.
							InvokeUIStateChangeSafe(UIState.Refresh);
						}
					}
				}

				[EditorBrowsable(EditorBrowsableState.Always)]
				[DefaultValue(null)]
				[Browsable(false)]
				public string WorkbookSetState
				{
					get
					{
						// Returns null when no workbook set has been created; otherwise the state
						// is saved while the lock is held.
						if (_workbookSet == null)
							return null;
						else
						{
							GetLock();
							try
							{
								return new WorkbookSetState2((IWorkbookSet)_workbookSet).Save();
							}
							finally
							{
								ReleaseLock();
							}
						}
					}
					set
					{
						CheckDisposedAndUIThread();
						// Clears the flag so loaded state takes the place of any default workbook.
						_createDefaultWorkbook = false;
						// Read before the set is replaced, because the getter reads the current
						// set; for example, false on the old set is applied again to the new set
						// under the lock.
						bool backgroundCalculation = BackgroundCalculation;
						// An existing set is replaced by a fresh one, so the state loads into an
						// empty set instead of being merged into the old contents.
						if (HasWorkbookSet)
							ActiveWorkbookSet = CreateWorkbookSet();
						GetLock();
						try
						{
							BackgroundCalculation = backgroundCalculation;
							new WorkbookSetState2(ActiveWorkbookSetInternal).Load(value);
						}
						finally
						{
							ReleaseLock();
						}
					}
				}

				public void Print(bool showPrintDialog)
				{
					// Prints the active sheet only.
					Print(PrintWhat.ActiveSheet, showPrintDialog);
				}

				public void Print(PrintWhat printWhat, bool showPrintDialog)
				{
					CheckDisposedAndUIThread();
					// Print does not wait: the job runs under the lock, and because the delegate
					// is async, any exception, including "Nothing to print.", is stored in the
					// returned task rather than thrown to the caller of Print.
					TaskHelper.FireAndForget(false, WithUIJobAndLockAsync(UIJobBase.UIJobType.Sync, async delegate(UIJobBase uiJob)
					{
						await CheckLayoutActiveAsync(uiJob);
						// With no active sheet there is nothing to build a print command from, so
						// the else branch throws.
						var activeSheet = ActiveSheetVerified;
						if (activeSheet != null)
						{
							var command = ActiveCommandManagerVerified.CreateCommandPrint(activeSheet, printWhat, false, showPrintDialog);
							await ExecuteAsync(uiJob, command);
						}
						else
							throw new InvalidOperationException("Nothing to print.");
					} ));
				}

				public void PrintPreview()
				{
					// Previews the active sheet only.
					PrintPreview(PrintWhat.ActiveSheet);
				}

				public void PrintPreview(PrintWhat printWhat)
				{
					CheckDisposedAndUIThread();
					TaskHelper.FireAndForget(false, WithUIJobAndLockAsync(UIJobBase.UIJobType.Sync, async delegate(UIJobBase uiJob)
					{
						await CheckLayoutActiveAsync(uiJob);
						var activeSheet = ActiveSheetVerified;
						if (activeSheet != null)
						{
							// Differs from Print only in the two flags passed to
							// CreateCommandPrint: true, false here against false, showPrintDialog
							// there.
							var command = ActiveCommandManagerVerified.CreateCommandPrint(activeSheet, printWhat, true, false);
							await ExecuteAsync(uiJob, command);
						}
						else
							throw new InvalidOperationException("Nothing to print.");
					} ));
				}

				/// <summary>
				/// Must be paired with ReleaseLock on the same thread; WithLock and
				/// WithLock&lt;TResult&gt; do this with try/finally so an exception inside the
				/// delegate still releases the lock.
				/// </summary>
				public void GetLock()
				{
					CheckDisposedAndUIThread();
					CheckActiveWorkbookSet(true);
				}

				public void ReleaseLock()
				{
					CheckDisposedAndUIThread();
					// Calls CheckActiveWorkbookSet with false, then releases the lock on the set
					// it returns.
					CheckActiveWorkbookSet(false).ReleaseLock();
				}

				public void WithLock(Action action)
				{
					GetLock();
					try
					{
						action();
					}
					finally
					{
						ReleaseLock();
					}
				}

				public TResult WithLock<TResult>(Func<TResult> func)
				{
					GetLock();
					try
					{
						// The result is returned only after ReleaseLock in finally has run.
						return func();
					}
					finally
					{
						ReleaseLock();
					}
				}

				public void RewindLock(int rewindCount)
				{
					CheckDisposedAndUIThread();
					// A count of zero returns at once without touching the workbook set.
					if (rewindCount != 0)
						CheckActiveWorkbookSet(true).RewindLock(rewindCount);
				}

				public int UnwindLock()
				{
					CheckDisposedAndUIThread();
					// Calls CheckActiveWorkbookSet with false and returns the count that the set's
					// UnwindLock produces.
					return CheckActiveWorkbookSet(false).UnwindLock();
				}

				[Category("Action")]
				[Description("Occurs when the active tab changes.")]
				public event ActiveTabChangedEventHandler ActiveTabChanged;

				[Category("Action")]
				[Description("Occurs when the active tab is about to change.")]
				public event ActiveTabChangingEventHandler ActiveTabChanging;

				[Category("Data")]
				[Description("Occurs when calculation has finished.")]
				public event CalculateEventHandler Calculate;

				[Category("Data")]
				[Description("Occurs when edit mode begins.")]
				public event CellBeginEditEventHandler CellBeginEdit;

				[Category("Data")]
				[Description("Occurs when edit mode is canceled.")]
				public event CellCancelEditEventHandler CellCancelEdit;

				[Category("Data")]
				[Description("Occurs when edit mode ends.")]
				public event CellEndEditEventHandler CellEndEdit;

				[Category("Data")]
				[Description("Occurs when a range changes.")]
				public event RangeChangedEventHandler RangeChanged;

				[Category("Action")]
				[Description("Occurs when the range selection changes.")]
				public event RangeSelectionChangedEventHandler RangeSelectionChanged;

				[Category("Action")]
				[Description("Occurs when the range selection is about to change.")]
				public event RangeSelectionChangingEventHandler RangeSelectionChanging;

				[Category("Action")]
				[Description("Occurs when the scroll position changes.")]
				public event ScrollPositionChangedEventHandler ScrollPositionChanged;

				[Category("Action")]
				[Description("Occurs when a shape action happens.")]
				public event ShapeActionEventHandler ShapeAction;

				[Category("Action")]
				[Description("Occurs when the shape selection changes.")]
				public event ShapeSelectionChangedEventHandler ShapeSelectionChanged;

				[Category("Action")]
				[Description("Occurs when the shape selection is about to change.")]
				public event ShapeSelectionChangingEventHandler ShapeSelectionChanging;

				[Category("Behavior")]
				[Description("Occurs just before an error message is to be displayed to the user.")]
				public event ShowErrorEventHandler ShowError;

				protected virtual void OnActiveTabChanged(ActiveTabChangedEventArgs e)
				{
					// Each raiser invokes its event only when handlers are attached; subclasses
					// can override these methods to act before or instead of the handlers.
					if (ActiveTabChanged != null)
						ActiveTabChanged(this, e);
				}

				protected virtual void OnActiveTabChanging(ActiveTabChangingEventArgs e)
				{
					if (ActiveTabChanging != null)
						ActiveTabChanging(this, e);
				}

				protected virtual void OnCalculate(CalculateEventArgs e)
				{
					if (Calculate != null)
						Calculate(this, e);
				}

				protected virtual void OnCellBeginEdit(CellBeginEditEventArgs e)
				{
					if (CellBeginEdit != null)
						CellBeginEdit(this, e);
				}

				protected virtual void OnCellCancelEdit(CellCancelEditEventArgs e)
				{
					if (CellCancelEdit != null)
						CellCancelEdit(this, e);
				}

				protected virtual void OnCellEndEdit(CellEndEditEventArgs e)
				{
					if (CellEndEdit != null)
						CellEndEdit(this, e);
				}

				protected virtual void OnRangeChanged(RangeChangedEventArgs e)
				{
					if (RangeChanged != null)
						RangeChanged(this, e);
				}

				protected virtual void OnRangeSelectionChanged(RangeSelectionChangedEventArgs e)
				{
					if (RangeSelectionChanged != null)
						RangeSelectionChanged(this, e);
				}

				protected virtual void OnRangeSelectionChanging(RangeSelectionChangingEventArgs e)
				{
					if (RangeSelectionChanging != null)
						RangeSelectionChanging(this, e);
				}

				protected virtual void OnScrollPositionChanged(ScrollPositionChangedEventArgs e)
				{
					if (ScrollPositionChanged != null)
						ScrollPositionChanged(this, e);
				}

				protected virtual void OnShapeAction(ShapeActionEventArgs e)
				{
					if (ShapeAction != null)
						ShapeAction(this, e);
				}

				protected virtual void OnShapeSelectionChanged(ShapeSelectionChangedEventArgs e)
				{
					if (ShapeSelectionChanged != null)
						ShapeSelectionChanged(this, e);
				}

				protected virtual void OnShapeSelectionChanging(ShapeSelectionChangingEventArgs e)
				{
					if (ShapeSelectionChanging != null)
						ShapeSelectionChanging(this, e);
				}

				protected virtual void OnShowError(ShowErrorEventArgs e)
				{
					if (ShowError != null)
						ShowError(this, e);
				}

				void CheckUIJob(UIJobBase uiJob)
				{
				}

				/// <summary>
				/// The mode defaults to FireStateChanged, so callers that pass nothing also fire
				/// pending UI state changes. Those that will take the lock right away pass
				/// NoFiring, so the changes fire once, inside GetLock, instead of twice. With no UI
				/// manager nothing is fired. Disposal is not checked here.
				/// </summary>
				internal UIJob GetUIJob(UIJobBase.UIJobType type, UIJobBase.FireStateChangedMode checkFireStateChangedMode = null)
				{
					checkFireStateChangedMode ??= UIJobBase.FireStateChangedMode.FireStateChanged;
					UIJob uiJob = _uiJob;
					UIManager uiManager = _uiManager;
					if (uiManager != null && checkFireStateChangedMode == UIJobBase.FireStateChangedMode.FireStateChanged)
						uiJob.CheckLayoutActive(uiManager.FireUIStateChanged(uiJob));
					return uiJob;
				}

				internal Task<UIJob> GetUIJobAsync(UIJobBase.UIJobType type, bool getLock, bool throwOnDisposedView, UIJobBase.FireStateChangedMode checkFireStateChangedMode = null)
				{
					checkFireStateChangedMode ??= UIJobBase.FireStateChangedMode.FireStateChanged;
					if (!IsDisposedView)
					{
						// When the lock is wanted, firing is moved into GetLock with the caller's
						// mode. For example, getLock = true with the default mode becomes NoFiring
						// here and FireStateChanged in GetLock.
						GetUIJob(type, getLock ? UIJobBase.FireStateChangedMode.NoFiring : checkFireStateChangedMode);
						if (getLock)
							_uiJob.GetLock(checkFireStateChangedMode);
						
						// The same cached completed task is returned every time; it is not created
						// again for each call.
						return _completedUIJobTask;
					}

					// A disposed view returns a task whose result is null, unless the caller asked
					// for CheckDisposed to run first.
					if (throwOnDisposedView)
						CheckDisposed();
					return TaskHelper.FromResult<UIJob>(null);
				}

				internal void ReleaseUIJob(UIJobBase uiJob)
				{
					_ = IsDisposedView;
				}

				internal void WithUIJob(UIJobBase.UIJobType type, Action<UIJobBase> action)
				{
					if (!IsDisposedView)
					{
						// Disposal is checked again after GetUIJob, since firing state changes
						// runs other code, and the action is skipped if the view was disposed
						// meanwhile.
						UIJob uiJob = GetUIJob(type);
						try
						{
							if (!IsDisposedView)
								action(uiJob);
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
				}

				internal void WithUIJobAndLock(UIJobBase.UIJobType type, Action action)
				{
					if (!IsDisposedView)
					{
						// NoFiring here, then FireStateChanged on the lock, so state changes fire
						// once, after the lock is held.
						UIJob uiJob = GetUIJob(type, UIJobBase.FireStateChangedMode.NoFiring);
						try
						{
							if (!IsDisposedView)
							{
								// Lock handling is left to UIJob.WithLock, unlike the overloads
								// below, which take and release the lock themselves.
								uiJob.WithLock(action, UIJobBase.FireStateChangedMode.FireStateChanged);
							}
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
				}

				internal void WithUIJobAndLock(UIJobBase.UIJobType type, Action<UIJobBase> action)
				{
					if (!IsDisposedView)
					{
						UIJob uiJob = GetUIJob(type, UIJobBase.FireStateChangedMode.NoFiring);
						try
						{
							if (!IsDisposedView)
							{
								// Acquired only after the second disposal check; ReleaseLock(true)
								// in finally releases it even when the action throws.
								uiJob.GetLock(UIJobBase.FireStateChangedMode.FireStateChanged);
								try
								{
									if (!IsDisposedView)
									{
										action(uiJob);
									}
								}
								finally
								{
									uiJob.ReleaseLock(true);
								}
							}
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
				}

				/// <summary>
				/// Returns default(TResult) (null for reference types, 0 for int) when the view is
				/// disposed at any of the three checks and func never runs.
				/// </summary>
				internal TResult WithUIJobAndLock<TResult>(UIJobBase.UIJobType type, Func<UIJobBase, TResult> func)
				{
					if (!IsDisposedView)
					{
						UIJob uiJob = GetUIJob(type, UIJobBase.FireStateChangedMode.NoFiring);
						try
						{
							if (!IsDisposedView)
							{
								uiJob.GetLock(UIJobBase.FireStateChangedMode.FireStateChanged);
								try
								{
									if (!IsDisposedView)
									{
										return func(uiJob);
									}
								}
								finally
								{
									uiJob.ReleaseLock(true);
								}
							}
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
					return default(TResult);
				}

				void Advanced.IWorkbookView.WithUIJob(UIJobBase.UIJobType type, Action<UIJobBase> action)
				{
					// The three explicit interface members pass straight to the internal helpers
					// of the same name.
					WithUIJob(type, action);
				}

				void Advanced.IWorkbookView.WithUIJobAndLock(UIJobBase.UIJobType type, Action action)
				{
					WithUIJobAndLock(type, action);
				}

				void Advanced.IWorkbookView.WithUIJobAndLock(UIJobBase.UIJobType type, Action<UIJobBase> action)
				{
					WithUIJobAndLock(type, action);
				}

				internal Task WithUIJobAsync(UIJobBase.UIJobType type, Action<UIJobBase> action)
				{
					// Runs the action synchronously, so the returned task is already complete.
					WithUIJob(type, action);
					return TaskHelper.CompletedTask;
				}

				internal Task WithUIJobAsync(UIJobBase.UIJobType type, Func<UIJobBase, Task> funcAsync)
				{
					if (!IsDisposedView)
					{
						UIJob uiJob = GetUIJob(type);
						try
						{
							if (!IsDisposedView)
							{
								// The delegate's task is handed to CheckLayoutActive; the caller
								// gets a completed task and not this one.
								uiJob.CheckLayoutActive(funcAsync(uiJob));
							}
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
					return TaskHelper.CompletedTask;
				}

				internal Task<TResult> WithUIJobAsync<TResult>(UIJobBase.UIJobType type, Func<UIJobBase, Task<TResult>> funcAsync)
				{
					if (!IsDisposedView)
					{
						UIJob uiJob = GetUIJob(type);
						try
						{
							if (!IsDisposedView)
							{
								// Unlike the non-generic overload, the delegate's own task is
								// returned, so the caller can await its result. No lock is taken.
								var task = funcAsync(uiJob);
								uiJob.CheckLayoutActive(task);
								return task;
							}
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
					// A disposed view yields a completed task holding default(TResult).
					return TaskHelper.FromResult<TResult>(default(TResult));
				}

				/// <summary>
				/// Runs the action synchronously under the lock and returns a completed task once
				/// the lock is released.
				/// </summary>
				internal Task WithUIJobAndLockAsync(UIJobBase.UIJobType type, Action action)
				{
					if (!IsDisposedView)
					{
						UIJob uiJob = GetUIJob(type, UIJobBase.FireStateChangedMode.NoFiring);
						try
						{
							if (!IsDisposedView)
							{
								uiJob.GetLock(UIJobBase.FireStateChangedMode.FireStateChanged);
								try
								{
									if (!IsDisposedView)
									{
										action();
									}
								}
								finally
								{
									uiJob.ReleaseLock(true);
								}
							}
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
					return TaskHelper.CompletedTask;
				}

				/// <summary>
				/// Same as the Action overload, except that the delegate receives the job.
				/// </summary>
				internal Task WithUIJobAndLockAsync(UIJobBase.UIJobType type, Action<UIJobBase> action)
				{
					if (!IsDisposedView)
					{
						UIJob uiJob = GetUIJob(type, UIJobBase.FireStateChangedMode.NoFiring);
						try
						{
							if (!IsDisposedView)
							{
								uiJob.GetLock(UIJobBase.FireStateChangedMode.FireStateChanged);
								try
								{
									if (!IsDisposedView)
									{
										action(uiJob);
									}
								}
								finally
								{
									uiJob.ReleaseLock(true);
								}
							}
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
					return TaskHelper.CompletedTask;
				}

				internal Task WithUIJobAndLockAsync(UIJobBase.UIJobType type, Func<UIJobBase, Task> funcAsync)
				{
					if (!IsDisposedView)
					{
						UIJob uiJob = GetUIJob(type, UIJobBase.FireStateChangedMode.NoFiring);
						try
						{
							if (!IsDisposedView)
							{
								uiJob.GetLock(UIJobBase.FireStateChangedMode.FireStateChanged);
								try
								{
									if (!IsDisposedView)
									{
										// The finally below releases the lock as soon as funcAsync
										// returns its task, which can be before that task
										// completes. The task is also handed to CheckLayoutActive.
										var task = funcAsync(uiJob);
										uiJob.CheckLayoutActive(task);
										return task;
									}
								}
								finally
								{
									uiJob.ReleaseLock(true);
								}
							}
						}
						finally
						{
							ReleaseUIJob(uiJob);
						}
					}
					// A disposed view, or a delegate that never ran, yields an already completed
					// task.
					return TaskHelper.CompletedTask;
				}
			}
		}
	}
}
