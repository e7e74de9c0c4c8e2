/*
 * Previews a workbook print document. The constructor renders the document into an XPS package
 * registered under packageUri, shows its fixed document sequence in dv1 with the document's print
 * ticket, and gives dv1 the print document. A PrintFinal event from dv1 is re-raised as
 * PrintButtonClicked. Closing removes the package from PackageStore.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO.Packaging;

namespace SpreadsheetGear.Windows.Controls
{
	partial class PrintPreviewDialog
	{
		Uri packageUri = new Uri("pack://previewtemp.xps");

		public PrintPreviewDialog()
		{
			InitializeComponent();
			this.dv1.PrintFinal += printButton_Click;
		}

	    public PrintPreviewDialog(SpreadsheetGear.Windows.Printing.WorkbookPrintDocument doc)
			: this()
		{
			try
			{
				this.dv1.PrintDocument = doc;
				var factory = new  Xps.WorkbookXpsDocument(doc);
				var fixedDoc = factory.CreateXpsDocument(packageUri).GetFixedDocumentSequence();
				fixedDoc.PrintTicket = doc.PrintTicket;
				this.dv1.Document = fixedDoc;
			}
			catch(Exception)
			{
				throw;
			}
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			try
			{
				// Any failure to remove the package is ignored, so the window still closes.
				PackageStore.RemovePackage(this.packageUri);
			}
			catch(Exception)
			{
			}
		}

		void printButton_Click(object sender, EventArgs e)
		{
			if (PrintButtonClicked != null)
				PrintButtonClicked(this, new EventArgs());
		}

		public event EventHandler PrintButtonClicked;
	}
}
