/*
 * Holds typed scalar kernels for plus, power, query (roll) and residue, plus two kernels that work
 * along the middle axis of a boolean argument. Each kernel name ends in letters for its operand
 * types and then its result type (b bool, i int, d double, a Aval, s string), and a final A marks
 * an extra Apl parameter. Kernels on plain scalars compute the result directly in C#. Any form
 * with an Aval operand wraps its scalar operand as an Aval and passes the work to Dyadic or
 * Monadic with the matching DSF or MSF code. ZipsORbb and Fast_ZiprPLUSbi read their argument as a
 * flattened nLeading × nScan × nTrailing block and step through it with stride nTrailing, using a
 * cursor path when nTrailing is 1.
 */
using System;
using System.Runtime.CompilerServices;
using BrideTo.Data;

namespace BrideTo.Core;
public partial class Prim
{
    internal static void ZipsORbb(Aval r, Aval z, int nLeading, int nScan, int nTrailing)
    {
        BoolArray op1 = r.BoolValues;
        // In the strided path, the source and result bit arrays are both addressed with the same
        // index j.
        BoolArray res = z.BoolValues;

        // When nTrailing is 1, each scan line is contiguous, so the BoolCs cursors can handle
        // whole runs instead of single bits.
        if (nTrailing == 1)
        {
            BoolCs a = new(op1), b = new(res);
            int ai = 0;

            while (nLeading-- > 0)
            {
                // Only a is repositioned at the start of each line; b keeps appending, so the
                // result is written strictly in line order.
                a.ArgIndex = ai;
                // k counts the zero bits at the start of the line, so a k equal to nScan means the
                // line has no set bit.
                int k = a.ScanZeros(nScan);

                if (k < nScan)
                {
                    b.Fill(0, k);
                    b.Fill(CELLP, nScan - k);
                }
                else
                    b.Fill(0, nScan);
                // With no trailing axis, consecutive lines sit nScan positions apart in the
                // source.
                ai += nScan;
            }

            // Runs once, after every line has been written through b.
            b.FinishRes();

            return;
        }

        int s = nScan - 1;
        // nTs is the distance from the end of one column walk to the start of the next block.
        int nTs = s * nTrailing;
        int j = 0, zj;

        // Decrementing before the test runs the body exactly nLeading times, and not at all when
        // nLeading is zero or less.
        while (!((nLeading = nLeading - 1) < 0))
        {
            int nT = nTrailing;
            while (!((nT = nT - 1) < 0))
            {
                // zj keeps the column start, so the walk can come back to it after striding down
                // the scan axis.
                zj = j;
                int i = nScan;
                // This loop clears result bits while the source is zero. It stops at the first set
                // bit without advancing, so that bit is handled by the next loop.
                while (i > 0)
                {
                    if (op1.GetInt(j) == 0) res.ClearBit(j);
                    else break;

                    i--; j += nTrailing;
                }
                // Every position from the first set bit onward is set, whatever the source holds
                // there.
                while (i > 0)
                {
                    res.SetBit(j);
                    i--; j += nTrailing;
                }
                j = zj + 1;     // Step to next bit
            }

            // After nTrailing columns, j sits nTrailing past the block start, and adding nTs moves
            // it to the next block. With nScan 3 and nTrailing 2, j reaches 2, then 2 + 4 gives 6,
            // which is the size of one block.
            j += nTs;
        }

        return;
    }

    #region Scalar fns

    /// <summary>
    /// Concatenates two string operands.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(56, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static string PLUSsss(string left, string right) => left + right;
    /// <summary>
    /// checked makes an int overflow throw OverflowException instead of wrapping. ToInt turns each
    /// bool into 0 or 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(67, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static int PLUSbbi(bool left, bool right) => checked(ToInt(left) + ToInt(right));
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(73, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static int PLUSbii(bool left, int right) => checked(ToInt(left) + right);
    /// <summary>
    /// Adds 1 only when left is true. Unlike PLUSddd, the sum is not passed through Num.Check.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(79, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static double PLUSbdd(bool left, double right) => left ? 1 + right : right;
    /// <summary>
    /// Wraps the scalar with Aval.Const for a bool, or with new Aval for an int or double, then
    /// defers to Dyadic with DSF.PLUS.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(85, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static Aval PLUSbaaA(bool left, Aval right, Apl apl) => Dyadic(apl, DSF.PLUS, Aval.Const(left), right, true);
    /// <summary>
    /// Takes the same operands as PLUSbii but adds them in double, so the sum cannot overflow.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(91, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static double PLUSbid(bool left, int right) => ToDouble(left) + ToDouble(right);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(103, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static int PLUSibi(int left, bool right) => checked(left + ToInt(right));
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(109, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static int PLUSiii(int left, int right) => checked(left + right);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(115, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static double PLUSidd(int left, double right) => left + right;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(121, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static Aval PLUSiaaA(int left, Aval right, Apl apl) => Dyadic(apl, DSF.PLUS, new Aval(left), right, true);
    /// <summary>
    /// The 1d literal makes this a floating addition, so left + 1 cannot overflow int.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(127, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static double PLUSibd(int left, bool right) => right ? left + 1d : left;
    /// <summary>
    /// Both ints are widened before the addition, so int.MaxValue + 1 gives 2147483648 here, where
    /// PLUSiii would throw OverflowException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(133, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static double PLUSiid(int left, int right) => ToDouble(left) + ToDouble(right);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(144, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static double PLUSdbd(double left, bool right) => right ? left + 1 : left;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(150, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static double PLUSdid(double left, int right) => left + ToDouble(right);
    /// <summary>
    /// This is the only double-valued plus kernel that passes its sum through Num.Check, and the
    /// only public plus kernel.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(156, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] public static double PLUSddd(double left, double right) => Num.Check(left + right);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(162, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static Aval PLUSdaaA(double left, Aval right, Apl apl) => Dyadic(apl, DSF.PLUS, new Aval(left), right, true);
    /// <summary>
    /// When right is false, this returns left itself without calling Dyadic, since adding 0 changes
    /// nothing. When right is true, it adds the constant MC.MCONE through Dyadic.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(172, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static Aval PLUSabaA(Aval left, bool right, Apl apl) => right ? Dyadic(apl, DSF.PLUS, left, Aval.Const(MC.MCONE), true) : left;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(185, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static Aval PLUSaiaA(Aval left, int right, Apl apl) => Dyadic(apl, DSF.PLUS, left, new Aval(right), true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(191, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static Aval PLUSadaA(Aval left, double right, Apl apl) => Dyadic(apl, DSF.PLUS, left, new Aval(right), true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(197, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static Aval PLUSaaaA(Aval left, Aval right, Apl apl) => Dyadic(apl, DSF.PLUS, left, right, true);
    /// <summary>
    /// Monadic plus returns a bool, int or double operand unchanged; only the Aval form goes
    /// through Monadic with MSF.PLUS.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(212, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static bool PLUSbb(bool right) => right;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(218, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static int PLUSii(int right) => right;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(224, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static double PLUSdd(double right) => right;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(230, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPLUS.cs")] internal static Aval PLUSaaA(Aval right, Apl apl) => Monadic(apl, MSF.PLUS, right);
    #endregion

    /// <summary>
    /// Sums each scan line of the boolean argument into an int and writes the sums in order into
    /// z.IntValues, one per leading/trailing pair. res therefore needs nLeading·nTrailing slots.
    /// Each sum is at most nScan, so it cannot overflow.
    /// </summary>
    internal static void Fast_ZiprPLUSbi(Aval r, Aval z, int nLeading, int nScan, int nTrailing)
    {
        BoolArray op1 = r.BoolValues;
        int[] res = z.IntValues;
        int i = 0;

        if (nTrailing == 1)
        {
            // In the contiguous case, SumBits counts the set bits in the nScan positions starting
            // at ArgIndex.
            BoolCs Op1 = new(op1);
            int j = 0;

            while (nLeading-- > 0)
            {
                Op1.ArgIndex = j;
                
                res[i++] = Op1.SumBits(nScan);

                j += nScan;
            }
        }
        else
        {
            // Uses the same strided walk as ZipsORbb. Take nScan 3, nTrailing 2 and one block 1 0
            // / 1 1 / 0 0. Column 0 reads indices 0, 2 and 4, giving 2. Column 1 reads 1, 3 and 5,
            // giving 1. So res receives 2, then 1.
            int s = nScan - 1;
            int nTs = s * nTrailing;
            int j = 0, zj;

            while (!((nLeading = nLeading - 1) < 0))
            {
                int nT = nTrailing;
                while (!((nT = nT - 1) < 0))
                {
                    int sum = 0;
                    zj = j;
                    int n = nScan;
                    while (n > 0)
                    {
                        sum += op1.GetInt(j);

                        n--; j += nTrailing;
                    }

                    res[i++] = sum;

                    j = zj + 1;     // Step to next bit
                }

                // Moves j from nTrailing past the block start to the start of the next block.
                j += nTs;
            }
        }
    }

    /// <summary>
    /// Any base to the power 0 gives 1, and to the power 1 gives the base itself.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(56, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static bool POWERbbb(bool left, bool right) => right ? left : true;
    /// <summary>
    /// A true base gives 1 for any exponent. A false base gives 0 for a positive exponent, 1 for
    /// exponent 0, and a DomainError for a negative exponent, since 0 to a negative power has no
    /// value.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(71, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static int POWERbii(bool left, int right) => left ? 1 : right > 0 ? 0 : right == 0 ? 1 : throw new DomainError("");
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(96, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static int POWERibi(int left, bool right) => right ? left : 1;
    /// <summary>
    /// Follows the same rule as POWERbii with a double exponent: 1.0 for a true base, and for a
    /// false base 0.0, DomainError or 1.0 depending on the sign of the exponent.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(106, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static double POWERbdd(bool left, double right) => left ? 1.0 : right > 0 ? 0.0 : right < 0 ? throw new DomainError("") : 1.0;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(131, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static double POWERdbd(double left, bool right) => right ? left : 1;
    /// <summary>
    /// Computes integer power by repeated squaring in long, so each product of two int-range values
    /// fits before it is checked against maxInt and minInt. A negative exponent, or any result
    /// outside that range, sets apl.blowup and returns 0 instead of throwing; that 0 is not a real
    /// result.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(141, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")]
    internal static int POWERiiiA(int leftInt, int right, Apl apl)
    {
        if (right < 0) { apl.blowup = true; return 0; }
        long r = 1;
        long x = leftInt;
        while (true)
        {
            // Each set bit of right multiplies the current square into r. For 3*5, right is 101 in
            // binary: r becomes 3, x goes to 9 and then 81, and the top bit makes r 243.
            if ((right & 1)!=0)
            {
                r *= x;
                if ((r > maxInt) || (r < minInt)) { apl.blowup = true; return 0; }
            }
            // The loop stops before squaring once no higher bits remain. So x is not squared past
            // the last needed bit, and right 0 leaves r at 1.
            if (right <= 1) break;

            x *= x;
            // The square has to be range-checked, because a higher set bit remains and will
            // multiply it into r.
            if ((x > maxInt) || (x < minInt)) { apl.blowup = true; return 0; }
            right >>= 1;
        }

        return (int)r;
    }
    /// <summary>
    /// Uses the same squaring loop in double, so no blowup flag is needed; the result goes through
    /// Num.Check.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(187, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")]
    internal static double POWERiid(int left, int right)
    {
        double x = left, r;

        if (right < 0)
        {
            if (left == 0) DomainError.Throw();

            // x is a double, so 1 / x is a floating division.
            x = 1 / x;
            r = x;
            // r already holds one factor of 1/x, so the remaining count is |right|−1, written as
            // −(right+1) so that int.MinValue does not overflow when negated. For 2*−3: x is 0.5,
            // r is 0.5 and right is 2; squaring gives 0.25, and r becomes 0.125.
            right = -(right + 1);
        }
        else
            r = 1;

        while (true)
        {
            if ((right & 1)!=0)
                r *= x;
            if (right <= 1) break;

            x *= x;
            right >>= 1;
        }

        return Num.Check(r);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(232, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static double POWERidd(int left, double right)
    {
        // Math.Pow does not throw, so a LimitError here comes from Num.Check. The catch turns two
        // cases into DomainError: 0 to a negative power, and a negative base with an exponent that
        // Num.isexint rejects. Any other LimitError is rethrown.
        try { return Num.Check(Math.Pow(left, right)); }
        catch (LimitError)
        {
            if (right < 0 && left == 0) DomainError.Throw();
            if (left < 0 && !Num.isexint(right)) DomainError.Throw();
            throw;
        }
    }
    /// <summary>
    /// Works like POWERiid, but tests the base against 0 through Num.qctcomp with apl.QuadCT
    /// instead of an exact compare. It also reuses left itself as the running square.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(255, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")]
    internal static double POWERdidA(double left, int right, Apl apl)
    {
        double r;

        if (right < 0)
        {
            if (Num.qctcomp(left, 0, apl.QuadCT) == 0) DomainError.Throw();

            left = 1 / left;
            r = left;
            right = -(right + 1);
        }
        else
            r = 1;

        while (true)
        {
            if ((right & 1)!=0)
                r *= left;
            if (right <= 1) break;

            left *= left;
            right >>= 1;
        }

        return Num.Check(r);
    }
    /// <summary>
    /// Recovers from LimitError as POWERidd does, except that the zero-base check goes through
    /// Num.qctcomp with apl.QuadCT.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(299, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")]
    internal static double POWERdddA(double left, double right, Apl apl)
    {
        try { return Num.Check(Math.Pow(left, right)); }
        catch (LimitError)
        {
            if(right < 0) 
                if (Num.qctcomp(left, 0, apl.QuadCT) == 0) 
                    DomainError.Throw();

            if (left < 0 && !Num.isexint(right)) DomainError.Throw();
            throw;
        }
    }
    /// <summary>
    /// Unlike PLUSabaA, a bool exponent gets no special case: every Aval form of power goes through
    /// Dyadic with DSF.POWER.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(327, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static Aval POWERabaA(Aval left, bool right, Apl apl) => Dyadic(apl, DSF.POWER, left, Aval.Const(right), true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(334, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static Aval POWERbaaA(bool left, Aval right, Apl apl) => Dyadic(apl, DSF.POWER, Aval.Const(left), right, true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(343, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static Aval POWERaiaA(Aval left, int right, Apl apl) => Dyadic(apl, DSF.POWER, left, new Aval(right), true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(350, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static Aval POWERiaaA(int left, Aval right, Apl apl) => Dyadic(apl, DSF.POWER, new Aval(left), right, true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(359, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static Aval POWERadaA(Aval left, double right, Apl apl) => Dyadic(apl, DSF.POWER, left, new Aval(right), true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(366, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static Aval POWERdaaA(double left, Aval right, Apl apl) => Dyadic(apl, DSF.POWER, new Aval(left), right, true);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(375, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static Aval POWERaaaA(Aval left, Aval right, Apl apl) => Dyadic(apl, DSF.POWER, left, right, true);
    /// <summary>
    /// Monadic power is e raised to the operand. A bool gives Math.E or 1.0 directly, without
    /// calling Math.Exp.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(388, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static double POWERbd(bool right) => right ? Math.E : 1.0;
    /// <summary>
    /// The int is widened to double for Math.Exp, and the result goes through Num.Check.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(396, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static double POWERid(int right) => Num.Check(Math.Exp(right));
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(404, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static double POWERdd(double right) => Num.Check(Math.Exp(right));
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(411, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexPOWER.cs")] internal static Aval POWERaaA(Aval right, Apl apl) => Monadic(apl, MSF.POWER, right);
    
    /// <summary>
    /// These monadic roll kernels have no access modifier and so are private, except QUERYaaA. The
    /// bool forms pass 0 or 1 to RollInt or RollDouble.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(28, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexQUERY.cs")] static int QUERYbiA(bool right, Apl apl) => RollInt(apl, ToInt(right));
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(34, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexQUERY.cs")] static double QUERYbdA(bool right, Apl apl) => RollDouble(apl, ToDouble(right));
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(41, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexQUERY.cs")] static int QUERYiiA(int right, Apl apl) => RollInt(apl, right);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(47, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexQUERY.cs")] static double QUERYidA(int right, Apl apl) => RollDouble(apl, ToDouble(right));
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(54, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexQUERY.cs")] static double QUERYddA(double right, Apl apl) => RollDouble(apl, right);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(60, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexQUERY.cs")] internal static Aval QUERYaaA(Aval right, Apl apl) => Monadic(apl, MSF.QUERY, right);

    #region RESIDUE
    /// <summary>
    /// With a bool left operand, a residue by 1 is 0 and a residue by 0 returns the right operand
    /// unchanged, which gives !left &amp; right.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(54, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexRESIDUE.cs")] internal static bool RESIDUEbbb(bool left, bool right) => !left & right;
    /// <summary>
    /// Applies the same rule to an int right operand: a true left gives 0, and a false left returns
    /// right.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(61, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexRESIDUE.cs")] internal static int RESIDUEbii(bool left, int right) => left ? 0 : right;
    /// <summary>
    /// Widens left to 0.0 or 1.0 and leaves the double case to resfff together with apl.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(67, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexRESIDUE.cs")] internal static double RESIDUEbddA(bool left, double right, Apl apl) => resfff(ToDouble(left), right, apl);
    /// <summary>
    /// Wraps left with Aval.Const and defers to Dyadic with DSF.RESIDUE.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Prim(74, @"C:\Users\devuser\source\repos\BrideToLLC\APL64\NetCore\Engine\BrideTo.Core\Prim\ScexRESIDUE.cs")] internal static Aval RESIDUEbaaA(bool left, Aval right, Apl apl) => Dyadic(apl, DSF.RESIDUE, Aval.Const(left), right, true);
    #endregion
}
