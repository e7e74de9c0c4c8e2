/*
 * A dialog that asks for the name of an APL variable to hold a worksheet's data. The caller sets
 * varName, wsName and winStates before showing it. On the first activation the dialog fills its
 * controls from these values. On closing it saves its window state and copies the text box back
 * into varName. userClickedOK tells OK apart from Cancel or any other close.
 */
using AlbeTix.MaintWinState;
using System;
using System.Windows;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinEdSsAplVarName : Window
    {
        public bool userClickedOK = false;

        public WinStates winStates { get; set; }

        public string varName { get; set; }

        public string wsName { get; set; }

        public WinEdSsAplVarName()
        {
            InitializeComponent();
        }

        private void winEdssAplVarName_Activated(object sender, EventArgs e)
        {
            // The handler is unhooked so that setup runs once, not every time the window regains
            // focus.
            winEdssAplVarName.Activated -= winEdssAplVarName_Activated;
            this.DataContext = this;

            this.winStates = WinStates.Init_WinStates(this.winStates, this, Name, false);

            tbxVarName.Text       = this.varName;
            this.lWsName.Content = this.wsName;
            this.Title            = "EDSS: Save " + wsName + " Worksheet Data as an APL Variable";
            tbxVarName.Focus();
        }

        private void winEdssAplVarName_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            WinEdSsAplVarName winEdssAplVarName = this;
            // The window state is saved on every close path: OK, Cancel and the title-bar close
            // button.
            winEdssAplVarName.winStates.GetSet_WinState(winEdssAplVarName.Name, false, new MaintWinState.WinState(winEdssAplVarName, winEdssAplVarName.Name), true);


            // varName is overwritten even when the dialog is cancelled, so callers must check
            // userClickedOK before using it.
            this.varName = tbxVarName.Text;
            return;
        }
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before Close so it is already true when the Closing handler runs.
            userClickedOK = true;
            this.Close();
            return;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            return;
        }

    }
}
