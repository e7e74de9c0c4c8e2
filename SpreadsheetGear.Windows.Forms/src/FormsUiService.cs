/*
 * Routes UI requests from core spreadsheet code to Windows Forms dialogs for either a workbook
 * view or a workbook designer. Exactly one of the two is set, depending on the constructor, and
 * HasWorkbookView picks which one supplies the dialog service, owner window, UI manager and lock.
 * Async methods show the dialog modally and then return a completed task. Errors are first offered
 * to the view's ShowError event, and the fallback message box appears only if no handler marks the
 * error handled.
 */
using TaskHelper = SpreadsheetGear.TaskHelper;
using UiContext = SpreadsheetGear.UiContext;
using MessageButtons = SpreadsheetGear.MessageButtons;
using SaveAsRequest = SpreadsheetGear.SaveAsRequest;
using WorkbookView = SpreadsheetGear.WorkbookView;
using SpreadsheetGear.Windows.Controls;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Forms;

internal class FormsUiService :
	IUiService
{
	/// <summary>
	/// Set by the first constructor; when null, every call goes to workbookDesigner instead.
	/// </summary>
	private WorkbookView workbookView;
	private WorkbookDesigner workbookDesigner;

	internal FormsUiService(WorkbookView workbookView)
	{
		this.workbookView = workbookView;
	}

	internal FormsUiService(WorkbookDesigner workbookDesigner)
	{
		this.workbookDesigner = workbookDesigner;
	}

	void IUiService.GetDefaultControlSize(FormControlType controlType, out double width, out double height)
	{
		// Declared outside the try so the finally block can dispose whichever temporary control
		// was created.
		Control control = null;
		try
		{
			StyleDefaults styles = ((UiContext)GetUiManager()).Styles;
			string fontName = styles.GetFontName();
			// The style font size is multiplied by 0.05 for every control except the button, which
			// uses the default font instead.
			float fontSize = styles.GetFontSize() * 0.05f;
			Size size = Size.Empty;
			DisplayScale scale = null;
			switch (controlType)
			{
			case FormControlType.Button:
				control = new FormButton();
				control.Text = "Button 100";
				fontName = styles.DefaultFontName;
				fontSize = (float)styles.DefaultFontSize;
				break;
			case FormControlType.CheckBox:
				control = new CheckBox();
				control.Text = "Check Box 100";
				break;
			case FormControlType.DropDown:
				control = new ComboBox();
				control.Font = new Font(fontName, fontSize);
				scale = DisplayScale.FromControl(control);
				size.Width = scale.GetDefaultWidth();
				size.Height = scale.GetDefaultHeight();
				break;
			case FormControlType.GroupBox:
				control = new GroupBox();
				scale = DisplayScale.FromControl(control);
				// Group boxes use a fixed square of 120 scaled pixels.
				size.Width = size.Height = scale.Scale(120);
				break;
			case FormControlType.Label:
				control = new Label();
				control.Text = "Label 100";
				break;
			case FormControlType.ListBox:
				control = new ListBox();
				control.Font = new Font(fontName, fontSize);
				size = control.PreferredSize;
				scale = DisplayScale.FromControl(control);
				// List boxes keep their preferred height but take the default width.
				size.Width = scale.GetDefaultWidth();
				break;
			case FormControlType.OptionButton:
				control = new RadioButton();
				control.Text = "Radio Button 100";
				break;
			case FormControlType.ScrollBar:
				control = new VScrollBar();
				control.Font = new Font(fontName, fontSize);
				size = control.PreferredSize;
				break;
			case FormControlType.Spinner:
				control = new NumericUpDown();
				control.Font = new Font(fontName, fontSize);
				size = control.PreferredSize;
				break;
			}
			// Types that did not make a scale take it from their control here.
			if (scale == null)
			{
				scale = DisplayScale.FromControl(control);
			}
			// Buttons, check boxes, labels and option buttons reach this branch. They are measured
			// with scaled padding of 5 and the chosen font.
			if (size.IsEmpty)
			{
				control.Padding = new Padding(scale.Scale(5));
				control.Font = new Font(fontName, fontSize);
				size = control.PreferredSize;
			}
			// Pixels are converted to points. For example, 75 pixels at 96 DPI gives 75 * 72 / 96
			// = 56.25 points.
			width = size.Width * 72d / scale.GetDpi();
			height = size.Height * 72d / scale.GetDpi();
		}
		finally
		{
			if (control != null)
			{
				control.Dispose();
			}
		}
	}

	Task<DialogOutcome> IUiService.ShowSaveAsAsync(UiJob job, SaveAsRequest request)
	{
		return CompletedTask.FromResult<DialogOutcome>(GetDialogService().ShowSaveAs(request));
	}

	void IUiService.ShowAbout(object owner)
	{
		if (owner == null)
		{
			// A null owner falls back to the window that hosts the view or designer.
			owner = GetOwnerWindow();
		}
		GetDialogService().ShowAbout(owner);
	}

	DialogOutcome IUiService.ShowMessage(string message, MessageButtons buttons)
	{
		return ShowMessageCore(message, buttons);
	}

	Task<DialogOutcome> IUiService.ShowMessageAsync(UiJob job, string message, MessageButtons buttons)
	{
		return CompletedTask.FromResult<DialogOutcome>(ShowMessageCore(message, buttons));
	}

	void IUiService.ShowError(string message)
	{
		ShowErrorCore(message);
	}

	Task IUiService.ShowErrorAsync(UiJob job, string message)
	{
		ShowErrorCore(message);
		return CompletedTask.Default;
	}

	DialogOutcome IUiService.ShowAlert(AlertRequest alert)
	{
		return FormsHelper.ShowAlert(alert);
	}

	Task<DialogOutcome> IUiService.ShowAlertAsync(AlertRequest alert)
	{
		return CompletedTask.FromResult<DialogOutcome>(FormsHelper.ShowAlert(alert));
	}

	Task<Tuple<DialogOutcome, string>> IUiService.ShowDialogWithResultAsync(UiJob job, object owner, DialogKind kind, string text, bool option)
	{
		if (owner == null)
		{
			owner = GetOwnerWindow();
		}
		string result;
		// The dialog runs modally; its outcome and text result are returned together as one tuple.
		return CompletedTask.FromResult<Tuple<DialogOutcome, string>>(
			new Tuple<DialogOutcome, string>(GetDialogService().ShowDialogWithResult(job, owner, kind, text, option, out result), result));
	}

	DesignerResult IUiService.ShowWorkbookDesigner(UiJob job, object workbook)
	{
		return ShowWorkbookDesignerCore(job, GetOwnerWindow(), workbook);
	}

	DesignerResult IUiService.ShowWorkbookDesigner(UiJob job, object owner, object workbook)
	{
		return ShowWorkbookDesignerCore(job, owner, workbook);
	}

	private bool HasWorkbookView()
	{
		return GetWorkbookView() != null;
	}

	/// <summary>
	/// Uses the view's integration when a view is present, otherwise the designer's.
	/// </summary>
	private DialogService GetDialogService()
	{
		if (HasWorkbookView())
		{
			return GetWorkbookView().Integration;
		}
		return GetWorkbookDesigner().Integration;
	}

	private object GetOwnerWindow()
	{
		if (HasWorkbookView())
		{
			return GetDialogService().GetOwnerWindow(GetWorkbookView());
		}
		return GetDialogService().GetOwnerWindow(GetWorkbookDesigner());
	}

	private UIManagerBase GetUiManager()
	{
		if (HasWorkbookView())
		{
			return GetWorkbookView().ActiveUIManagerInternal;
		}
		return GetWorkbookDesigner().UIManager;
	}

	private WorkbookDesigner GetWorkbookDesigner()
	{
		return workbookDesigner;
	}

	private WorkbookView GetWorkbookView()
	{
		return workbookView;
	}

	private void AcquireLock()
	{
		if (HasWorkbookView())
		{
			GetWorkbookView().GetLock();
			return;
		}
		GetWorkbookDesigner().GetLock();
	}

	private void ReleaseLock()
	{
		if (HasWorkbookView())
		{
			GetWorkbookView().ReleaseLock();
			return;
		}
		GetWorkbookDesigner().ReleaseLock();
	}

	private DialogOutcome ShowMessageCore(string message, MessageButtons buttons)
	{
		// The lock is held while the modal box is open and is released in finally even if showing
		// it throws.
		AcquireLock();
		try
		{
			string caption = "SpreadsheetGear";
			return FormsHelper.ShowMessageBox(message, caption, buttons);
		}
		finally
		{
			ReleaseLock();
		}
	}

	private void ShowErrorCore(string message)
	{
		ErrorContext context = new ErrorContext();
		context.owner = this;
		context.message = message;
		context.caption = "SpreadsheetGear";
		ShowErrorEventArgs args = null;
		// Only a workbook view raises the ShowError event; with a designer, the message box is
		// always shown.
		if (HasWorkbookView())
		{
			// The event is raised inside a UI job under the view's lock; handlers can replace the
			// caption and message.
			args = GetWorkbookView().WithUIJobAndLock<ShowErrorEventArgs>(UiJob.JobKind.Event, new Func<UiJob, ShowErrorEventArgs>(context.FireShowError));
			if (args != null)
			{
				context.caption = args.Caption;
				context.message = args.Message;
			}
		}
		// The message box is skipped only when a handler set Handled.
		if (args == null || !args.Handled)
		{
			FormsHelper.ShowErrorMessage(context.message, context.caption);
		}
	}

	private DesignerResult ShowWorkbookDesignerCore(UiJob job, object owner, object workbook)
	{
		((IUiJobControl)job).SetState(UiJob.JobState.Suspended);
		try
		{
			return GetDialogService().ShowWorkbookDesigner(job, (IWorkbookViewHost)GetWorkbookView(), owner, workbook, false, true, false);
		}
		finally
		{
			job.Resume(true);
		}
	}

	/// <summary>
	/// Carries the owner, caption and message into the delegate passed to WithUIJobAndLock.
	/// </summary>
	private sealed class ErrorContext
	{
		internal FormsUiService owner;
		internal string caption;
		internal string message;

		internal ShowErrorEventArgs FireShowError(UiJob job)
		{
			// Blocks on the async event through TaskHelper, so the caller gets the finished event
			// arguments.
			return TaskHelper.GetResult<ShowErrorEventArgs>(job, owner.GetWorkbookView().FireShowErrorAsync(job, caption, message));
		}
	}
}
