/*
 * WPF platform services: fixed capability flags, one settable flag, print commands built as
 * CommandPrint, and clipboard access through System.Windows.Clipboard, with reads wrapped in
 * already-completed tasks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

class WpfPlatformServices : PlatformServices {
  [System.Runtime.CompilerServices.SpecialName]
  bool __nd3d5aef8d9089b9a45e08a37() { return true; }
  [System.Runtime.CompilerServices.SpecialName]
  bool __nd4fe012e34da90638e4e5613() { return false; }
  [System.Runtime.CompilerServices.SpecialName]
  bool __nbc987b8a2ef6c371173c3c4c() { return fe; }
  /// <summary>
  /// Sets the flag read by the getter above; the next method clears it.
  /// </summary>
  void __n21c46a61a5a1bff62d72788a() { fe = true; }
  void __n3acd49dc108b274cd968b1cf() { fe = false; }
  SpreadsheetGear.Commands.Command __nd3d5aef8d9089b9a45e08a37(SpreadsheetGear.ISheet A_0, SpreadsheetGear.Printing.PrintWhat A_1, bool A_2, bool A_3) { return new SpreadsheetGear.Windows.Controls.CommandPrint(A_0, A_1, A_2, A_3); }
  SpreadsheetGear.Commands.Command __nd3d5aef8d9089b9a45e08a37(ICollection<SpreadsheetGear.IPrintable> A_0, bool A_1, bool A_2) { return new SpreadsheetGear.Windows.Controls.CommandPrint(A_0, A_1, A_2); }
  System.Threading.Tasks.Task<object> __nd3d5aef8d9089b9a45e08a37(string A_0) { return System.Threading.Tasks.Task.FromResult((object)System.Windows.Clipboard.GetData(A_0)); }
  /// <summary>
  /// Gives null instead of an empty string when the clipboard holds no text.
  /// </summary>
  System.Threading.Tasks.Task<string> __na51d692a2a39900fb89d01f7() { return System.Threading.Tasks.Task.FromResult(System.Windows.Clipboard.ContainsText() ? System.Windows.Clipboard.GetText() : null); }
  /// <summary>
  /// The synchronous read goes through the interface's task-returning method and unwraps the task
  /// with the 㑹 helper.
  /// </summary>
  object __nd4fe012e34da90638e4e5613(string A_0) { return 㑹.__nd3d5aef8d9089b9a45e08a37<object>((System.Threading.Tasks.Task<object>)((PlatformServices)this).__nc2d5df78c1455fd4954029ed(A_0)); }
  void __nd3d5aef8d9089b9a45e08a37(object A_0, string A_1, string A_2) {
  var dataObject = new System.Windows.DataObject();
  dataObject.SetData(ClipboardFormatNames.__nd3d5aef8d9089b9a45e08a37, A_0);
  // Text is added only when non-empty, so an empty string leaves the text format out; a null
  // string would throw here.
  if (A_1.Length != 0) dataObject.SetText(A_1);
  dataObject.SetData(ClipboardFormatNames.__nd4fe012e34da90638e4e5613, A_2);
  // All formats are placed on the clipboard together as one data object.
  System.Windows.Clipboard.SetDataObject(dataObject);
  }
}
