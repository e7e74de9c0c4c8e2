using BrideTo.Data;
using System;
using System.Text;

namespace BrideTo.Core;

partial class Quad
{
    #region ⎕FFILE
    [DevStatus(Q.FFLUSH, "CodeBy: Alex", "Done", "TestBy: Alex")]
    internal static Aval FFLUSH(Apl apl, Aval avLeft, Aval avRight) { return apl.LegacyFiles.FFLUSH(avLeft, avRight); }

    [DevStatus(Q.FHIST, "CodeBy: Alex", "Done")]
    internal static Aval FHIST(Apl apl, Aval left, Aval right) { return apl.LegacyFiles.FHIST(left, right); }

    [DevStatus(Q.FHOLD, "CodeBy: Alex", "Done", "TestBy: Sam")]
    internal static Aval FHOLD(Apl apl, Aval left, Aval right) { return apl.LegacyFiles.FHOLD(left, right); }

    [DevStatus(Q.FI, "CodeBy: Alex", "Done")]
    internal static Aval FI(Apl apl, Aval left, Aval right)
    {
        var fields = ViFiSub(right);
        // When no fields are counted, the result is a float 0 and the input is not scanned.
        return fields == 0 ? new Aval(DT.Double, 0) : FiSub(apl, right.GetChars(), fields, false);
    }

    internal static int ViFiSub(Aval right)
    {
        if (right.Rank > 1)
            throw new RankError();

        // get number of fields
        int fields;
        if (right.Nelm == 0)
            fields = 0;
        else
        {
            switch (right.Type)
            {
                case DT.Zc:
                case DT.Char:
                case DT.String:
                    fields = FldCount(right.GetString());
                    break;
                default:
                    throw new DomainError();
            }
        }
        return fields;
    }
    /// <summary>
    /// Fields are runs separated by spaces only, so tabs do not split fields. For example, " 1  2 x
    /// " counts 3.
    /// </summary>
    internal static int FldCount(string text) { return text.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length; }

    /// <summary>
    /// Every field becomes a double, and a field that fails to scan gives 0. The vector is then
    /// coerced to the narrowest type seen, BIT, then INT, then FLOAT. If errFlag is set and an
    /// error is pending, null is returned instead.
    /// </summary>
    internal static Aval? FiSub(Apl apl, Chars input, int count, bool errFlag)
    {
        int ip = 0;
        double np = 0;
        int isp = 0;
        DT type = DT.Bool;
        int k = 0;
        Aval v = new(DT.Double, count);
        double[] vectorData = v.DoubleValues;

        while ((count = count - 1) >= 0)
        {
            // This relies on the field count from FldCount, so that a non-space character still
            // remains before the end of the input.
            while (input[ip] == ' ')
                ip++;
            // A number is accepted only when it is followed by a space or the end of the input. So
            // "12a" becomes 0 and is skipped.
            if (ScanNum(apl, input, ref ip, ref np, ref isp, errFlag, true) != 0 && (ip >= input.Length || input[ip] == ' '))
            {
                switch (type)
                {
                    case DT.Bool:
                        // isp is the exponent that ScanNum reports. Anything other than a plain 0
                        // or 1 with exponent 0 moves the type up to INT and is checked again
                        // there.
                        if (np != 0 && np != 1 || isp != 0)
                        {
                            type = DT.Int;
                            goto case DT.Int;
                        }
                        break;

                    case DT.Int:
                        // A negative exponent means the number is fractional, and a value outside
                        // the int range is also kept as FLOAT.
                        if (isp < 0 || np > (double)int.MaxValue || np < (double)int.MinValue)
                            type = DT.Double;
                        break;
                }

                vectorData[k++] = np;
            }
            else
            {
                if (apl.Abend == E.NOERROR)
                {
                    vectorData[k++] = 0.0;

                    // Skip to next space or EOL
                    while (ip < input.Length && input[ip] != ' ')
                        ip++;
                }
                else if (errFlag)
                    // Allow ErrAssValue failure to be caught in the calling function.
                    return null;
            }
        }

        if (type != DT.Double)
        {
            v = Coercion.Coerce(apl, v, type, ConvFlag.NOERR);
        }

        return v;
    }

    /// <summary>
    /// This returns 1 on success and moves ip past the number. np receives the value and nsp
    /// receives the decimal exponent, or -1 when the value is not an int. It returns 0 on bad
    /// syntax or when the result is outside the limits. '¯' is always a sign, and '-' is a sign
    /// only when minusFlag is set.
    /// </summary>
    internal static int ScanNum(Apl apl, Chars input, ref int ip, ref double np, ref int nsp, bool errFlag, bool minusFlag)
    {
        //Double until converted to int or DOMAIN ERROR if not valid.
        double result = 0;

        //Sign : 0 for positive, 1 for negative using minus or for hex conversion.
        int sign = 0;

        int exponent = 0;

        var sa = ip; //where current number starts in the input.

        if (input[sa] == '¯' || (input[sa] == '-' && minusFlag))
        {
            sign = 1;
            sa++;
        }

        int nd = 0; // Start assuming integer
        int ii = input.Length;

        int k = 0;          // Number of underflow/overflow digits
        int isReal = 0; // Flag for fractional part

        int d;
        nd = 0;
        int sd = sa;
        while (sa < ii)
        {
            if (Parser.IsDig(input[sa]))
            {
                // Leading zeros are dropped. Zeros after a significant digit are held in k and
                // applied together when the next nonzero digit arrives.
                if (input[sa] == '0')
                {
                    if (nd > 0)
                    {
                        k++;
                        nd++;
                    }
                }
                else
                {
                    //Do not accept if over 20 significant digits as this cannot convert to a double properly.
                    if (nd < 20)
                    {
                        // Scale if underflowing/overflowing
                        if (k > 0)
                        {
                            result *= Fmt.powten(k);
                            k = 0;
                        }
                        result = result * 10 + (input[sa] - '0');
                    }
                    else
                    {
                        k++;
                    }
                    nd++;
                }
                // Each digit after the decimal point lowers the exponent, so "1.25" scans as 125
                // with exponent -2.
                if (isReal != 0)
                    exponent--;
            }
            else if (input[sa] == '.')
            {
                if (isReal != 0)
                    goto error;
                isReal = 1;
            }
            else
                break;
            sa++;
        }
        exponent += k;

        // Text with no digits at all, either empty or just ".", is an error.
        if ((sa - sd) == isReal)
        {
            // No actual number was found. Raise an error and exit the method.
            goto error;
        }

        if (sa < ii)
        {
            if (input[sa] == 'E')
            {
                int minus;
                int num;
                int digs;

                //Exponent portion.
                minus = 0;
                num = 0;
                sa += 1;
                if (input[sa] == '¯' || (input[sa] == '-' && minusFlag))
                {
                    minus = 1;
                    sa += 1;
                }
                sd = sa;
                while (sa < ii && input[sa] == '0')
                {
                    sa += 1;
                }
                digs = sa;
                while (sa < ii && Parser.IsDig(input[sa]))
                {
                    num = num * 10 + (input[sa] - '0');
                    sa += 1;
                }
                if (sd == sa)
                {
                    // No actual number was found. Raise an error and exit the method.
                    goto error;
                }
                if (minus != 0)
                    num = -num;
                // An exponent with more than 9 digits would overflow int. A negative one is forced
                // to -360 so that it ends up as zero, and a positive one is an error.
                if (sa - digs > 9)
                {
                    // This intentionally allows iterative scaling to retain precision. Underflow or overflow will be checked before return.
                    if (minus != 0)
                    {
                        exponent = 0;
                        num = -360;
                    }
                    else
                    {
                        goto error;
                    }
                }
                exponent += num;
            }
            else if (Limits.EnableHexX && (input[sa] == 'X' || input[sa] == 'x') || Limits.EnableHexR && (input[sa] == 'Z' || input[sa] == 'z'))
            {
                bool isIntegerResult = input[sa] == 'X' || input[sa] == 'x';
                ulong hex = 0;

                //Two flags need to be true. No int in the result, there is no negative sign in the result.
                if (!(nd == 0 && sign == 0) || !(sa == (sd + 1)))
                    goto error;
                sa++; // move past X or Z
                while (sa < ii && Uri.IsHexDigit(input[sa]))
                {
                    if (++nd > 16)
                        goto error;
                    d = char.ToUpper(input[sa]);
                    d = d < 'A' ? d - '0' : d - 'A' + 10;
                    hex = (hex << 4) | (ushort)d;
                    sa++;
                }
                if (nd == 0)
                    goto error;

                if (isIntegerResult)
                {
                    // Up to 8 hex digits are cast to int, so 0xFFFFFFFF reads as -1. More digits
                    // give an unsigned double, flagged as not an int.
                    if (nd <= 8)
                    {
                        np = (int)hex;
                        nsp = 1;
                    }
                    else
                    {
                        // Larger than will fit in a 32 bit int. Convert to double and label as fractional.
                        np = hex;
                        nsp = -1;
                    }
                }
                else
                {
                    // We need to expand out the nd to 16 digits. As hex might not have a full 16 digits of precision.
                    if (nd > 16)
                        goto error;
                    // A Z value is left-justified to 16 hex digits. So 0z1 becomes
                    // 0x1000000000000000 before conversion.
                    if (nd < 16)
                        hex <<= (16 - nd) << 2;
                    np = Convert.ToDouble(hex);
                    nsp = -1; // Always fractional result for ZHEX.
                }

                ip = sa;
                return 1;
            }
            else if (Limits.EnableHexX && (input[sa] == 'B' || input[sa] == 'b'))
            {
                ulong bin = 0;

                //Two flags need to be true. No int in the result, there is no negative sign in the result.
                if (!(nd == 0 && sign == 0) || !(sa == (sd + 1)))
                    goto error;
                sa++; // move past B or b
                while (sa < ii && (input[sa] == '0' || input[sa] == '1'))
                {
                    if (++nd > 64)
                        goto error;
                    d = input[sa] == '1' ? 1 : 0;
                    if (d == 1)
                        bin = (bin << 1) | 1;
                    else
                        bin <<= 1;
                    sa++;
                }
                if (Parser.IsDig(input[sa]))
                    goto error;
                if (nd == 0)
                    goto error;
                // Up to 32 bits are cast to int, so 32 one-bits give -1. Longer values become a
                // double.
                if (nd <= 32)
                {
                    np = (int)bin;
                    nsp = 1;
                }
                else
                {
                    // Larger than will fit in a 32 bit int. Convert to double and label as fractional.
                    np = bin;
                    nsp = -1;
                }
                ip = sa;
                return 1;
            }
        }

        if (exponent < 0)
        {
            // Dividing by 10^n for n ≤ 308 stays finite. A larger n would make powten overflow to
            // infinity and the result would collapse to 0.
            if (exponent >= -308)
            {
                // Good enough for most doubles. Do not use whole precision ✯E⁻308 or Zeros and Infinity happens.
                result /= Fmt.powten(-exponent);
            }
            else if (exponent < -328)
            {
                // 5ᵉ¯330 or after will display as ✯0.
                result = 0;
            }
            else
            {
                // This is ✯E-328 to ✯E-309 and is sometimes difficult to generate "round-trip displayable" results for.
                // We can use a scaling factor or do ✯E20 in steps of 10 then E⁻328 in steps of two. Which will produce a representation.
                // We multiple by 10E20 so as to not generate zero or infinity prematurely then scale down to final result.
                result /= Fmt.powten(20);
                result /= Fmt.powten(-20 - exponent);
            }
        }
        else if (exponent > 0)
        {
            // A positive exponent above 308 is always out of double range, so it is rejected here.
            if (exponent > 308)
                // This definitely causes infinity.
                goto error;
            result *= Fmt.powten(exponent);
        }


        if (sign != 0)
            result = -result;
        ip = sa;

        // Check limits
        try
        {
            np = Num.Check(result);
        }
        catch (LimitError)
        {
            // Value is 4.9E-324 through 1.79...E+308.
            return 0;
        }
        nsp = exponent;
        // An exponent of 0 or more still marks the value as not an int when it is outside the int
        // range.
        if (nsp >= 0 && (result < int.MinValue || result > int.MaxValue))
            nsp = -1;
        return 1;
error:
        return 0;
    }
    #endregion ⎕FFILE
}
