/*
 * Shows a grid of system highlight topics and opens the chosen topic's file with the shell's
 * associated application. The Activated handler runs once and reads SystemHighlightPath,
 * ProductName, systemHighlightTopics and PresentNewSystemHighlightAtStartup, so these must be set
 * before the window first activates. When the startup flag is true and topics exist, the first
 * topic is opened and the window closes with no user input. Otherwise a double-click or a plain
 * Enter on a selected row goes through DisplayTopic, which starts the file and stamps the view
 * time into aplSessionOptions. Window placement is read on activation and written back on closing,
 * both keyed by the window's Name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace AlbeTix.APL64WpfSession;
using System.IO;

/// <summary>
/// Interaction logic for WinSystemHighlights.xaml
/// </summary>
public partial class WinSystemHighlights : Window, System.ComponentModel.INotifyPropertyChanged
{
    public MaintWinState.WinStates winStates { get; set; } = new();
    private SessionConfigOpts.AplSessionOptions _aplSessionOptions = new SessionConfigOpts.AplSessionOptions();
    private SessionConfigOpts.AplSessionOptions.SystemHighlightTopic _systemHighlightTopic = new();
    private MainWindow.SystemHighlightTopics _systemHighlightTopics = new MainWindow.SystemHighlightTopics();
	public WinSystemHighlights()
	{
        this.InitializeComponent();
    }
    private void winSystemHighlights_Activated(object? sender, EventArgs e)
    {
        // Unsubscribing first makes this setup run only on the first activation, not each time the
        // window regains focus.
        this.Activated -= winSystemHighlights_Activated;
        this.DataContext = this;
        ToolTipBehavior.ResetToolTipBehavior(this);
        this.Title = this.ProductName + ": System Highlights";
        // Pairs with the Closing handler, which stores the window's state under the same Name.
        winStates = MaintWinState.WinStates.Init_WinStates(this.winStates, this, this.Name, false);
        this.dgSystemHighlights.ItemsSource = systemHighlightTopics.SystemHighlightTopicColl;
        if (systemHighlightTopics.SystemHighlightTopicColl.Count > 0)
        {
            // Queued on the dispatcher, so it runs after this handler returns and the grid has
            // been given its items.
            Dispatcher.BeginInvoke(() => {
                dgSystemHighlights.Focus();
                dgSystemHighlights.SelectedIndex = 0;
                // Startup mode: open the newest topic, which sits at index 0, and close at once,
                // so the list is never left for the user.
                if( PresentNewSystemHighlightAtStartup == true 
                 && systemHighlightTopics.SystemHighlightTopicColl.Count > 0)
                {
                    dgSystemHighlights.SelectedIndex = 0;
                    // The cast by 'as' yields null if the row is not a topic object.
                    SessionConfigOpts.AplSessionOptions.SystemHighlightTopic? pickedSystemHighlightTopic
                        = dgSystemHighlights.SelectedItem as SessionConfigOpts.AplSessionOptions.SystemHighlightTopic;
                        DisplayTopic(pickedSystemHighlightTopic);
                    this.Close();
                }
            });
        }
    }
    private void winSystemHighlights_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // Runs on every close, including the automatic close in startup mode.
        winStates.GetSet_WinState(this.Name, false, new MaintWinState.WinState(this, this.Name), true);
    }
    public string? SystemHighlightPath { get; set; } = null;
    public string? ProductName { get; set; } = null;
    public Boolean PresentNewSystemHighlightAtStartup { get; set; } = false;
    /// <summary>
    /// Besides notifying bindings, the setter reapplies tooltip behavior using the new options.
    /// </summary>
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
    public SessionConfigOpts.AplSessionOptions.SystemHighlightTopic systemHighlightTopic
    {
        get { return _systemHighlightTopic; }
        set
        {
            _systemHighlightTopic = value;
            OnPropertyChanged("systemHighlightTopic");
        }
    }
    public MainWindow.SystemHighlightTopics systemHighlightTopics
    {
        get { return _systemHighlightTopics; }
        set
        {
            _systemHighlightTopics = value;
            OnPropertyChanged("systemHighlightTopics");
        }
    }
    private void dgSystemHighlights_MouseDoubleClick(object? sender, MouseButtonEventArgs e)
    {
        // SelectedIndex is -1 when no row is selected, so a double-click on empty space or a
        // header with no selection does nothing.
        if (dgSystemHighlights.SelectedIndex != -1)
        {
            SessionConfigOpts.AplSessionOptions.SystemHighlightTopic? pickedSystemHighlightTopic
                = dgSystemHighlights.SelectedItem as SessionConfigOpts.AplSessionOptions.SystemHighlightTopic;
            DisplayTopic(pickedSystemHighlightTopic);
            e.Handled = true;
        }

    }
    private void dgSystemHighlights_PreviewKeyDown(object? sender, KeyEventArgs e)
    {
        if (sender is DataGrid)
        {
            if (e.Key == Key.Return ||
                e.Key == Key.Enter)
            {
                // Enter with Windows, Alt or Control held is left alone, while Shift+Enter still
                // opens the topic.
                if (!e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows) &&
                    !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) &&
                    !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control))
                {
                    if( dgSystemHighlights.SelectedIndex != -1 )
                    {
                        SessionConfigOpts.AplSessionOptions.SystemHighlightTopic? pickedSystemHighlightTopic
                            = dgSystemHighlights.SelectedItem as SessionConfigOpts.AplSessionOptions.SystemHighlightTopic;
                        DisplayTopic(pickedSystemHighlightTopic);
                        // Marking the preview event handled stops the DataGrid's own Enter
                        // handling, which would otherwise move the selection to the next row.
                        e.Handled = true;
                    }
                }
            }
        }

    }
    private void DisplayTopic(SessionConfigOpts.AplSessionOptions.SystemHighlightTopic? systemHighlightTopic)
    {
        try
        {
            // The full path is the folder in SystemHighlightPath joined with the topic's file
            // name, e.g. folder "H" and file "7.pdf" give "H\7.pdf".
            string systemHighlightPath = Path.Combine(this.SystemHighlightPath!, systemHighlightTopic!.SystemHighlightFileName);
            ProcessStartInfo displaySystemHighlight = 
                new ProcessStartInfo(systemHighlightPath)
                { UseShellExecute = true };
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo = displaySystemHighlight; 
            process.Start();
            // Only highlights dated after this view show at the next start-up.
            aplSessionOptions.MostRecentSystemHighLightsView = DateTime.Now;
        }
        catch (Exception exMsg)
        {
            // Any failure while building the path or starting the process ends up here; the view
            // time above is then not updated.
            MessageBox.Show($"Highlight #{systemHighlightTopic!.SystemHighlightNumber} Failed: \n{exMsg.Message}", 
                this.ProductName + ": Display System Highlight", MessageBoxButton.OK, MessageBoxImage.Error);
        }

    }
    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CallerMemberName fills in the caller's name when no argument is given; the setters above
    /// pass their names explicitly.
    /// </summary>
    protected void OnPropertyChanged(
        [System.Runtime.CompilerServices.CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this,
            new PropertyChangedEventArgs(name));
    }
}
