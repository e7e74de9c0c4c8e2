/*
 * Declares a fixup interface over Ser and data, numbered format versions, and type tags with Null
 * at zero and the rest negative.
 */
using System;
using System.Runtime.Serialization.Formatters;
using System.IO.Compression;
using System.Numerics;

namespace BrideTo.Data {
    internal interface ISerFixup {
        void Fixup ( Ser ser, object data );
    }

    enum SerVersion : uint {
        Version0 = 0,
        Version1 = 1,
        Version2 = 2,
        Version3 = 3,
        Version4 = 4,
        Version5 = 5,
        Version6 = 6,
        Version7 = 7,
        Version8 = 8,
        Version9 = 9,
        Version10 = 10,
        /// <summary>
        /// The numbers jump from 10 to 100 and from 110 to 200, so versions cannot be assumed to be
        /// consecutive.
        /// </summary>
        Version100 = 100,
        Version101 = 101,
        Version102 = 102,
        Version103 = 103,
        Version104 = 104,
        Version105 = 105,
        Version106 = 106,
        Version107 = 107,
        Version108 = 108,
        Version109 = 109,
        Version110 = 110,
        Version200 = 200,
        Version201 = 201,
        Version202 = 202,
        /// <summary>
        /// NextVersion is 203, one above CurrVersion, which equals Version202.
        /// </summary>
        NextVersion = 203,
        CurrVersion = 202,
        S_Ver8 = Version8, S_Ver105 = Version105,
    }

    /// <summary>
    /// Null is 0 and the named tags run down from -1 to -9, so no positive value has a name here.
    /// </summary>
    enum SerType {
        Null = 0,
        Ref = -1,
        Byte = -2,
        Boolean = -3,
        Int32 = -4,
        Int64 = -5,
        Double = -6,
        Char = -7,
        String = -8,
        UInt32 = -9,
    }

}
