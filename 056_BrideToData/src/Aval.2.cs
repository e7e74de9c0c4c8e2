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
