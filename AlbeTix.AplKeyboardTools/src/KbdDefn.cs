/*
 * Translates between physical keys of the active keyboard layout and the Unicode glyphs they
 * produce. All lookups read the KeysListElt list that DictKbdDefns holds under
 * CurrentKeyboardDefinition, so that dictionary must be filled and hold an entry for the current
 * definition before any method here runs. A row/column position is resolved to a WPF Key, then
 * KeyToDecimalUnicode finds that key's entry and asks ProcessUCdecimal for the glyph column
 * matching the modifier flags. Caps Lock is applied by rerunning that column choice with the Shift
 * flag inverted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlbeTix.AplKeyboardTools
{
    
    public class KbdDefn : INotifyPropertyChanged
    {
        public static List<Key> KeysNotSent;
        public static Dictionary<string,KeyboardDefinitions> DictKbdDefnsItemsSource;
        public static Dictionary<KeyboardDefinitions,List<KeysListElt>> DictKbdDefns;
        public static KeyboardDefinitions CurrentKeyboardDefinition;
        public static Dictionary<String, String> ZcGlyphs { get; set; }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Scans the list in stored order and returns the first listed key that is held down, or
        /// Key.Space when none is. Entries with Key.None are skipped.
        /// </summary>
        public static Key GetAplKeyboardKey()
        {
            // default value 
            Key keyPressed = Key.Space;
            foreach (KeysListElt elt in DictKbdDefns[CurrentKeyboardDefinition])
            {
                if (elt.key != Key.None && Keyboard.IsKeyDown(elt.key))
                {
                    keyPressed = elt.key;
                    break;
                }
            }
            return keyPressed;
        }

        /// <summary>
        /// Position is matched against val[4] (row) and val[5] (column). The first matching entry
        /// wins, and Key.None is returned when no entry sits at that position.
        /// </summary>
        public static Key GetWPFKeyFromDictKbdRcToKey(int row, int col)
        {
            Key key = Key.None;
            foreach (KeysListElt elt in DictKbdDefns[CurrentKeyboardDefinition])
            {
                if (elt.val[4] == row && elt.val[5] == col)
                {
                    key = elt.key;
                    break;
                }
            }
            return key;
        }

        /// <summary>
        /// A stored value of -1 means no glyph and always yields -1. Other negative values yield -1
        /// unless permitNegativeGlyphs is set, in which case their absolute value is returned. For
        /// example, a stored -9056 gives 9056 when permitted and -1 otherwise.
        /// </summary>
        public static int KeyToDecimalUnicode(Key key, bool AltKeyHasFlag, bool  ShiftKeyHasFlag, bool CtrlKeyHasFlag, bool permitNegativeGlyphs = false)
        {
            KeysListElt? matchingItem = DictKbdDefns[KbdDefn.CurrentKeyboardDefinition].FirstOrDefault(e => e.key == key);
            if (matchingItem != null)
            {
                // This first lookup treats negative entries as described below. It also decides
                // whether the result is a letter.
                int rc = ProcessUCdecimal(matchingItem.val, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag, false);


                if (rc == -1 || (rc < 0 && !permitNegativeGlyphs))
                {
                    return -1;
                }
                rc = Math.Abs(rc);

                // Letters typed without Alt are looked up a second time so Caps Lock can invert
                // Shift. For example, a base-column letter with Caps Lock on and Shift up is
                // reread from the Shift column. Convert.ToChar throws for values above 65535.
                if (Char.IsLetter(Convert.ToChar(rc)) && !AltKeyHasFlag)
                {
                    if (Keyboard.IsKeyToggled(Key.CapsLock))
                    {
                        if (ShiftKeyHasFlag)
                        {
                            ShiftKeyHasFlag = false;
                        }
                        else
                        {
                            ShiftKeyHasFlag = true;
                        }


                    }
                    else
                    {
                        // With Caps Lock off the Shift flag keeps its value, so the second lookup
                        // reads the same column again.
                        if (ShiftKeyHasFlag)
                        {
                            ShiftKeyHasFlag = true;
                        }
                        else
                        {
                            ShiftKeyHasFlag = false;
                        }

                    }
                    rc = ProcessUCdecimal(matchingItem.val, AltKeyHasFlag, ShiftKeyHasFlag, CtrlKeyHasFlag, false);
                    if (rc == -1 || (rc < 0 && !permitNegativeGlyphs))
                    {
                        return -1;
                    }
                    else
                    {
                        rc = Math.Abs(rc);
                    }
                }
                return rc;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Modifiers are tested in this order so that Alt+Shift is checked before Alt alone. Any
        /// combination that includes Ctrl falls through to the Base column. The enum values 0–3 are
        /// used directly as indexes into the array.
        /// </summary>
        static int ProcessUCdecimal(Int32[] UCdecimal, bool AltKeyHasFlag, bool ShiftKeyHasFlag, bool CtrlKeyHasFlag, bool permitNegativeGlyphs = false)
        {
            int rc = -1;
            if (AltKeyHasFlag && ShiftKeyHasFlag && !CtrlKeyHasFlag)
            {
                rc = UCdecimal[(int)KbdDefn.KeySelections.AltShift];
            }
            else if (AltKeyHasFlag && !CtrlKeyHasFlag)
            {
                rc = UCdecimal[(int)KbdDefn.KeySelections.Alt];
            }
            else if (ShiftKeyHasFlag && !CtrlKeyHasFlag)
            {
                rc = UCdecimal[(int)KbdDefn.KeySelections.Shift];
            }
            else
            {
                rc = UCdecimal[(int)KbdDefn.KeySelections.Base];
            }

            if (permitNegativeGlyphs)
            {
                rc = Math.Abs(rc);
            }
            return rc;
        }

        public static string GetStringFromAPLKbdRC(int row, int col, KeySelections keySelection)
        {
            // Returns an empty string when no key sits at the position or the key has no glyph in
            // the chosen column.
            string rc = "";
            bool altKey = false;
            bool shiftKey = false;
            // Ctrl is never set here, so only the four plain and Alt/Shift columns are reachable.
            // Negative glyphs are accepted and shown as their absolute value.
            bool ctrlKey = false;
            if (keySelection == KeySelections.Alt || keySelection == KeySelections.AltShift)
            {
                altKey = true;
            }
            if (keySelection == KeySelections.Shift || keySelection == KeySelections.AltShift)
            {
                shiftKey = true;
            }

            Key key = GetWPFKeyFromDictKbdRcToKey(row, col);
            if (key != Key.None)
            {
                int unicharNum = KeyToDecimalUnicode(key, altKey, shiftKey, ctrlKey, true);
                if (unicharNum != -1)
                {

                    rc = Convert.ToChar(unicharNum).ToString();
                }
            }
            return rc;
        }

        public static string[] GetStringsFromAPLKbdRC(int row, int col)
        {
            // Each slot index follows the KeySelections ordinal, so rc[1] is the Shift glyph.
            string[] rc = new string[4];

            rc[(int)KeySelections.Base] = GetStringFromAPLKbdRC(row, col, KeySelections.Base);
            rc[(int)KeySelections.Shift] = GetStringFromAPLKbdRC(row, col, KeySelections.Shift);
            rc[(int)KeySelections.Alt] = GetStringFromAPLKbdRC(row, col, KeySelections.Alt);
            rc[(int)KeySelections.AltShift] = GetStringFromAPLKbdRC(row, col, KeySelections.AltShift);

            return rc;
        }

        /// <summary>
        /// Base through AltShift are 0–3 and double as indexes into KeysListElt.val and into the
        /// array from GetStringsFromAPLKbdRC. All and INVALID lie outside that range.
        /// </summary>
        public enum KeySelections
        {
	        Base,
	        Shift,
	        Alt,
	        AltShift,
	        All = 99,
	        INVALID = -1
        }

        public enum KeyboardDefinitions
        {
            EN_US,
            FR_FR,
            EN_UK,
            DE_DE
        }

        /// <summary>
        /// This function is used to determine if all glyphs are null or empty and helps prevent items which are empty being added to the dropdowns.
        /// </summary>        
        /// <param name="glyphStrings">The glyph strings to check for nulls and empty strings.</param>
        /// <returns>The true/false status of the returned value.</returns>
        public static bool AllGlyphStringsNullOrEmpty(string[] glyphStrings)
        {
            // An empty array yields true because Any finds nothing, and null elements count as
            // empty.
            return !glyphStrings.Any(elt => !string.IsNullOrEmpty(elt));

        }


    }
}
