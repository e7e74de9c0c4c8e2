/*
 * Implements the designer-form members of WorkbookDesigner. The IFormDesignerBase members pass
 * straight through to the inherited Form methods. Each UiJob handler finishes its job by calling
 * SetResult with a value from SelectionManager or UIManager. The handlers keep no state of their
 * own: the job carries the request and receives the answer.
 */
using SpreadsheetGear;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Forms
{
	public partial class WorkbookDesigner : System.Windows.Forms.Form, IFormDesignerBase, IDesignerForm, IDesignerSurface, IFocusTarget
	{

		/// <summary>
		/// Closes the designer.
		/// </summary>
		void IFormDesignerBase.Close()
		{
			// Because this member is an explicit interface implementation, this.Close() binds to
			// the public Form.Close rather than to itself, so it does not recurse; the same holds
			// for SetBounds and Show below.
			this.Close();
		}
		/// <summary>
		/// Sets the designer's bounds.
		/// </summary>
		/// <param name="x">X/Left coordinate.</param>
		/// <param name="y">Y/Top coordinate.</param>
		/// <param name="width">Designer width.</param>
		/// <param name="height">Designer height.</param>
		void IFormDesignerBase.SetBounds(int x, int y, int width, int height)
		{
			this.SetBounds(x, y, width, height);
		}
		/// <summary>
		/// Shows the designer.
		/// </summary>
		void IFormDesignerBase.Show()
		{
			this.Show();
		}

		void ApplySelectionDefault(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetCenterButton(uiJob));
		}

		void ApplySelectionAlternate(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormulaAutoCorrectButton(uiJob));
		}

		void ApplySelectionForThis(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetContext(uiJob, this));
		}

		void ApplySelectionForActiveCell(UiJob uiJob)
		{
			// Reads the selection of ActiveWorkbookView at the moment the job runs, so the result
			// follows whichever cell is active then.
			IRange range = ActiveWorkbookView.GetSelection().GetRange(RangeSelectionKind.ActiveCell);
			uiJob.SetResult(SelectionManager.GetWorksheetTab(uiJob, range));
		}

		void ApplySelectionForSheet(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetRangeHeader(uiJob));
		}

		void ApplySelectionForRange(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetRangeHeaderColumn(uiJob));
		}

		void AddButtonControl(UiJob uiJob)
		{
			// The Add*Control handlers differ only in the FormControlType passed to
			// GetFormControl, for example Button here and CheckBox in the next handler.
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.Button));
		}

		void AddCheckBoxControl(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.CheckBox)); 
		}

		void AddOptionControl(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.OptionButton));
		}

		void AddListBoxControl(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.ListBox));
		}

		void AddComboBoxControl(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.DropDown));
		}

		void AddScrollBarControl(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.ScrollBar));
		}

		void AddSpinnerControl(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.Spinner));
		}

		void AddLabelControl(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.Label));
		}

		void AddGroupBoxControl(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetFormControl(uiJob, FormControlType.GroupBox));
		}

		void ApplySelectionForShapes(UiJob uiJob)
		{
			uiJob.SetResult(SelectionManager.GetTopBorder(uiJob));
		}

		void RefreshWorkbookView(UiJob uiJob)
		{
			// RefreshWorkbookViewOnce below makes the identical call with the same false argument,
			// so for a given job and view both handlers set the same result.
			uiJob.SetResult(this.UIManager.GetScreenRectDIPs(uiJob, this.ActiveWorkbookView, false));
		}

		void RefreshWorkbookViewOnce(UiJob uiJob)
		{
			uiJob.SetResult(this.UIManager.GetScreenRectDIPs(uiJob, this.ActiveWorkbookView, false)); 
		}
	}
}
