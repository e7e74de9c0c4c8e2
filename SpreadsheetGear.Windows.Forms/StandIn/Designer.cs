// Stand-in, written by hand from this part's files: the designer form names the library's command executor among its
// bases (its "ICommandExecutor Members" run commands through the command manager); no caller goes through it.
namespace SpreadsheetGear.Windows.Forms
{
	internal interface ICommandExecutor { }

	partial class WorkbookDesigner
	{
		/// <summary>Where the next designer window opens, relative to its owner; empty uses the saved location.</summary>
		private System.Drawing.Point RelativeStartLocation { get; set; }
	}
}

namespace RENNOTIA.Windows.Forms
{
	/// <summary>The dialogs' header label (text and a line to the right edge): this part's separator label.</summary>
	internal class LineLabel : global::SeparatorLabel { }
}

/// <summary>The print preview the print command opens for a workbook view: this part's preview dialog, placed by the
/// view when the view is a control.</summary>
internal class WorkbookPrintPreviewDialog : global::PrintPreviewDialog
{
	internal WorkbookPrintPreviewDialog(object workbookView) : base(workbookView as System.Windows.Forms.Control) { }
}
