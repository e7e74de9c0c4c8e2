/*
 * Declares the public event delegates and enums of the WPF workbook controls, along with internal
 * interfaces for a context menu and a tree view. The menu interface works with 尛 entries and the
 * tree interface with 巘 nodes, the interface that the tree view item adapter implements.
 */
using System.Windows;

namespace SpreadsheetGear.Windows.Controls {
  using System.Windows;

  public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);
  /// <summary>
  /// Tells what started a cell edit: an API call, the formula bar, a key press or a mouse action.
  /// </summary>
  public enum CellBeginEditReason { API, FormulaBar, KeyEvent, MouseEvent }
  public delegate void ScrollPositionChangedEventHandler(object sender, ScrollPositionChangedEventArgs e);
  /// <summary>
  /// The kinds of user interaction a shape control can report.
  /// </summary>
  public enum ShapeActionType { CheckStateChanged, Click, DoubleClick, SelectedIndexChanged, TextChanged, ValueChanged }
}

internal partial interface IContextMenu {
  [System.Runtime.CompilerServices.SpecialName]
  bool __nc2d5df78c1455fd4954029ed();
  [System.Runtime.CompilerServices.SpecialName]
  void __nc2d5df78c1455fd4954029ed(bool A_0);
  /// <summary>
  /// The menu's name, readable and writable.
  /// </summary>
  string Name { get; set; }
  [System.Runtime.CompilerServices.SpecialName]
  double __nb1fc52e581a17bb45e0b942f();
  [System.Runtime.CompilerServices.SpecialName]
  void __nc2d5df78c1455fd4954029ed(double A_0);
  [System.Runtime.CompilerServices.SpecialName]
  double __nc7445d8d9791d5c6b618d16d();
  [System.Runtime.CompilerServices.SpecialName]
  void __nb1fc52e581a17bb45e0b942f(double A_0);
  /// <summary>
  /// Takes two routed event handlers, the same delegate type the menu uses for its entries.
  /// </summary>
  void __nc2d5df78c1455fd4954029ed(RoutedEventHandler A_0, RoutedEventHandler A_1);
  void __nc2d5df78c1455fd4954029ed(object A_0);
  void __nc2d5df78c1455fd4954029ed(尛[] A_0);
  尛 __nc2d5df78c1455fd4954029ed(䞘 A_0, RoutedEventHandler A_1);
  尛 __nb1fc52e581a17bb45e0b942f(object A_0);
  尛 __nf948e5fa7573f70eb0bf311f();
  /// <summary>
  /// Returns the menu's size as a WPF Size.
  /// </summary>
  Size __n31bf2dd0fe11c38dfb1669b9();
}

internal partial interface ITreeView {
  [System.Runtime.CompilerServices.SpecialName]
  double __n21c46a61a5a1bff62d72788a();
  [System.Runtime.CompilerServices.SpecialName]
  void __n21c46a61a5a1bff62d72788a(double A_0);
  [System.Runtime.CompilerServices.SpecialName]
  double __n3acd49dc108b274cd968b1cf();
  [System.Runtime.CompilerServices.SpecialName]
  void __n3acd49dc108b274cd968b1cf(double A_0);
  /// <summary>
  /// Receives the tree's nodes as an array of 巘.
  /// </summary>
  void __n21c46a61a5a1bff62d72788a(巘[] A_0);
  巘 __n21c46a61a5a1bff62d72788a(RoutedEventHandler A_0, RoutedEventHandler A_1);
  void __na51d692a2a39900fb89d01f7();
}
