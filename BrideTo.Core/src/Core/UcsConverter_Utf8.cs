/*
 * Decodes the UTF-8 bytes of an Aval into 32-bit code points and encodes code points back into it,
 * accepting the older five- and six-byte forms. Set coerces the Aval to DT.Zc when its type
 * differs and keeps it as the store. CountUcs4 then sizes the output for CopyToUcs4, and CountType
 * sizes the byte buffer that CopyFromUcs4 fills in store.ZcValues. Malformed input becomes
 * Untranslateable and is counted in the return value of both copy methods.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal class UCS_Utf8
{
    internal uint Untranslateable => UcsTranslateTables.Untranslateable;

    internal DT Avalcode => DT.Zc;
}

internal class UcsConverter_Utf8 : UCS_Utf8, UcsConverter
{
    protected Aval store;

    public bool Set(Aval av)
    {
        if (av.Type != Avalcode) av.Coerce(new DTX(Avalcode, 0));
        store = av;
        return true;
    }

    /// <summary>
    /// Counts one code point per lead byte and skips the length that byte announces without
    /// checking the trailing bytes. Stray continuation bytes, 254 and 255 each count as one. This
    /// matches the number of values CopyToUcs4 writes. Example: C3 A9 41 counts 2.
    /// </summary>
    public int CountUcs4(ref UcsConverter ppThis)
    {
        int index = 0;
        int count = 0;
        while (index < store.Nelm)
        {
            ++count;
            byte lead;
            if (store.Type == DT.Zc)
                lead = store.ZcValues[index];
            else if (store.Type == DT.Char)
                lead = Chars.ToZc(store.CharValues[index]);
            else
                throw new NonceError("", Array.Empty<object>());
            if (lead < (uint)byte.MaxValue)
            {
                if (lead < 192)
                {
                    ++index;
                    continue;
                }
                if (lead < 224)
                {
                    index += 2;
                    continue;
                }
                if (lead < 240)
                {
                    index += 3;
                    continue;
                }
                if (lead < 248)
                {
                    index += 4;
                    continue;
                }
                if (lead < 252)
                {
                    index += 5;
                    continue;
                }
                if (lead < 254)
                {
                    index += 6;
                    continue;
                }
                ++index;
                continue;
            }
            ++index;
        }
        return count;
    }

    public int CopyToUcs4(uint[] pUcs)
    {
        int untranslated = 0;
        int outIndex = 0;
        int inIndex = 0;
        while (inIndex < store.Nelm)
        {
            byte current = 0;
            if (store.Type == DT.Zc)
                current = store.ZcValues[inIndex++];
            else if (store.Type == DT.Char)
                current = Chars.ToZc(store.CharValues[inIndex++]);
            else
                throw new NonceError("", Array.Empty<object>());
            // Bytes below 128 are ASCII and pass through; bytes 128 to 191 are continuation bytes
            // with no lead and become Untranslateable.
            if (current < 128)
                pUcs[outIndex++] = current;
            else if (current < 192)
            {
                pUcs[outIndex++] = Untranslateable;
                ++untranslated;
            }
            else
            {
                uint value;
                int trailing;
                // The lead byte's prefix sets how many trailing bytes follow, and its mask keeps
                // the payload bits; for example, C3 gives 3 with one trailing byte.
                if (current < 224)
                {
                    value = (uint) (current & 31);
                    trailing = 1;
                }
                else if (current < 240)
                {
                    value = (uint) (current & 15);
                    trailing = 2;
                }
                else if (current < 248)
                {
                    value = (uint) (current & 7);
                    trailing = 3;
                }
                else if (current < 252)
                {
                    value = (uint) (current & 3);
                    trailing = 4;
                }
                else if (current < 254)
                {
                    value = (uint) (current & 1);
                    trailing = 5;
                }
                else
                {
                    pUcs[outIndex++] = Untranslateable;
                    ++untranslated;
                    continue;
                }
                // A sequence cut short by the end of input consumes the rest of the input and
                // yields one Untranslateable.
                if (inIndex + trailing > store.Nelm)
                {
                    inIndex = store.Nelm;
                    pUcs[outIndex++] = Untranslateable;
                    ++untranslated;
                }
                else
                {
                    while (trailing > 0)
                    {
                        if (store.Type == DT.Zc)
                            current = store.ZcValues[inIndex++];
                        else if (store.Type == DT.Char)
                            current = Chars.ToZc(store.CharValues[inIndex++]);
                        else
                            throw new NonceError("", Array.Empty<object>());
                        --trailing;
                        // Each trailing byte must be 10xxxxxx. Otherwise the remaining expected
                        // positions are skipped too, so the whole announced length is consumed and
                        // one Untranslateable is written.
                        if ((current & 192) != 128)
                        {
                            inIndex += trailing;
                            value = Untranslateable;
                            ++untranslated;
                            break;
                        }
                        // Each trailing byte adds six bits: for C3 A9 the value becomes 3 << 6 |
                        // 41 = 233.
                        value <<= 6;
                        value |= (uint) (current & 63);
                    }

                    pUcs[outIndex++] = value;
                }
            }
        }
        return untranslated;
    }

    /// <summary>
    /// Returns the UTF-8 byte length of pUcs; for example, 233 needs 2 bytes and 8364 needs 3.
    /// Values of 2147483648 and above count 3 bytes because CopyFromUcs4 writes Untranslateable in
    /// their place, so the two stay equal only while that value encodes in 3 bytes.
    /// </summary>
    public int CountType(uint[] pUcs)
    {
        int num = 0;
        for (int index = 0; index < pUcs.Length; ++index)
        {
            uint ucs = pUcs[index];
            if (ucs < 128U)
                ++num;
            else if (ucs < 2048U)
                num += 2;
            else if (ucs < 65536U)
                num += 3;
            else if (ucs < 2097152U)
                num += 4;
            else if (ucs < 67108864U)
                num += 5;
            else if (ucs < 2147483648U)
                num += 6;
            else
                num += 3;
        }
        return num;
    }

    /// <summary>
    /// store.ZcValues must hold at least CountType(pUcs) bytes, since each code point is written at
    /// its full encoded length.
    /// </summary>
    public int CopyFromUcs4(uint[] pUcs)
    {
        int untranslated = 0;
        int outIndex = 0;
        int inIndex = 0;
        while (inIndex < pUcs.Length)
        {
            uint ucs = pUcs[inIndex++];
            if (ucs < 128U)
            {
                store.ZcValues[outIndex++] = (byte) ucs;
            }
            else
            {
                int startPos = outIndex;
                byte lead;
                // Picks the lead prefix and total length by range. A value of 2147483648 or more
                // is replaced by Untranslateable and counted, and the range checks then run again.
                while (true)
                {
                    if (ucs < 2048U)
                    {
                        lead = 192;
                        outIndex += 2;
                        break;
                    }

                    if (ucs < 65536U)
                    {
                        lead = 224;
                        outIndex += 3;
                        break;
                    }

                    if (ucs < 2097152U)
                    {
                        lead = 240;
                        outIndex += 4;
                        break;
                    }

                    if (ucs < 67108864U)
                    {
                        lead = 248;
                        outIndex += 5;
                        break;
                    }

                    if (ucs < 2147483648U)
                    {
                        lead = 252;
                        outIndex += 6;
                        break;
                    }

                    ucs = Untranslateable;
                    ++untranslated;
                }

                // Fills the trailing bytes from the last one backward, each as 10 plus the low six
                // bits, shifting six bits out each time; the lead byte then gets what is left.
                // Example: 233 writes A9 (128 | 41), then C3 (192 | 3).
                int pos = outIndex;
                while ((pos = pos - 1) > startPos)
                {
                    store.ZcValues[pos] = (byte) (128U | 63U & ucs);
                    ucs >>= 6;
                }

                store.ZcValues[pos] = (byte) (lead | ucs);
            }
        }

        return untranslated;
    }

    public uint GetUntranslateable() => Untranslateable;

    public DT GetAvalcode() => Avalcode;
}
