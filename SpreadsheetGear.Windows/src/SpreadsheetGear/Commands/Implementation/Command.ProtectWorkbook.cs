/*
 * Protects or unprotects the workbook structure through password prompts. Protecting asks for an
 * optional password and then either calls Protect or sets the two flags directly. Unprotecting
 * first tries to clear the flag with no password. Only if that throws does it prompt, and the
 * prompt's callback tries each entered password.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;
using System;
using System.Threading.Tasks;

partial class Command
{
  internal class ProtectWorkbook : Command
  {
    /// <summary>
    /// Offered as the default in the protect prompt. The unprotect prompt uses null instead.
    /// </summary>
    private object oldPassword;
    private bool protectStructure;
    private bool protectWindows;

    internal ProtectWorkbook( IWorkbook workbook, object oldPassword, bool protectStructure, bool protectWindows) :
      base( workbook )
    {
      this.oldPassword = oldPassword;
      this.protectStructure = protectStructure;
      this.protectWindows = protectWindows;
    }

    //----------------------------------------------------------------------
    // Overrides
    //----------------------------------------------------------------------

    public override string DisplayText => "Protect Workbook";

    public override CommandUndoSupport UndoSupport => CommandUndoSupport.None;

    internal async override Task<bool> DoWorkAsync( UIJob uiJob, bool redo )
    {
      // Only a change in structure protection starts any work. For example, with structure already
      // protected and protectStructure true, the method returns true with no prompt, even if
      // protectWindows differs.
      if (Workbook.ProtectStructure != this.protectStructure)  // Workbook needs to be updated
      {
        if (this.protectStructure) // Protect
        {
          // A cancelled or non-OK prompt returns false and leaves the workbook unchanged.
          var (result, password) = await this.uiManager.GetPasswordAsync( uiJob, this.oldPassword, null, "&Password to unprotect workbook (optional):", true);
          if (result != ConfirmationResult.OK)
            return false;

          // With a password, Protect applies the password and both flags together. With none, the
          // flags are set one by one, giving protection without a password.
          if (password != null)
            Workbook.Protect( password, this.protectStructure, this.protectWindows );
          else
          {
            Workbook.ProtectStructure = this.protectStructure;
            Workbook.ProtectWindows = this.protectWindows;
          }
        }
        else // Unprotect
        {
          bool error = false;
          try
          {
            // If no password is set, this succeeds and no prompt is shown. Any exception is taken
            // as the sign that a password is needed.
            Workbook.ProtectStructure = false;
          }
          catch (Exception)
          {
            error = true;
          }

          // Check for workbook protection; prompt for password:
          if (error)
          {
            object defaultVal = null; // The algorithm for finding the default password can never find out the simple password used to protect the workbook...
            // The callback runs Unprotect on a background task for each entered password. A
            // failure sets Cancel on the password object, and the result is returned through the
            // prompt's ConfirmationResult.
            var (result, _) = await this.uiManager.GetPasswordAsync(uiJob, defaultVal, password => Task.Run(() => { try { Workbook.Unprotect( password.ToString() ); } catch( Exception ) { password.Cancel = true; } }), "&Password to unprotect workbook:", false );
            if (result != ConfirmationResult.OK)
              return false;
          }
        }
      }
      // Returning true covers the no-change case as well as successful protect and unprotect.
      return true;
    }
  }
}
