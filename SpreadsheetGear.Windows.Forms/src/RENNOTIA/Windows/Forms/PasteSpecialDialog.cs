/*
 * Backs the Paste Special dialog. InitEx resets the choices to paste all, with no blank skipping,
 * no transposing and no arithmetic. ValidateStateEx enables or disables the option groups and both
 * action buttons together, from the active validator's Enabled flag. OK and Paste pass their
 * sender to the base Set. SetEx sends the chosen type, operation and both check boxes to
 * UIManager.MainManager.PasteSpecial.
 */
using System;
using System.Windows.Forms;
using SpreadsheetGear;

namespace RENNOTIA.Windows.Forms
{
	internal partial class PasteSpecialDialog : Dialog
	{
		internal PasteSpecialDialog(IWorkbookSet workbookSet) : base(workbookSet)
		{
			InitializeComponent();
			this.InitializeHighDpi();
		}

		internal override void InitEx()
		{
			radioButtonPasteAll.Checked = true;
			checkBoxSkipBlanks.Checked = false;
			checkBoxTranspose.Checked = false;
			// This relies on the int value of PasteOperation.None equalling the position of the
			// "None" item in the combo box, which is the position SelectedPasteOperation reads
			// back.
			comboBoxOperation.SelectedIndex = (int)PasteOperation.None;
		}

		internal override void SetEx(Object sender)
		{
			// Only the two action buttons start a paste; any other sender changes nothing here.
			if (sender == buttonOK || sender == buttonPaste)
			{
				UIManager.MainManager.PasteSpecial(this.SelectedPasteType, this.SelectedPasteOperation, checkBoxSkipBlanks.Checked, checkBoxTranspose.Checked);
			}
		}

		internal override void ValidateStateEx()
		{
			bool enabled = this.ActiveValidator.Enabled;

			lineLabelPasteType.Enabled = enabled;
			lineLabelOtherOptions.Enabled = enabled;

			tableLayoutPanelType.Enabled = enabled;
			tableLayoutPanelOptions.Enabled = enabled;
			tableLayoutPanelOperation.Enabled = enabled;

			buttonOK.Enabled = enabled;
			buttonPaste.Enabled = enabled;
		}

		PasteType SelectedPasteType
		{
			get
			{
				// The first checked radio button in this order wins; if none is checked, All is
				// returned.
				if (radioButtonPasteAll.Checked == true)
					return PasteType.All;
				if (radioButtonPasteAllExceptBorders.Checked == true)
					return PasteType.AllExceptBorders;
				if (radioButtonPasteColumnWidths.Checked == true)
					return PasteType.ColumnWidths;
				if (radioButtonPasteComments.Checked == true)
					return PasteType.Comments;
				if (radioButtonPasteFormats.Checked == true)
					return PasteType.Formats;
				if (radioButtonPasteFormulas.Checked == true)
					return PasteType.Formulas;
				if (radioButtonPasteFormulasNumberFormats.Checked == true)
					return PasteType.FormulasAndNumberFormats;
				if (radioButtonPasteValidation.Checked == true)
					return PasteType.Validation;
				if (radioButtonPasteValues.Checked == true)
					return PasteType.Values;
				if (radioButtonPasteValuesNumberFormats.Checked == true)
					return PasteType.ValuesAndNumberFormats;
				return PasteType.All;
			}
		}

		PasteOperation SelectedPasteOperation
		{
			get
			{
				// Maps by item position in the designer list: 1 is Add, 2 Subtract, 3 Multiply, 4
				// Divide. Both 0 and -1 (no selection) fall to None.
				switch (comboBoxOperation.SelectedIndex)
				{
					case 1:
						return PasteOperation.Add;
					case 2:
						return PasteOperation.Subtract;
					case 3:
						return PasteOperation.Multiply;
					case 4:
						return PasteOperation.Divide;
					default:
						return PasteOperation.None;
				}
			}
		}

		void OK_Click(Object sender, System.EventArgs e)
		{
			this.Set(sender, true);
		}

		/// <summary>
		/// Paste takes the same route as OK but passes false instead of true to Set.
		/// </summary>
		void Paste_Click(Object sender, System.EventArgs e)
		{
			this.Set(sender, false);
		}

		/// <summary>
		/// Close never calls Set, so closing pastes nothing.
		/// </summary>
		void Close_Click(Object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
