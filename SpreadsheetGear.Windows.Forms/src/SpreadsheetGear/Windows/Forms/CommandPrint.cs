using SpreadsheetGear.Drawing.Printing;
namespace SpreadsheetGear.Windows.Forms 
{
	using BaseCommandPrint = SpreadsheetGear.Commands.CommandPrint;
	using PrintDocument = System.Drawing.Printing.PrintDocument;
	using PrintableCollection = global::System.Collections.Generic.ICollection<global::SpreadsheetGear.IPrintable>;
	using WorkbookPrintDocument = global::SpreadsheetGear.Drawing.Printing.WorkbookPrintDocument;
	using PrintWhat = global::SpreadsheetGear.Printing.PrintWhat;

	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Prints a worksheet, workbook, or collection of <see cref="IPrintable"/> objects.
	/// </summary>
	public class CommandPrint : BaseCommandPrint 
	{
		/// <summary>
		/// Creates a new <see cref="CommandPrint"/> object that prints the specified <paramref name="sheet"/>'s specified <paramref name="printWhat"/>
		/// depending on <paramref name="printPreview"/> and <paramref name="showPrintDialog"/> parameters.
		/// </summary>
		/// <param name="sheet">The sheet to print.</param>
		/// <param name="printWhat">Controls which parts of the <paramref name="sheet"/> to print.</param>
		/// <param name="printPreview">Specifies whether or not to use a print preview dialog to print the sheet.</param>
		/// <param name="showPrintDialog">Specifies whether or not to show a print dialog when printing the sheet.</param>
		public CommandPrint(ISheet sheet, PrintWhat printWhat, bool printPreview, bool showPrintDialog) : base(sheet, printWhat, printPreview, showPrintDialog) 
		{
		}

		/// <summary>
		/// Creates a new <see cref="CommandPrint"/> object that prints the specified <paramref name="printables"/> collection
		/// depending on <paramref name="printPreview"/> and <paramref name="showPrintDialog"/> parameters.
		/// </summary>
		/// <param name="printables">The collection of <see cref="IPrintable"/> objects to print.</param>
		/// <param name="printPreview">Specifies whether or not to use a print preview dialog to print the sheet.</param>
		/// <param name="showPrintDialog">Specifies whether or not to show a print dialog when printing the sheet.</param>
		public CommandPrint(PrintableCollection printables, bool printPreview, bool showPrintDialog) : base(printables, printPreview, showPrintDialog) 
		{
		}
		
		/// <summary>
		/// Creates a new <see cref="T:System.Drawing.Printing.PrintDocument"/> that will be used to print the specified <paramref name="sheet"/> and <paramref name="printWhat"/>.
		/// </summary>
		/// <param name="sheet"/>
		/// <param name="printWhat"/>
		protected virtual System.Drawing.Printing.PrintDocument CreatePrintDocument(ISheet sheet, PrintWhat printWhat) 
		{
			return new WorkbookPrintDocument(sheet, printWhat);
		}
		
		/// <summary>
		/// Creates a new <see cref="T:System.Drawing.Printing.PrintDocument"/> that will be used to print the specified collection of <paramref name="printables"/>.
		/// </summary>
		/// <param name="printables"/>
		protected virtual System.Drawing.Printing.PrintDocument CreatePrintDocument(PrintableCollection printables) 
		{
			return new WorkbookPrintDocument(printables);
		}
		
		/// <summary>
		/// Executes this command.
		/// </summary>
		protected override bool Execute() 
		{
			// Printables takes priority; the sheet and PrintWhat are used only when no printable
			// collection was given.
			PrintDocument document
				= (this.Printables != null)
					? this.CreatePrintDocument(this.Printables)
					: this.CreatePrintDocument(this.Sheet, this.PrintWhat);
		
			// The document is disposed in every branch, after preview, after a cancelled dialog or
			// after printing.
			using (document) 
			{
				// Assumes the command's view is a Windows Forms WorkbookView; the preview and
				// dialog branches dereference it, while direct printing never does.
				WorkbookView workbookView = (object)this.WorkbookView as WorkbookView;
				// Preview wins over the print dialog when both flags are set; printing from the
				// preview is left to that dialog.
				if (this.IsPrintPreview)
				{
					using (PrintPreviewDialog dialog = new global::WorkbookPrintPreviewDialog(workbookView))
					{
						dialog.Document = document;
						dialog.ShowDialog(workbookView.OwnerWindow);
					}
				}
				else if (this.IsShowPrintDialog)
				{
					using (PrintDialog dialog = new PrintDialog())
					{
						dialog.Document = document;
						// IntPtr.Size above 4 means a 64-bit process, where the extended print
						// dialog is used.
						if (IntPtr.Size > 4)
							dialog.UseEXDialog = true;

						// Anything other than OK, such as Cancel, skips printing and the command
						// still returns true.
						if (dialog.ShowDialog(workbookView.OwnerWindow) == DialogResult.OK)
							document.Print();
					}
				}
				else
					document.Print();
			}

			return true;
		}
	}
}
