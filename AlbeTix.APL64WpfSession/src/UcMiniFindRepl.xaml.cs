/*
 * Drives a find/replace panel that sits over an AvalonEdit editor. It turns the find text and the
 * option toggles into a .NET Regex, collects the matches in the editor text, filters them by APL
 * token, whole-word, selection and folding rules, and moves the caret and selection to the chosen
 * match. Every operation shares one AplFindOptions instance, which holds the find and replacement
 * history, the current match, the direction and the status text. The target editor is kept in
 * TextEditorKVP and is resolved again from userControlSource before most searches and highlight
 * passes. A find runs FindNextCmd, then FindNext, then FindNextInDoc (or FindNextInDocSelection
 * for selection scope), then GetMatchList, then GoToNextMatch. Highlights are line transformers of
 * two colorizer types, which are added to and removed from the editor's TextView.
 */
using AlbeTix.CseOptions;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Rendering;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Highlighting;
using DiffMatchPatch;
using AlbeTix.Autosave;
using AlbeTix.Common;
using AlbeTix.SessionConfigOpts;
using BrideTo.Base;
using AlbeTix.WpfVisualTreeTools;
using AlbeTix.XMLTools;
using AlbeTix.ObsvCollExtns;
using AlbeTix.WpfDataGridTools;
using BrideTo.Core;
using BrideTo.Data;
using AlbeTix.WpfDialogs;
using AlbeTix.SyntaxHighlighting;

namespace AlbeTix.APL64WpfSession
{
    public partial class
    UcMiniFindRepl : UserControl, INotifyPropertyChanged
    {
        // fields                                                             
        public string ProductName;

        /// <summary>
        /// Handler signature for FindCriteraModified, which this control raises after the match
        /// case, scope, match type or text type toggles change, or after the find text changes.
        /// </summary>
        public delegate void FindCriteraModifiedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Backing field for TextEditorKVP. Only the Key, the editor being searched, is read in
        /// this control. When the editor is resolved again, the Value is set to the literal tag
        /// "SetTextEditor".
        /// </summary>
        private KeyValuePair<TextEditor, string> _TextEditorKVP;
        /// <summary>
        /// Backing field for aplFindOptions. This one object carries the search state that every
        /// find, replace and highlight method reads and writes.
        /// </summary>
        AplFindOptions _aplFindOptions;
        /// <summary>
        /// Backing field for IsCtrlF3. While it is true, UpdateColorizerTransformerMatchOnKeyDown
        /// computes the matches but does not add the all-matches highlight.
        /// </summary>
        bool _isCtrlF3;
        AplSessionOptions _aplSessionOptions;

        /// <summary>
        /// Set by the Find Next and Find Previous buttons. FindNextCmd then leaves focus in the
        /// panel instead of moving it to the editor, and clears the flag, so it applies to one
        /// search only.
        /// </summary>
        private bool FindActionWasFromFindReplaceDialog;
        internal BrideTo.Core.Apl apl;

        // members                                                            
        public UcMiniFindRepl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Host window. It rings the bell, records which panel is open through
        /// UpdatePriorUcMiniFindRepl and supplies OnApl for the token and word tests. FindCmd and
        /// SimulateClose call it without a null check, so it must be set before they run.
        /// </summary>
        public MainWindow mainWindow { get; set; }

        /// <summary>
        /// The control that hosts the searched editor. Its exact runtime type decides how the
        /// TextEditor is located (see GetTextEditorFromUcAplFnEditor) and whether the TextChanged
        /// handler is attached.
        /// </summary>
        public UserControl userControlSource { get; set; }

        /// <summary>
        /// Each set raises PropertyChanged, even when the value does not change. Callers in this
        /// control assign a new pair only when the resolved editor differs from the current Key.
        /// </summary>
        public KeyValuePair<TextEditor, string> TextEditorKVP
        {
            get { return _TextEditorKVP; }
            set
            {
                _TextEditorKVP = value;
                OnPropertyChanged("TextEditorKVP");
            }
        }

        /// <summary>
        /// Registers the visibility switch for the move up/down toggle button. It defaults to true.
        /// </summary>
        public static readonly DependencyProperty ShowToggleBnMoveFindReplUpDownProperty =
        DependencyProperty.Register("ShowToggleBnMoveFindReplUpDown", typeof(bool), typeof(UcMiniFindRepl), new PropertyMetadata(true));

        /// <summary>
        /// control whether or not the Move Find/Replace Up/Down toggle button is visible
        /// </summary>
        public bool ShowToggleBnMoveFindReplUpDown
        {
            get
            {
                return (bool)GetValue(ShowToggleBnMoveFindReplUpDownProperty);
            }
            set
            {
                SetValue(ShowToggleBnMoveFindReplUpDownProperty, value);
            }
        }

        /// <summary>
        /// Registers the icon scale. It defaults to 0.8.
        /// </summary>
        public static readonly DependencyProperty ScalingFactorProperty =
        DependencyProperty.Register("ScalingFactor", typeof(double), typeof(UcMiniFindRepl), new PropertyMetadata(0.8));

        /// <summary>
        /// This will helpful to adapt actual size of icons in Find/Replace UC based on Display resolution
        /// </summary>
        public double ScalingFactor
        {
            get
            {
                return (double)GetValue(ScalingFactorProperty);
            }
            set
            {
                SetValue(ScalingFactorProperty, value);
            }
        }

        /// <summary>
        /// The default AplColorSet is created once in the property metadata, so instances that
        /// never set APLColorSet share that one object.
        /// </summary>
        public static readonly DependencyProperty APLColorSetProperty =
        DependencyProperty.Register("APLColorSet", typeof(AplColorSet), typeof(UcMiniFindRepl), new PropertyMetadata(new AplColorSet()));

        public AplColorSet APLColorSet
        {
            get
            {
                return (AplColorSet)GetValue(APLColorSetProperty);
            }
            set
            {
                SetValue(APLColorSetProperty, value);
            }
        }

        // line delimiter
        public static string lineDelimiter = "\r\n";

        /// <summary>
        /// Raised with an empty EventArgs after any change to the search criteria. The sender is
        /// this control, except in the find combo box handler, which passes the panel it found in
        /// the visual tree.
        /// </summary>
        public event FindCriteraModifiedEventHandler FindCriteraModified;

        public AplFindOptions aplFindOptions
        {
            get { return _aplFindOptions; }
            set
            {
                _aplFindOptions = value;
                OnPropertyChanged("aplFindOptions");
            }
        }

        public bool IsCtrlF3
        {
            get { return this._isCtrlF3; }
            set
            {
                _isCtrlF3 = value;
                OnPropertyChanged("IsCtrlF3");
            }
        }

        /// <summary>
        /// Besides storing the options, the setter reapplies the tooltip behavior.
        /// SetToggleBnMoveFindReplUpDown later reads ViewScale from this object, so it must not be
        /// null when the panel is placed at the bottom.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            get { return _aplSessionOptions; }
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged("aplSessionOptions");
                ToolTipBehavior.SetToolTipBehavior(this, value); // reinitialize the ToolTip behvaior
            }
        }

        /// <summary>
        /// Runs once, because the handler detaches itself. It creates default options if none were
        /// given, syncs the three toggle buttons with the options, normalizes the find history and
        /// points both history indexes at the current texts, then attaches the editor handlers.
        /// </summary>
        private void ucMiniFindRepl_Loaded(object sender, RoutedEventArgs e)
        {
            // execute only once
            this.Loaded -= ucMiniFindRepl_Loaded;

            // Bindings inside mainBorder resolve against this control, so properties such as
            // aplFindOptions and APLColorSet are visible to the XAML.
            mainBorder.DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            // The setup steps below all read aplFindOptions, so a default instance is created
            // first when the host did not supply one.
            if (this.aplFindOptions == null)
            {
                this.aplFindOptions = new AplFindOptions();
            }

            // always reset this when the Find/Replace user control becomes visible                                           
            this.aplFindOptions.FindStatus = "";
            this.SetBnMatchState();
            this.SetBnFindTextType();
            this.SetBnMatchCase();
            // Trims the current text at its first line break, drops empty and multi-line tails
            // from the history, and moves the current text to the front of the list.
            this.UpdateCurrentFindText(this.aplFindOptions.CurrentFindText);
            // Makes sure both history lists hold at least one entry. The IndexOf lookups below
            // then run against a non-empty list.
            this.AssureOneAplFindInfoElt();

            // IndexOf returns -1 when the current text is not in the history, and Math.Max turns
            // that into 0. For example, current text "rho" with history ["", "iota"] gives index
            // 0.
            this.aplFindOptions.AplFindInfoIndex = Math.Max(0, this.aplFindOptions.AplFindTextColl.IndexOf(this.aplFindOptions.CurrentFindText));
            this.aplFindOptions.AplFindReplaceInfoIndex = Math.Max(0, this.aplFindOptions.AplFindReplaceTextColl.IndexOf(this.aplFindOptions.CurrentReplText));

            // Hooks the editor's TextChanged event, so that later edits refresh or remove the
            // match highlighting.
            this.AddTargetTextEditorTextChangedEH();
            // Keeps the cursor in effect at load time. The resize handlers restore it after a
            // drag.
            _cursor = this.Cursor;

            // When the editor itself takes keyboard focus, Key_GotKeyboardFocus ends the
            // find-in-selection session.
            if (this.TextEditorKVP.Key != null)
                this.TextEditorKVP.Key.GotKeyboardFocus += Key_GotKeyboardFocus;
        }

        /// <summary>
        /// False means the next selection-scope search captures the editor's selection again.
        /// FindNextInDocSelection sets it to true, and editor focus resets it.
        /// </summary>
        bool findInSelectionStarted = false;
        /// <summary>
        /// The captured search-in-selection ranges, stored as (start offset, length) pairs in
        /// document offsets.
        /// </summary>
        private List<(int, int)> findInSelectionSegList;
        /// <summary>
        /// Ends a find-in-selection session. The next selection-scope search will capture the
        /// selection again. Every search-in-selection shading transformer is removed, and the view
        /// is redrawn only when at least one was removed.
        /// </summary>
        public void Key_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            findInSelectionStarted = false;
            if (this.TextEditorKVP.Key != null)
            {
                // The matching transformers are copied into a separate list first, so that
                // removing them does not alter the collection being enumerated.
                List<IVisualLineTransformer> ltl = this.TextEditorKVP.Key.TextArea.TextView.LineTransformers.ToList().Where(
                    i => i.GetType() == typeof(AplColorizerTransformerSearchInSelection)).ToList();
                if (ltl.Count > 0)
                {
                    foreach (IVisualLineTransformer ltr in ltl)
                    {
                        this.TextEditorKVP.Key.TextArea.TextView.LineTransformers.Remove(ltr);
                    }
                    // Dispatcher.Invoke runs the redraw synchronously on the control's thread, so
                    // the shading is gone before the handler returns.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.TextEditorKVP.Key.TextArea.TextView.Redraw();
                    }));
                }
            }
        }

        /// <summary>
        /// Button to Set state of the Match Case
        /// </summary>
        void SetBnMatchCase()
        {
            // IsChecked is a nullable bool. A null value matches neither branch and leaves the
            // current fill unchanged.
            if (this.toggleBnMatchCase.IsChecked == true)
            {
                this.rectMatchCase.Fill = (System.Windows.Media.Brush)this.FindResource("CaseSensitive");
            }
            else if (this.toggleBnMatchCase.IsChecked == false)
            {
                this.rectMatchCase.Fill = (System.Windows.Media.Brush)this.FindResource("NotCaseSensitive");
            }
        }

        void toggleBnMatchCase_Click(object sender, RoutedEventArgs e)
        {
            SetBnMatchCase();
            // The match case setting has already changed here, so the highlights are recomputed
            // with the new case rule before listeners are told that the criteria changed.
            UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
            FindCriteraModified?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// SearchSelectedText without a selection falls back to SearchAll. When leaving selection
        /// scope, the current match at the selection start is taken out of the all-matches
        /// highlighting.
        /// </summary>
        void FindScopeChanged_Eh(object sender, RoutedEventArgs e)
        {
            // Every step below needs both the options and a target editor. If either is missing,
            // the scope change is ignored and no event is raised.
            if (this.aplFindOptions != null)
            {
                if (this.TextEditorKVP.Key != null)
                {
                    if (this.aplFindOptions.FindSearchScope == AplFindOptions.FindSearchScopes.SearchSelectedText)
                    {
                        // Selection scope with nothing selected would filter out every match, so
                        // the scope is switched back to SearchAll.
                        if (this.TextEditorKVP.Key.SelectionLength == 0)
                        {
                            this.aplFindOptions.FindSearchScope = AplFindOptions.FindSearchScopes.SearchAll;
                        }
                    }

                    this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
                    // Leaving selection scope drops the captured ranges and their shading. The
                    // next selection-scope search then starts a fresh session.
                    if (this.aplFindOptions.FindSearchScope != AplFindOptions.FindSearchScopes.SearchSelectedText)
                    {
                        findInSelectionSegList?.Clear();
                        this.RemoveAplColorizerTransformerSearchInSelection(this.TextEditorKVP.Key.TextArea);
                        Regex regex = GetRegEx(ProductName, this.aplFindOptions, this.aplFindOptions.CurrentFindText);
                        if (regex != null)
                        {
                            int idx = this.TextEditorKVP.Key.SelectionStart;
                            int len = this.TextEditorKVP.Key.SelectionLength;
                            List<Match> mList = this.GetMatchList(this.userControlSource, this.aplFindOptions, regex);
                            // The selection is usually the current match left by the previous
                            // find. The lookup finds the match that starts exactly at the
                            // selection start. For example, selection start 20 with matches at 4,
                            // 20 and 35 yields the match at 20. Selection start 18 yields null,
                            // and the highlighting is left as it is.
                            Match sMatch = mList.Where(c => c.Index == idx).FirstOrDefault<Match>();
                            if (sMatch != null)
                            {
                                this.RemoveColorizerTransformerMatchAll(this.TextEditorKVP.Key.TextArea);
                                mList.Remove(sMatch);
                                // The all-matches highlight is rebuilt without the current match,
                                // so the current match shows only as the editor selection.
                                this.SetColorizerTransformerMatchAll(APLColorSet, this.TextEditorKVP.Key.TextArea, true, mList);
                                this.TextEditorKVP.Key.TextArea.Caret.BringCaretToView();
                            }
                        }
                    }
                    FindCriteraModified?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Button to Set state of the Match Search Type (tri-state matches Find Dialog)
        /// </summary>
        void SetBnMatchState()
        {
            // Maps the stored search type onto the three-state toggle: true for MatchAplTokens,
            // null for MatchSubstrings, false for MatchWholeWord. Any other value leaves the
            // toggle as it is.
            switch (this.aplFindOptions.FindSearchType)
            {
                case AplFindOptions.FindSearchTypes.MatchAplTokens:
                    this.toggleBnMatch.IsChecked = true;
                    break;

                case AplFindOptions.FindSearchTypes.MatchSubstrings:
                    this.toggleBnMatch.IsChecked = null;
                    break;

                case AplFindOptions.FindSearchTypes.MatchWholeWord:
                    this.toggleBnMatch.IsChecked = false;
                    break;

                default:
                    break;
            }
            // Highlights are recomputed only while the panel is shown. Loaded calls this method
            // and may run while the panel is still collapsed.
            if (this.Visibility == Visibility.Visible)
                this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
        }

        void toggleBnMatch_Click(object sender, RoutedEventArgs e)
        {
            // The toggle cycles through three states. Each state is stored as a search type, and
            // SetBnMatchState then resyncs the button and refreshes the highlights.
            if (this.toggleBnMatch.IsChecked == true)
            {
                this.aplFindOptions.FindSearchType = AplFindOptions.FindSearchTypes.MatchAplTokens;
            }
            else if (this.toggleBnMatch.IsChecked == null)
            {
                this.aplFindOptions.FindSearchType = AplFindOptions.FindSearchTypes.MatchSubstrings;
            }
            else
            {
                this.aplFindOptions.FindSearchType = AplFindOptions.FindSearchTypes.MatchWholeWord;
            }
            SetBnMatchState();
            FindCriteraModified?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Button to Set state of the type of "Find text" to be used                                                      
        /// </summary>
        void SetBnFindTextType()
        {
            // Besides syncing the three-state toggle, this shows the regex row only in
            // RegexExpression mode. In the other modes the row is collapsed to zero height and its
            // buttons are taken out of the tab order.
            switch (this.aplFindOptions.FindTextType)
            {
                case AplFindOptions.FindTextTypes.PlainText:
                    this.toggleBnTextToFindType.IsChecked = null;
                    if (this.Visibility == Visibility.Visible)
                        this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
                    // A fixed zero height hides the regex helper row without removing it from the
                    // grid.
                    this.rowRegex.Height = new GridLength(0);
                    this.bnRegexVerify.IsTabStop = false;
                    this.bnRegexHelp.IsTabStop = false;
                    this.textBlockRegexStorm.IsEnabled = false;
                    break;

                case AplFindOptions.FindTextTypes.RegexExpression:
                    this.toggleBnTextToFindType.IsChecked = true;
                    if (this.Visibility == Visibility.Visible)
                        this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
                    // Auto height lets the regex row take the size its content needs.
                    this.rowRegex.Height = new GridLength(1, GridUnitType.Auto);
                    this.bnRegexVerify.IsTabStop = true;
                    this.bnRegexHelp.IsTabStop = true;
                    this.textBlockRegexStorm.IsEnabled = true;
                    break;

                case AplFindOptions.FindTextTypes.ContainsWildcard:
                    this.toggleBnTextToFindType.IsChecked = false;
                    if (this.Visibility == Visibility.Visible)
                        this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
                    this.rowRegex.Height = new GridLength(0);
                    this.bnRegexVerify.IsTabStop = false;
                    this.bnRegexHelp.IsTabStop = false;
                    this.textBlockRegexStorm.IsEnabled = false;
                    break;
            }
        }

        void toggleBnTextToFindType_Click(object sender, RoutedEventArgs e)
        {
            // Maps the toggle state onto the text type: true is RegexExpression, null is
            // PlainText, false is ContainsWildcard. GetRegEx later reads this setting to decide
            // how to build the pattern.
            if (this.toggleBnTextToFindType.IsChecked == true)
            {
                this.aplFindOptions.FindTextType = AplFindOptions.FindTextTypes.RegexExpression;
            }
            else if (this.toggleBnTextToFindType.IsChecked == null)
            {
                this.aplFindOptions.FindTextType = AplFindOptions.FindTextTypes.PlainText;
            }
            else
            {
                this.aplFindOptions.FindTextType = AplFindOptions.FindTextTypes.ContainsWildcard;
            }
            this.SetBnFindTextType();
            // Recomputes the highlights whether or not the panel is visible, because the pattern
            // built by GetRegEx depends on the text type.
            this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
            FindCriteraModified?.Invoke(this, new EventArgs());
        }

        void bnFindNext_Click(object sender, RoutedEventArgs e)
        {
            // Marks the search as coming from the panel, so FindNextCmd keeps focus in the find
            // box.
            FindActionWasFromFindReplaceDialog = true;
            this.FindNextCmd();
        }

        void bnFindPrev_Click(object sender, RoutedEventArgs e)
        {
            // FindPrevCmd reverses the direction for one search and then runs FindNextCmd, which
            // reads and clears this flag.
            FindActionWasFromFindReplaceDialog = true;
            this.FindPrevCmd();
        }

        void bnUnDo_Click(object sender, RoutedEventArgs e)
        {
            // Each call undoes one editor step. An exception from Undo is swallowed, so the button
            // never surfaces an error.
            if (this.TextEditorKVP.Key.CanUndo)
            {
                try
                {
                    this.TextEditorKVP.Key.Undo();
                }
                catch
                {
                    // don't care
                }
            }
        }

        void bnReDo_Click(object sender, RoutedEventArgs e)
        {
            if (this.TextEditorKVP.Key.CanRedo)
            {
                try
                {
                    this.TextEditorKVP.Key.Redo();
                }
                catch
                {
                    // don't care
                }
            }
        }

        void bnUnDoAll_Click(object sender, RoutedEventArgs e)
        {
            // Undoes step by step until the editor reports that nothing is left to undo. A failing
            // step is swallowed and the loop checks CanUndo again.
            while (this.TextEditorKVP.Key.CanUndo)
            {
                try
                {
                    this.TextEditorKVP.Key.Undo();
                }
                catch
                {
                    // don't care
                }
            }
        }

        void bnReDoAll_Click(object sender, RoutedEventArgs e)
        {
            // Redoes step by step until the editor reports that nothing is left to redo. A failing
            // step is swallowed.
            while (this.TextEditorKVP.Key.CanRedo)
            {
                try
                {
                    this.TextEditorKVP.Key.Redo();
                }
                catch
                {
                    // don't care
                }
            }
        }

        void bnReplace_Click(object sender, RoutedEventArgs e)
        {
            // ReplaceNext needs a current selection. Without one, it shows a message and changes
            // nothing.
            this.ReplaceNext(this.aplFindOptions);
        }

        void bnReplaceAll_Click(object sender, RoutedEventArgs e)
        {
            this.ReplaceAll(this.aplFindOptions);
        }

        /// <summary>
        /// Checks only the text typed in the find combo box. FindReplaceVerifyRegex builds it with
        /// no options, so case and direction settings play no part in the check.
        /// </summary>
        void bnRegexVerify_Click(object sender, RoutedEventArgs e)
        {
            string testText = this.aplComboBoxFindTexts.AplText;
            string errMsg = "";
            if (this.FindReplaceVerifyRegex(testText, out errMsg))
            {
                // Both outcomes use the information icon. Only the message text differs, and on
                // failure it includes the parser's error text.
                MessageBox.Show("Regex Text: " + testText + " verified.", ProductName + ": Find/Replace: Verify Regex Expression", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Regex Text: " + testText + " verification result\r\n" + errMsg, ProductName + ": Find/Replace: Verify Regex Expression", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void bnRegexHelp_Click(object sender, RoutedEventArgs e)
        {
            // With UseShellExecute, the shell opens the address in the handler registered for it.
            // Without it, Process.Start would treat FileName as a program to run.
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                FileName = "https://docs.microsoft.com/en-us/dotnet/standard/base-types/regular-expression-language-quick-reference",
                UseShellExecute = true
            });
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Opens the hyperlink's absolute address through the shell. Marking the event handled
            // stops the default navigation.
            Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = e.Uri.AbsoluteUri
            });
            e.Handled = true;
        }

        void bnClose_Click(object sender, RoutedEventArgs e)
        {
            // The close button and the Escape key take the same path.
            this.SimulateClose();
        }

        /// <summary>
        /// Hides the panel and returns keyboard focus to an editor in the host, then tells the main
        /// window that no panel is open. It works even without a host, but mainWindow must be set.
        /// </summary>
        public void SimulateClose()
        {
            this.Visibility = Visibility.Collapsed;
            if (this.userControlSource != null)
            {
                ICSharpCode.AvalonEdit.Editing.TextArea ta = null;
                // An exact type check is used, so a type derived from UcAplFnEditor takes the
                // generic visual-tree branch below.
                if (this.userControlSource.GetType() == typeof(UcAplFnEditor))
                {
                    UcAplFnEditor editor = (UcAplFnEditor)userControlSource;
                    if (editor.fnStyle == UcAplFnEditor.FnStyle.Compare)
                    {
                        // In Compare style the host holds more than one editor. The nearest Grid
                        // above this panel is found, and focus goes to the first TextEditor inside
                        // that Grid.
                        Grid gr = VTreeTools.FindUpVisualTree<Grid>(this);
                        if (gr != null)
                        {
                            TextEditor te = VTreeTools.FindDownVisualTree<TextEditor>(gr);
                            if (te != null)
                                ta = te.TextArea;
                        }
                    }
                    else
                    {
                        ta = editor.APLTextEditor.TextArea;
                    }
                }

                else
                {
                    // For any other host, focus goes to the first TextArea found below the host in
                    // the visual tree.
                    ta = VTreeTools.FindDownVisualTree<ICSharpCode.AvalonEdit.Editing.TextArea>(userControlSource);
                }

                if (ta != null)
                    ta.Focus();
            }
            // Clears the main window's record of an open panel. FindCmd set it when the panel was
            // shown.
            this.mainWindow.UpdatePriorUcMiniFindRepl(null);
        }

        /// <summary>
        /// When the panel is hidden, it is shown and then this method is called again, so the
        /// visible branch runs. A selection in the editor sets the scope to SearchSelectedText, and
        /// no selection sets it to SearchAll.
        /// </summary>
        public void FindCmd(ICSharpCode.AvalonEdit.Editing.TextArea ta = null, bool isReplaceCmd = false)
        {
            // if the mini Find/Replace user control (UC) is visible then update the CurrentFind/ReplaceText from the combo boxes
            if (this.Visibility == Visibility.Visible)
            {
                // When already visible, the panel does not search. It trims and reorders the find
                // history, opens the replace section only for a replace command, positions itself
                // and focuses the find box.
                this.UpdateCurrentFindText(this.aplFindOptions.CurrentFindText);
                // Setting this from isReplaceCmd means a plain find also collapses a replace
                // section that was open.
                this.expanderReplace.IsExpanded = isReplaceCmd;
                this.SetToggleBnMoveFindReplUpDown();
                this.aplComboBoxFindTexts.aplComboBox.Focus();
                return;
            }
            else
            {
                // Resolves the text area in order: the argument, then the tracked editor, then the
                // focused element, but only if it is exactly a TextArea. If none is found, the
                // command does nothing.
                if (ta == null)
                {
                    if (this.TextEditorKVP.Key != null)
                    {
                        ta = this.TextEditorKVP.Key.TextArea;
                    }
                    else
                    {
                        IInputElement iel = Keyboard.FocusedElement;
                        if (iel != null && iel.GetType() == typeof(ICSharpCode.AvalonEdit.Editing.TextArea))
                        {
                            ta = (ICSharpCode.AvalonEdit.Editing.TextArea)iel;
                        }
                    }
                }

                if (ta != null)
                {
                    // Records this panel with the main window before showing it. SimulateClose
                    // clears the record again.
                    this.mainWindow.UpdatePriorUcMiniFindRepl(this); // status the prior user control when we launch

                    // The panel must be made visible before the recursive call at the end of this
                    // branch, so that call takes the visible branch and stops.
                    this.Visibility = Visibility.Visible;
                    // A selection is pushed to the front of the find history before the scope
                    // below is chosen from that same selection.
                    this.PrepareTextToFind(ta, isReplaceCmd);

                    this.aplFindOptions.FindSearchScope = ta.Selection.Length > 0 ? AplFindOptions.FindSearchScopes.SearchSelectedText : AplFindOptions.FindSearchScopes.SearchAll;

                    // Draws the highlights for the new scope before the visible branch focuses the
                    // find box.
                    this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
                    // Runs the visible branch once: it trims the history, sets the replace
                    // expander and focuses the find box. The recursion depth is always one.
                    this.FindCmd(ta, isReplaceCmd);
                }
            }
        }

        public void ReplaceCmd(ICSharpCode.AvalonEdit.Editing.TextArea ta = null)
        {
            // Same path as find, but the replace section is expanded.
            this.FindCmd(ta, true);
        }

        /// <summary>
        /// Fills the find history from the editor selection, or restores the current find and
        /// replacement texts from the stored indexes when nothing is selected. The
        /// expandExpanderReplace argument is not read here.
        /// </summary>
        private void PrepareTextToFind(ICSharpCode.AvalonEdit.Editing.TextArea ta, bool expandExpanderReplace = false)
        {
            ICSharpCode.AvalonEdit.TextEditor te = VTreeTools.FindUpVisualTree<ICSharpCode.AvalonEdit.TextEditor>(ta);
            if (ta.Selection.Length > 0)
            {
                // Only the first selection segment is used, so for a rectangular selection the
                // text comes from its top row.
                SelectionSegment s = ta.Selection.Segments.First<SelectionSegment>();
                string str = ta.Document.Text.Substring(s.StartOffset, s.EndOffset - s.StartOffset);
                // Only the text before the first line break is kept. For example, a selection
                // "rho\r\niota" becomes "rho".
                if (str.Contains(Environment.NewLine))
                {
                    str = str.Substring(0, str.IndexOf(Environment.NewLine));
                }

                // Empty entries are dropped and the selected text goes to the front without a
                // duplicate check. UpdateCurrentFindText removes one earlier copy when it runs.
                ObservableCollection<string> strTextsColl = this.aplFindOptions.AplFindTextColl.Where<string>(e => !String.IsNullOrEmpty(e)).ToObservableCollection<string>();

                strTextsColl.Insert(0, str);

                // Keeps at most FindTextListMaxElts entries, dropping the oldest. For example, a
                // limit of 10 with 11 entries after the insert keeps the first 10.
                int C = Math.Min(this.aplFindOptions.FindTextListMaxElts, strTextsColl.Count);
                strTextsColl = strTextsColl.Take<string>(C).ToObservableCollection<string>();
                this.aplFindOptions.AplFindTextColl = strTextsColl;
            }
            else
            {
                // update CurrentFindText property
                if (this.aplFindOptions.AplFindTextColl.Count > 0)
                {
                    // The stored index is clamped into the list's range. With 3 entries, index 7
                    // selects entry 2 and index -1 selects entry 0.
                    this.aplFindOptions.CurrentFindText = this.aplFindOptions.AplFindTextColl[Math.Max(0, Math.Min(this.aplFindOptions.AplFindTextColl.Count - 1, this.aplFindOptions.AplFindInfoIndex))];
                }
            }

            // update CurrentReplText property
            if (this.aplFindOptions.AplFindReplaceTextColl.Count > 0)
            {
                // Applies the same clamping to the replacement history, so a stale index never
                // goes out of range.
                this.aplFindOptions.CurrentReplText = this.aplFindOptions.AplFindReplaceTextColl[Math.Max(0, Math.Min(this.aplFindOptions.AplFindReplaceTextColl.Count - 1, this.aplFindOptions.AplFindReplaceInfoIndex))];
            }
        }

        public void FindPrevCmd()
        {
            // Flips the direction for one search and then restores the saved value, so the stored
            // direction stays unchanged. GetRegEx reads FindSearchForward to decide on
            // RightToLeft.
            bool b = this.aplFindOptions.FindSearchForward;
            if (b)
            {
                this.aplFindOptions.FindSearchForward = false;
            }
            else
            {
                this.aplFindOptions.FindSearchForward = true;
            }

            this.FindNextCmd();
            this.aplFindOptions.FindSearchForward = b;
        }

        /// <summary>
        /// Runs one search and reports the result. Checks run in order: no editor, empty editor
        /// text, empty find text, then no match. The first failure sets the matching status text,
        /// rings the bell once and stops.
        /// </summary>
        public void FindNextCmd(AplFindOptions _aplFindOptions = null)
        {
            if (_aplFindOptions != null)
            {
                // A caller can pass the options object to use. It replaces the stored one for this
                // search and for all later ones.
                this.aplFindOptions = _aplFindOptions;
            }

            this.AssureOneAplFindInfoElt();
            // The pending status is set first. Every path below then overwrites it with the final
            // outcome.
            this.aplFindOptions.FindStatus = this.aplFindOptions.FindStatusTxtSearchPending;

            if (this.TextEditorKVP.Key == null)
            {
                this.aplFindOptions.FindStatus = this.aplFindOptions.FindStatusTxtEmptySearchTarget;
                this.mainWindow?.OnApl_OnBell(1);
                return;
            }
            if (this.TextEditorKVP.Key.Text.Length == 0)
            {
                this.aplFindOptions.FindStatus = this.aplFindOptions.FindStatusTxtEmptySearchTarget;
                this.mainWindow?.OnApl_OnBell(1);
                return;
            }
            if (String.IsNullOrEmpty(this.aplFindOptions.CurrentFindText))
            {
                this.aplFindOptions.FindStatus = this.aplFindOptions.FindStatusTxtEmptyTextToFindSelected;
                this.mainWindow?.OnApl_OnBell(1);
                return;
            }
            // FindNext resolves the pattern, selects the found text and scrolls to it. False
            // covers both "no match" and a pattern that could not be built; in the latter case
            // FindNext has already set its own status, which is then overwritten here.
            if (!this.FindNext(this.aplFindOptions, false, true, true))
            {
                this.aplFindOptions.FindStatus = this.aplFindOptions.FindStatusTxtNoMatchesFound;
                this.mainWindow?.OnApl_OnBell(1);
                return;
            }
            this.aplFindOptions.FindStatus = this.aplFindOptions.FindStatusTxtMatchFound;

            // A search started from a panel button leaves focus in the find box, where FindNext
            // put it. A keyboard-driven search moves focus into the editor.
            if (this.FindActionWasFromFindReplaceDialog)
            {
                this.FindActionWasFromFindReplaceDialog = false;
            }
            else
            {
                this.TextEditorKVP.Key.TextArea.Focus();
            }
        }

        /// <summary>
        /// Picks the editor to search inside a UcAplFnEditor. Open style uses functionEditor. Any
        /// other style uses the prior editor while keyboard focus is inside gridComparePrior, and
        /// the current editor otherwise. The cast throws if the host is of another type, so callers
        /// check the type first.
        /// </summary>
        private ICSharpCode.AvalonEdit.TextEditor GetTextEditorFromUcAplFnEditor(UserControl userControlSource)
        {
            ICSharpCode.AvalonEdit.TextEditor te;
            UcAplFnEditor ufne = (UcAplFnEditor)userControlSource;
            if (ufne.fnStyle == UcAplFnEditor.FnStyle.Open)
                te = ufne.functionEditor;
            else
            {
                if (ufne.gridComparePrior.IsKeyboardFocusWithin)
                    te = ufne.avEditPrior;
                else
                    te = ufne.avEditCurr;
            }
            return te;
        }

        /// <summary>
        /// Searches for the selected text, or without a selection selects the nearest token, in the
        /// given direction. Scope and direction are overridden only for the selected-text search
        /// and restored afterwards.
        /// </summary>
        public void FindNextTokenCmd(bool searchForward = true)
        {
            if (this.aplFindOptions == null)
            {
                return;
            }

            ICSharpCode.AvalonEdit.TextEditor te;
            if (this.userControlSource.GetType() == typeof(UcAplFnEditor))
            {
                te = this.GetTextEditorFromUcAplFnEditor(this.userControlSource);
            }
            else
            {
                te = VTreeTools.FindDownVisualTree<ICSharpCode.AvalonEdit.TextEditor>(this.userControlSource);
            }

            if (te == null)
            {
                return;
            }
            // The caret moves to the selection end when searching forward and to the start when
            // searching backward, so the current occurrence is not found again. For example,
            // selection 5 to 8 forward puts the caret at 8.
            if (te.SelectionLength > 0)
            {
                if (searchForward)
                {
                    te.CaretOffset = te.SelectionStart + te.SelectionLength;
                }
                else
                {
                    te.CaretOffset = te.SelectionStart;
                }

                // Selections with several segments or several lines are not used as find text. The
                // caret has already moved by this point.
                if (te.TextArea.Selection.Segments.Count<ISegment>() > 1)
                {
                    return;
                }
                if (te.TextArea.Selection.IsMultiline)
                    return;
                string selText = te.TextArea.Selection.GetText();

                // update the current find text in the Find text combo box
                this.UpdateCurrentFindText(selText);
                // Scope, direction and match case are saved here, forced to a whole-document
                // search in the requested direction, and restored right after the find.
                AplFindOptions.FindSearchScopes priorFindSearchScope = this.aplFindOptions.FindSearchScope;
                this.aplFindOptions.FindSearchScope = AplFindOptions.FindSearchScopes.SearchAll;
                bool priorFindSearchForward = this.aplFindOptions.FindSearchForward;
                this.aplFindOptions.FindSearchForward = searchForward;
                bool priorMatchCase = this.aplFindOptions.MatchCase;
                this.FindNextCmd(this.aplFindOptions);

                this.aplFindOptions.FindSearchScope = priorFindSearchScope;
                this.aplFindOptions.FindSearchForward = priorFindSearchForward;
                this.aplFindOptions.MatchCase = priorMatchCase;
                this.SetBnMatchCase();
                // Only the editor selection marks the found occurrence. The all-matches highlight
                // that FindNext drew is removed.
                this.RemoveAllColorizerTransformerMatch(this.aplFindOptions, te.TextArea);

                //  position the caret
                te.SelectionStart = Math.Max(0, te.CaretOffset - selText.Length);
                // The caret sits at the end of the found text, so the selection is rebuilt
                // backwards from it. For example, caret 23 with selected text "abc" gives
                // selection 20 to 23.
                te.SelectionLength = selText.Length;
                if (!searchForward)
                {
                    // For a backward search, the caret is moved to the start of the found text.
                    te.CaretOffset = Math.Max(0, te.CaretOffset - selText.Length);
                }
            }

            else
            {
                string token;
                int tokenOffset;
                // FindToken reports the token text and its offset in the editor text, starting the
                // scan at the caret.
                if (this.FindToken(te.Text, te.CaretOffset, searchForward, out token, out tokenOffset))
                {
                    // update the current find text in the Find text combo box
                    this.UpdateCurrentFindText(token);

                    // Unlike the selection branch, this direction stays in the options after the
                    // command.
                    this.aplFindOptions.FindSearchForward = searchForward;
                    this.RemoveAllColorizerTransformerMatch(this.aplFindOptions, te.TextArea);

                    te.SelectionStart = tokenOffset;
                    te.SelectionLength = token.Length;
                    if (!searchForward)
                    {
                        // After a backward token search, the caret sits at the token start rather
                        // than its end.
                        te.CaretOffset = Math.Max(0, tokenOffset);
                    }

                    return;
                }
                else
                {
                    // no need to bother       
                    return;
                }
            }


        }

        /// <summary>
        /// Picks the token scanner from the options. With FindWordAndTokenAlgorithmIsAplWin set,
        /// the main window's interpreter does the scan, called synchronously through the Dispatcher
        /// and returning (found, offset, token). Otherwise the local scanner runs.
        /// </summary>
        private bool FindToken(string context, int offset, bool searchForward, out string token, out int tokenOffset)
        {
            token = "";
            tokenOffset = 0;
            if (this.aplFindOptions.FindWordAndTokenAlgorithmIsAplWin)
            {
                Tuple<bool, int, string> rslt = this.Dispatcher.Invoke(new Func<Tuple<bool, int, string>>(
                () => this.mainWindow.OnApl.FindNextToken(context, offset, searchForward)));
                tokenOffset = rslt.Item2;
                token = rslt.Item3;
                return rslt.Item1;
            }
            else
            {
                return this.FindTokenAPL64(context, offset, searchForward, out token, out tokenOffset);
            }
        }

        /// <summary>
        /// Local token scanner. Forward, it returns the shortest token at the earliest start
        /// position at or after offset. Backward, it repeats the forward scan from positions moving
        /// left and accepts the first token that starts before offset. Empty text never yields a
        /// token.
        /// </summary>
        private bool FindTokenAPL64(string context, int offset, bool searchForward, out string token, out int tokenOffset)
        {
            token = null;
            tokenOffset = 0;
            if (String.IsNullOrEmpty(context))
            {
                return false;
            }

            if (searchForward)
            {
                // boundary case, bump to the start
                if (offset == context.Length)
                {
                    // A caret at the very end wraps around, so a forward scan starts at 0.
                    offset = 0;
                }

                tokenOffset = offset;
                while (tokenOffset < context.Length)
                {
                    // For each start position, every length up to the end of the text is tested,
                    // shortest first. The work therefore grows with the square of the remaining
                    // text.
                    for (int i = 1; i <= context.Length - tokenOffset; i++)
                    {
                        // The token is assigned before it is tested. When the scan fails, token
                        // holds the last substring tried, and callers ignore it.
                        token = context.Substring(tokenOffset, i);
                        if (this.IsAplToken(context, tokenOffset, i))
                        {
                            return true;
                        }
                    }
                    tokenOffset++;
                }

                return false;
            }

            // boundary case, bump to the end
            if (offset == 0)
            {
                // A caret at 0 wraps to the end of the text for a backward scan.
                offset = context.Length;
            }

            //boundary case, move up one char
            if (offset == context.Length && context.Length > 1)
            {
                // Starts one character before the end. A token must start before this limit to be
                // accepted.
                offset--;
            }

            // Each step runs a forward scan from tokenOffset and accepts the result only if it
            // starts before offset. For example, with offset 10 the scan tries 10, then 9, and so
            // on, and stops at the first forward hit that starts at 9 or earlier. The forward scan
            // goes through FindToken, so it follows the same algorithm setting.
            tokenOffset = offset;
            while (tokenOffset >= 0)
            {
                int tOff;
                bool isToken = this.FindToken(context, tokenOffset, true, out token, out tOff);
                if (isToken && tOff < offset)
                {
                    tokenOffset = tOff;
                    return true;
                }
                tokenOffset--;
            }

            return false;
        }

        /// <summary>
        /// Normalizes the find history. Each entry is cut at its first line feed, empty entries are
        /// dropped, and the list is capped at FindTextListMaxElts before findText, or the current
        /// text when findText is empty, is moved to the front.
        /// </summary>
        private void UpdateCurrentFindText(string findText = null)
        {
            if (!String.IsNullOrEmpty(this.aplFindOptions.CurrentFindText) && this.aplFindOptions.CurrentFindText.Contains("\n"))
            {
                // The current text loses everything from its first line feed. For example,
                // "rho\niota" becomes "rho".
                this.aplFindOptions.CurrentFindText = this.aplFindOptions.CurrentFindText.Substring(0, this.aplFindOptions.CurrentFindText.IndexOf("\n"));
            }

            if (String.IsNullOrEmpty(findText))
            {
                findText = this.aplFindOptions.CurrentFindText;
            }

            ObservableCollection<string> bindingStrings = new ObservableCollection<string>();

            for (int i = 0; i < this.aplFindOptions.AplFindTextColl.Count; i++)
            {
                string findS = this.aplFindOptions.AplFindTextColl[i];
                if (findS.Contains("\n"))
                {
                    findS = findS.Substring(0, findS.IndexOf("\n"));
                }

                if (!String.IsNullOrEmpty(findS))
                {
                    bindingStrings.Add(findS);
                }
                // The cap applies to the entries already in the history. When findText is new,
                // inserting it can make the list one longer than the cap.
                if (bindingStrings.Count == this.aplFindOptions.FindTextListMaxElts)
                {
                    break;
                }
            }

            if (!String.IsNullOrEmpty(findText))
            {
                // Remove takes out only the first equal entry, and the insert then puts findText
                // at index 0. For example, ["b", "a", "c"] with findText "a" becomes ["a", "b",
                // "c"].
                bindingStrings.Remove(findText);
                bindingStrings.Insert(0, findText);
            }
            this.aplFindOptions.AplFindTextColl = bindingStrings;
        }

        /// <summary>
        /// Guarantees that each history list holds at least one entry, an empty string, and resets
        /// that list's index to 0. Lists that already hold entries are left unchanged.
        /// </summary>
        public void AssureOneAplFindInfoElt()
        {
            // always have a "" in the collection of finds
            if (this.aplFindOptions.AplFindTextColl.Count == 0)
            {
                this.aplFindOptions.AplFindTextColl.Add(String.Empty);
                this.aplFindOptions.AplFindInfoIndex = 0;
            }

            if (this.aplFindOptions.AplFindReplaceTextColl.Count == 0)
            {
                this.aplFindOptions.AplFindReplaceTextColl.Add(String.Empty);
                this.aplFindOptions.AplFindReplaceInfoIndex = 0;
            }
        }

        /// <summary>
        /// update current find text depending on current find info index
        /// </summary>
        private void GetCurrentFindText()
        {

            // update the current find text's selected index
            if (String.IsNullOrEmpty(this.aplFindOptions.CurrentFindText))
            {
                // Acts only when no current text is set. Index -1 takes the first history entry
                // and sets the index to 0 if that entry is non-empty. An index in range takes its
                // entry. An out-of-range index leaves the current text empty.
                if (this.aplFindOptions.AplFindInfoIndex == -1)
                {
                    this.aplFindOptions.CurrentFindText = this.aplFindOptions.AplFindTextColl.FirstOrDefault<string>("");
                    if (!String.IsNullOrEmpty(this.aplFindOptions.CurrentFindText))
                    {
                        this.aplFindOptions.AplFindInfoIndex = 0;
                    }
                }
                else if (this.aplFindOptions.AplFindInfoIndex < this.aplFindOptions.AplFindTextColl.Count<string>())
                {
                    this.aplFindOptions.CurrentFindText = this.aplFindOptions.AplFindTextColl[this.aplFindOptions.AplFindInfoIndex];
                }

            }
        }

        /// <summary>
        /// Replaces the match under the current selection and then moves on to the next match. The
        /// caret is put at the selection start so that FindNext finds the selected occurrence
        /// itself. For example, with "abc" selected at 10 and replacement "wxyz", text 10 to 13 is
        /// replaced and the caret lands at 14.
        /// </summary>
        public void ReplaceNext(AplFindOptions aplFindOptions)
        {

            this.GetCurrentFindText();
            if (String.IsNullOrEmpty(aplFindOptions.CurrentFindText) ||
                (this.TextEditorKVP.Key == null || this.TextEditorKVP.Key.Text.Length == 0))
            {
                // Without find text or editor content, the bell rings and the document is left
                // unchanged.
                this.mainWindow?.OnApl_OnBell(1);
                return;
            }

            // Note: ReplaceNeeds a Selection to Replace - caret position alone does not indicate a searchword has been found
            if (this.TextEditorKVP.Key.SelectionLength > 0)
            {
                // Force the caret to be at the start of the highlighted match
                this.TextEditorKVP.Key.CaretOffset = this.TextEditorKVP.Key.SelectionStart;
            }
            else
            {
                // A caret alone does not show that a match is current, so the replacement is
                // refused until a find has selected one.
                MessageBox.Show("No match is currently selected. Find a match.", ProductName + ": Replace One Match", MessageBoxButton.OK);
                return;
            }

            // find that match and ...
            bool wasFound = this.FindNext(aplFindOptions, false, true, true);
            // If the selected text no longer matches, nothing is replaced, but the search for the
            // next match below still runs.
            if (wasFound)
            {
                // The start and length of the replaced range are taken from the current match.
                int _sSEltOff = aplFindOptions.CurrentMatch.Index;
                // ... replace it with the text provided
                if (String.IsNullOrEmpty(aplFindOptions.CurrentReplText))
                {
                    // An empty replacement text removes the matched span instead of replacing it.
                    this.TextEditorKVP.Key.Document.Remove(_sSEltOff, aplFindOptions.CurrentMatch.Length);
                }
                else
                {
                    // The span comes from CurrentMatch, the match that FindNext found, not from
                    // the editor selection.
                    this.TextEditorKVP.Key.Document.Replace(_sSEltOff, aplFindOptions.CurrentMatch.Length, aplFindOptions.CurrentReplText);
                }

                // and position the caret
                this.TextEditorKVP.Key.CaretOffset = Math.Min(this.TextEditorKVP.Key.Document.TextLength, _sSEltOff + aplFindOptions.CurrentReplText.Length);
            }

            // now find the next match
            this.FindNext(aplFindOptions, false, true, true);
            // Scrolls so that the caret left by the follow-up search is in view.
            this.ScrollToCaretOffset(aplFindOptions);
        }

        /// <summary>
        /// Finds and selects the next match. It builds the pattern, makes sure the TextChanged
        /// handler is attached, runs the document search, returns focus to the find box, then
        /// selects the found text and scrolls to the caret. Returns true only when a match was
        /// selected.
        /// </summary>
        private bool FindNext(AplFindOptions aplFindOptions, bool stopIfReplace = false, bool addColor = true, bool selectFoundText = true)
        {

            // get the current FindText if it's not already there
            this.GetCurrentFindText();
            if (aplFindOptions.CurrentFindText == null)
            {
                return false;
            }

            // A null pattern means the find text could not be made into a regex. The status then
            // says so, the bell rings, and no search runs.
            Regex regex = this.GetRegEx(ProductName, aplFindOptions, aplFindOptions.CurrentFindText);
            if (regex == null)
            {
                aplFindOptions.FindStatus = aplFindOptions.FindStatusTxtRegExDeemedDefective;
                this.mainWindow?.OnApl_OnBell(1);
                return false; // ensure this is our failure to do our job
            }
            bool ret = false;
            if (this.userControlSource != null && this.TextEditorKVP.Key != null)
            {
                this.AddTargetTextEditorTextChangedEH();
                // The document search moves the caret to the found match, or leaves it in place
                // when nothing is found.
                ret = this.FindNextInDoc(aplFindOptions, regex, stopIfReplace);

                // reassure combobox text box keeps its focus
                TextBox tb = this.aplComboBoxFindTexts.GetComboBoxTextBox();
                if (tb != null)
                {
                    tb.Focus();
                    // Focus goes back to the find box with its caret at the end of the text, so
                    // typing keeps extending the search text.
                    tb.CaretIndex = (tb.Text == null) ? 0 : tb.Text.Length;
                }

                // our task here is to select the text that we have found
                if (ret)
                {
                    // After GoToNextMatch, the caret sits at the end of the match.
                    int _selEltOff = this.TextEditorKVP.Key.CaretOffset;
                    this.UpdateComboBoxFindTextsColor(ret, this.aplComboBoxFindTexts);

                    // The selection is rebuilt from the caret using the length of the find text.
                    // For example, caret 23 with find text "abc" selects 20 to 23.
                    this.TextEditorKVP.Key.SelectionLength = 0;
                    this.TextEditorKVP.Key.SelectionStart = Math.Max(0, _selEltOff - aplFindOptions.CurrentFindText.Length);
                    this.TextEditorKVP.Key.SelectionLength = aplFindOptions.CurrentFindText.Length;
                    // In a backward search, the caret is moved to the start of the selected text
                    // so the next backward search begins before it.
                    if (regex.Options.HasFlag(RegexOptions.RightToLeft))
                        this.TextEditorKVP.Key.CaretOffset = Math.Max(0, this.TextEditorKVP.Key.CaretOffset - aplFindOptions.CurrentFindText.Length);
                }

                this.ScrollToCaretOffset(aplFindOptions);
            }
            return ret;
        }

        private void UcMiniFindRepl_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the panel. The key is not marked handled, so it continues to other
            // handlers.
            if (e.Key == Key.Escape)
            {
                this.SimulateClose();
            }

            if (e.Key == Key.Enter || e.Key == Key.Enter)
            {
                // Only Shift+Enter is taken over, as Find Previous. Enter with no modifier is not
                // handled here.
                if (Keyboard.Modifiers == ModifierKeys.Shift && Keyboard.Modifiers != ModifierKeys.Control && Keyboard.Modifiers != ModifierKeys.Alt && Keyboard.Modifiers != ModifierKeys.Windows)
                {
                    this.bnFindPrev_Click(null, null);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Attaches Te_TextChanged to the tracked editor, but only for the host types listed. An
        /// editor tracked earlier is detached first. The handler is removed before it is added, so
        /// repeated calls (FindNext makes one per search) leave exactly one subscription.
        /// </summary>
        private void AddTargetTextEditorTextChangedEH()
        {
            if (this.userControlSource != null && this.TextEditorKVP.Key != null)
            {

                if (this.userControlSource.GetType() == typeof(UCAeSessionCommandLine) ||
                   this.userControlSource.GetType() == typeof(UcAplFnEditor) || // Find Replace
                    this.userControlSource.GetType() == typeof(UCVEdit) ||
                    this.userControlSource.GetType() == typeof(UCDocStyleSessionHistory) ||
                    this.userControlSource.GetType() == typeof(UcDebuggerFn) ||
                    this.userControlSource.GetType() == typeof(UCAeSessionHistoryRow))
                {
                    // program logic removes, adds (via this control) und subsequently re-adds the eh
                    if (this.priorTextEditor != this.TextEditorKVP.Key && this.priorTextEditor != null)
                    {
                        this.priorTextEditor.TextChanged -= Te_TextChanged;
                    }
                    this.priorTextEditor = this.TextEditorKVP.Key;

                    this.priorTextEditor.TextChanged -= Te_TextChanged;
                    this.priorTextEditor.TextChanged += Te_TextChanged;
                }
            }
        }

        /// <summary>
        /// While true, a failed search no longer turns the find box text red. Successful searches
        /// still set it back to black.
        /// </summary>
        public bool BlockUpdateComboBoxFindTextsColor { get; set; } = false;
        private void UpdateComboBoxFindTextsColor(bool wasFound, UcAplComboBox aplComboBoxFindTexts)
        {
            // Every call builds a new brush, black by default and red only for a failed search
            // that is not blocked, and resets the font weight to normal.
            SolidColorBrush scb = new SolidColorBrush();
            scb.Color = Colors.Black;
            FontWeight fw = FontWeights.Normal;
            if (!wasFound && !this.BlockUpdateComboBoxFindTextsColor)
            {
                scb.Color = Colors.Red;
            }
            aplComboBoxFindTexts.AplComboBoxForeground = scb;
            aplComboBoxFindTexts.FontWeight = fw;
        }

        /// <summary>
        /// The editor that currently holds the Te_TextChanged subscription.
        /// </summary>
        private TextEditor priorTextEditor;
        /// <summary>
        /// Chooses the next match relative to the caret, wrapping around when no match lies ahead.
        /// Text in the find box replaces the current find text first. Selection scope is handed to
        /// FindNextInDocSelection.
        /// </summary>
        private bool FindNextInDoc(AplFindOptions aplFindOptions, Regex regex, bool stopIfReplace, bool addColorizer = true)
        {
            if (!String.IsNullOrEmpty(this.aplComboBoxFindTexts.aplComboBox.Text))
            {
                aplFindOptions.CurrentFindText = this.aplComboBoxFindTexts.aplComboBox.Text;
            }
            UpdateCurrentFindText(aplFindOptions.CurrentFindText);

            if (aplFindOptions.FindSearchScope == AplFindOptions.FindSearchScopes.SearchSelectedText)
                return FindNextInDocSelection(aplFindOptions, regex, stopIfReplace, addColorizer);

            // handle backwards ... move the CareOffset back (but not before zero)
            if (regex.Options.HasFlag(RegexOptions.RightToLeft) && aplFindOptions.CurrentMatch != null)
            {
                // Without this step, a backward search would find the match that ends at the caret
                // again. For example, after a match at 20 for "abc", the caret moves from 23 to 20
                // and the next candidate must start before 20.
                this.TextEditorKVP.Key.CaretOffset = Math.Max(0, this.TextEditorKVP.Key.CaretOffset - aplFindOptions.CurrentFindText.Length);
            }

            int priorCaretOffset = this.TextEditorKVP.Key.CaretOffset;
            int nextStartOffset = this.TextEditorKVP.Key.CaretOffset;
            List<Match> mList = this.GetMatchList(this.userControlSource, aplFindOptions, regex);

            // handle zero matches
            if (mList.Count == 0)
            {
                aplFindOptions.CurrentMatch = null;
                aplFindOptions.FindStatus = aplFindOptions.FindStatusTxtNoMatchesFound;
                return false;
            }

            // Regex.Matches returns matches in the order it finds them, so a RightToLeft pattern
            // lists them from the end of the text backwards. The first match in either filter is
            // therefore the one nearest the caret in the search direction.
            var more = regex.Options.HasFlag(RegexOptions.RightToLeft) ? mList.Where(i => i.Index < nextStartOffset) : mList.Where(i => i.Index >= nextStartOffset);
            if (more.Any<Match>())
            {
                nextMatch = more.First<Match>();
                aplFindOptions.CurrentMatch = nextMatch;
            }
            else
            {
                if (priorCaretOffset == 0 && !regex.Options.HasFlag(RegexOptions.RightToLeft))
                {
                    this.TextEditorKVP.Key.CaretOffset = priorCaretOffset;
                    this.ScrollToCaretOffset(aplFindOptions);
                    return false;
                }

                else if (priorCaretOffset == (this.TextEditorKVP.Key.Text.Length - 1) && regex.Options.HasFlag(RegexOptions.RightToLeft))
                {
                    this.TextEditorKVP.Key.CaretOffset = priorCaretOffset;
                    this.ScrollToCaretOffset(aplFindOptions);
                    return false;
                }

                // handle search to end
                if (aplFindOptions.FindSearchScope == AplFindOptions.FindSearchScopes.SearchToEnd)
                {
                    // In SearchToEnd scope, the user is asked before the search wraps. Answering
                    // No stops the search and returns false.
                    if (MessageBox.Show("Search to end completed.\r\n\r\nResume the search from the starting point?", ProductName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No)
                    {

                        this.ScrollToCaretOffset(aplFindOptions);
                        return false;
                    }
                }
                // Wraps to the first listed match: the earliest in the document for a forward
                // search, the last for a backward one. For example, forward with the caret at 50
                // and matches at 4 and 20 wraps to 4.
                nextMatch = mList[0];
                aplFindOptions.CurrentMatch = nextMatch;
            }

            this.GoToNextMatch(nextMatch, mList, addColorizer); 
            return true;
        }

        /// <summary>
        /// Moves to a chosen match. It resolves the editor again, puts the caret at the match end,
        /// rebuilds the all-matches highlight without this match, and scrolls. It removes the match
        /// from the caller's list. addColorizer is not read.
        /// </summary>
        private void GoToNextMatch(Match match, List<Match> matchList, bool addColorizer)
        {
            ICSharpCode.AvalonEdit.TextEditor te;
            if (this.userControlSource.GetType() == typeof(UcAplFnEditor))
            {
                te = this.GetTextEditorFromUcAplFnEditor(this.userControlSource);
            }
            else
            {
                te = VTreeTools.FindDownVisualTree<ICSharpCode.AvalonEdit.TextEditor>(this.userControlSource);
            }
            if (te != null)
            {
                if (te != this.TextEditorKVP.Key)
                {
                    this.TextEditorKVP = new KeyValuePair<TextEditor, string>(te, "SetTextEditor");
                }
            }

            // An empty document has no offsets to move to, so no caret change or highlighting
            // happens.
            if (this.TextEditorKVP.Key.TextArea.Document.TextLength > 0)
            {
                this.TextEditorKVP.Key.CaretOffset = match.Index + match.Length;

                this.RemoveColorizerTransformerMatchAll(this.TextEditorKVP.Key.TextArea);
                matchList.Remove(match);
                this.SetColorizerTransformerMatchAll(APLColorSet, this.TextEditorKVP.Key.TextArea, true, matchList);

                this.ScrollToCaretOffset(aplFindOptions);
            }
        }

        /// <summary>
        /// Keeps the highlighting in step with edits to the tracked editor. While the panel is
        /// visible, the matches are recomputed. While it is hidden, they are removed.
        /// </summary>
        private void Te_TextChanged(object sender, EventArgs e)
        {
            ICSharpCode.AvalonEdit.TextEditor te;
            if (this.userControlSource.GetType() == typeof(UcAplFnEditor))
            {
                te = this.GetTextEditorFromUcAplFnEditor(this.userControlSource);
            }
            else
            {
                te = VTreeTools.FindDownVisualTree<ICSharpCode.AvalonEdit.TextEditor>(this.userControlSource);
            }
            if (te != null)
            {
                if (te == this.TextEditorKVP.Key)
                {
                    if (this.Visibility == Visibility.Visible)
                        this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
                    else
                        this.RemoveAllColorizerTransformerMatch(this.aplFindOptions, this.TextEditorKVP.Key.TextArea);
                }
            }
        }

        /// <summary>
        /// The match most recently chosen by either document search, shared by FindNextInDoc and
        /// FindNextInDocSelection.
        /// </summary>
        Match nextMatch { get; set; }
        /// <summary>
        /// Searches only inside the ranges captured from the editor selection. The first call of a
        /// session records the ranges and clears the selection. Each call shades the ranges,
        /// chooses the next match that lies wholly inside one of them, and shades the ranges again
        /// with that match cut out.
        /// </summary>
        private bool FindNextInDocSelection(AplFindOptions aplFindOptions, Regex regex, bool stopIfReplace, bool addColorizer = true)
        {
            ICSharpCode.AvalonEdit.TextEditor te;
            if (this.userControlSource.GetType() == typeof(UcAplFnEditor))
            {
                te = this.GetTextEditorFromUcAplFnEditor(this.userControlSource);
            }
            else
            {
                te = VTreeTools.FindDownVisualTree<ICSharpCode.AvalonEdit.TextEditor>(this.userControlSource);
            }
            if (te != null)
            {
                if (te != this.TextEditorKVP.Key)
                {
                    this.TextEditorKVP = new KeyValuePair<TextEditor, string>(te, "SetTextEditor");
                }
            }

            if (aplFindOptions.FindSearchScope == AplFindOptions.FindSearchScopes.SearchSelectedText)
            {
                if (!this.findInSelectionStarted)
                {
                    // Marks the session as started, so the ranges are captured only once.
                    // Key_GotKeyboardFocus or a change of scope starts a new session.
                    this.findInSelectionStarted = true;
                    // initialize the findInSelectionSegList
                    var selList = this.TextEditorKVP.Key.TextArea.Selection.Segments.ToList<SelectionSegment>();
                    bool isMultiline = this.TextEditorKVP.Key.TextArea.Selection.IsMultiline;

                    this.findInSelectionSegList = new List<(int, int)>();
                    // The selection is cleared after its ranges are saved. Later finds can then
                    // select matches without losing the search area.
                    this.TextEditorKVP.Key.SelectionLength = 0;
                    // Several segments, as in a rectangular selection, or a single-line selection
                    // are stored as they are.
                    if (selList.Count<SelectionSegment>() > 1 || !isMultiline)
                    {
                        foreach (SelectionSegment ss in selList)
                        {
                            this.findInSelectionSegList.Add((ss.StartOffset, ss.EndOffset - ss.StartOffset));
                        }
                    }

                    // a single multiline segment (e.g. selected with SHIFT + up/down arrow) is split into one segment per line
                    else
                    {
                        int stLine = this.TextEditorKVP.Key.Document.GetLineByOffset(selList[0].StartOffset).LineNumber;
                        int enLine = this.TextEditorKVP.Key.Document.GetLineByOffset(selList[selList.Count - 1].EndOffset).LineNumber;
                        for (int i = stLine; i <= enLine; i++)
                        {
                            DocumentLine line = this.TextEditorKVP.Key.Document.GetLineByNumber(i);
                            int segSt = line.Offset;
                            int segEn = line.EndOffset;
                            if (selList[0].StartOffset > line.Offset) segSt = selList[0].StartOffset;
                            if (selList[selList.Count - 1].EndOffset < line.EndOffset) segEn = selList[selList.Count - 1].EndOffset;

                            this.findInSelectionSegList.Add((segSt, segEn - segSt));
                        }
                    }
                }

                if (findInSelectionSegList.Count > 0)
                {
                    // The whole search area is shaded with the SearchInSelection colors before the
                    // match is chosen.
                    this.RemoveAplColorizerTransformerSearchInSelection(this.TextEditorKVP.Key.TextArea);
                    this.TextEditorKVP.Key.TextArea.TextView.LineTransformers.Add(new AplColorizerTransformerSearchInSelection(
                        findInSelectionSegList, this.TextEditorKVP.Key.TextArea,
                        APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SearchInSelection).ColorBackground,
                        APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SearchInSelection).ColorForeground));
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.TextEditorKVP.Key.TextArea.TextView.Redraw();
                    }));
                    int priorCaretOffset = this.TextEditorKVP.Key.CaretOffset;
                    this.TextEditorKVP.Key.SelectionLength = 0;
                    // The caret is put back where it was, so the search continues from the same
                    // point after the selection is cleared.
                    this.TextEditorKVP.Key.CaretOffset = priorCaretOffset;
                    // The selection is empty now, so the selection filter in GetMatchList does not
                    // apply and the list covers the whole document. The captured ranges are
                    // applied just below.
                    List<Match> mList = this.GetMatchList(this.userControlSource, aplFindOptions, regex);
                    if (mList.Count == 0)
                    {
                        aplFindOptions.FindStatus = aplFindOptions.FindStatusTxtNoMatchesFound;
                        return false;
                    }

                    List<Match> nl = new List<Match>();
                    foreach (Match m in mList)
                    {
                        foreach ((int, int) sg in this.findInSelectionSegList)
                        {
                            // A match counts only if it lies wholly inside a range. The break
                            // keeps a match from being added once for each range that holds it.
                            if (m.Index >= sg.Item1 && (m.Index + m.Length) <= (sg.Item1 + sg.Item2))
                            {
                                nl.Add(m);
                                break;
                            }
                        }
                    }

                    var nextStartOffset = this.TextEditorKVP.Key.CaretOffset;
                    // Uses the same direction rule as the whole-document search, and wraps to the
                    // first in-range match when none lies ahead.
                    var more = regex.Options.HasFlag(RegexOptions.RightToLeft) ? nl.Where(i => i.Index < nextStartOffset) : nl.Where(i => i.Index >= nextStartOffset);
                    if (more.Any<Match>())
                    {
                        nextMatch = more.First<Match>();
                    }
                    else
                    {
                        if (nl.Count == 0)
                        {
                            // If none of the document's matches falls inside the ranges, the
                            // search fails without setting a status.
                            return false;
                        }

                        nextMatch = nl.First<Match>();
                    }

                    // update textEditor caretOffset
                    this.TextEditorKVP.Key.CaretOffset = regex.Options.HasFlag(RegexOptions.RightToLeft) ? nextMatch.Index : (nextMatch.Index + nextMatch.Length);
                    // Just before this, the caret was put at the match start for a backward search
                    // and at its end otherwise. GoToNextMatch later sets it to the match end in
                    // both cases.
                    aplFindOptions.CurrentMatch = nextMatch;

                    // Builds the shading ranges with the chosen match cut out, so the match is not
                    // drawn over. For example, range (10, 20) with a match at 15 of length 4
                    // becomes (10, 5) and (19, 11).
                    List<(int, int)> resSelList = new List<(int, int)>();
                    foreach ((int, int) sgm in this.findInSelectionSegList)
                    {
                        if (sgm.Item1 <= nextMatch.Index && (sgm.Item1 + sgm.Item2) >= (nextMatch.Index + nextMatch.Length))
                        {
                            if (sgm.Item1 < nextMatch.Index)
                            {
                                resSelList.Add((sgm.Item1, nextMatch.Index - sgm.Item1));
                            }
                            if ((sgm.Item1 + sgm.Item2) > (nextMatch.Index + nextMatch.Length))
                            {
                                resSelList.Add(((nextMatch.Index + nextMatch.Length), (sgm.Item1 + sgm.Item2) - (nextMatch.Index + nextMatch.Length)));
                            }
                        }
                        else
                        {
                            resSelList.Add(sgm);
                        }
                    }

                    this.RemoveAplColorizerTransformerSearchInSelection(this.TextEditorKVP.Key.TextArea);
                    this.TextEditorKVP.Key.TextArea.TextView.LineTransformers.Add(new AplColorizerTransformerSearchInSelection(
                    resSelList, this.TextEditorKVP.Key.TextArea,
                    APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SearchInSelection).ColorBackground,
                    APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.SearchInSelection).ColorForeground));
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.TextEditorKVP.Key.TextArea.TextView.Redraw();
                    }));
                    // Passes the full document match list, so the all-matches highlight covers
                    // matches outside the selection too.
                    this.GoToNextMatch(nextMatch, mList, addColorizer);
                    return true;
                }

            }
            return false;
        }
        /// <summary>
        /// Removes every search-in-selection shading transformer from the text area, matched by
        /// exact type. It does not redraw the view.
        /// </summary>
        private void RemoveAplColorizerTransformerSearchInSelection(TextArea ta)
        {
            if (ta != null)
            {

                List<IVisualLineTransformer> ltl = ta.TextView.LineTransformers.ToList().Where(
                    i => i.GetType() == typeof(AplColorizerTransformerSearchInSelection)).ToList();
                if (ltl.Count > 0)
                {
                    foreach (IVisualLineTransformer ltr in ltl)
                    {
                        ta.TextView.LineTransformers.Remove(ltr);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every match in one undoable change. It builds a left-to-right pattern, clears
        /// the old highlights, replaces the matched text, moves the caret by the total change in
        /// length before it, and recomputes the highlights.
        /// </summary>
        public void ReplaceAll(AplFindOptions aplFindOptions)
        {

            if (this.TextEditorKVP.Key == null ||
                this.TextEditorKVP.Key.Text.Length == 0 ||
                aplFindOptions.CurrentFindText == null ||
                aplFindOptions.CurrentFindText == "")
            {
                this.mainWindow?.OnApl_OnBell(1);
                return;
            }

            // Translate the find specification into a regex
            Regex regex = this.GetRegEx(ProductName, aplFindOptions, aplFindOptions.CurrentFindText, true);
            if (regex == null)
            {
                aplFindOptions.FindStatus = aplFindOptions.FindStatusTxtRegExDeemedDefective;
                this.mainWindow?.OnApl_OnBell(1);
                return;
            }

            // remove existing matches and length segments (leftovers from search)
            this.RemoveAllColorizerTransformerMatch(aplFindOptions, this.TextEditorKVP.Key.TextArea);

            // Get the matched list
            List<Match> mList = this.GetMatchList(this.userControlSource, aplFindOptions, regex);
            if (mList.Count == 0)
            {

                // With no matches, the document is left unchanged and BeginChange is never called.
                aplFindOptions.FindStatus = aplFindOptions.FindStatusTxtNoMatchesFound;
                this.mainWindow?.OnApl_OnBell(1);
                return;
            }

            // Start the Editor-level changes
            this.TextEditorKVP.Key.BeginChange();

            int priorCaretOffset = this.TextEditorKVP.Key.CaretOffset;
            // The matches are sorted by offset, so the loop below can process them from the
            // highest offset down.
            mList = mList.Cast<Match>().OrderBy(m => m.Index).ToList<Match>();
            if (aplFindOptions.FindSearchScope == AplFindOptions.FindSearchScopes.SearchAll &&
                aplFindOptions.FindSearchType == AplFindOptions.FindSearchTypes.MatchSubstrings &&
                !aplFindOptions.OmitCollapsedRegion &&
                aplFindOptions.FindTextType == AplFindOptions.FindTextTypes.PlainText)
            {
                // Plain substring search over the whole document needs no token, word or fold
                // filter, so string.Replace does all occurrences at once with the case rule chosen
                // by MatchCase. A null replacement removes every occurrence.
                this.TextEditorKVP.Key.Document.Text = this.TextEditorKVP.Key.Document.Text.Replace(
                    aplFindOptions.CurrentFindText, aplFindOptions.CurrentReplText, aplFindOptions.MatchCase ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase);
            }
            else
            {
                StringBuilder sb = new StringBuilder(this.TextEditorKVP.Key.Document.Text);
                // Replacing from the last match back leaves earlier offsets valid. For example,
                // matches at 2 and 10 of length 3 with a 5-character replacement: 10 is done
                // first, and 2 is still correct. Going forward, the second match would have moved
                // to 12.
                for (int i = mList.Count - 1; i >= 0; i--)
                {
                    Match m = mList[i];
                    // Only the span of this match is replaced, so text outside the match is never
                    // touched.
                    sb.Remove(m.Index, m.Length).Insert(m.Index, aplFindOptions.CurrentReplText);
                }
                this.TextEditorKVP.Key.Document.Text = sb.ToString();
            };

            // Only matches that start before the caret move it.
            mList = mList.Where<Match>(e => e.Index < priorCaretOffset).ToList<Match>();
            if (mList.Count > 0)
            {
                // Each such match changes the length by the replacement length minus the find text
                // length. For example, caret 30 with two earlier matches of "abc" replaced by
                // "wxyz" moves to 30 + 2 × 1 = 32.
                priorCaretOffset = priorCaretOffset + ((aplFindOptions.CurrentReplText.Length - aplFindOptions.CurrentFindText.Length) * mList.Count);
            }

            // The caret is clamped between 0 and the new text length. EndChange then closes the
            // undo group opened above.
            this.TextEditorKVP.Key.CaretOffset = Math.Min(this.TextEditorKVP.Key.Document.TextLength, Math.Max(0, priorCaretOffset));
            this.TextEditorKVP.Key.EndChange();
            UpdateColorizerTransformerMatchOnKeyDown(userControlSource, ProductName, aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
        }

        /// <summary>
        /// Recomputes the all-matches highlight for the host's editor. It resolves the editor
        /// again, removes the old highlight and, when there is find text, adds a new one unless
        /// IsCtrlF3 is set. The find box turns red when nothing matches. It always finishes by
        /// scrolling to the caret.
        /// </summary>
        public void UpdateColorizerTransformerMatchOnKeyDown(UserControl userControlSource, string ProductName, AplFindOptions aplFindOptions, AplColorSet APLColorSet, UcAplComboBox aplComboBoxFindTexts)
        {
            if (userControlSource == null)
            {
                return;
            }
            ICSharpCode.AvalonEdit.TextEditor te;
            if (userControlSource.GetType() == typeof(UcAplFnEditor))
            {
                te = this.GetTextEditorFromUcAplFnEditor(userControlSource);
            }
            else
            {
                te = VTreeTools.FindDownVisualTree<ICSharpCode.AvalonEdit.TextEditor>(userControlSource);
            }
            if (te != null)
            {
                if (te != this.TextEditorKVP.Key)
                {
                    this.TextEditorKVP = new KeyValuePair<TextEditor, string>(te, "SetTextEditor");
                }
            }

            if (this.TextEditorKVP.Key != null)
            {
                this.RemoveColorizerTransformerMatchAll(this.TextEditorKVP.Key.TextArea);
                if (!String.IsNullOrEmpty(aplFindOptions.CurrentFindText))
                {
                    // GetRegEx may return null for a malformed pattern. GetMatchList then returns
                    // an empty list, so the find box turns red instead of throwing.
                    Regex regex = this.GetRegEx(ProductName, aplFindOptions, aplFindOptions.CurrentFindText);


                    List<Match> mList = this.GetMatchList(userControlSource, aplFindOptions, regex);

                    if (mList.Count > 0 && !this.IsCtrlF3)
                    {
                        this.SetColorizerTransformerMatchAll(APLColorSet, this.TextEditorKVP.Key.TextArea, true, mList);
                    }
                    UpdateComboBoxFindTextsColor((mList.Count > 0), aplComboBoxFindTexts);
                }
                this.ScrollToCaretOffset(aplFindOptions);
            }
        }

        /// <summary>
        /// Produces the match list for the current editor text. The raw regex matches pass, in
        /// order, through the token or whole-word filter for the search type, the selection filter
        /// for selection scope, and the folded-region filter for UcAplFnEditor hosts.
        /// </summary>
        public List<Match> GetMatchList(UserControl userControlSource, AplFindOptions aplFindOptions, Regex regex)
        {
            List<Match> mList = new List<Match>();
            if (regex == null)
            {
                return mList;
            }

            // Matches come from the whole editor text. Selection scope is applied afterwards as a
            // filter, not by matching a substring.
            MatchCollection mc = regex.Matches(this.TextEditorKVP.Key.Text);
            if (mc == null)
            {
                return mList;
            }

            // MatchCollection is enumerated into a list of Match objects, so later filters can
            // build new lists from it.
            mList = mc.ToList<Match>();

            // now handle the new Find implementation within AE, which
            //  may impose requirements no in force for "standard" Find
            if (aplFindOptions.FindSearchType == AplFindOptions.FindSearchTypes.MatchAplTokens)
            {
                // In MatchAplTokens mode, the raw match list is replaced by the APL token filter, which
                // runs the regex over the text again. MatchWholeWord mode uses the whole-word filter
                // instead. MatchSubstrings mode keeps all the regex matches.
                mList = this.GetAplTokenMatches(aplFindOptions, regex, this.TextEditorKVP.Key.Text);
            }
            else if (aplFindOptions.FindSearchType == AplFindOptions.FindSearchTypes.MatchWholeWord)
            {
                // The whole-word filter runs the regex over the text again and keeps only the
                // matches that pass the APL whole-word test.
                mList = this.GetAplWholeWordMatches(aplFindOptions, regex, this.TextEditorKVP.Key.Text);
            }

            // With SearchSelectedText, matches are kept only when they lie wholly inside a selection
            // segment. Start and end are ordered first, because a segment can be selected
            // backwards. A match is added once for each segment that holds it.
            if (aplFindOptions.FindSearchScope == AplFindOptions.FindSearchScopes.SearchSelectedText)
            {
                // Only a live editor selection is used here. The find-in-selection session filters
                // its captured ranges itself, because it clears the selection first.
                if (this.TextEditorKVP.Key.SelectionLength > 0)
                {
                    List<Match> nl = new List<Match>();
                    foreach (Match m in mList)
                    {
                        foreach (SelectionSegment sg in this.TextEditorKVP.Key.TextArea.Selection.Segments)
                        {
                            int stIdx = Math.Min(sg.StartOffset, sg.EndOffset);
                            int enIdx = Math.Max(sg.StartOffset, sg.EndOffset);
                            if (m.Index >= stIdx && (m.Index + m.Length) <= enIdx)
                            {
                                nl.Add(m);
                            }
                        }
                    }
                    mList = nl;
                }

            }

            if (userControlSource != null && userControlSource.GetType() == typeof(UcAplFnEditor))
            {
                // Folded-region filtering applies only to UcAplFnEditor hosts in Open style, and
                // only when at least one fold is collapsed.
                if (aplFindOptions.OmitCollapsedRegion)
                {
                    List<Match> mListNew = new List<Match>();
                    UcAplFnEditor ufe = userControlSource as UcAplFnEditor;
                    if (ufe.fnStyle == UcAplFnEditor.FnStyle.Open)
                    {
                        // The folding manager is refreshed before it is read, so the folds match
                        // the current text.
                        ufe.UpdateFoldingManager();
                        if (ufe.foldingManager != null)
                        {
                            var collapsedFoldings = ufe.foldingManager.AllFoldings.Where(x => x.IsFolded);
                            int csCt = collapsedFoldings.Count();
                            if (csCt > 0)
                            {
                                foreach (Match m in mList)
                                {
                                    bool isInCollFoldings = false;
                                    foreach (FoldingSection fs in collapsedFoldings)
                                    {
                                        // A match is dropped when its start offset lies within a
                                        // collapsed fold, both ends included. For example, with a
                                        // fold from 100 to 200, a match at 200 is dropped and one
                                        // at 201 is kept.
                                        if (fs.StartOffset <= m.Index && fs.EndOffset >= m.Index)
                                        {
                                            isInCollFoldings = true;
                                        }
                                    }
                                    if (!isInCollFoldings)
                                    {
                                        mListNew.Add(m);
                                    }
                                }
                                mList = mListNew;
                            }
                        }
                    }
                }
            }

            return mList;
        }



        /// <summary>
        /// Applies the same token and whole-word filters to any string, without an editor. The
        /// selection and folding filters are not applied.
        /// </summary>
        public List<Match> GetMatchListSimple(string srcText, AplFindOptions aplFindOptions, Regex regex)
        {
            List<Match> mList = new List<Match>();
            if (regex == null)
            {
                return mList;
            }

            MatchCollection mc = regex.Matches(srcText);
            if (mc == null)
            {
                return mList;
            }

            mList = mc.ToList<Match>();

            // now handle the new Find implementation within AE, which
            //  may impose requirements no in force for "standard" Find
            if (aplFindOptions.FindSearchType == AplFindOptions.FindSearchTypes.MatchAplTokens)
            {
                mList = this.GetAplTokenMatches(aplFindOptions, regex, srcText);
            }
            else if (aplFindOptions.FindSearchType == AplFindOptions.FindSearchTypes.MatchWholeWord)
            {
                mList = this.GetAplWholeWordMatches(aplFindOptions, regex, srcText);
            }

            return mList;
        }

        /// <summary>
        /// Returns an empty list unless the search type is MatchWholeWord. Otherwise it delegates
        /// to the whole-word filter.
        /// </summary>
        public List<Match> GetAplWholeWordMatches(AplFindOptions aplFindOptions, Regex regex, string context)
        {
            List<Match> mList = new List<Match>(); ;
            if (aplFindOptions.FindSearchType == AplFindOptions.FindSearchTypes.MatchWholeWord)
            {
                return this.GetAplWholeWordMatchList(aplFindOptions, context, regex);
            }
            return mList;
        }

        /// <summary>
        /// Tests each regex match with the whole-word rules. In RegexExpression mode the actual
        /// match length is tested. In the other modes the length of the find text is tested.
        /// </summary>
        private List<Match> GetAplWholeWordMatchList(AplFindOptions aplFindOptions, string context, Regex regex)
        {
            List<Match> mList = new List<Match>();
            int tLen = aplFindOptions.CurrentFindText.Length;

            MatchCollection mc = regex.Matches(context);
            foreach (Match m in mc)
            {
                // In RegexExpression mode the real match length is tested. In the other modes the length of
                // the find text is tested.
                if (this.IsAplWholeWord(context, m.Index, (aplFindOptions.FindTextType == AplFindOptions.FindTextTypes.RegexExpression) ? m.Length : tLen))
                    mList.Add(m);
            }
            return mList;
        }

        /// <summary>
        /// Picks the whole-word test from the stored options, not from any options passed to the
        /// caller. With FindWordAndTokenAlgorithmIsAplWin set, the interpreter decides, called
        /// synchronously through the Dispatcher.
        /// </summary>
        private bool IsAplWholeWord(string context, int offset, int length)
        {
            if (this.aplFindOptions.FindWordAndTokenAlgorithmIsAplWin)
            {
                return this.Dispatcher.Invoke(new Func<bool>(() => mainWindow.OnApl.IsAplWord(context, offset, length)));
            }
            return IsAplWholeWordAPL64(context, offset, length);
        }

        /// <summary>
        /// Decides whether the span from offset of the given length stands alone as an APL word. It
        /// first rejects spans that are out of range, contain a blank or a line break, sit inside a
        /// number or continue a name, then accepts spans whose neighbors are not letters or digits.
        /// </summary>
        private bool IsAplWholeWordAPL64(string context, int offset, int length)
        {
            if (String.IsNullOrEmpty(context))
            {
                return false;
            }

            // boundary cases
            if (offset > context.Length - 1)
            {
                // An offset at or past the end of the text cannot start a word.
                return false;
            }
            if (offset + length > context.Length)
            {
                // A span that runs past the end of the text is rejected rather than cut short.
                return false;
            }

            // find the target token
            string tkn = context.Substring(offset, length);
            // A word cannot be blank, span a line break, or begin or end with a space.
            if (String.IsNullOrEmpty(tkn) || tkn == " " || tkn.Contains("\r") || tkn.Contains("\n")
                || tkn[0] == ' ' || tkn.Last<char>() == ' ')
            {
                return false;
            }

            // pick up both sides of token
            string specChar1 = offset > 0 ? context.Substring(offset - 1, 1) : "";
            string specChar2 = ((offset + length) < context.Length) ? context.Substring((offset + length), 1) : "";

            // if there's no target token stuff around us, we're in
            if (String.IsNullOrEmpty(specChar1) && String.IsNullOrEmpty(specChar2))
            {
                // A span that covers the whole text is always a word.
                return true;
            }

            // we can NOT be delimitted by digits. OR, targeted
            if (!String.IsNullOrEmpty(specChar1) &&
                ("∆⍙_").Contains(specChar1[0]) && Char.IsDigit(tkn[0]))
            {
                // A span starting with a digit right after one of ∆⍙_ is the tail of a name. For
                // example, "A_1" searched for "1" at offset 2 is rejected.
                return false;
            }

            // Number check. All characters must come from this set, with at most one 'E' and one
            // '.', the '.' before the 'E', and, when there is no 'E', '¯' before '.'.
            string digs = ".0123456789E¯";
            if (tkn.All<char>(elt => digs.Contains(elt)) &&
                1 >= tkn.Count<char>(e => e == 'E') && 1 >= tkn.Count<char>(e => e == '.') &&
                (!tkn.Contains("E") || !tkn.Contains(".") || (tkn.Contains("E") && tkn.Contains(".") && tkn.IndexOf(".") < tkn.IndexOf("E"))) &&
                (tkn.Contains("E") || !tkn.Contains("¯") || !tkn.Contains(".") || (!tkn.Contains("E") && tkn.Contains("¯") && tkn.Contains(".") && tkn.IndexOf("¯") < tkn.IndexOf("."))))
            {
                int EIdx = tkn.IndexOf("E");
                // An 'E' needs a digit before it and, after it, a digit or the character with code
                // 0xaf.
                if ((!tkn.Contains("E") || (tkn.Contains("E") && EIdx > 0 && Char.IsDigit(tkn[EIdx - 1]))) &&
                    (!tkn.Contains("E") || (tkn.Contains("E") && EIdx < (tkn.Length - 1) && (Char.IsDigit(tkn[EIdx + 1]) || (char)0xaf == tkn[EIdx + 1]))))
                {
                    string aTkn = tkn;
                    double iRsln;
                    System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite
                         | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign
                         | System.Globalization.NumberStyles.AllowTrailingSign | System.Globalization.NumberStyles.AllowDecimalPoint
                         | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent;
                    System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

                    // Rejects a numeric span that is the tail of a longer number. The loop walks
                    // left from the span start over numeric characters and joins them in front of
                    // the span.
                    if (offset > 0)
                    {
                        int i = offset;
                        for (; i >= 0; i--)
                        {
                            if (!digs.Contains(context[i]))
                                break;
                        }
                        // The walk stops at i, the first non-numeric index (or -1), so the prefix
                        // runs from i + 1 to just before offset. For example, "123" searched for
                        // "23" at offset 1 gives prefix "1" and the text "123".
                        aTkn = context.Substring(1 + i, (offset - (i + 1))) + aTkn;
                        // The character with code 0xaf becomes '-' so that the sign flags of
                        // double.TryParse can read it.
                        aTkn = aTkn.Replace((char)0xaf, '-');
                        // The span is rejected only if the joined text parses as a number and the
                        // prefix is not empty. For example, "123" parses and the prefix "1" is
                        // present, so "23" is rejected.
                        if (double.TryParse(aTkn, styles, culture, out iRsln) && (1 + i) < offset)
                        {
                            return false;
                        }
                    }

                    // The same test runs rightwards. It reuses the text built on the left, so
                    // digits on both sides are joined. For example, "123" searched for "12" at
                    // offset 0 picks up "3" and is rejected.
                    if ((offset + length) < context.Length)
                    {
                        int i = offset + length;
                        for (; i < context.Length; i++)
                        {
                            if (!digs.Contains(context[i]))
                                break;
                        }
                        aTkn = aTkn + context.Substring(offset + length, (i - (offset + length)));
                        aTkn = aTkn.Replace((char)0xaf, '-');
                        // Rejected only when the joined text parses and at least one numeric
                        // character follows the span.
                        if (double.TryParse(aTkn, styles, culture, out iRsln) && i > (offset + length))
                        {
                            return false;
                        }
                    }
                }
            }

            // refined rule of token delimitted by only digits - this is for finding CALLs
            if (tkn.All<char>(elt => ("0123456789").Contains(elt)) &&
                !String.IsNullOrEmpty(specChar1) && (char)9109 == specChar1[0])
                return true;

            // Spans that begin with ∆, ⍙ or _ are name parts. A name character to the right
            // rejects the span, the start of the text accepts it, and ⎕, ∆, ⍙ or _ to the left
            // rejects it. Any other left neighbor falls through to the later checks.
            if (("∆⍙_").Contains(tkn[0]))
            {


                if (!String.IsNullOrEmpty(specChar2) &&
                   (Char.IsLetterOrDigit(specChar2[0]) || ("∆⍙_").Contains(specChar2[0])))
                {
                    return false;
                }

                if (String.IsNullOrEmpty(specChar1))
                {
                    return true;
                }
                else if (!String.IsNullOrEmpty(specChar1) &&
                    ("⎕∆⍙_").Contains(specChar1[0]))
                {
                    return false;
                }
            }

            if (tkn[0] == (char)9109)
            {
                // A span beginning with character 9109 is a word when it ends the text, or when
                // the next character is neither one of ∆⍙_ nor a letter or digit.
                return (String.IsNullOrEmpty(specChar2) || !(("∆⍙_").Contains(specChar2[0])) && !Char.IsLetterOrDigit(specChar2[0]));
            }
            else if (!String.IsNullOrEmpty(specChar1) &&
                ("⎕∆⍙_:").Contains(specChar1[0]))
            {
                // Any other span that directly follows ⎕, ∆, ⍙, _ or ':' is rejected.
                return false;
            }

            // The left text stops just before the target. If the text after the last of
            // these characters up to that point is all name characters, the target sits inside a
            // longer name and is rejected. Only the first occurrence of each character is tested.
            string leftstr = context.Substring(0, Math.Max(0, offset));
            // When the character found here is the last one before the span, the remaining text
            // after it is empty, All returns true, and the span is rejected.
            int idx = leftstr.IndexOf('∆');
            if (idx >= 0)
            {
                if (leftstr.Substring(1 + idx).All<char>(elt => Char.IsLetterOrDigit(elt) || ("∆⍙_").Contains(elt)))
                {
                    return false;
                }
            }
            // Applies the same name-continuation test after the first ⍙ in the text to the left.
            idx = leftstr.IndexOf('⍙');
            if (idx >= 0)
            {
                if (leftstr.Substring(1 + idx).All<char>(elt => Char.IsLetterOrDigit(elt) || ("∆⍙_").Contains(elt)))
                {
                    return false;
                }
            }
            // Applies the same test after the first ':'. For example, "L1:x ab" searched for "ab"
            // at 5 is not rejected here, because the text after ':' holds a space.
            idx = leftstr.IndexOf(':');
            if (idx >= 0)
            {
                if (leftstr.Substring(1 + idx).All<char>(elt => Char.IsLetterOrDigit(elt) || ("∆⍙_").Contains(elt)))
                {
                    return false;
                }
            }
            // Applies the same test after the first '_'. For example, "a_bc" searched for "c" at 3
            // leaves "b" after the '_', which is all name characters, so the span is rejected.
            idx = leftstr.IndexOf('_');
            if (idx >= 0)
            {
                if (leftstr.Substring(1 + idx).All<char>(elt => Char.IsLetterOrDigit(elt) || ("∆⍙_").Contains(elt)))
                {
                    return false;
                }
            }

            // compound elements
            if (tkn.Length == 1 && !Char.IsLetterOrDigit(tkn[0]))
                return true;

            // After the single-symbol case, a span made only of symbols, with no letters, digits
            // or line breaks, is accepted whatever its neighbors are.
            if (tkn.All<char>(elt => !Char.IsLetterOrDigit(elt) && !("\r\n").Contains(elt)))
                return true;

            // A span with a non-alphanumeric character on both sides is a word. For example,
            // "(abc)" searched for "abc".
            if (!String.IsNullOrEmpty(specChar1) && !Char.IsLetterOrDigit(specChar1[0]) && !String.IsNullOrEmpty(specChar2) && !Char.IsLetterOrDigit(specChar2[0]))
                return true;

            // At the start of the text, a non-alphanumeric character on the right is enough.
            if (String.IsNullOrEmpty(specChar1) && !String.IsNullOrEmpty(specChar2) && !Char.IsLetterOrDigit(specChar2[0]))
                return true;

            // At the end of the text, a non-alphanumeric character on the left is enough.
            if (!String.IsNullOrEmpty(specChar1) && !Char.IsLetterOrDigit(specChar1[0]) && String.IsNullOrEmpty(specChar2))
                return true;


            // All remaining cases touch a letter or digit on at least one side, such as "xabc"
            // searched for "abc", and are rejected.
            return false;
        }

        /// <summary>
        /// Finds, inside the target span, each character 9109 followed by a letter, and extends it
        /// over the following letters and digits. Each run that ends inside the span is recorded as
        /// (offset from the span start, length). For example, with a span at 10 of length 8 and
        /// such a character at 12 followed by "ab1" and a space, (2, 4) is recorded.
        /// </summary>
        private bool FindQuadElementLocations(string context, int targetOffset, int targetLength, out string errMsg, out List<Tuple<int, int>> quadEltLocs)
        {
            bool complete = false;
            errMsg = String.Empty;

            quadEltLocs = new List<Tuple<int, int>>();
            try
            {

                // A read-only span over the text lets the scan read characters without copying
                // substrings.
                var ctxSpan = context.AsSpan();
                List<int> q = new List<int>();
                for (int i = targetOffset; i < (targetOffset + targetLength); i++)
                {
                    if (ctxSpan[i] == 9109)
                    {
                        q.Add(i);
                    }
                }

                for (int i = 0; i < q.Count; i++)
                {
                    if (q[i] < (context.Length - 1) && char.IsLetter(ctxSpan[q[i] + 1]))
                    {
                        int e = q[i] + 1;
                        for (int k = (q[i] + 2); k < context.Length; k++)
                        {
                            if (!Char.IsLetterOrDigit(ctxSpan[k]))
                                break;
                            e = k;

                        }
                        // A run that extends past the end of the target is left out.
                        if (e < (targetOffset + targetLength))
                            quadEltLocs.Add(new Tuple<int, int>(q[i] - targetOffset, 1 + e - q[i]));
                    }
                }
            }
            catch (Exception exc)
            {
                // The return value is true only when an exception stopped the scan. errMsg then
                // holds its message, and quadEltLocs keeps whatever was recorded before the
                // failure.
                complete = true;
                errMsg = exc.Message;
            }
            return complete;
        }

        /// <summary>
        /// Case-sensitive check of a token match against the find text. The regex for token search
        /// always ignores case, so case is checked here character by character, skipping positions
        /// inside the runs recorded by FindQuadElementLocations. With MatchCase off, every match
        /// passes.
        /// </summary>
        private bool IsTargetTokenMatched(string refSrc, string context, int targetOffset, int targetLength)
        {
            if (!this.aplFindOptions.MatchCase)
            {
                return true;
            }
            string str = context.Substring(targetOffset, targetLength);

            string errMsg = String.Empty;
            List<Tuple<int, int>> quadEltLocs = new List<Tuple<int, int>>();
            // A failed scan is raised as a DomainError instead of being treated as a mismatch.
            if (this.FindQuadElementLocations(context, targetOffset, targetLength, out errMsg, out quadEltLocs))
            {
                throw new DomainError("FindQuadElementLocations failed: " + errMsg);
            }

            List<int> quadCharLocs = new List<int>();
            // Collects the positions, relative to the span start, that lie inside a recorded run.
            // Those positions are exempt from the case comparison.
            for (int i = 0; i < targetLength; i++)
            {
                foreach (Tuple<int, int> t in quadEltLocs)
                {
                    if (i >= t.Item1 && (i < (t.Item1 + t.Item2)))
                    {
                        quadCharLocs.Add(i);
                        break;
                    }
                }
            }

            for (int i = 0; i < targetLength; i++)
            {
                // The reference text is indexed by the same position, so a find text shorter than
                // targetLength does not match.
                if (!quadCharLocs.Contains(i) && (refSrc == null || i >= refSrc.Length || str[i] != refSrc[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns an empty list unless the search type is MatchAplTokens. Otherwise it delegates
        /// to the token filter.
        /// </summary>
        public List<Match> GetAplTokenMatches(AplFindOptions aplFindOptions, Regex regex, string context)
        {

            List<Match> mList = new List<Match>();
            if (aplFindOptions.FindSearchType == AplFindOptions.FindSearchTypes.MatchAplTokens)
            {

                return this.GetAplTokenMatchList(aplFindOptions, context, regex);

            }
            return mList;

        }

        /// <summary>
        /// Keeps the regex matches that pass the token test. Each match is tested using the length
        /// of the find text, not the length of the match.
        /// </summary>
        private List<Match> GetAplTokenMatchList(AplFindOptions aplFindOptions, string context, Regex regex)
        {
            List<Match> mList = new List<Match>();
            int tLen = aplFindOptions.CurrentFindText.Length;

            MatchCollection mc = regex.Matches(context);
            foreach (Match m in mc)
            {
                if (this.IsAplToken(context, m.Index, tLen))
                    mList.Add(m);
            }

            return mList;
        }

        private bool IsAplToken(string context, int offset, int length)
        {
            // Picks the token test from the stored options. With FindWordAndTokenAlgorithmIsAplWin
            // set, the interpreter decides, called synchronously through the Dispatcher.
            if (this.aplFindOptions.FindWordAndTokenAlgorithmIsAplWin)
            {
                return this.Dispatcher.Invoke(new Func<bool>(() => mainWindow.OnApl.IsAplToken(context, offset, length)));
            }
            else
            {
                return this.IsAplTokenAPL64(context, offset, length);
            }
        }

        private bool IsAplTokenAPL64(string context, int offset, int length)
        {
            // A token must first pass the whole-word test. Only then is the case of its characters
            // compared with the find text.
            if (!this.IsAplWholeWord(context, offset, length))
                return false;
            return this.IsTargetTokenMatched(this.aplFindOptions.CurrentFindText, context, offset, length);
        }


        /// <summary>
        /// Replaces the all-matches highlight with one built from matchlist, using the AllFindMatch
        /// colors. When legacy highlighting is on, this method does nothing. When
        /// addcolorizertransformer is false, it only removes the old highlight.
        /// </summary>
        private void SetColorizerTransformerMatchAll(AplColorSet APLColorSet, TextArea ta, bool addcolorizertransformer, List<Match> matchlist = null)
        {
            // ONLY if legacy mode is off
            if (this.aplFindOptions.UseLegacyFindMatchHighlighting)
            {
                return;
            }
            //first, remove whatever color is on the all match transform by removing it from the List of LineTransformers
            this.RemoveColorizerTransformerMatchAll(ta);

            // allow that we can only remove, not add
            if (addcolorizertransformer)
            {
                // The AllFindMatch color spec supplies both colors for the new transformer.
                AplColorSpec acs = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.AllFindMatch);
                ta.TextView.LineTransformers.Add(new AplColorizerTransformerMatchAll(matchlist,
                    ta, acs.ColorForeground, acs.ColorBackground));
            }
        }

        public void RemoveAllColorizerTransformerMatch(AplFindOptions aplFindOptions, TextArea ta)
        {
            // Delegates to the private removal. The options argument has no effect on what is
            // removed.
            this.RemoveColorizerTransformerMatchAll(ta);
        }

        /// <summary>
        /// Removes every AplColorizerTransformerMatchAll from the text area, matched by exact type.
        /// Other line transformers, including the selection shading, stay.
        /// </summary>
        private void RemoveColorizerTransformerMatchAll(TextArea ta)
        {
            if (ta.TextView.LineTransformers.Count > 0)
            {
                // remove all of the colorizers
                List<IVisualLineTransformer> ltl = ta.TextView.LineTransformers.ToList().Where(
                    i => i.GetType() == typeof(AplColorizerTransformerMatchAll)).ToList();

                if (ltl.Count > 0)
                {
                    foreach (IVisualLineTransformer ltr in ltl)
                    {
                        ta.TextView.LineTransformers.Remove(ltr);
                    }
                }
            }
        }

        public void ScrollToCaretOffset(AplFindOptions aplFindOptions)
        {

            // The caret offset is turned into a line and column, which ScrollTo needs. The options
            // argument is not read.
            TextLocation t = this.TextEditorKVP.Key.TextArea.Document.GetLocation(this.TextEditorKVP.Key.CaretOffset);
            this.TextEditorKVP.Key.ScrollTo(t.Line, t.Column);
        }

        /// <summary>
        /// Builds the search pattern from the options. RightToLeft is set for a backward search
        /// unless leftToRight forces document order. IgnoreCase is always set for token search,
        /// because case is checked later, and otherwise only when MatchCase is off. Returns null
        /// for null text or a pattern that fails to build.
        /// </summary>
        public Regex GetRegEx(string ProductName, AplFindOptions aplFindOptions, string textToFind, bool leftToRight = false)
        {
            RegexOptions options = RegexOptions.None;
            if (!aplFindOptions.FindSearchForward && !leftToRight)
            {
                options = options | RegexOptions.RightToLeft;
            }

            // remember when using the regex options, you supply the regex - no option bits involved (as in the 'normal' find type
            if (aplFindOptions.FindSearchType == AplFindOptions.FindSearchTypes.MatchAplTokens)
            {
                // Token search always matches without case. IsTargetTokenMatched applies MatchCase
                // afterwards, skipping positions inside the runs recorded by
                // FindQuadElementLocations.
                options = options | RegexOptions.IgnoreCase;
            }
            else if (!aplFindOptions.MatchCase)
            {
                options = options | RegexOptions.IgnoreCase;
            }

            Regex regex;
            if (textToFind != null)
            {
                if (aplFindOptions.FindTextType == AplFindOptions.FindTextTypes.RegexExpression)
                {
                    // just use the supplied text
                    try
                    {
                        // In regex mode the user's text is used as typed. A pattern that does not
                        // parse gives null without a message, and callers report it through their
                        // own status text.
                        regex = new Regex(textToFind, options);
                    }
                    catch
                    {
                        regex = null;
                    }
                }
                else
                {
                    // Plain and wildcard text is escaped first. In wildcard mode the escaped '*'
                    // and '?' then become '.*' and '.'. For example, "a*b?" is escaped to "a\*b\?"
                    // and becomes "a.*b.".
                    string str = Regex.Escape(textToFind);
                    if (aplFindOptions.FindTextType == AplFindOptions.FindTextTypes.ContainsWildcard)
                    {
                        str = str.Replace(@"\*", ".*").Replace(@"\?", ".");
                    }
                    try
                    {
                        regex = new Regex(str, options);
                    }
                    catch (Exception e)
                    {
                        // Unlike regex mode, a failure here shows an error box before returning
                        // null.
                        MessageBox.Show("Cannot derive Regex expression\r\n" + e.Message, ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                        regex = null;
                    }
                }
            }
            else
            {
                // A null find text yields no pattern, and no options matter.
                return null;
            }

            return regex;
        }

        public bool FindReplaceVerifyRegex(string regexText, out string errMsg)
        {
            bool retVal = false;
            errMsg = "";
            try
            {
                // Construction alone checks the syntax. The pattern is built with no options and
                // never used for matching.
                Regex re = new Regex(regexText, RegexOptions.None);
                retVal = true;
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
            return retVal;
        }

        private void ThumbResize_OnDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // The resize cursor stays for the whole drag, even when the mouse leaves the grip.
            this.Cursor = Cursors.SizeWE;
        }

        private void ThumbResize_OnDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Restores the cursor saved in the Loaded handler.
            this.Cursor = _cursor;
        }

        private void thumbResize_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // A drag to the left (negative change) widens the panel. For example, width 300
            // dragged by -20 becomes 320.
            double newVal = this.mainBorder.ActualWidth - e.HorizontalChange;
            // A width outside MinWidth..MaxWidth is ignored rather than clamped, so the panel
            // keeps its last valid width.
            if (newVal >= this.MinWidth && newVal <= this.MaxWidth)
            {
                this.mainBorder.SetValue(WidthProperty, newVal);
            }
        }

        /// <summary>
        /// The cursor in effect when the control loaded. It is restored after a resize drag or when
        /// the mouse leaves the grip.
        /// </summary>
        Cursor _cursor;

        private void UIElement_OnIsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the IsMouseDirectlyOver property is handled. The resize cursor shows while the
            // mouse is directly over the element.
            if (e.Property == IsMouseDirectlyOverProperty)
            {
                if ((bool)e.NewValue) this.Cursor = Cursors.SizeWE;
                else this.Cursor = _cursor;
            }
        }


        private void aplComboBoxReplacementTexts_AplComboBoxAplTextChanged(string AplText)
        {
            // Changes are recorded only while the panel found up the visual tree is visible, so
            // text set while the panel is hidden leaves the options alone.
            UcMiniFindRepl ucMiniFindReplH = VTreeTools.FindUpVisualTree<UcMiniFindRepl>(this);
            if (ucMiniFindReplH != null && ucMiniFindReplH.Visibility == Visibility.Visible)
            {
                if (this.aplFindOptions != null)
                {
                    this.aplFindOptions.CurrentReplText = this.aplComboBoxReplacementTexts.AplText;
                    // IndexOf gives -1 when the replacement text is not in the history.
                    // PrepareTextToFind clamps that value when the panel opens again.
                    this.aplFindOptions.AplFindReplaceInfoIndex = this.aplFindOptions.AplFindReplaceTextColl.IndexOf(AplText);
                }
            }
        }

        private void aplComboBoxFindTexts_AplComboBoxAplTextChanged(string AplText)
        {
            UcMiniFindRepl ucMiniFindReplH = VTreeTools.FindUpVisualTree<UcMiniFindRepl>(this);
            if (ucMiniFindReplH != null && ucMiniFindReplH.Visibility == Visibility.Visible)
            {
                if (this.aplFindOptions != null)
                {
                    this.aplFindOptions.CurrentFindText = AplText;
                    // IndexOf gives -1 when the typed text is not yet in the history.
                    // GetCurrentFindText treats -1 as "use the first entry".
                    this.aplFindOptions.AplFindInfoIndex = this.aplFindOptions.AplFindTextColl.IndexOf(AplText);
                    UpdateColorizerTransformerMatchOnKeyDown(userControlSource, ProductName, aplFindOptions, APLColorSet, aplComboBoxFindTexts);
                    this.aplFindOptions.FindStatus = "";
                    this.UpdateColorizerTransformerMatchOnKeyDown(this.userControlSource, ProductName, this.aplFindOptions, APLColorSet, this.aplComboBoxFindTexts);
                    // The panel found in the visual tree is passed as the sender, not this
                    // control.
                    FindCriteraModified?.Invoke(ucMiniFindReplH, new EventArgs());
                }
            }
        }

        private void ucMiniFindRepl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.TextEditorKVP.Key != null)
            {
                if (this.Visibility == Visibility.Visible)
                {
                    // Collapsed-region filtering applies only to function editors, so the check
                    // box is enabled only for a UcAplFnEditor host. This line reads
                    // userControlSource without a null check.
                    this.chkBoxOmitCollapsedRegion.IsEnabled = this.userControlSource.GetType() == typeof(UcAplFnEditor);
                    SetToggleBnMoveFindReplUpDown();
                    this.aplComboBoxFindTexts.aplComboBox.Focus();
                }
                else
                {
                    this.chkBoxOmitCollapsedRegion.IsEnabled = false;
                    // The replace section is collapsed when the panel hides, so the next plain
                    // find opens with it closed.
                    this.expanderReplace.IsExpanded = false;
                }
            }
        }

        private void toggleBnMoveFindReplUpDown_Click(object sender, RoutedEventArgs e)
        {
            // Switches the stored position between top and bottom, then places the panel again.
            this.aplFindOptions.FindReplToolAtTop = !this.aplFindOptions.FindReplToolAtTop;
            this.SetToggleBnMoveFindReplUpDown();
        }

        /// <summary>
        /// Places the panel at the top or bottom of the host by setting its top margin, and turns
        /// the arrow to match. Nothing happens while the panel is hidden or has no host. At the
        /// bottom the host's ViewScale is also applied.
        /// </summary>
        private void SetToggleBnMoveFindReplUpDown()
        {
            if (this.userControlSource != null && this.Visibility == Visibility.Visible)
            {

                UIElement uie = this.userControlSource as UIElement;
                // Forces a layout pass, so the ActualHeight values read below are current.
                uie.UpdateLayout();

                Thickness thkO = this.Margin;
                double unscrolledExtnt = this.userControlSource.ActualHeight;
                if (this.aplFindOptions.FindReplToolAtTop)
                {
                    // At the top, a fixed top margin of 3 is used, and the arrow is rotated 180
                    // degrees around (12, 12).
                    this.Margin = new Thickness(thkO.Left, 3, thkO.Right, thkO.Bottom);
                    this.rectMoveFindReplUpDown.RenderTransform = new RotateTransform(180, 12, 12);
                    this.rectMoveFindReplUpDown.Fill = (System.Windows.Media.Brush)this.FindResource("UpArrow");
                }
                else
                {
                    ICSharpCode.AvalonEdit.TextEditor te;
                    if (this.userControlSource.GetType() == typeof(UcAplFnEditor))
                    {
                        te = this.GetTextEditorFromUcAplFnEditor(this.userControlSource);
                    }
                    else
                    {
                        te = VTreeTools.FindDownVisualTree<ICSharpCode.AvalonEdit.TextEditor>(this.userControlSource);
                    }
                    if (te == null)
                    {
                        return;
                    }
                    te.UpdateLayout(); // force layout so that the extent is current
                    double viewPortH = te.TextArea.TextView.ActualHeight;
                    ScrollViewer sv = VTreeTools.FindDownVisualTree<ScrollViewer>(this);
                    // When the vertical scroll bar of the first ScrollViewer inside this panel is
                    // visible, that viewer's full height is subtracted as well.
                    double scrollBarVisable = (sv != null && sv.ComputedVerticalScrollBarVisibility.HasFlag(Visibility.Visible)) ? sv.ActualHeight : 0;

                    unscrolledExtnt = viewPortH - (this.ActualHeight + scrollBarVisable);
                    // The gap is computed from the view height minus the panel height, then scaled
                    // by ViewScale percent. For example, view 600 with panel 80 and no bar gives
                    // 520, and ViewScale 125 makes it 650.
                    unscrolledExtnt = unscrolledExtnt * (this.aplSessionOptions.ViewScale / 100d);

                    // The margin never goes below 0 when the panel is taller than the view.
                    this.Margin = new Thickness(thkO.Left, Math.Max(0, unscrolledExtnt), thkO.Right, thkO.Bottom);
                    this.rectMoveFindReplUpDown.RenderTransform = new RotateTransform(0);
                    this.rectMoveFindReplUpDown.Fill = (System.Windows.Media.Brush)this.FindResource("UpArrow");
                    // Layout passes on the panel, the editor and the host apply the new margin
                    // before this method returns.
                    this.UpdateLayout();
                    te.UpdateLayout();
                    uie.UpdateLayout();
                }
            }
        }

        private void expanderReplace_ExpandedOrCollapsed(object sender, RoutedEventArgs e)
        {
            // The replacement box is shown and focused while the section is open. When it closes,
            // focus moves to the find box before the replacement box is collapsed.
            if (this.expanderReplace.IsExpanded)
            {
                this.aplComboBoxReplacementTexts.Visibility = Visibility.Visible;
                this.aplComboBoxReplacementTexts.aplComboBox.Focus();
            }
            else
            {
                this.aplComboBoxFindTexts.aplComboBox.Focus();
                this.aplComboBoxReplacementTexts.Visibility = Visibility.Collapsed;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")

        {
            // CallerMemberName fills in the calling member's name when none is given. The setters
            // in this control pass their names explicitly.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
