/*
 * Num gathers the numeric helpers used around Aval values. It reads IEEE-754 bit patterns to test
 * for integers and odd values, and it compares within a tolerance. It treats a double as an
 * integer when the error after rounding lies more than FUZZBITS binary orders below the rounded
 * value. The single-element fetchers (ftchis, ftchls, getds, getbs) first check rank and length,
 * then convert by element type, and they report RankError, LengthError or DomainError. ParseNums
 * scans numeric literal text token by token and hands each token to ParseNum, which handles the
 * 0x, 0b and 0r prefixes through ParseHex and ParseBin. The result type widens from Bool to Int to
 * Double across the vector.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using AlbeTix.Member;

namespace BrideTo.Data
{
  public class Num
  {
    [StructLayout(LayoutKind.Auto)] struct ParseOptions{public bool lowMinus;}


    public static double K1 = 0.5;
    public static double K2 = 1.5;
    public static double K3 = 0.333333333;
    public static double K4 = 30219224.0 / 100000007.0;

    /// <summary>
    /// Keeps a double and its 64-bit pattern together, and both setters update the pair so they
    /// stay in step. high holds the sign, the exponent and the top 20 fraction bits; low holds the
    /// bottom 32 fraction bits.
    /// </summary>
    public struct fpu
    {
      double d;
      long n;    
    
      public fpu(double x)
      {  
        d = x; n = BitConverter.DoubleToInt64Bits(x);
      }
  
      public static implicit operator fpu(double value)
      {
        return new fpu(value);
      }
  
      public double Double    { get { return d; } set { d = value; n = BitConverter.DoubleToInt64Bits(value); } }
      public long Long { get { return n; } set { n = value; d = BitConverter.Int64BitsToDouble(value); } }
      public int high   { get { return (int)(n >> 32); } }
      public int low    { get { return (int)(n); } }
    }

    /// <summary>
    /// The 11 exponent bits as they sit in the high word of a double.
    /// </summary>
    const int EXPM = 0x7ff00000;

    const int SBITM = unchecked((int)0x80000000);
    const int S1BITM = 0x40000000;

    const int SEXPM = unchecked((int)0xfff00000);
    /// <summary>
    /// The lowest exponent bit (1 &lt;&lt; 20) in the high word, just above the 20 fraction bits
    /// that FRM0 masks.
    /// </summary>
    const int NBITM = 0x00100000;

    const int FRM0 = 0x000fffff;
    const int FRM1 = unchecked((int)0xffffffff);
    /// <summary>
    /// The near-integer tests demand that the error's exponent lie more than this many binary
    /// orders below the exponent of the rounded value.
    /// </summary>
    const int FUZZBITS = 40;

    public const long ExponentBits = 0x7ff0000000000000L;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double modf(double x, out double zi)
    {
      // The fraction is returned as a non-negative magnitude for either sign. For example, x =
      // -2.75 gives zi = -2 and returns -2 - (-2.75) = 0.75.
      if (x >= 0)
      {
        zi = Math.Truncate(x);
        return x - zi;
      }
      else
      {
        zi = -Math.Truncate(-x);
        return zi - x;
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double wmodf(double x, out double zi)
    {
      return modf(x, out zi);
    }

    public static bool isexint(double x)
    {
      fpu fpu=x;
      int hx = fpu.high;
      int lx = fpu.low;
      int i0 = hx;
      int i1 = lx;
      int i;
      int j0;

      // Both +0 and -0 have every bit clear except possibly the sign, so both count as integers.
      if ((i0 & 0x7fffffff | i1) == 0) return true;/* -0.0 */
      // j0 is the unbiased exponent. A nonzero value with j0 < 0 has |x| < 1, so it cannot be an
      // integer.
      j0 = ((i0 >> 20) & 0x7ff) - 0x3ff;
      if (j0 < 0)           /* |x|<1 */
        return false;
      else if (j0 < 20)             /* all integer bits are in i0 */
      {
        // This masks the fraction bits of the high word that lie below the binary point, and the
        // low word must be all zero as well. For 2.5, j0 = 1 and the high fraction bits hold
        // 0x40000, which the mask 0x7ffff catches, so the result is false.
        i = (0xfffff) >> j0;
        if ((i0 & i | i1) != 0)
          return false;
      }
      else if (j0 == 20)
      {        /* 20 integer bits are in i0 & 1 in i1 */
        if (i1 != 0)
          return false;
      }
      else if (j0 < 52)             /* 31..51 integer bits in i0 \ 0..30 i1 */
      {
        // For j0 from 21 to 51, the 52 - j0 fraction bits below the point are the low bits of i1.
        // When j0 = 21, that is bits 0 to 30.
        i = 0x7fffffff >> (j0 - 21);
        if ((i1 & i) != 0)
          return false;
      }
      // When j0 is above 51, every fraction bit is an integer bit. An exponent field of 0x7ff also
      // reaches this line.
      return true;            /* j0 > 51 */
    }

    public static bool isodd(double x)
    {
      fpu fpu=x;
      int hx = fpu.high;
      int lx = fpu.low;
      int i0 = hx;
      int i1 = lx;
      int j0;

      if ((i0 & 0x7fffffff | i1) == 0)             /* +-0 */
        return false;
      j0 = ((i0 >> 20) & 0x7ff) - 0x3ff;
      // Only integers with magnitude of at least 1 go on, and the remaining branches find where
      // the units bit sits.
      if (j0 < 0 || !isexint(x))           /* |x|<1 or not an integer */
        return false;
      else if (j0 == 0)   /* x == 1 */
        return true;
      else if (j0 < 20)     /* units bit is in i0 */
      {
        // For 3.0, j0 = 1 and the high word is 0x40080000. The mask is 0x100000 >> 1 = 0x80000,
        // which is set, so 3 is odd.
        if ((i0 & (0x000100000 >> j0)) != 0) return true;
      }
      else if (j0 == 20)       /* units bit is the lowest bit of i0 */
      {
        if ((i0 & 1) != 0) return true;
      }
      else if (j0 < 53)     /* units bit is in i1 */
      {
        // Once j0 reaches 53 or more, the units bit lies past the stored fraction, so the value is
        // even and control falls to false.
        if ((i1 & (1 << (52 - j0))) != 0) return true;
      }
      return false;

    }
    #region bit patterns

    /// <summary>
    /// A population count for every byte value from 0 to 255, built by InitBitPatternCounts when
    /// the type is initialized.
    /// </summary>
    internal static readonly int[] BitPatternCounts = InitBitPatternCounts();  

    #region boolarray
    internal static int sumbits(BoolArray values)
    {
      return sumbits(values.PackedBytes, values.Length);
    }

    /// <summary>
    /// Counts the set bits in the first nBits bits of bytes. Within each byte, bits are taken from
    /// the most significant end.
    /// </summary>
    internal static int sumbits(byte[] bytes, int nBits)
    {
      int T = 0;
      int o = 0;
      
      if (nBits >= 64)
      {
        // nBits >> 3 whole bytes are viewed as ulongs, and Cast drops any tail shorter than 8
        // bytes. For nBits = 100, 12 bytes give one ulong.
        var array64 = MemoryMarshal.Cast<byte, ulong>(bytes.AsSpan(0, nBits >> 3));
       
        for (; o < array64.Length; ++o)
        {
          var ul = array64[o];
          // Words that are all ones or all zeros skip the eight table lookups.
          if (ul == ulong.MaxValue) 
            T += 64;
          else if (ul != 0)
            T += BitPatternCounts[(byte)ul] +
              BitPatternCounts[(byte)(ul >> 8)] + BitPatternCounts[(byte)(ul >> 16)] + BitPatternCounts[(byte)(ul >> 24)] +
              BitPatternCounts[(byte)(ul >> 32)] + BitPatternCounts[(byte)(ul >> 40)] +
              BitPatternCounts[(byte)(ul >> 48)] + BitPatternCounts[(byte)(ul >> 56)];
        }
        // o now changes from a count of ulongs to a byte offset, and the bits those words covered
        // are removed from nBits. For nBits = 100 this leaves o = 8 and nBits = 36.
        o <<= 3;
        nBits -= o << 3;
      }

      while (nBits>0)
      {
        var b = bytes[o++];
        if (nBits >= 8)
        {
          T += BitPatternCounts[b];
          nBits -= 8;
        }
        else return T + BitPatternCounts[0xff00 >> nBits & b];
      }

      return T;
    }
    #endregion

    /// <summary>
    /// Counts the set bits among the nBits most significant bits of bits, scanning down from 0x80.
    /// </summary>
    public static int SumBitsInByte(byte bits, int nBits)
    {
      int TT = 0;
      byte bit = 0x80;
      while (nBits-- > 0)
      {
        if ((bits & bit) != 0) { TT++; }
        bit >>= 1;
      }
      return TT;
    }

    private static int[] InitBitPatternCounts()
    {
      var t = new int[256];
      for (int i = 0; i < 256; i++) t[i] = SumBitsInByte((byte)i, 8);
      return t;
    }
    #endregion
  
    #region bithacks
  
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int EE(double x)
    {
      // The exponent field stays in place, shifted 20 bits left. Callers therefore compare against
      // values such as (1023 + 31) << 20 rather than plain exponents.
      return EXPM & (int)((BitConverter.DoubleToInt64Bits(x) >> 32));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int HOW(double x)
    {
      return (int)(BitConverter.DoubleToInt64Bits(x) >> 32);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static int LOW(double x)
    {
      return (int)(BitConverter.DoubleToInt64Bits(x));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint UHOW(double x)
    {
      return (uint)(BitConverter.DoubleToInt64Bits(x) >> 32);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint ULOW(double x)
    {
      return (uint)(BitConverter.DoubleToInt64Bits(x));
    }
    #endregion

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int Comp(double left, double right, double quadCT)
    {
      return qctcomp(left, right, quadCT);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    //For CT greater than zero,
		//comparison is 'fuzzy' within quad{ct} relative to left.
		//Returns -1 if right outside quad{ct} above left,
		// 1 if right outside quad{ct} below left,
		public static int qctcomp(double left, double right, double quadCT)
    {
      if (quadCT == 0)
      {
        if (right < left)
          return 1;
        else if (right > left)
          return -1;
        else
          return 0;
      }
      else
      {
        // The tolerance is |left × quadCT| and depends on left alone, so swapping the arguments
        // can change the result near the edge of the window. With left = 100 and quadCT = 0.01,
        // right = 100.5 gives 0 and right = 102 gives -1.
        double comparative = left * quadCT;
        if (comparative < 0)
          comparative = -comparative;
        if (right < left - comparative)
          return 1;
        else if (right > left + comparative)
          return -1;
        else
          return 0;
      }
    }

    /// <summary>
    /// Find if d is nearly an integer, and if so, return an integer and set dint.
    /// <para/>
    /// First find the nearest integer, then see if the error is less than 2^-FUZZBITS
    /// </summary>
    public static bool neardint(double d, out double dint)
    {
      double ld = d;
      if (ld == 0) { dint = 0; return true; }

      // sign first flags a negative input and is later reused to hold the exponent field of the
      // rounded value.
      int sign = 0;
      if (ld < 0)
      { 
        ld = -ld;
        sign = 1;
      }
      
      // Adding 0.5 before truncating rounds the magnitude half away from zero, so -2.5 becomes -3.
      modf(0.5 + ld, out ld);

      if (sign>0)
      {
        ld = -ld;
      }

      //Find error
      var err = d - ld;
      dint = ld;

      /*err's exponent must be more than FUZZBITS less than ld's */

      sign = EE(ld);

      // A rounded value of 0 has no exponent of its own, so the exponent of 1.0 is used, which
      // means err must then be below 2^-40.
      if (sign == 0) sign = 0x3ff00000; // 0x3ff == 1023
      // For d = 3 + 1e-13, ld = 3 with exponent 1 and err ≈ 2^-43.2 with exponent -44. The
      // difference of 45 exceeds 40, so d counts as an integer. An exact integer gives err = 0,
      // whose exponent field is 0, and passes.
      return sign - EE(err) > (FUZZBITS << 20);
    }

    public static bool neardlong(double d, out double dlong)
    {
      double ld;
      // A value already equal to its long cast returns at once, without rounding.
      long ll = (long)d;
      if (d == ll)
      {
        dlong = ll;
        return true;
      }

      //Find if d is nearly an integer
      ld = d;
      if (ld == 0) { dlong = 0; return true; }

      // As in neardint, ll first holds the sign flag and later the exponent field of the rounded
      // value.
      ll = 0;
      if (ld < 0)
      {
        ld = -ld;
        ll = 1;
      }

      modf(0.5 + ld, out ld);

      if (ll != 0)
      {
        ld = -ld;
      }

      //Find error
      var err = d - ld;
      dlong = ld;

      /*err's exponent must be more than FUZZBITS less than ld's */
      ll = EE(ld);
      if (ll == 0)
      {
        ll = 0x3ff00000;
      }

      return ll - EE(err) > (FUZZBITS << 20);
    }

    public static bool isnearint(double d, out int iout)
    {
      bool rc = neardint(d, out d);
      // iout is set before the range test, so callers must check the return value before using it.
      iout = (int)d;
      // The rounded magnitude must also be below 2^31, because the exponent field must stay under
      // 31.
      return rc && EE(d) < (1023 + 31) << 20;
    }

    public static bool isnearlong(double d, out long iout)
    {
      iout = (long)d;
      // An exactly integral d returns here before the 2^31 bound below is applied.
      if (d == iout) { return true; }
      bool rc;
      rc = neardlong(d, out d);
      iout = (long)d;
      // The same 2^31 bound as isnearint applies to values that reached here by rounding.
      return rc && EE(d) < (1023 + 31) << 20;
    }

    /// <summary>
    /// *	Return:
    ///  *	        0       not integral float(includes NaN,Inf,-Inf,.	
    ///	            1	double integer or 0.0
    ///	            -1	negative double integer
    /// *	Accept signed zero as integer
    /// </summary>
    public static int integralfloat(double d, out long iout)
    {
      int rc;
      bool neg;
      double ld;
      iout = 0;
      if (d == 0) return (1);

      double dfrac;

      neg = d < 0;
      if (neg)
      {
        d = -d;
      }
      ld = d;

      // x is the unbiased exponent. Above 52 the value is rejected; this includes infinities and
      // NaN, whose exponent field is 0x7ff.
      int x = (EE(d) >> 20) - 1023;
      if (x > 52) return (0);
      // At exponent 52 the value is already integral, so rounding is skipped.
      if (x < 52)
        Num.modf(0.5 + ld, out ld);
      dfrac = d - ld;
      rc = EE(ld);
      if (rc == 0) return (1);
      x = (rc >> 20) - 1023;
      int y = (EE(dfrac) >> 20) - 1023;
      // y is the exponent of the leftover fraction. A fraction of 2^-4 or more rejects the value
      // outright.
      if (y >= -4) return (0);
      // The fraction's exponent must lie more than FUZZBITS below the value's exponent. For d = 5
      // + 1e-12, x = 2 and y = -40 give 42, which is accepted.
      if (x - y <= FUZZBITS) return 0;//if not close enough return 0

      if (neg)
      {
        iout = (long)-ld;
        return (-1);
      }
      iout = (long)ld;
      return (1);

    }

    public static readonly CultureInfo InvariantCulture = CultureInfo.InvariantCulture;

    /// <summary>
    /// Convert Aval to integer using Comparison Tolerance for comparing floats
    /// </summary>
    /// <param name="av"></param>
    /// <returns></returns>
    /// <exception cref="Exception"></exception>
    public static int ftchis(Aval av)
    {
      Exception e;
      int rc = ftchis(av, out e);
      if (e == null) return rc;
      throw (e);
    }

    /// <summary>
    /// Convert Aval to long using Comparison Tolerance for comparing floats
    /// </summary>
    /// <param name="av"></param>
    /// <returns></returns>
    /// <exception cref="Exception"></exception>
    public static long ftchls(Aval av)
    {
      long rc;
      Exception e;
      rc = ftchls(av, out e);
      if (e == null) return rc;
      throw (e);
    }

    /// <summary>
    /// Convert Aval to integer using Comparison Tolerance for comparing floats
    /// </summary>
    /// <param name="av"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    public static int ftchis(Aval av, out Exception e)
    {
      e = null;

      // A scalar or a one-item vector is accepted. A higher rank reports RankError, and any count
      // other than one reports LengthError.
      if (av.Rank > 1)
      {
        e = new RankError("");
        return 0;
      }
      if (av.Nelm != 1)
      {
        e = new LengthError("");
        return 0;
      }

      var t=av.Type;
      if (DT.Int == t)
      {
        return av.IntValues[0];
      }

      if (DT.Double == t) //double
      {
        int i;
        // Doubles go through isnearint, so a tolerance applies and the magnitude must be below
        // 2^31.
        if (isnearint(av.DoubleValues[0], out i)) { return i; }

        e = new DomainError("");
        return 0;
      }
      if (DT.Bool == t)
      {
        return av.BoolValues.GetInt(0);
      }
      
      e = new DomainError("");
      return 0;
    }

    public static long ftchls(Aval av, out Exception e)
    {
      e = null;
      if (av.Rank > 1)
      {
        e = new RankError("");
        return 0;
      }
      if (av.Nelm != 1)
      {
        e = new LengthError("");
        return 0;
      }

      var t=av.Type;
      if (DT.Int == t)
      {
        return av.IntValues[0];
      }

      if (DT.Double == t)
      {
        long i;
        // integralfloat returns -1 for negative integers and 1 for non-negative ones, so any
        // nonzero result counts as success.
        var rc=integralfloat(av.DoubleValues[0], out i);
        if (rc != 0) return i;

        e = new DomainError("");
        return 0;
      }
      if (DT.Bool == t)
      {
        return av.BoolValues.GetInt(0);
      }
      
      e = new DomainError("");
      return 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int getis(Aval av)
    {
      return ftchis(av);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long getls(Aval av)
    {
      return ftchls(av);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int getis(Aval av, out Exception e)
    {
      return ftchis(av, out e);
    }

    public static bool CheckBool(int i)
    {
      if (i == 1) return true;

      if (i == 0) return false;

      throw new DomainError("");
    }

    /// <summary>
    /// Going through CheckInt lets a double that is near 0 or 1 count as a boolean.
    /// </summary>
    public static bool CheckBool(double d)
    {
      return CheckBool(CheckInt(d));
    }

    public static int CheckInt(double d)
    {
      int n;
      if (isnearint(d, out n)) { return n; }
      DomainError.Throw("");
      return 0;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int CheckIntOverflow(double d)
    {
      int n;
      if (isnearint(d, out n)) { return n; }

      // This uses the same tolerant test as CheckInt but raises OverflowException instead of
      // DomainError.
      ThrowOverflowException();
      return 0;
    }

    public static void ThrowOverflowException()
    {
      throw new OverflowException();
    }

    public static long CheckLong(double d)
    {
      long n;
      if (isnearlong(d, out n)) { return n; }
      throw new DomainError("");
    }

    public static uint CheckUInt(long n)
    {
      if (n < 0 || n > uint.MaxValue)
        throw new DomainError("");

      return (uint)n;

    }
    public static uint CheckUInt(double d)
    {
      long n;
      // The value must pass isnearlong and be non-negative, or DomainError is thrown.
      if (!(isnearlong(d, out n) && n >= 0) || n > uint.MaxValue)
        throw new DomainError("");

      return (uint)n;
    }

    public static int CheckInt(double d, out Exception e)
    {
      int n;
      if (isnearint(d, out n))
      {
        e = null; return n;
      }
      e = new DomainError("");
      return 0;
    }

    public static double getds(Aval av)
    {
      Exception e;
      double rc = getds(av, out e);
      if (e == null) return rc;
      throw e;
    }

    public static double getds(Aval av, out Exception e)
    {
      e = null;
      if (av.Rank > 1)
      {
        e = new RankError("");
        return 0;
      }
      if (av.Nelm != 1)
      {
        e = new LengthError("");
        return 0;
      }

      var t=av.Type;
      if (DT.Double == t)
      {
        return av.DoubleValues[0];
      }
      if (DT.Int == t)
      {
        return av.IntValues[0];
      }
      if (DT.Bool == t)
      {
        return av.BoolValues.GetInt(0);
      }
      
      e = new DomainError("");
      return 0;
    }

    public static bool getbs(Aval av)
    {
      Exception e;
      bool rc = getbs(av, out e);
      if (e == null) return rc;
      throw e;
    }

    public static bool getbs(Aval av, out Exception e)
    {
      e = null;
      if (av.Rank > 1)
      {
        e = new RankError("");
        return false;
      }
      if (av.Nelm != 1)
      {
        e = new LengthError("");
        return false;
      }

      var t=av.Type;
      if (DT.Double == t)
      {
        // For Double and Int elements, CheckBool throws DomainError for anything other than 0 or 1
        // instead of setting e.
        return CheckBool(av.DoubleValues[0]);
      }
      if (DT.Int == t)
      {
        return CheckBool(av.IntValues[0]);
      }
      if (DT.Bool == t)
      {
        return av.BoolValues[0];
      }
      
      e = new DomainError("");
      return false;
    }

    public static int TimesLimit(int a, int b)
    {
      try
      {
        return checked(a * b);
      }
      catch
      {
        throw new LimitError("");
      }
    }

    public static int PlusLimit(int a, int b)
    {
      try
      {
        return checked(a + b);
      }
      catch
      {
        throw new LimitError("");
      }
    }

    public static int TimesLimit(int a, int b, ref bool blowup)
    {
      blowup = false;
      // Because the product of two ints always fits in a long, overflow shows up as a value
      // outside the int range. For example, 65536 × 65536 = 2^32 sets blowup.
      long c = (long)a * b;
      if (c > int.MaxValue || c < int.MinValue) { blowup = true; return 0; }
      return (int)c;
    }

    public static int PlusLimit(int a, int b, ref bool blowup)
    {
      blowup = false;
      long c = (long)a + (long)b;
      if (c > int.MaxValue || c < int.MinValue) { blowup = true; return 0; }
      return (int)c;
    }

    public static int[] AsInt(long[] longs)
    {
      var n = new int[longs.Length];
      for (int i = 0; i < longs.Length; i++)
      {
        // Each element must survive the narrowing unchanged, or the whole conversion raises
        // LimitError.
        n[i] = (int)longs[i];
        if (n[i] != longs[i]) { throw new LimitError(""); }
      }

      return n;
    }

    public static int AsInt(long n)
    {
      int i = (int)n;
      if (i != n) { throw new LimitError(""); }
      return i;
    }

    public static long[] AsLong(int[] a)
    {
      var n = new long[a.Length];
      for (int i = 0; i < a.Length; i++)
      {
        n[i] = (long)a[i];
      }
      return n;
    }
    
    public static long[] AsLong(bool[] a)
    {
      var n = new long[a.Length];
      for (int i = 0; i < a.Length; i++)
      {
        n[i] = (long)(a[i] ? 1 : 0);
      }
      return n;
    }
    
    public static long[] AsLong(double[] a)
    {
      var n = new long[a.Length];
      for (int i = 0; i < a.Length; i++)
      {
        n[i] = AsLong(a[i]);
      }
      return n;
    }
    
    public static long AsLong(double a)
    {
      long n = (long)a;
      // A fractional value such as 2.5 casts to 2, which differs from 2.5, so it raises
      // LimitError.
      if (n != a) { throw new LimitError(""); }
      return n;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double Check(double a)
    {
      // An exponent field of all zeros means zero or a subnormal, which is flushed to +0. An
      // exponent field of all ones means infinity or NaN, which raises LimitError here and
      // DomainError in CheckDomain.
      var d = BitConverter.DoubleToInt64Bits(a) & Num.ExponentBits;
      switch (d)
      {
        case 0x0: a = 0; break;
        case Num.ExponentBits: LimitError.Throw(); break;
      }

      return a;
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double CheckDomain(double a)
    {
      var d = BitConverter.DoubleToInt64Bits(a) & Num.ExponentBits;
      switch (d)
      {
        case 0x0: a = 0; break;
        case Num.ExponentBits: DomainError.Throw(""); break;
      }

      return a;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Check(ref double a)
    {
      var d = BitConverter.DoubleToInt64Bits(a) & Num.ExponentBits;
      switch (d)
      {
        case 0x0: a = 0; break;
        case Num.ExponentBits: LimitError.Throw(); break;
      }
    }

    /// <summary>
    /// Parses a single number from chars.
    /// </summary>
    /// <param name="chars"></param>
    /// <exception cref="LimitError">Thrown if an overflow occurs.</exception>
    /// <exception cref="SyntaxError">Thrown if a token does not exist.</exception>
    public static DT ParseNum(Chars chars, out double num)
    {
      try
      {
        if (chars[0] == '0')
        {
          switch (chars[1])
          {
            case 'X':
            case 'x':
              // The 0x and 0b prefixes are both gated by EnableHexX.
              if (!DataLimits.EnableHexX) throw new SyntaxError("");
              {
                var dt = ParseHex(chars.Substring(2), out var n);
                // Up to 8 hex digits give Int, and the unchecked cast keeps the low 32 bits, so
                // 0xFFFFFFFF becomes -1.
                num = dt == DT.Int ? (int)n : (double)n;
                return dt;
              }

            case 'B':
            case 'b':
              if (!DataLimits.EnableHexX) throw new SyntaxError("");
              {
                var dt2 = ParseBin(chars.Substring(2), out var n);
                num = dt2 == DT.Int ? (int)n : (double)n;
                return dt2;
              }

            case 'R':
            case 'r':
              if (!DataLimits.EnableHexR) throw new SyntaxError("");
              {
                // The digits are padded on the right to 16 and read as the raw bit pattern of a
                // double. For example, 0r4 becomes 0x4000000000000000, which is 2.0.
                var s = chars.Substring(2);
                int l = s.Length;
                if (l < 16)
                {
                  s += new string('0', 16 - l);
                }
                ParseHex(s, out ulong n);
                num = BitConverter.Int64BitsToDouble((long)n);
                return DT.Double;
              }
          }
        }
        string text = chars.ToString();
        if (text.Contains(CC.NEG_STRING))
        {
          var charArray = text.ToCharArray();
          int i = chars.Length;
          int j = 0;
          while (j < i)
          {
            if (charArray[j] == '\u00AF')
            {
              charArray[j] = '-';
            }
            j++;
          }
          text = new string(charArray);
        }

        num = double.Parse(text, InvariantCulture);
        int n2 = (int)num;
        // Integral values that fit in an int are typed as Bool when they are 0 or 1 and as Int
        // otherwise. So "1" gives Bool, while "2" and "-1" give Int.
        if (n2 == num) { return n2 < 0 || n2 > 1 ? DT.Int : DT.Bool; }

        // Non-integers are checked for infinity and subnormals before they are typed as Double.
        num = Check(num);
        return DT.Double;
      }
      catch (OverflowException)
      {throw new LimitError("");}
      catch (LimitError)
      {throw;}
      catch { throw new SyntaxError(""); }
    }

    public static Aval ParseNums(string s)
    {
      try
      {
        int si = 0;
        var ch = new Chars(s);
        var a = ParseNums(ch, ref si, true);
        // The parsed array is returned only when the next character is 0, the end marker this code
        // tests for. Otherwise, and on SyntaxError, the result is null.
        if (ch[si] == 0) return a;
      }
      catch (SyntaxError) { }
      return null;
    }

    static bool IsMinusSign(char ch, ref ParseOptions a)
    {
      return ch == '\u00AF' || a.lowMinus && ch == '-';
    }

    internal static bool IsBlank(char ch)
    {
      return ch == ' ' || ch == '\t';
    }

    internal static bool IsNameChar(char ch)
    {
      // Accepts ASCII letters plus two extra symbols. A number that directly touches one of these
      // is a syntax error.
      return ('A' <= ch && ch <= 'Z') || ('a' <= ch && ch <= 'z')
        || ch == '\u2206' || ch == '\u2359';
    }

    /// <summary>
    /// Parse the numbers starting at offset in chars
    /// </summary>
    /// <param name="lowMinus">Allow ASCII minus sign for number too</param>
    /// <exception cref="Exception"></exception>
    public static Aval ParseNums(Chars chars, ref int offset, bool lowMinus = false)
    {
      ParseOptions a;
      a.lowMinus = lowMinus;
      chars.SkipWhite(ref offset);
      var ch = chars[offset];
      // If the first non-blank character cannot begin a number, SyntaxError is thrown at the end
      // of the method instead of null being returned.
      if (char.IsDigit(ch) || IsMinusSign(ch, ref a) || ch == '.')
      {
        var values = new List<double>();
        // dtype only widens, from Bool to Int to Double, and the widest token decides the type of
        // the whole result.
        DT dtype = DT.Bool;
        int i = offset;
        int si;
        int oi;
        int ip;
        si = i;
        try
        {
          while (true)
          {
            oi = i;
            ch = chars[i];
            if (IsMinusSign(ch, ref a)) { i++; }
            int nd = 0;
            ip = i;
            for (; ; i++)
            {
              ch = chars[i];
              if (char.IsDigit(ch)) { continue; }
              if (ch == '.') { nd++; }
              else break;
            }
            // A token must contain at least one digit and at most one '.'.
            if (i == ip + nd)
              throw new SyntaxError("");
            if (nd > 1)
              throw new SyntaxError("");

            ch = chars[i];
            if ('E' == ch || (a.lowMinus && 'e' == ch))
            {
              i++;
              if (IsMinusSign(chars[i], ref a))
              {
                i++;
              }
              ip = i;
              while (char.IsDigit(chars[i]))
              {
                i++;
              }
              // An exponent marker must be followed by at least one digit, with an optional minus
              // sign before them.
              if (ip >= i)
                throw new SyntaxError("");
            }
            else
            {
              switch (ch)
              {
                case 'X':
                case 'x':
                case 'R':
                case 'r':
                  // A prefix is allowed only when the token so far is a single '0' with no minus
                  // sign, as in 0x1F, and at least one valid digit must follow it.
                  if (i != (oi + 1) || chars[i - 1] != '0')
                    throw new SyntaxError("");//allow hex numbers and hex doubles
                  ch = chars[++i];
                  int n = 0;
                  while (Uri.IsHexDigit(ch))
                  {
                    ch = chars[++i];
                    n++;
                  }
                  if (n == 0)
                    throw new SyntaxError("");
                  break;
                case 'B':
                case 'b':
                  if (i != (oi + 1) || chars[i - 1] != '0')
                    throw new SyntaxError("");//allow binary numbers
                  ch = chars[++i];
                  int on = 0;
                  while (ch == '0' || ch == '1')
                  {
                    ch = chars[++i];
                    on++;
                  }
                  if (on == 0)
                    throw new SyntaxError("");
                  break;
              }
            }

            DT dt;
            double d;
            try
            {
              // Only this token's span is handed to ParseNum. A LimitError from it is not a
              // SyntaxError, so it escapes this method after i is stepped back.
              dt = ParseNum(new Chars(chars, oi, i - oi), out d);
              switch (dt)
              {
                case DT.Bool:
                  break;
                case DT.Int:
                  if (dtype == DT.Bool)
                  {
                    dtype = DT.Int;
                  }
                  break;
                case DT.Double:
                  dtype = DT.Double;
                  break;
                default:
                  throw new SyntaxError("");
              }
            }
            catch //set i back so ., a, b print correctly
            { 
              i--;
              throw; }
            values.Add(d);
            // ip marks the end of the last token accepted, and the constant shortcuts below use
            // it.
            ip = i;
            ch = chars[i];
            if (IsBlank(ch))
            {
              do
              {
                ch = chars[++i];
              } while (IsBlank(ch));

              // After blanks, a new token must start with a digit, a minus sign, or '.' followed
              // by a digit. Anything else ends the list.
              if (char.IsDigit(ch)
                || IsMinusSign(ch, ref a) ||
                (ch == '.' && char.IsDigit(chars[i + 1])))
              {
                continue;
              }
            }
            else if (IsMinusSign(ch, ref a) || ch == '.' || IsNameChar(ch))
            {
              throw new SyntaxError("");
            }
            break;
          }

          // offset is left past any trailing blanks after the last number.
          offset = i;

          ch = chars[si];
          // A whole literal of "0", "1" or "2", or a minus sign followed by 1 or 2, returns a
          // shared constant instead of a new Aval.
          if (ip - si == 1)
          {
            if (ch == '0')
              return Aval.Const(MC.MCZERO);
            if (ch == '1')
              return Aval.Const(MC.MCONE);
            if (ch == '2')
              return Aval.Const(MC.MCTWO);
          }
          else if (ip - si == 2 && IsMinusSign(ch, ref a))
          {
            ch = chars[si + 1];
            if (ch == '1')
              return Aval.Const(MC.MCNEGONE);
            if (ch == '2')
              return Aval.Const(MC.MCNEGTWO);
          }

          var count = values.Count;
          switch (dtype)
          {
            case DT.Bool:
              // Bool values are only 0 or 1, so comparing with 1 recovers each bit.
              if (count == 1) return Aval.Const(values.First() == 1);

              var xv = BoolArray.New(count);
              for (int i0 = 0; i0 < count; i0++)
              {
                xv[i0] = values[i0] == 1;
              }

              return new Aval(xv);

            case DT.Int:
              if (count == 1) return new Aval((int)values.First());

              var vri = new int[count];
              for (int i0 = 0; i0 < count; i0++)
              {
                vri[i0] = (int)values[i0];
              }

              return new Aval(vri);

            case DT.Double:
              if (values.Count == 1) return new Aval(values.First());
              return new Aval(values);

            default:
              throw new SyntaxError("");
          }
        }
        catch (SyntaxError)
        {
          offset = i;
          return null;
        }
      }
      throw new SyntaxError("");
    }

    /// <summary>
    /// Parse an ulong value from a string.
    /// </summary>
    /// <returns>Integer if value fits in int, Double if it is larger.</returns>
    /// <exception cref="LimitError"></exception>
    /// <exception cref="SyntaxError"></exception>
    internal static DT ParseHex(string s, out ulong num)
    {
      try
      {
        num = Convert.ToUInt64(s, 16);

        // The type depends on the digit count, not on the value, so "000000001" has 9 digits and
        // is typed as Double.
        if (s.Length > 8)
        {
          return DT.Double;
        }
        return DT.Int;
      }
      catch (OverflowException)
      {
        throw new LimitError("");
      }
      catch { throw new SyntaxError(""); }
    }

    /// <summary>
    /// Parse an ulong value from a string.
    /// </summary>
    /// <returns>Integer if value fits in int, Double if it is larger.</returns>
    /// <exception cref="LimitError"></exception>
    /// <exception cref="SyntaxError"></exception>
    internal static DT ParseBin(string s, out ulong num)
    {
      try
      {
        num = Convert.ToUInt64(s, 2);

        // More than 32 binary digits give Double, whatever the value.
        if (s.Length > 32)
        {
          return DT.Double;
        }
        return DT.Int;
      }
      catch (OverflowException)
      {
        throw new LimitError("");
      }
      catch { throw new SyntaxError(""); }
    }

    //Evaluate polynomial with x and coefficient list aa
    public static double wpoly(double x, double[] aa, long n)
    {
      long i;
      double sumih;

      // Evaluates by Horner's rule, with aa[n] as the highest coefficient. For x = 2 and aa = {1,
      // 2, 3} with n = 2, the steps are 3, then 3·2 + 2 = 8, then 8·2 + 1 = 17.
      i = n;
      sumih = aa[i--];
      while (i >= 0) { sumih = sumih * x + aa[i--]; }

      return (sumih);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void copyLongs(int[] pT, int offsetpT, int[] pS, int offsetpS, int n)
    {
      // Copies n ints one by one. When n is zero or negative, nothing is copied.
      while ((n=n-1)>=0)
      {
        pT[offsetpT] = pS[offsetpS];
        offsetpT++; offsetpS++;
      }
    }

    /// <summary>
    /// Product of count shape entries starting at offset, leaving out the one at index skip. An
    /// overflow saturates to int.MaxValue unless a zero was already multiplied in. Any product
    /// above Aval.MaxNelm raises LimitError.
    /// </summary>
    internal static int mulshape(int[] shape, int offset, int count, int skip = -1)
    {
      int p = 1; int i;
      for (i = 0; i < count; i++, offset++)
      {
        // skip counts from the start of the range, not from index 0 of shape. For {2, 3, 4} with
        // offset 0, count 3 and skip 1, the result is 8.
        if (i == skip) continue;
        var v = shape[offset];
        try
        {
          p = checked(p * v);
        }
        catch
        {
          /* detected overflow */
          if (p != 0) { p = int.MaxValue; }
        }
      }

      if (p > Aval.MaxNelm) { throw new  LimitError(""); }

      return p;
    }

    internal static int wmulle(int a, int b)
    {
      // Negative factors are refused outright before the overflow-checked product.
      if (a < 0 || b < 0) { throw new LimitError(""); }
      return TimesLimit(a, b);
    }

    internal static int ftoint(double x)
    {

      // Only exact integers from 0 to dMaxInt pass. No tolerance is applied.
      if (x > DataLimits.dMaxInt || x < 0) { throw new DomainError(""); }
      if (!isexint(x)) { throw new DomainError(""); }

      return (int)(x);
    }

    public static short SwapLittleToBigEndian(short a)
    {
      ushort k = (ushort)a;
      // The value is widened as ushort, so shifting right brings in no sign bits. For example,
      // 0x1234 becomes 0x3412.
      return (short)((k << 8) | (k >> 8));
    }
  }
}
