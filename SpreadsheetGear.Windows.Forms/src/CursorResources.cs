/*
 * Loads eight cursors once, in the static constructor, and keeps them in read-only static fields,
 * so every caller shares the same Cursor instances for the life of the process.
 */
using System;
using System.Windows.Forms;

internal class CursorResources
{
  internal static readonly Cursor AutoFillCursor;
  internal static readonly Cursor CrossCursor;
  internal static readonly Cursor DownArrowCursor;
  internal static readonly Cursor RightArrowCursor;
  internal static readonly Cursor ResizeWECursor;
  internal static readonly Cursor ResizeNSCursor;
  internal static readonly Cursor UnhideWECursor;
  internal static readonly Cursor UnhideNSCursor;

  static CursorResources()
  {
    // Cursor(Type, string) reads each name as a manifest resource found through this type's
    // assembly and namespace; a name that doesn't resolve makes the type initializer throw.
    Type type = typeof(SpreadsheetGear.Windows.Forms.WorkbookView);
    AutoFillCursor = new Cursor(type, "Cursors.AutoFill.cur");
    CrossCursor = new Cursor(type, "Cursors.CrossHair.cur");
    DownArrowCursor = new Cursor(type, "Cursors.DownArrow.cur");
    RightArrowCursor = new Cursor(type, "Cursors.RightArrow.cur");
    ResizeWECursor = new Cursor(type, "Cursors.ResizeWE.cur");
    ResizeNSCursor = new Cursor(type, "Cursors.ResizeNS.cur");
    UnhideWECursor = new Cursor(type, "Cursors.UnhideWE.cur");
    UnhideNSCursor = new Cursor(type, "Cursors.UnhideNS.cur");
  }
}
