/*
 * Turns the workbook's precision-as-displayed setting on or off. Turning it on from off first asks
 * the user to confirm.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;
using System;
using System.Threading.Tasks;

partial class Command
{
  internal class PrecisionAsDisplayed : Command
  {
    private bool precisionAsDisplayed;

    internal PrecisionAsDisplayed( IWorkbook workbook, bool precisionAsDisplayed ) :
      base( workbook )
    {
      this.precisionAsDisplayed = precisionAsDisplayed;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Precision As Displayed";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.Ignore;

    //----------------------------------------------------------------------
    
    internal async override Task<bool> DoWorkAsync( UIJob uiJob, bool redo )
    {
      // NOTE: We do not Cancel the command on error cases.

      if (this.precisionAsDisplayed && !Workbook.PrecisionAsDisplayed) // Were turning it on
      {
        // The prompt appears only when the setting goes from off to on. Turning it off, or asking
        // for on when it is already on, skips it.
        const string description = "Precision as displayed will cause data to permanently lose accuracy.";
        // Any answer other than OK returns false before the workbook is touched, so the setting
        // keeps its previous value.
        if (await ShowConfirmationWithEventAsync(uiJob, description, ConfirmationButtons.OK) != ConfirmationResult.OK)
          return false;
      }

      // The assignment runs through WorkbookSet.InvokeAsync, awaited with the UI job, rather than
      // being set directly on this async path.
      await WorkbookSet.InvokeAsync( uiJob, () => Workbook.PrecisionAsDisplayed = this.precisionAsDisplayed);

      return true;
    }
  }
}
