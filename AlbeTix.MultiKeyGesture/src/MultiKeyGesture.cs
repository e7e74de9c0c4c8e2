using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace AlbeTix.MultiKeyGesture
{
    /// <summary>
    /// A chord gesture such as Ctrl+M followed by L: each key of the sequence must be pressed with
    /// the modifiers, one after the other, each within a second of the one before.
    /// </summary>
    public class MultiKeyGesture : KeyGesture
    {
        private static readonly TimeSpan MaxKeyGap = TimeSpan.FromSeconds(1);
        private readonly Key[] _keys;
        private int _nextKey;
        private DateTime _lastKeyPress;

        public MultiKeyGesture(IEnumerable<Key> keys, ModifierKeys modifiers, string displayString)
            : base(Key.None, modifiers, displayString)
        {
            _keys = keys.ToArray();
        }

        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            if (inputEventArgs is not KeyEventArgs args || args.IsRepeat)
                return false;
            Key key = args.Key == Key.System ? args.SystemKey : args.Key;
            if (key is Key.LeftCtrl or Key.RightCtrl or Key.LeftAlt or Key.RightAlt or Key.LeftShift or Key.RightShift)
                return false;
            if (_nextKey > 0 && DateTime.Now - _lastKeyPress > MaxKeyGap)
                _nextKey = 0;
            if (Keyboard.Modifiers != Modifiers || key != _keys[_nextKey])
            {
                _nextKey = 0;
                return false;
            }
            _lastKeyPress = DateTime.Now;
            if (++_nextKey < _keys.Length)
            {
                args.Handled = true;
                return false;
            }
            _nextKey = 0;
            return true;
        }
    }
}
