/*
 * Places the variable-editor dialog from its win* properties, once, on the first activation. If
 * the variable's text editor is shown, it also gets keyboard focus. Both steps are queued on the
 * dispatcher at ContextIdle priority, and the UCVEdit is found in the visual tree.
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
	public partial class WinEditVarModal : Window {
		public WinEditVarModal()
		{
			InitializeComponent();
		}

		public string ProductName { get; set; }

		private void winEditVarModal_Activated(object sender, EventArgs e)
		{
			// Detaching here means that reactivating the dialog later does not reposition it or
			// move focus.
			winEditVarModal.Activated -= new EventHandler(winEditVarModal_Activated);
			Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, (Action)delegate () {
				//position window
				WindowPositioner wp = new WindowPositioner();
				double winWidthPositioner = Math.Max(this.winWidth, this.MinWidth);
				double winHeightPositioner = Math.Max(this.winHeight, this.MinHeight);
				double winLeftPositioner = this.winLeft;
				double winTopPositioner = this.winTop;
				Boolean winMaximizedPositioner = this.winMaximized;
				const Boolean preventOffscreenWindows = false;
				// Right and bottom edges are derived from the clamped size. For example, winTop 50
				// and winHeight 200 with MinHeight 250 give a bottom edge of 300.
				wp.PlaceWindow(this, winLeftPositioner, winWidthPositioner + winLeftPositioner, winTopPositioner, winHeightPositioner + winTopPositioner, winWidthPositioner, winHeightPositioner, winMaximizedPositioner, preventOffscreenWindows);

				// set focus to var text editor if required
				UCVEdit ucVarEditor = this.FindDescendant<UCVEdit>();
				// When aeTextEditor is not Visible, no control is focused here.
				if (ucVarEditor.aeTextEditor.Visibility == Visibility.Visible) {
					ucVarEditor.aeTextEditor.TextArea.Focus();
				}
			});
		}

		public Double winHeight { get; set; }
		public Double winWidth { get; set; }
		public Double winTop { get; set; }
		public Double winLeft { get; set; }
		public Boolean winMaximized { get; set; }
	}
}
