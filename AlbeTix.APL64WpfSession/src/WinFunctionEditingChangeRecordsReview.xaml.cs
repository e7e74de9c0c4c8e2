/*
 * Shows the function editing change records returned by apl.GetDceasInfoList in a grid and lets
 * the user step through one record's changes in an AvalonEdit view. On first activation the window
 * binds to itself, sets the font and zoom, loads the records and queues selection of the first
 * row. Selecting exactly one row copies that record's current text and change list into bindable
 * properties and sets the change counter to the total. The step buttons pass the editor, the
 * counter and the change list to MainWindow methods and then write the counter back. Other buttons
 * send the shown text to a function editor, or commit the selected records and reload the list,
 * while hovering over the text shows a value tip popup.
 */
using ICSharpCode.AvalonEdit.Document;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Rendering;

using Xceed.Wpf.AvalonDock.Layout;


using AlbeTix.SessionConfigOpts;

using BrideTo.Base;
using BrideTo.Core;
using BrideTo.Data;

using AlbeTix.MaintWinState;
using AlbeTix.WpfDataGridTools;


namespace AlbeTix.APL64WpfSession;

public partial class WinFunctionEditingChangeRecordsReview : Window, INotifyPropertyChanged
{
    /// <summary>
    /// Replaced by Init_WinStates on first activation, and saved under the window's Name when the
    /// window closes.
    /// </summary>
    public WinStates winStates { get; set; } = new WinStates();
    internal Apl apl { get; set; }
    public ISessToApl OnApl { get; set; }


    /// <summary>
    /// "None Selected" marks that no record has been picked yet; bnCloseAndEditFn_Click compares
    /// fnName against this exact string, so the two must stay identical.
    /// </summary>
    string _fnName = "None Selected";
    List<DceasInfo> _dceasInfoList = new List<DceasInfo>();

    private AplEditorOptions _aplEditorOptions;
    public AplEditorOptions aplEditorOptions
    {
        get
        {
            return _aplEditorOptions;
        }
        set
        {
            _aplEditorOptions = value;
            OnPropertyChanged("aplEditorOptions");
        }
    }

    AplSessionOptions _aplSessionOptions;
    /// <summary>
    /// The ViewScale zoom binding captures whichever options object is set here when the window
    /// first activates, so assigning a new object later does not move that binding.
    /// </summary>
    public AplSessionOptions aplSessionOptions
    {
        get
        {
            return _aplSessionOptions;
        }
        set
        {
            _aplSessionOptions = value;
            OnPropertyChanged("aplSessionOptions");
            // Every assignment reapplies tooltip behaviour from the new options; Activated later
            // also calls ResetToolTipBehavior on this window.
            ToolTipBehavior.SetToolTipBehavior(this, aplSessionOptions);
        }
    }

    string functionEditingChangeRecordsFolderPath;

    public string ProductName { get; set; }
    public string fnName
    {
        get
        {
            return _fnName;
        }

        set
        {
            _fnName = value;
            OnPropertyChanged("fnName");
        }
    }

    /// <summary>
    /// Working change list for the selected record, rebuilt on each single-row selection and handed
    /// to the MainWindow step methods; it stays null until a row has been selected.
    /// </summary>
    List<Dceas> _lDCEAS;
    public List<Dceas> lDCEAS
    {
        get
        {
            return _lDCEAS;

        }
        set
        {
            _lDCEAS = value;
            OnPropertyChanged("lDCEAS");
        }
    }

    string _srcFnText;
    public string srcFnText
    {
        get
        {
            return _srcFnText;
        }

        set
        {
            _srcFnText = value;
            OnPropertyChanged("srcFnText");
        }
    }

    string errMsg;

    private string lineDelimiter = Dceas.WinNL;

    FontFamily fontFamily;

    public MainWindow mainWindow;

    int _TotalNChanges;
    public int TotalNChanges
    {
        get
        {
            return _TotalNChanges;
        }

        set
        {
            _TotalNChanges = value;
            OnPropertyChanged("TotalNChanges");
        }
    }
    /// <summary>
    /// Set equal to TotalNChanges whenever a row is selected, at the same moment the record's
    /// current text is loaded; after that only the step buttons change it.
    /// </summary>
    int _CurrentChangeNo;
    public int CurrentChangeNo
    {
        get
        {
            return _CurrentChangeNo;
        }

        set
        {
            _CurrentChangeNo = value;
            OnPropertyChanged("CurrentChangeNo");
        }
    }

    DceasInfo _dceasInfo;
    public DceasInfo dceasInfo
    {
        get
        {
            return _dceasInfo;
        }
        set
        {
            _dceasInfo = value;
            OnPropertyChanged("dceasInfo");
        }
    }

    public List<DceasInfo> dceasInfoList
    {
        get
        {
            return _dceasInfoList;
        }
        set
        {
            _dceasInfoList = value;
            OnPropertyChanged("dceasInfoList");
        }
    }

    /// <summary>
    /// The caller must set apl, Owner (a MainWindow), ProductName and the option properties before
    /// the window activates, because the Activated handler reads all of them.
    /// </summary>
    public WinFunctionEditingChangeRecordsReview()
    {
        InitializeComponent();
    }

    private void winFunctionEditingChangeRecords_Activated(object sender, EventArgs e)
    {
        // Unsubscribing makes the setup run on the first activation only; otherwise each return to
        // this window would reload the list, add another wheel handler and rebuild the zoom
        // binding.
        winFunctionEditingChangeRecords.Activated -= winFunctionEditingChangeRecords_Activated;

        // set up the win tracking enhancements
        winStates = WinStates.Init_WinStates(winStates, this, Name, false);

        // Binding to itself lets the XAML bind directly to fnName, dceasInfoList, CurrentChangeNo
        // and the other properties declared here.
        this.DataContext = this;
        this.Title = $"{ProductName}: Function Editing Changes Records";

        ToolTipBehavior.ResetToolTipBehavior(this);

        // If Owner is not a MainWindow, mainWindow is null and the font lookup on the next line
        // throws.
        this.mainWindow = this.Owner as MainWindow;

        fontFamily = (FontFamily)mainWindow.Resources["APL64FontFamily"];
        aeFnTextUpdated.FontFamily = fontFamily;

        // Loaded before the zoom setup; an empty result disables the record buttons.
        UpdateDceasInfoList();

        // provide for zoom in/out on code view with ctrl+MouseWheel and font size by configuration
        Binding binding = new Binding("ViewScale")
        {
            Source = aplSessionOptions
            ,
            Mode = BindingMode.TwoWay
            ,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            ,
            Converter = new MultiplicativeConverter()
            ,
            ConverterParameter = 0.01
        };

        // Bind the text area's ScaleX/ScaleY to the ViewScale
        // property after dividing the ViewScale by 100.
        System.Windows.Media.ScaleTransform scaleTransform = new System.Windows.Media.ScaleTransform();
        // These values apply only until the two bindings below take over ScaleX and ScaleY from
        // ViewScale.
        scaleTransform.ScaleX = 0.01;
        scaleTransform.ScaleY = 0.01;
        BindingOperations.SetBinding(scaleTransform, System.Windows.Media.ScaleTransform.ScaleXProperty
            , binding);
        BindingOperations.SetBinding(scaleTransform, System.Windows.Media.ScaleTransform.ScaleYProperty
            , binding);


        TransformGroup textEditorTransformGroup = new TransformGroup();
        textEditorTransformGroup.Children.Add(scaleTransform);
        // A LayoutTransform, unlike a RenderTransform, makes WPF lay the text area out at its
        // scaled size, so the scrolling extent follows the zoom.
        this.aeFnTextUpdated.TextArea.LayoutTransform = textEditorTransformGroup;


        // Wheel input is passed on to the main window's handler, so this window shares the main
        // window's wheel handling.
        PreviewMouseWheel += ReviewRecords_PreviewMouseWheel;

        // Queued on the dispatcher so the first row is selected after this handler returns; that
        // selection raises dgRecords_SelectionChanged, which loads the record's text.
        Dispatcher.BeginInvoke(() =>
        {
            if (dceasInfoList.Count > 0)
            {
                this.dgRecords.SelectRowByIndex(0, true);
            }
        });
    }

    private void ReviewRecords_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        mainWindow.MainWindow_PreviewMouseWheel(sender, e);
    }

    private void winFunctionEditingChangeRecords_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Saves this window's current placement under its Name so it can be restored by
        // Init_WinStates.
        this.winStates.GetSet_WinState(this.Name, false, new WinState(this, this.Name), true);
    }

    private void bnClose_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    void UpdateDceasInfoList()
    {
        // Buttons are only disabled here when the list is empty and never re-enabled;
        // dgRecords_SelectionChanged sets their enabled state again.
        List<DceasInfo> list = apl.GetDceasInfoList();
        dceasInfoList = list;

        if(dceasInfoList.Count == 0)
        {
            borderChanged.IsEnabled = false;
            bnSelectAll.IsEnabled = false;
            bnSelectNone.IsEnabled = false;
            bnClearHistory.IsEnabled = false;
            bnCloseAndEditFn.IsEnabled = false;
        }
    }

    private void aeFnTextUpdated_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (sender is TextEditor textEditor)
        {
            // Attempt to move the caret to the clicked position
            e.Handled = MainWindow.MoveCaretToMousePosition(textEditor);
        }
    }

    private void bnNoChanges_Click(object sender, RoutedEventArgs e)
    {
        {
            // Properties cannot be passed by ref, so the counter is copied to a local, updated by
            // the MainWindow method and assigned back, which raises PropertyChanged for the
            // counter display.
            int currentChangeNo = CurrentChangeNo;
            mainWindow.fnEdRemoveAllChanges(ref aeFnTextUpdated, ref currentChangeNo, lDCEAS);
            CurrentChangeNo = currentChangeNo;
        }
    }

    private void bnRemoveChange_Click(object sender, RoutedEventArgs e)
    {
        {
            int currentChangeNo = CurrentChangeNo;
            // Same copy-in, copy-out of the counter as the other step buttons.
            mainWindow.fnEdReverseOneChange(ref aeFnTextUpdated, ref currentChangeNo, lDCEAS);
            CurrentChangeNo = currentChangeNo;
        }
    }

    private void bnAddChange_Click(object sender, RoutedEventArgs e)
    {
        {
            int currentChangeNo = CurrentChangeNo;
            mainWindow.fnEdApplyOneChange(ref aeFnTextUpdated, ref currentChangeNo, lDCEAS);
            CurrentChangeNo = currentChangeNo;
        }
    }

    private void bnAllChanges_Click(object sender, RoutedEventArgs e)
    {
        {
            int currentChangeNo = CurrentChangeNo;
            mainWindow.fnEdApplyAllChanges(ref aeFnTextUpdated, ref currentChangeNo, lDCEAS);
            CurrentChangeNo = currentChangeNo;
        }
    }

    private void bnCloseAndEditFn_Click(object sender, RoutedEventArgs e)
    {
        // Guards against the sentinel name, meaning no single record has been selected yet.
        if(fnName.Equals("None Selected"))
        {
            MessageBox.Show("Select a Function Editing Change Record", "Edit Function Version", MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }

        IEnumerable<LayoutAnchorable> layoutAnchorablesQuery = mainWindow.xCadMgrEditors.Layout.Descendents().
            OfType<LayoutAnchorable>();

        // Editor titles carry one marker character before the object name, so a title such as
        // "#Foo" matches fnName "Foo".
        layoutAnchorablesQuery = layoutAnchorablesQuery.Where((LayoutAnchorable c) => c.Title.Substring(1) == fnName);

        // An ambiguous match is reported and nothing is opened or overwritten.
        if (layoutAnchorablesQuery.Count() > 1)
        {
            MessageBox.Show($"More than One ({layoutAnchorablesQuery.Count()}) Editors With Object Name {fnName} Exist!"
                , "Edit Function Version", MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }

        LayoutAnchorable layoutAnchorable = layoutAnchorablesQuery.FirstOrDefault();
        if (layoutAnchorable != null)
        {
            // A leading '#' marks a variable editor, which blocks editing a function of the same
            // name; any other marker is treated as a function editor.
            if (layoutAnchorable.Title.Substring(0, 1) == "#")
            {
                MessageBox.Show($"Variable Named {fnName} Is Being Edited.\n" +
                    $"Cannot edit a function named {fnName} now."
                    , "Edit Function Version", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            else
            {
                //   Editor is open
                if (MessageBox.Show($"Function {fnName} Is Being Edited\n" +
                        $"Click OK To Overwrite It"
                        , "Edit Function Version", MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.Cancel) == MessageBoxResult.OK)
                {
                    // The shown text replaces the text in the editor that is already open, instead
                    // of opening a second editor for the same function.
                    UcAplFnEditor fnEditor = layoutAnchorable.Content as UcAplFnEditor;
                    fnEditor.ApplyFnTextOverride(aeFnTextUpdated.Text);

                    //   Close this dialog
                    this.Close();
                    return;
                }
                else
                {
                    return;
                }
            }
        }

        // No matching editor is open, so a new function editor is opened and given the shown text
        // as its last argument.
        mainWindow.OpenObject(fnName, SessionEditTypes.FunctionLines
            , -1, null
            , null, false
            , null, true
            , aeFnTextUpdated.Text);

        this.Close();
    }

    private void dgRecords_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // With no selection only Select All is usable. One selected row enables everything and
        // loads that record. Several rows allow selection and clearing, but not stepping or
        // editing, since those act on a single record.
        if (dgRecords.SelectedIndex == -1)
        {
            borderChanged.IsEnabled = false;
            bnSelectAll.IsEnabled = true;
            bnSelectNone.IsEnabled = false;
            bnClearHistory.IsEnabled = false;
            bnCloseAndEditFn.IsEnabled = false;
        }
        else if (dgRecords.SelectedItems.Count == 1)
        {
            borderChanged.IsEnabled = true;
            bnSelectAll.IsEnabled = true;
            bnSelectNone.IsEnabled = true;
            bnClearHistory.IsEnabled = true;
            bnCloseAndEditFn.IsEnabled = true;

            DceasInfo dceasInfo = dgRecords.SelectedItem as DceasInfo;
            if (dceasInfo != null)
            {
                fnName = dceasInfo.FnName;
                srcFnText = dceasInfo.currFnText;
                // A new list holding the same Dceas objects, so adding or removing entries does
                // not alter dceasInfo.listDceas.
                lDCEAS = new List<Dceas>();
                foreach (Dceas dceas in dceasInfo.listDceas)
                {
                    lDCEAS.Add(dceas);
                }
                aeFnTextUpdated.Text = srcFnText;
                TotalNChanges = lDCEAS.Count;
                CurrentChangeNo = TotalNChanges;

                this.labelFnText.Content = $"{fnName} Function Text";
            }
        }
        else
        {
            borderChanged.IsEnabled = false;
            bnSelectAll.IsEnabled = true;
            bnSelectNone.IsEnabled = true;
            bnClearHistory.IsEnabled = true;
            bnCloseAndEditFn.IsEnabled = false;
        }
        // Marking the event handled stops this SelectionChanged from bubbling on to parent
        // elements.
        e.Handled = true;
    }

    private void bnSelectAll_Click(object sender, RoutedEventArgs e)
    {
        for (int i = 0; i < dgRecords.Items.Count; i++)
        {
            DgTools.SelectAllRows(dgRecords);
        }

    }

    private void bnSelectNone_Click(object sender, RoutedEventArgs e)
    {
        // Clearing the selection raises dgRecords_SelectionChanged with SelectedIndex -1, which
        // disables the step and edit controls.
        dgRecords.SelectedItems.Clear();
    }

    private void bnClearHistory_Click(object sender, RoutedEventArgs e)
    {
        try {
            // Each selected record is committed through MainWindow, then the editor is cleared and
            // the list is reloaded from apl, selecting the first row if any remain.
            foreach (var selectedItem in dgRecords.SelectedItems)
            {
                DceasInfo dceasInfo = selectedItem as DceasInfo;
                mainWindow.CommitFunctionEditingChanges(dceasInfo);
            }

            aeFnTextUpdated.Document.Text = string.Empty;
            UpdateDceasInfoList();
            if(dceasInfoList.Count > 0)
                dgRecords.SelectedIndex = 0;
        }
        catch
        {

        }
    }

    private void aeFnTextUpdated_PreviewMouseHover(object sender, MouseEventArgs e)
    {
        // The handler removes itself so a hover shows only one tip;
        // aeFnTextUpdated_PreviewMouseHoverStopped attaches it again.
        aeFnTextUpdated.PreviewMouseHover -= aeFnTextUpdated_PreviewMouseHover;

        if (e.Source is TextEditor editorCtl)
        {
            if (e.OriginalSource is TextView textView)
            {
                // Adding the scroll offset converts the mouse point into document visual
                // coordinates, which GetDocumentLineByVisualTop and GetVisualLineFromVisualTop
                // expect.
                var mouse_position = System.Windows.Input.Mouse.GetPosition(textView) + textView.ScrollOffset;
                var vertical_position = mouse_position.Y;
                var clicked_line = textView.GetDocumentLineByVisualTop(vertical_position);
                string wholeLineText = editorCtl.Document.GetText(clicked_line);
                if (!string.IsNullOrWhiteSpace(wholeLineText))
                {
                    var textLine = textView.GetVisualLineFromVisualTop(vertical_position);
                    if (textLine != null)
                    {
                        TextViewPosition visualPos = textLine.GetTextViewPositionFloor(mouse_position, true);
                        TextViewPosition logicalPos = textLine.GetTextViewPosition(mouse_position, true);
                        var vCol = visualPos.VisualColumn;
                        var lCol = logicalPos.VisualColumn; // VisualColumn is index within text line
                        // vCol must index a character of the line; for "abc" (length 3) only
                        // columns 0 to 2 pass, so hovering past the end of a line shows no tip.
                        if (vCol <= (wholeLineText.Length - 1))
                        {
                            {
                                int maxSILevel = 0;
                                maxSILevel = this.mainWindow.SelectedSILevel;
                                // A null result means there is no tip for this position, and the
                                // popup stays closed.
                                string valueTip = OnApl.ValueTip(wholeLineText, vCol, maxSILevel);
                                if (valueTip is not null)
                                {
                                    // Only the first two CRLF-separated parts are shown, one in
                                    // each run of the popup.
                                    string[] valueTipElements = valueTip.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                    runValueTipLine0.Text = valueTipElements[0];
                                    runValueTipLine1.Text = valueTipElements[1];
                                    popupValueTip.PlacementTarget = this as UIElement;
                                    popupValueTip.IsOpen = true;
                                }
                            }
                        }
                    }
                }
            }

        }

    }

    private void aeFnTextUpdated_PreviewMouseHoverStopped(object sender, MouseEventArgs e)
    {
        popupValueTip.IsOpen = false;
        // Removing before adding keeps the handler from being attached twice when the hover ended
        // without the handler having fired.
        aeFnTextUpdated.PreviewMouseHover -= aeFnTextUpdated_PreviewMouseHover;
        if (e.Source is TextEditor editorCtl)
        {
            editorCtl.PreviewMouseHover += aeFnTextUpdated_PreviewMouseHover;
        }
    }

    private void winFunctionEditingChangeRecords_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Any key closes an open tip; Enter is also marked handled, so that press only dismisses
        // the tip.
        if (popupValueTip.IsOpen)
        {
            popupValueTip.IsOpen = false;
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
            }
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// CallerMemberName supplies the caller's name when none is given, but the setters above pass
    /// their property names explicitly.
    /// </summary>
    protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
