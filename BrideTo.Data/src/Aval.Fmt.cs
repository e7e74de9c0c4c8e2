/*
 * Declares the plain value structs a formatter passes around, covering column layout, flags,
 * index-count ranges, per-column statistics and string slices, plus a delegate that receives
 * output lines. All are structs, so a default instance has zero numbers, false flags and '\0' in
 * type.
 */
using System.Collections.Generic;
using System.Numerics;

namespace BrideTo.Data {
    public delegate void FormatOutputProc(List<string> output);

    internal struct FmtCs {
        /// <summary>
        /// With width at int.MaxValue, unchecked arithmetic such as width + 1 wraps to a negative
        /// number.
        /// </summary>
        internal const int TAB_TO_END = int.MaxValue;
        internal int width;
        internal int dpt;
        internal int sdigits;
        internal char type;
    }

    internal struct FmtFlags {
        internal bool blank;
        internal bool comma;
        internal bool ljust;
        internal bool zfill;
    }

    internal struct FmtSent {
        internal int index;
        internal int count;
    }

    internal struct FmtStats {
        internal int emin;
        internal int emax;
        internal bool neg;
        internal bool emaxneg;
        internal int efmtsize;
        internal bool allchar;
        internal int s;
        internal int srdpt;
        internal int chw;
    }

    internal struct FmtStr {
        internal int ind;
        internal int len;
    }

    /// <summary>
    /// Holds eight ind/len pairs, each zero until set.
    /// </summary>
    internal struct FmtStrings {
        internal FmtStr mstr;
        internal FmtStr nstr;
        internal FmtStr ostr;
        internal FmtStr pstr;
        internal FmtStr qstr;
        internal FmtStr rstr;
        internal FmtStr gstr;
        internal FmtStr tstr;
    }
}
