/*
 * A find window that searches the text of the workspace's functions and lists those that contain
 * matches, with each matching line, in a data grid. On first activation the window binds to
 * itself, restores its saved state and subscribes to criteria changes from the embedded mini find
 * control. Each time keyboard focus enters the window, that control is reconfigured and the list
 * is rebuilt. RefreshFnList is the single rebuild path; criteria edits, the refresh button and
 * every checkbox toggle all call it. The owning MainWindow supplies function text and name
 * classes, and a double-click on a row asks it to open that function.
 */
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using BrideTo.Core;
using BrideTo.Data;
using ICSharpCode.AvalonEdit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for WinFindInWsFn.xaml
    /// </summary>
    public partial class WinFindInWsFn : Window, INotifyPropertyChanged
    {
        public WinFindInWsFn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Filled in by Init_WinStates on first activation and used again in the Closing handler to
        /// save this window's state.
        /// </summary>
        public MaintWinState.WinStates winStates { get; set; } = null;

        private DataGridRowDetailsVisibilityMode _RowDetailsVisible = DataGridRowDetailsVisibilityMode.VisibleWhenSelected;
        public DataGridRowDetailsVisibilityMode RowDetailsVisible
        {
            get { return _RowDetailsVisible; }
            set { _RowDetailsVisible = value; OnPropertyChanged(); }
        }

        AplSessionOptions _aplSessionOptions = null;
        public AplSessionOptions aplSessionOptions
        {
            get { return _aplSessionOptions; }
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged();

                // Tooltip behavior is reapplied from the new options object each time it is
                // assigned.
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }

        /// <summary>
        /// This same instance is handed to the mini find control in UpdateUcMiniFindRepl, so the
        /// find text and flags edited there are the ones RefreshFnList reads.
        /// </summary>
        AplFindOptions _aplFindOptions = new AplFindOptions();
        public AplFindOptions aplFindOptions
        {
            get { return _aplFindOptions; }
            set { _aplFindOptions = value; OnPropertyChanged(); }
        }

        public string ProductName { get; set; }
        internal Apl apl { get; set; }

        string _TitleText;
        public string TitleText
        {
            get { return _TitleText; }
            set { _TitleText = value; OnPropertyChanged(); }
        }

        int _TotalNOccurs;
        public int TotalNOccurs
        {
            get { return _TotalNOccurs; }
            set { _TotalNOccurs = value; OnPropertyChanged(); }
        }

        int _TotalNFns;
        public int TotalNFns
        {
            get { return _TotalNFns; }
            set { _TotalNFns = value; OnPropertyChanged(); }
        }

        ObservableCollection<FnInfo> _FnsInfoColl = new ObservableCollection<FnInfo>();
        public ObservableCollection<FnInfo> FnsInfoColl
        {
            get { return _FnsInfoColl; }
            set { _FnsInfoColl = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// When true, functions with zero matches are also listed, with NOccurs 0 and no line
        /// entries.
        /// </summary>
        bool _IncludeAllFns = false;
        public bool IncludeAllFns
        {
            get { return _IncludeAllFns; }
            set { _IncludeAllFns = value; OnPropertyChanged(); }
        }

        private void winFindInWsFn_Activated(object sender, EventArgs e)
        {
            // Unsubscribing here makes the setup below run only on the first activation, not each
            // time the window regains activation.
            winFindInWsFn.Activated -= winFindInWsFn_Activated;

            // Binding to itself lets the XAML bind directly to the properties above, whose setters
            // raise PropertyChanged.
            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);

            // The returned WinStates object is kept so the Closing handler can store the window
            // state under the same Name.
            winStates = WinStates.Init_WinStates(winStates, this, Name, false);

            TitleText = ProductName + ": Find Text in " + apl.GetWsname() + " Workspace Functions";

            ucMiniFindRepl_FindInFnsInWs.FindCriteraModified += UcMiniFindRepl_FindInFnsInWs_FindCriteraModified;
        }

        private void UcMiniFindRepl_FindInFnsInWs_FindCriteraModified(object sender, EventArgs e)
        {
            RefreshFnList();
        }

        private void UpdateUcMiniFindRepl()
        {
            var uc = ucMiniFindRepl_FindInFnsInWs;

            // The control needs the owning MainWindow; it is registered there as the most recently
            // used mini find control.
            uc.mainWindow = Owner as MainWindow;
            uc.mainWindow.UpdatePriorUcMiniFindRepl(uc);

            uc.ProductName = ProductName;
            uc.APLColorSet = uc.mainWindow.APLColorSet;
            uc.aplSessionOptions = aplSessionOptions;

            uc.userControlSource = new UserControl();

            // A fresh, unattached TextEditor is paired with a label; this search runs over
            // function text, not over an open editor.
            uc.TextEditorKVP = new KeyValuePair<TextEditor, string>(new TextEditor(), "Find in Functions in Workspace");
            uc.aplFindOptions = aplFindOptions;
            uc.aplFindOptions.FindTextEditor = uc.TextEditorKVP;

            uc.expanderReplace.IsExpanded = false;

            // Replace, next/previous, scope choice and close are hidden because this window only
            // lists all matches at once.
            uc.expanderReplace.Visibility = Visibility.Collapsed;
            uc.bnFindNext.Visibility = Visibility.Collapsed;
            uc.bnFindPrev.Visibility = Visibility.Collapsed;

            uc.radioBnSearchAll.Visibility = Visibility.Collapsed;

            // The scope is forced to SearchAll because the scope radio buttons that could change
            // it are hidden.
            aplFindOptions.FindSearchScope = AplFindOptions.FindSearchScopes.SearchAll;

            uc.radioBnSearchToEnd.Visibility = Visibility.Collapsed;

            uc.radioBnSearchToEnd.Visibility = Visibility.Collapsed;

            uc.bnClose.Visibility = Visibility.Collapsed;

            uc.Visibility = Visibility.Visible;

            uc.BlockUpdateComboBoxFindTextsColor = true; // since we assume no matches are found
        }

        private void winFindInWsFn_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var window = sender as WinFindInWsFn;
            if (window == null) return;

            if (window.IsKeyboardFocusWithin)
            {
                // The rebuild is queued on the dispatcher rather than run inside the focus-change
                // notification; it runs on every focus gain, so the control is reconfigured and
                // the list recomputed each time.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    UpdateUcMiniFindRepl();

                    RefreshFnList();
                }));
            }
        }

        private void winFindInWsFn_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saves the window's current placement as a WinState under its Name in the object
            // obtained on activation.
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
        }

        private void dgFns_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var mainWindow = Owner as MainWindow;

            if (mainWindow != null && dgFns.SelectedIndex != -1)
            {
                var fnInfo = dgFns.SelectedItem as FnInfo;
                if (fnInfo != null)
                {
                    // Opens the selected function in the main window's function editor.
                    mainWindow.OpenObject(fnInfo.FnName, SessionEditTypes.Function);
                }
            }
        }

        private void bnRefreshFnList_Click(object sender, RoutedEventArgs e)
        {
            RefreshFnList();
        }

        /// <summary>
        /// Rebuilds the grid's list from scratch: scans the names, matches each function's text
        /// with the control's regex, and collects per-line results.
        /// </summary>
        private void RefreshFnList()
        {
            var mainWindow = Owner as MainWindow;

            if (mainWindow == null)
            {
                return;
            }

            var fnsInfoColl = new ObservableCollection<FnInfo>();

            var fnNames = apl.SymTab.NameList(true, false, false, 0);

            // Totals are zeroed before the early returns, so an empty find text or a null regex
            // leaves both totals at 0.
            TotalNOccurs = 0;
            TotalNFns = 0;

            if (string.IsNullOrEmpty(aplFindOptions.CurrentFindText))
            {
                return;
            }

            var regEx = ucMiniFindRepl_FindInFnsInWs.GetRegEx(ProductName, aplFindOptions, aplFindOptions.CurrentFindText, false);

            if(regEx == null)
            {
                return; 
            }


            foreach (var fnName in fnNames)
            {
                var fnNameClass = mainWindow.GetFnNameClass(fnName);
                // Locked functions are skipped, so they never appear in the list even when
                // IncludeAllFns is set.
                if (fnNameClass == SessionNameClass.AS_LOCKED)
                {
                    continue;
                }

                var fnText = mainWindow.GetFnText(fnName);

                {
                    var fnLineMatchInfoColl = new ObservableCollection<FnLineMatchInfo>();

                    int fnNOccurs = 0;

                    List<int> newLineIndices;
                       
                    // Match positions are character offsets into fnText, which GetFnLineNo turns
                    // into line numbers.
                    var matchList = ucMiniFindRepl_FindInFnsInWs.GetMatchListSimple(fnText, aplFindOptions, regEx);

                    fnNOccurs = matchList.Count();
                    
                    if (fnNOccurs > 0)
                    {
                        // Offsets of every CRLF, ascending; materialized once because GetFnLineNo
                        // walks the list for each match.
                        newLineIndices = GetAllIndices(fnText, "\r\n").ToList();

                        // Splitting on the same CRLF separator keeps lines[n] aligned with the
                        // line number GetFnLineNo returns.
                        var lines = fnText.Split("\r\n");

                        foreach (var m in matchList)
                        {
                            var fnLineNo = GetFnLineNo(newLineIndices, m.Index);

                            // add each fn line once even if there are more than one match in that fn line
                            if (fnLineMatchInfoColl.Any(elt => elt.FnLineNo == fnLineNo))
                            {
                                continue;
                            }

                            string fnLineText = lines[fnLineNo];

                            fnLineMatchInfoColl.Add(new FnLineMatchInfo() { FnLineNo = fnLineNo, FnLineText = fnLineText });
                        }
                    }

                    // NOccurs counts every match, while the line collection holds each matching
                    // line once, so three matches on one line give NOccurs 3 and a single line
                    // entry.
                    if (fnNOccurs != 0 || IncludeAllFns)
                    {
                        var fnInfo = new FnInfo { FnName = fnName, NOccurs = fnNOccurs, FnLineMatchInfoColl = fnLineMatchInfoColl };

                        // The seven integers taken from this result are passed to the DateTime
                        // constructor in order as year, month, day, hour, minute, second and
                        // millisecond, marked UTC.
                        var quadAT = Quad.AT(apl, new Aval(2), new Aval(fnName));

                        fnInfo.LastFixDate =
                            new DateTime(
                            quadAT.PickInt(0), quadAT.PickInt(1), quadAT.PickInt(2), 
                            quadAT.PickInt(3), quadAT.PickInt(4), quadAT.PickInt(5),
                            quadAT.PickInt(6),
                            DateTimeKind.Utc);

                        fnsInfoColl.Add(fnInfo);

                        TotalNOccurs += fnNOccurs;
                        TotalNFns++;
                    }
                }
            }

            // The new collection replaces the old one in a single assignment, so the grid gets one
            // PropertyChanged instead of one change per added row.
            FnsInfoColl = fnsInfoColl;
        }

        /// <summary>
        /// Returns the 0-based line of a match by counting the newline offsets that lie before it.
        /// For "A\r\nBC\r\nD" the offsets are 1 and 5: a match at 3 fails 3&lt;=1, then passes
        /// 3&lt;=5 and returns 1, while a match at 8 passes neither and returns 2. A match starting
        /// exactly on a CR counts toward the line that CR ends.
        /// </summary>
        private int GetFnLineNo(List<int> newLineIndices, int matchIndex)
        {
            int fnLineNo = 0; // start with 0 for APL comparison

            for (int ndx = 0; ndx < newLineIndices.Count; ndx++)
            {
                if (matchIndex <= newLineIndices[ndx])
                {
                    return fnLineNo;
                }
                fnLineNo++;
            }

            return fnLineNo;
        }

        private IEnumerable<int> GetAllIndices(string source, string matchString)
        {
            // Escaping makes the separator match literally; Regex.Matches yields non-overlapping
            // matches, so each CRLF is reported once. The results are produced lazily as the
            // caller enumerates them.
            matchString = Regex.Escape(matchString);
            foreach (Match match in Regex.Matches(source, matchString))
            {
                yield return match.Index;
            }
        }

        private void bnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void checkBoxIncludeAllFns_Checked(object sender, RoutedEventArgs e)
        {
            RefreshFnList();
        }


        private void checkBoxIncludeAllFns_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshFnList();
        }

        private void checkBoxShowFunctionLinesWithMatches_Checked(object sender, RoutedEventArgs e)
        {
            RefreshFnList();
        }

        private void checkBoxShowFunctionLinesWithMatches_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshFnList();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Toggling row details only rebuilds the list; RowDetailsVisible itself is not changed in
        /// this handler.
        /// </summary>
        private void CheckBoxRowDetailsVisible_OnChecked(object sender, RoutedEventArgs e)
        {
            RefreshFnList();
        }
    }

    public class FnInfo : INotifyPropertyChanged
    {
        string _FnName = "";
        public string FnName
        {
            get { return _FnName; }
            set { _FnName = value; OnPropertyChanged(); }
        }

        int _NOccurs = 0;
        public int NOccurs
        {
            get { return _NOccurs; }
            set { _NOccurs = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Stays at DateTime.MaxValue until RefreshFnList sets it from the function's fix time.
        /// </summary>
        DateTime _LastFixDate = DateTime.MaxValue;
        public DateTime LastFixDate
        {
            get { return _LastFixDate; }
            set { _LastFixDate = value; OnPropertyChanged(); }
        }

        ObservableCollection<FnLineMatchInfo> _FnLineMatchInfoColl = new ObservableCollection<FnLineMatchInfo>();
        public ObservableCollection<FnLineMatchInfo> FnLineMatchInfoColl
        {
            get { return _FnLineMatchInfoColl; }
            set { _FnLineMatchInfoColl = value; OnPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class FnLineMatchInfo : INotifyPropertyChanged
    {
        string _FnLineText;
        public string FnLineText
        {
            get { return _FnLineText; }
            set { _FnLineText = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 0-based, matching both GetFnLineNo's count and the index into the CRLF-split lines.
        /// </summary>
        int _FnLineNo;
        public int FnLineNo
        {
            get { return _FnLineNo; }
            set { _FnLineNo = value; OnPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
