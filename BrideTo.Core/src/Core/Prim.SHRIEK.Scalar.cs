/*
 * Computes APL binomial (dyadic !, a!b choosing a items from b) and factorial (monadic !) over
 * bool, int, double and Aval operands. Int forms go to shriii and shrii, which multiply in a long
 * and, when the result leaves int range, set apl.blowup and return 0. Forms involving a double,
 * and the int pair in SHRIEKiidA, go to shrfff and shrff. shrfff first finds which of a, b and b −
 * a are negative integers to choose 0, a domain error or a reflected pair with a sign. It then
 * either multiplies exact integer ratios or peels ratios off b!/(a!·(b−a)!) until shrff can finish
 * the small factorials left over. Aval operands go to Prim.Dyadic or Prim.Monadic.
 */
namespace BrideTo.Core;

using Data;
public partial class Prim
{
    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static bool SHRIEKbbb(bool left, bool right)
    {
        // For bools the binomial is a truth table: 0!0, 0!1 and 1!1 are 1, and only 1!0 (one item
        // chosen from none) is 0, which is exactly !left | right.
        return !left | right;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int SHRIEKbiiA(bool left, int right, Apl apl)
    {
        // ToInt turns the bool into an int for the int binomial, which may set apl.blowup.
        return shriii(ToInt(left), right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKbidA(bool left, int right, Apl apl)
    {
        return shrfff(ToDouble(left), right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKbddA(bool left, double right, Apl apl)
    {
        return shrfff(ToDouble(left), right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval SHRIEKbaaA(bool left, Aval right, Apl apl)
    {
        // The scalar side is wrapped in an Aval so Prim.Dyadic can apply SHRIEK; the other Aval
        // forms below do the same.
        return Prim.Dyadic(apl, DSF.SHRIEK, Aval.Const(left), right, true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int SHRIEKibiA(int left, bool right, Apl apl)
    {
        return shriii(left, ToInt(right), apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int SHRIEKiiiA(int left, int right, Apl apl)
    {
        return shriii(left, right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKiidA(int left, int right, Apl apl)
    {
        // Unlike SHRIEKiiiA, both ints are widened to double and go through the double binomial.
        return shrfff(ToDouble(left), ToDouble(right), apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKiddA(int left, double right, Apl apl)
    {
        return shrfff(ToDouble(left), right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval SHRIEKiaaA(int left, Aval right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.SHRIEK , new Aval(left), right, true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKdbdA(double left, bool right, Apl apl)
    {
        return shrfff(left, ToDouble(right), apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKdidA(double left, int right, Apl apl)
    {
        return shrfff(left, ToDouble(right), apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKdddA(double left, double right, Apl apl)
    {
        return shrfff(left, right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval SHRIEKdaaA(double left, Aval right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.SHRIEK, new Aval(left), right, true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval SHRIEKabaA(Aval left, bool right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.SHRIEK, left, Aval.Const(right), true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval SHRIEKaiaA(Aval left, int right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.SHRIEK, left, new Aval(right), true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval SHRIEKadaA(Aval left, double right , Apl apl)
    {
        return Prim.Dyadic(apl, DSF.SHRIEK, left, new Aval(right), true);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval SHRIEKaaaA(Aval left, Aval right, Apl apl)
    {
        return Prim.Dyadic(apl, DSF.SHRIEK, left, right, true);
    }

    // Monadic

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static bool SHRIEKbb(bool right)
    {
        // 0! and 1! are both 1, so every bool gives true.
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static int SHRIEKiiA(int right, Apl apl)
    {
        return shrii(right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKidA(int right, Apl apl)
    {
        return shrff(right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static double SHRIEKddA(double right, Apl apl)
    {
        return shrff(right, apl);
    }

    [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [PrimAttribute]
    internal static Aval SHRIEKaaA(Aval right, Apl apl)
    {
        return Prim.Monadic(apl, MSF.SHRIEK, right);
    }

    static void ThrowOverflowException()
    {
        throw new System.OverflowException();
    }

    static int shrii(int nInt, Apl apl)
    {
        long n = 1;
        // 0! is 1 without entering the loop, and a negative argument raises a domain error.
        if (nInt == 0)
            return 1;
        if (nInt < 0)
        {
            ThrowDomainError();
        }

        // 12! is 479001600 and 13! is above int.MaxValue, so any argument above 12 sets apl.blowup
        // and returns 0 instead of a value.
        if (nInt > 12)
        {
            apl.blowup = true;
            return 0;
        }
        n = nInt;
        // n is multiplied by each smaller integer down to 2: for 5 it goes 5, 20, 60, 120, and for
        // 1 the loop ends at once and 1 is returned. The long product is checked against maxInt
        // and minInt after each step.
        while ((--nInt) > 1)
        {
            n *= nInt;
            if (n > maxInt || n < minInt)
            {
                apl.blowup = true;
                return 0;
            }
        }
        return (int)n;
    }

    static double shrff(double x, Apl apl)
    {
        Double temp;
        Double s;

        // 171! exceeds the double range, so arguments above 170 raise LimitError up front.
        if (x > 170)
        {
            BrideTo.Data.LimitError.Throw();
        }

        // The first loop moves factors of arguments above SONE into s, and the second divides s by
        // each value as a negative argument is raised. Afterwards x lies between SZERO and SONE.
        s = SONE;
        while (x > SONE)
        {
            s *= x;
            x -= SONE;
        }

        while (x < SZERO)
        {
            x += SONE;
            s = BrideTo.Data.Num.Check(s / x);
        }

        // The reduced argument is centred by subtracting 0.5, and its factorial comes from a
        // rational approximation built by Num.wpoly from the A1 and A2 tables plus A3. s then
        // scales that back up to the full argument.
        x -= 0.5;
        temp = x * BrideTo.Data.Num.wpoly(x, A1, 6);
        temp /= BrideTo.Data.Num.wpoly(x, A2, 7);
        temp += A3;
        s = BrideTo.Data.Num.Check(s * temp);
        return s;
    }

    /// <summary>
    /// Builds the int binomial a!b with s holding the sign and then the running product in a long.
    /// </summary>
    static int shriii(int a, int b, Apl apl)        // (a!b)
    {
        long s;
        long n;
        long f;
        int r;
        int maj;

        s = 1;
        // Negative arguments are mapped onto non-negative r and maj with a sign in s. Both
        // negative uses r = −(1+a) and maj = −(1+b), with the sign from the parity of b − a. A
        // negative a with a non-negative b is 0. A non-negative a with a negative b uses r = a − b
        // − 1, with a negative sign when a is odd.
        if (a < 0)
        {
            if (b < 0)
            {
                if (((b - a) % 2) != 0)
                    s = -1;
                r = -(1 + a);
                maj = -(1 + b);
            }
            else
                return 0;
        }
        else
        {
            maj = a;
            if (b < 0)
            {
                if ((a % 2) != 0)
                    s = -1;
                r = a - b - 1;
                // Mathematically r is at least a here, so a negative r can only come from the int
                // subtraction wrapping around.
                if (r < 0)
                {
                    BrideTo.Data.LimitError.Throw();
                }
            }
            else
                r = b;
        }

        // A negative f = r − maj means more items are chosen than exist, giving 0. Raising f to
        // the larger of maj and r − maj keeps the loop short: it multiplies by f+1 through r and
        // divides by 1, 2, ... in turn. Each division is exact because a product of n consecutive
        // integers is a multiple of n!. For 2!5, f = 3, then s = 4/1 = 4, then 4·5/2 = 10.
        f = r - maj;
        if (f < 0)
            return 0;
        if (maj > f)
        {
            f = maj;
        }

        n = 0;
        while (!(++f > r))
        {
            s *= f;
            // Checking after each multiplication keeps the long from ever holding more than an int
            // times an int; leaving int range sets apl.blowup and returns 0.
            if (s > maxInt || s < minInt)
            {
                apl.blowup = true;
                return 0;
            }
            s /= ++n;
        }

        return (int)s;
    }

    static double shrfff(double a, double b, Apl apl)
    {
        double r = default;
        double s;
        // t is b − a, the unchosen part. ar marks which of a, b and t are integers and br marks
        // which are negative, so ar1 has one bit for each negative integer among them.
        double t = b - a;
        double temp;
        int ar = 0;

        if (BrideTo.Data.Num.isexint(a))
            ar |= 4;
        if (BrideTo.Data.Num.isexint(b))
            ar |= 2;
        if (BrideTo.Data.Num.isexint(t))
            ar |= 1;
        int br = 0;
        if (a < SZERO)
            br |= 4;
        if (b < SZERO)
            br |= 2;
        if (t < SZERO)
            br |= 1;
        int ar1 = br & ar;
        s = SONE;
        // A negative integer t or a without b (cases 1, 4, 7) gives 0. A negative integer b alone,
        // or a and t without b, is a domain error. Negative integers b and t reflect to b = −(t+1)
        // with the sign from a's parity. Negative integers a and b reflect to b = −(a+1) and a =
        // −(a+t+1) with the sign from t's parity. Zero leaves the arguments unchanged.
        switch (ar1)
        {
            case 1:
            case 4:
            case 7:
                return SZERO;
            case 2:
                ThrowDomainError();
                break;
            case 3:
                if (BrideTo.Data.Num.isodd(a))
                    s = -SONE;
                b = -(t + 1);
                t = b - a;
                break;
            case 5:
                ThrowDomainError();
                break;
            case 6:
                if (BrideTo.Data.Num.isodd(t))
                    s = -SONE;
                b = -(a + SONE);
                a = -(a + t + 1);
                t = b - a;
                break;
        }

        // With all three integers, a becomes the smaller of a and t, so the loop runs that many
        // times. The b − (b − 1) test raises a domain error when b is too large for a step of one
        // to change it. For 2!5 (t = 3) s goes 5/2 = 2.5, then 2.5·4/1 = 10, and Num.neardint
        // returns the nearby whole number.
        if (ar == 7)
        {
            if (a > t)
            {
                temp = a;
                a = t;
                t = temp;
            }

            temp = b - 1;
            if (SONE != (b - temp))
            {
                ThrowDomainError();
            }

            while (b > t)
            {
                s = s * b / a;
                BrideTo.Data.Num.Check(ref s);
                b -= SONE;
                a -= SONE;
            }

            if (BrideTo.Data.Num.neardint(s, out r))
                return r;
            return s;
        }

        // Otherwise a becomes the larger of a and t. The loops fold b!/(a!·t!) into ratios one
        // factor at a time, pairing b first with a and then with t while both stay at least one,
        // then stepping nonpositive values up toward zero, so the factorials left for shrff stay
        // small. The fixed returns 1.4, 1.5, 1.7 and 1.8 end the work when apl.Abend is nonzero,
        // and in three of the four loops also when apl.AttnCount is positive.
        if (a < t)
        {
            temp = a;
            a = t;
            t = temp;
        }

        if (b > 256)
        {
            temp = b - 1;
            temp = b - temp;
            if (SONE != temp)
            {
                ThrowDomainError();
            }
        }

        while (b >= SONE && a >= SONE)
        {
            s = s * b / a;
            BrideTo.Data.Num.Check(ref s);
            if (apl.Abend != 0 || apl.AttnCount > 0)
                return 1.4;
            b -= SONE;
            a -= SONE;
        }

        while (b >= SONE && t >= SONE)
        {
            s = s * b / t;
            BrideTo.Data.Num.Check(ref s);
            if (apl.Abend != 0)
                return 1.5;
            b -= SONE;
            t -= SONE;
        }

        // A b so large that adding one leaves it unchanged raises a domain error before the upward
        // loops.
        if (b + SONE <= b)
        {
            ThrowDomainError();
        }
        
        while (b <= SZERO && a <= SZERO)
        {
            b += SONE;
            a += SONE;
            s = s * a / b;
            BrideTo.Data.Num.Check(ref s);
            if (apl.Abend != 0 || apl.AttnCount > 0)
                return 1.7;
        }
        
        while (b <= SZERO && t <= SZERO)
        {
            b += SONE;
            t += SONE;
            s = s * t / b;
            BrideTo.Data.Num.Check(ref s);
            if (apl.Abend != 0 || apl.AttnCount > 0)
                return 1.8;
        }
        
        // The leftover factorials come from shrff, and s already carries every ratio taken out
        // above.
        s = s * shrff(b, apl) / (shrff(a, apl) * shrff(t, apl));
        BrideTo.Data.Num.Check(ref s);
        return s;
    }
}
