partial class 뉓 : 媷 {
  internal 뉓(SpreadsheetGear.Windows.Controls.WorkbookView A_0) { hv = A_0; }
  /// <summary>
  /// Each call wraps the view's current EditManager in a new object, so the manager is read at call
  /// time and never cached here.
  /// </summary>
  剟 __nbc987b8a2ef6c371173c3c4c() { return new 뇺(GetEditManager()); }
  卪 __n21c46a61a5a1bff62d72788a() { return new 덞(GetEditManager()); }
  [System.Runtime.CompilerServices.SpecialName]
  劸 GetEditManager() { return hv.EditManager; }
  [System.Runtime.CompilerServices.SpecialName]
  SpreadsheetGear.Windows.Controls.WorkbookView GetWorkbookView() { return hv; }
}
