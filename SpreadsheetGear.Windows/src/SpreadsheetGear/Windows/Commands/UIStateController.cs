/*
 * Defines controllers that decide how a UI state is activated for one context and how key messages
 * and frame or panel lifecycle events are handled for it. The abstract base reaches the command
 * manager, command presenter, window controller and binding scope through the context controller
 * given to its constructor. It offers virtual hooks whose defaults do nothing, allow everything or
 * report no other controller, and subclasses override them. One subclass reports activation as
 * succeeding. Another ties activation to a panel: its panel state tracker decides state validity
 * and precedence, and a flag records whether the panel is attached.
 */
using System;

namespace SpreadsheetGear.Windows.Commands
{
  abstract class UIStateController
  {
    private ContextController contextController;

    private UIStateController derived;

    /// <summary>
    /// Each concrete controller supplies its own activation; the task's bool is the activation
    /// outcome.
    /// </summary>
    internal abstract System.Threading.Tasks.Task<bool> ActivateAsync(AsyncContext context, UIState state);

    internal UIStateController(ContextController contextController)
    {
      this.contextController = contextController;
    }

    internal SpreadsheetGear.Commands.CommandManager CommandManager { get { return this.ContextController.WindowController.CommandManager; } }

    internal virtual bool ContextShouldBeActive { get { return false; } }

    /// <summary>
    /// Write-only: the value is stored on the context controller, not in this object, so it is
    /// shared with anything else using that context.
    /// </summary>
    internal MessageResult CurrentMessageResult { set { this.ContextController.SetMessageResult(value); } }

    /// <summary>
    /// Magnitude of the signed start row, so a start row of -2 gives 2; used by the slippage check
    /// below.
    /// </summary>
    internal int AbsoluteStartRow { get { return MathUtility.Abs(this.StartRow); } }

    internal int AbsoluteStartColumn { get { return MathUtility.Abs(this.StartColumn); } }

    internal int StartRow { get { return this.ContextController.StartRow; } }

    internal int StartColumn { get { return this.ContextController.StartColumn; } }

    internal FrameOrigin BoundedFrameOrigin { get { return this.ContextController.BoundedFrameOrigin; } }

    internal virtual bool IsForGrid { get { return false; } }

    internal bool IsCurrentState { get { return this.ContextController.IsCurrentState; } }

    internal ContextController ContextController { get { return this.contextController; } }

    internal UIStateController Derived { get { return this.derived; } set { this.derived = value; } }

    internal bool IsForGroup { get { return this.ContextController.IsForGroup; } }

    internal CommandPresenter CommandPresenter { get { return this.ContextController.CommandPresenter; } }

    internal WindowController WindowController { get { return this.ContextController.WindowController; } }

    internal BindingScope BindingScope { get { return this.ContextController.BindingScope; } }

    internal System.Threading.Tasks.Task<Validator> GetActiveValidatorAsync(AsyncContext context)
    {
      // The command manager's task is passed through TaskHelper.Observe with the same context
      // rather than returned directly.
      return TaskHelper.Observe<Validator>(context, this.CommandManager.GetActiveValidatorAsync(context));
    }

    internal System.Threading.Tasks.Task<bool> ActivateCommandAsync(AsyncContext context, SpreadsheetGear.Commands.Command command, bool value)
    {
      return this.CommandPresenter.ActivateCommandAsync(context, command, value);
    }

    internal virtual MessageResult GetMessageResult(UIState state)
    {
      return MessageResult.Process;
    }

    /// <summary>
    /// Only KeyDown and KeyUp reach GetMessageResult; every other kind returns None without looking
    /// at the state, so overriding GetMessageResult alone affects key messages only.
    /// </summary>
    internal virtual MessageResult OnMessage(UIState state, MessageKind kind)
    {
      if (kind == MessageKind.KeyDown || kind == MessageKind.KeyUp)
        return this.GetMessageResult(state);
      else
        return MessageResult.None;
    }

    internal void ProcessMessage(CommandMessage message)
    {
      this.CommandPresenter.ProcessMessage(message);
    }

    internal void ProcessMessage(CommandMessage message, CommandMessageArgs args)
    {
      this.CommandPresenter.ProcessMessage(message, args);
    }

    internal virtual System.Threading.Tasks.Task HandleFrameCreatedAsync(AsyncContext context, UIState state)
    {
      return TaskHelper.CompletedTask;
    }

    internal virtual System.Threading.Tasks.Task HandlePanelCreatedAsync(AsyncContext context, UIState state)
    {
      return TaskHelper.CompletedTask;
    }

    /// <summary>
    /// Default result is the shared completed task holding null, meaning no other controller is
    /// activated indirectly.
    /// </summary>
    internal virtual System.Threading.Tasks.Task<UIStateController> IndirectActivateAsync(AsyncContext context, UIState state)
    {
      return EmptyFromController;
    }

    internal virtual System.Threading.Tasks.Task HandleDoCommandFromControllerAsync(AsyncContext context, UIState state, int value)
    {
      return TaskHelper.CompletedTask;
    }

    internal virtual System.Threading.Tasks.Task HandleMouseDownAsync(AsyncContext context, UIState state)
    {
      return TaskHelper.CompletedTask;
    }

    internal virtual System.Threading.Tasks.Task HandleFrameDestroyingAsync(AsyncContext context, UIState state)
    {
      return TaskHelper.CompletedTask;
    }

    internal virtual void OnBindingContextChanging(EventArgs e)
    {
    }

    internal virtual System.Threading.Tasks.Task HandlePanelDestroyedAsync(AsyncContext context, UIState state)
    {
      return TaskHelper.CompletedTask;
    }

    /// <summary>
    /// Permissive defaults: the base controller takes precedence over any state, accepts any state
    /// for activation and can always activate.
    /// </summary>
    internal virtual bool TakesPrecedenceOver(UIState state)
    {
      return true;
    }

    internal virtual bool IsCompatibleActivateState(UIState state)
    {
      return true;
    }

    /// <summary>
    /// Like IndirectActivateAsync, the default yields a null controller.
    /// </summary>
    internal virtual System.Threading.Tasks.Task<UIStateController> DirectActivateAsync(AsyncContext context, UIState state)
    {
      return EmptyFromController;
    }

    internal virtual bool CanActivate(UIState state)
    {
      return true;
    }

    /// <summary>
    /// Default treats every state as already valid and returns it unchanged.
    /// </summary>
    internal virtual UIState GetValidState(UIState state)
    {
      return state;
    }

    internal virtual System.Threading.Tasks.Task HandleSetVisibleStateAsync(AsyncContext context, bool visible)
    {
      return TaskHelper.CompletedTask;
    }

    internal InputBinding FindBinding(string name)
    {
      // Looks the name up in the scope owned by this context's binding scope.
      return this.WindowController.FindBinding(this.BindingScope.Owner, name);
    }

    internal int ToDisplayIndex(int index)
    {
      return this.CommandPresenter.ToDisplayIndex(index);
    }

    internal int FromDisplayIndex(int index)
    {
      return this.CommandPresenter.FromDisplayIndex(index);
    }

    static UIStateController()
    {
      // Built once so every default hook returns the same already-completed task with a null
      // result instead of creating one per call.
      EmptyFromController = TaskHelper.FromResult<UIStateController>((UIStateController)null);
    }

    protected static readonly System.Threading.Tasks.Task<UIStateController> EmptyFromController;
  }

  abstract class EmptyUIStateController : UIStateController
  {

    internal EmptyUIStateController(ContextController contextController) : base(contextController)
    {
    }

    internal override System.Threading.Tasks.Task<bool> ActivateAsync(AsyncContext context, UIState state)
    {
      return TaskHelper.FromResult(true);
    }
  }

  abstract class VisibleUIStateController : UIStateController
  {

    private ContextPanelController controller;

    /// <summary>
    /// Set by the parameterless AttachPanel and cleared by deactivation or by a repositioning
    /// attach; IsWithinSlippage is false whenever this is false.
    /// </summary>
    private bool isAttached;

    private const int MAXSLIPPAGE = 3;

    internal VisibleUIStateController(ContextController contextController, ContextPanelController controller) : base(contextController)
    {
      this.controller = controller;
    }

    internal bool IsWithinSlippage
    {
      // True only while attached and both start offsets lie within 2 either way; row -2 and column
      // 1 give 2 and 1, both under 3, so true, while row 3 gives false.
      get { return this.isAttached && this.AbsoluteStartRow < 3 && this.AbsoluteStartColumn < 3; }
    }

    internal ContextPanelController Controller { get { return this.controller; } }

    internal Panels.PanelControl PanelControl { get { return this.Controller.PanelControl; } }

    internal PanelStateTracker StateTracker { get { return this.Controller.StateTracker; } }

    /// <summary>
    /// Validity and precedence for panel states come from the panel's state tracker instead of the
    /// base defaults.
    /// </summary>
    internal override UIState GetValidState(UIState state)
    {
      return this.StateTracker.Normalize(state);
    }

    internal override bool TakesPrecedenceOver(UIState state)
    {
      return this.StateTracker.Allows(state);
    }

    internal System.Threading.Tasks.Task DeactivateAsync(AsyncContext context)
    {
      return DeactivateCoreAsync();

      // The controller's deactivation is awaited before the tracker is normalized and the flag
      // cleared; if it fails, both later steps are skipped and the panel still counts as attached.
      async System.Threading.Tasks.Task DeactivateCoreAsync()
      {
        await TaskHelper.Observe(context, this.Controller.DeactivateAsync(context));
        this.StateTracker.Normalize();
        this.isAttached = false;
      }
    }

    internal void AttachPanel()
    {
      this.Controller.Attach();
      // The flag is set only after Attach returns, so a failing Attach leaves it unchanged.
      this.isAttached = true;
    }

    internal void AttachPanel(int value1, int value2, int value3, int value4, PanelPlacement placement)
    {
      // While attached and within slippage the call does nothing, keeping the current placement
      // for small offsets.
      if (this.IsWithinSlippage)
        return;
      // Cleared before repositioning, so IsWithinSlippage stays false until the parameterless
      // AttachPanel sets the flag again.
      this.isAttached = false;
      this.Controller.PerformAttach(value1, value2, value3, value4, placement);
    }
  }
}
