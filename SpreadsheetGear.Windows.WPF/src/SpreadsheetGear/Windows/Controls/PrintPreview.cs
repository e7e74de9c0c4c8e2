using System;
using System.Windows;
using System.Windows.Controls;

namespace SpreadsheetGear.Windows.Controls
{
    /// <summary>
    /// A class that hosts the WPF PrintPreview used to show a print preview in SpreadsheetGear for .NET.
    /// </summary>
    internal partial class PrintPreview : DocumentViewer
    {
        private event EventHandler printFinal;
        public event EventHandler PrintFinal { add { printFinal += value; } remove { printFinal -= value; } }
        private SpreadsheetGear.Windows.Printing.WorkbookPrintDocument document;

        //
        // Summary:
        //     Called before the DocumentViewerBase.Print() method is invoked.
        protected override void OnPrintCommand()
        {
            // Raises PrintFinal before the base print runs. The base Print() is not called here.
            if (this.printFinal != null) this.printFinal(this, new EventArgs());
        }

        //
        // Summary:
        //     When overridden in a derived class, is invoked whenever application code or
        //     internal processes (such as a rebuilding layout pass) call System.Windows.Controls.Control.ApplyTemplate().
        //     In simplest terms, this means the method is called just before a UI element
        //     displays in an application.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Hides the template's find toolbar host when the template has that part. Templates
            // without the part are left as they are.
            ContentControl contentControl = this.Template.FindName("PART_FindToolBarHost", this) as ContentControl;
            if (contentControl != null)
                contentControl.Visibility = Visibility.Collapsed;
        }

        public SpreadsheetGear.Windows.Printing.WorkbookPrintDocument PrintDocument { get { return this.document; } set { this.document = value; } }
    }
}
