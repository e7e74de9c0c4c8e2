/*
 * Base user control for panels that edit values through a host reached as IPanelHost, often cast
 * to PanelHost. Refresh, value application and validation run through virtual hooks (OnRefresh,
 * ApplyValue, ValidateValue), each wrapped in a BeginCommand/EndCommand pair on the host, with
 * exceptions passed to the host's HandleException. Two flags stop the flows from re-entering each
 * other: RefreshPanel does nothing while validating, and RefreshValue does nothing while
 * refreshing. Control bindings made here route their validating and refresh events back into
 * OnValidatingEvent and OnRefreshEvent (range bindings use OnEditorEvent instead).
 */
using ControlHelper = SpreadsheetGear.ControlHelper;
using IValidator = SpreadsheetGear.Advanced.Cells.IValidator;
using SpreadsheetGear.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpreadsheetGear.Commands;

#nullable disable
internal partial class PanelBase : System.Windows.Forms.UserControl, IScaleProvider
{
	/// <summary>
	/// Set only by the internal constructor; after the parameterless constructor it stays null, so
	/// any call that reaches the host throws NullReferenceException.
	/// </summary>
	private IPanelHost context;
	/// <summary>
	/// Created on first use by GetErrorProvider and disposed in Dispose.
	/// </summary>
	private ErrorProvider errorProvider;
	/// <summary>
	/// True while RefreshPanel runs OnRefresh, making RefreshValue return without applying values
	/// from controls the refresh is filling.
	/// </summary>
	private bool refreshing;
	/// <summary>
	/// True while OnValidatingEvent runs; RefreshPanel returns early while it is set.
	/// </summary>
	private bool validating;
	private DpiScaler scaler;

	public PanelBase()
	{
	}

	internal PanelBase(IPanelHost host)
	{
		context = host;
	}

	internal IValidator GetActiveValidator()
	{
		return this.GetCommandManager().ActiveValidator;
	}

	internal SpreadsheetGear.Commands.CommandManager GetCommandManager()
	{
		return GetContext().GetCommandManager();
	}

	internal virtual IButtonControl GetAcceptButton()
	{
		return null;
	}

	internal ErrorProvider GetErrorProvider()
	{
		// Created lazily, with ContainerControl assigned between BeginInit and EndInit, so every
		// binding shares one provider.
		if (null == errorProvider) {
			errorProvider = new ErrorProvider();
			errorProvider.BeginInit();
			errorProvider.ContainerControl = this;
			errorProvider.EndInit();
		}
		return errorProvider;
	}

	internal bool IsRefreshing()
	{
		return refreshing;
	}

	internal void SetRefreshing(bool value)
	{
		refreshing = value;
	}

	internal virtual PanelKind GetPanelKind()
	{
		return PanelKind.Default;
	}

	internal PanelSettings GetSettings()
	{
		return GetContext().GetSettings();
	}

	internal virtual string GetDescription()
	{
		return null;
	}

	internal DocumentOptions GetDocumentOptions()
	{
		// This and UpdateEnabled, BeginCommand and EndCommand cast the host to PanelHost, so a
		// host of another IPanelHost type throws InvalidCastException here.
		return ((PanelHost)GetContext()).GetDocumentOptions();
	}

	internal IPanelHost GetContext()
	{
		return context;
	}

	internal bool IsValidating()
	{
		return validating;
	}

	internal virtual void OnEditorEvent(object sender, EditorEventArgs e)
	{
	}

	internal ControlBinding CreateBinding(Control control, bool option)
	{
		return this.CreateLinkedBinding(control, control, option);
	}

	internal ControlBinding CreateLinkedBinding(Control control, Control linkedControl, bool option)
	{
		return new ControlBinding(this.GetContext(), this.GetErrorProvider(), control, linkedControl, new CancelRequestHandler(this.OnValidatingEvent), new GenericEventHandler(this.OnRefreshEvent), option);
	}

	internal NumericValidator CreateRangeBinding(Control control, NumberKind kind, double minimum, double maximum)
	{
		return new NumericValidator(this.GetContext(), this.GetErrorProvider(), control, control, new SenderArgsHandler(this.OnEditorEvent), new GenericEventHandler(this.OnRefreshEvent), kind, minimum, maximum);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (errorProvider != null)) {
			errorProvider.Dispose();
		}
		base.Dispose(disposing);
	}

	internal virtual void OnDropDown(object sender, System.EventArgs e)
	{
		ControlHelper.SetListItemsIfChanged(sender as ComboBox, null);
	}

	internal virtual void UpdateEnabled()
	{
		this.Enabled = !((PanelHost)this.GetContext()).IsLocked();
	}

	internal bool ExecuteCommand(Command command)
	{
		// Only commands whose full type name contains this namespace text get UseIntegration set;
		// others run as given.
		if (command.GetType().FullName.Contains("SpreadsheetGear.Windows.Controls")) {
			command.UseIntegration = true;
		}
		return this.GetCommandManager().Execute(command);
	}

	internal void BeginCommand()
	{
		((PanelHost)this.GetContext()).BeginUpdate();
	}

	internal void SetMaxDropDownItems(ListControl control, int count)
	{
		if (control is ComboBox) {
			ComboBox combo_box = (ComboBox)control;
			combo_box.MaxDropDownItems = count;
			// The DropDown handler is added on each call.
			combo_box.DropDown += new System.EventHandler(OnDropDown);
		}
	}

	internal virtual void RefreshPanel()
	{
		if (this.IsValidating()) {
			return;
		}
		// The finally block clears the flag and calls EndCommand even when OnRefresh throws,
		// keeping begin and end paired.
		refreshing = true;
		this.BeginCommand();
		try {
			this.OnRefresh();
			this.UpdateEnabled();
		} catch (System.Exception e) {
			this.GetContext().HandleException(e);
		} finally {
			refreshing = false;
			EndCommand();
		}
	}

	internal virtual void OnRefresh()
	{
	}

	internal void PrintItem(SpreadsheetGear.IPrintable printable, bool showDialog, bool preview)
	{
		System.Collections.Generic.List <SpreadsheetGear.IPrintable> printables;
		// Capacity 1 because exactly one item is printed.
		printables = new System.Collections.Generic.List <SpreadsheetGear.IPrintable>(1);
		printables.Add(printable);
		this.ExecuteCommand(GetCommandManager().CreateCommandPrint(printables, showDialog, preview));
	}

	internal void EndCommand()
	{
		((PanelHost)this.GetContext()).EndUpdate();
	}

	internal void RefreshValue(object source)
	{
		// Skips applying values while a refresh is filling the controls.
		if (this.IsRefreshing()) {
			return;
		}
		this.BeginCommand();
		try {
			this.ApplyValue(source);
			this.UpdateEnabled();
		} catch (System.Exception e) {
			this.GetContext().HandleException(e);
		} finally {
			this.EndCommand();
		}
	}

	internal virtual void ApplyValue(object source)
	{
	}

	internal void OnRefreshEvent(object sender, System.EventArgs e)
	{
		this.RefreshValue(sender);
	}

	internal void OnValidatingEvent(object sender, System.ComponentModel.CancelEventArgs e)
	{
		validating = true;
		this.BeginCommand();
		try {
			// A false result from ValidateValue cancels the event; if it throws, Cancel is left as
			// it was and the exception goes to the host.
			e.Cancel = !this.ValidateValue(sender);
		} catch (System.Exception ex) {
			this.GetContext().HandleException(ex);
		} finally {
			validating = false;
			this.EndCommand();
		}
	}

	internal virtual bool ValidateValue(object source)
	{
		return true;
	}

	protected void SetMargin(Control control, Padding margin)
	{
		DpiScaler m = this.GetDpiScaler();
		// Each side is scaled on its own by the panel's DpiScaler, so unequal margins keep their
		// relative sizes.
		control.Margin = new Padding(m.Scale(margin.Left), m.Scale(margin.Top), m.Scale(margin.Right), m.Scale(margin.Bottom));
	}

	private DpiScaler GetDpiScaler()
	{
		// The ref field lets GetOrCreate store the scaler in `scaler` and hand back the same one
		// on later calls.
		return DpiScaler.GetOrCreate(this, ref scaler);
	}

	DpiScaler IScaleProvider.GetScaler()
	{
		return GetDpiScaler();
	}

	internal virtual PanelState GetState()
	{
		return null;
	}

	internal virtual void SetState(PanelState state)
	{
	}

	protected virtual void InitializeLayout()
	{
	}
}
