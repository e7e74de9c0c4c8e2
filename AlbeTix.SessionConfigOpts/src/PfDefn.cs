/*
 * Describes one function-key definition. pfKeyNum packs a virtual-key code into its lowest five
 * decimal digits and modifier flags above them, and the read-only properties unpack these for WPF.
 */
using AlbeTix.Common;
using AlbeTix.Common.Session;

using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace AlbeTix.SessionConfigOpts
{
    [RegisterAs(Lifespan.Singleton)]
    public class PfDefn : IPfDefn
    {

        public int pfKeyNum { get; set; }

        public Key pfKey
        {
            get
            {
                return KeyInterop.KeyFromVirtualKey(pfKeyNum % 100000);
            }
        }

        /// <summary>
        /// The part above the lowest five decimal digits is read as three binary digits: Alt,
        /// Control, Shift from the left. Example: 300112 gives virtual key 112 and quotient 3, i.e.
        /// "011", so Shift and Control are on and Alt is off.
        /// </summary>
        public bool pfShift
        {
            get
            {
                return (Convert.ToString((pfKeyNum - pfKeyNum % 100000) / 100000, 2).PadLeft(3, '0').Substring(2) == "1");
            }

        }

        public bool pfControl
        {
            get
            {
                return (Convert.ToString((pfKeyNum - pfKeyNum % 100000) / 100000, 2).PadLeft(3, '0').Substring(1, 1) == "1");
            }

        }

        public bool pfAlt
        {
            get
            {
                return (Convert.ToString((pfKeyNum - pfKeyNum % 100000) / 100000, 2).PadLeft(3, '0').Substring(0, 1) == "1");
            }

        }

        public string pfAction { get; set; } = "";

        public PfKeyActionOption pfKeyActionOption { get; set; } = PfKeyActionOption.Edit;

    }


}
