/*
 * Moves text between an array value and plain code points for one fixed-width layout, chosen by
 * the UcsType descriptor that the constructor creates once. Set must run first. It coerces the
 * value to the layout's element type, checks byte lengths and keeps the value in store, which
 * every count and copy method then reads or writes. On the way in, CountUcs4 gives the number of
 * code points that CopyToUcs4 writes. On the way out, CountType gives the target size and
 * CopyFromUcs4 dispatches on the store's type to CopyToInt, CopyToZc or CopyToUcs. Each copy
 * applies the same range check and returns how many characters were replaced by the layout's
 * untranslateable value.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Converts code points to and from a fixed-width UCS layout described by UcsType. The descriptor's
/// ValueType selects the byte order, and its IntermediateType selects the range check.
/// </summary>
internal class UcsConverter_Ucs<UcsType> : UcsConverter where UcsType : UCS_Ucs, new()
{
    /// <summary>
    /// Set assigns this value, and every count and copy method shares it. None of them checks it
    /// for null, so Set has to come first.
    /// </summary>
    protected Aval store;
    /// <summary>
    /// The constructor creates this descriptor once. Its ValueType, IntermediateType, ValTypeSize
    /// and ElemMultiplier decide every branch below.
    /// </summary>
    protected UCS_Ucs uu;

    internal UcsConverter_Ucs() => uu = Activator.CreateInstance<UcsType>();

    public bool Set(Aval av)
    {
        DT avalCode = uu.AvalCode();
        // Coerce runs only when the element type differs from the layout's, so the value passed in
        // may be changed in place.
        if (av.Type != avalCode) av.Coerce(new DTX(avalCode, 0));
        // A byte layout must hold a whole number of units. For example, 6 bytes read as UCS-4
        // raise a length error.
        if (avalCode == DT.Zc && uu.ValTypeSize() != 1)
            if (av.Nelm % uu.ValTypeSize() != 0)
                throw new LengthError("", Array.Empty<object>());
        // Set has no false return. A type mismatch is handled by coercion, and a bad byte length
        // by the error thrown above.
        store = av;
        return true;
    }

    /// <summary>
    /// Every element becomes exactly one code point, except bytes of a byte layout, where each unit does.
    /// </summary>
    public int CountUcs4(ref UcsConverter ppThis) => store.Nelm / ZcUnitSize;

    // One-byte text given to a layout that is not held in bytes (X-AV-UCS) is one code point per element.
    private int ZcUnitSize => store.Type == DT.Zc && uu.AvalCode() == DT.Zc ? uu.ValTypeSize() : 1;

    /// <summary>
    /// Builds one unit of ZcUnitSize bytes starting at index. For UCS-2 with a plain ushort
    /// ValueType on a little-endian host, bytes 41 00 are read from last to first, giving 0x0041. A
    /// swapped type or a big-endian host reads them in stored order instead, and a unit size of 1
    /// returns the byte itself.
    /// </summary>
    private uint ReadZcUnit(int index)
    {
        int size = ZcUnitSize;
        bool highFirst = uu.ValueType() == typeof(SwappedShort) || uu.ValueType() == typeof(SwappedInt)
            || !BitConverter.IsLittleEndian;
        uint value = 0;
        for (int i = 0; i < size; ++i)
        {
            uint b = (uint)store.ZcValues[index + (highFirst ? i : size - 1 - i)];
            value = value << 8 | (b & 0xFF);
        }
        return value;
    }

    public int CopyToUcs4(uint[] pUcs)
    {
        // Counts elements replaced by the untranslateable value, and this count is the method's
        // result.
        int untranslated = 0;
        int inIndex = 0;
        int outIndex = 0;
        // pUcs must hold at least CountUcs4 elements, because one code point is written per unit
        // or per element.
        if (store.Type == DT.Zc)
            while (inIndex < store.Nelm)
            {
                bool flag = false;
                // Bytes are assembled into one unit in the layout's byte order.
                uint zcValue = ReadZcUnit(inIndex);
                // All four branches use the same check. A uint intermediate accepts every value. A
                // ushort intermediate accepts only values that fit in 16 bits, so 0x1F600 fails
                // because its 16-bit cast is 0xF600. Any other intermediate type leaves flag false
                // and marks every value untranslateable.
                Type type = uu.IntermediateType();
                if (type == typeof(uint))
                    flag = true;
                else if (type == typeof(ushort))
                    flag = zcValue == (uint)(ushort)zcValue;
                if (flag)
                    pUcs[outIndex] = zcValue;
                else
                {
                    pUcs[outIndex] = uu.Untranslateable();
                    ++untranslated;
                }

                // Advances by a whole unit, and the length check in Set keeps the last unit inside
                // the array.
                inIndex += ZcUnitSize;
                ++outIndex;
            }
        else if (store.Type == DT.Char)
            while (inIndex < store.Nelm)
            {
                bool flag = false;
                uint charValue = store.CharValues[inIndex];
                Type type = uu.IntermediateType();
                if (type == typeof(uint))
                    flag = true;
                else if (type == typeof(ushort))
                    flag = charValue == (uint)(ushort)charValue;
                if (flag)
                    pUcs[outIndex] = charValue;
                else
                {
                    pUcs[outIndex] = uu.Untranslateable();
                    ++untranslated;
                }

                ++inIndex;
                ++outIndex;
            }
        else if (store.Type == DT.Ucs)
            while (inIndex < store.Nelm)
            {
                bool flag = false;
                uint ucsValue = store.UcsValues[inIndex];
                Type type = uu.IntermediateType();
                if (type == typeof(uint))
                    flag = true;
                else if (type == typeof(ushort))
                    flag = ucsValue == (uint)(ushort)ucsValue;
                if (flag)
                    pUcs[outIndex] = ucsValue;
                else
                {
                    pUcs[outIndex] = uu.Untranslateable();
                    ++untranslated;
                }

                ++inIndex;
                ++outIndex;
            }
        else if (store.Type == DT.Int)
            while (inIndex < store.Nelm)
            {
                bool flag = false;
                uint intValue = (uint)store.IntValues[inIndex];
                Type type = uu.IntermediateType();
                if (type == typeof(uint))
                    flag = true;
                else if (type == typeof(ushort))
                    flag = intValue == (uint)(ushort)intValue;
                if (flag)
                    pUcs[outIndex] = intValue;
                else
                {
                    pUcs[outIndex] = uu.Untranslateable();
                    ++untranslated;
                }

                ++inIndex;
                ++outIndex;
            }
        else
            throw new NonceError("", Array.Empty<object>());
        return untranslated;
    }

    /// <summary>
    /// Returns the output size in elements. For example, 3 characters as UCS-4 bytes need 12.
    /// </summary>
    public int CountType(uint[] ucs) => ucs.Length * uu.ElemMultiplier();

    /// <summary>
    /// Any other store type leaves the array unchanged and reports zero untranslated characters.
    /// </summary>
    public int CopyFromUcs4(uint[] pUcs)
    {
        int untranslated = 0;
        // The target arrays are written in place, so they must already have room for CountType
        // elements, or the writes below throw.
        if (store.Type == DT.Int)
            untranslated = CopyToInt(pUcs);
        else if (store.Type == DT.Zc)
            untranslated = CopyToZc(pUcs);
        else if (store.Type == DT.Ucs)
            untranslated = CopyToUcs(pUcs);
        return untranslated;
    }

    public uint GetUntranslateable() => uu.Untranslateable();

    public DT GetAvalcode() => uu.AvalCode();

    /// <summary>
    /// Writes each code point as 2 or 4 bytes in the layout's byte order, so store.ZcValues needs
    /// pUcs.Length times the unit size. For example, 3 code points as UCS-2 take 6 bytes.
    /// </summary>
    public int CopyToZc(uint[] pUcs)
    {
        int untranslated = 0;
        int outIndex = 0;
        int index = 0;
        while (index < pUcs.Length)
        {
            bool flag = false;
            uint value = pUcs[index];
            Type type = uu.IntermediateType();
            if (type == typeof(uint))
                flag = true;
            else if (type == typeof(ushort))
                flag = value == (uint)(ushort)value;
            // SwappedShort writes the high byte first. A plain ushort goes through BitConverter
            // and so uses machine byte order.
            if (uu.ValueType() == typeof(SwappedShort))
            {
                if (flag)
                    Array.Copy((byte[])(SwappedShort)(ushort)value, 0, store.ZcValues, outIndex, 2);
                else
                {
                    // The untranslateable value is also cut to 16 bits before it is written.
                    Array.Copy((byte[])(SwappedShort)(ushort)uu.Untranslateable(), 0, store.ZcValues,
                        outIndex, 2);
                    ++untranslated;
                }

                // outIndex moves by the number of bytes written, while index moves by one code
                // point.
                outIndex += 2;
                ++index;
            }
            else if (uu.ValueType() == typeof(ushort))
            {
                if (flag)
                    Array.Copy(BitConverter.GetBytes((ushort)value), 0, store.ZcValues, outIndex, 2);
                else
                {
                    Array.Copy(BitConverter.GetBytes((ushort)uu.Untranslateable()), 0, store.ZcValues,
                        outIndex, 2);
                    ++untranslated;
                }

                outIndex += 2;
                ++index;
            }

            // This chain is separate from the one above, but a ValueType equals at most one of the
            // four types, so each element is written once.
            if (uu.ValueType() == typeof(SwappedInt))
            {
                // Writes four bytes, high byte first.
                if (flag)
                    Array.Copy((byte[])(SwappedInt)value, 0, store.ZcValues, outIndex, 4);
                else
                {
                    Array.Copy((byte[])(SwappedInt)uu.Untranslateable(), 0, store.ZcValues, outIndex, 4);
                    ++untranslated;
                }

                outIndex += 4;
                ++index;
            }
            else if (uu.ValueType() == typeof(uint))
            {
                // BitConverter uses machine byte order, so the result is little-endian only on
                // little-endian hosts.
                if (flag)
                    Array.Copy(BitConverter.GetBytes(value), 0, store.ZcValues, outIndex, 4);
                else
                {
                    Array.Copy(BitConverter.GetBytes(uu.Untranslateable()), 0, store.ZcValues, outIndex, 4);
                    ++untranslated;
                }

                outIndex += 4;
                ++index;
            }
        }

        return untranslated;
    }

    /// <summary>
    /// Writes one element of store.UcsValues per code point, with the same range check. The swapped
    /// types are stored through their own conversions.
    /// </summary>
    public int CopyToUcs(uint[] pUcs)
    {
        int untranslated = 0;
        int index = 0;
        int inIndex = 0;
        while (inIndex < pUcs.Length)
        {
            bool flag = false;
            uint value = pUcs[inIndex];
            Type type = uu.IntermediateType();
            if (type == typeof(uint))
                flag = true;
            else if (type == typeof(ushort))
                flag = value == (uint)(ushort)value;
            if (uu.ValueType() == typeof(SwappedShort))
            {
                if (flag)
                    store.UcsValues[index] = (SwappedShort)(ushort)value;
                else
                {
                    // An out-of-range value is replaced and still takes its slot, so indexes stay
                    // aligned with pUcs.
                    store.UcsValues[index] = (SwappedShort)(ushort)uu.Untranslateable();
                    ++untranslated;
                }

                ++index;
                ++inIndex;
            }
            else if (uu.ValueType() == typeof(ushort))
            {
                if (flag)
                    store.UcsValues[index] = (ushort)value;
                else
                {
                    store.UcsValues[index] = (ushort)uu.Untranslateable();
                    ++untranslated;
                }

                ++index;
                ++inIndex;
            }

            if (uu.ValueType() == typeof(SwappedInt))
            {
                if (flag)
                    store.UcsValues[index] = (SwappedInt)value;
                else
                {
                    store.UcsValues[index] = (SwappedInt)uu.Untranslateable();
                    ++untranslated;
                }

                ++index;
                ++inIndex;
            }
            else if (uu.ValueType() == typeof(uint))
            {
                if (flag)
                    store.UcsValues[index] = value;
                else
                {
                    store.UcsValues[index] = uu.Untranslateable();
                    ++untranslated;
                }

                ++index;
                ++inIndex;
            }
        }

        return untranslated;
    }

    /// <summary>
    /// Only layouts whose ValueType is uint store anything. Other layouts still advance both
    /// indexes.
    /// </summary>
    public int CopyToInt(uint[] pUcs)
    {
        // The result counts only replacements made by a uint layout, because flag is ignored on
        // the other layouts.
        int untranslated = 0;
        int outIndex = 0;
        int inIndex = 0;
        while (inIndex < pUcs.Length)
        {
            bool flag = false;
            uint value = pUcs[inIndex];
            Type type = uu.IntermediateType();
            if (type == typeof(uint))
                flag = true;
            else if (type == typeof(ushort))
                flag = value == (uint)(ushort)value;
            if (uu.ValueType() == typeof(uint))
            {
                if (flag)
                    store.IntValues[outIndex] = (int)value;
                else
                {
                    store.IntValues[outIndex] = (int)uu.Untranslateable();
                    ++untranslated;
                }
            }

            // Both indexes step even when nothing is written, so an element already in IntValues
            // stays as it was.
            ++outIndex;
            ++inIndex;
        }

        return untranslated;
    }
}
