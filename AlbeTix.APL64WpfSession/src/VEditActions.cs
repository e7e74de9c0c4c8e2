/*
 * Keeps the undo and redo history for the UCVEdit grid and defines two things it uses: VEditCell,
 * a view onto one column of a VEditRow, and VEditCellAction, a recorded value change. Do clears
 * the redo stack, lets the new action merge with the top of the undo stack, records it and applies
 * it through Redo. Undo and Redo move actions between the two stacks. A shared VEditTextAction
 * marker stands for the text editor's own history: UpdateCanDo puts it on top of a stack or
 * removes it to match aeTextEditor. CanUndo and CanRedo mirror the stack counts as bindable
 * dependency properties.
 */
using System;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using BrideTo.Data;

namespace AlbeTix.APL64WpfSession;

/// <summary>
/// Redo applies an action's change to the grid and Undo reverts it. Merge is asked by Do whether
/// the new action combines with the action currently on top of the undo stack.
/// </summary>
internal abstract class VEditAction
{
   #region Methods

   internal abstract MergeMode Merge(UCVEdit grid, VEditAction prevAction);

   internal abstract void Undo(UCVEdit grid);

   internal abstract void Redo(UCVEdit grid);

   /// <summary>
   /// These are bit flags, so several can be combined. None means the new action is pushed and
   /// applied as usual.
   /// </summary>
   [Flags]
   internal enum MergeMode
   {
      None        = 0x0,
      DiscardPrev = 0x1,
      DiscardNew  = 0x2,
      IgnoreNew   = 0x4,
   }

   #endregion
}

public class VEditActions : DependencyObject, INotifyPropertyChanged
{
   #region Props

   public event PropertyChangedEventHandler PropertyChanged;

   [NotifyPropertyChangedInvocator]
   protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
   {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
   }

   #endregion

   /// <summary>
   /// A single instance is shared by every VEditActions and only ever marks that text editor
   /// history exists. Its identity matters more than its content.
   /// </summary>
   private static VEditAction TheEditTextAction {get;} = new VEditTextAction();

   /// <summary>
   /// The top of each stack is the most recent action. Stack enumeration also starts at the top, so
   /// menus list the newest entries first.
   /// </summary>
   internal Stack<VEditAction>   UndoActions {get;} = new Stack<VEditAction>();
   internal Stack<VEditAction>   RedoActions {get;} = new Stack<VEditAction>();
   
   public   bool                          CanUndo     {
      get => (bool) GetValue(CanUndoProperty);
      set => SetValue(CanUndoProperty, value);
   }
   public   bool                          CanRedo     {
      get => (bool) GetValue(CanRedoProperty);
      set => SetValue(CanRedoProperty, value);
   }

   internal UCVEdit UcvEdit;

   public static readonly DependencyProperty CanUndoProperty = 
      DependencyProperty.Register(nameof (CanUndo), typeof (bool), typeof (VEditActions), new PropertyMetadata(false));
   public static readonly DependencyProperty CanRedoProperty = 
      DependencyProperty.Register(nameof (CanRedo), typeof (bool), typeof (VEditActions), new PropertyMetadata(false));

   internal VEditActions(UCVEdit grid)
   {
      UcvEdit = grid;
   }

   /// <summary>
   /// Any new action invalidates the redo history. Every path ends with UpdateCanDo, so the text
   /// marker and the bound flags are brought back in line.
   /// </summary>
   internal void Do(VEditAction newAction)
   {
      // Add the action to the _undo stack and clear the _redo stack.
      RedoActions.Clear();
      if (UndoActions.Count > 0)
      {
         VEditAction prevAction = UndoActions.Peek();
         VEditAction.MergeMode mergeMode = newAction.Merge(UcvEdit, prevAction);
         if (mergeMode == VEditAction.MergeMode.None)
         {
            Push(UndoActions, newAction);
            newAction.Redo(UcvEdit);
         }
         else
         {
            if (mergeMode.HasFlag(VEditAction.MergeMode.DiscardPrev))
            {
               // DiscardPrev removes the previous top action from history without undoing it.
               UndoActions.Pop();
            }
            
            // IgnoreNew wins over DiscardNew. An ignored action is neither recorded nor applied,
            // while a DiscardNew action is still applied through Redo but not recorded. For
            // example, DiscardPrev|DiscardNew drops the old entry and applies the new change with
            // no history entry.
            if (mergeMode.HasFlag(VEditAction.MergeMode.IgnoreNew))
            {
               newAction = null;
            }
            else
            if (!mergeMode.HasFlag(VEditAction.MergeMode.DiscardNew))
            {
               Push(UndoActions, newAction);
            }

            newAction?.Redo(UcvEdit);
         }
      }
      else
      {
         Push(UndoActions, newAction);
         newAction.Redo(UcvEdit);
      }

      UpdateCanDo();
   }

   /// <summary>
   /// In text view, the undo stack gets the marker on top if the editor can undo, and loses any top
   /// markers otherwise. Outside text view, markers are stripped from both stacks.
   /// </summary>
   internal void UpdateCanDo()
   {
      if (UcvEdit.GridPlane.TextView)
      {
         var canDoText = UcvEdit.aeTextEditor.CanUndo;
         UpdateEditTextAction(UndoActions, canDoText);
         // Passing canDoText as clearNonText means that when the editor has undo history, grid
         // actions on top of the redo stack are popped until a marker or the bottom is reached.
         // The marker is pushed only if the editor can also redo.
         UpdateEditTextAction(RedoActions, UcvEdit.aeTextEditor.CanRedo, canDoText);
      }
      else
      {
         UpdateEditTextAction(UndoActions, false);
         UpdateEditTextAction(RedoActions, false);
      }

      CanUndo = UndoActions.Count > 0;
      CanRedo = RedoActions.Count > 0;
   }

   /// <summary>
   /// Any non-text actions are removed from the top first. Then the marker is added, or every
   /// marker on top is popped.
   /// </summary>
   private static void UpdateEditTextAction(Stack<VEditAction> actions, bool canDoText, bool clearNonText = false)
   {
      if (clearNonText)
      {
         while (actions.Count > 0 && !(actions.Peek() is VEditTextAction))
         {
            actions.Pop();
         }
      }

      if (canDoText) // put text edit on top
      {
         Push(actions, TheEditTextAction);
      }
      else 
      {
         while (actions.Count > 0 && actions.Peek() is VEditTextAction)
         {
            actions.Pop();
         }
      }
   }

   /// <summary>
   /// Keeps the rule that a marker can only sit on top, and at most once. A second marker is
   /// dropped, and any grid action first pops the markers above it. This is the only place that
   /// calls Stack.Push.
   /// </summary>
   private static void Push(Stack<VEditAction> actions, VEditAction action)
   {
      if (action is VEditTextAction)
      {
         if (actions.Count > 0 && actions.Peek() is VEditTextAction)
         {
            return;
         }
      }
      else
      {
         while (actions.Count > 0 && actions.Peek() is VEditTextAction)
         {
            actions.Pop();
         }
      }
      
      actions.Push(action);
   }

   /// <summary>
   /// With no target, exactly one entry is undone. With a target, entries are undone from the top
   /// down to and including it; a target not in the stack unwinds everything.
   /// </summary>
   internal void Undo(VEditAction target = null)
   {
      while (UndoActions.Count > 0)
      {
         VEditAction action = UndoActions.Pop();
         // A text marker is undone but not moved to the redo stack. UpdateCanDo below puts it back
         // on whichever stacks match the editor's state.
         if (!(action is VEditTextAction))
         {
            Push(RedoActions, action);
         }
         action.Undo(UcvEdit);
         if (target == null || target == action)
         {
            break;
         }
      }
      UpdateCanDo();
   }

   /// <summary>
   /// Mirrors Undo: non-text actions go back onto the undo stack through Push, which also drops any
   /// marker on top there.
   /// </summary>
   internal void Redo(VEditAction target = null)
   {
      while (RedoActions.Count > 0)
      {
         VEditAction action = RedoActions.Pop();
         if (!(action is VEditTextAction))
         {
            Push(UndoActions, action);
         }
         action.Redo(UcvEdit);
         if (target == null || target == action)
         {
            break;
         }
      }
      UpdateCanDo();
   }

   internal void ShowUndoMenu(Button button, int n=20)
   {
      ShowMenu(button, UndoActions, a => a.ToString(), UndoMenuItem_OnClick, n);
   }

   internal void ShowRedoMenu(Button button, int n = 20)
   {
      ShowMenu(button, RedoActions, a => a.ToString(), RedoMenuItem_OnClick, n);
   }

   /// <summary>
   /// The button must already have a ContextMenu, whose items are rebuilt on every call.
   /// </summary>
   private void ShowMenu(Button button, Stack<VEditAction> actions, Func<VEditAction, string> caption,
      RoutedEventHandler handler, int n)
   {
      var cm = button.ContextMenu;
      cm.Items.Clear();
      int i = 0;
      foreach (VEditAction action in actions)
      {
         // After n entries, a separator and a "Show full history" item are added instead of more
         // actions. For example, with n = 20 and 25 actions, the menu shows 20 actions plus those
         // two items.
         if (++i > n)
         {
            cm.Items.Add(new Separator());
            // This item's Tag is the button rather than an action. That is how the click handlers
            // tell it apart and reopen the menu with no limit.
            var more = new MenuItem {Header = "Show full history", Tag = button};
            more.Click += handler;
            cm.Items.Add(more);
            break;
         }
         var item = new MenuItem { Header = caption(action), Tag = action };
         item.Click += handler;
         cm.Items.Add(item);
      }

      button.ContextMenu = cm;
      button.ContextMenu.IsEnabled = true;
      button.ContextMenu.PlacementTarget = button;
      button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
      button.ContextMenu.IsOpen = true;
   }

   /// <summary>
   /// Choosing an older entry undoes every action above it as well, because Undo unwinds down to
   /// the target.
   /// </summary>
   internal void UndoMenuItem_OnClick(object sender, RoutedEventArgs e)
   {
      MenuItem mi = sender as MenuItem;
      if (mi?.Tag is VEditAction action)
      {
         Undo(action);
      }
      else
      {
         var button = mi?.Tag as Button;
         ShowUndoMenu(button, int.MaxValue);
      }
   }

   internal void RedoMenuItem_OnClick(object sender, RoutedEventArgs e)
   {
      MenuItem mi = sender as MenuItem;
      if (mi?.Tag is VEditAction action)
      {
         Redo(action);
      }
      else
      {
         var button = mi?.Tag as Button;
         ShowRedoMenu(button, int.MaxValue);
      }
   }
}

/// <summary>
/// Holds only a row and a column index. Each value and type property is looked up on Row at every
/// access, so it reflects the row's current data.
/// </summary>
public class VEditCell
{
   #region Construction

   public VEditCell(VEditRow row, int colIndex)
   {
      Row = row;
      ColIndex = colIndex;
   }

   /// <summary>
   /// Character kinds and strings both go through EncodeSpecialChars and differ only in its flag.
   /// Bool and Int share the IntValue text, and unknown kinds show "???".
   /// </summary>
   public override string ToString()
   {
      switch (Type)
      {
         case VEditTypes.Zc:
         case VEditTypes.Char:
         case VEditTypes.Ucs: return UCVEdit.EncodeSpecialChars(StringValue, false);
         case VEditTypes.String: return UCVEdit.EncodeSpecialChars(StringValue, true);
         case VEditTypes.Bool:
         case VEditTypes.Int: return IntValue.ToString();
         case VEditTypes.Double: return DoubleValue.ToString();
         case VEditTypes.Aval: return AvalValue.GridString(30, true);
         default: return "???";
      }
   }

   #endregion

   #region Props

   public string    DisplayValue {
      get => Row.GetDisplayValue(ColIndex);
      set => Row.SetDisplayValue(ColIndex, value);
   }
   public VEditRow  Row      {get; set;}
   public int       ColIndex {get; set;}

   // Convenience props

   public int RowIndex => Row.RowIndex;

   public VEditTypes Type      => Row.Type(ColIndex);
   public bool       IsEnclosed=> Row.IsEnclosed(ColIndex);
   public bool       IsSimple  => Row.IsSimple(ColIndex);
   public bool       IsChar    {get {
      switch (Row.Type(ColIndex))
      {
         case VEditTypes.Zc:
         case VEditTypes.Char:
         case VEditTypes.Ucs: return true;
         default: return false;
      }
   }}
   public bool   IsString  => Row.Type(ColIndex) == VEditTypes.String;
   public bool   IsNum     {get {
      switch (Row.Type(ColIndex))
      {
         case VEditTypes.Bool:
         case VEditTypes.Int:
         case VEditTypes.Double: return true;
         default: return false;
      }
   }}

   public int      IntValue     => Row.IntValue(ColIndex);
   public double   DoubleValue  => Row.DoubleValue(ColIndex);
   public string   StringValue  => Row.StringValue(ColIndex);
   public Aval     AvalValue    => Row.AvalValue(ColIndex);

   #endregion

   #region Methods

   public VEditPlane Disclose() => Row.Disclose(ColIndex);

   #endregion
}

/************************************************/
/*                                              */
/* VEditCellAction                              */
/*                                              */
/************************************************/
internal class VEditCellAction : VEditAction
{
   #region Props

   internal VEditSelection VEditSelection {get;}

   /// <summary>
   /// NewValue is set at construction. WasValue, WasContainer and WasDirty are filled in by the
   /// first Redo that finds WasValue null.
   /// </summary>
   internal Aval NewValue {get; private set;}
   internal Aval WasValue {get; private set;}
   internal Aval WasContainer {get; private set;}
   internal bool WasDirty {get; private set;}

   #endregion

   #region Construction

   internal VEditCellAction(int row, int col, Aval newValue) : this(new VEditSelection(row, col), newValue)
   {}

   internal VEditCellAction(VEditSelection vEditSelection, Aval newValue)
   {
      VEditSelection = vEditSelection;
      NewValue = newValue;
   }

   public override string ToString()
   {
      return $"Change {VEditSelection} {{{WasValue?.GridString(30, true)}}} ⯈ {{{NewValue?.GridString(30, true)}}}";
   }

   #endregion

   #region Methods

   /// <summary>
   /// Always returns None, so every cell change becomes a separate history entry.
   /// </summary>
   internal override MergeMode Merge(UCVEdit grid, VEditAction prevAction)
   {
      return MergeMode.None;
   }

   internal override void Undo(UCVEdit grid)
   {
      VEditPlane plane = grid.GridPlane;
      int[] indexes = VEditSelection.Indexes(plane);
      // If the first Redo replaced the whole container object, restoring that object and its dirty
      // flag takes precedence over writing WasValue back by index.
      if (WasContainer != null)
      {
         plane.Aval = WasContainer;
         plane.IsDirty = WasDirty;
      }
      else if (indexes.Length == 1)
      {
         VEditFns.IndexInto(ref plane.Aval, ref plane.IsDirty, indexes[0], WasValue);
      }
      else
      {
         VEditFns.IndexInto(ref plane.Aval, ref plane.IsDirty, indexes, WasValue);
      }

      grid.Refresh();
      grid.Selection = VEditSelection;
      grid.UpdateToolbar();
   }

   internal override void Redo(UCVEdit grid)
   {
      VEditPlane plane = grid.GridPlane;
      int[] indexes = VEditSelection.Indexes(plane);
      // A non-null WasValue means the old state was already captured, so a repeated Redo only
      // writes NewValue again.
      if (WasValue != null)
      {
         if (indexes.Length == 1)
         {
            VEditFns.IndexInto(ref plane.Aval, ref plane.IsDirty, indexes[0], NewValue);
         }
         else
         {
            VEditFns.IndexInto(ref plane.Aval, ref plane.IsDirty, indexes, NewValue);
         }

         grid.Refresh();
         grid.Selection = VEditSelection;
      }
      else
      {
         // On the first run the old value is read before being overwritten, so Undo can write it
         // back.
         Aval prevContainer = plane.Aval;
         bool isDirty = plane.IsDirty;
         if (indexes.Length == 1)
         {
            int i = indexes[0];
            WasValue = VEditFns.IndexFrom(plane.Aval, i);
            VEditFns.IndexInto(ref plane.Aval, ref plane.IsDirty, i, NewValue);
         }
         else
         {
            WasValue = VEditFns.IndexFrom(plane.Aval, indexes);
            VEditFns.IndexInto(ref plane.Aval, ref plane.IsDirty, indexes, NewValue);
         }
         // This is a reference comparison: WasContainer is set only when IndexInto swapped in a
         // new Aval object, not when it changed the existing one.
         if (prevContainer != plane.Aval)
         {
            WasContainer = prevContainer;
            WasDirty = isDirty;
         }
      }

      grid.UpdateToolbar();
   }

   #endregion
}
