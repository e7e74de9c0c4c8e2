/*
 * Hosts three child panels for criteria, input message and error alert, laid over a tab control
 * and shown one at a time to match the selected tab. Settings flow through an
 * InputMessageSettings: RefreshControls loads it into each child panel when it is loaded for the
 * context, and Apply either fills a RangeValidationCommand from the panels or builds a
 * ClearValidationCommand for the selected range, depending on which button sent it. Button clicks
 * route through RefreshValue, and haveApplied records whether the command ran so button states can
 * be put back if not. SaveState and RestoreState carry the tab index and any unapplied settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpreadsheetGear;

internal partial class ValidationPanel : PanelBase
{
    #region Fields

    private CriteriaPanel validationPanelCriteria;
    private InputMessagePanel validationPanelInputMessage;
    private ErrorAlertPanel validationPanelErrorAlert;
    /// <summary>
    /// OnButtonClick sets this to true before RefreshValue and Apply overwrites it with the command
    /// result; when it ends false, the button states captured before the click are restored.
    /// </summary>
    private bool haveApplied;

    #endregion

    #region Constructor

    public ValidationPanel() : this(null) { }

    internal ValidationPanel(ApplicationOptions applicationOptions) : base(applicationOptions)
    {
      InitializeComponent();
      Localize();
      // The settings object is created before the child panels, which receive this panel as their
      // owner.
      extraState = new InputMessageSettings();
      // Child panels are added to this control rather than to the tab pages; BringToFront keeps
      // them above the tab control, and AddTabPage places them over the page area.
      AddToPanel(validationPanelCriteria = new CriteriaPanel(this));
      AddToPanel(validationPanelInputMessage = new InputMessagePanel(this));
      AddToPanel(validationPanelErrorAlert = new ErrorAlertPanel(this));
    }

    #endregion

    #region Methods

    internal override void UpdateEnabled()
    {
      Enabled = GetActiveValidator().CanValidate();
      // Passing false means Apply stays enabled only when the selected range has no validation
      // defined.
      if (Enabled)
        UpdateControls(false, false);
    }

    internal override void RefreshControls()
    {
      UpdatePanelVisibility();
      if (extraState.Loaded(GetContext()))
        PopulateUIFromValidation(extraState);
    }

    private void PopulateUIFromValidation(InputMessageSettings A_0)
    {
      validationPanelCriteria.LoadSettings(A_0);
      validationPanelInputMessage.LoadSettings(A_0);
      validationPanelErrorAlert.LoadSettings(A_0);
    }

    internal override void Apply(object sender)
    {
      // With no selected range nothing runs and haveApplied keeps the value the click handler set.
      if (IsRangeSelected)
        if (sender == buttonClear)
        {
          ClearValidationCommand clearValidationCommand = new ClearValidationCommand(GetRangeAddress());
          haveApplied = ExecuteCommand(clearValidationCommand);
        }
        else
        {
          RangeValidationCommand rangeValidationCommand = new RangeValidationCommand(GetRangeAddress());
          UpdateValidationFromPopulateUI(rangeValidationCommand.Validation);
          haveApplied = ExecuteCommand(rangeValidationCommand);
        }
    }

    private void UpdateValidationFromPopulateUI(InputMessageSettings A_0)
    {
      validationPanelCriteria.SaveSettings(A_0);
      validationPanelInputMessage.SaveSettings(A_0);
      validationPanelErrorAlert.SaveSettings(A_0);
    }

    /// <summary>
    /// Skipped while RestoreState is populating the panels; otherwise enables Apply and copies the
    /// current panel values into extraState.
    /// </summary>
    internal void OnRefreshRequested(object A_0, EventArgs A_1)
    {
      if (!IsRefreshing())
        UpdateControls(true, true);
    }

    /// <summary>
    /// A_0 forces Apply enabled, and A_1 copies the panel values into extraState; EndCommand runs
    /// even if a step throws.
    /// </summary>
    private void UpdateControls(bool A_0, bool A_1)
    {
      BeginCommand();
      try
      {
        validationPanelCriteria.EnableInputFields();
        validationPanelInputMessage.EnableInputFields();
        validationPanelErrorAlert.EnableInputFields();
        ControlUtility.SetVisibleEnabled(buttonApply, true, A_0 || !GetRangeAddress().ValidationDefined);
        ControlUtility.SetVisibleEnabled(buttonClear, true, GetRangeAddress().HasValidation);
        if (A_1)
          UpdateValidationFromPopulateUI(extraState);
      }
      finally
      {
        EndCommand();
      }
    }

    private void AddToPanel(Control A_0)
    {
      A_0.BackColor = SystemColors.Window;
      Controls.Add(A_0);
      A_0.BringToFront();
    }

    private void UpdatePanelVisibility()
    {
      // Tab indexes 0, 1 and 2 follow the page order Criteria, Input Message, Error Alert.
      int selectedIndex = tabControlMain.SelectedIndex;
      ControlUtility.SetVisibleEnabled(validationPanelCriteria, selectedIndex == 0, true);
      ControlUtility.SetVisibleEnabled(validationPanelInputMessage, selectedIndex == 1, true);
      ControlUtility.SetVisibleEnabled(validationPanelErrorAlert, selectedIndex == 2, true);
    }

    private void OnTabSelectedIndexChanged(object A_0, EventArgs A_1)
    {
      UpdatePanelVisibility();
    }

    private void OnTabPageLayout(object A_0, LayoutEventArgs A_1)
    {
      if (A_0 == tabPageCriteria)
        AddTabPage(tabPageCriteria, validationPanelCriteria);
      else if (A_0 == tabPageInputMessage)
        AddTabPage(tabPageInputMessage, validationPanelInputMessage);
      else if (A_0 == tabPageErrorAlert)
        AddTabPage(tabPageErrorAlert, validationPanelErrorAlert);
    }

    private void AddTabPage(TabPage A_0, Control A_1)
    {
      // Page coordinates are relative to the tab control, so its offset is added; with the tab
      // control at (11, 11) and a page at (4, 22), the child panel goes to (15, 33) at 450 by 397.
      if (A_1 != null)
        ControlUtility.SetBounds(A_1, this.tabControlMain.Left + A_0.Left, this.tabControlMain.Top + A_0.Top, A_0.Width, A_0.Height);
    }

    private void OnButtonClick(object A_0, EventArgs A_1)
    {
      // Button states are captured before RefreshValue, which may change them, so a failed command
      // can restore them.
      bool applyEnabled = buttonApply.Enabled;
      bool flag = buttonClear.Enabled;
      haveApplied = true;
      RefreshValue(A_0);
      if (!haveApplied)
      {
        ControlUtility.SetVisibleEnabled(buttonClear, true, flag);
        ControlUtility.SetVisibleEnabled(buttonApply, true, applyEnabled);
      }
    }

    #endregion

    internal override ControlPanelState SaveState()
    {
      ControlPanelState controlPanelState = new ControlPanelState();
      controlPanelState.SetSelectedIndex(tabControlMain.SelectedIndex);
      // Properties are only saved when Apply is enabled, meaning the panels may hold edits that
      // were not yet applied.
      if (buttonApply.Enabled)
      {
        InputMessageSettings validationExtraState = new InputMessageSettings();
        UpdateValidationFromPopulateUI(validationExtraState);
        controlPanelState.SetValidationProperties(validationExtraState);
      }
      return controlPanelState;
    }

    internal override void RestoreState(ControlPanelState A_0)
    {
      InputMessageSettings extraState = A_0.ValidationProperties();
      // A null or unchanged saved state leaves the panels alone; otherwise the refreshing flag
      // keeps OnRefreshRequested from reacting while the panels are filled.
      if (extraState != null && !extraState.Equals(this.extraState))
      {
        SetRefreshing(true);
        try
        {
          PopulateUIFromValidation(this.extraState = extraState);
          UpdateControls(true, false);
        }
        finally
        {
          SetRefreshing(false);
        }
      }
      // The tab is restored after the settings so the matching child panel becomes visible.
      if (tabControlMain.SelectedIndex != A_0.SelectedIndex())
        tabControlMain.SelectedIndex = A_0.SelectedIndex();
    }

    #region Utilities

    private bool IsRangeSelected
    {
      get { return GetActiveValidator().HasSelectedRange(); }
    }

    private IRange GetRangeAddress()
    {
      return GetActiveValidator().GetSelectedRange();
    }

    #endregion

    internal override string StatusText
    {
      get { return "Use the Apply or Clear buttons to update validation"; }
    }

    internal override IButtonControl DefaultButton
    {
      get { return buttonApply; }
    }

    internal override SpreadsheetGear.Windows.Forms.LayoutPanelType PanelType
    {
      get { return SpreadsheetGear.Windows.Forms.LayoutPanelType.Validation; }
    }
}
