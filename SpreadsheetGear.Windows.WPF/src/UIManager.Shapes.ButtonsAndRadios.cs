/*
 * A shape UI manager for button and radio shapes that hands shape work to a 㗝 helper built with
 * the manager itself as its callback.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Shapes;
partial class 낖 : 놡, 㗝.__nd3d5aef8d9089b9a45e08a37 {
  [System.Runtime.CompilerServices.SpecialName]
  internal 㗝 gt() { return gs; }
  [System.Runtime.CompilerServices.SpecialName]
  internal void gt(㗝 A_0) { gs = A_0; }
  /// <summary>
  /// The drop-down is enabled only when the UI manager's flag is false and the worksheet's contents
  /// are not protected.
  /// </summary>
  internal override bool IsDropDownEnabled { get => !((㙃)UIManager).__nc7445d8d9791d5c6b618d16d() && !Worksheet.ProtectContents; }
  internal void gt(뎷 A_0, SpreadsheetGear.Shapes.IShape A_1) {
  Init(A_0, A_1.Sheet);
  // The helper is stored before it receives the shape, because the next line reaches it through
  // gt().
  gt(new 㗝((㗝.__nd3d5aef8d9089b9a45e08a37)this));
  ((dynamic)gt()).__nd3d5aef8d9089b9a45e08a37(A_1);
  }
  internal override void 둩() {
  // Lets the helper clean up before the base teardown runs.
  gt().__nb1fc52e581a17bb45e0b942f();
  base.둩();
  }
  internal override System.Threading.Tasks.Task 듂(ᡐ A_0, object A_1) { return ((dynamic)gt()).__nd3d5aef8d9089b9a45e08a37(A_0, A_1); }
  protected override void 딛(object A_0, RoutedEventArgs A_1) {
  base.딛(A_0, A_1);
  gt().__nf948e5fa7573f70eb0bf311f();
  }
}
