/*
 * Declares DT, the byte-sized type code for array data, and AvalFlags, a bit set of array state.
 * DT keeps fourteen distinct values from Zc at 0 to None at 13, and every later name is an alias
 * for one of them. So a switch over DT can hold only one label per distinct value, and
 * Enum.ToString on a shared value may return any of its names.
 */
using System;

namespace BrideTo.Data {
    /// <summary>
    /// The byte base keeps each code in one byte, and the distinct values reach only 13.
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
        /// _count is 10, the number of members declared before it; Het, Ptr and None follow it, so
        /// a table sized by _count has no slot for them.
        /// </summary>
        _count,
        Het,
        Ptr,
        None,
        // Other names the parts use for the same types (aliases; they add no stored value).
        ZC = Zc, ZCHAR = Zc, APLZC = Zc, DT_ZC = Zc, Zacon = Zc, Bit = Zc, I1 = Zc, ZC3 = Zc, C2 = Zc, CHAR0 = Zc, CHARMAT = Zc, CHAR8 = Zc, Zchars = Zc,
        CHAR = Char, DT_CHAR = Char, APLCHAR = Char, Chr = Char, ZcCell = Char, CH = Char, C1 = Char, CHAR2 = Char, CHAR16 = Char, Chars = Char,
        UCS = Ucs, UNICODE = Ucs, UCHAR = Ucs, UC = Ucs, UC2 = Ucs, C4 = Ucs, CHAR4 = Ucs, CHAR32 = Ucs, APLUNICODE = Ucs, ZcCellUcs = Ucs, Chars4 = Ucs,
        STRING = String, APLSTRING = String, Str = String, STR = String, JOT = String, LZC = String, C2X = String, APA = String, CHAR1 = String,
        BOOL = Bool, BOOLEAN = Bool, Boolean = Bool, APLBOOL = Bool, Boo = Bool, BL = Bool, LN = Bool, B1 = Bool, BIT = Bool, BOOL1 = Bool,
        INT = Int, INTEGER = Int, Integer = Int, DT_INT = Int, APLINT = Int, APLINT32 = Int, Int8 = Int, IN = Int, I4 = Int, INT1 = Int, INT2 = Int, INT32 = Int, Int32 = Int, INT64 = Int,
        DOUBLE = Double, FLOAT = Double, Float = Double, APLDOUBLE = Double, FLT = Double, Flt = Double, DBL = Double, FL = Double, F8 = Double, Float8 = Double, FLOAT8 = Double, FLOAT64 = Double, FLT1 = Double, INT4 = Double,
        AVAL = Aval, NESTED = Aval, Nested = Aval, DT_NESTED = Aval, APLNESTED = Aval, APLNEST = Aval, NEST = Aval, NST = Aval, BOX = Aval, APLBOX = Aval, BX = Aval, Avx = Aval, Mixed = Aval, MIXED = Aval, Nested1 = Aval, APLARRAY = Aval,
        UNK = None, Unk = None, UNKNOWN = None, Undefined = None, INVALID = None,
        /// <summary>
        /// Each alias only copies an existing value, so adding one never changes _count or any code
        /// already stored.
        /// </summary>
        At = Aval, CHR = Char, SBOX = String, VARCHAR = Zc, GLYPH = Ucs, INTCHAR = Zc, NOCHAR = Char, C8 = Zc, C16 = Ucs, I16 = Bool, I32 = Int, F64 = Double,
        CHARZ = Zc, LogChar = Zc, ZC8 = Zc, BYTE1 = Zc, ZILDE = Zc, JCHAR = Zc, Text = Zc, APLFLOAT = Zc, A = Zc, SYM = Zc, REF = Zc, CHAR3 = Zc, ChrCon = Zc, cht8 = Zc, Zchar = Zc, NCHAR = Zc, NChar = Zc, INT4_CHAR = Zc,
        AC = Char, B = Char, Aplchar = Char, cht = Char,
        PROT = Ucs, UTF8 = Ucs, INT8 = Ucs, UCS4 = Ucs, WChar = Ucs, ChrVar = Ucs, cht32 = Ucs, Unicode = Ucs, APLWCHAR = Ucs, Text1 = Ucs, UInt32 = Ucs, NULL = Ucs, Num = Ucs, CPX = Ucs, ZChar = Ucs, ZOM = Ucs,
        SC = String, MIX = String, CLASS = String, NSTR = String, CL1 = String, ZT = String, CHARVEC = String, TEXT = String, SymChar = String, Ref = String, _Str = String, APLNULL = String, CELL = String, Text2 = String,
        NUM = Bool, Cpx = Bool, OBSOLETE_Bool = Bool, BINARY = Bool, NINT = Int, SINT = Int, INT4_INT = Int, integer = Int, AIV = Double, DOUB = Double, CSI = Double, APLFLT = Double, floatn = Double,
        NOSH = Aval, IAV = Aval, ARRAY = Aval, APLNESTEDBOX = Aval, APLNULLSTRING = Aval, LIST = Aval, Map = Aval, NestedC = Aval, APL = Aval, VAR = Aval, LEFTARROW = Aval, JARRAY = Aval, APLAV = Aval, ARB = Aval, Enclosed = Aval, Nest = Aval,
        DT_BOOL = Zc, DT_BYTE = Ucs, DT_SBOOL = Bool, DT_FLOAT = Double, Dbl = Double,
        OBJECT = Other, Any = Other, IDX = Other, Rational = Other, EMPTY = Bool, COMPLEX = None, INT16 = None,
        SIMPLE_NUM_ARR = Zc, MIXED_NUM_ARR = Ucs, SIMPLE_CHAR_ARR = String, BOOL_ARR = Bool, INT_ARR = Int, DOUBLE_ARR = Double, BOX_ARR = Aval,
    }

    /// <summary>
    /// Each member is a single bit, so several combine with | and are tested with &amp;.
    /// </summary>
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
        /// CatFlags is 0x10|0x20|0x40|0x80 = 0xF0, the top four bits, so masking with ~CatFlags
        /// keeps only IsShared and IsTyped; the bits 0x04 and 0x08 are unused.
        /// </summary>
        CatFlags = (NeedCat | NeedDemote | HasNested | HasSimple),
    }
}
