/*
 * Gives the session's editor controls a shared set of keyboard and menu actions: debug-flag
 * shortcuts on F2, Ctrl+period and Ctrl+comma, adding and removing the ⍝ and inline-comment
 * glyphs, and newline insertion over selections. Every handler reaches the window through one
 * static MainWindow reference, and the edit actions act on the TextEditor above that window's most
 * recently keyboard-focused TextArea. Glyph removal first locates the character with
 * GetInlineCommentGlyphPosition and then deletes it. Two INotifyPropertyChanged classes hold
 * bindable selection data for the session-history grid.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Editing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AlbeTix.SessionConfigOpts;
using BrideTo.Core;
using static AlbeTix.SessionConfigOpts.AplSessionOptions;
using static AlbeTix.WpfVisualTreeTools.VTreeTools;

namespace AlbeTix.APL64WpfSession
{
  public static class PreviewKeyDownSharedCommands
  {
    /// <summary>
    /// One window is shared by all callers. While it is null, the key checks still return true for
    /// matched keys, but their null-conditional calls do nothing.
    /// </summary>
    static private MainWindow _mainwindow;
    static public MainWindow mainwindow { get => _mainwindow; set => _mainwindow = value; }

    /// <summary>
    /// Extension form so a UserControl can write this.GetMainWindow(); the argument is never
    /// consulted.
    /// </summary>
    public static MainWindow GetMainWindow(this UserControl t)
    {
      return mainwindow;
    }

    /// <summary>
    /// Handles F2 under one exact modifier set each: Ctrl alone toggles a bookmark, Shift alone
    /// goes to the previous bookmarked line, and no modifiers goes to the next. It returns true so
    /// the caller can mark the key handled. Alt+F2 or Ctrl+Shift+F2 match no branch and return
    /// false.
    /// </summary>
    static public bool IsBookmarkKey(Object sender, KeyEventArgs e, UserControl t)
    {
      bool rtnVal = false;
      if (e.KeyboardDevice.IsKeyDown(Key.F2) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
          & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
      {
        GetMainWindow(t)?.ChangeDebugFlag(DebugFlags.BookMark, MainWindow.DebugFlagActions.Toggle, -1);
        rtnVal = true;
      }
      else
        if (e.KeyboardDevice.IsKeyDown(Key.F2) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) 
          & !e.KeyboardDevice.Modifiers.HasFlag( ModifierKeys.Control ) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt))
      {
        GetMainWindow(t)?.FindLineWithDebugImageFlag(DebugFlags.BookMark, MainWindow.Directions.Previous);
        rtnVal = true;
      }
      else
        if (e.KeyboardDevice.IsKeyDown(Key.F2) &
              !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt))
      {
        GetMainWindow(t)?.FindLineWithDebugImageFlag(DebugFlags.BookMark, MainWindow.Directions.Next);
        rtnVal = true;
      }

      return rtnVal;
    }

    /// <summary>
    /// Ctrl+period toggles a stop point and Ctrl+Shift+period removes every stop point. Any
    /// combination with Alt, or period without Ctrl, returns false.
    /// </summary>
    static public bool IsStopKey(Object sender, KeyEventArgs e, UserControl t)
    {
      bool rtnVal = false;
      if (e.KeyboardDevice.IsKeyDown(Key.OemPeriod) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt))
      {
        GetMainWindow(t)?.ChangeDebugFlag(DebugFlags.StopPoint, MainWindow.DebugFlagActions.Toggle, -1);
        rtnVal = true;
      }
      else
        if (e.KeyboardDevice.IsKeyDown(Key.OemPeriod) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt))
      {
        GetMainWindow(t)?.ChangeDebugFlag(DebugFlags.StopPoint, MainWindow.DebugFlagActions.RemoveAll, -1);
        rtnVal = true;
      }

      return rtnVal;
    }

    /// <summary>
    /// Same pattern as IsStopKey, using the comma key and trace points.
    /// </summary>
    static public bool IsTraceKey(Object sender, KeyEventArgs e, UserControl t)
    {
      bool rtnVal = false;
      if (e.KeyboardDevice.IsKeyDown(Key.OemComma) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt))
      {
        GetMainWindow(t)?.ChangeDebugFlag(DebugFlags.TracePoint, MainWindow.DebugFlagActions.Toggle, -1);
        rtnVal = true;
      }
      else
        if (e.KeyboardDevice.IsKeyDown(Key.OemComma) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift) && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) & !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt))
      {
        GetMainWindow(t)?.ChangeDebugFlag(DebugFlags.TracePoint, MainWindow.DebugFlagActions.RemoveAll, -1);
        rtnVal = true;
      }

      return rtnVal;
    }

    /// <summary>
    /// Inserts ⍝ into the editor that last had keyboard focus, which need not be the control t. How
    /// the boolean flags place the text is decided inside InsertStringIntoTextEditor.
    /// </summary>
    static public void AddComment_OnClick(object sender, RoutedEventArgs e, UserControl t)
    {
      MainWindow main = GetMainWindow(t);
      if ( (main != null) && ( main.MostRecentKbdFocusedTextArea != null ) )
        {
          TextEditor textBox = FindUpVisualTree<TextEditor>(main.MostRecentKbdFocusedTextArea);
          AvalonEditTools.InsertStringIntoTextEditor(ref textBox, "⍝", true, true, true, true, false);
        }
    }

    static public void DelComment_OnClick(object sender, RoutedEventArgs e, UserControl t)
    {
      MainWindow main = GetMainWindow(t);
      if ((main != null) && (main.MostRecentKbdFocusedTextArea != null))
      {
        TextEditor textBox = FindUpVisualTree<TextEditor>(main.MostRecentKbdFocusedTextArea);
        AvalonEditTools.DeleteStringFromTextEditor(ref textBox, "⍝", true, true, true, true);
      }
    }

    static public void AddStartInlineComment_OnClick(object sender, RoutedEventArgs e, UserControl t)
    {
      MainWindow main = GetMainWindow(t);
      if ((main != null) && (main.MostRecentKbdFocusedTextArea != null))
      {
        TextEditor textBox = FindUpVisualTree<TextEditor>(main.MostRecentKbdFocusedTextArea);
        AvalonEditTools.InsertStringIntoTextEditor(ref textBox, "⟃", true, false, false, true, false);
      }
    }

    static public void AddEndInlineComment_OnClick(object sender, RoutedEventArgs e, UserControl t)
    {
      MainWindow main = GetMainWindow(t);
      if ((main != null) && (main.MostRecentKbdFocusedTextArea != null))
      {
        TextEditor textBox = FindUpVisualTree<TextEditor>(main.MostRecentKbdFocusedTextArea);
        // Differs from the start-glyph insert only in the final flag passed to
        // InsertStringIntoTextEditor.
        AvalonEditTools.InsertStringIntoTextEditor(ref textBox, "⟄", true, false, false, true, true);
      }
    }

    static public void DelStartInlineComment_OnClick(object sender, RoutedEventArgs e, UserControl t)
    {
      MainWindow main = GetMainWindow(t);
      if ((main != null) && (main.MostRecentKbdFocusedTextArea != null))
      {
        // DelInlineCommentGlyph repeats these null checks and restores the selection afterwards
        // because preserveSelection is true.
        DelInlineCommentGlyph('⟃', t, true);
      }
    }

    static public void DelEndInlineComment_OnClick(object sender, RoutedEventArgs e, UserControl t)
    {
      MainWindow main = GetMainWindow(t);
      if ((main != null) && (main.MostRecentKbdFocusedTextArea != null))
      {
        DelInlineCommentGlyph('⟄', t, true);
      }
    }


    /// <summary>
    /// Returns the document offset of inlineGlyph near the caret, or -1. With no selection it
    /// searches backwards from startSelPos (or from the caret when startSelPos is 0), and only if
    /// that finds nothing does it search forwards to the end. Example: for text "ab⟃cd" with the
    /// caret at 4, the backward search over offsets 0..3 finds 2.
    /// </summary>
    public static int GetInlineCommentGlyphPosition(TextEditor textEditor, char inlineGlyph, int startSelPos = 0, int endSelPos = 0)
    {
      int rtnValue = -1;
      int line = textEditor.Document.GetLocation(textEditor.CaretOffset).Line;
      int elLength = textEditor.Document.TextLength;

      if (textEditor.Text.Length == 0)
      {
        return rtnValue;
      }

      // Start Search From Caret
      int startLoc = startSelPos > 0 ? startSelPos : textEditor.CaretOffset;
        
      // Search Backwards
      int pos = textEditor.Document.LastIndexOf(inlineGlyph, 0, Math.Max(1, startLoc));

      // Search Backwards Found Something
      if ((textEditor.SelectionLength == 0) && (pos >= 0))
        return pos;

      // Search Forwards Nothing Selected
      if ((pos == -1) && (textEditor.SelectionLength == 0))
      {
        // Reached only with no selection and no glyph before startLoc. Math.Max(1, startLoc) above
        // keeps the backward count positive at offset 0, so offset 0 itself is still checked.
        pos = textEditor.Document.IndexOf(inlineGlyph, startLoc, textEditor.Text.Length - startLoc);
        return pos;
      }

      // Search Forwards Selection
      string text = textEditor.Text;
      // Here a selection exists, so any backward hit is discarded. The loop overwrites pos for
      // each segment, leaving the first segment hit, or -1 if no segment holds the glyph.
      int selPos = -1;
      // The search stops at the first segment that contains the glyph.
      foreach (SelectionSegment segment in textEditor.TextArea.Selection.Segments)
      {
        pos = text.IndexOf(inlineGlyph, segment.StartOffset, segment.Length);
        if (pos != -1)
          break;
      }

      return pos;
    }

   

    /// <summary>
    /// Deletes one inline-comment glyph from the most recently focused editor. With a selection it
    /// searches once per segment and visits segments from last to first, so a removal in later text
    /// never shifts the offsets of segments still to visit. It tracks how the selection's start and
    /// length change so the selection can be restored.
    /// </summary>
    public static void DelInlineCommentGlyph(char inlineCommentGlyph, UserControl t, bool preserveSelection = false)
    {
      MainWindow main = GetMainWindow(t);
      if ((main != null) && (main.MostRecentKbdFocusedTextArea != null))
      {
        int glyphPos = -1;
        TextEditor textEditor = FindUpVisualTree<TextEditor>(main.MostRecentKbdFocusedTextArea);
        if (textEditor.SelectionLength == 0)
        {
          glyphPos = GetInlineCommentGlyphPosition(textEditor, inlineCommentGlyph);
          int caretPos = textEditor.CaretOffset;
          if (glyphPos != -1 && glyphPos < textEditor.Document.TextLength)
          {
            textEditor.Document.Remove(glyphPos, 1);
          }
        }
        else 
        {
          int selStart = textEditor.SelectionStart;
          int selLength = textEditor.SelectionLength;
          // Copied to an array so the loop works on the segment offsets as they were before any
          // removal.
          SelectionSegment[] arr = textEditor.TextArea.Selection.Segments.ToArray();
          int selDeltaAdj = 0;
          int selLenDelta = 0;

          for (int i = arr.Length - 1; i >= 0; i--)
          {
            if (inlineCommentGlyph== '⟄')
              {
                glyphPos = GetInlineCommentGlyphPosition(textEditor, inlineCommentGlyph, arr[i].StartOffset, arr[i].EndOffset);
                if (glyphPos != -1 && glyphPos < textEditor.Document.TextLength)
                {
                  // An end glyph before the segment's end lies inside the selection, so the
                  // restored length shrinks by one.
                  if (glyphPos < arr[i].EndOffset)
                    selLenDelta = -1;
                  textEditor.Document.Remove(glyphPos, 1);
                }
              }
              else
              {
                glyphPos = GetInlineCommentGlyphPosition(textEditor, inlineCommentGlyph, arr[i].StartOffset, arr[i].EndOffset);
                if (glyphPos != -1 && glyphPos < textEditor.Document.TextLength)
                {
                  // A start glyph before the segment start moves the restored start left by one;
                  // otherwise it lay inside the selection and the length shrinks. Example: for a
                  // selection 10..15 with ⟃ at 12, selLength becomes 4 and the selection is
                  // restored as 10..14.
                  if (glyphPos < arr[i].StartOffset)
                    selDeltaAdj = -1;
                  else
                    selLength--;
                  textEditor.Document.Remove(glyphPos, 1);
                }
              }
          }

          // Reselects a single range from the adjusted start, skipped when it would be empty, and
          // puts the caret at its end.
          if (preserveSelection && (selLength + selLenDelta) != 0)
          {
            textEditor.TextArea.ClearSelection();
            textEditor.Select(selStart + selDeltaAdj, selLength + selLenDelta);
            textEditor.CaretOffset = textEditor.Document.GetOffset( textEditor.TextArea.Selection.EndPosition.Location);
          }
        }
      }
    }

    /// <summary>
    /// Replaces every selection segment with a newline, or inserts one at the caret, and returns
    /// true. It returns false without editing when indentBasedOnPriorLine is set and the selection
    /// has at most one segment.
    /// </summary>
    public static bool InsertNewLineInTextEditor( TextEditor te, bool indentBasedOnPriorLine )
    {
      if (te.LineCount == 0 || (indentBasedOnPriorLine && te.TextArea.Selection.Segments.Count() <= 1 ))
        return false;

      if (te.SelectionLength > 0)
        {
          // Highest start offset first, so each replacement leaves the offsets of the pending
          // segments unchanged.
          var ranges = te.TextArea.Selection.Segments.ToList().OrderByDescending(e => e.StartOffset).ToList();

          // Grouped so that a single undo reverts every replacement.
          te.Document.UndoStack.StartUndoGroup();
          // newPos follows the end of the highest segment. Example with a newline length of 2 and
          // segments [5,8) and [20,23): 23 becomes 22 after the first replacement and 21 after the
          // second, which is the end of the newline that replaced [20,23).
          int newPos = ranges[ 0 ].EndOffset;
          foreach (var range in ranges)
          {
            newPos += Environment.NewLine.Length - range.Length;
            te.Document.Replace(range, Environment.NewLine);
          }
          te.SelectionLength = 0;
          te.CaretOffset = newPos;
          te.Document.UndoStack.EndUndoGroup();
        }

        else
        {
          int oldPos = te.CaretOffset;
          te.Document.Insert(oldPos, Environment.NewLine);
          te.CaretOffset = oldPos + Environment.NewLine.Length;
        }

        te.TextArea.Caret.BringCaretToView();
        return true;
    }

  }

  /// <summary>
  /// Bindable data for one selected session-history grid row: DataGridRowNum, AplStmtCollIndex and
  /// a line and column range. Starts default to 0 and ends to Int32.MaxValue, so an unset end has
  /// no practical bound. Every setter raises PropertyChanged, even when the value is unchanged.
  /// </summary>
  public class SessionHistoryDataGridSelectedItem : INotifyPropertyChanged
  {
    private int _DataGridRowNum = 0;
    private int _AplStmtCollIndex = 0;
    private int _StartCol = 0;
    private int _EndCol = Int32.MaxValue;
    private int _StartLine = 0;
    private int _EndLine = Int32.MaxValue;
    public SessionHistoryDataGridSelectedItem()
    {
    }
    public int DataGridRowNum 
    {  
      get => _DataGridRowNum;
      set { _DataGridRowNum = value; OnPropertyChanged("DataGridRowNum"); }
    }
    public int AplStmtCollIndex
    {
      get => _AplStmtCollIndex;
      set { _AplStmtCollIndex = value; OnPropertyChanged("AplStmtCollIndex"); }
    }
    public int StartCol { get => _StartCol; set { _StartCol = value; OnPropertyChanged("StartCol");} }
    public int EndCol { get => _EndCol; set { _EndCol = value; OnPropertyChanged("EndCol"); } }
    public int StartLine { get => _StartLine; set { _StartLine = value; OnPropertyChanged("StartLine"); } }
    public int EndLine { get => _EndLine; set { _EndLine = value; OnPropertyChanged("EndLine"); } }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
    { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)); }

  }
  /// <summary>
  /// PropertyChanged here fires only when the collection instance or a flag is replaced. Items
  /// added or removed are reported by the ObservableCollection's own CollectionChanged.
  /// </summary>
  public class SessionHistoryDataGridSelectedItems : INotifyPropertyChanged
  {
    private ObservableCollection<SessionHistoryDataGridSelectedItem> _SessionHistoryDataGridSelectedItemColl = new ObservableCollection<SessionHistoryDataGridSelectedItem>();
    private bool _isRectangular = false;
    private bool _hasLeadingBlanks = false;

    public SessionHistoryDataGridSelectedItems()
    {
    }
    public ObservableCollection<SessionHistoryDataGridSelectedItem> SessionHistoryDataGridSelectedItemColl 
    {
      get => _SessionHistoryDataGridSelectedItemColl;
      set { _SessionHistoryDataGridSelectedItemColl = value; OnPropertyChanged("SessionHistoryDataGridSelectedItemColl"); }
    }
    public bool isRectangular { get => _isRectangular; set { _isRectangular = value; OnPropertyChanged("isRectangular"); } }
    public bool hasLeadingBlanks { get => _hasLeadingBlanks; set { _hasLeadingBlanks = value; OnPropertyChanged("hasLeadingBlanks"); } }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
    { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)); }
  }
}
