// Controls of this part that its files use but do not declare: the callers hand them to Controls.Add and to
// RadioButton parameters, so they are those WinForms controls.
internal partial class SelectionHost<T0> : System.Windows.Forms.Control { }

namespace SpreadsheetGear.Windows.Forms
{
	internal partial class RadioButtonEx : System.Windows.Forms.RadioButton { }
}

namespace SpreadsheetGear.Windows.Forms
{
	// The WinForms factory that Windows.Forms.Integration's FactoryImpl hands its WinForms work to.
	internal partial class FactoryImpl { }
}
