using System;
using AlbeTix.XMLTools;
using System.Windows.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace AlbeTix.AplKeyboardTools
{
    /// <summary>
    /// One physical key together with its glyphs and on-screen position.
    /// </summary>
    public class KeysListElt : INotifyPropertyChanged
    {
        /// <summary>
        /// Parameterless constructor, so that instances can be created without arguments and then
        /// filled through the property setters.
        /// </summary>
        public KeysListElt() { }

        public KeysListElt(Key __key, Int32[] __val)
        {
            key = __key;
            val = __val;
        }

        private Key _key;

        /// <summary>
        /// Represents the WPF key code.
        /// </summary>
        public Key key
        {
            get { return _key; }
            set
            {
                _key = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Must hold at least six elements, because KbdDefn reads indices 0 to 5. Glyph slots use
        /// -1 for no glyph. Other negative values are glyphs that are shown only when negatives are
        /// permitted.
        /// </summary>
        private Int32[] _val;

        /*
     This next layer is a 6-element array
[0] = base unicode number (no modifier keys)
[1] = shift unicode number
[2] = alt unicode number
[3] = shift-alt unicode number
[4] = row number from bottom of keyboard
[5] = column number from left of row
*/

        /// <summary>
        /// An array of integers representing the unicode values of the gryph keys.
        /// </summary>
        /// <example>
        /// [
        ///  0: base unicode number (no modifier keys),
        ///  1: shift unicode number,
        ///  2: alt unicode number,
        ///  3: shift-alt unicode number,
        ///  4: row number from bottom of keyboard,
        ///  5: column number from left of row
        /// ]
        /// </example>
        public Int32[] val
        {
            get { return _val; }
            set
            {
                // Notification fires only when the array is replaced. Changing its elements in
                // place raises nothing.
                _val = value;
                OnPropertyChanged();
            }
        }



        public static string SerializeToXML(KeysListElt asco)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML(asco);
        }

        public static KeysListElt DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<KeysListElt>(s)!;
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }



    }
}
