/*
 * Opens the WPF print dialog from inside a hidden, minimized Forms dialog. GetPrintDialogInstance
 * shows the host modally, and its Load handler opens the print dialog, keeps it only if confirmed,
 * then closes the host. The kept dialog or null is returned.
 */
using System;
using WF = System.Windows.Forms;

namespace RENNOTIA.Windows.Forms.Integration
{
	public class PrintDialogHost : System.Windows.Forms.Form
	{
		public PrintDialogHost()
		{
			InitializeComponent();
			ShowInTaskbar = false;
			WindowState = WF.FormWindowState.Minimized;
			Load += new EventHandler(OnLoad);
		}
		public static System.Windows.Controls.PrintDialog GetPrintDialogInstance()
		{
			System.Windows.Controls.PrintDialog pd;
			using (PrintDialogHost host = new PrintDialogHost())
			{
				host.ShowDialog();
				pd = host.printDialog;
			}
			return pd;
		}
		void OnLoad(object sender, EventArgs e)
		{
			System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
			// ShowDialog returns bool?, so both false and null store null.
			this.printDialog = (printDialog.ShowDialog() == true) ? printDialog : null;
			Close();
		}
		System.Windows.Controls.PrintDialog printDialog;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		///    Required method for Designer support - do not modify
		///    the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleMode = WF.AutoScaleMode.Font;
			this.Text = "PrintDialogHost";
		}
		private System.ComponentModel.IContainer components;
	}
}
