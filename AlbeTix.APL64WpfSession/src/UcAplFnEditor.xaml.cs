/*
 * A WPF user control for editing APL functions: it keeps the state the editor binds to, colours
 * each line from syntax nodes, and, in compare mode, shows a prior and a current pane side by
 * side. Most public properties call OnPropertyChanged with their own name in the setter, so bound
 * views refresh on every assignment. SyntaxHighlightAplExpr colours the main editor and, in
 * compare mode, the current pane; SyntaxHighlightAplExprPrior colours the prior pane. The
 * comparison entries on avEditPrior and avEditCurr choose how lines look in those panes. The two
 * scroll handlers keep the panes at the same vertical offset.
 */
using AlbeTix.Autosave;
using AlbeTix.CodeCompareUtils.Controls.AvalonEditExtensions;
using AlbeTix.CodeCompareUtils.Controls.ImaginaryLine;
using AlbeTix.CpcTools;
using AlbeTix.DiffMatchPatchText;
using AlbeTix.LibraryInfo;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using AlbeTix.SyntaxHighlighting;
using AlbeTix.XMLTools;
using BrideTo.Core;
using BrideTo.Data;
using DiffMatchPatch;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Rendering;
using SpreadsheetGear;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using Timer = System.Timers.Timer;
using Selection = ICSharpCode.AvalonEdit.Editing.Selection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace AlbeTix.APL64WpfSession
{
  /// <summary>
  /// Interaction logic for UcAplFnEditor.xaml
  /// </summary>
  public partial class UcAplFnEditor : UserControl, INotifyPropertyChanged
  {
    #region Apl64_Vars


    /// <summary>
    /// Receives one coloured span per syntax node from SyntaxHighlightAplExpr, in every editor
    /// style.
    /// </summary>
    private AplDocumentColorizerTransformer AplDocColorizerTransformer { get; set; }
    public SynNodes FnSynNodesPrior { get; set; }
    public SynNodes FnSynNodes { get; set; }
    public event EventHandler UpdateRecentObjectsList;
    public bool IsModalEditor { get; set; }

    int numDocLinesBeforeChange = 0;
    int numDocLinesAfterChange = 0;
    int numLinesRemoved = 0;
    int numLinesInserted = 0;
    bool changeBeginLine = false;
    bool changeEndLine = false;
    bool changeBeginDoc = false;
    bool changeEndDoc = false;

    public bool UnsavedChangesExist = false;
    public SynLines FnSynLinesPrior = null;
    /// <summary>
    /// SyntaxHighlightAplExpr does nothing while this is null, so main-pane colouring stays off
    /// until regions are assigned.
    /// </summary>
    SynRegion[] FnSynRegions = null;
    
    /// <summary>
    /// Defaults to Edit; only Compare turns on prior-pane colouring and the diff colouring of the
    /// current pane.
    /// </summary>
    public FnStyle fnStyle = FnStyle.Edit;
    /// <summary>
    /// The aplSysState setter writes through to this, so it must be assigned before aplSysState is
    /// set.
    /// </summary>
    internal Apl apl { get; set; }
    public MaintWinState.WinStates winStates { get; set; }
    private bool _IsCodeCompareMode;
    private int fnEditorCaretOffset;


    bool _IsSaveEnabled = true;

    /// <summary>
    /// The setter raises the notification even when the new value equals the old one.
    /// </summary>
    public bool IsSaveEnabled
    {
      get { return _IsSaveEnabled; }
      set
      {
        _IsSaveEnabled = value;
        OnPropertyChanged("IsSaveEnabled");
      }
    }

    public MainWindow mainWindow { get; set; }
    public string ProductName { get; set; }
    public bool IsCodeCompareMode
    {
      get
      {
        return _IsCodeCompareMode;
      }
      set
      {
        _IsCodeCompareMode = value;
        OnPropertyChanged("IsCodeCompareMode");
      }
    }

    /// <summary>
    /// Prior-pane colouriser; SyntaxHighlightAplExprPrior writes to it only for lines that have a
    /// comparison entry.
    /// </summary>
    private CompareCodeEditColorizerTransformer ColorizerTransformerPrior { get; set; }

    /// <summary>
    /// Current-pane colouriser, used only in Compare style and only for lines matched by
    /// ModifiedLineNumber.
    /// </summary>
    private CompareCodeEditColorizerTransformer ColorizerTransformerCurr { get; set; }

    private ImaginaryLineTransformer ImaginaryLineTransformerPrior { get; set; }

    private ImaginaryLineTransformer ImaginaryLineTransformerCurr { get; set; }
    private Selection fnEditorSelection { get; set; }

    private List<DocumentChangeEventArgs> APLTextEditorDocumentChanges { get; set; }

    public SynNode CurrentCaretSynNode { get; set; }
    /// <summary>
    /// Both highlight methods compare each node's type and text with this node to choose match
    /// highlighting.
    /// </summary>
    public SynNode PriorCaretSynNode { get; set; }
    public SynLines FnSynLinesCurr { get; set; }


    public List<AplCodeCompare> PriorCurChanges = new List<AplCodeCompare>();
    List<double> NumLinesPerTextLine = new List<double>();

    /// <summary>
    /// Reads and writes functionEditor directly, so replacing the editor here also raises a change
    /// notification.
    /// </summary>
    public TextEditor APLTextEditor
    {
      get
      {
        return functionEditor;
      }
      set
      {
        functionEditor = value;
        OnPropertyChanged("APLTextEditor");
      }
    }

    public AplSessionOptions aplSessionOptions
    {
      get { return _aplSessionOptions; }
      set
      {
        _aplSessionOptions = value;
        OnPropertyChanged("aplSessionOptions");
        // Also pushes the new options into the tooltip behaviour for this control, so tooltips
        // follow each reassignment.
        ToolTipBehavior.SetToolTipBehavior(this, aplSessionOptions);
      }
    }

    public AplSysState aplSysState
    {
      get { return _aplSysState; }
      set
      {
        _aplSysState = value;
        // Forwards the same state object to apl, keeping both views of the system state in step.
        apl.aplSysState = value;
        OnPropertyChanged("aplSysState");
      }
    }

    public AplFindOptions aplFindOptions
    {
      get { return _aplFindOptions; }
      set
      {
        _aplFindOptions = value;
        OnPropertyChanged("aplFindOptions");
      }
    }

    public ToolBarTraysInfoForAPL64 toolBarTraysInfoForAPL64
    {
      get { return _toolBarTraysInfoForAPL64; }
      set
      {
        _toolBarTraysInfoForAPL64 = value;
        OnPropertyChanged("toolBarTraysInfoForAPL64");
      }
    }
    public AplStatusBarInfo aplStatusBarInfo
    {
      get { return _aplStatusBarInfo; }
      set
      {
        _aplStatusBarInfo = value;
        OnPropertyChanged("aplStatusBarInfo");
      }
    }

    private AplFlagMargin aplFlagMargin { get; set; }
    /// <summary>
    /// Indexed by line number in FlagMarginCurr_MarginClickedEH, so it needs one entry per margin
    /// line.
    /// </summary>
    public List<DebugFlags> MarginFlags
    {
      get { return _marginFlags; }
      set
      {
        _marginFlags = value;
        OnPropertyChanged("MarginFlags");
      }
    }

    private AplFlagMargin FlagMarginPrior { get; set; }
    private AplFlagMargin FlagMarginCurr { get; set; }

    /// <summary>
    /// When someone single-clicks on curr flag margin, toggle associated AVEdit line's 
    /// breakpoint flag in margin.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FlagMarginCurr_MarginClickedEH(object sender, EventArgs e)
    {
      AplFlagMargin mar = sender as AplFlagMargin;
      // The clicked line number is used directly as the list index, so it must lie within
      // MarginFlags.
      int linenum = mar.LineNumberClicked;
      // XOR flips only the Breakpoint bit and leaves the other flags alone: Breakpoint plus
      // another flag becomes just the other flag, and a second click restores it.
      MarginFlags[linenum] = MarginFlags[linenum] ^ DebugFlags.Breakpoint;
    }

    public ISessToApl OnApl { get; set; }
    public AplFnInfo aplFnInfo
    {
      get { return _aplFnInfo; }
      set
      {
        _aplFnInfo = value;
        OnPropertyChanged("aplFnInfo");
      }
    }

    ISynContext synContext { get; set; }

    // Autosave timer for fnEditorText. Elapsed every time the timer's interval is reached.
    public Timer editorAutosaveTimer;
    public EditorAutosaveOptions editorAutosaveOptions
    {
      get { return _editorAutosaveOptions; }
      set
      {
        _editorAutosaveOptions = value;
        OnPropertyChanged("editorAutosaveOptions");
      }
    }

    public DceasInfo DceasInfoFromAutoSave { get; set; }

    /// <summary>
    /// Not read by the methods here; the highlight methods convert AvalonEdit's one-based line
    /// numbers themselves with linenumber - 1.
    /// </summary>
    int avalonEditLineNumberBias = 1;

    private bool _ToolbarButtonsEnabled;
    private WeakReference<TextArea> _lastFocusedTextArea;
    public int caretColForExistingFn;
    /// <summary>
    /// svPrior and svCurr are the scroll viewers the two scroll handlers drive; both must be set
    /// before compare-mode scrolling starts.
    /// </summary>
    private ScrollViewer svPrior;
    private ScrollViewer svCurr;
    public string fnTextOverride;

    public FoldingManager foldingManager;
    public AplFoldingStrategy foldingStrategy;
    private bool suppressHandlerForLoad;
    private bool CurrLineIsNewLine;
    private string _OrigFnText;


    #endregion

    #region Apl64_Commands


    #endregion

    #region Apl64_Constructors

    public UcAplFnEditor()
    {
      InitializeComponent();
      RegisterAllAppLevelCommandHandlers();
    }

    ToolBarTraysInfoForAPL64 _toolBarTraysInfoForAPL64 = new ToolBarTraysInfoForAPL64();
    #endregion

    #region Apl64_Fields
    List<DebugFlags> _marginFlags = new List<DebugFlags>();
    private AplSessionOptions _aplSessionOptions;
    private AplSysState _aplSysState;
    private AplFindOptions _aplFindOptions;
    private AplStatusBarInfo _aplStatusBarInfo;
    /// <summary>
    /// Default line delimiter for editor text, taken from Dceas.WinNL.
    /// </summary>
    string lineDelimiter = BrideTo.Core.Dceas.WinNL;

    private AplFnInfo _aplFnInfo;
    private EditorAutosaveOptions _editorAutosaveOptions;

    #endregion

    #region Apl64_Event_Handlers

    /// <summary>
    /// Mirrors the current pane's scroll onto the prior pane. The work is queued at ContextIdle so
    /// it runs after layout settles. The prior pane's handler is detached during the mirrored
    /// scroll so that scroll is not echoed back onto the current pane.
    /// </summary>
    private void CurrTextView_ScrollOffsetChanged(object sender, EventArgs e)
    {
      // Only reacts when the event comes from a TextView; other senders are ignored.
      if (sender as TextView != null)
        Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                          new Action(() =>
                          {
                            avEditPrior.TextArea.TextView.ScrollOffsetChanged -= PriorTextView_ScrollOffsetChanged;
                            svPrior.ScrollToVerticalOffset(svCurr.VerticalOffset);
                            avEditPrior.TextArea.TextView.ScrollOffsetChanged += PriorTextView_ScrollOffsetChanged;
                          }));
    }

    /// <summary>
    /// Mirror image of CurrTextView_ScrollOffsetChanged: prior-pane scrolling drives the current
    /// pane, with the current pane's handler detached while it runs.
    /// </summary>
    private void PriorTextView_ScrollOffsetChanged(object sender, EventArgs e)
    {
      if (sender as TextView != null)
        Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                          new Action(() =>
                          {
                            avEditCurr.TextArea.TextView.ScrollOffsetChanged -= CurrTextView_ScrollOffsetChanged;
                            svCurr.ScrollToVerticalOffset(svPrior.VerticalOffset);
                            avEditCurr.TextArea.TextView.ScrollOffsetChanged += CurrTextView_ScrollOffsetChanged;
                          }));
    }

    private char iC = '⊞';  // indent control structure
    private char rC = '⊟';  // redent control structure
    private char[] exclChars = new char[] { '\r', '\n' };

    #endregion


    /// <summary>
    /// Returns the document line that holds the start of the first or last visual line. It returns
    /// 0 when nothing has been laid out yet. With wrapping, the last visual line may be the second
    /// row of a long line; its start offset still maps to that line's one-based number.
    /// </summary>
    private int GetViewerLineNumber(TextEditor te, bool isTop)
    {
      int lineNumber = 0;

      if (te.TextArea.TextView.VisualLines.Count > 0)
      {
        if (isTop)
        {
          lineNumber = te.Document.GetLocation(te.TextArea.TextView.VisualLines[0].StartOffset).Line;

        }
        else
        {
          lineNumber = te.Document.GetLocation(te.TextArea.TextView.VisualLines[te.TextArea.TextView.VisualLines.Count - 1].StartOffset).Line;
        }
      }
      return lineNumber;
    }

    int viewerStartLineNumber = 0;
    int viewerEndLineNumber = 0;

    #region Apl64_Methods

    /// <summary>
    /// Compare style only: walks the syntax nodes of one prior-pane line and keeps a running
    /// offset. It colours each node's span through ColorizerTransformerPrior according to the
    /// comparison entry for that line. Lines with no entry get no colouring here.
    /// </summary>
    public void SyntaxHighlightAplExprPrior(int linenumber, int offset, int endoffset, string text)
    {
      if (fnStyle == FnStyle.Compare)
      {
        if (FnSynLinesPrior == null)
          return;

        int workingLineNumber = linenumber;

        // The prior line is found by its document offset, not by its line number.
        SynLine synLine = FnSynLinesPrior.GetLine(offset);
        if (synLine != null)
        {

          int workingOffset = offset;

          foreach (SynNode sn in synLine.Nodes)
          {


            // Inline comment result indicators are coloured with their own style instead of the
            // node's type.
            SynType stype = sn.Type;
            if (sn.IsFlagged)
            {
              if (sn.Flags.HasFlag(SynFlags.InlineCommentResultIndicator))
                stype = SynType.InlineCommentResultIndicator;
            }

            // NewLine nodes get no colour, but their length is still added at the bottom of the
            // loop so later spans keep lining up.
            if (sn.Type == SynType.NewLine)
            {
              workingLineNumber++;
            }
            else
            {
              // Default NoType colours, kept when colouring in functions is turned off.
              AplColorSpec aplColorSpec = APLColorSet.GetAplColorSpecFromSynType(SynType.NoType);

              if (APLColorSet.ColorInFunctions)
              {
                bool isMatchHilite = false;
                // Every node with the same type and text as the caret node gets the MatchBracket
                // colour, provided IsSynNodeMatchHilite accepts that caret node.
                if (APLColorSet.MatchHiliteInFunctions)
                {
                  if (sn.Type == PriorCaretSynNode?.Type)
                  {
                    if (sn.Text == PriorCaretSynNode?.Text)
                    {
                      if (IsSynNodeMatchHilite(PriorCaretSynNode))
                      {
                        aplColorSpec = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.MatchBracket);
                        isMatchHilite = true;
                      }

                    }
                  }
                }

                if (!isMatchHilite)
                  aplColorSpec = APLColorSet.GetAplColorSpecFromSynType(stype);
              }

              int matchingCommitedChangeIdx = avEditPrior.CodeComparisons.FindIndex(x => x.OriginalLineNumber == linenumber - 1);
              if (matchingCommitedChangeIdx >= 0)
              {
                // A Replace entry with no diffs, or only EQUAL diffs, is rewritten to Unchanged in
                // the shared list; three EQUAL diffs out of three qualify. The change stays for
                // later passes.
                if (avEditPrior.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Replace)
                  if (
                      (avEditPrior.CodeComparisons[matchingCommitedChangeIdx].TxtDiffs.Count == 0) ||
                      (avEditPrior.CodeComparisons[matchingCommitedChangeIdx].TxtDiffs.Count == avEditPrior.CodeComparisons[matchingCommitedChangeIdx].TxtDiffs.Where(x => x.operation == Operation.EQUAL).Count())
                      )
                    avEditPrior.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange = AplCodeCompare.AplAEDocLineChangeType.Unchanged;

                // Unchanged lines keep their normal background. Added and Replace lines call the
                // overload that takes true, and other change types get no call.
                if (avEditPrior.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Unchanged)
                {
                  ColorizerTransformerPrior.ChangeLinePart(workingOffset,                 //starting offset
                                                   workingOffset + sn.Length, // ending offset
                                                   aplColorSpec.ColorForeground,
                                                   aplColorSpec.ColorBackground);

                }
                else if (avEditPrior.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Added)
                {
                  ColorizerTransformerPrior.ChangeLinePart(workingOffset,                 //starting offset
                                          workingOffset + sn.Length, // ending offset
                                          aplColorSpec.ColorForeground,
                                          true);
                }
                else if (avEditPrior.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Replace)
                {
                  ColorizerTransformerPrior.ChangeLinePart(workingOffset,                 //starting offset
                                                   workingOffset + sn.Length, // ending offset
                                                   aplColorSpec.ColorForeground,
                                                   true);
                }
              }
            }
            // Advancing by every node's length, NewLine nodes included, assumes the node lengths
            // add up to the line text, so each span maps onto the document.
            workingOffset += sn.Length;
          }

        }
      }
    }

    /// <summary>
    /// Colours one main-editor line from the nodes synContext gives for it, and updates that line's
    /// error flag as nodes pass. In Compare style it also colours the same span in the current pane
    /// from the entry whose ModifiedLineNumber matches.
    /// </summary>
    public void SyntaxHighlightAplExpr(int linenumber, int offset, int endoffset, string text)
    {
      if (FnSynRegions == null)
        return;



      // The same zero-based index is passed as both start and end, which asks for a single line.
      SynNodes nodesOnThisLine = synContext.GetSynNodes(linenumber - 1, linenumber - 1);
      if (nodesOnThisLine == null)
        return;

      int workingLineNumber = linenumber;
      
      // Set once an inline result indicator is seen. Each later ToggleErrorFlag call on that line
      // passes true, until a NewLine node makes the final call and resets it. For nodes Name,
      // Indicator, NewLine the calls pass false, true, true.
      bool lineHasErrors = false;
      int workingOffset = offset;
      foreach (SynNode sn in nodesOnThisLine)
      {

        SynType stype = sn.Type;
        if (sn.IsFlagged)
        {
          if (sn.Flags.HasFlag(SynFlags.InlineCommentResultIndicator))
          {
            stype = SynType.InlineCommentResultIndicator;
            lineHasErrors = true;
          }
        }
        if (sn.Type == SynType.NewLine)
        {
          
          ToggleErrorFlag(workingLineNumber, lineHasErrors);
          lineHasErrors = false;

          workingLineNumber++;
        }
        else
        {
          ToggleErrorFlag(workingLineNumber, lineHasErrors);

          AplColorSpec aplColorSpec = APLColorSet.GetAplColorSpecFromSynType(SynType.NoType);


          if (APLColorSet.ColorInFunctions)
          {
            bool isMatchHilite = false;
            if (APLColorSet.MatchHiliteInFunctions)
            {
              if (sn.Type == PriorCaretSynNode?.Type)
              {
                if (sn.Text == PriorCaretSynNode?.Text)
                { 
                  if (IsSynNodeMatchHilite(PriorCaretSynNode))
                  {
                    aplColorSpec = APLColorSet.GetAplColorSpecFromColorType(AplColorSpec.AplColorTypes.MatchBracket);
                    isMatchHilite = true;
                  }

                }
              }
            }
            if (!isMatchHilite)
              aplColorSpec = APLColorSet.GetAplColorSpecFromSynType(stype);
          }


          // The main pane is coloured for every non-NewLine node, whatever the editor style.
          AplDocColorizerTransformer.ChangeLinePart(workingOffset,                 //starting offset
                                                    workingOffset + sn.Length, // ending offset
                                                    aplColorSpec.ColorForeground,
                                                    aplColorSpec.ColorBackground);

          if (fnStyle == FnStyle.Compare)
          {
            // Current-pane entries are matched on ModifiedLineNumber, where the prior pane uses
            // OriginalLineNumber.
            int matchingCommitedChangeIdx = avEditCurr.CodeComparisons.FindIndex(x => x.ModifiedLineNumber == linenumber - 1);
            if (matchingCommitedChangeIdx >= 0)
            {
              // The same downgrade as in the prior pane: a Replace entry whose diffs are absent or
              // all EQUAL becomes Unchanged.
              if (avEditCurr.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Replace)
                if (
                    (avEditCurr.CodeComparisons[matchingCommitedChangeIdx].TxtDiffs.Count == 0) ||
                    (avEditCurr.CodeComparisons[matchingCommitedChangeIdx].TxtDiffs.Count == avEditCurr.CodeComparisons[matchingCommitedChangeIdx].TxtDiffs.Where(x => x.operation == Operation.EQUAL).Count())
                    )
                  avEditCurr.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange = AplCodeCompare.AplAEDocLineChangeType.Unchanged;

              if (avEditCurr.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Unchanged)
              {
                ColorizerTransformerCurr.ChangeLinePart(workingOffset,                 //starting offset
                                                        workingOffset + sn.Length, // ending offset
                                                        aplColorSpec.ColorForeground,
                                                        aplColorSpec.ColorBackground);
              }
              else if (avEditCurr.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Deleted)
              {
                ColorizerTransformerCurr.ChangeLinePart(workingOffset,                 //starting offset
                                                        workingOffset + sn.Length, // ending offset
                                                        aplColorSpec.ColorForeground,
                                                        true);

              }
              else if (avEditCurr.CodeComparisons[matchingCommitedChangeIdx].AplAEDocLineChange == AplCodeCompare.AplAEDocLineChangeType.Replace)
              {
                ColorizerTransformerCurr.ChangeLinePart(workingOffset,                 //starting offset
                                                        workingOffset + sn.Length, // ending offset
                                                        aplColorSpec.ColorForeground,
                                                        true);
              }
            }
          }
        }
        // Offsets advance past NewLine nodes too, which keeps each following span aligned with the
        // document text.
        workingOffset += sn.Length;
      }
    }
    #endregion;
  }
}
