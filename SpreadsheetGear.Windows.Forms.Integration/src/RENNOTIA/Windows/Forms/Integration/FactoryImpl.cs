/*
 * Supplies the host services a workbook engine needs under WPF or Windows Forms: screen bounds,
 * window owners for dialogs, creation of the workbook view control, and dialog display. Hosts
 * arrive as plain objects. GetIWin32Window turns a WPF Visual into a HostWindowWin32 handle
 * wrapper, and the dialog methods pass that result to a Forms factory created on first use through
 * the Integration property. The static constructor runs before the first instance or static member
 * is used, enabling Forms interop and installing the WPF-based font metrics provider.
 */
using SpreadsheetGear.Windows.Forms;
using SpreadsheetGear.Windows.Controls;
// Both the WPF and the WinForms view are handed out as the engine's workbook view.
using WorkbookView = global::廣;
using System;
using System.Windows;
using System.Windows.Media;
using WD = System.Windows.Documents;
using WM = System.Windows.Media;

using WF = System.Windows.Forms;
using SysDraw = System.Drawing;

namespace RENNOTIA.Windows.Forms.Integration
{
	class FactoryImpl : SpreadsheetGear.Windows.FactoryImpl
	{
		/// <summary>
		/// Because this runs before any member executes, interop and font metrics are ready before
		/// the first view is built.
		/// </summary>
		static FactoryImpl()
		{
			WF.Integration.WindowsFormsHost.EnableWindowsFormsInterop();
			InitFontMetrics();
		}

		internal static void InitFontMetrics()
		{
			// The provider is replaced only when it is not already this type, so repeated calls
			// from here and from Factory.InitFontMetrics keep the installed instance.
			if (Workbook.DefaultFontMetricsProvider is not FontMetricsProviderImpl)
				Workbook.DefaultFontMetricsProvider = new FontMetricsProviderImpl();
		}

		internal override Controls.ICellEditHost GetICellEditHost(object host)
		{
			return Integration.GetICellEditHost(host);
		}

		/// <summary>
		/// Returns the host's screen corners, top-left then bottom-right. A Forms control uses its
		/// own size. Otherwise the window comes from a HostWindowWin32 wrapper or, failing that,
		/// the application's main window. With none of these it throws InvalidOperationException.
		/// </summary>
		internal override WinExt.Rect GetRect(object host)
		{
			WF.Control control = host as WF.Control;
			if (control != null)
			{
				SysDraw.Point clientPoint = new SysDraw.Point(0, 0);
				// For a 200 by 100 control whose client origin is at screen (50, 40), the corners
				// map to (50, 40) and (250, 140).
				SysDraw.Point clientPoint2 = new SysDraw.Point(control.Width, control.Height);

				SysDraw.Point screenPoint = control.PointToScreen(clientPoint);
				SysDraw.Point screenPoint2 = control.PointToScreen(clientPoint2);

				return WinExt.Rect.GetInstance(screenPoint.X, screenPoint.Y, screenPoint2.X, screenPoint2.Y);
			}

			Window window = null;
			HostWindowWin32 hwwin32 = host as HostWindowWin32;
			if (hwwin32 != null)
				window = hwwin32.Window;
			// This is reached when the host is not a wrapper, or wraps a Visual that is not a
			// Window. Application.Current is null outside a WPF application.
			if (window == null && Application.Current != null)
				window = Application.Current.MainWindow;

			if (window != null)
			{
				Point clientPoint  = new Point(0.0, 0.0);
				// PointToScreen turns these WPF units into screen pixels, and the int casts below
				// truncate fractions, so 120.7 becomes 120.
				Point clientPoint2 = new Point(window.Width, window.Height);

				Point screenPoint  = window.PointToScreen( clientPoint );
				Point screenPoint2 = window.PointToScreen( clientPoint2 );

				return WinExt.Rect.GetInstance(
					(int)screenPoint.X, (int)screenPoint.Y, 
					(int)screenPoint2.X, (int)screenPoint2.Y);
			}

			throw new InvalidOperationException();
		}

		/// <summary>
		/// A Forms IWin32Window goes to the Forms factory. A WPF Visual is swapped for its nearest
		/// Window ancestor, or kept when it has none, then wrapped in a HostWindowWin32. Anything
		/// else comes back unchanged.
		/// </summary>
		internal override object GetIWin32Window(object host)
		{
			if (host is WF.IWin32Window)
				return Integration.GetIWin32Window(host);
			Visual v = host as Visual;
			if (v != null)
			{
				if (v is not Window)
				{
					DependencyObject d = v;
					while (d != null)
					{
						Window window = d as Window;
						if (window != null)
						{
							v = window;
							break;
						}
						// The walk ends at null when no ancestor is a Window, leaving v as the
						// original Visual.
						d = VisualTreeHelper.GetParent(d);
					}
				}
				// The wrapper throws when the Visual is not attached to an HwndSource. The
				// exception is swallowed, so the host itself is returned.
				try
				{
					return new HostWindowWin32(v);
				}
				catch
				{
				}
			}
			return host;
		}

		/// <summary>
		/// Returns a WPF Window itself or a wrapper's window, a control itself, or null for anything else.
		/// </summary>
		internal override object GetControlFromIWin32Window(object handle)
		{
			if (handle is Window)
				return handle;
			else if (handle is HostWindowWin32)
				return (handle as HostWindowWin32).Window;
			else if (handle is WF.Control)
				return handle;
			else
				return null;
		}

		/// <summary>
		/// Any type other than WindowsForms builds a WPF view. When hosting is requested, the view
		/// sits in the other framework's host and control receives that host. workbookView always
		/// receives the view itself. A null workbook selects the parameterless constructor.
		/// </summary>
		internal override void InitWorkbookView(
			WorkbookViewType workbookViewType,
			bool createHostedWorkbookView,
			SpreadsheetGear.IWorkbook workbook,
			out WorkbookView workbookView,
			out object control)
		{
			if (workbookViewType != WorkbookViewType.WindowsForms)
			{
				SpreadsheetGear.Windows.Controls.WorkbookView wpfWorkbookView = null;
				if (workbook != null)
					wpfWorkbookView = new SpreadsheetGear.Windows.Controls.WorkbookView(workbook);
				else
					wpfWorkbookView = new SpreadsheetGear.Windows.Controls.WorkbookView();

				if (createHostedWorkbookView)
				{
					WF.Integration.ElementHost host = new WF.Integration.ElementHost();
					// Links the view back to the ElementHost that will contain it.
					wpfWorkbookView.OwnerElementHost = host;
					host.Child = wpfWorkbookView;
					control = host;
				}
				else
					control = wpfWorkbookView;
				workbookView = wpfWorkbookView;

				// This static handler is reassigned each time a WPF view is created. It points the
				// print command at PrintDialogHost, which yields null when the user cancels.
				SpreadsheetGear.Windows.Controls.CommandPrint.PrintDialogFactoryMethodHandler =
					new Func<System.Windows.Controls.PrintDialog>(PrintDialogHost.GetPrintDialogInstance);
			}
			else
			{
				SpreadsheetGear.Windows.Forms.WorkbookView winWorkbookView = null;
				if (workbook != null)
					winWorkbookView = new SpreadsheetGear.Windows.Forms.WorkbookView(workbook);
				else
					winWorkbookView = new SpreadsheetGear.Windows.Forms.WorkbookView();

				if (createHostedWorkbookView)
				{
					WF.Integration.WindowsFormsHost host = new WF.Integration.WindowsFormsHost();
					winWorkbookView.OwnerElementHost = host;
					host.Child = winWorkbookView;
					control = host;
				}
				else
					control = winWorkbookView;
				workbookView = winWorkbookView;
			}
		}

		internal override void ShowFontDialog(IApplicationController controller)
		{
			Integration.ShowFontDialog(controller);
		}

		internal override DialogResult ShowModalDialog(IModalDialog dialog)
		{
			return Integration.ShowModalDialog(dialog);
		}

		/// <summary>
		/// The control is converted to a handle first, so WPF elements and Forms controls are
		/// judged alike.
		/// </summary>
		internal override bool IsTopLevelControl(object control)
		{
			return Integration.IsTopLevelControl(GetIWin32Window(control));
		}

		internal override WorkbookDesigner.WorkbookDesignerForm ShowWorkbookDesigner(
			IUIThreadMarshal uiJob,
			WorkbookView workbookView,
			object owner,
			object objToActivate, bool showModal, bool showInTaskBar, bool topMost)
		{
			// The owner passes through GetIWin32Window so a WPF element can own the designer form.
			return Integration.ShowWorkbookDesigner(
				uiJob,
				workbookView,
				GetIWin32Window(owner),
				objToActivate, showModal, showInTaskBar, topMost);
		}

		internal override DialogResult LoadImageFile(
			IUIThreadMarshal uiJob,
			object owner,
			Images.ICanvasImage image,
			string defaultDirectory,
			bool relativePath,
			out string path)
		{
			return Integration.LoadImageFile(
				uiJob,
				GetIWin32Window(owner),
				image, defaultDirectory, relativePath, out path);
		}

		/// <summary>
		/// Created on first access and reused by every delegated call.
		/// </summary>
		SpreadsheetGear.Windows.Forms.FactoryImpl Integration
		{
			get
			{
				if (integration == null)
					integration = new SpreadsheetGear.Windows.Forms.FactoryImpl();
				return integration;
			}
		}
		SpreadsheetGear.Windows.Forms.FactoryImpl integration;
	}
}
