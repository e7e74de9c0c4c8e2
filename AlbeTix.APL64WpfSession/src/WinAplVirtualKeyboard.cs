/*
 * Runs an on-screen APL keyboard window that mirrors the physical keyboard's rows and columns,
 * with each key showing four glyph quadrants (Base, Shift, Alt, Alt+Shift) read from KbdDefn.
 * Clicks on key buttons, on the Backspace, Enter and Space buttons, and real key presses while the
 * window has focus are each turned into a WPF Key plus Alt, Shift and Ctrl flags and raised
 * through OnPreviewKeyDownWPF. The modifier state merges physically held keys with four on-screen
 * toggle fields. GetKeyboardModifierFlags recomputes it before each send, and
 * ProcessKeyboardModifiers also highlights the matching quadrant on every key. The first
 * activation loads the glyphs, applies saved window state and records the size that later resizing
 * scales against; closing is cancelled unless AplKeyboardClose was called, but window state is
 * saved and OnAplKeyboardClosing is raised on every attempt.
 */
using System;
using System.Linq;
using System.Text;
using AlbeTix.AplKeyboardTools;

using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using AlbeTix.SessionConfigOpts;
using AlbeTix.MaintWinState;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinAplVirtualKeyboard : Window, INotifyPropertyChanged
    {
      /// <summary>
      /// Signature of OnAplKeyboardClosing, raised with no arguments from the window's Closing
      /// handler whether or not that close is then cancelled.
      /// </summary>
      public delegate void AplKeyboardClosingDelegate();
      /// <summary>
      /// Signature of OnPreviewKeyDownWPF: the key to deliver plus three modifier flags. Every
      /// caller in this class passes the AltKeyHasFlag, ShiftKeyHasFlag and CtrlKeyHasFlag values
      /// computed just before the call, so on-screen toggles are already merged into them.
      /// </summary>
      public delegate void PreviewKeyDownWPFDelegate(Key WPFKey, bool AltKeyHasFlag, bool ShiftKeyHasFlag, bool CtrlKeyHasFlag);

      /// <summary>
      /// Window width captured at the end of the first activation, after saved window state has
      /// been applied. winVKbd_SizeChanged treats this width, less the border allowance, as scale
      /// 1.0. It stays zero until then.
      /// </summary>
      private double windowMainWidthInitial;
      /// <summary>
      /// Height counterpart of windowMainWidthInitial, captured at the same moment and used the
      /// same way for ScaleY.
      /// </summary>
      private double windowMainHeightInitial;
      /// <summary>
      /// Backing store for aplSessionOptions, written only through that property's setter so the
      /// tooltip and notes text are rebuilt on every change.
      /// </summary>
      private AplSessionOptions _aplSessionOptions;

      #region "Key Event Processing"
      /// <summary>
      /// Capslock: The SystemKey is CapsLock, in which case the Key value is 156 and the SystemKey value is 20.
      /// Alt: The SystemKey value is 18 and the Key value is 156.
      /// Ctrl: The Key value is LeftCtrl or RightCtrl, the SystemKey is 156, and there is no virtual key value that corresponds to either Ctrl key.
      /// Shift: The Key value is LeftShift or RightShift, the SystemKey is 156, and the virtual key value is VK_LSHIFT or VK_RSHIFT.
      /// Tab: The Key value is Tab, the SystemKey is 156, and the virtual key value is VK_TAB.
      /// Windows: The Key value is either LWin or RWin, the SystemKey is 156, and there is no virtual key value that corresponds to the LWin or RWin keys.
      /// </summary>

      // handling of CapsLock as follows:
      //     Key           SystemKey    virtual key
      //  .NET  WPF    .NET  WPF      .NET         WPF
      //  NoName CapsLock CapsLock     CapsLock     CapsLock

      // Windows keyboard processing  by default XP SP2 and priors, processes non-char keys and 
      // character keys with modifiers applied in the Windows OS and generates a character
      // that will then be processed by APL64 in WM_CHAR
      //
      // Other characters are processed by Windows as Windows Virtual Key values that are processed in
      // WM_KEYDOWN, then WM_CHAR, WM_KEYUP, Character keys themselves are not passed to the program.
      //
      // These non-character keys are all passed to the program:
      //
      //    Key                    MessageSentToProgram                SentFrom
      // CapsLock <ON>             KeyDown (Key=CapsLock,              From [Keyboard (keyboard driver)]
      //                                    Modifiers={},              From [hwndSource_KeyDown () (.NET Interface)]
      //                                    SystemKey=CapsLock)        From [WM_KEYDOWN(apl64 interface)]
      // CapsLock <OFF>            KeyUp (Key=CapsLock,                From [Keyboard (keyboard driver)]
      //                                  Modifiers={},                From [hwndSource_KeyUp (.NET Interface)]
      //                                  SystemKey=CapsLock)          From [WM_KEYUP(apl64 interface)]
      // <Alt>                     KeyDown  (Key=156,
      //                                    Modifiers=Alt,
      //                                    SystemKey=Alt)
      // <Alt>                     KeyUp    (Key=156,
      //                                    Modifiers={},
      //                                    SystemKey=Alt)
      // <LeftShift><RightShift>   KeyDown  (Key=LeftShift or RightShift
      //                                    Modifiers=Shift,
      //                                    SystemKey=156)
      // <LeftShift><RightShift>   KeyUp    (Key=LeftShift or RightShift
      //                                    Modifiers={},
      //                                    SystemKey=156)
      // <LeftCtrl><RightCtrl>     KeyDown  (Key=LeftCtrl or RightCtrl
      //                                    Modifiers=Ctrl,
      //                                    SystemKey=156)
      // <LeftCtrl><RightCtrl>     KeyUp    (Key=LeftCtrl or RightCtrl
      //                                    Modifiers={},
      //                                    SystemKey=156)

      /// <summary>
      /// Flags to allow touching of a virtual key to send a WPF key and modifier combination 
      /// like the physical keyboard would
      /// </summary>
      public bool AltKeyHasFlag { get; set; }
      /// <summary>
      /// Written by GetKeyboardModifierFlags. It is true when Shift is physically held, or when
      /// either the Shift or the Alt+Shift on-screen toggle is on.
      /// </summary>
      public bool ShiftKeyHasFlag { get; set; }
      /// <summary>
      /// Reflects only the physical Control key. There is no on-screen Ctrl toggle, so clicked keys
      /// carry Ctrl only while the real key is held down.
      /// </summary>
      public bool CtrlKeyHasFlag { get; set; }

      /// <summary>
      /// When true, DisplayKeyinfo shows a message box for each virtual key click before the key is
      /// raised. When false, which is the default for a bool auto-property, clicks go through with
      /// no dialog.
      /// </summary>
      public bool Debug_DisplayKeyInfo { get; set; }

      // To allow setting of tooltip
      public AplSessionOptions aplSessionOptions
      {
         get
         {
            return _aplSessionOptions;
         }
         // Stores the value, notifies bindings, hands the options to ToolTipBehavior, then
         // rebuilds the notes text. The value must not be null, because the last notes sentence
         // reads CurrentKeyboardDefinition from it.
         set
         {
            _aplSessionOptions = value;

            // Fire Property changed

            OnPropertyChanged("aplSessionOptions");

            // Reapplies tooltip behaviour for the new options on this window. The Activated
            // handler later calls ResetToolTipBehavior on the same window, so setting this
            // property before the window is shown goes through both steps.
            ToolTipBehavior.SetToolTipBehavior(this, value);

            // Collects the help sentences shown in textBlockNotes. Each sentence after the first
            // begins with two spaces, so they read as separate sentences inside one text block.
            StringBuilder sbTextBlock = new StringBuilder();

            sbTextBlock.Append("Click on a quadrant of a virtual key to enter its corresponding glyph.");
            sbTextBlock.Append("  Click on a modifier key button (Base, Shift, Alt or Alt+Shift) to highlight the associated glyphs.");
            sbTextBlock.Append("  AltGr glyphs are controlled by the user-selected Windows Language Preference and are not illustrated in the APL64 virtual keyboard.");
            // The property getter here returns the value stored a few lines above. Replace runs
            // over the whole interpolated sentence, so every underscore in the definition name
            // appears as a hyphen; for example, a definition named A_B is shown as A-B.
            sbTextBlock.Append($"  Current Keyboard Definition: {aplSessionOptions.CurrentKeyboardDefinition}".Replace("_","-"));

            // The notes block is rewritten in full on each assignment, so changing the options
            // later also updates the displayed keyboard definition name.
            textBlockNotes.Text = sbTextBlock.ToString();
         }
      }

      /// <summary>
      /// Whenever the window gains keyboard focus, focus is passed on to the first key button, so
      /// keyboard input arrives at an element inside the window rather than the bare window.
      /// </summary>
      private void winVKbd_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
      {
         bnR0C0.Focus();
      }

      /// <summary>
      /// Process values in the Keyboard such that the virtural keyboard
      /// has the same rows and columns as the physical keyboard.
      /// </summary>
      private void SetKbdUcGlyphs()
      {
         // Holds the four glyph strings for one key at a time, in the order Base, Shift, Alt,
         // Alt+Shift, as the assignments below show.
         string[] strs = new string[4];

         /***************************
          **** Row 0   Columns 0 - 12
         ***************************/

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 0);

         // A key with no glyph in any of its four quadrants is made Hidden rather than Collapsed.
         // Hidden keeps its slot in the row, so the remaining keys stay aligned with the physical
         // layout; its text blocks are left as they were.
         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C0.Visibility = Visibility.Hidden;
         }
         else
         {
            // Quadrant order follows the array: index 0 Base, 1 Shift, 2 Alt, 3 Alt+Shift. Every
            // block below assumes the same order, and SetFontWeights and SetForegrounds address
            // the same four suffixes.
            textBlockR0C0_Base.Text = strs[0];
            textBlockR0C0_Shift.Text = strs[1];
            textBlockR0C0_Alt.Text = strs[2];
            textBlockR0C0_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 1);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C1.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C1_Base.Text = strs[0];
            textBlockR0C1_Shift.Text = strs[1];
            textBlockR0C1_Alt.Text = strs[2];
            textBlockR0C1_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 2);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C2.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C2_Base.Text = strs[0];
            textBlockR0C2_Shift.Text = strs[1];
            textBlockR0C2_Alt.Text = strs[2];
            textBlockR0C2_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 3);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C3.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C3_Base.Text = strs[0];
            textBlockR0C3_Shift.Text = strs[1];
            textBlockR0C3_Alt.Text = strs[2];
            textBlockR0C3_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 4);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C4.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C4_Base.Text = strs[0];
            textBlockR0C4_Shift.Text = strs[1];
            textBlockR0C4_Alt.Text = strs[2];
            textBlockR0C4_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 5);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C5.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C5_Base.Text = strs[0];
            textBlockR0C5_Shift.Text = strs[1];
            textBlockR0C5_Alt.Text = strs[2];
            textBlockR0C5_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 6);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C6.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C6_Base.Text = strs[0];
            textBlockR0C6_Shift.Text = strs[1];
            textBlockR0C6_Alt.Text = strs[2];
            textBlockR0C6_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 7);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C7.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C7_Base.Text = strs[0];
            textBlockR0C7_Shift.Text = strs[1];
            textBlockR0C7_Alt.Text = strs[2];
            textBlockR0C7_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 8);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C8.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C8_Base.Text = strs[0];
            textBlockR0C8_Shift.Text = strs[1];
            textBlockR0C8_Alt.Text = strs[2];
            textBlockR0C8_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 9);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C9.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C9_Base.Text = strs[0];
            textBlockR0C9_Shift.Text = strs[1];
            textBlockR0C9_Alt.Text = strs[2];
            textBlockR0C9_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 10);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C10.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C10_Base.Text = strs[0];
            textBlockR0C10_Shift.Text = strs[1];
            textBlockR0C10_Alt.Text = strs[2];
            textBlockR0C10_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 11);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C11.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C11_Base.Text = strs[0];
            textBlockR0C11_Shift.Text = strs[1];
            textBlockR0C11_Alt.Text = strs[2];
            textBlockR0C11_AltShift.Text = strs[3];
         }

         // Column 12 is the last key in row 0. Rows 0 and 1 run to column 12, row 2 stops at 11
         // and row 3 at 10, matching the text-block lists in SetFontWeights and SetForegrounds.
         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 12);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C12.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C12_Base.Text = strs[0];
            textBlockR0C12_Shift.Text = strs[1];
            textBlockR0C12_Alt.Text = strs[2];
            textBlockR0C12_AltShift.Text = strs[3];
         }

         /*********************
         **** Row 0 Backspace
         *********************/

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 0);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C0.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C0_Base.Text = strs[0];
            textBlockR0C0_Shift.Text = strs[1];
            textBlockR0C0_Alt.Text = strs[2];
            textBlockR0C0_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 1);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C1.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C1_Base.Text = strs[0];
            textBlockR0C1_Shift.Text = strs[1];
            textBlockR0C1_Alt.Text = strs[2];
            textBlockR0C1_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 2);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C2.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C2_Base.Text = strs[0];
            textBlockR0C2_Shift.Text = strs[1];
            textBlockR0C2_Alt.Text = strs[2];
            textBlockR0C2_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 3);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C3.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C3_Base.Text = strs[0];
            textBlockR0C3_Shift.Text = strs[1];
            textBlockR0C3_Alt.Text = strs[2];
            textBlockR0C3_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 4);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C4.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C4_Base.Text = strs[0];
            textBlockR0C4_Shift.Text = strs[1];
            textBlockR0C4_Alt.Text = strs[2];
            textBlockR0C4_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 5);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C5.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C5_Base.Text = strs[0];
            textBlockR0C5_Shift.Text = strs[1];
            textBlockR0C5_Alt.Text = strs[2];
            textBlockR0C5_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 6);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C6.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C6_Base.Text = strs[0];
            textBlockR0C6_Shift.Text = strs[1];
            textBlockR0C6_Alt.Text = strs[2];
            textBlockR0C6_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 7);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C7.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C7_Base.Text = strs[0];
            textBlockR0C7_Shift.Text = strs[1];
            textBlockR0C7_Alt.Text = strs[2];
            textBlockR0C7_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 8);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C8.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C8_Base.Text = strs[0];
            textBlockR0C8_Shift.Text = strs[1];
            textBlockR0C8_Alt.Text = strs[2];
            textBlockR0C8_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 9);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C9.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C9_Base.Text = strs[0];
            textBlockR0C9_Shift.Text = strs[1];
            textBlockR0C9_Alt.Text = strs[2];
            textBlockR0C9_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 10);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C10.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C10_Base.Text = strs[0];
            textBlockR0C10_Shift.Text = strs[1];
            textBlockR0C10_Alt.Text = strs[2];
            textBlockR0C10_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 11);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C11.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C11_Base.Text = strs[0];
            textBlockR0C11_Shift.Text = strs[1];
            textBlockR0C11_Alt.Text = strs[2];
            textBlockR0C11_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(0, 12);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR0C12.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR0C12_Base.Text = strs[0];
            textBlockR0C12_Shift.Text = strs[1];
            textBlockR0C12_Alt.Text = strs[2];
            textBlockR0C12_AltShift.Text = strs[3];
         }

         /***************************
          **** Row 1   Columns 0 - 12
         ***************************/

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 0);

         // Row 1 follows the same hide-or-fill rule. The coordinates passed to
         // GetStringsFromAPLKbdRC are zero-based, row first, then column.
         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C0.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C0_Base.Text = strs[0];
            textBlockR1C0_Shift.Text = strs[1];
            textBlockR1C0_Alt.Text = strs[2];
            textBlockR1C0_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 1);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C1.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C1_Base.Text = strs[0];
            textBlockR1C1_Shift.Text = strs[1];
            textBlockR1C1_Alt.Text = strs[2];
            textBlockR1C1_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 2);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C2.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C2_Base.Text = strs[0];
            textBlockR1C2_Shift.Text = strs[1];
            textBlockR1C2_Alt.Text = strs[2];
            textBlockR1C2_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 3);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C3.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C3_Base.Text = strs[0];
            textBlockR1C3_Shift.Text = strs[1];
            textBlockR1C3_Alt.Text = strs[2];
            textBlockR1C3_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 4);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C4.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C4_Base.Text = strs[0];
            textBlockR1C4_Shift.Text = strs[1];
            textBlockR1C4_Alt.Text = strs[2];
            textBlockR1C4_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 5);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C5.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C5_Base.Text = strs[0];
            textBlockR1C5_Shift.Text = strs[1];
            textBlockR1C5_Alt.Text = strs[2];
            textBlockR1C5_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 6);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C6.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C6_Base.Text = strs[0];
            textBlockR1C6_Shift.Text = strs[1];
            textBlockR1C6_Alt.Text = strs[2];
            textBlockR1C6_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 7);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C7.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C7_Base.Text = strs[0];
            textBlockR1C7_Shift.Text = strs[1];
            textBlockR1C7_Alt.Text = strs[2];
            textBlockR1C7_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 8);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C8.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C8_Base.Text = strs[0];
            textBlockR1C8_Shift.Text = strs[1];
            textBlockR1C8_Alt.Text = strs[2];
            textBlockR1C8_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 9);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C9.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C9_Base.Text = strs[0];
            textBlockR1C9_Shift.Text = strs[1];
            textBlockR1C9_Alt.Text = strs[2];
            textBlockR1C9_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 10);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C10.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C10_Base.Text = strs[0];
            textBlockR1C10_Shift.Text = strs[1];
            textBlockR1C10_Alt.Text = strs[2];
            textBlockR1C10_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 11);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C11.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C11_Base.Text = strs[0];
            textBlockR1C11_Shift.Text = strs[1];
            textBlockR1C11_Alt.Text = strs[2];
            textBlockR1C11_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(1, 12);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR1C12.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR1C12_Base.Text = strs[0];
            textBlockR1C12_Shift.Text = strs[1];
            textBlockR1C12_Alt.Text = strs[2];
            textBlockR1C12_AltShift.Text = strs[3];
         }

         /**********************************
          **** Row 2   Columns 0 - 11 (12)
        **********************************/

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 0);

         // Row 2 has one key fewer than rows 0 and 1, so only columns 0 to 11 are read here.
         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C0.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C0_Base.Text = strs[0];
            textBlockR2C0_Shift.Text = strs[1];
            textBlockR2C0_Alt.Text = strs[2];
            textBlockR2C0_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 1);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C1.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C1_Base.Text = strs[0];
            textBlockR2C1_Shift.Text = strs[1];
            textBlockR2C1_Alt.Text = strs[2];
            textBlockR2C1_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 2);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C2.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C2_Base.Text = strs[0];
            textBlockR2C2_Shift.Text = strs[1];
            textBlockR2C2_Alt.Text = strs[2];
            textBlockR2C2_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 3);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C3.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C3_Base.Text = strs[0];
            textBlockR2C3_Shift.Text = strs[1];
            textBlockR2C3_Alt.Text = strs[2];
            textBlockR2C3_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 4);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C4.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C4_Base.Text = strs[0];
            textBlockR2C4_Shift.Text = strs[1];
            textBlockR2C4_Alt.Text = strs[2];
            textBlockR2C4_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 5);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C5.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C5_Base.Text = strs[0];
            textBlockR2C5_Shift.Text = strs[1];
            textBlockR2C5_Alt.Text = strs[2];
            textBlockR2C5_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 6);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C6.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C6_Base.Text = strs[0];
            textBlockR2C6_Shift.Text = strs[1];
            textBlockR2C6_Alt.Text = strs[2];
            textBlockR2C6_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 7);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C7.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C7_Base.Text = strs[0];
            textBlockR2C7_Shift.Text = strs[1];
            textBlockR2C7_Alt.Text = strs[2];
            textBlockR2C7_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 8);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C8.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C8_Base.Text = strs[0];
            textBlockR2C8_Shift.Text = strs[1];
            textBlockR2C8_Alt.Text = strs[2];
            textBlockR2C8_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 9);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C9.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C9_Base.Text = strs[0];
            textBlockR2C9_Shift.Text = strs[1];
            textBlockR2C9_Alt.Text = strs[2];
            textBlockR2C9_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 10);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C10.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C10_Base.Text = strs[0];
            textBlockR2C10_Shift.Text = strs[1];
            textBlockR2C10_Alt.Text = strs[2];
            textBlockR2C10_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(2, 11);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR2C11.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR2C11_Base.Text = strs[0];
            textBlockR2C11_Shift.Text = strs[1];
            textBlockR2C11_Alt.Text = strs[2];
            textBlockR2C11_AltShift.Text = strs[3];
         }

         /**********************************
           **** Row 3   Columns 0 - 10
         **********************************/

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 0);

         // Row 3 is the shortest row and is read for columns 0 to 10 only.
         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C0.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C0_Base.Text = strs[0];
            textBlockR3C0_Shift.Text = strs[1];
            textBlockR3C0_Alt.Text = strs[2];
            textBlockR3C0_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 1);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C1.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C1_Base.Text = strs[0];
            textBlockR3C1_Shift.Text = strs[1];
            textBlockR3C1_Alt.Text = strs[2];
            textBlockR3C1_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 2);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C2.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C2_Base.Text = strs[0];
            textBlockR3C2_Shift.Text = strs[1];
            textBlockR3C2_Alt.Text = strs[2];
            textBlockR3C2_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 3);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C3.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C3_Base.Text = strs[0];
            textBlockR3C3_Shift.Text = strs[1];
            textBlockR3C3_Alt.Text = strs[2];
            textBlockR3C3_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 4);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C4.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C4_Base.Text = strs[0];
            textBlockR3C4_Shift.Text = strs[1];
            textBlockR3C4_Alt.Text = strs[2];
            textBlockR3C4_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 5);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C5.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C5_Base.Text = strs[0];
            textBlockR3C5_Shift.Text = strs[1];
            textBlockR3C5_Alt.Text = strs[2];
            textBlockR3C5_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 6);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C6.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C6_Base.Text = strs[0];
            textBlockR3C6_Shift.Text = strs[1];
            textBlockR3C6_Alt.Text = strs[2];
            textBlockR3C6_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 7);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C7.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C7_Base.Text = strs[0];
            textBlockR3C7_Shift.Text = strs[1];
            textBlockR3C7_Alt.Text = strs[2];
            textBlockR3C7_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 8);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C8.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C8_Base.Text = strs[0];
            textBlockR3C8_Shift.Text = strs[1];
            textBlockR3C8_Alt.Text = strs[2];
            textBlockR3C8_AltShift.Text = strs[3];
         }

         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 9);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C9.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C9_Base.Text = strs[0];
            textBlockR3C9_Shift.Text = strs[1];
            textBlockR3C9_Alt.Text = strs[2];
            textBlockR3C9_AltShift.Text = strs[3];
         }

         // Last key of the grid. After this, every key button is either hidden or shows its
         // glyphs, and ProcessKeyboardModifiers can colour the quadrants.
         strs = KbdDefn.GetStringsFromAPLKbdRC(3, 10);

         if (KbdDefn.AllGlyphStringsNullOrEmpty(strs))
         {
            bnR3C10.Visibility = Visibility.Hidden;
         }
         else
         {
            textBlockR3C10_Base.Text = strs[0];
            textBlockR3C10_Shift.Text = strs[1];
            textBlockR3C10_Alt.Text = strs[2];
            textBlockR3C10_AltShift.Text = strs[3];
         }
      }
      #endregion "Key Event Processing"

      /// <summary>
      /// Starts as an empty instance and is replaced in the Activated handler by the result of
      /// WinStates.Init_WinStates. The Closing handler writes the window's current state back into
      /// it.
      /// </summary>
      public WinStates winStates { get; set; } = new WinStates();

      /// <summary>
      /// Starts true. When false, the four glyph-quadrant mouse-down handlers ignore clicks and
      /// leave the toggles unchanged.
      /// </summary>
      bool KeyRegionsActive = true;
      /// <summary>
      /// On-screen modifier toggles. The click and mouse-down handlers keep at most one of
      /// bnShiftKey, bnAltKey and bnAltShiftKey true at a time. bnBaseKey is read only by
      /// bnBase_Click and does not feed the flags sent with keys.
      /// </summary>
      bool bnBaseKey = true;
      bool bnShiftKey = false;
      bool bnAltKey = false;
      bool bnAltShiftKey = false;

      /// <summary>
      /// Only builds the XAML tree. Glyph loading, tooltip reset, title and size capture wait for
      /// the first Activated event, so properties set after construction, such as ProductName, are
      /// in place by then.
      /// </summary>
      public WinAplVirtualKeyboard()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Refreshes the highlight when a physical key is released. For example, letting go of Shift
      /// returns the highlight to Base unless an on-screen toggle is still on.
      /// </summary>
      private void winVKbd_KeyUp(object sender, KeyEventArgs e)
      {
         ProcessKeyboardModifiers();
      }

      /// <summary>
      /// Applies one font weight to one quadrant layer across every key. KeySelections.INVALID
      /// selects all four layers, which ProcessKeyboardModifiers uses to reset everything before
      /// emphasising a single layer.
      /// </summary>
      private void SetFontWeights(FontWeight fw, KbdDefn.KeySelections ks)
      {
         if (ks == KbdDefn.KeySelections.INVALID || ks == KbdDefn.KeySelections.Shift)
         {
            textBlockR0C0_Shift.FontWeight = fw;
            textBlockR0C1_Shift.FontWeight = fw;
            textBlockR0C2_Shift.FontWeight = fw;
            textBlockR0C3_Shift.FontWeight = fw;
            textBlockR0C4_Shift.FontWeight = fw;
            textBlockR0C5_Shift.FontWeight = fw;
            textBlockR0C6_Shift.FontWeight = fw;
            textBlockR0C7_Shift.FontWeight = fw;
            textBlockR0C8_Shift.FontWeight = fw;
            textBlockR0C9_Shift.FontWeight = fw;
            textBlockR0C10_Shift.FontWeight = fw;
            textBlockR0C11_Shift.FontWeight = fw;
            textBlockR0C12_Shift.FontWeight = fw;
            textBlockR1C0_Shift.FontWeight = fw;
            textBlockR1C1_Shift.FontWeight = fw;
            textBlockR1C2_Shift.FontWeight = fw;
            textBlockR1C3_Shift.FontWeight = fw;
            textBlockR1C4_Shift.FontWeight = fw;
            textBlockR1C5_Shift.FontWeight = fw;
            textBlockR1C6_Shift.FontWeight = fw;
            textBlockR1C7_Shift.FontWeight = fw;
            textBlockR1C8_Shift.FontWeight = fw;
            textBlockR1C9_Shift.FontWeight = fw;
            textBlockR1C10_Shift.FontWeight = fw;
            textBlockR1C11_Shift.FontWeight = fw;
            textBlockR1C12_Shift.FontWeight = fw;
            textBlockR2C0_Shift.FontWeight = fw;
            textBlockR2C1_Shift.FontWeight = fw;
            textBlockR2C2_Shift.FontWeight = fw;
            textBlockR2C3_Shift.FontWeight = fw;
            textBlockR2C4_Shift.FontWeight = fw;
            textBlockR2C5_Shift.FontWeight = fw;
            textBlockR2C6_Shift.FontWeight = fw;
            textBlockR2C7_Shift.FontWeight = fw;
            textBlockR2C8_Shift.FontWeight = fw;
            textBlockR2C9_Shift.FontWeight = fw;
            textBlockR2C10_Shift.FontWeight = fw;
            textBlockR2C11_Shift.FontWeight = fw;
            textBlockR3C0_Shift.FontWeight = fw;
            textBlockR3C1_Shift.FontWeight = fw;
            textBlockR3C2_Shift.FontWeight = fw;
            textBlockR3C3_Shift.FontWeight = fw;
            textBlockR3C4_Shift.FontWeight = fw;
            textBlockR3C5_Shift.FontWeight = fw;
            textBlockR3C6_Shift.FontWeight = fw;
            textBlockR3C7_Shift.FontWeight = fw;
            textBlockR3C8_Shift.FontWeight = fw;
            textBlockR3C9_Shift.FontWeight = fw;
            textBlockR3C10_Shift.FontWeight = fw;
         }

         // Alt+Shift quadrants, the top-right glyph role in each key's text-block set.
         if (ks == KbdDefn.KeySelections.INVALID || ks == KbdDefn.KeySelections.AltShift)
         {
            textBlockR0C0_AltShift.FontWeight = fw;
            textBlockR0C1_AltShift.FontWeight = fw;
            textBlockR0C2_AltShift.FontWeight = fw;
            textBlockR0C3_AltShift.FontWeight = fw;
            textBlockR0C4_AltShift.FontWeight = fw;
            textBlockR0C5_AltShift.FontWeight = fw;
            textBlockR0C6_AltShift.FontWeight = fw;
            textBlockR0C7_AltShift.FontWeight = fw;
            textBlockR0C8_AltShift.FontWeight = fw;
            textBlockR0C9_AltShift.FontWeight = fw;
            textBlockR0C10_AltShift.FontWeight = fw;
            textBlockR0C11_AltShift.FontWeight = fw;
            textBlockR0C12_AltShift.FontWeight = fw;
            textBlockR1C0_AltShift.FontWeight = fw;
            textBlockR1C1_AltShift.FontWeight = fw;
            textBlockR1C2_AltShift.FontWeight = fw;
            textBlockR1C3_AltShift.FontWeight = fw;
            textBlockR1C4_AltShift.FontWeight = fw;
            textBlockR1C5_AltShift.FontWeight = fw;
            textBlockR1C6_AltShift.FontWeight = fw;
            textBlockR1C7_AltShift.FontWeight = fw;
            textBlockR1C8_AltShift.FontWeight = fw;
            textBlockR1C9_AltShift.FontWeight = fw;
            textBlockR1C10_AltShift.FontWeight = fw;
            textBlockR1C11_AltShift.FontWeight = fw;
            textBlockR1C12_AltShift.FontWeight = fw;
            textBlockR2C0_AltShift.FontWeight = fw;
            textBlockR2C1_AltShift.FontWeight = fw;
            textBlockR2C2_AltShift.FontWeight = fw;
            textBlockR2C3_AltShift.FontWeight = fw;
            textBlockR2C4_AltShift.FontWeight = fw;
            textBlockR2C5_AltShift.FontWeight = fw;
            textBlockR2C6_AltShift.FontWeight = fw;
            textBlockR2C7_AltShift.FontWeight = fw;
            textBlockR2C8_AltShift.FontWeight = fw;
            textBlockR2C9_AltShift.FontWeight = fw;
            textBlockR2C10_AltShift.FontWeight = fw;
            textBlockR2C11_AltShift.FontWeight = fw;
            textBlockR3C0_AltShift.FontWeight = fw;
            textBlockR3C1_AltShift.FontWeight = fw;
            textBlockR3C2_AltShift.FontWeight = fw;
            textBlockR3C3_AltShift.FontWeight = fw;
            textBlockR3C4_AltShift.FontWeight = fw;
            textBlockR3C5_AltShift.FontWeight = fw;
            textBlockR3C6_AltShift.FontWeight = fw;
            textBlockR3C7_AltShift.FontWeight = fw;
            textBlockR3C8_AltShift.FontWeight = fw;
            textBlockR3C9_AltShift.FontWeight = fw;
            textBlockR3C10_AltShift.FontWeight = fw;
         }

         // Base quadrants. They are emphasised when no modifier, physical or toggled, is active.
         if (ks == KbdDefn.KeySelections.INVALID || ks == KbdDefn.KeySelections.Base)
         {
            textBlockR0C0_Base.FontWeight = fw;
            textBlockR0C1_Base.FontWeight = fw;
            textBlockR0C2_Base.FontWeight = fw;
            textBlockR0C3_Base.FontWeight = fw;
            textBlockR0C4_Base.FontWeight = fw;
            textBlockR0C5_Base.FontWeight = fw;
            textBlockR0C6_Base.FontWeight = fw;
            textBlockR0C7_Base.FontWeight = fw;
            textBlockR0C8_Base.FontWeight = fw;
            textBlockR0C9_Base.FontWeight = fw;
            textBlockR0C10_Base.FontWeight = fw;
            textBlockR0C11_Base.FontWeight = fw;
            textBlockR0C12_Base.FontWeight = fw;
            textBlockR1C0_Base.FontWeight = fw;
            textBlockR1C1_Base.FontWeight = fw;
            textBlockR1C2_Base.FontWeight = fw;
            textBlockR1C3_Base.FontWeight = fw;
            textBlockR1C4_Base.FontWeight = fw;
            textBlockR1C5_Base.FontWeight = fw;
            textBlockR1C6_Base.FontWeight = fw;
            textBlockR1C7_Base.FontWeight = fw;
            textBlockR1C8_Base.FontWeight = fw;
            textBlockR1C9_Base.FontWeight = fw;
            textBlockR1C10_Base.FontWeight = fw;
            textBlockR1C11_Base.FontWeight = fw;
            textBlockR1C12_Base.FontWeight = fw;
            textBlockR2C0_Base.FontWeight = fw;
            textBlockR2C1_Base.FontWeight = fw;
            textBlockR2C2_Base.FontWeight = fw;
            textBlockR2C3_Base.FontWeight = fw;
            textBlockR2C4_Base.FontWeight = fw;
            textBlockR2C5_Base.FontWeight = fw;
            textBlockR2C6_Base.FontWeight = fw;
            textBlockR2C7_Base.FontWeight = fw;
            textBlockR2C8_Base.FontWeight = fw;
            textBlockR2C9_Base.FontWeight = fw;
            textBlockR2C10_Base.FontWeight = fw;
            textBlockR2C11_Base.FontWeight = fw;
            textBlockR3C0_Base.FontWeight = fw;
            textBlockR3C1_Base.FontWeight = fw;
            textBlockR3C2_Base.FontWeight = fw;
            textBlockR3C3_Base.FontWeight = fw;
            textBlockR3C4_Base.FontWeight = fw;
            textBlockR3C5_Base.FontWeight = fw;
            textBlockR3C6_Base.FontWeight = fw;
            textBlockR3C7_Base.FontWeight = fw;
            textBlockR3C8_Base.FontWeight = fw;
            textBlockR3C9_Base.FontWeight = fw;
            textBlockR3C10_Base.FontWeight = fw;
         }

         // Alt quadrants. INVALID selects them as well, as it does for the other three layers.
         if (ks == KbdDefn.KeySelections.INVALID | ks == KbdDefn.KeySelections.Alt)
         {
            textBlockR0C0_Alt.FontWeight = fw;
            textBlockR0C1_Alt.FontWeight = fw;
            textBlockR0C2_Alt.FontWeight = fw;
            textBlockR0C3_Alt.FontWeight = fw;
            textBlockR0C4_Alt.FontWeight = fw;
            textBlockR0C5_Alt.FontWeight = fw;
            textBlockR0C6_Alt.FontWeight = fw;
            textBlockR0C7_Alt.FontWeight = fw;
            textBlockR0C8_Alt.FontWeight = fw;
            textBlockR0C9_Alt.FontWeight = fw;
            textBlockR0C10_Alt.FontWeight = fw;
            textBlockR0C11_Alt.FontWeight = fw;
            textBlockR0C12_Alt.FontWeight = fw;
            textBlockR1C0_Alt.FontWeight = fw;
            textBlockR1C1_Alt.FontWeight = fw;
            textBlockR1C2_Alt.FontWeight = fw;
            textBlockR1C3_Alt.FontWeight = fw;
            textBlockR1C4_Alt.FontWeight = fw;
            textBlockR1C5_Alt.FontWeight = fw;
            textBlockR1C6_Alt.FontWeight = fw;
            textBlockR1C7_Alt.FontWeight = fw;
            textBlockR1C8_Alt.FontWeight = fw;
            textBlockR1C9_Alt.FontWeight = fw;
            textBlockR1C10_Alt.FontWeight = fw;
            textBlockR1C11_Alt.FontWeight = fw;
            textBlockR1C12_Alt.FontWeight = fw;
            textBlockR2C0_Alt.FontWeight = fw;
            textBlockR2C1_Alt.FontWeight = fw;
            textBlockR2C2_Alt.FontWeight = fw;
            textBlockR2C3_Alt.FontWeight = fw;
            textBlockR2C4_Alt.FontWeight = fw;
            textBlockR2C5_Alt.FontWeight = fw;
            textBlockR2C6_Alt.FontWeight = fw;
            textBlockR2C7_Alt.FontWeight = fw;
            textBlockR2C8_Alt.FontWeight = fw;
            textBlockR2C9_Alt.FontWeight = fw;
            textBlockR2C10_Alt.FontWeight = fw;
            textBlockR2C11_Alt.FontWeight = fw;
            textBlockR3C0_Alt.FontWeight = fw;
            textBlockR3C1_Alt.FontWeight = fw;
            textBlockR3C2_Alt.FontWeight = fw;
            textBlockR3C3_Alt.FontWeight = fw;
            textBlockR3C4_Alt.FontWeight = fw;
            textBlockR3C5_Alt.FontWeight = fw;
            textBlockR3C6_Alt.FontWeight = fw;
            textBlockR3C7_Alt.FontWeight = fw;
            textBlockR3C8_Alt.FontWeight = fw;
            textBlockR3C9_Alt.FontWeight = fw;
            textBlockR3C10_Alt.FontWeight = fw;
         }
      }

      /// <summary>
      /// Same layer-selection rule as SetFontWeights, applied to Foreground. The single brush
      /// instance passed in is assigned to every affected text block.
      /// </summary>
      private void SetForegrounds(SolidColorBrush scb, KbdDefn.KeySelections ks)
      {
         if (ks == KbdDefn.KeySelections.INVALID || ks == KbdDefn.KeySelections.Shift)
         {
            textBlockR0C0_Shift.Foreground = scb;
            textBlockR0C1_Shift.Foreground = scb;
            textBlockR0C2_Shift.Foreground = scb;
            textBlockR0C3_Shift.Foreground = scb;
            textBlockR0C4_Shift.Foreground = scb;
            textBlockR0C5_Shift.Foreground = scb;
            textBlockR0C6_Shift.Foreground = scb;
            textBlockR0C7_Shift.Foreground = scb;
            textBlockR0C8_Shift.Foreground = scb;
            textBlockR0C9_Shift.Foreground = scb;
            textBlockR0C10_Shift.Foreground = scb;
            textBlockR0C11_Shift.Foreground = scb;
            textBlockR0C12_Shift.Foreground = scb;
            textBlockR1C0_Shift.Foreground = scb;
            textBlockR1C1_Shift.Foreground = scb;
            textBlockR1C2_Shift.Foreground = scb;
            textBlockR1C3_Shift.Foreground = scb;
            textBlockR1C4_Shift.Foreground = scb;
            textBlockR1C5_Shift.Foreground = scb;
            textBlockR1C6_Shift.Foreground = scb;
            textBlockR1C7_Shift.Foreground = scb;
            textBlockR1C8_Shift.Foreground = scb;
            textBlockR1C9_Shift.Foreground = scb;
            textBlockR1C10_Shift.Foreground = scb;
            textBlockR1C11_Shift.Foreground = scb;
            textBlockR1C12_Shift.Foreground = scb;
            textBlockR2C0_Shift.Foreground = scb;
            textBlockR2C1_Shift.Foreground = scb;
            textBlockR2C2_Shift.Foreground = scb;
            textBlockR2C3_Shift.Foreground = scb;
            textBlockR2C4_Shift.Foreground = scb;
            textBlockR2C5_Shift.Foreground = scb;
            textBlockR2C6_Shift.Foreground = scb;
            textBlockR2C7_Shift.Foreground = scb;
            textBlockR2C8_Shift.Foreground = scb;
            textBlockR2C9_Shift.Foreground = scb;
            textBlockR2C10_Shift.Foreground = scb;
            textBlockR2C11_Shift.Foreground = scb;
            textBlockR3C0_Shift.Foreground = scb;
            textBlockR3C1_Shift.Foreground = scb;
            textBlockR3C2_Shift.Foreground = scb;
            textBlockR3C3_Shift.Foreground = scb;
            textBlockR3C4_Shift.Foreground = scb;
            textBlockR3C5_Shift.Foreground = scb;
            textBlockR3C6_Shift.Foreground = scb;
            textBlockR3C7_Shift.Foreground = scb;
            textBlockR3C8_Shift.Foreground = scb;
            textBlockR3C9_Shift.Foreground = scb;
            textBlockR3C10_Shift.Foreground = scb;
         }

         if (ks == KbdDefn.KeySelections.INVALID || ks == KbdDefn.KeySelections.AltShift)
         {
            textBlockR0C0_AltShift.Foreground = scb;
            textBlockR0C1_AltShift.Foreground = scb;
            textBlockR0C2_AltShift.Foreground = scb;
            textBlockR0C3_AltShift.Foreground = scb;
            textBlockR0C4_AltShift.Foreground = scb;
            textBlockR0C5_AltShift.Foreground = scb;
            textBlockR0C6_AltShift.Foreground = scb;
            textBlockR0C7_AltShift.Foreground = scb;
            textBlockR0C8_AltShift.Foreground = scb;
            textBlockR0C9_AltShift.Foreground = scb;
            textBlockR0C10_AltShift.Foreground = scb;
            textBlockR0C11_AltShift.Foreground = scb;
            textBlockR0C12_AltShift.Foreground = scb;
            textBlockR1C0_AltShift.Foreground = scb;
            textBlockR1C1_AltShift.Foreground = scb;
            textBlockR1C2_AltShift.Foreground = scb;
            textBlockR1C3_AltShift.Foreground = scb;
            textBlockR1C4_AltShift.Foreground = scb;
            textBlockR1C5_AltShift.Foreground = scb;
            textBlockR1C6_AltShift.Foreground = scb;
            textBlockR1C7_AltShift.Foreground = scb;
            textBlockR1C8_AltShift.Foreground = scb;
            textBlockR1C9_AltShift.Foreground = scb;
            textBlockR1C10_AltShift.Foreground = scb;
            textBlockR1C11_AltShift.Foreground = scb;
            textBlockR1C12_AltShift.Foreground = scb;
            textBlockR2C0_AltShift.Foreground = scb;
            textBlockR2C1_AltShift.Foreground = scb;
            textBlockR2C2_AltShift.Foreground = scb;
            textBlockR2C3_AltShift.Foreground = scb;
            textBlockR2C4_AltShift.Foreground = scb;
            textBlockR2C5_AltShift.Foreground = scb;
            textBlockR2C6_AltShift.Foreground = scb;
            textBlockR2C7_AltShift.Foreground = scb;
            textBlockR2C8_AltShift.Foreground = scb;
            textBlockR2C9_AltShift.Foreground = scb;
            textBlockR2C10_AltShift.Foreground = scb;
            textBlockR2C11_AltShift.Foreground = scb;
            textBlockR3C0_AltShift.Foreground = scb;
            textBlockR3C1_AltShift.Foreground = scb;
            textBlockR3C2_AltShift.Foreground = scb;
            textBlockR3C3_AltShift.Foreground = scb;
            textBlockR3C4_AltShift.Foreground = scb;
            textBlockR3C5_AltShift.Foreground = scb;
            textBlockR3C6_AltShift.Foreground = scb;
            textBlockR3C7_AltShift.Foreground = scb;
            textBlockR3C8_AltShift.Foreground = scb;
            textBlockR3C9_AltShift.Foreground = scb;
            textBlockR3C10_AltShift.Foreground = scb;
         }

         if (ks == KbdDefn.KeySelections.INVALID || ks == KbdDefn.KeySelections.Base)
         {
            textBlockR0C0_Base.Foreground = scb;
            textBlockR0C1_Base.Foreground = scb;
            textBlockR0C2_Base.Foreground = scb;
            textBlockR0C3_Base.Foreground = scb;
            textBlockR0C4_Base.Foreground = scb;
            textBlockR0C5_Base.Foreground = scb;
            textBlockR0C6_Base.Foreground = scb;
            textBlockR0C7_Base.Foreground = scb;
            textBlockR0C8_Base.Foreground = scb;
            textBlockR0C9_Base.Foreground = scb;
            textBlockR0C10_Base.Foreground = scb;
            textBlockR0C11_Base.Foreground = scb;
            textBlockR0C12_Base.Foreground = scb;
            textBlockR1C0_Base.Foreground = scb;
            textBlockR1C1_Base.Foreground = scb;
            textBlockR1C2_Base.Foreground = scb;
            textBlockR1C3_Base.Foreground = scb;
            textBlockR1C4_Base.Foreground = scb;
            textBlockR1C5_Base.Foreground = scb;
            textBlockR1C6_Base.Foreground = scb;
            textBlockR1C7_Base.Foreground = scb;
            textBlockR1C8_Base.Foreground = scb;
            textBlockR1C9_Base.Foreground = scb;
            textBlockR1C10_Base.Foreground = scb;
            textBlockR1C11_Base.Foreground = scb;
            textBlockR1C12_Base.Foreground = scb;
            textBlockR2C0_Base.Foreground = scb;
            textBlockR2C1_Base.Foreground = scb;
            textBlockR2C2_Base.Foreground = scb;
            textBlockR2C3_Base.Foreground = scb;
            textBlockR2C4_Base.Foreground = scb;
            textBlockR2C5_Base.Foreground = scb;
            textBlockR2C6_Base.Foreground = scb;
            textBlockR2C7_Base.Foreground = scb;
            textBlockR2C8_Base.Foreground = scb;
            textBlockR2C9_Base.Foreground = scb;
            textBlockR2C10_Base.Foreground = scb;
            textBlockR2C11_Base.Foreground = scb;
            textBlockR3C0_Base.Foreground = scb;
            textBlockR3C1_Base.Foreground = scb;
            textBlockR3C2_Base.Foreground = scb;
            textBlockR3C3_Base.Foreground = scb;
            textBlockR3C4_Base.Foreground = scb;
            textBlockR3C5_Base.Foreground = scb;
            textBlockR3C6_Base.Foreground = scb;
            textBlockR3C7_Base.Foreground = scb;
            textBlockR3C8_Base.Foreground = scb;
            textBlockR3C9_Base.Foreground = scb;
            textBlockR3C10_Base.Foreground = scb;
         }

         if (ks == KbdDefn.KeySelections.INVALID | ks == KbdDefn.KeySelections.Alt)
         {
            textBlockR0C0_Alt.Foreground = scb;
            textBlockR0C1_Alt.Foreground = scb;
            textBlockR0C2_Alt.Foreground = scb;
            textBlockR0C3_Alt.Foreground = scb;
            textBlockR0C4_Alt.Foreground = scb;
            textBlockR0C5_Alt.Foreground = scb;
            textBlockR0C6_Alt.Foreground = scb;
            textBlockR0C7_Alt.Foreground = scb;
            textBlockR0C8_Alt.Foreground = scb;
            textBlockR0C9_Alt.Foreground = scb;
            textBlockR0C10_Alt.Foreground = scb;
            textBlockR0C11_Alt.Foreground = scb;
            textBlockR0C12_Alt.Foreground = scb;
            textBlockR1C0_Alt.Foreground = scb;
            textBlockR1C1_Alt.Foreground = scb;
            textBlockR1C2_Alt.Foreground = scb;
            textBlockR1C3_Alt.Foreground = scb;
            textBlockR1C4_Alt.Foreground = scb;
            textBlockR1C5_Alt.Foreground = scb;
            textBlockR1C6_Alt.Foreground = scb;
            textBlockR1C7_Alt.Foreground = scb;
            textBlockR1C8_Alt.Foreground = scb;
            textBlockR1C9_Alt.Foreground = scb;
            textBlockR1C10_Alt.Foreground = scb;
            textBlockR1C11_Alt.Foreground = scb;
            textBlockR1C12_Alt.Foreground = scb;
            textBlockR2C0_Alt.Foreground = scb;
            textBlockR2C1_Alt.Foreground = scb;
            textBlockR2C2_Alt.Foreground = scb;
            textBlockR2C3_Alt.Foreground = scb;
            textBlockR2C4_Alt.Foreground = scb;
            textBlockR2C5_Alt.Foreground = scb;
            textBlockR2C6_Alt.Foreground = scb;
            textBlockR2C7_Alt.Foreground = scb;
            textBlockR2C8_Alt.Foreground = scb;
            textBlockR2C9_Alt.Foreground = scb;
            textBlockR2C10_Alt.Foreground = scb;
            textBlockR2C11_Alt.Foreground = scb;
            textBlockR3C0_Alt.Foreground = scb;
            textBlockR3C1_Alt.Foreground = scb;
            textBlockR3C2_Alt.Foreground = scb;
            textBlockR3C3_Alt.Foreground = scb;
            textBlockR3C4_Alt.Foreground = scb;
            textBlockR3C5_Alt.Foreground = scb;
            textBlockR3C6_Alt.Foreground = scb;
            textBlockR3C7_Alt.Foreground = scb;
            textBlockR3C8_Alt.Foreground = scb;
            textBlockR3C9_Alt.Foreground = scb;
            textBlockR3C10_Alt.Foreground = scb;
         }
      }

      private void GetKeyboardModifierFlags()
      {
         // There are <Shift> and <Alt> glyphs on the virtual keyboard.  
         // These are toggles.  By default they are off, so click the 
         // foreground glyph <Alt><Alt> and <Shift>, <Shift> to turn them on. 
         // Click them other foreground glyph to turn them off.
         //
         // In other words, The<Shift> button on the virtual keyboard will emulate 
         // holding both the virtual keyboard and the physical keyboard's <Shift> 
         // key simultaneously.  The Alt is similar.
         //
         // By turning on the <Shift> or Alt key, the virtual keyboard will display the 
         // glyphs for it's <Shift> or Alt if the physical key is pressed.  Without 
         // this support for toggles, the user would have to hold down the physical 
         // key and just dip into the virtual keyboard for each Key selection
         //
         // To compensate 
         //    LShift and RShift are equivilant,
         //    LCtrl  and RCtrl  are equivilant,
         //    LAlt   and RAlt   are equivilant
         //
         // On screen buttons Shift and Alt key modifiers send the Shift or Alt if
         // at least one of the buttons is engaged.

         AltKeyHasFlag = Keyboard.Modifiers.HasFlag(ModifierKeys.Alt);
         // Alt counts as on when the physical Alt is down or when either Alt-bearing toggle is on.
         // For example, with no key held and bnAltShiftKey true, both AltKeyHasFlag and
         // ShiftKeyHasFlag come out true.
         if (!AltKeyHasFlag) 
         { 
            if (bnAltKey || bnAltShiftKey) 
            { 
               AltKeyHasFlag = true; 
            } 
         }

         // Shift is merged the same way. With bnShiftKey true and Alt not held, only
         // ShiftKeyHasFlag ends up true.
         ShiftKeyHasFlag = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
         if (!ShiftKeyHasFlag) 
         { 
            if (bnShiftKey || bnAltShiftKey) 
            { 
               ShiftKeyHasFlag = true; 
            } 
         }

         // Ctrl takes no toggle into account. The three properties are overwritten on every call,
         // so callers must call this immediately before reading them.
         CtrlKeyHasFlag = Keyboard.Modifiers.HasFlag(ModifierKeys.Control);

         return;
      }

      /// <summary>
      /// Recomputes the modifier flags, then repaints the keyboard: all quadrants and the four
      /// modifier buttons go to regular black, and then exactly one layer and its button are set to
      /// demi-bold cornflower blue. Because it also refreshes the flags, other handlers call it
      /// before sending keys or after changing a toggle.
      /// </summary>
      private void ProcessKeyboardModifiers()
      {
         GetKeyboardModifierFlags();

         // Two new brushes are created on each call. Each one is shared by all the text blocks it
         // is assigned to during this pass.
         SolidColorBrush scbWhenModifierButtonKeyEngaged =
             new SolidColorBrush(System.Windows.Media.Colors.CornflowerBlue);

         SolidColorBrush scbWhenModifierButtonKeyNotEngaged =
             new SolidColorBrush(System.Windows.Media.Colors.Black);

         //////////////////////////////
         //       Base           B
         //       Alt            A
         //       Shift          S
         //       Alt, Shift     AS

         // default flags to each glyph (top right to bottom left) 

         SetFontWeights(FontWeights.Regular, KbdDefn.KeySelections.INVALID);

         // The reset must come first. Only one layer is emphasised afterwards, so without it a
         // layer highlighted by an earlier state would stay bold.
         SetForegrounds(scbWhenModifierButtonKeyNotEngaged, KbdDefn.KeySelections.INVALID);

         // Resets all four modifier buttons, so only the button for the layer chosen below is
         // coloured.
         bnAltShift.Foreground = scbWhenModifierButtonKeyNotEngaged;
         bnBase.Foreground = scbWhenModifierButtonKeyNotEngaged;
         bnShift.Foreground = scbWhenModifierButtonKeyNotEngaged;
         bnAlt.Foreground = scbWhenModifierButtonKeyNotEngaged;


         // Layers are chosen in priority order: Alt+Shift, then Alt, then Shift, then Base. For
         // example, holding the physical Shift while the Alt toggle is on gives both flags, so the
         // Alt+Shift layer is highlighted.
         if (AltKeyHasFlag && ShiftKeyHasFlag)
         {
            SetFontWeights(FontWeights.DemiBold, KbdDefn.KeySelections.AltShift);

            SetForegrounds(scbWhenModifierButtonKeyEngaged, KbdDefn.KeySelections.AltShift);

            bnAltShift.Foreground = scbWhenModifierButtonKeyEngaged;

            return;
         }
         else if (AltKeyHasFlag)
         {
            // Alt without Shift, from the physical key or the Alt toggle.
            SetFontWeights(FontWeights.DemiBold, KbdDefn.KeySelections.Alt);

            SetForegrounds(scbWhenModifierButtonKeyEngaged, KbdDefn.KeySelections.Alt);

            bnAlt.Foreground = scbWhenModifierButtonKeyEngaged;

            return;
         }
         else if (ShiftKeyHasFlag)
         {
            // Shift without Alt.
            SetFontWeights(FontWeights.DemiBold, KbdDefn.KeySelections.Shift);

            SetForegrounds(scbWhenModifierButtonKeyEngaged, KbdDefn.KeySelections.Shift);

            bnShift.Foreground = scbWhenModifierButtonKeyEngaged;

            return;
         }
         else
         {
            // No Alt or Shift from any source. Ctrl alone also lands here, since Ctrl has no layer
            // of its own.
            SetFontWeights(FontWeights.DemiBold, KbdDefn.KeySelections.Base);

            SetForegrounds(scbWhenModifierButtonKeyEngaged, KbdDefn.KeySelections.Base);

            bnBase.Foreground = scbWhenModifierButtonKeyEngaged;

            return;
         }

      }

      /// <summary>
      /// Raised from the Closing handler on each close attempt, including attempts that end up
      /// cancelled because allowClose is false.
      /// </summary>
      public event AplKeyboardClosingDelegate OnAplKeyboardClosing;    // Declare an event

      /// <summary>
      /// Guards the window against closing. Only AplKeyboardClose sets it, so any other close
      /// request, including the Close command binding, is cancelled.
      /// </summary>
      private bool allowClose = false;

      /// <summary>
      /// Prefix for the window title, read once in the first Activated handler. It must be set
      /// before the window is first activated, or the title starts with an empty name.
      /// </summary>
      public string ProductName
      {
         get;
         set;
      }

      /// <summary>
      /// Receives every key this window forwards: clicked glyph keys, the Space, Enter and
      /// Backspace buttons, and physical key presses that are not in KbdDefn.KeysNotSent.
      /// </summary>
      public event PreviewKeyDownWPFDelegate OnPreviewKeyDownWPF;   // Declare an event

      /// <summary>
      /// One-time setup on first activation. The order matters: saved state is restored before
      /// glyphs load, the highlight is applied after glyphs exist, and the size is recorded last,
      /// so the restored size becomes the scale reference.
      /// </summary>
      private void winVKbd_Activated(object sender, EventArgs e)
      {
         // Unsubscribing first makes the rest run only once, even though the window is activated
         // again each time it regains focus.
         this.Activated -= winVKbd_Activated;

         // Makes the window its own binding source, so XAML bindings can reach properties such as
         // aplSessionOptions, whose changes are announced through PropertyChanged.
         this.DataContext = this;

         ToolTipBehavior.ResetToolTipBehavior(this);

         this.Title = this.ProductName + ": Virtual APL Unified Keyboard";

         // Init_WinStates receives the current instance and the window's Name, and its result
         // replaces winStates. The Closing handler saves under the same Name, so the two must stay
         // in step.
         winStates = WinStates.Init_WinStates(winStates, this, this.Name, false);

         // Glyphs must be loaded before ProcessKeyboardModifiers runs, since the latter only
         // restyles text blocks that this call fills.
         SetKbdUcGlyphs();
         ProcessKeyboardModifiers();

         // Recorded after any saved size has been applied. If it were recorded before, the first
         // SizeChanged would scale the content relative to the wrong baseline.
         windowMainHeightInitial = winVKbd.ActualHeight;
         windowMainWidthInitial = winVKbd.ActualWidth;
      }

      /// <summary>
      /// Saves the window state on every close attempt, then cancels the close unless
      /// AplKeyboardClose has set allowClose, and then notifies subscribers. A cancelled attempt
      /// therefore still saves state and raises OnAplKeyboardClosing.
      /// </summary>
      private void winVKbd_Closing(object sender, CancelEventArgs e)
      {
         //Save current status and portion
         winStates.GetSet_WinState(this.Name, false,  new WinState(this, this.Name), true );

         // A cancelled close leaves the window open, so repeated close requests from the user have
         // no visible effect until the owner calls AplKeyboardClose.
         e.Cancel = !allowClose;

         // Fire event
         if (OnAplKeyboardClosing != null)
         {
            // Subscribers are told about the attempt even when e.Cancel is true; they can decide
            // to call AplKeyboardClose.
            OnAplKeyboardClosing();
         }
      }

      /// <summary>
      /// The only path that lets the window close. It sets the flag before calling Close, so the
      /// Closing handler sees allowClose true and does not cancel.
      /// </summary>
      public void AplKeyboardClose()
      {
         allowClose = true;
         this.Close();
      }

      #region "Resizing"
      /// <summary>
      /// Scales the keyboard content to the window instead of reflowing it. Each axis is the
      /// current size over the initial size, with border allowances removed from both; for example,
      /// initial width 808, allowance 8, new width 408 gives ScaleX = 400 / 800 = 0.5.
      /// </summary>
      private void winVKbd_SizeChanged(object sender, SizeChangedEventArgs e)
      {
         // Source: https://social.msdn.microsoft.com/Forums/vstudio/en-US/6c86df04-f901-40a5-9ffe-3578a8b0758d/make-window-resizable-only-with-certain-scaling?forum=wpf

         double windowActualWidth = winVKbd.ActualWidth;
         double windowActualHeight = winVKbd.ActualHeight;

         // Allowance for the two side borders in width, and for four times the horizontal border
         // height in height.
         double windowMainBorderAllowanceWidth = (System.Windows.SystemParameters.FixedFrameVerticalBorderWidth * 2);
         double windowMainBorderAllowanceHeight = (System.Windows.SystemParameters.FixedFrameHorizontalBorderHeight * 4);

         // Skips an axis while the recorded initial size is smaller than its allowance, for
         // example while it is still zero before the first activation and the border metric is
         // nonzero.
         if (windowMainWidthInitial - windowMainBorderAllowanceWidth >= 0)
         {
            // The scale is floored at 0.10, so shrinking the window very small never collapses or
            // inverts the content; for example, a ratio of 0.03 becomes 0.10.
            scaleTransformStackPanel.ScaleX = Math.Max(0.10, ((windowActualWidth - windowMainBorderAllowanceWidth) / (windowMainWidthInitial - windowMainBorderAllowanceWidth)));
         }

         if (windowMainHeightInitial - windowMainBorderAllowanceHeight >= 0)
         {
            scaleTransformStackPanel.ScaleY = Math.Max(0.10, ((windowActualHeight - windowMainBorderAllowanceHeight) / (windowMainHeightInitial - windowMainBorderAllowanceHeight)));
         }

         // Marks the size change as handled, so the event does not continue to route from here.
         e.Handled = true;
      }
      #endregion "Resizing"

      #region "Window Gragging and Doubleclicking Window Thumb Bar"
      // FROM: https://stackoverflow.com/questions/11880171/dragging-wpf-window-by-the-form-instead-of-titlebar

      private void bnSpaceBar_Click(object sender, RoutedEventArgs e)
      {
         // Flags are refreshed just before sending, so the Space key carries any held modifiers
         // and on-screen toggles, e.g. Shift when the Shift toggle is on.
         GetKeyboardModifierFlags();

         OnPreviewKeyDownWPF?.Invoke(Key.Space, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);
      }

      private void bnEnter_Click(object sender, RoutedEventArgs e)
      {
         // Enter follows the same pattern as Space: refresh the flags, then raise the key to
         // subscribers.
         GetKeyboardModifierFlags();

         OnPreviewKeyDownWPF?.Invoke(Key.Enter, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);
      }

      private void bnBackspace_Click(object sender, RoutedEventArgs e)
      {
         // Backspace follows the same pattern as Space: refresh the flags, then raise the key to
         // subscribers.
         GetKeyboardModifierFlags();

         OnPreviewKeyDownWPF?.Invoke(Key.Back, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);
      }

      /// <summary>
      /// Shared click handler for glyph key buttons. It recovers the grid row and column from the
      /// button's Name, maps them to a WPF Key through KbdDefn and raises that key with the current
      /// modifier flags.
      /// </summary>
      private void bnClickEventHandler(object sender, RoutedEventArgs e)
      {
         // static param
         int slbnNameInAt_ = 3;

         // Flags are computed before the key lookup, so the debug dialog and the raised event
         // report the same modifier state.
         GetKeyboardModifierFlags();

         // Senders that are not Buttons are ignored, and the event is then left unhandled.
         Button eButton = sender as Button;

         if (eButton != null)
         {
            // Retrieve values 

            string kbdButtonName = eButton.Name;

            // Button names are expected in the form bnR<row>C<col>. The first C marks where the
            // row digits end; the prefix bnR contains no C, so the search finds the column marker.
            int kbdButtonNameCAt = kbdButtonName.IndexOf("C");
            int kbdButtonNameLength = kbdButtonName.Length;

            // Row digits start at index 3, right after the bnR prefix. For example, in bnR2C11 the
            // C is at index 4, so Substring(3, 1) gives 2. A name without digits in that position
            // makes Convert.ToInt32 throw.
            int buttonRow = Convert.ToInt32(kbdButtonName.Substring(slbnNameInAt_, kbdButtonNameCAt - slbnNameInAt_));
            // Column digits are everything after the C. For bnR2C11 that is Substring(5, 7 - 5),
            // which gives 11.
            int buttonCol = Convert.ToInt32(kbdButtonName.Substring(kbdButtonNameCAt + 1, kbdButtonNameLength - (kbdButtonNameCAt + 1)));

            // Converts the grid position to the physical key at that position, so the receiver
            // sees the same Key a real keyboard would send.
            Key tempKey = KbdDefn.GetWPFKeyFromDictKbdRcToKey(buttonRow, buttonCol);

            // Key.None means the position has no mapping. Nothing is raised then, but the click is
            // still marked handled.
            if (tempKey != Key.None)
            {
               // Key and SystemKey are passed as None because no physical key event exists for a
               // click; only the mapped key and the flags are shown.
               DisplayKeyinfo(buttonRow.ToString(), buttonCol.ToString(), Key.None, Key.None, tempKey, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);

               // The modifier flags come from GetKeyboardModifierFlags, so an active Alt toggle
               // turns the click into the Alt glyph of that key even when the physical Alt key is
               // not held.
               OnPreviewKeyDownWPF?.Invoke(tempKey, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);
            }

            // Mark event as handled
            e.Handled = true;

         }

      }

      /// <summary>
      /// Debug-only dialog, shown only while Debug_DisplayKeyInfo is true. It lists the button
      /// position, the key values and the Windows virtual-key code that KeyInterop derives from
      /// equivalentKey. The parameters shadow the properties of the same names, so the values shown
      /// are the ones passed in.
      /// </summary>
      private void DisplayKeyinfo(String buttonRow, String buttonCol, Key key, Key systemKey, Key equivalentKey, bool AltKeyHasFlag, bool ShiftKeyHasFlag, bool CtrlKeyHasFlag)
      {
         if (Debug_DisplayKeyInfo)
         {
            System.Windows.MessageBox.Show(
               "Button Row: " + buttonRow + Environment.NewLine +
               "Button Col: " + buttonCol + Environment.NewLine +
               "Key: " + key.ToString() + Environment.NewLine +
               "SystemKey: " + systemKey.ToString() + Environment.NewLine +
               "equivalentKey: " + equivalentKey.ToString() + Environment.NewLine +
               "Virtual Key: " + KeyInterop.VirtualKeyFromKey(equivalentKey).ToString() + Environment.NewLine +
               "AltKeyHasFlag: " + AltKeyHasFlag.ToString() + Environment.NewLine +
               " ShiftKeyHasFlag,: " + ShiftKeyHasFlag.ToString() + Environment.NewLine +
               "CtrlKeyHasFlag: " + CtrlKeyHasFlag.ToString());
         }
      }

      /// <summary>
      /// Intercepts every physical key press in the window. Ctrl+Tab without Alt or the Windows key
      /// opens the owner's navigator; every other key is swallowed, and the key is forwarded
      /// through OnPreviewKeyDownWPF unless KbdDefn lists it as not sent.
      /// </summary>
      private void winVKbd_PreviewKeyDown(object sender, KeyEventArgs e)
      {
         // This event handler has a higher priority than KeyDown.
         // It is capable of intercepting a single-key even before any processing actually occurs.  We will check
         // for our desired key combination and handle it then quit, otherwise the key is passed on
         // to APL64.


         if (e.Key == Key.Tab && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
            && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
            && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows))
         {

            // Handled before the owner check, so Ctrl+Tab never moves focus between controls here,
            // even when the owner is not a MainWindow.
            e.Handled = true;

            // The navigator is reached through Owner; a window owned by something else, or by
            // nothing, drops the shortcut silently.
            MainWindow owner = this.Owner as MainWindow;

            if (owner != null)
            {
               // Deferred to ContextIdle, so the navigator opens after the current key event has
               // finished being processed, not in the middle of this handler.
               this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(() =>
               {
                  owner.ShowNavigatorWindowEx();
               }));
            }

         }
         else
         {
            // Process keyboard modifiers every event ensures on-screen keyboard accuracy
            // and responsiveness should there not be an adequate mode change method elsewhere
            // available.
            // 
            ProcessKeyboardModifiers();

            // Stop standard WPF keyboard processing.
            e.Handled = true;

            // Chooses which key value is forwarded: the ordinary Key, or SystemKey when WPF
            // reports Key.System.
            Key keyToSendToAPL64;

            // With Alt held, WPF reports Key.System and puts the real key in SystemKey.
            // Substituting it means Alt+A is forwarded as A with AltKeyHasFlag true, not as the
            // generic System key.
            if (e.Key == Key.System)
            {
               keyToSendToAPL64 = e.SystemKey;
            }
            else
            {
               keyToSendToAPL64 = e.Key;
            }

            // Keys listed in KbdDefn.KeysNotSent are swallowed without being forwarded, since
            // e.Handled was already set above.
            if (!KbdDefn.KeysNotSent.Contains(keyToSendToAPL64))
            {
               OnPreviewKeyDownWPF?.Invoke(keyToSendToAPL64, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);
            }
         }
      }

      /// <summary>
      /// Lets the user drag the window by any part of its body that does not handle the left mouse
      /// button itself. DragMove requires the left button to be down, which holds inside this
      /// event.
      /// </summary>
      private void winVKbd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         base.DragMove();
      }

      /// <summary>
      /// Routes the bound command to Close. The Closing handler cancels it unless allowClose is
      /// set, so this saves state and notifies subscribers without closing the window on its own.
      /// </summary>
      private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         this.Close();
      }
      #endregion "Window Gragging and Doubleclicking Window Thumb Bar"


      #region "Left buttons key toggles"

      /// <summary>
      /// Toggles the Shift layer. Turning it on clears the Alt and Alt+Shift toggles; turning it
      /// off falls back to Base. Either way, the display and flags are refreshed.
      /// </summary>
      private void bnShift_Click(object sender, RoutedEventArgs e)
      {
         // Toggle Key
         if (bnShiftKey)
         {
            bnShiftKey = false;
            bnBaseKey = true;
         }
         else
         {
            bnShiftKey = true;
            bnBaseKey = false;

            bnAltKey = false;
            bnAltShiftKey = false;
         }

         ProcessKeyboardModifiers();

      }

      /// <summary>
      /// Toggles the Alt+Shift layer with the same rules: on clears the other two modifier toggles,
      /// off returns to Base.
      /// </summary>
      private void bnAltShift_Click(object sender, RoutedEventArgs e)
      {
         // Toggle Key
         if (bnAltShiftKey)
         {
            bnAltShiftKey = false;
            bnBaseKey = true;
         }
         else
         {
            bnAltShiftKey = true;
            bnBaseKey = false;

            bnShiftKey = false;
            bnAltKey = false;
         }

         ProcessKeyboardModifiers();

      }

      /// <summary>
      /// Base is not a toggle. Clicking it while it is already on changes nothing but still
      /// refreshes, and otherwise it clears all three modifier toggles.
      /// </summary>
      private void bnBase_Click(object sender, RoutedEventArgs e)
      {
         // Toggle Key
         if (!bnBaseKey)
         {
            bnBaseKey = true;
            bnShiftKey = false;

            bnAltKey = false;
            bnAltShiftKey = false;
         }

         ProcessKeyboardModifiers();

      }

      /// <summary>
      /// Toggles the Alt layer. Turning it on clears Shift and Alt+Shift; turning it off returns to
      /// Base.
      /// </summary>
      private void bnAlt_Click(object sender, RoutedEventArgs e)
      {
         // Toggle Key
         if (bnAltKey)
         {
            bnAltKey = false;
            bnBaseKey = true;
         }
         else
         {
            bnAltKey = true;
            bnBaseKey = false;

            bnAltShiftKey = false;
            bnShiftKey = false;
         }

         ProcessKeyboardModifiers();

      }

      #endregion "Left buttons key toggles"

      #region "Mouse events on glyphs while set to Alt, Shift, AltShift or neither"
      /// <summary>
      /// Clicking any Alt+Shift quadrant selects that layer without toggling, so a second click
      /// keeps it on. This differs from the side buttons, where a second click turns the layer off.
      /// </summary>
      private void AltShift_MouseDown(object sender, MouseButtonEventArgs e)
      {
         if (KeyRegionsActive)
         {
            bnShiftKey = false;
            bnBaseKey = false;

            bnAltKey = false;
            bnAltShiftKey = true;

            ProcessKeyboardModifiers();
         }
      }

      /// <summary>
      /// Selects the Shift layer from a click on a Shift quadrant, clearing the other toggles.
      /// </summary>
      private void Shift_MouseDown(object sender, MouseButtonEventArgs e)
      {
         if (KeyRegionsActive)
         {

            bnShiftKey = true;
            bnBaseKey = false;

            bnAltKey = false;
            bnAltShiftKey = false;

            ProcessKeyboardModifiers();
         }
      }

      /// <summary>
      /// Selects Base from a click on a Base quadrant, clearing all modifier toggles.
      /// </summary>
      private void Base_MouseDown(object sender, MouseButtonEventArgs e)
      {
         if (KeyRegionsActive)
         {
            bnShiftKey = false;
            bnBaseKey = true;

            bnAltKey = false;
            bnAltShiftKey = false;


            ProcessKeyboardModifiers();
         }
      }

      /// <summary>
      /// Selects the Alt layer from a click on an Alt quadrant, clearing the other toggles.
      /// </summary>
      private void Alt_MouseDown(object sender, MouseButtonEventArgs e)
      {
         if (KeyRegionsActive)
         {
            bnShiftKey = false;
            bnBaseKey = false;

            bnAltKey = true;
            bnAltShiftKey = false;


            ProcessKeyboardModifiers();
         }
      }

      #endregion "Mouse event on glyphs while set to Alt, Shift, AltShift or neither"

      #region "Special Mouse events Backspace, Enter, Spacebar"
      /// <summary>
      /// Sends Backspace on a left-button press, with flags refreshed first, using the same path as
      /// bnBackspace_Click.
      /// </summary>
      private void bnBackspace_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         GetKeyboardModifierFlags();

         OnPreviewKeyDownWPF?.Invoke(Key.Back, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);
      }

      /// <summary>
      /// Sends Enter on a left-button press, with flags refreshed first, using the same path as
      /// bnEnter_Click.
      /// </summary>
      private void bnEnter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         GetKeyboardModifierFlags();

         OnPreviewKeyDownWPF?.Invoke(Key.Enter, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);
      }

      /// <summary>
      /// Sends Space on a left-button press, with flags refreshed first, using the same path as
      /// bnSpaceBar_Click.
      /// </summary>
      private void bnSpaceBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         GetKeyboardModifierFlags();

         OnPreviewKeyDownWPF?.Invoke(Key.Space, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag);
      }

      #endregion "Special Mouse events Backspace, Enter, Spacebar"

      #region "INotifyPropertyChanged"

      /// <summary>
      /// Raised by OnPropertyChanged. In this class, only the aplSessionOptions setter calls it.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// The property name defaults to the caller's member name through CallerMemberName. The
      /// setter passes it explicitly, so the name raised matches the property's lower-case spelling
      /// exactly.
      /// </summary>
      protected void OnPropertyChanged([CallerMemberName] string name = "")
      {
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
      }

      #endregion "INotifyPropertyChanged"
   }
}
