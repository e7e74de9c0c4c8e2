using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace SpreadsheetGear.Windows.Controls
{
    /// <summary>
    /// WPF control command get print preview from workbook view.
    /// </summary>
    public class CommandPrint : SpreadsheetGear.Commands.CommandPrint
    {
        /// <summary>
        /// Implement loading print dalog.
        /// </summary>
        internal static Func<PrintDialog> PrintDialogFactoryMethodHandler = null;

        /// <overloads>
        /// Initializes a new instance of the CommandPrint class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the CommandPrint class.
        /// </summary>
        /// <param name="sheet">Specifies the worksheet to print.</param>
        /// <param name="printWhat">Which part or the worksheet to print.</param>
        /// <param name="printPreview">Specifies whether or not to initiate print preview of the sheet.</param>
        /// <param name="showPrintDialog">Specifies whether or not to initiate the print dialog.</param>
        public CommandPrint(
            ISheet sheet, SpreadsheetGear.Printing.PrintWhat printWhat, bool printPreview, bool showPrintDialog
            )
            : base(sheet, printWhat, printPreview, showPrintDialog)
        {
        }

        /// <summary>
        /// Initializes a new instance of the CommandPrint class to print multiple IPrintable
        /// </summary>
        /// <param name="printables">Collection of IPrintable.</param>
        /// <param name="printPreview">Specifies whether or not to initiate print preview of the sheet.</param>
        /// <param name="showPrintDialog">Specifies whether or not to initiate the print dialog.</param>
        public CommandPrint(
            ICollection<IPrintable> printables, bool printPreview, bool showPrintDialog
            )
            : base(printables, printPreview, showPrintDialog)
        {
        }

        /// <summary>
        /// Opens up a print or print preview dialog.
        /// </summary>
        protected override bool Execute()
        {
            // Preview and direct print are exclusive; the method always reports success, even when
            // the print dialog is cancelled.
            if (this.IsPrintPreview)
                this.ExecutePrintPreview();
            else
                this.ExecutePrint();
            return true;
        }

        private void ExecutePrintPreview()
        {
            // The dialog is never shown here; it only supplies the default queue and ticket used
            // to paginate the preview.
            PrintDialog printDialog = new PrintDialog();
            // Reading PrintQueue forces the dialog to resolve its default queue before PrintTicket
            // is read for the document.
            _ = printDialog.PrintQueue;
            var doc = Printables == null
                ? new Printing.WorkbookPrintDocument(Sheet, PrintWhat, printDialog.PrintTicket)
                : new Printing.WorkbookPrintDocument(Printables, printDialog.PrintTicket);
            var printPreview = new PrintPreviewDialog(doc);
            // Printing from the preview always asks for a dialog, whatever IsShowPrintDialog was
            // set to.
            printPreview.PrintButtonClicked += (s, e) => ExecutePrint(true);
            printPreview.ShowDialog();
        }

        /// <summary>
        /// showPrintDialog forces the dialog even when the command was created without one.
        /// </summary>
        private void ExecutePrint(bool showPrintDialog = false)
        {
            bool okay = true;
            PrintDialog printDialog = null;
            if (this.IsShowPrintDialog || showPrintDialog)
            {
                // The workbook set lock is fully released while a modal dialog runs, so other code
                // can reach the workbooks meanwhile; the finally block restores the same depth
                // even if the dialog throws.
                int unwindCount = this.WorkbookSet.UnwindLock();
                try
                {
                    var ownerElementHost = ((object)this.WorkbookView as WorkbookView)?.OwnerElementHost;
                    // In a hosted or integration setting the factory supplies the dialog; a null
                    // result cancels the print, and no ShowDialog is called on what it returns.
                    if ((ownerElementHost != null || UseIntegration) && PrintDialogFactoryMethodHandler != null)
                    {
                        printDialog = PrintDialogFactoryMethodHandler();
                        okay = printDialog != null;
                    }
                    else
                    {
                        printDialog = new PrintDialog();
                        // A null dialog result, as when it is closed, counts as a cancel.
                        okay = printDialog.ShowDialog() ?? false;
                    }
                }
                finally
                {
                    this.WorkbookSet.RewindLock(unwindCount);
                }
            }
            if (okay)
            {
                // With no dialog the document prints with its own default queue and ticket.
                if (printDialog == null)
                {
                    var doc = (Printables != null) ? new Printing.WorkbookPrintDocument(Printables) : new Printing.WorkbookPrintDocument(Sheet, PrintWhat);
                    doc.Print();
                }
                else
                {
                    // The ticket from the dialog is passed both to pagination and to Print so
                    // layout matches the chosen printer settings.
                    var doc = (Printables != null) ? new Printing.WorkbookPrintDocument(Printables, printDialog.PrintTicket) : new Printing.WorkbookPrintDocument(Sheet, PrintWhat, printDialog.PrintTicket);
                    doc.Print(printDialog.PrintQueue, printDialog.PrintTicket);
                }
            }
        }
    }
}
