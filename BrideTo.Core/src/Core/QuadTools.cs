/*
 * Reinterprets the raw bytes of a source array as another element type and copies them into a
 * destination the caller has already sized. There is one helper per destination type, with a case
 * per source type. Values are not converted; only their bit patterns move. Boolean data travels as
 * its packed bytes through CopySpanToBool and CopyBoolToSpan. The icf pair splits doubles holding
 * whole numbers into low and high 32-bit ints, and joins such pairs back into doubles.
 */
using System;
using BrideTo.Data;
using System.Runtime.InteropServices;

namespace BrideTo.Core
{
    partial class Quad
    {
        /// <summary>
        /// MemoryMarshal.Cast yields only whole target elements, so 6 source bytes give one uint
        /// and the last 2 bytes are dropped. CopyTo throws if the destination is shorter than the
        /// cast span.
        /// </summary>
        private static void QdrAsUcs(Aval dest, Aval src)
        {
            switch (src.Type)
            {
                case DT.Zc:
                    MemoryMarshal.Cast<byte, uint>(src.ZcValues).CopyTo(dest.UcsValues);
                    break;
                case DT.Char:
                    MemoryMarshal.Cast<char, uint>(src.CharValues).CopyTo(dest.UcsValues);
                    break;
                case DT.String:
                    // For a String, the UTF-16 code units of item 0 are reinterpreted, two chars
                    // per uint.
                    MemoryMarshal.Cast<char, uint>(src.Pick(0).GetString().ToCharArray()).CopyTo(dest.UcsValues);
                    break;
                case DT.Ucs:
                    Array.Copy(src.UcsValues, dest.UcsValues, src.Nelm);
                    break;
                case DT.Bool:
                    // A Bool source fills the destination's bytes from the packed bytes. The
                    // packed storage must hold at least as many bytes as the destination spans.
                    CopyBoolToSpan(MemoryMarshal.Cast<uint, byte>(dest.UcsValues.AsSpan()), src.BoolValues);
                    break;
                case DT.Int:
                    MemoryMarshal.Cast<int, uint>(src.IntValues).CopyTo(dest.UcsValues);
                    break;
                case DT.Double:
                    MemoryMarshal.Cast<double, uint>(src.DoubleValues).CopyTo(dest.UcsValues);
                    break;
                default:
                    throw new NonceError();
            }
        }

        /// <summary>
        /// Every case copies source bytes into the start of the packed boolean storage, so one
        /// 4-byte int fills 32 bits.
        /// </summary>
        private static void QdrAsBool(Aval dest, Aval src)
        {
            switch (src.Type)
            {
                case DT.Zc:
                    CopySpanToBool(src.ZcValues, dest.BoolValues);
                    break;
                case DT.Char:
                    CopySpanToBool(MemoryMarshal.Cast<char, byte>(src.CharValues), dest.BoolValues);
                    break;
                case DT.String:
                    CopySpanToBool(MemoryMarshal.Cast<char, byte>(src.Pick(0).GetString().ToCharArray()), dest.BoolValues);
                    break;
                case DT.Ucs:
                    CopySpanToBool(MemoryMarshal.Cast<uint, byte>(src.UcsValues), dest.BoolValues);
                    break;
                case DT.Bool:
                    // Bool to Bool copies the packed bytes as they are.
                    Array.Copy(src.BoolValues.PackedBytes, dest.BoolValues.PackedBytes, src.BoolValues.PackedBytes.Length);
                    break;
                case DT.Int:
                    CopySpanToBool(MemoryMarshal.Cast<int, byte>(src.IntValues), dest.BoolValues);
                    break;
                case DT.Double:
                    CopySpanToBool(MemoryMarshal.Cast<double, byte>(src.DoubleValues), dest.BoolValues);
                    break;
                default:
                    throw new NonceError();
            }
        }

        private static void QdrAsInt(Aval dest, Aval src)
        {
            switch (src.Type)
            {
                case DT.Zc:
                    MemoryMarshal.Cast<byte, int>(src.ZcValues).CopyTo(dest.IntValues);
                    break;
                case DT.Char:
                    MemoryMarshal.Cast<char, int>(src.CharValues).CopyTo(dest.IntValues);
                    break;
                case DT.String:
                    MemoryMarshal.Cast<char, int>(src.Pick(0).GetString().ToCharArray()).CopyTo(dest.IntValues);
                    break;
                case DT.Ucs:
                    MemoryMarshal.Cast<uint, int>(src.UcsValues).CopyTo(dest.IntValues);
                    break;
                case DT.Bool:
                    CopyBoolToSpan(MemoryMarshal.Cast<int, byte>(dest.IntValues.AsSpan()), src.BoolValues);
                    break;
                case DT.Int:
                    Array.Copy(src.IntValues, dest.IntValues, src.Nelm);
                    break;
                case DT.Double:
                    MemoryMarshal.Cast<double, int>(src.DoubleValues).CopyTo(dest.IntValues);
                    break;
                default:
                    throw new NonceError();
            }
        }

        /// <summary>
        /// Reinterprets into a temporary short array sized to the destination. Array.Copy then
        /// widens each short into the int destination with sign extension, so bytes FF FF become
        /// -1.
        /// </summary>
        private static void QdrAsShort(Aval dest, Aval src)
        {
            var data = new short[dest.Nelm];

            switch (src.Type)
            {
                case DT.Zc:
                    MemoryMarshal.Cast<byte, short>(src.ZcValues).CopyTo(data);
                    break;
                case DT.Char:
                    MemoryMarshal.Cast<char, short>(src.CharValues).CopyTo(data);
                    break;
                case DT.String:
                    MemoryMarshal.Cast<char, short>(src.Pick(0).GetString().ToCharArray()).CopyTo(data);
                    break;
                case DT.Ucs:
                    MemoryMarshal.Cast<uint, short>(src.UcsValues).CopyTo(data);
                    break;
                case DT.Bool:
                    CopyBoolToSpan(MemoryMarshal.Cast<short, byte>(data.AsSpan()), src.BoolValues);
                    break;
                case DT.Int:
                    MemoryMarshal.Cast<int, short>(src.IntValues).CopyTo(data);
                    break;
                case DT.Double:
                    MemoryMarshal.Cast<double, short>(src.DoubleValues).CopyTo(data);
                    break;
                default:
                    throw new NonceError();
            }
            Array.Copy(data, dest.IntValues, dest.Nelm);
        }
        private static void QdrAsDouble(Aval dest, Aval src)
        {
            switch (src.Type)
            {
                case DT.Zc:
                    MemoryMarshal.Cast<byte, double>(src.ZcValues).CopyTo(dest.DoubleValues);
                    break;
                case DT.Char:
                    MemoryMarshal.Cast<char, double>(src.CharValues).CopyTo(dest.DoubleValues);
                    break;
                case DT.String:
                    MemoryMarshal.Cast<char, double>(src.Pick(0).GetString().ToCharArray()).CopyTo(dest.DoubleValues);
                    break;
                case DT.Ucs:
                    MemoryMarshal.Cast<uint, double>(src.UcsValues).CopyTo(dest.DoubleValues);
                    break;
                case DT.Bool:
                    CopyBoolToSpan(MemoryMarshal.Cast<double, byte>(dest.DoubleValues.AsSpan()), src.BoolValues);
                    break;
                case DT.Int:
                    MemoryMarshal.Cast<int, double>(src.IntValues).CopyTo(dest.DoubleValues);
                    break;
                case DT.Double:
                    Array.Copy(src.DoubleValues, dest.DoubleValues, src.Nelm);
                    break;
                default:
                    throw new NonceError();
            }
        }

        internal static void CopySpanToBool(ReadOnlySpan<byte> bits, BoolArray bools)
        {
            // The packed storage must be at least bits.Length bytes long; any bytes past that are
            // left as they were.
            bits.CopyTo(bools.PackedBytes.AsSpan(0, bits.Length));
        }

        private static void CopyBoolToSpan(Span<byte> bits, BoolArray bools)
        {
            // Copies the first bits.Length packed bytes, which fills the whole destination span.
            bools.PackedBytes.AsSpan(0, bits.Length).CopyTo(bits);
        }

        /// <summary>
        /// Each double must hold a whole number, as checked by Num.integralfloat, or DOMAIN ERROR
        /// is raised. Each becomes two ints, low word first, so the result has twice as many items.
        /// Example: 4294967297 gives 1 then 1, and -1 gives -1 then -1.
        /// </summary>
        public static Aval icfFloatToInt64(Aval arg)
        {
            if (arg.Type != DT.Double)
                throw new DomainError();
            if (arg.Rank > 1)
                throw new RankError();

            int n = arg.Nelm;
            Aval val_bits = new Aval(DT.Int, new int[] { 2 * n });

            double[] fp = arg.DoubleValues;
            long temp = 0;
            int[] ip = val_bits.IntValues;

            int pos = 0;
            for (int counter = 0; counter < n; counter++)
            {
                // A zero return raises DOMAIN ERROR; otherwise temp supplies the 64-bit value that
                // is split.
                if (Num.integralfloat(fp[counter], out temp) == 0) throw new DomainError();

                // unchecked keeps the bit pattern. The mask keeps bits 0–31, and the arithmetic
                // shift gives bits 32–63 with the sign.
                ip[pos++] = unchecked((int)(temp & 0xffffffffL));
                ip[pos++] = unchecked((int)(temp >> 32));
            }
            return val_bits;
        }

        /// <summary>
        /// Inverse of icfFloatToInt64. It reads the int vector as low/high pairs, so its length
        /// must be even, and rebuilds one double per pair.
        /// </summary>
        public static Aval icfInt64ToFloat(Aval arg)
        {
            if (arg.Type != DT.Int)
                throw new DomainError();
            if (arg.Rank > 1)
                throw new RankError();

            int n = arg.Nelm;

            if ((n % 2) != 0)   // must be even
                throw new LengthError();

            int res_n = n / 2;                                   // result nelm
            Aval res = new Aval(DT.Double, new int[] { res_n });     // result Aval

            int[] ip = arg.IntValues;
            double[] fp = res.DoubleValues;
            for (int counter = 0; counter < res_n; counter++)
            {
                // The high word is sign-extended into the long and then moved into the upper 32
                // bits.
                long wksp = ip[(counter * 2) + 1];

                wksp <<= 32;

                // Casting the low word to uint stops sign extension; otherwise a negative low word
                // would set all the upper bits. Example: the pair (-1, -1) gives
                // 0xFFFFFFFF00000000 | 0xFFFFFFFF, which is -1.
                wksp |= (uint)ip[(counter * 2) + 0];

                // 9007199254740991 is 2^53 - 1, the largest magnitude up to which every integer is
                // exact as a double. Anything beyond it raises DOMAIN ERROR.
                if (wksp > 9007199254740991L || wksp < -9007199254740991L)
                {
                    // wksp is large, not suitable for conversion
                    throw new DomainError();
                }

                fp[counter] = wksp;
            }

            return res;
        }
    }
}
