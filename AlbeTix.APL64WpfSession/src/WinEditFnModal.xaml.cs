/*
 * Places the function-editor dialog and focuses its editor text area, once, on the first
 * activation. Size, position and maximized state come from the win* properties as they stand at
 * that moment. The work is queued on the dispatcher, and the UcAplFnEditor is then found in the
 * visual tree.
 */
using System;
using System.Linq;
using System.Windows;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using AlbeTix.CseOptions;
using AlbeTix.WpfDialogs;
using AlbeTix.WpfVisualTreeTools;

namespace AlbeTix.APL64WpfSession {
	public partial class WinEditFnModal : Window {
		public WinEditFnModal()
		{
			InitializeComponent();
		}

		public string ProductName { get; set; }

		private void winEditFnModal_Activated(object sender, EventArgs e)
		{
			// Removing the handler keeps later reactivations from moving the window or taking
			// focus again.
			winEditFnModal.Activated -= new EventHandler(winEditFnModal_Activated);
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, (Action)delegate () {
				WindowPositioner wp = new WindowPositioner();
				// Size is clamped up to the minimum. For example, winWidth 300 with MinWidth 400
				// gives 400, so with winLeft 100 the right edge passed on is 500.
				double winWidthPositioner = Math.Max(this.winWidth, this.MinWidth);
				double winHeightPositioner = Math.Max(this.winHeight, this.MinHeight);
				double winLeftPositioner = this.winLeft;
				double winTopPositioner = this.winTop;
				Boolean winMaximizedPositioner = this.winMaximized;
				const Boolean preventOffscreenWindows = false;
				wp.PlaceWindow(this, winLeftPositioner, winWidthPositioner + winLeftPositioner, winTopPositioner, winHeightPositioner + winTopPositioner, winWidthPositioner, winHeightPositioner, winMaximizedPositioner, preventOffscreenWindows);
				UcAplFnEditor ucFnEditor = this.FindDescendant<UcAplFnEditor>();
				ucFnEditor.APLTextEditor.TextArea.Focus();
			});
		}

		public Double winHeight { get; set; }
		public Double winWidth { get; set; }
		public Double winTop { get; set; }
		public Double winLeft { get; set; }
		public Boolean winMaximized { get; set; }
	}
}
