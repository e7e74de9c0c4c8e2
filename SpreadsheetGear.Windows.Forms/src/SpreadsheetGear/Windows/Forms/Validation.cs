/*
 * Wraps a TextBox or NumericUpDown so its input is checked on Enter, on each change or when focus
 * leaves, and reports failures either through an ErrorProvider icon or, when no provider was
 * given, through the workbook set's message followed by refocusing the control. CloseRequest
 * subscribes to the control's events in its constructor and routes them to virtual handlers, while
 * ValidateInput runs the subclass's ValidateBase and records the outcome. ControlBinding asks a
 * caller's cancel-style delegate whether the value is acceptable. NumericValidator2 lets a
 * caller's delegate adjust the number kind and bounds through EditorEventArgs before parsing and
 * range-checking, and NumericValidator adds Enter, spin-button and tooltip behaviour on top,
 * calling its enter delegate only after a check passes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SGWF=SpreadsheetGear.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
	internal abstract partial class CloseRequest
	{
		private SGWF.SpreadsheetGear m_swf;
		private ErrorProvider m_ep;
		private Control m_control;
		private Control m_icon;
		/// <summary>
		/// Null means GetErrorMessage falls back to the subclass's DefaultValidationError.
		/// </summary>
		private string m_validationError;
		/// <summary>
		/// Outcome of the last ValidateInput call, read back through GetIsInvalid exactly as
		/// stored.
		/// </summary>
		private bool m_valid;
		private bool m_cancelOnError;
		private bool m_isRequired;
		/// <summary>
		/// While set, OnValidating skips checking entirely, so focus can leave without any message.
		/// </summary>
		private bool m_suspended;

		internal CloseRequest(SGWF.SpreadsheetGear swf, ErrorProvider ep, Control control, Control icon)
		{
			m_swf = swf;
			m_ep = ep;
			m_control = control;
			m_icon = icon;
			m_valid = false;
			m_cancelOnError = false;
			m_validationError = null;
			m_isRequired = false;
			m_suspended = false;
			// Each call subscribes every handler again, so calling AttachHandlers a second time
			// for the same control would make each event run its handler twice.
			this.AttachHandlers(control);
		}
		internal SGWF.SpreadsheetGear GetWorkbookSet()
		{
			return m_swf;
		}
		internal Control GetTargetControl()
		{
			return m_control;
		}
		internal Control GetErrorIconControl()
		{
			return m_icon;
		}
		internal void SetErrorIconControl(Control icon)
		{
			m_icon = icon;
		}
		internal string GetErrorMessage()
		{
			// Passing null to SetCustomErrorMessage restores the default text from the subclass.
			return m_validationError != null ? m_validationError : this.DefaultValidationError;
		}
		internal void SetCustomErrorMessage(string message)
		{
			m_validationError = message;
		}
		internal bool GetCancelOnError()
		{
			return m_cancelOnError;
		}
		internal void SetCancelOnError(bool value)
		{
			m_cancelOnError = value;
		}
		internal bool HasErrorProvider()
		{
			return m_ep != null;
		}
		internal bool IsTextBox()
		{
			return this.GetTargetControl() is TextBox;
		}
		internal bool IsNumericUpDown()
		{
			return this.GetTargetControl() is NumericUpDown;
		}
		internal bool GetIsRequired()
		{
			return m_isRequired;
		}
		internal void SetIsRequired(bool value)
		{
			m_isRequired = value;
		}
		internal bool IsSuspended()
		{
			return m_suspended;
		}
		internal void SetSuspended(bool value)
		{
			m_suspended = value;
		}
		internal bool IsEmpty()
		{
			// Whitespace-only text such as three spaces counts as empty.
			return this.GetTargetControl().Text.Trim().Length == 0;
		}
		internal void SetErrorIconAlignment(ErrorIconAlignment alignment)
		{
			// Without an ErrorProvider the alignment request has no effect.
			if (this.HasErrorProvider())
				m_ep.SetIconAlignment(this.GetErrorIconControl(), alignment);
		}
		internal bool GetIsInvalid() { return m_valid; }
		internal TextBox GetAsTextBox() { return this.GetTargetControl() as TextBox; }
		internal NumericUpDown GetAsNumericUpDown() { return this.GetTargetControl() as NumericUpDown; }
		internal string GetText() { return this.GetTargetControl().Text; }
		/// <summary>
		/// Assigning only when the text differs avoids raising TextChanged, which in a
		/// ControlBinding without commit-on-Enter would validate again and may call the enter
		/// delegate.
		/// </summary>
		internal void SetText(string value) { if (!string.Equals(this.GetTargetControl().Text, value)) this.GetTargetControl().Text = value; }
		protected abstract string DefaultValidationError { get; }
		protected abstract bool ValidateBase();
		internal void AttachHandlers(Control control)
		{
			control.KeyDown += new System.Windows.Forms.KeyEventHandler(control_KeyDown);
			control.GotFocus += new EventHandler(control_GotFocus);
			control.LostFocus += new EventHandler(control_LostFocus);
			control.Validating += new CancelEventHandler(OnValidating);
			// TextChanged is hooked only for a TextBox and ValueChanged only for a NumericUpDown,
			// so each matching override runs only for its control kind.
			if (control is TextBox)
				((TextBox)control).TextChanged += new EventHandler(control_TextChanged);
			if (control is NumericUpDown)
				((NumericUpDown)control).ValueChanged += new EventHandler(control_ValueChanged);
		}

		internal void SelectText()
		{
			// GotFocus calls this, so focusing the control highlights its whole contents and the
			// next typing replaces them; the other branch selects from index 0 over the full text
			// length.
			if (this.IsTextBox())
				this.GetAsTextBox().SelectAll();
			else
				this.GetAsNumericUpDown().Select(0, this.GetAsNumericUpDown().Text.Length);
		}

		internal void ClearError()
		{
			if (this.HasErrorProvider())
				m_ep.SetError(this.GetErrorIconControl(), "");
		}
		internal void ShowError()
		{
			if (this.HasErrorProvider())
				m_ep.SetError(this.GetErrorIconControl(), this.GetErrorMessage());
		}
		/// <summary>
		/// Stores the outcome and returns it so event handlers can decide whether to commit. With
		/// an ErrorProvider the icon is cleared on success and shows GetErrorMessage on failure;
		/// without one, a failure is reported through the workbook set's message and focus is put
		/// back on the control.
		/// </summary>
		internal bool ValidateInput()
		{
			if (this.IsEmpty() && this.GetIsRequired())
				m_valid = true;
			else
				m_valid = this.ValidateBase();
			if (this.HasErrorProvider())
			{
				if (this.GetIsInvalid())
					this.ClearError();
				else
					this.ShowError();
			}
			else if (!m_valid)
			{
				this.GetWorkbookSet().ShowHelpfulMessage(this.GetErrorMessage());
				this.GetTargetControl().Focus();
			}
			return m_valid;
		}
		internal virtual void control_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) { }
		internal virtual void control_GotFocus(object sender, System.EventArgs e) { this.SelectText(); }
		internal virtual void control_LostFocus(object sender, System.EventArgs e) { }
		/// <summary>
		/// Focus is kept on the control only when the check fails and CancelOnError is set; by
		/// default the user can leave an invalid field after it has been reported.
		/// </summary>
		internal virtual void OnValidating(object sender, CancelEventArgs e) { if (!this.IsSuspended() && !this.ValidateInput() && this.GetCancelOnError()) e.Cancel = true; }
		internal virtual void control_TextChanged(object sender, EventArgs e) { }
		internal virtual void control_ValueChanged(object sender, EventArgs e) { }
    }

	internal partial class ControlBinding : CloseRequest
	{
		private CancelRequestHandler m_onValidate;
		private GenericEventHandler m_onEnter;
		/// <summary>
		/// When true, values are applied only on Enter; when false, every text change that passes
		/// the check is applied at once.
		/// </summary>
		private bool m_commitOnEnter;

		internal ControlBinding(SGWF.SpreadsheetGear swf, ErrorProvider ep, Control control, Control icon, CancelRequestHandler onValidate, GenericEventHandler onEnter, bool commitOnEnter)
			: base(swf, ep, control, icon)
		{
			m_onValidate += onValidate;
			m_onEnter += onEnter;
			m_commitOnEnter = commitOnEnter;
		}

		internal bool GetCommitOnEnter() { return m_commitOnEnter; }
		internal void SetCommitOnEnter(bool value) { m_commitOnEnter = value; }

		protected override string DefaultValidationError { get { return "You have entered an invalid value."; } }

		/// <summary>
		/// The target control is passed as sender, and the value counts as valid unless the
		/// caller's handler set Cancel.
		/// </summary>
		protected override bool ValidateBase()
		{
			CancelEventArgs e = new CancelEventArgs();
			m_onValidate(this.GetTargetControl(), e);
			return !e.Cancel;
		}

		internal override void control_TextChanged(object sender, EventArgs e)
		{
			base.control_TextChanged(sender, e);
			// In live mode each edit is validated, and the enter delegate runs only for input that
			// passes.
			if (!this.GetCommitOnEnter() && this.ValidateInput())
				m_onEnter(sender, System.EventArgs.Empty);
		}

		internal override void control_KeyDown(object sender, KeyEventArgs e)
		{
			base.control_KeyDown(sender, e);
			if (this.GetCommitOnEnter() && e.KeyCode == Keys.Enter)
			{
				// Marking the key handled and suppressing it keeps the Enter press from reaching
				// the control.
				e.Handled = e.SuppressKeyPress = true;
				if (this.ValidateInput())
					m_onEnter(sender, System.EventArgs.Empty);
				// Text is reselected whether or not the value was accepted, so the user can retype
				// straight away.
				this.SelectText();
			}
		}

		internal override void control_GotFocus(object sender, System.EventArgs e)
		{
			base.control_GotFocus(sender, e);
			// The hint appears only in commit-on-Enter mode and is reset to
			// SelectionTooltip.Default on LostFocus.
			if (this.GetCommitOnEnter())
				Services.SetSelectionTooltip(this.GetWorkbookSet(), this.GetTargetControl(), new SelectionTooltip("Use the Enter key to apply the value", SelectionTooltipIcon.None));
		}

		internal override void control_LostFocus(object sender, System.EventArgs e)
		{
			base.control_LostFocus(sender, e);
			if (this.GetCommitOnEnter())
				Services.SetSelectionTooltip(this.GetWorkbookSet(), this.GetTargetControl(), SelectionTooltip.Default);
		}
	}

	internal partial class NumericValidator : NumericValidator2
	{
		private GenericEventHandler m_onEnter;

		internal NumericValidator(SGWF.SpreadsheetGear swf, ErrorProvider ep, Control control, Control icon, SenderArgsHandler onValidate, GenericEventHandler onEnter, NumberType type, double min, double max)
			: base(swf, ep, control, icon, onValidate, type, min, max)
		{
			m_onEnter += onEnter;
		}

		/// <summary>
		/// Enter always commits here, but only for a TextBox target; a NumericUpDown commits
		/// through control_ValueChanged instead.
		/// </summary>
		internal override void control_KeyDown(object sender, KeyEventArgs e)
		{
			base.control_KeyDown(sender, e);

			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = e.SuppressKeyPress = true;
				if (this.IsTextBox() && this.ValidateInput())
					m_onEnter(sender, System.EventArgs.Empty);
				this.SelectText();
			}
		}

		/// <summary>
		/// Raised only for NumericUpDown targets, so each spin-button step or typed value change is
		/// validated and, when it passes, committed at once.
		/// </summary>
		internal override void control_ValueChanged(object sender, EventArgs e)
		{
			if (this.ValidateInput())
				m_onEnter(sender, System.EventArgs.Empty);
			this.SelectText();
		}

		internal override void control_GotFocus(object sender, System.EventArgs e)
		{
			base.control_GotFocus(sender, e);
			string text = this.IsTextBox() ? "Use the Enter key to apply the value" : "Use the spin buttons or Enter key to apply the value";
			Services.SetSelectionTooltip(this.GetWorkbookSet(), this.GetTargetControl(), new SelectionTooltip(text, SelectionTooltipIcon.None));
		}

		internal override void control_LostFocus(object sender, System.EventArgs e)
		{
			base.control_LostFocus(sender, e);
			Services.SetSelectionTooltip(this.GetWorkbookSet(), this.GetTargetControl(), SelectionTooltip.Default);
		}
	}

	internal partial class NumericValidator2 : CloseRequest
	{
		/// <summary>
		/// Caller's hook that may rewrite the number kind and bounds before each check through
		/// EditorEventArgs.
		/// </summary>
		private SenderArgsHandler m_onValidate;
		private NumberType m_numberType;
		private double m_min;
		private double m_max;
		/// <summary>
		/// Last parsed value; when parsing throws it keeps the value from the previous successful
		/// parse.
		/// </summary>
		private double m_validatedValue;

		internal NumericValidator2(SGWF.SpreadsheetGear swf, ErrorProvider ep, Control control, Control icon, SenderArgsHandler onValidate, NumberType type, double min, double max)
			: base(swf, ep, control, icon)
		{
			m_onValidate += onValidate;
			m_numberType = type;
			m_min = min;
			m_max = max;
		}

		/// <summary>
		/// Double kinds have no upper limit and UInt32 is capped at int.MaxValue (2147483647), in
		/// line with the int.Parse used for it in ValidateBase; other kinds such as Int32 use
		/// m_max.
		/// </summary>
		internal double GetMaximum()
		{
			switch (m_numberType)
			{
				case NumberType.Double:
				case NumberType.DoubleGreaterThan:
				case NumberType.DoubleGreaterThanZero:
				case NumberType.DoubleNonNegative:
					return double.MaxValue;
				case NumberType.UInt32:
					return int.MaxValue;
				default:
					return m_max;
			}
		}

		/// <summary>
		/// DoubleGreaterThan and other unlisted kinds such as Int32 use the stored m_min.
		/// </summary>
		internal double GetMinimum()
		{
			switch (m_numberType)
			{
				case NumberType.Double:
					return double.MinValue;
				case NumberType.DoubleGreaterThanZero:
				case NumberType.DoubleNonNegative:
				case NumberType.UInt32:
					return 0;
				default:
					return m_min;
			}
		}

		internal double GetParsedValue() { return m_validatedValue; }
		internal int GetParsedValueAsInt() { return (int)m_validatedValue; }

		protected override string DefaultValidationError
		{
			get
			{
				switch (m_numberType)
				{
					case NumberType.Double:
						return "The value is not a valid number.";
					case NumberType.DoubleGreaterThan:
						return "The value must be greater than " + this.GetMinimum().ToString() + ".";
					case NumberType.DoubleGreaterThanZero:
						return "The value must be greater than zero.";
					case NumberType.DoubleNonNegative:
					case NumberType.UInt32:
						return "The value must be greater than or equal to zero.";
					default:
						// For example, min 1 and max 10 produce "The value must be between 1 and
						// 10."
						return "The value must be between " + this.GetMinimum().ToString() + " and " + this.GetMaximum().ToString() + ".";
				}
			}
		}

		/// <summary>
		/// The delegate gets a fresh EditorEventArgs seeded with the current kind and bounds, and
		/// whatever it leaves there is written back to the fields, so later bounds and messages use
		/// the adjusted values. Trimmed TextBox text is parsed with int.Parse for Int32 and UInt32,
		/// so "2.5" fails there, and with double.Parse otherwise; a NumericUpDown's decimal Value
		/// is converted to double. Any exception, from parsing or from the delegate, yields false.
		/// </summary>
		protected override bool ValidateBase()
		{
			try
			{
				EditorEventArgs e = new EditorEventArgs(m_numberType, m_min, m_max);
				m_onValidate(this.GetTargetControl(), e);
				m_numberType = e.GetRangeKind(); m_min = e.GetMinimum(); m_max = e.GetMaximum();

				if (this.IsTextBox())
				{
					string s = this.GetTargetControl().Text.Trim();
					switch (m_numberType)
					{
						case NumberType.Int32:
						case NumberType.UInt32:
							m_validatedValue = int.Parse(s); break;
						default:
							m_validatedValue = double.Parse(s); break;
					}
				}
				else
					m_validatedValue = (double)this.GetAsNumericUpDown().Value;

				// For Int32 with min 1 and max 10, "0" parses but fails the range test, while "10"
				// passes because both bounds are inclusive.
				switch (m_numberType)
				{
					case NumberType.Double:
						return true;
					case NumberType.DoubleGreaterThanZero:
						return m_validatedValue > 0.0;
					case NumberType.DoubleNonNegative:
					case NumberType.UInt32:
						return m_validatedValue >= 0;
					default:
						return m_validatedValue >= this.GetMinimum() && m_validatedValue <= this.GetMaximum();
				}
			}
			catch
			{
				return false;
			}
		}

	}
	internal partial class EditorEventArgs : System.EventArgs
	{
		private double m_min;
		private double m_max;
		NumberType m_type;

		/// <summary>
		/// Carries kind and bounds to the validation delegate, which may overwrite them with the
		/// setters; NumericValidator2 reads them back after the call.
		/// </summary>
		internal EditorEventArgs(NumberType type, double min, double max) { m_type = type; m_min = min; m_max = max; }
		internal NumberType GetRangeKind() { return m_type; }
		internal void SetRangeKind(NumberType value) { m_type = value; }
		internal double GetMaximum() { return m_max; }
		internal void SetMaximum(double value) { m_max = value; }
		internal double GetMinimum() { return m_min; }
		internal void SetMinimum(double value) { m_min = value; }
    }

}
