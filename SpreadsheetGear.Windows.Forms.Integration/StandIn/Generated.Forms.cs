// Stand-in (generated from the compiler's errors over the spreadsheet fragments, then mended by hand): the engine is absent;
// these types and members only let the fragments compile and run: properties store what is set, methods return default.
#pragma warning disable
// The base of this part's integration factory: only this part derives from it, so it stands here.
namespace SpreadsheetGear.Windows
{
public class FactoryImpl
{
	public FactoryImpl() { }
	internal virtual bool IsTopLevelControl(object control) => default;
	internal virtual global::RENNOTIA.Windows.Controls.ICellEditHost GetICellEditHost(object host) => default;
	internal virtual global::SpreadsheetGear.Windows.Controls.WinExt.Rect GetRect(object host) => default;
	internal virtual global::System.Windows.Forms.DialogResult LoadImageFile(global::SpreadsheetGear.Windows.Controls.IUIThreadMarshal uiJob, object owner, global::SpreadsheetGear.Windows.Controls.Images.ICanvasImage image, string defaultDirectory, bool relativePath, out string path) { path = default; return default; }
	internal virtual global::System.Windows.Forms.DialogResult ShowModalDialog(global::SpreadsheetGear.Windows.Controls.IModalDialog dialog) => default;
	internal virtual object GetControlFromIWin32Window(object handle) => default;
	internal virtual object GetIWin32Window(object host) => default;
	internal virtual void ShowFontDialog(global::SpreadsheetGear.Windows.Forms.IApplicationController controller) { }
	internal virtual void InitWorkbookView(global::SpreadsheetGear.Windows.Controls.WorkbookViewType workbookViewType, bool createHostedWorkbookView, global::SpreadsheetGear.IWorkbook workbook, out global::廣 workbookView, out object control) { workbookView = default; control = default; }
	internal virtual global::SpreadsheetGear.Windows.Forms.WorkbookDesigner.WorkbookDesignerForm ShowWorkbookDesigner(global::SpreadsheetGear.Windows.Controls.IUIThreadMarshal uiJob, global::廣 workbookView, object owner, object objToActivate, bool showModal, bool showInTaskBar, bool topMost) => default;
}
}
