using System;

namespace BrideTo.Data {
    /// <summary>
    /// The declared order fixes each member's byte value, so inserting or reordering members
    /// changes the stored numbers.
    /// </summary>
    public enum DT : byte {
        Zc = 0,
        Char,
        Ucs,
        String,
        Bool,
        Int,
        Double,
        Aval,
        Other,
        Error,
        /// <summary>
        /// Members after _count fall outside the count it marks; new members placed before it shift
        /// every later value.
        /// </summary>
        _count,
        Het,
        Ptr,
        None,
        // Other names the parts use for the same types (aliases; they add no stored value).
        ZC = Zc, ZCHAR = Zc, APLZC = Zc, DT_ZC = Zc, Zacon = Zc, Bit = Zc, I1 = Zc, ZC3 = Zc, C2 = Zc, CHAR0 = Zc, CHARMAT = Zc, CHAR8 = Zc, Zchars = Zc, ZChar = Zc,
        CHAR = Char, DT_CHAR = Char, APLCHAR = Char, Chr = Char, ZcCell = Char, CH = Char, C1 = Char, CHAR2 = Char, CHAR16 = Char, Chars = Char,
        UCS = Ucs, UNICODE = Ucs, UCHAR = Ucs, UC = Ucs, UC2 = Ucs, C4 = Ucs, CHAR4 = Ucs, CHAR32 = Ucs, APLUNICODE = Ucs, ZcCellUcs = Ucs, Chars4 = Ucs,
        STRING = String, APLSTRING = String, Str = String, STR = String, JOT = String, LZC = String, C2X = String, APA = String, CHAR1 = String,
        BOOL = Bool, BOOLEAN = Bool, Boolean = Bool, APLBOOL = Bool, Boo = Bool, BL = Bool, LN = Bool, B1 = Bool, BIT = Bool, BOOL1 = Bool,
        INT = Int, INTEGER = Int, Integer = Int, DT_INT = Int, APLINT = Int, APLINT32 = Int, Int8 = Int, IN = Int, I4 = Int, INT1 = Int, INT2 = Int, INT4 = Int, INT32 = Int, Int32 = Int, INT64 = Int,
        DOUBLE = Double, FLOAT = Double, Float = Double, APLDOUBLE = Double, APLFLOAT = Double, FLT = Double, Flt = Double, DBL = Double, FL = Double, F8 = Double, Float8 = Double, FLOAT8 = Double, FLOAT64 = Double, FLT1 = Double,
        AVAL = Aval, NESTED = Aval, Nested = Aval, DT_NESTED = Aval, APLNESTED = Aval, APLNEST = Aval, NEST = Aval, NST = Aval, BOX = Aval, APLBOX = Aval, BX = Aval, Avx = Aval, Mixed = Aval, MIXED = Aval, Nested1 = Aval, APLARRAY = Aval,
        UNK = None, Unk = None, UNKNOWN = None, Undefined = None, INVALID = None,
    }

    [Flags]
    public enum AvalFlags : Byte {
        None = 0x00,
        IsShared   = 0x01,
        IsTyped    = 0x02,
        NeedCat    = 0x10,
        NeedDemote = 0x20,
        HasSimple  = 0x40,
        HasNested  = 0x80,
        /// <summary>
        /// CatFlags combines the four bits 0x10, 0x20, 0x40 and 0x80, so it equals 0xF0 and can
        /// clear or test all of them in one mask.
        /// </summary>
        CatFlags = (NeedCat | NeedDemote | HasNested | HasSimple),
    }
}
