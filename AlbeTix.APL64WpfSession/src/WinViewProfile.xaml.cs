/*
 * Shows a performance profile read from an XML file the user picks. On first activation the window
 * binds to itself, restores its saved state and opens the file dialog at once through the same
 * handler as the open button. A picked file is deserialized into one ProfileItem, which becomes a
 * new one-item profileItemsColl, and the setter's change notice makes the bound view show it.
 * Cancelling or failing leaves the current collection; the window's state is saved again on
 * closing.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using BrideTo.Core;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlbeTix.APL64WpfSession;

/// <summary>
/// Interaction logic for WinViewProfile.xaml
/// </summary>
public partial class WinViewProfile : Window, INotifyPropertyChanged
{
    public MaintWinState.WinStates winStates { get; set; }
    private SessionConfigOpts.AplSessionOptions _aplSessionOptions;
    private ObservableCollection<ProfileItem> _profileItemsColl = new ObservableCollection<ProfileItem>();
    public string? ProductName { get; set; } = null;

    public ObservableCollection<ProfileItem> profileItemsColl
    {
        get { return _profileItemsColl; }
        set
        {
            _profileItemsColl = value;
            OnPropertyChanged("profileItemsColl");
        }
    }
    public SessionConfigOpts.AplSessionOptions aplSessionOptions
    {
        get { return _aplSessionOptions; }
        set
        {
            _aplSessionOptions = value;
            OnPropertyChanged("aplSessionOptions");
            ToolTipBehavior.SetToolTipBehavior(this, value);
        }
    }
    public WinViewProfile()
	{
		this.InitializeComponent();
	}

    private void winViewProfile_Activated(object? sender, EventArgs e)
    {
        // Removing the handler keeps the file dialog from reopening each time the window regains
        // focus.
        this.Activated -= winViewProfile_Activated;
        this.DataContext = this;
        this.Title = this.ProductName + ": View Performance Profile";
        winStates = MaintWinState.WinStates.Init_WinStates(this.winStates, this, this.Name, false);
        ToolTipBehavior.ResetToolTipBehavior(this);
        // The click handler does not use its arguments, so nulls can be passed to reuse it.
        bnOpenProfileItem_Click(null, null);
    }
    private void winViewProfile_Closing(object? sender, CancelEventArgs e)
    {
        winStates.GetSet_WinState(this.Name, false, new MaintWinState.WinState(this, this.Name), true);
    }
    private void bnOpenProfileItem_Click(object? sender, RoutedEventArgs? e)
    {

        try
        {

            // Only .xml files are offered, and the dialog itself rejects names of files or folders
            // that do not exist.
            OpenFileDialog dlgSelectProfile = new OpenFileDialog
            {
                DefaultExt = ".xml",
                Filter = " (*.xml)|*.xml;",
                CheckFileExists = true,
                CheckPathExists = true,
                AddExtension = true,
                FileName = "",
                FilterIndex = 0,
                Multiselect = false,
                Title = this.ProductName + ": View Profile: Select Profile"
            };
            bool? result = dlgSelectProfile.ShowDialog();
            // ShowDialog returns a nullable bool; only true means a file was chosen, and cancel
            // leaves the shown profile as it was.
            if (result == true)
            {

                // The whole file is read as text; read or deserialization errors go to the catch
                // below.
                ProfileItem profileItem = ProfileItem.DeSerializeFromXML(File.ReadAllText(dlgSelectProfile.FileName));
                // A new collection is assigned rather than changing the old one so the setter
                // raises PropertyChanged and bindings pick up the replacement.
                profileItemsColl = new ObservableCollection<ProfileItem> { profileItem };
            }
        }
        catch (Exception exMsg)
        {
            // The error is only reported; the previously shown profile stays.
            MessageBox.Show("Select Profile failed: " + exMsg.Message, this.ProductName + ": View Profile: Select Profile", 
                MessageBoxButton.OK, MessageBoxImage.Error);
        }

    }
    private void bnClose_Click(object? sender, RoutedEventArgs e)
    {
        this.Close();
    }
    public event PropertyChangedEventHandler? PropertyChanged;
    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this,
            new PropertyChangedEventArgs(name));
    }
}
