/*
 * Base for these internal commands. It passes the workbook to the public Command base and exposes
 * UIManager cast to the concrete UIManager type.
 */
namespace SpreadsheetGear.Commands.Implementation;

using SpreadsheetGear;
using SpreadsheetGear.Commands;

internal abstract partial class Command : SpreadsheetGear.Commands.Command
{
  internal Command(IWorkbook workbook)
    : base(workbook)
  {
  }

  //----------------------------------------------------------------------

  internal UIManager uiManager => (UIManager)this.UIManager;
}
