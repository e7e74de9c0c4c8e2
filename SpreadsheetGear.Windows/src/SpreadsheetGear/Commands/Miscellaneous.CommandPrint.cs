/*
 * Holds the settings for a print request, either one sheet with a PrintWhat choice or a collection
 * of printables, and exposes them read-only. Each constructor fills only its own fields, so
 * Printables is null after the sheet constructor and PrintWhat keeps its default after the
 * collection constructor. UndoSupport reports Ignore, so printing neither joins nor clears the
 * undo stack.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 0162, 0219, 0429, 1634, 1635

namespace SpreadsheetGear.Commands 
{
    public abstract class CommandPrint : Command
    {
        private ICollection<IPrintable> _printables;
        private ISheet _sheet;
        private SpreadsheetGear.Printing.PrintWhat _printWhat;
        private bool _printPreview;
        private bool _showPrintDialog;


		public CommandPrint
            (
            ISheet sheet,
			SpreadsheetGear.Printing.PrintWhat printWhat,
            bool printPreview,
            bool showPrintDialog
            )
        {
            // Reads sheet.Workbook first, so a null sheet throws NullReferenceException before any
            // field is set.
            Init(sheet.Workbook);
            _sheet = sheet;
            _printWhat = printWhat;
            _printPreview = printPreview;
            _showPrintDialog = showPrintDialog;
        }

        public CommandPrint
            (
            ICollection<IPrintable> printables,
            bool printPreview,
            bool showPrintDialog
            )
        {
            // Only the first item decides _sheet, because every branch either breaks or throws, so
            // later items are never inspected. For example, a range on Sheet2 followed by a chart
            // gives that range's worksheet. An empty collection leaves _sheet null, and the Init
            // call below then throws NullReferenceException.
            foreach (IPrintable item in printables)
            {
                if (item is ISheet) { _sheet = (ISheet)item; break; }
                else if (item is IRange) { _sheet = ((IRange)item).Worksheet; break; }
                else if (item is SpreadsheetGear.Charts.IChart) { _sheet = ((SpreadsheetGear.Charts.IChart)item).Sheet; break; }
                else throw new InvalidOperationException("Invalid printable object.");
            }
            Init(_sheet.Workbook);
            _printables = printables;
            _printPreview = printPreview;
            _showPrintDialog = showPrintDialog;
        }

        public override string DisplayText
        {
            get
            {
                return "Print";
            }
        }

        public bool IsPrintPreview
        {
            get
            {
                return _printPreview;
            }
        }

        public bool IsShowPrintDialog
        {
            get
            {
                return _showPrintDialog;
            }
        }

        public override CommandUndoSupport UndoSupport
        {
            get
            {
                return CommandUndoSupport.Ignore;
            }
        }

        public ICollection<IPrintable> Printables
        {
            get
            {
                return _printables;
            }
        }

        public SpreadsheetGear.Printing.PrintWhat PrintWhat
        {
            get {return _printWhat;}
        }

        public ISheet Sheet
        {
            get
            {
                return _sheet;
            }
        }
    }
}
