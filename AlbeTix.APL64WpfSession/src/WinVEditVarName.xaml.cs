/*
 * Dialog to edit a variable name in an APL text editor. The caller sets VarName; on first
 * activation it is copied to PriorVarName, loaded into the editor, and the caret is placed at its
 * end. Every edit is mirrored into VarName. OK, or Enter in the editor, sets UserClickedOK and
 * closes; the Closing handler then trims the name and refuses to close if it is blank. Any other
 * close puts PriorVarName back, so the caller reading VarName sees the name unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System;
using System.Windows.Threading;


namespace AlbeTix.APL64WpfSession;
public partial class WinVEditVarName : Window, System.ComponentModel.INotifyPropertyChanged
{
    public MaintWinState.WinStates winStates { get; set; } = new();
    private string _VarName = string.Empty;
    private string _PriorVarName;
	public WinVEditVarName()
	{
        this.InitializeComponent();
    }
    public string PriorVarName
    {
        get { return _PriorVarName; }
        set
        {
            _PriorVarName = value;
            OnPropertyChanged("PriorVarName");
        }
    }
    public string VarName
    {
        get { return _VarName; }
        set
        {
            _VarName = value;
            OnPropertyChanged("VarName");
        }
    }
    private void aplTbxVarName_APLTextBoxTextChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Keeps VarName in step with every edit, since the Closing handler reads VarName rather
        // than the editor.
        string x = this.aplTbxVarName.APLTextEditor.Text;
        this.VarName = x;
    }
    public string? ProductName { get; set; } = null;
    private void winVEditVarName_OnActivated(object? sender, EventArgs e)
    {
        this.Activated -= winVEditVarName_OnActivated;
        this.Title = this.ProductName + ": Edit Variable Name";
        this.winStates = MaintWinState.WinStates.Init_WinStates(this.winStates, this, this.Name, false);
        this.DataContext = this;    

        // Snapshot used to undo edits when the dialog is closed without OK.
        this.PriorVarName = this.VarName;
        this.aplTbxVarName.APLTextEditor.Text = this.VarName;

        // ContextIdle priority lets loading and layout finish before focus and caret are set, so
        // the caret lands at the end of the loaded text.
        Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(
            () =>
            {
                // set focus to VarName Textbox
                this.aplTbxVarName.APLTextEditor.TextArea.Focus();
                // place cursor at end of VarName Textbox
                this.aplTbxVarName.APLTextEditor.CaretOffset = this.aplTbxVarName.APLTextEditor.Text.Length;
            }));
    }
    private void WinVEditVarName_OnClosing(object? sender, CancelEventArgs e)
	{
        // Window state is saved on each close attempt, including one cancelled below.
        winStates.GetSet_WinState(this.Name, false, new MaintWinState.WinState(this, this.Name), true);
        if (UserClickedOK )
        {
            this.VarName = this.VarName.Trim();
            if (string.IsNullOrWhiteSpace(VarName))
            {
                MessageBox.Show("Variable Name cannot be empty or blank!", "Edit Variable Name", 
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Cancelling the close keeps the dialog open for a fix; UserClickedOK stays true
                // until the next button press.
                e.Cancel = true;
                return;
            }
        }
        else
        {
            // Closing from the title bar also lands here, since UserClickedOK starts false.
            this.VarName = this.PriorVarName;
        }
	}
    public bool UserClickedOK = false;
    private void bnCancel_OnClick(object? sender, RoutedEventArgs e)
    {
        UserClickedOK = false;
        this.Close();
    }
    private void bnOK_OnClick(object? sender, RoutedEventArgs e)
    {
        UserClickedOK = true;
        this.Close();
    }
    private void aplTbxVarName_PreviewKeyDown(object? sender, KeyEventArgs e)
	{
		// Enter anywhere in the editor counts as OK; the key event is not marked handled.
		if (e.Key == Key.Return || e.Key == Key.Enter)
		{
            UserClickedOK = true;
            this.Close() ;
        }
    }
    public event PropertyChangedEventHandler? PropertyChanged;
    protected void OnPropertyChanged(
        [System.Runtime.CompilerServices.CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this,
            new PropertyChangedEventArgs(name));
    }
}
