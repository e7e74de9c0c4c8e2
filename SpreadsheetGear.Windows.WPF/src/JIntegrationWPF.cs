/*
 * Connects the integration layer to a WPF WorkbookView by reading the view's integration object,
 * owner window and lock, and sends message boxes, error displays and the workbook designer through
 * them. Methods with task-returning signatures do their work synchronously and hand back
 * Task.FromResult or Task.CompletedTask, so an awaiting caller gets the result at once. Several
 * methods use the view's OwnerWindow when no owner is passed. Plain message boxes hold the view's
 * lock while open, and errors run as a modal UI job so a ShowError handler can change or suppress
 * them.
 */
using System;
using SpreadsheetGear.Shapes;

partial class JIntegrationWPF : 婞 {
  internal JIntegrationWPF (SpreadsheetGear.Windows.Controls.WorkbookView A_0) {
  gj = A_0;
  }
  /// <summary>
  /// Every form control type gets the same default of 100 by 30; the type argument is not read.
  /// </summary>
  void __nd3d5aef8d9089b9a45e08a37 (SpreadsheetGear.Shapes.FormControlType A_0, out double A_1, out double A_2) {
  A_1 = 100;
  A_2 = 30;
  }
  System.Threading.Tasks.Task<ㅥ> __nd3d5aef8d9089b9a45e08a37  (ᡐ A_0, 㒆 A_1) { return System.Threading.Tasks.Task.FromResult(GetIntegration().덞(A_1)); }
  void __nd3d5aef8d9089b9a45e08a37 (object A_0) {
  // A null owner becomes the view's OwnerWindow before the integration is called.
  if (A_0 == null) A_0 = GetOwnerWindow();
  GetIntegration().뎷(A_0);
  }
  /// <summary>
  /// Goes to the locked message box method further down, which shows the text with the fixed
  /// caption.
  /// </summary>
  ㅥ __nd4fe012e34da90638e4e5613 (string A_0, __n26105a95c99d4febb64daa02 A_1) { return __nd3d5aef8d9089b9a45e08a37(A_0, A_1); }
  System.Threading.Tasks.Task<ㅥ> __nd3d5aef8d9089b9a45e08a37  (ᡐ A_0, string A_1, __n26105a95c99d4febb64daa02 A_2) { return System.Threading.Tasks.Task.FromResult(__nd3d5aef8d9089b9a45e08a37(A_1, A_2)); }
  void __nd4fe012e34da90638e4e5613 (string A_0) { __nd3d5aef8d9089b9a45e08a37(A_0); }
  /// <summary>
  /// The error is shown synchronously inside the call, so the returned task is already complete.
  /// </summary>
  System.Threading.Tasks.Task __nd3d5aef8d9089b9a45e08a37(ᡐ A_0, string A_1) { __nd3d5aef8d9089b9a45e08a37(A_1); return System.Threading.Tasks.Task.CompletedTask; }
  ㅥ __nd3d5aef8d9089b9a45e08a37(㡌 A_0) { return 꼲.gb(GetDialogOwner(), A_0); }
  System.Threading.Tasks.Task<ㅥ> __nd4fe012e34da90638e4e5613(㡌 A_0) { return System.Threading.Tasks.Task.FromResult(꼲.gb(GetDialogOwner(), A_0)); }
  /// <summary>
  /// The task-returning form cannot have an out parameter, so the out string from the integration
  /// call is returned as the tuple's second item.
  /// </summary>
  System.Threading.Tasks.Task<Tuple<ㅥ, string>> __nd3d5aef8d9089b9a45e08a37(ᡐ A_0, object A_1, 㴪 A_2, string A_3, bool A_4) {
  if (A_1 == null) A_1 = GetOwnerWindow();
  string A_8;
  return System.Threading.Tasks.Task.FromResult(new Tuple<ㅥ, string>(GetIntegration().됐(A_0, A_1, A_2, A_3, A_4, out A_8), A_8));
  }
  /// <summary>
  /// Uses the view's OwnerWindow as the owner argument.
  /// </summary>
  床 __nd3d5aef8d9089b9a45e08a37(ᡐ A_0, object A_1) { return __nd3d5aef8d9089b9a45e08a37(A_0, GetOwnerWindow(), A_1); }
  床 __nd4fe012e34da90638e4e5613(ᡐ A_0, object A_1, object A_2) { return __nd3d5aef8d9089b9a45e08a37(A_0, A_1, A_2); }
  [System.Runtime.CompilerServices.SpecialName]
  犴 GetIntegration() { return GetWorkbookView().Integration; }
  [System.Runtime.CompilerServices.SpecialName]
  object GetOwnerWindow() { return GetWorkbookView().OwnerWindow; }
  [System.Runtime.CompilerServices.SpecialName]
  爂 GetActiveUIManager() { return GetWorkbookView().ActiveUIManagerInternal; }
  [System.Runtime.CompilerServices.SpecialName]
  SpreadsheetGear.Windows.Controls.WorkbookView GetWorkbookView() { return gj; }
  /// <summary>
  /// If resolving the dialog owner through the integration throws, the bare OwnerWindow is returned
  /// so the dialog can still open.
  /// </summary>
  object GetDialogOwner() { try { return GetIntegration().뉓(GetOwnerWindow()); } catch { return GetOwnerWindow(); } }
  /// <summary>
  /// Takes the view's lock; the next method releases it, and the two are used as a pair.
  /// </summary>
  void __nd4fe012e34da90638e4e5613() { GetWorkbookView().GetLock(); }
  void __nd3d5aef8d9089b9a45e08a37() { GetWorkbookView().ReleaseLock(); }
  ㅥ __nd3d5aef8d9089b9a45e08a37(string A_0, __n26105a95c99d4febb64daa02 A_1) {
  // The lock is taken before the try, so the finally releases it only after it was taken, even
  // when the dialog throws.
  __nd4fe012e34da90638e4e5613();
  try {
  string A_2 = "SpreadsheetGear";
  return 꼲.gb(GetDialogOwner(), A_0, A_2, A_1);
  } finally {
  __nd3d5aef8d9089b9a45e08a37();
  }
  }
  void __nd3d5aef8d9089b9a45e08a37(string A_0) {
  // Runs as a modal UI job under the view's lock; the captured message may be replaced inside the
  // delegate.
  GetWorkbookView().WithUIJobAndLock(ᡐ.__nd3d5aef8d9089b9a45e08a37.Modal, delegate (ᡐ A_1) {
  string A_2 = "SpreadsheetGear";
  // A ShowError handler may change the caption and message; the message box is shown only when no
  // arguments come back or Handled is false.
  SpreadsheetGear.Windows.Controls.ShowErrorEventArgs A_3 = 㑹.__nd3d5aef8d9089b9a45e08a37<SpreadsheetGear.Windows.Controls.ShowErrorEventArgs>(GetWorkbookView().FireShowErrorAsync(A_1, A_2, A_0));
  if (A_3 != null) { A_2 = A_3.Caption; A_0 = A_3.Message; }
  if (A_3 == null || !A_3.Handled) 꼲.gb(GetDialogOwner(), A_0, A_2);
  });
  }
  床 __nd3d5aef8d9089b9a45e08a37(ᡐ A_0, object A_1, object A_2) {
  ((dynamic)((熩)A_0)).__nd3d5aef8d9089b9a45e08a37(ᡐ.__nd4fe012e34da90638e4e5613.Wait);
  try {
  return GetIntegration().ShowWorkbookDesigner(A_0, GetWorkbookView(), A_1, A_2, false, true, false);
  } catch (System.Exception A_3) {
  // A failure is reported as an error dialog only while a debugger is attached; in every case the
  // caller receives null.
  if (System.Diagnostics.Debugger.IsAttached) __nd3d5aef8d9089b9a45e08a37(__n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(A_3));
  return null;
  } finally {
  ((dynamic)A_0).__nd3d5aef8d9089b9a45e08a37(true);
  }
  }
}
