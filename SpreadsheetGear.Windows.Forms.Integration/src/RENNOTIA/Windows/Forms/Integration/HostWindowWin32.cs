/*
 * Exposes a WPF Visual as a Forms IWin32Window so Forms dialogs can take a WPF window as owner.
 * The handle is read once at construction.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using WD = System.Windows.Documents;
using WM = System.Windows.Media;

using WF = System.Windows.Forms;
using SysDraw = System.Drawing;

namespace RENNOTIA.Windows.Forms.Integration
{
	class HostWindowWin32 : System.Windows.Forms.IWin32Window
	{
		readonly System.Windows.Media.Visual visual;

		internal HostWindowWin32(System.Windows.Media.Visual visual)
		{
			this.visual = visual;
			HwndSource hwndSource = PresentationSource.FromVisual(visual) as HwndSource;
			hwnd = hwndSource.Handle;
		}

		internal Window Window
		{
			// Null when the wrapped Visual is not itself a Window.
			get {return visual as Window;}
		}

		IntPtr System.Windows.Forms.IWin32Window.Handle
		{
			get {return hwnd;}
		}
		readonly IntPtr hwnd;
	}
}
