/*
 * Converts between APL values holding UTF-16 or UTF-32 text and arrays of 32-bit code points. A
 * UCS_Utf descriptor, picked by type parameter, supplies the unit type, unit size, byte order and
 * replacement code. Decoding runs Set, then CountUcs4 to size the output, then CopyToUcs4.
 * CountUcs4 may find a byte order mark and set skipbom, or hand a byte-swapped converter back
 * through its ref argument, which the caller must then use. Encoding runs CountType for the byte
 * length, then CopyFromUcs4 into a store already large enough. UTF-32 descriptors and an
 * encoding-name holder are defined alongside.
 */
using System.Buffers.Binary;
using System.Runtime.CompilerServices;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// internal UCS converter implementation, tailored to a specific Universal Character Set
    /// </summary>
		/// <typeparam name="UcsType">The specific UCS the converter is tailored to</typeparam>
    internal class UcsConverter_Utf16<UcsType> : UcsConverter where UcsType : UCS_Utf, new()
    {
        #region Internal variables
        /// <summary>
        /// The Aplvalue to be processed
        /// </summary>
        protected Aval store;
        /// <summary>
        /// An instance of the selected UCS
        /// </summary>
        protected UCS_Utf uu;
        /// <summary>
        /// If true the BOM is present in the store.
        /// </summary>
        protected bool skipbom;
        #endregion Internal variables

        #region internal constructor

        internal UcsConverter_Utf16()
        {
            // The descriptor is created once per converter; skipbom stays false until CountUcs4
            // finds a mark.
            uu = new UcsType();
            skipbom = false;
        }
        #endregion internal constructor

        #region UcsConverter implementation

        #region The 'core' of the UCS converter

        /// <summary>
        /// Sets and validates an argument
        /// </summary>
        /// <param name="av">The Aplvalue to use in subsequent operations</param>
        /// <returns>true if av can be accepted</returns>
        /// <exception cref="BrideTo.Data.LengthError"></exception>
        public bool Set(Aval av)
        {
            // A value of another type is passed to av.Coerce with the descriptor's type before
            // being kept.
            DT typ = uu.AvalCode();

            if (av.Type != typ)
            {
                av.Coerce(new DTX(typ, 0));
            }

            // For a byte store with multi-byte units, the byte count must be a whole number of
            // units; for example, 5 bytes against a unit size of 2 raises LengthError.
            if (typ == DT.Zc
                    && uu.ValTypeSize() != 1)
            {
                if ((av.Nelm % uu.ValTypeSize()) != 0)
                {
                    throw new BrideTo.Data.LengthError("");
                }
            }

            // The value is only kept here; it is first read by the count and copy calls that
            // follow.
            store = av;
            return true;
        }

        /// <summary>
        /// Counts the Ucs4 characters present in the Aplvalue
        /// </summary>
        /// <param name="ppThis">This pointer, may need to be recalculated if BOM is present</param>
        /// <returns>The number of Ucs4 characters</returns>
        /// <exception cref="BrideTo.Data.NonceError"></exception>

        public int CountUcs4(ref UcsConverter ppThis)
        {
            // Only an order-neutral descriptor looks for a mark. The first two bytes are read in
            // machine order and swapped. Fewer than two bytes leave both at 0, so no mark is
            // found, and a non-byte store is rejected.
            if (uu.Endian() == EndianType.EndianUnspecified)
            {
                UInt32 v1 = 0, v2 = 0;
                if (store.Type == DT.Zc && store.Nelm >= 2)
                {
                    v1 = BitConverter.ToUInt16(store.ZcValues, 0);
                    v2 = (ushort)new SwappedShort(store.ZcValues, 0);
                }
                else if (store.Type != DT.Zc)
                    throw new NonceError("");
                // A mark in machine order is only skipped. A swapped mark means the data use the
                // other order, so counting is redone by a big-endian converter on the same store,
                // which then replaces the caller's converter through ppThis.
                if (v1 == UcsTranslateTables.BYTE_ORDER_MARK)
                {
                    skipbom = true;
                }
                else if (v2 == UcsTranslateTables.BYTE_ORDER_MARK)
                {
                    UcsConverter_Utf16<UCS_Utf16BE> u = new UcsConverter_Utf16<UCS_Utf16BE>();
                    u.store = store;
                    u.skipbom = true;
                    ppThis = u;
                    return u.CountUcs4(ref ppThis);
                }
            }
            // i is a byte or character offset. Each pass counts one code point, taking one 2-byte
            // unit, or two when a high half D800–DBFF is directly followed by a low half
            // DC00–DFFF. Each unpaired half counts as one, just as CopyToUcs4 writes one
            // replacement per unit, so the count equals the number of slots CopyToUcs4 fills.
            int i = skipbom ? 2 : 0;
            int n = 0;
            while (i < store.Nelm)
            {
                n++;
                // Byte-swapped units are read through SwappedShort; the UInt16 branch below reads
                // machine-order units through BitConverter.
                if (uu.ValueType() == typeof(SwappedShort))
                {
                    SwappedShort v;
                    if (store.Type == DT.Zc)
                    {
                        v = new SwappedShort(store.ZcValues, i);
                    }
                    else if (store.Type == DT.Char)
                    {
                        v = new SwappedShort(store.CharValues, i);
                    }
                    else
                        throw new NonceError("");
                    i += 2;

                    // Each unit is widened to 32 bits before the surrogate range tests.
                    UInt32 vv = (ushort)v;
                    // Surrogate?
                    if (vv >= 0xd800 && vv < 0xe000)
                    {
                        if (vv < 0xdc00)
                        {
                            if (i < store.Nelm)
                            {
                                SwappedShort x;
                                if (store.Type == DT.Zc)
                                {
                                    x = new SwappedShort(store.ZcValues, i);
                                }
                                else if (store.Type == DT.Char)
                                {
                                    x = new SwappedShort(store.CharValues, i);
                                }
                                else
                                    throw new NonceError("");
                                UInt32 vx = (ushort)x;
                                if (vx >= 0xdc00 && vx < 0xe000)
                                    i += 2;
                            }
                        }
                    }
                }
                else if (uu.ValueType() == typeof(UInt16))
                {
                    UInt32 v;
                    if (store.Type == DT.Zc)
                    {
                        v = BitConverter.ToUInt16(store.ZcValues, i);
                    }
                    else if (store.Type == DT.Char)
                    {
                        // Characters are turned into bytes one at a time with Chars.ToZc and then
                        // paired into one unit.
                        byte[] b = { Chars.ToZc(store.CharValues[i]), Chars.ToZc(store.CharValues[i + 1]) };
                        v = BitConverter.ToUInt16(b, 0);
                    }
                    else
                        throw new NonceError("");
                    i += 2;

                    // Surrogate?
                    if (v >= 0xd800 && v < 0xe000)
                    {
                        if (v < 0xdc00)
                        {
                            if (i < store.Nelm)
                            {
                                UInt16 x = 0;
                                if (store.Type == DT.Zc)
                                {
                                    x = BitConverter.ToUInt16(store.ZcValues, i);
                                }
                                else if (store.Type == DT.Char)
                                {
                                    byte[] b = { Chars.ToZc(store.CharValues[i]), Chars.ToZc(store.CharValues[i + 1]) };
                                    x = BitConverter.ToUInt16(b, 0);
                                }
                                else
                                    throw new NonceError("");
                                if (x >= 0xdc00 && x < 0xe000)
                                    i += 2;
                            }
                        }
                    }
                }
                else
                    throw new NonceError("");
            }

            return n;
        }

        /// <summary>
        /// Translates the Aplvalue to Ucs4
        /// </summary>
        /// <param name="pUcs">The Ucs4 translation output</param>
        /// <returns>The number of untranslateable values</returns>
        /// <exception cref="BrideTo.Data.NonceError"></exception>
        public int CopyToUcs4(UInt32[] pUcs)
        {
            // skipbom is set only by CountUcs4, so that call must come first. pUcs needs at least
            // as many slots as CountUcs4 returned.
            int iUnt = 0;
            int i = skipbom ? 2 : 0;
            int pi = 0;

            if (uu.ValueType() == typeof(SwappedShort))
            {
                while (i < store.Nelm)
                {
                    SwappedShort v;
                    if (store.Type == DT.Zc)
                    {
                        v = new SwappedShort(store.ZcValues, i);
                    }
                    else if (store.Type == DT.Char)
                    {
                        v = new SwappedShort(store.CharValues, i);
                    }
                    else
                        throw new NonceError("");
                    UInt32 vv = (ushort)v;
                    i += 2;
                    // Within the surrogate range, three cases each become one Untranslateable
                    // value and add to the returned count: a lone low half, a high half at the end
                    // of the data, and a high half not followed by a low half. In the last case
                    // the next unit is read again on the following pass.
                    if (vv >= 0xd800 && vv < 0xe000)
                    {
                        if (vv >= 0xdc00)
                        {
                            pUcs[pi++] = UcsTranslateTables.Untranslateable;
                            iUnt++;
                        }
                        else  // is high half
                        {
                            if (i >= store.Nelm)
                            {
                                pUcs[pi++] = UcsTranslateTables.Untranslateable;
                                iUnt++;
                            }
                            else
                            {
                                SwappedShort vx;
                                if (store.Type == DT.Zc)
                                {
                                    vx = new SwappedShort(store.ZcValues, i);
                                }
                                else if (store.Type == DT.Char)
                                {
                                    vx = new SwappedShort(store.CharValues, i);
                                }
                                else
                                    throw new NonceError("");
                                UInt32 vx32 = (ushort)vx;
                                if (vx32 < 0xdc00 || vx32 >= 0xe000) // low half missing
                                {
                                    pUcs[pi++] = UcsTranslateTables.Untranslateable;
                                    iUnt++;
                                }
                                else
                                {
                                    // Joins the pair; adding 64 before the 10-bit shift equals
                                    // adding 0x10000 after it. Example: D83D DE00 gives
                                    // (0x3D+64)<<10 = 0x1F400, plus 0x200, which is 0x1F600.
                                    pUcs[pi++] = (((vv & 0x3ff) + 64) << 10) + (vx32 & 0x3ff);
                                    i += 2;
                                }
                            }
                        }
                    }
                    else
                        pUcs[pi++] = vv;
                }
            }
            else if (uu.ValueType() == typeof(UInt16))
            {
                // Same decoding as the swapped branch, with units read in machine order.
                while (i < store.Nelm)
                {
                    UInt32 v;
                    if (store.Type == DT.Zc)
                    {
                        v = BitConverter.ToUInt16(store.ZcValues, i);
                    }
                    else if (store.Type == DT.Char)
                    {
                        byte[] b = { Chars.ToZc(store.CharValues[i]), Chars.ToZc(store.CharValues[i + 1]) };
                        v = BitConverter.ToUInt16(b, 0);
                    }
                    else
                        throw new NonceError("");
                    i += 2;
                    if (v >= 0xd800 && v < 0xe000)
                    {
                        if (v >= 0xdc00)
                        {
                            pUcs[pi++] = UcsTranslateTables.Untranslateable;
                            iUnt++;
                        }
                        else  // is high half
                        {
                            if (i >= store.Nelm)
                            {
                                pUcs[pi++] = UcsTranslateTables.Untranslateable;
                                iUnt++;
                            }
                            else
                            {
                                UInt32 vx;
                                if (store.Type == DT.Zc)
                                {
                                    vx = BitConverter.ToUInt16(store.ZcValues, i);
                                }
                                else if (store.Type == DT.Char)
                                {
                                    byte[] b = { Chars.ToZc(store.CharValues[i]), Chars.ToZc(store.CharValues[i + 1]) };
                                    vx = BitConverter.ToUInt16(b, 0);
                                }
                                else
                                    throw new NonceError("");
                                if (vx < 0xdc00 || vx >= 0xe000) // low half missing
                                {
                                    pUcs[pi++] = UcsTranslateTables.Untranslateable;
                                    iUnt++;
                                }
                                else
                                {
                                    // Same pair arithmetic as the swapped branch.
                                    pUcs[pi++] = (((v & 0x3ff) + 64) << 10) + (vx & 0x3ff);
                                    i += 2;
                                }
                            }
                        }
                    }
                    else
                        pUcs[pi++] = v;
                }
            }
            else
                throw new NonceError("");
            return iUnt;
        }

        /// <summary>
        /// Calculates the ByteCount of an array of Ucs4 values
        /// </summary>
        /// <param name="pUcs">The array of Ucs4 values</param>
        /// <returns>The byte length of the Ucs4 array</returns>
        public int CountType(UInt32[] pUcs)
        {
            // Starts at one unit for the mark that CopyToZc writes when the order is unspecified.
            int i = uu.Endian() == EndianType.EndianUnspecified ? 1 : 0;
            for (int j = 0; j < pUcs.Length; j++)
            {
                UInt32 U = pUcs[j];
                // Code points below 0x10000 take one unit, those up to 0x10FFFF take two as a
                // surrogate pair, and larger ones take one replacement unit, matching CopyToZc.
                // Example: [0x41, 0x1F600] with a mark is 4 units, or 8 bytes at a unit size of 2.
                if (U < 0x10000)
                {
                    i += 1;
                }
                else if (U < 0x110000)
                {
                    i += 2;
                }
                else
                {
                    i += 1;
                }
            }
            return i * uu.ValTypeSize();
        }

        /// <summary>
        /// Copies an array of Ucs4 values into current Aplvalue
        /// </summary>
        /// <param name="pUcs">the Ucs4 array to be copied</param>
        /// <returns>Number of untranslateable Ucs4 values</returns>
        /// <exception cref="BrideTo.Data.NonceError"></exception>
        public int CopyFromUcs4(UInt32[] pUcs)
        {
            int iUnt = 0;

            // Only byte stores can be written. The store must already hold at least CountType
            // bytes, because CopyToZc writes from offset 0 with Array.Copy, which throws when the
            // destination is too short.
            if (store.Type == DT.Zc)
            {
                iUnt = CopyToZc(pUcs);
            }
            else
                throw new NonceError("");
            return iUnt;
        }

        public UInt32 GetUntranslateable()
        {
            return uu.Untranslateable();
        }

        public DT GetAvalcode()
        {
            return uu.AvalCode();
        }
        #endregion

        #region Internal functions
        /// <summary>
        /// k is the byte write position. When the order is unspecified, a mark goes first in
        /// machine order, and CountType counts it.
        /// </summary>
        public int CopyToZc(UInt32[] pUcs)
        {
            int iUnt = 0;
            int k = 0;

            if (uu.Endian() == EndianType.EndianUnspecified)
            {
                Array.Copy(BitConverter.GetBytes((UInt16)UcsTranslateTables.BYTE_ORDER_MARK), 0, store.ZcValues, k, 2);
                k += 2;
            }
            for (int i = 0; i < pUcs.Length; i++)
            {
                UInt32 v = pUcs[i];
                Type t = uu.ValueType();

                // Machine-order units go through BitConverter; any other unit type is written
                // through SwappedShort's byte conversion.
                if (t == typeof(UInt16))
                {
                    if (v < 0x10000)
                    {
                        Array.Copy(BitConverter.GetBytes((ushort)v), 0, store.ZcValues, k, 2);
                        k += 2;
                    }
                    else if (v < 0x110000)
                    {
                        // The high half is bits 10–20 shifted down, minus 64 (that is, minus
                        // 0x10000 before the shift), ORed into D800; the low half keeps the bottom
                        // 10 bits. Example 0x1F600: 0x1F400>>10 = 125, minus 64 = 0x3D, so the
                        // pair is D83D then DE00.
                        Array.Copy(BitConverter.GetBytes((ushort)(0xd800 | (((v & 0x1ffc00) >> 10) - 64))), 0, store.ZcValues, k, 2);
                        k += 2;
                        Array.Copy(BitConverter.GetBytes((ushort)(0xdc00 | (v & 0x3ff))), 0, store.ZcValues, k, 2);
                        k += 2;
                    }
                    else
                    {
                        // Values above 0x10FFFF become one replacement unit and add to the
                        // returned count.
                        Array.Copy(BitConverter.GetBytes((ushort)uu.Untranslateable()), 0, store.ZcValues, k, 2);
                        k += 2;
                        iUnt++;
                    }
                }
                else
                {
                    if (v < 0x10000)
                    {
                        Array.Copy((byte[])(SwappedShort)(ushort)v, 0, store.ZcValues, k, 2);
                        k += 2;
                    }
                    else if (v < 0x110000)
                    {
                        Array.Copy((byte[])(SwappedShort)(ushort)(0xd800 | (((v & 0x1ffc00) >> 10) - 64)), 0, store.ZcValues, k, 2);
                        k += 2;
                        Array.Copy((byte[])(SwappedShort)(ushort)(0xdc00 | (v & 0x3ff)), 0, store.ZcValues, k, 2);
                        k += 2;
                    }
                    else
                    {
                        Array.Copy((byte[])(SwappedShort)(ushort)uu.Untranslateable(), 0, store.ZcValues, k, 2);
                        k += 2;
                        iUnt++;
                    }
                }
            }
            return iUnt;
        }
        #endregion
        #endregion UcsConverter implementation
    }

    #region UCS classes
    /// <summary>
    /// UTF-32 representation of UcsTypes enum
    /// </summary>
    public class UCS_Utf32 : UCS_Utf
    {
        /// <summary>
        /// Order-neutral UTF-32: native 32-bit units of 4 bytes, for which the converter looks for
        /// a mark.
        /// </summary>
        public System.Type? ValueType() => typeof(Int32);
        public DT AvalCode() => DT.Zc;
        public int ValTypeSize() => 4;
        public UInt32 Untranslateable() => UcsTranslateTables.Untranslateable;
        public EndianType Endian() => EndianType.EndianUnspecified;
    }

    /// <summary>
    /// UTF-32LE representation of UcsTypes enum
    /// </summary>
    public class UCS_Utf32LE : UCS_Utf
    {
        /// <summary>
        /// Reports native order, so units are read unchanged and no mark is looked for.
        /// </summary>
        public System.Type? ValueType() => typeof(Int32);
        public DT AvalCode() => DT.Zc;
        public int ValTypeSize() => 4;
        public UInt32 Untranslateable() => UcsTranslateTables.Untranslateable;
        public EndianType Endian() => EndianType.EndianNative;
    }

    /// <summary>
    /// UTF-32BE representation of UcsTypes enum
    /// </summary>
    public class UCS_Utf32BE : UCS_Utf
    {
        /// <summary>
        /// SwappedInt as the unit type is what makes the UTF-32 converter reverse each unit's
        /// bytes.
        /// </summary>
        public System.Type? ValueType() => typeof(SwappedInt);
        public DT AvalCode() => DT.Zc;
        public int ValTypeSize() => 4;
        public UInt32 Untranslateable() => UcsTranslateTables.Untranslateable;
        public EndianType Endian() => EndianType.EndianSwapped;
    }


    /// <summary>
    /// internal UCS converter implementation, tailored to a specific Universal Character Set
    /// </summary>
    /// <typeparam name="UcsType">The specific UCS the converter is tailored to</typeparam>
    internal class UcsConverter_Utf32<UcsType> : UcsConverter where UcsType : UCS_Utf, new()
    {
        #region Internal variables
        /// <summary>
        /// The Aplvalue to be processed
        /// </summary>
        protected Aval store;
        /// <summary>
        /// An instance of the selected UCS
        /// </summary>
        protected UCS_Utf uu;
        /// <summary>
        /// If true the BOM is present in the store.
        /// </summary>
        protected bool skipbom;
        #endregion Internal variables

        #region internal constructor
        
        internal UcsConverter_Utf32()
        {
            uu = new UcsType();
            skipbom = false;
            }

        #endregion internal constructor

        #region UcsConverter implementation

        #region The 'core' of the UCS converter

        /// <summary>
        /// Sets and validates an argument
        /// </summary>
        /// <param name="av">The Aplvalue to use in subsequent operations</param>
        /// <returns>true if av can be accepted</returns>
        /// <exception cref="BrideTo.Data.LengthError"></exception>
        public bool Set(Aval av)
        {
            DT typ = uu.AvalCode();

            if (av.Type != typ)
            {
                av.Coerce(new DTX(typ, 0));
            }

            // Same length rule as the UTF-16 converter; with 4-byte units, a 10-byte store raises
            // LengthError.
            if (typ == DT.Zc && uu.ValTypeSize() != 1 && (av.Nelm % uu.ValTypeSize()) != 0)
            {
                    throw new BrideTo.Data.LengthError("");
                }

            store = av;
            return true;
        }

        /// <summary>
        /// Counts the Ucs4 characters present in the Aplvalue
        /// </summary>
        /// <param name="ppThis">This pointer, may need to be recalculated if BOM is present</param>
        /// <returns>The number of Ucs4 characters</returns>
        /// <exception cref="BrideTo.Data.NonceError"></exception>

        public int CountUcs4(ref UcsConverter ppThis)
        {
            // Only an order-neutral descriptor checks for a mark. For a character store, the first
            // character is checked instead, both as is and 16-bit swapped.
            if (uu.Endian() == EndianType.EndianUnspecified)
            {
                UInt32 v1 = 0, v2 = 0;
                if (store.Type == DT.Zc)
                {
                    // The first four-byte unit is read both in native order and byte-swapped so a
                    // mark in either order can be recognised.
                    v1 = store.Nelm >= 4 ? BitConverter.ToUInt32(store.ZcValues, 0) : 0;
                    v2 = BinaryPrimitives.ReverseEndianness(v1);
                }
                else if (store.Type == DT.Char)
                {
                    v1 = Chars.ToZc(store.CharValues[0]);
                    v2 = (ushort)(SwappedShort)(ushort)Chars.ToZc(store.CharValues[0]);
                }
                else
                    throw new NonceError("");
                // A machine-order mark sets skipbom, and a swapped one hands counting to a
                // big-endian converter returned through ppThis. Example: a 12-byte store opening
                // with a machine-order mark counts 12/4 − 1 = 2.
                if (v1 == UcsTranslateTables.BYTE_ORDER_MARK)
                {
                    skipbom = true;
                }
                else if (v2 == UcsTranslateTables.BYTE_ORDER_MARK)
                {
                    UcsConverter_Utf32<UCS_Utf32BE> u = new UcsConverter_Utf32<UCS_Utf32BE>();
                    u.store = store;
                    u.skipbom = true;
                    ppThis = u;
                    return u.CountUcs4(ref ppThis);
                }
            }

            // One four-byte unit is one code point; the mark, when present, is excluded from the count.
            return (store.Type == DT.Zc ? store.Nelm / 4 : store.Nelm) - (skipbom ? 1 : 0);
        }

        /// <summary>
        /// Translates the Aplvalue to Ucs4
        /// </summary>
        /// <param name="pUcs">The Ucs4 translation output</param>
        /// <returns>The number of untranslateable values</returns>
        /// <exception cref="BrideTo.Data.NonceError"></exception>
        public int CopyToUcs4(UInt32[] pUcs)
        {
            int iUnt = 0;
            // i counts 4-byte units or characters and starts at 1 to pass the mark, so CountUcs4
            // must run first. Values are copied as they are and iUnt is never raised, so the
            // result is 0.
            int i = skipbom ? 1 : 0;
            int pi = 0;
            while (i < (store.Type == DT.Zc ? store.Nelm / 4 : store.Nelm))
            {
                if (store.Type == DT.Zc)
                {
                    UInt32 u4 = BitConverter.ToUInt32(store.ZcValues, 4 * i++);
                    // The unit is read in machine order, then byte-reversed when the descriptor
                    // uses SwappedInt.
                    pUcs[pi++] = uu.ValueType() == typeof(SwappedInt) ? BinaryPrimitives.ReverseEndianness(u4) : u4;
                }
                else if (store.Type == DT.Char)
                {
                    // Each character becomes one code point through Chars.ToZc.
                    pUcs[pi++] = Chars.ToZc(store.CharValues[i++]);
                }
                else
                    throw new NonceError("");
            }
            return iUnt;
        }

        /// <summary>
        /// Calculates the ByteCount of an array of Ucs4 values
        /// </summary>
        /// <param name="pUcs">The array of Ucs4 values</param>
        /// <returns>The byte length of the Ucs4 array</returns>
        public int CountType(UInt32[] pUcs)
        {
            // Gives one unit per code point, plus one for the mark when the order is unspecified,
            // times the unit size. Example: 3 code points, order-neutral, give (3+1)×4 = 16 bytes.
            int i = pUcs.Length;
            i += uu.Endian() == EndianType.EndianUnspecified ? 1 : 0;
            return i * uu.ValTypeSize();
        }

        /// <summary>
        /// Copies an array of Ucs4 values into current Aplvalue
        /// </summary>
        /// <param name="pUcs">the Ucs4 array to be copied</param>
        /// <returns>Number of untranslateable Ucs4 values</returns>
        /// <exception cref="BrideTo.Data.NonceError"></exception>
        public int CopyFromUcs4(UInt32[] pUcs)
        {
            int iUnt = 0;
            int i = 0;
            int k = 0;
            // An integer store takes the mark, if any, and then each code point as one int
            // element. The store must already hold that many elements, and nothing is counted as
            // untranslateable.
            if (store.Type == DT.Int)
            {
                if (uu.Endian() == EndianType.EndianUnspecified)
                {
                    store.IntValues[k++] = (int)UcsTranslateTables.BYTE_ORDER_MARK;
                }
                while (i < pUcs.Length)
                {
                    store.IntValues[k++] = (int)pUcs[i++];
                }
            }
            else if (store.Type == DT.Zc)
            {
                if (uu.Endian() == EndianType.EndianUnspecified)
                {
                    // The mark is written as 4 bytes in machine order, and CountType counts it.
                    Array.Copy(BitConverter.GetBytes(UcsTranslateTables.BYTE_ORDER_MARK), 0, store.ZcValues, k, 4);
                    k+=4;
                }
            for (int j = 0; j < pUcs.Length; j++)
                {
                    UInt32 v = pUcs[j];
                    System.Type t = uu.ValueType();

                    // typeof(int) is the same type as Int32, so the little-endian and
                    // order-neutral descriptors take this branch, while the big-endian one goes
                    // through SwappedInt.
                    if (t == typeof(int))
                    {
                        Array.Copy(BitConverter.GetBytes(v), 0, store.ZcValues, k, 4);
                        k+=4;
                    }
                    else
                    {
                        Array.Copy((byte[])(SwappedInt)v, 0, store.ZcValues, k, 4);
                        k+=4;
                    }
                }
            }
            else
                throw new NonceError("");
            return iUnt;
        }

        public UInt32 GetUntranslateable()
        {
            return uu.Untranslateable();
        }

        public DT GetAvalcode()
        {
            return uu.AvalCode();
        }

        #endregion

        #endregion UcsConverter implementation
    }

    #endregion UcsConverter implementations

    /// <summary>
    /// Pairs an encoding name with its enumerated identifier.
    /// </summary>
    internal class UcsEncoding
    {
        internal string name;

        /// <summary>
        /// INVALID is listed first, so an index left at its default value 0 reads as INVALID.
        /// </summary>
        internal enum Encoding
        {
                INVALID,
                X_AV_UCS,
                X_AV,
                X_AV_WIN,
                X_AV_VISUAL,
                X_APL,
                X_APL_WIN,
                X_ANSI_APL,
                X_TEXT,
                X_TEXT_WIN,
                ISO_8859_1,
                UTF,
                UTF_8,
                UTF_16,
                UTF_16BE,
                UTF_16LE,
                UTF_32,
                UTF_32BE,
                UTF_32LE,
                UCS_2,
                UCS_2BE,
                UCS_2LE,
                UCS_4,
                UCS_4BE,
                UCS_4LE,
                X_BRIDETO
        }

        internal Encoding index;
    };

}
