/*
 * Passes menu and tree contents on to the context menu and tree view the manager holds, and opens
 * dialog components on the owner window.
 */
using UIManager = SpreadsheetGear.Windows.Controls.UIManager;
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Shapes;

partial class 낖 : 놡 {
  /// <summary>
  /// After the context menu receives its entries, a further update step on this manager runs.
  /// </summary>
  void gt(尛[] A_0) { hi().__nc2d5df78c1455fd4954029ed(A_0); __n3acd49dc108b274cd968b1cf(); }
  void gt(巘[] A_0) { ha().__n21c46a61a5a1bff62d72788a(A_0); }
  尛 gt(䞘 A_0, 䜿 A_1, string A_2, string A_3) { return hj(A_0, A_1, A_2, A_3); }
  尛 __nd4fe012e34da90638e4e5613() { return hl(); }
  巘 gt(object A_0, string A_1, bool A_2) { return hc(A_0, A_1, A_2); }
  /// <summary>
  /// Both overloads give the fixed value 10 and null whatever the entry and index.
  /// </summary>
  void gt(尛 A_0, int A_1, out int A_2, out 嬐 A_3) { A_2 = 10; A_3 = null; }
  void gt(尛 A_0, int A_1, out int A_2, out 寂 A_3) { A_2 = 10; A_3 = null; }
  IDialogComponent gt(string A_0) { return UIManager.__nd3d5aef8d9089b9a45e08a37(OwnerWindow, A_0); }
  IDialogComponent gt(string A_0, ComponentOptions A_1) { return UIManager.__nd3d5aef8d9089b9a45e08a37(OwnerWindow, A_0, A_1); }
}
