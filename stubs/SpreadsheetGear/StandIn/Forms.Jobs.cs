// Stand-in for the spreadsheet library (not served), written by hand from the WinForms part's calls: a UI job is the
// job the library's components (ᡐ) are handed, and it names the view it observes while a view event runs.

/// <summary>The job a view event runs in, seen from the event: it gives the view the job observes.</summary>
public interface ViewUiJob
{
	IWorkbookViewCore GetWorkbookView();
}

/// <summary>A workbook view as a view event hands it on.</summary>
public interface IWorkbookViewCore
{
}

/// <summary>The view a UI job observes; an event restores it afterwards unless it is disposed by then.</summary>
public interface WorkbookViewHost
{
	bool IsViewDisposed();
}

partial class UiJob : global::ᡐ, global::ViewUiJob
{
	public IWorkbookViewCore GetWorkbookView() => ObservedWorkbookView as IWorkbookViewCore;
}

namespace SpreadsheetGear
{
	/// <summary>How a workbook set calculates.</summary>
	public enum Calculation { Automatic, Manual, SemiAutomatic }

	/// <summary>Formats a number for a workbook file's cells; the shared invariant one writes the culture-free text.</summary>
	public class Formatter
	{
		public static Formatter InvariantSharedFormatter { get; } = new Formatter();
		private string text;

		public void Format(double value, ExcelFile file) => text = value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);

		public override string ToString() => text;
	}

	partial class WorkbookView : global::WorkbookViewHost, global::IWorkbookViewCore, global::廣
	{
		public bool IsViewDisposed() => default;
	}
}

namespace RENNOTIA.Windows.Forms
{
	/// <summary>The style flags of a font key, as the integration part's font metrics provider tests them.</summary>
	[global::System.Flags]
	public enum FontStyles { Regular = 0, Bold = 1, Italic = 2 }
}
