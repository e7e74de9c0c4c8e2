/*
 * Backs a WPF dialog that edits debug event stop options stored as one integer of EsFlags bits. On
 * first activation it restores the window placement and fills eighteen bound boolean properties
 * from the caller's APLDebugEventStops. It also rebuilds apldebugeventstops from that object's
 * XML, and this copy is what Save writes to and what User Prefs reloads from. Checkbox handlers
 * enable each child checkbox only while its parent and the master switch are checked, and they
 * enable Save when the current settings differ from that copy. OK packs the properties back into
 * APLDebugEventStops as the window closes; Cancel and F8 leave it untouched.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using BrideTo.Core;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinDebugEventStops : Window, INotifyPropertyChanged
    {
        // MaintWinState
        public AlbeTix.MaintWinState.WinStates winStates { get; set; } = new AlbeTix.MaintWinState.WinStates();

        /// <summary>
        /// XML text of APLDebugEventStops, captured on first activation; apldebugeventstops is
        /// rebuilt from this same text.
        /// </summary>
        private string AplDebugEventStopsPriorXml;
        /// <summary>
        /// Set by OK (true) or Cancel (false) just before Close, and read by
        /// WinDebugEventStops_Closing. Closing the window any other way leaves it at its default of
        /// false, so no flags are written back.
        /// </summary>
        private bool CloseAndRetain;

        /// <inheritdoc />
        public WinDebugEventStops()
        {
            // Only builds the controls. Options are loaded in WinDebugEventStops_Activated, so
            // APLDebugEventStops and ProductName must be set before the window is first activated.
            InitializeComponent();
        }

        public AplSessionOptions aplSessionOptions
        {
            get => _aplSessionOptions;
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged(nameof(aplSessionOptions));

                // Runs on every assignment. The tooltip behaviour is reset again at the end of
                // activation, after DataContext is set.
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }
        private AplSessionOptions _aplSessionOptions;

#pragma warning disable CA1040
        /// <summary>
        /// Parameterless callback type used by the F8 key handler.
        /// </summary>
        public delegate void ShowDebuggerEventStopsBalloonDelegateType();
#pragma warning restore CA1040

        /// <summary>
        /// Optional callback run after the window hides on F8; it is skipped when null.
        /// </summary>
        public ShowDebuggerEventStopsBalloonDelegateType ShowDebuggerEventStopsBalloon { get; set; }


        /// <summary>
        /// The caller's options object. Its flag is read on activation and is overwritten only when
        /// the dialog closes through OK. This property raises no change notification.
        /// </summary>
        public AplDebugEventStopsOptions APLDebugEventStops { get; set; }

        /// <summary>
        /// User-preference copy rebuilt from the XML of APLDebugEventStops. IsDirty compares
        /// against its flag, the User Prefs button reloads from it, and Save writes into it.
        /// </summary>
        public AplDebugEventStopsOptions apldebugeventstops
        {
            get => _apldebugeventstops;
            set
            {
                _apldebugeventstops = value;
                OnPropertyChanged(nameof(apldebugeventstops));
            }
        }
        private AplDebugEventStopsOptions _apldebugeventstops;

        /// <summary>
        /// Master switch. When false, SetEnableEventStopsSub disables every other option checkbox,
        /// but the other properties keep their values and CalcEventStops still packs them.
        /// </summary>
        public bool EnableEventStops
        {
            get => _EnableEventStops;
            set
            {
                _EnableEventStops = value;
                OnPropertyChanged(nameof(EnableEventStops));
            }
        }
        private bool _EnableEventStops;

        /// <summary>
        /// A top-level option with no children; its checkbox follows only the master switch.
        /// </summary>
        public bool SuppressErrorHandlingAtSuspension
        {
            get => _SuppressErrorHandlingAtSuspension;
            set
            {
                _SuppressErrorHandlingAtSuspension = value;
                OnPropertyChanged(nameof(SuppressErrorHandlingAtSuspension));
            }
        }
        private bool _SuppressErrorHandlingAtSuspension;


        /// <summary>
        /// Parent of the three Immediate suspend options. Their checkboxes are enabled only while
        /// both this and EnableEventStops are true.
        /// </summary>
        public bool ImmediateExecutionFromSuspendedContext
        {
            get => _ImmediateExecutionFromSuspendedContext;
            set
            {
                _ImmediateExecutionFromSuspendedContext = value;
                OnPropertyChanged(nameof(ImmediateExecutionFromSuspendedContext));
            }
        }
        private bool _ImmediateExecutionFromSuspendedContext;

        public bool ImmediateSuspendBeforeHandlingErrors
        {
            get => _ImmediateSuspendBeforeHandlingErrors;
            set
            {
                _ImmediateSuspendBeforeHandlingErrors = value;
                OnPropertyChanged(nameof(ImmediateSuspendBeforeHandlingErrors));
            }
        }
        private bool _ImmediateSuspendBeforeHandlingErrors;

        public bool ImmediateSuspendBeforeExitingFunctionToSignalError
        {
            get => _ImmediateSuspendBeforeExitingFunctionToSignalError;
            set
            {
                _ImmediateSuspendBeforeExitingFunctionToSignalError = value;
                OnPropertyChanged(nameof(ImmediateSuspendBeforeExitingFunctionToSignalError));
            }
        }
        private bool _ImmediateSuspendBeforeExitingFunctionToSignalError;

        public bool ImmediateSuspendBeforeBranchingfromErrorHandler
        {
            get => _ImmediateSuspendBeforeBranchingfromErrorHandler;
            set
            {
                _ImmediateSuspendBeforeBranchingfromErrorHandler = value;
                OnPropertyChanged(nameof(ImmediateSuspendBeforeBranchingfromErrorHandler));
            }
        }
        private bool _ImmediateSuspendBeforeBranchingfromErrorHandler;


        /// <summary>
        /// Parent of the three Local suspend options, under the same two-level enabling rule as the
        /// Immediate group.
        /// </summary>
        public bool LocalSteppingContext
        {
            get => _LocalSteppingContext;
            set
            {
                _LocalSteppingContext = value;
                OnPropertyChanged(nameof(LocalSteppingContext));
            }
        }
        private bool _LocalSteppingContext;

        public bool LocalSuspendBeforeHandlingErrors
        {
            get => _LocalSuspendBeforeHandlingErrors;
            set
            {
                _LocalSuspendBeforeHandlingErrors = value;
                OnPropertyChanged(nameof(LocalSuspendBeforeHandlingErrors));
            }
        }
        private bool _LocalSuspendBeforeHandlingErrors;

        public bool LocalSuspendBeforeExitingFunctionToSignalError
        {
            get => _LocalSuspendBeforeExitingFunctionToSignalError;
            set
            {
                _LocalSuspendBeforeExitingFunctionToSignalError = value;
                OnPropertyChanged(nameof(LocalSuspendBeforeExitingFunctionToSignalError));
            }
        }
        private bool _LocalSuspendBeforeExitingFunctionToSignalError;

        public bool LocalSuspendBeforeBranchingfromErrorHandler
        {
            get => _LocalSuspendBeforeBranchingfromErrorHandler;
            set
            {
                _LocalSuspendBeforeBranchingfromErrorHandler = value;
                OnPropertyChanged(nameof(LocalSuspendBeforeBranchingfromErrorHandler));
            }
        }
        private bool _LocalSuspendBeforeBranchingfromErrorHandler;


        /// <summary>
        /// Parent of the three Remote suspend options. It is off in systemDefaultEventStops,
        /// although its children are on.
        /// </summary>
        public bool RemoteSteppingContext
        {
            get => _RemoteSteppingContext;
            set
            {
                _RemoteSteppingContext = value;
                OnPropertyChanged(nameof(RemoteSteppingContext));
            }
        }
        private bool _RemoteSteppingContext;

        public bool RemoteSuspendBeforeHandlingErrors
        {
            get => _RemoteSuspendBeforeHandlingErrors;
            set
            {
                _RemoteSuspendBeforeHandlingErrors = value;
                OnPropertyChanged(nameof(RemoteSuspendBeforeHandlingErrors));
            }
        }
        private bool _RemoteSuspendBeforeHandlingErrors;

        public bool RemoteSuspendBeforeExitingFunctionToSignalError
        {
            get => _RemoteSuspendBeforeExitingFunctionToSignalError;
            set
            {
                _RemoteSuspendBeforeExitingFunctionToSignalError = value;
                OnPropertyChanged(nameof(RemoteSuspendBeforeExitingFunctionToSignalError));
            }
        }
        private bool _RemoteSuspendBeforeExitingFunctionToSignalError;

        public bool RemoteSuspendBeforeBranchingfromErrorHandler
        {
            get => _RemoteSuspendBeforeBranchingfromErrorHandler;
            set
            {
                _RemoteSuspendBeforeBranchingfromErrorHandler = value;
                OnPropertyChanged(nameof(RemoteSuspendBeforeBranchingfromErrorHandler));
            }
        }
        private bool _RemoteSuspendBeforeBranchingfromErrorHandler;


        /// <summary>
        /// Parent of the three Callback suspend options. Like the Remote parent, it is off in the
        /// system default set.
        /// </summary>
        public bool CallbackSteppingContext
        {
            get => _CallbackSteppingContext;
            set
            {
                _CallbackSteppingContext = value;
                OnPropertyChanged(nameof(CallbackSteppingContext));
            }
        }
        private bool _CallbackSteppingContext;

        public bool CallbackSuspendBeforeHandlingErrors
        {
            get => _CallbackSuspendBeforeHandlingErrors;
            set
            {
                _CallbackSuspendBeforeHandlingErrors = value;
                OnPropertyChanged(nameof(CallbackSuspendBeforeHandlingErrors));
            }
        }
        private bool _CallbackSuspendBeforeHandlingErrors;

        public bool CallbackSuspendBeforeExitingFunctionToSignalError
        {
            get => _CallbackSuspendBeforeExitingFunctionToSignalError;
            set
            {
                _CallbackSuspendBeforeExitingFunctionToSignalError = value;
                OnPropertyChanged(nameof(CallbackSuspendBeforeExitingFunctionToSignalError));
            }
        }
        private bool _CallbackSuspendBeforeExitingFunctionToSignalError;

        public bool CallbackSuspendBeforeBranchingfromErrorHandler
        {
            get => _CallbackSuspendBeforeBranchingfromErrorHandler;
            set
            {
                _CallbackSuspendBeforeBranchingfromErrorHandler = value;
                OnPropertyChanged(nameof(CallbackSuspendBeforeBranchingfromErrorHandler));
            }
        }
        private bool _CallbackSuspendBeforeBranchingfromErrorHandler;



        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter in this class passes nameof explicitly, so the CallerMemberName default is
        /// never used here.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Prefix of the window title set on activation.
        /// </summary>
        public string ProductName { get; set; }


        private void WinDebugEventStops_Activated(object sender, EventArgs e)
        {
            winDebugEventStops.Activated -= WinDebugEventStops_Activated; // only do this once

            Title = ProductName+": Debug Event Stops"; // set the mdiform title here since it gets modified by the dialog name

            // use WinState Persistence
            winStates = WinStates.Init_WinStates(winStates, this, Name, false);

            // APLDebugEventStops must be non-null by now, because its flag is also read directly
            // below.
            AplDebugEventStopsPriorXml = AplDebugEventStopsOptions.SerializeToXML(APLDebugEventStops);
            // The rebuilt object becomes the user-preference copy, kept apart from the reference
            // the caller passed in.
            apldebugeventstops = AplDebugEventStopsOptions.DeSerializeFromXML(AplDebugEventStopsPriorXml);

            // then ensure all entries have the defaults set

            UseDefaultSet((EsFlags)APLDebugEventStops.DebugEventStopsFlag);

            // Tested after UseDefaultSet, so it reflects the caller's flag. Because the handler
            // unsubscribes itself, the warning appears at most once per dialog instance.
            if (!EnableEventStops)
            {
                MessageBox.Show("Event Stops are disabled\n\n" +

                                "Event Stops are disabled because the main\n" +
                                "Enable Event Stops option on this dialog is unchecked.\n\n" +

                                "Check this option or click the System Defaults button to enable Event Stops again. Then click the OK button.",

                                "Event Stops are disabled",

                                MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // Save is enabled only if the packed properties differ from the copy's flag. Any bit
            // of the caller's flag outside the eighteen mapped options is dropped by
            // CalcEventStops, so such a bit counts as a difference.
            SetButtonsDefaultSave_Enable(IsDirty());

            // Set after all properties are loaded, so the bindings read the final values when they
            // attach.
            DataContext = this;

            // need to do this here to get the enabled and disabled toolTips to resolve correctly

            ToolTipBehavior.ResetToolTipBehavior(this);
        }

        /// <summary>
        /// Sets each option from the matching bit of the given flags, then refreshes which child
        /// checkboxes are enabled and whether Save is enabled.
        /// </summary>
        private void UseDefaultSet(EsFlags debugeventflags)
        {
            // Each property takes exactly one bit, so the result does not depend on earlier
            // values. Bits with no matching property are ignored.
            EnableEventStops = (debugeventflags & EsFlags.EnableEventStops) != 0;
            SuppressErrorHandlingAtSuspension = (debugeventflags & EsFlags.STOP_SUPPRESS_ERRHANDLE_AT_SUSPEND) != 0;
            ImmediateExecutionFromSuspendedContext = (debugeventflags & EsFlags.STOP_IMMEDIATE) != 0;
            ImmediateSuspendBeforeHandlingErrors = (debugeventflags & EsFlags.STOP_IMMEDIATE_ERR_BEFORE_HANDLING) != 0;
            ImmediateSuspendBeforeExitingFunctionToSignalError = (debugeventflags & EsFlags.STOP_IMMEDIATE_ERR_BEFORE_EXIT_TO_SIGNAL) != 0;
            ImmediateSuspendBeforeBranchingfromErrorHandler = (debugeventflags & EsFlags.STOP_IMMEDIATE_ERR_BEFORE_BRANCH) != 0;
            LocalSteppingContext = (debugeventflags & EsFlags.STOP_LOCAL) != 0;
            LocalSuspendBeforeHandlingErrors = (debugeventflags & EsFlags.STOP_LOCAL_ERR_BEFORE_HANDLING) != 0;
            LocalSuspendBeforeExitingFunctionToSignalError = (debugeventflags & EsFlags.STOP_LOCAL_ERR_BEFORE_EXIT_TO_SIGNAL) != 0;
            LocalSuspendBeforeBranchingfromErrorHandler = (debugeventflags & EsFlags.STOP_LOCAL_ERR_BEFORE_BRANCH) != 0;
            RemoteSteppingContext = (debugeventflags & EsFlags.STOP_REMOTE) != 0;
            RemoteSuspendBeforeHandlingErrors = (debugeventflags & EsFlags.STOP_REMOTE_ERR_BEFORE_HANDLING) != 0;
            RemoteSuspendBeforeExitingFunctionToSignalError = (debugeventflags & EsFlags.STOP_REMOTE_ERR_BEFORE_EXIT_TO_SIGNAL) != 0;
            RemoteSuspendBeforeBranchingfromErrorHandler = (debugeventflags & EsFlags.STOP_REMOTE_ERR_BEFORE_BRANCH) != 0;
            CallbackSteppingContext = (debugeventflags & EsFlags.STOP_CALLBACK) != 0;
            CallbackSuspendBeforeHandlingErrors = (debugeventflags & EsFlags.STOP_CALLBACK_ERR_BEFORE_HANDLING) != 0;
            CallbackSuspendBeforeExitingFunctionToSignalError = (debugeventflags & EsFlags.STOP_CALLBACK_ERR_BEFORE_EXIT_TO_SIGNAL) != 0;
            CallbackSuspendBeforeBranchingfromErrorHandler = (debugeventflags & EsFlags.STOP_CALLBACK_ERR_BEFORE_BRANCH) != 0;

            // Runs after every property is set, so each child's enabled state matches its new
            // parent. It also refreshes Save.
            SetEnableEventStopsSub(EnableEventStops);
        }
        

        /// <summary>
        /// True when the current checkboxes, packed by CalcEventStops, differ from the flag of the
        /// user-preference copy, not from APLDebugEventStops. For example, once Save writes the
        /// packed value into apldebugeventstops, the two match and this returns false.
        /// </summary>
        private bool IsDirty()
        {
            return !(apldebugeventstops.DebugEventStopsFlag == @CalcEventStops());
        }

        private void SetButtonsDefaultSave_Enable(bool enable)
        {
            bnSave.IsEnabled = enable;            
        }

        /// <summary>
        /// Packs the eighteen properties into one int by adding the flag value of each checked
        /// option. Addition matches a bitwise OR as long as each EsFlags member is a distinct bit.
        /// For example, with only EnableEventStops and LocalSteppingContext checked, the result is
        /// (int)EsFlags.EnableEventStops + (int)EsFlags.STOP_LOCAL, and UseDefaultSet on that value
        /// restores the same two checks. A child that is checked but disabled still counts.
        /// </summary>
        private int @CalcEventStops()
        {
            int debugeventflags = 0; 
            debugeventflags += EnableEventStops ? (int)EsFlags.EnableEventStops       : (int)EsFlags.None;
            debugeventflags += SuppressErrorHandlingAtSuspension                                                        ? (int)EsFlags.STOP_SUPPRESS_ERRHANDLE_AT_SUSPEND : (int)EsFlags.None;
            debugeventflags += ImmediateExecutionFromSuspendedContext ? (int)EsFlags.STOP_IMMEDIATE : (int)EsFlags.None;
            debugeventflags += ImmediateSuspendBeforeHandlingErrors ? (int)EsFlags.STOP_IMMEDIATE_ERR_BEFORE_HANDLING : (int)EsFlags.None;
            debugeventflags += ImmediateSuspendBeforeExitingFunctionToSignalError ? (int)EsFlags.STOP_IMMEDIATE_ERR_BEFORE_EXIT_TO_SIGNAL : (int)EsFlags.None;
            debugeventflags += ImmediateSuspendBeforeBranchingfromErrorHandler ? (int)EsFlags.STOP_IMMEDIATE_ERR_BEFORE_BRANCH : (int)EsFlags.None;
            debugeventflags += LocalSteppingContext ? (int)EsFlags.STOP_LOCAL : (int)EsFlags.None;
            debugeventflags += LocalSuspendBeforeHandlingErrors ? (int)EsFlags.STOP_LOCAL_ERR_BEFORE_HANDLING : (int)EsFlags.None;
            debugeventflags += LocalSuspendBeforeExitingFunctionToSignalError ? (int)EsFlags.STOP_LOCAL_ERR_BEFORE_EXIT_TO_SIGNAL : (int)EsFlags.None;
            debugeventflags += LocalSuspendBeforeBranchingfromErrorHandler ? (int)EsFlags.STOP_LOCAL_ERR_BEFORE_BRANCH : (int)EsFlags.None;
            debugeventflags += RemoteSteppingContext ? (int)EsFlags.STOP_REMOTE : (int)EsFlags.None;
            debugeventflags += RemoteSuspendBeforeHandlingErrors ? (int)EsFlags.STOP_REMOTE_ERR_BEFORE_HANDLING : (int)EsFlags.None;
            debugeventflags += RemoteSuspendBeforeExitingFunctionToSignalError ? (int)EsFlags.STOP_REMOTE_ERR_BEFORE_EXIT_TO_SIGNAL : (int)EsFlags.None;
            debugeventflags += RemoteSuspendBeforeBranchingfromErrorHandler ? (int)EsFlags.STOP_REMOTE_ERR_BEFORE_BRANCH : (int)EsFlags.None;
            debugeventflags += CallbackSteppingContext ? (int)EsFlags.STOP_CALLBACK : (int)EsFlags.None;
            debugeventflags += CallbackSuspendBeforeHandlingErrors ? (int)EsFlags.STOP_CALLBACK_ERR_BEFORE_HANDLING : (int)EsFlags.None;
            debugeventflags += CallbackSuspendBeforeExitingFunctionToSignalError ? (int)EsFlags.STOP_CALLBACK_ERR_BEFORE_EXIT_TO_SIGNAL : (int)EsFlags.None;
            debugeventflags += CallbackSuspendBeforeBranchingfromErrorHandler ? (int)EsFlags.STOP_CALLBACK_ERR_BEFORE_BRANCH : (int)EsFlags.None;

            return debugeventflags;
        }
     

        private void WinDebugEventStops_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // always save WinState in case this dialog was just reset by a previous message dialog
            // for this specific dialog, if the size isn't right, a number of control can get hidden

            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);


            // Only the OK path copies the packed flags into the caller's APLDebugEventStops.
            // Cancel or the window frame leave the caller's flag unchanged, while any earlier Save
            // remains in apldebugeventstops.
            if (CloseAndRetain)
            {
                // OK was button was clicked so dump current state into the default to persist the current state

                APLDebugEventStops.DebugEventStopsFlag = @CalcEventStops();

                e.Cancel = false;
            }
        }

        private void bnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            // Must be set before Close, because Close raises Closing synchronously and that
            // handler reads this field.
            CloseAndRetain = false;
            Close();
        }

        private void bnOK_OnClick(object sender, RoutedEventArgs e)
        {
            // Set before Close for the same reason, so Closing writes the flags back.
            CloseAndRetain = true;
            Close();
        }

        /// <summary>
        /// Reads the bound EnableEventStops, so it relies on the checkbox binding having already
        /// updated the property when this event arrives.
        /// </summary>
        private void CbEnableEventStops_Toggle(object sender, RoutedEventArgs e)
        {
            SetEnableEventStopsSub(EnableEventStops);
        }

        /// <summary>
        /// Applies the two-level enabling rule. The master switch enables the suppress option and
        /// the four parent checkboxes, and each parent's three children are enabled only when the
        /// master and that parent are both true. Example: with the master on and
        /// LocalSteppingContext off, cbLocalSteppingContext is enabled but the three Local suspend
        /// boxes are disabled.
        /// </summary>
        private void SetEnableEventStopsSub(bool enable)
        {
            cbSuppressErrHandle.IsEnabled = enable;
            cbImmediateExecutionFromSuspendedContext.IsEnabled = enable;

            // if enable is true, the sub enable below can be true or false
            // based on these settings above; otherwise let things get disabled 

            SetImmediateSub(enable && ImmediateExecutionFromSuspendedContext);
            cbLocalSteppingContext.IsEnabled = enable;
            SetLocalSub(enable && LocalSteppingContext);
            cbRemoteSteppingContext.IsEnabled = enable;
            SetRemoteSub(enable && RemoteSteppingContext);
            cbCallbackSteppingContext.IsEnabled = enable;
            SetCallbackSub(enable && CallbackSteppingContext);

            // Refreshes Save here, so callers such as UseDefaultSet need no separate dirty check.
            SetButtonsDefaultSave_Enable(IsDirty());
        }

        /// <summary>
        /// Enables or disables the three Immediate children together. Their values are left as they
        /// are, so CalcEventStops still packs a child that is checked but disabled.
        /// </summary>
        private void SetImmediateSub(bool enable)
        {
            cbImmediateSuspendBeforeHandlingErrors.IsEnabled = enable;
            cbImmediateSuspendBeforeExitingFunctionToSignalError.IsEnabled = enable;
            cbImmediateSuspendBeforeBranchingfromErrorHandler.IsEnabled = enable;
        }
        /// <summary>
        /// Same rule for the three Local children.
        /// </summary>
        private void SetLocalSub(bool enable)
        {
            cbLocalSuspendBeforeHandlingErrors.IsEnabled = enable;
            cbLocalSuspendBeforeExitingFunctionToSignalError.IsEnabled = enable;
            cbLocalSuspendBeforeBranchingfromErrorHandler.IsEnabled = enable;
        }
        /// <summary>
        /// Same rule for the three Remote children.
        /// </summary>
        private void SetRemoteSub(bool enable)
        {
            cbRemoteSuspendBeforeHandlingErrors.IsEnabled = enable;
            cbRemoteSuspendBeforeExitingFunctionToSignalError.IsEnabled = enable;
            cbRemoteSuspendBeforeBranchingfromErrorHandler.IsEnabled = enable;
        }
        /// <summary>
        /// Same rule for the three Callback children.
        /// </summary>
        private void SetCallbackSub(bool enable)
        {
            cbCallbackSuspendBeforeHandlingErrors.IsEnabled = enable;
            cbCallbackSuspendBeforeExitingFunctionToSignalError.IsEnabled = enable;
            cbCallbackSuspendBeforeBranchingfromErrorHandler.IsEnabled = enable;
        }

        /// <summary>
        /// Passes the parent value without the master switch. This works because the parent
        /// checkbox itself is disabled whenever EnableEventStops is false, so it cannot be toggled
        /// then.
        /// </summary>
        private void CbImmediateExecutionFromSuspendedContext_Toggle(object sender, RoutedEventArgs e)
        {
            SetImmediateSub(ImmediateExecutionFromSuspendedContext);

            SetButtonsDefaultSave_Enable(IsDirty());
        }

        /// <summary>
        /// Same pattern as the Immediate parent: refresh the children, then Save.
        /// </summary>
        private void CbLocalSteppingContext_Toggle(object sender, RoutedEventArgs e)
        {
            SetLocalSub(LocalSteppingContext);

            SetButtonsDefaultSave_Enable(IsDirty());
        }

        /// <summary>
        /// Same pattern for the Remote parent.
        /// </summary>
        private void CbRemoteSteppingContext_Toggle(object sender, RoutedEventArgs e)
        {
            SetRemoteSub(RemoteSteppingContext);

            SetButtonsDefaultSave_Enable(IsDirty());
        }

        /// <summary>
        /// Same pattern for the Callback parent.
        /// </summary>
        private void CbCallbackSteppingContext_Toggle(object sender, RoutedEventArgs e)
        {
            SetCallbackSub(CallbackSteppingContext);

            SetButtonsDefaultSave_Enable(IsDirty());
        }

        /// <summary>
        /// For checkboxes whose change affects no other control's enabling; it only refreshes Save.
        /// </summary>
        private void CheckBox_Toggle(object sender, RoutedEventArgs e)
        {
            SetButtonsDefaultSave_Enable(IsDirty());
        }

        /// <summary>
        /// Restores the options to the system default set.
        /// </summary>
        private void BnSystemDefaults_OnClick(object sender, RoutedEventArgs e)
        {
            // Passes the fixed set through UseDefaultSet, which also updates enabling and Save.
            // Nothing is stored until Save or OK.
            UseDefaultSet(systemDefaultEventStops);
        }

        /// <summary>
        /// Sixteen of the eighteen options: every one except STOP_REMOTE and STOP_CALLBACK. Traced
        /// through UseDefaultSet, RemoteSteppingContext and CallbackSteppingContext become false,
        /// so the six Remote and Callback suspend boxes end up checked but disabled, and
        /// CalcEventStops still includes their bits.
        /// </summary>
        private EsFlags systemDefaultEventStops => EsFlags.EnableEventStops
                                                   | EsFlags.STOP_SUPPRESS_ERRHANDLE_AT_SUSPEND
                                                   | EsFlags.STOP_IMMEDIATE
                                                   | EsFlags.STOP_IMMEDIATE_ERR_BEFORE_HANDLING
                                                   | EsFlags.STOP_IMMEDIATE_ERR_BEFORE_EXIT_TO_SIGNAL
                                                   | EsFlags.STOP_IMMEDIATE_ERR_BEFORE_BRANCH
                                                   | EsFlags.STOP_LOCAL
                                                   | EsFlags.STOP_LOCAL_ERR_BEFORE_HANDLING
                                                   | EsFlags.STOP_LOCAL_ERR_BEFORE_EXIT_TO_SIGNAL
                                                   | EsFlags.STOP_LOCAL_ERR_BEFORE_BRANCH
                                                   | EsFlags.STOP_REMOTE_ERR_BEFORE_HANDLING
                                                   | EsFlags.STOP_REMOTE_ERR_BEFORE_EXIT_TO_SIGNAL
                                                   | EsFlags.STOP_REMOTE_ERR_BEFORE_BRANCH
                                                   | EsFlags.STOP_CALLBACK_ERR_BEFORE_HANDLING
                                                   | EsFlags.STOP_CALLBACK_ERR_BEFORE_EXIT_TO_SIGNAL
                                                   | EsFlags.STOP_CALLBACK_ERR_BEFORE_BRANCH;

        private void BnUserPrefs_OnClick(object sender, RoutedEventArgs e)
        {
            // Discards the current edits by reloading from the user-preference copy, as last saved
            // or as rebuilt on activation. The caller's APLDebugEventStops is not consulted.
            UseDefaultSet((EsFlags)apldebugeventstops.DebugEventStopsFlag);
        }

        private void BnSave_OnClick(object sender, RoutedEventArgs e)
        {
            // Only OK on this confirmation writes. The target is the user-preference copy;
            // APLDebugEventStops changes only through the OK button when the window closes.
            var anymsginterval = MessageBox.Show("Save current Event Stop settings as the default?\n\n" +
                                                 "These defaults will apply to normal sessions\n" +
                                                 "(but NOT to WSEngine server sessions)\n\n" +
                                                 "Event Stop settings NEVER apply to runtime sessions"
                , "Save Event Stop Settings", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.No);

            if (anymsginterval ==  MessageBoxResult.OK)
            {
                // From here on, IsDirty compares against this new value.
                apldebugeventstops.DebugEventStopsFlag = @CalcEventStops();
            }
        }

        private void WinDebugEventStops_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // F8 with no modifier keys hides the window rather than closing it, so Closing does
            // not run. No window state is saved, APLDebugEventStops is not updated, and the edits
            // stay in place if the window is shown again, since the Activated setup does not run
            // twice.
            if (e.Key == Key.F8 && e.KeyboardDevice.Modifiers == ModifierKeys.None)
            {
                Hide();

                // show balloon

                if (ShowDebuggerEventStopsBalloon != null)
                {
                    ShowDebuggerEventStopsBalloon();
                }

                // Marked handled so the F8 press goes no further through the window's key
                // handling.
                e.Handled = true;
            }
        }
    }
}
