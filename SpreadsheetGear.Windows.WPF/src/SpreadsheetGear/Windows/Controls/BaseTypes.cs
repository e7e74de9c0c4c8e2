/*
 * Supplies the WPF side of the spreadsheet UI. The factory classes build platform-specific objects
 * for the shared code. The static helpers in SpreadsheetControls turn WPF keyboard, text, mouse,
 * wheel and scroll events into state objects, and those objects carry the event's Handled flag.
 * After the shared code has processed a state object, the matching Query...FromManager method sets
 * the event's Handled from a value read off that object, so each New... call should be paired with
 * its Query... call. Other helpers map cursor kinds to WPF cursors, change visual states and
 * control properties only when they differ, route message boxes, and escape underscores for access
 * keys.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SpreadsheetGear.Windows.Controls
{
    using Input = System.Windows.Input;
    using Primitives = System.Windows.Controls.Primitives;

    /// <summary>
    /// Each override returns a new object built from a value held by the base class, with this
    /// factory passed as the owner.
    /// </summary>
    internal class ChildControlsFactory : 㚏
    {
        internal ChildControlsFactory(澓 A_0, 墡 A_1) : base(A_0, A_1)
        {
        }

        internal override 忮 牛()
        {
            return new 듂(base.__nc2d5df78c1455fd4954029ed(), this);
        }

        internal override 攥 犴(䂤 A_0)
        {
            // Only the default value of the argument produces an object, and any other value
            // yields null, so callers must expect null.
            if (A_0 == default(䂤))
                return new 뜱(base.__na51d692a2a39900fb89d01f7(), this);
            return null;
        }

        internal override SelectionController 猍()
        {
            return new 뷌(base.__n21c46a61a5a1bff62d72788a(), this);
        }
    }

    internal partial class ControlsFactory : 㛨
    {
        internal ControlsFactory(澓 A_0) : base(A_0)
        {
        }

        /// <summary>
        /// Passes itself as the parent factory of the child factory it creates.
        /// </summary>
        internal override 㚏 獦()
        {
            return new ChildControlsFactory(base.Ⱞ(), this);
        }

        internal override 攥 玿()
        {
            return new 랊(base.ⶒ());
        }

        internal override 汲 琘()
        {
            return new 볁(base.Ⳡ());
        }

        internal override 額 瑱(骼.__nd3d5aef8d9089b9a45e08a37 A_0, SpreadsheetGear.Shapes.IShape A_1)
        {
            return 뎷.lg(base.__n796d19cfee394d00c0e2d24e(), A_0, A_1, 0);
        }

        internal override 額 瓊(骼.__nd3d5aef8d9089b9a45e08a37 A_0, SpreadsheetGear.Shapes.IShape A_1)
        {
            return 뎷.lh(base.__n796d19cfee394d00c0e2d24e(), A_0, A_1, 0);
        }
    }

    /// <summary>
    /// An implementation of SpreadsheetControls that manages the creation of Windows Wpf
    /// user controls.
    /// </summary>
    internal class SpreadsheetControls : 伾
    {
        internal const string XamlNamespace = "http://schemas.spreadsheetgear.com/controls/xaml";

        internal const string FormPrefix = "sg";
        internal const string SheetPresenterName = "SheetPresenter";
        internal const string SheetPresenterCanvasName = "SheetCanvas";
        internal const string HorizontalScrollbarsPresenterName = "HorizontalScrollbarsPresenter";
        internal const string HorizontalScrollbarsCanvasName = "HorizontalScrollbarsCanvas";
        internal const string VerticalScrollbarsPresenterName = "VerticalScrollbarsPresenter";
        internal const string VerticalScrollbarsCanvasName = "VerticalScrollbarsCanvas";
        internal const string AddressBoxName = "AddressBox";
        internal const string FormulaBoxName = "FormulaBox";
        internal const string IncreaseButtonName = "IncreaseButton";
        internal const string DecreaseButtonName = "DecreaseButton";
        internal const string LeftSectionName = "LeftSection";
        internal const string RightSectionName = "RightSection";

        internal const string CommonStatesName = "CommonStates";
        internal const string DisabledName = "Disabled";
        internal const string MouseOverName = "MouseOver";
        internal const string NormalName = "Normal";
        internal const string PressedName = "Pressed";

        internal const string DataStatesName = "DataStates";
        internal const string FilteredName = "Filtered";
        internal const string UnfilteredName = "Unfiltered";

        internal const string SelectionStatesName = "SelectionStates";
        internal const string SelectedName = "Selected";
        internal const string UnselectedName = "Unselected";

        internal static IContextMenu NewContextMenu() { return new RENNOTIA.Windows.Xaml.ContextMenu(); }

        internal static ITreeView NewTreeView() { return new RENNOTIA.Windows.Xaml.TreeView(); }

        /// <summary>
        /// Brings the items collection in line with the array in place rather than rebuilding it.
        /// When the check on both arguments returns true, nothing is changed. For example, a =
        /// {"x","y"} and b = {"x","z","w"}: the trailing "w" is removed, then only b[1] is
        /// reassigned, to "y". The existing items are expected to be strings, as the cast in the
        /// comparison requires.
        /// </summary>
        internal static void UpdateItemsControlItems(string[] a, ItemCollection b)
        {
            if (__nd3d5aef8d9089b9a45e08a37(a, b))
                return;
            // Padding with empty strings and trimming from the end make the counts equal, so the
            // index loop below stays in range.
            while (a.Length > b.Count)
                b.Add("");
            while (a.Length < b.Count)
                b.RemoveAt(b.Count - 1);
            // Assigns only the entries that differ, so unchanged items raise no collection-replace
            // notifications.
            for (int i = 0, iSize = a.Length; i < iSize; i++)
                if ((string)b[i] != a[i])
                    b[i] = a[i];
        }

        /// <summary>
        /// Looks for a 孩 among the direct visual children of the element, not the element itself.
        /// If none is found, it repeats the search one level up, so it can return a child of any
        /// ancestor. It returns null once the root's parent (null) is reached.
        /// </summary>
        internal static 孩 ForceFindParentFormPresenter(DependencyObject A_0)
        {
            if (A_0 != null)
            {
                for (int d = VisualTreeHelper.GetChildrenCount(A_0), e = 0; e < d; e++)
                {
                    孩 f = (object)VisualTreeHelper.GetChild(A_0, e) as 孩;
                    if (f != null)
                        return f;
                }
                return ForceFindParentFormPresenter(VisualTreeHelper.GetParent(A_0));
            }
            return null;
        }

        internal static Cursor FormsCursorBaseToWindowsCursor(WorkbookView A_0, 䈈 a)
        {
            // A cursor kind not listed in the switch leaves d null, and null is returned.
            Cursor d = null;
            switch (a)
            {
                case 䈈.Default: d = Cursors.Arrow; break;
                case 䈈.Arrow: d = Cursors.Arrow; break;
                case 䈈.Hand: d = Cursors.Hand; break;
                case 䈈.IBeam: d = Cursors.IBeam; break;
                case 䈈.SizeAll: d = Cursors.SizeAll; break;
                case 䈈.SizeNESW: d = Cursors.SizeNESW; break;
                case 䈈.SizeNS: d = Cursors.SizeNS; break;
                case 䈈.SizeNWSE: d = Cursors.SizeNWSE; break;
                case 䈈.SizeWE: d = Cursors.SizeWE; break;
                // For the custom cursors, a cursor set on the WorkbookView wins, and the DefaultResources value
                // is used only when that property is null.
                case 䈈.AutoFill: d = A_0.AutoFillCursor; if (d == null) d = DefaultResources.pc; break;
                case 䈈.Cell: d = A_0.CellCursor; if (d == null) d = DefaultResources.pd; break;
                case 䈈.ColumnHeader: d = A_0.ColumnHeaderCursor; if (d == null) d = DefaultResources.pe; break;
                case 䈈.ResizeColumn: d = A_0.ResizeColumnCursor; if (d == null) d = DefaultResources.pg; break;
                case 䈈.ResizeRow: d = A_0.ResizeRowCursor; if (d == null) d = DefaultResources.ph; break;
                case 䈈.RowHeader: d = A_0.RowHeaderCursor; if (d == null) d = DefaultResources.pf; break;
                // The sheet tab cursors fall back to the plain arrow rather than to a default
                // resource.
                case 䈈.SheetTab: d = A_0.SheetTabCursor; if (d == null) d = Cursors.Arrow; break;
                case 䈈.SheetTabScrollButton: d = A_0.SheetTabScrollButtonCursor; if (d == null) d = Cursors.Arrow; break;
                // The top-left corner reads the column header property, but when that property is
                // null it falls back to the same default resource as Cell.
                case 䈈.TopLeftCorner: d = A_0.ColumnHeaderCursor; if (d == null) d = DefaultResources.pd; break;
                case 䈈.UnhideColumn: d = A_0.UnhideColumnCursor; if (d == null) d = DefaultResources.pi; break;
                case 䈈.UnhideRow: d = A_0.UnhideRowCursor; if (d == null) d = DefaultResources.pj; break;
            }
            return d;
        }

        /// <summary>
        /// Maps the WPF key by enum member name, so only keys with an identically named 䛦 member
        /// get through. Other keys become None. While Alt is held, WPF reports Key.System and puts
        /// the real key in SystemKey. For example, Alt+PageDown arrives as System/PageDown and is
        /// mapped to 䛦.PageDown. Only the four system keys listed are recovered this way.
        /// </summary>
        internal static 㭭 NewKeyboardState(KeyEventArgs A_0)
        {
            䛦 keyFromString;
            if (!Enum.TryParse<䛦>(Enum.GetName(typeof(Input.Key), A_0.Key), out keyFromString))
            {
                keyFromString = 䛦.None;
                if (A_0.Key == Input.Key.System)
                {
                    switch (A_0.SystemKey)
                    {
                        case Input.Key.PageDown: keyFromString = 䛦.PageDown; break;
                        case Input.Key.PageUp: keyFromString = 䛦.PageUp; break;
                        case Input.Key.Enter: keyFromString = 䛦.Enter; break;
                        case Input.Key.Down: keyFromString = 䛦.Down; break;
                    }
                }
            }
            // Modifiers are read from the current keyboard state, not from the event arguments.
            Input.ModifierKeys d = Input.Keyboard.Modifiers;
            return new 㭭(
                keyFromString,
                (d & Input.ModifierKeys.Control) != 0,
                (d & Input.ModifierKeys.Alt) != 0,
                (d & Input.ModifierKeys.Shift) != 0,
                ScrollLock,
                A_0.Handled);
        }

        /// <summary>
        /// Reports whether Scroll Lock is toggled on, not whether the key is held down.
        /// </summary>
        internal static bool ScrollLock { get { return Input.Keyboard.IsKeyToggled(Input.Key.Scroll); } }

        /// <summary>
        /// Call this after the state from NewKeyboardState has been processed, so WPF stops routing
        /// the event when the state object says so.
        /// </summary>
        internal static void QueryKeyboardStateFromManager(KeyEventArgs A_0, 㭭 A_1)
        {
            A_0.Handled = A_1.__nbc987b8a2ef6c371173c3c4c();
        }

        /// <summary>
        /// Uses the same pattern as the keyboard state: the text, the current modifiers and the
        /// event's Handled flag go in, and QueryTextInputStateFromManager writes Handled back.
        /// </summary>
        internal static 㯆 NewTextInputState(Input.TextCompositionEventArgs A_0)
        {
            Input.ModifierKeys b = Input.Keyboard.Modifiers;
            return new 㯆(
                A_0.Text,
                (b & Input.ModifierKeys.Control) != 0,
                (b & Input.ModifierKeys.Alt) != 0,
                (b & Input.ModifierKeys.Shift) != 0,
                A_0.Handled);
        }

        internal static void QueryTextInputStateFromManager(Input.TextCompositionEventArgs A_0, 㯆 A_1)
        {
            A_0.Handled = A_1.__n21c46a61a5a1bff62d72788a();
        }

        /// <summary>
        /// Convenience overload that passes no extra button flags.
        /// </summary>
        internal static 㰟 NewMouseButtonState(Input.MouseButtonEventArgs A_0, UIElement A_1)
        {
            return NewMouseButtonState(A_0, A_1, (䢣)0);
        }

        /// <summary>
        /// Starts from the buttons that NewMouseState reads as pressed, then ORs in the changed
        /// button. On a release, the released button no longer reads Pressed, so without the OR the
        /// state would not name it. For example, on a left-button up, LeftButton comes only from
        /// ChangedButton.
        /// </summary>
        internal static 㰟 NewMouseButtonState(Input.MouseButtonEventArgs A_0, UIElement A_1, 䢣 changedButtonFlags)
        {
            㰟 b = NewMouseState(A_0, A_1);
            䢣 d = b.__nc7445d8d9791d5c6b618d16d();
            switch (A_0.ChangedButton)
            {
                case Input.MouseButton.Left: d |= 䢣.LeftButton; break;
                case Input.MouseButton.Right: d |= 䢣.RightButton; break;
                case Input.MouseButton.Middle: d |= 䢣.MiddleButton; break;
                case Input.MouseButton.XButton1: d |= 䢣.XButton1; break;
                case Input.MouseButton.XButton2: d |= 䢣.XButton2; break;
            }
            // The click count lets a double click (2) be told apart from a single click (1).
            b.__na51d692a2a39900fb89d01f7(A_0.ClickCount);
            b.__nd3d5aef8d9089b9a45e08a37(d);
            b.__nd3d5aef8d9089b9a45e08a37(A_0.Handled);
            return b;
        }

        /// <summary>
        /// Routes through the shared mouse path, then sets Handled again from the same value.
        /// </summary>
        internal static void QueryMouseButtonStateFromManager(Input.MouseButtonEventArgs A_0, 㰟 A_1)
        {
            QueryMouseStateFromManager(A_0, A_1);
            A_0.Handled = A_1.__n3acd49dc108b274cd968b1cf();
        }

        // This method is do provide API replacement for the 
        // internal form System.Windows.Forms.Control.MouseButtons Forms property.
        internal static 㰟 NewMouseState(Input.MouseEventArgs A_0, UIElement A_1)
        {
            // Every pressed button sets its own bit, so several buttons can be reported at once.
            䢣 mouseButtons = 0;
            if (A_0.LeftButton == Input.MouseButtonState.Pressed) mouseButtons |= 䢣.LeftButton;
            if (A_0.MiddleButton == Input.MouseButtonState.Pressed) mouseButtons |= 䢣.MiddleButton;
            if (A_0.RightButton == Input.MouseButtonState.Pressed) mouseButtons |= 䢣.RightButton;
            if (A_0.XButton1 == Input.MouseButtonState.Pressed) mouseButtons |= 䢣.XButton1;
            if (A_0.XButton2 == Input.MouseButtonState.Pressed) mouseButtons |= 䢣.XButton2;

            // The position is taken relative to A_1 and truncated toward zero, so 12.7 becomes 12
            // and -0.5 becomes 0.
            Point position = A_0.GetPosition(A_1);
            int iX = (int)position.X;
            int iY = (int)position.Y;
            Input.ModifierKeys b = Input.Keyboard.Modifiers;
            㰟 d = new 㰟(
                mouseButtons,
                0,
                iX,
                iY,
                0,
                (b & Input.ModifierKeys.Control) != 0,
                (b & Input.ModifierKeys.Alt) != 0,
                (b & Input.ModifierKeys.Shift) != 0);
            // Copies the incoming Handled flag so that earlier handling is visible to the shared
            // code.
            d.__nd3d5aef8d9089b9a45e08a37(A_0.Handled);
            return d;
        }

        internal static void QueryMouseStateFromManager(Input.MouseEventArgs A_0, 㰟 A_1)
        {
            A_0.Handled = A_1.__n3acd49dc108b274cd968b1cf();
        }

        /// <summary>
        /// Adds the wheel Delta to the plain mouse state. In WPF that is usually 120 per notch,
        /// negative when scrolling down.
        /// </summary>
        internal static 㰟 NewMouseWheelState(Input.MouseWheelEventArgs A_0, UIElement A_1)
        {
            㰟 a = NewMouseState(A_0, A_1);
            a.__n3acd49dc108b274cd968b1cf(A_0.Delta);
            a.__nd3d5aef8d9089b9a45e08a37(A_0.Handled);
            return a;
        }

        internal static void QueryMouseWheelStateFromManager(Input.MouseWheelEventArgs A_0, 㰟 A_1)
        {
            QueryMouseStateFromManager(A_0, A_1);
            A_0.Handled = A_1.__n3acd49dc108b274cd968b1cf();
        }

        /// <summary>
        /// Maps the scroll type by member name. Enum.Parse throws when 䦮 has no member of that
        /// name, and the catch then falls back to SmallIncrement.
        /// </summary>
        internal static 㱸 NewScrollEventInfo(Primitives.ScrollEventArgs A_0)
        {
            䦮 a;
            try
            {
                string s = Enum.GetName(typeof(Primitives.ScrollEventType), A_0.ScrollEventType);
                a = (䦮)Enum.Parse(typeof(䦮), s, false);
            }
            catch
            {
                a = 䦮.SmallIncrement;
            }
            return new 㱸(a, A_0.NewValue);
        }

        internal static void QueryScrollEventInfoFromManager(object A_0, Primitives.ScrollEventArgs e, 㱸 A_1)
        {
        }

        /// <summary>
        /// Tries the state names in order and stops at the first one VisualStateManager accepts. It
        /// returns false for a state the template does not define, so later names act as fallbacks.
        /// A null array changes nothing.
        /// </summary>
        internal static void GoToState(System.Windows.Controls.Control A_0, bool A_1, params string[] A_2)
        {
            if (A_2 != null)
            {
                foreach (string stateName in A_2)
                    if (VisualStateManager.GoToState(A_0, stateName, A_1))
                        break;
            }
        }

        internal static bool IsKeyboardFocused(UIElement a) { return a.IsKeyboardFocused; }
        internal static bool IsKeyboardFocusWithin(UIElement a) { return a.IsKeyboardFocusWithin; }

        /// <summary>
        /// Keyboard.Focus also moves logical focus within the element's focus scope.
        /// </summary>
        internal static void Focus(System.Windows.Controls.Control a)
        {
            Input.Keyboard.Focus(a);
        }

        /// <summary>
        /// When A_2 is true, the button is a two-state toggle showing A_1. Otherwise it becomes
        /// three-state with IsChecked null, the indeterminate look. For example, A_2 false with A_1
        /// true still gives null. Each property is assigned only when it changes, which avoids
        /// raising Checked, Unchecked or Indeterminate again for the same value.
        /// </summary>
        internal static void SetStateIndicator(Primitives.ToggleButton A_0, bool A_1, bool A_2, bool A_3)
        {
            bool flag;
            bool? newValue;
            if (A_2)
            {
                flag = false;
                newValue = A_1;
            }
            else
            {
                flag = true;
                newValue = null;
            }
            if (A_0.IsChecked != newValue)
                A_0.IsChecked = newValue;
            if (A_0.IsThreeState != flag)
                A_0.IsThreeState = flag;
            if (A_0.IsEnabled != A_3)
                A_0.IsEnabled = A_3;
        }

        internal static void SetOrientation(Primitives.ScrollBar A_0, System.Windows.Controls.Orientation A_1)
        {
            if (A_0.Orientation != A_1)
                A_0.Orientation = A_1;
        }

        /// <summary>
        /// Null clears the style. A non-null style is applied only if it has a TargetType, and
        /// otherwise the current style is kept.
        /// </summary>
        internal static void SetStyleIfUsable(FrameworkElement A_0, Style A_1)
        {
            if (A_0.Style != A_1)
            {
                if (A_1 == null || A_1.TargetType != null)
                    A_0.Style = A_1;
            }
        }

        /// <summary>
        /// Defaults to the Warning icon and Button1 as the default button.
        /// </summary>
        internal static ㅥ ShowMessageBox(object A_0, string A_1, string A_2, __n26105a95c99d4febb64daa02 A_3)
        {
            return ShowMessageBox(A_0, A_1, A_2, A_3, 䡊.Warning, 䟱.Button1);
        }

        /// <summary>
        /// Builds the text from A_1 viewed as an Exception and takes the remaining arguments from
        /// A_1. It stores the chosen result back on A_1 before returning it.
        /// </summary>
        internal static ㅥ ShowMessageBox(object A_0, 㡌 A_1)
        {
            ㅥ r = ShowMessageBox(A_0, __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37((Exception)A_1), A_1.__n19a22875ceb4fec195e1c9f4(), A_1.__n34d5b3a92c5953377f06d6ed(), A_1.__n79a5cc9e1f289e75c5410e07(), A_1.__n6b49bb17c50ab5582a7850ca());
            A_1.__nd3d5aef8d9089b9a45e08a37(r);
            return r;
        }

        /// <summary>
        /// Defaults to an OK-only box with the Error icon.
        /// </summary>
        internal static ㅥ ShowMessageBox(object A_0, string A_1, string A_2)
        {
            return ShowMessageBox(A_0, A_1, A_2, __n26105a95c99d4febb64daa02.OK, 䡊.Error, 䟱.Button1);
        }

        /// <summary>
        /// Chosen at compile time when the caller's static type is Window; the object overload
        /// below handles any other owner.
        /// </summary>
        internal static ㅥ ShowMessageBox(System.Windows.Window window, string text, string caption, __n26105a95c99d4febb64daa02 myenum, 䡊 a, 䟱 b)
        {
            return 뛘.nu(window, text, caption, myenum, a, b);
        }

        internal static ㅥ ShowMessageBox(object parent, string text, string caption, __n26105a95c99d4febb64daa02 myenum, 䡊 myenum_1, 䟱 myenum_2)
        {
            return 뛘.nu(parent, text, caption, myenum, myenum_1, myenum_2);
        }

        /// <summary>
        /// WPF treats a single underscore as an access-key marker, so each one is doubled to show
        /// it literally. For example, "a_b" becomes "a__b".
        /// </summary>
        internal static string AccessKeyEscape(string A_0)
        {
            if (A_0.IndexOf('_') >= 0)
                A_0 = A_0.Replace("_", "__");
            return A_0;
        }

        /// <summary>
        /// Reverses AccessKeyEscape, so "a__b" becomes "a_b"; null is returned as is.
        /// </summary>
        internal static string AccessKeyUnEscape(string A_0)
        {
            if (A_0 != null)
            {
                if (A_0.IndexOf('_') >= 0)
                    A_0 = A_0.Replace("__", "_");
            }
            return A_0;
        }
    };
}
