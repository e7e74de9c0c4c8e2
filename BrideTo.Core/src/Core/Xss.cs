/*
 * Builds and applies flat 1-based index lists (named eil here) over Aval arrays. MakeEil numbers
 * every element, GetSubSet gathers the elements at those indices into a result shaped like the
 * index list, and SetSubSet writes values back into a target at them. Indices below 1 act as
 * holes: gathering puts a fill value or the source prototype there, and scattering skips them.
 * SetSubSet asks CheckShapes whether to pair values one by one or spread one value, then coerces
 * both arrays to a common type before the typed Scatter overloads run.
 */
namespace BrideTo.Core;

using Data;

// SubSet Support
internal class Xss
{
    internal static Aval MakeEil(Aval a)
    {
        // The result copies a's shape but holds ints, and filling with i + 1 numbers elements in
        // ravel order, so a 2 by 2 array gives 1 2 3 4.
        Aval z = a.MakeLike(DT.Int);
        int[] vals = z.IntValues;
        for (int i = 0; i < vals.Length; i++) vals[i] = i + 1;
        return z;
    }

    // conform: 0 single-element replacement, 1 tally match (unit axes skipped), -1 nonconforming
    internal static int CheckShapes(Aval aTarget, Aval aReplacement)
    {
        // A single-element replacement fits any target shape, so no shapes are compared.
        if (aReplacement.Nelm == 1) return 0;

        int[] a = aTarget.Shape, b = aReplacement.Shape;
        int rA = aTarget.Rank, rB = aReplacement.Rank;
        int iA = 0, iB = 0;
        // Walks both shapes together, pairing equal lengths first and otherwise dropping a
        // length-1 axis from either side. For target 1 3 against replacement 3, the first lengths
        // differ, so the target's unit axis is skipped, then 3 pairs with 3 and both run out,
        // giving 1. Target 2 3 against 3 2 stops at once and gives -1.
        while (true)
        {
            if (iA < rA && iB < rB && a[iA] == b[iB])
            {
                iA++; iB++;
            }
            else if (iA < rA && a[iA] == 1) iA++;
            else if (iB < rB && b[iB] == 1) iB++;
            else break;
        }
        // Conforms only when both shapes are used up; anything left over is an unmatched non-unit
        // axis.
        if (iA >= rA && iB >= rB) return 1;
        return -1; // error later
    }

    internal static Aval GetSubSet(Aval aSource, Aval aEil)
    {
        DT type = aSource.Type;
        // An empty selection from a nested array is rejected before any result is made.
        if ((0 == aEil.Nelm) && (DT.Aval == type))
            throw new NonceError("", []);
        // The result takes the index list's shape and the source's type, so gathering 3 0 1 from
        // ints 10 20 30 yields 30 0 10.
        Aval z = aEil.MakeLike(type);
        int[] eil = aEil.IntValues;
        switch (type)
        {
            case DT.Zc: Gather(z.ZcValues, aSource.ZcValues, (byte)' ',     ref eil); break;
            case DT.Char: Gather(z.CharValues, aSource.CharValues, ' ',       ref eil); break;
            case DT.Ucs: Gather(z.UcsValues,  aSource.UcsValues, (uint)' ',  ref eil); break;
            case DT.String: Gather(z.StringValues, aSource.StringValues, "",    ref eil); break;
            case DT.Bool: Gather(z.BoolValues, aSource.BoolValues, false,     ref eil); break;
            case DT.Int: Gather(z.IntValues, aSource.IntValues, (int)0,      ref eil); break;
            case DT.Double: Gather(z.DoubleValues, aSource.DoubleValues, (double)0, ref eil); break;
            case DT.Aval:
                AvalArray aZavxV = z.AvalValues;
                AvalArray aSavxV = aSource.AvalValues;
                Aval? pro = null;
                for (int i = 0; i < eil.Length; i++)
                {
                    int e = eil[i] - 1;
                    if (0 > e)
                    {
                        // The prototype is fetched on the first hole and reused for every later
                        // hole.
                        pro ??= aSource.GetProto();
                        aZavxV[i] = pro;
                    }
                    else aZavxV[i] = aSavxV[e];
                }
                z.IpDemote();
                break;
            default:
                throw new NonceError("", []);
        }
        return z;
    }

    internal static Aval SetSubSet(Aval aTarget, Aval aEil, Aval aSource)
    {
        // Conformance is checked before the empty-selection return, so an empty index list with a
        // nonconforming source still raises LengthError.
        int conform = CheckShapes(aEil, aSource);
        if (conform < 0) throw new LengthError("", []);
        // A result of 0 (single element) becomes false, so that element goes to every index; 1
        // becomes true, pairing index i with source element i.
        bool bConform = conform > 0;
        if (0 == aEil.Nelm) return aTarget; // quick return when no selection

        // Both sides are brought to the joined type so the typed arrays read below match; the
        // coerced target is the one written into and returned.
        DTX dtx = DTX.JoinType(aTarget, aSource);
        aTarget = aTarget.Coerce(dtx);
        if (dtx.Type != aSource.Type) aSource = aSource.Coerce(dtx);
        DT type = dtx.Type;
        int[] eil = aEil.IntValues;
        switch (type)
        {
            case DT.Zc: Scatter(aTarget.ZcValues, aSource.ZcValues, ref bConform, ref eil); break;
            case DT.Char: Scatter(aTarget.CharValues, aSource.CharValues, ref bConform, ref eil); break;
            case DT.Ucs: Scatter(aTarget.UcsValues, aSource.UcsValues, ref bConform, ref eil); break;
            case DT.String: Scatter(aTarget.StringValues, aSource.StringValues, ref bConform, ref eil); break;
            case DT.Bool: Scatter(aTarget.BoolValues, aSource.BoolValues, ref bConform, ref eil); break;
            case DT.Int: Scatter(aTarget.IntValues, aSource.IntValues, ref bConform, ref eil); break;
            case DT.Double: Scatter(aTarget.DoubleValues, aSource.DoubleValues, ref bConform, ref eil); break;
            case DT.Aval:
                AvalArray aZps = aTarget.AvalValues;
                AvalArray aYps = aSource.AvalValues;
                if (bConform)
                {
                    for (int i = 0; i < eil.Length; i++)
                    {
                        int e = eil[i] - 1;
                        // Indices below 1 are skipped rather than filled, matching the holes that
                        // GetSubSet fills.
                        if (0 > e) continue;
                        aZps[e] = aYps[i];
                    }
                }
                else
                {
                    Aval aY0 = aYps[0];
                    for (int i = 0; i < eil.Length; i++)
                    {
                        int e = eil[i] - 1;
                        if (0 > e) continue;
                        aZps[e] = aY0;
                    }
                }
                aTarget.IpDemote();
                break;
            default:
                throw new NonceError("", []);
        }

        return aTarget;
    }

    /// <summary>
    /// Used for every element type backed by a plain array; a repeated index just reads the same
    /// source element again.
    /// </summary>
    static void Gather<T>(T[] target, T[] source, T fill, ref int[] aEil)
    {
        for (int i = 0; i < aEil.Length; i++)
        {
            int e = aEil[i] - 1;
            if (0 > e)
            {
                target[i] = fill;
                continue;
            }
            target[i] = source[e];
        }
    }

    /// <summary>
    /// Same loop as the generic Gather, written separately because a BoolArray is not a T[].
    /// </summary>
    static void Gather(BoolArray target, BoolArray source, bool fill, ref int[] aEil)
    {
        for (int i = 0; i < aEil.Length; i++)
        {
            int e = aEil[i] - 1;
            if (0 > e)
            {
                target[i] = fill;
                continue;
            }
            target[i] = source[e];
        }
    }

    /// <summary>
    /// With conform true, source element i goes to the slot named by index i, so when an index
    /// repeats the later position wins. Otherwise source[0] is written everywhere, which needs the
    /// source to hold at least one element.
    /// </summary>
    static void Scatter<T>(T[] target, T[] source, ref bool conform, ref int[] aEil)
    {
        if (conform)
        {
            for (int i = 0; i < aEil.Length; i++)
            {
                int e = aEil[i] - 1;
                if (0 > e) continue;
                target[e] = source[i];
            }
        }
        else
        {
            T y0 = source[0];
            for (int i = 0; i < aEil.Length; i++)
            {
                int e = aEil[i] - 1;
                if (0 > e) continue;
                target[e] = y0;
            }
        }
    }

    /// <summary>
    /// BoolArray counterpart of the generic Scatter, with the same skipping of indices below 1.
    /// </summary>
    static void Scatter(BoolArray target, BoolArray source, ref bool conform, ref int[] aEil)
    {
        if (conform)
        {
            for (int i = 0; i < aEil.Length; i++)
            {
                int e = aEil[i] - 1;
                if (0 > e) continue;
                target[e] = source[i];
            }
        }
        else
        {
            bool y0 = source[0];
            for (int i = 0; i < aEil.Length; i++)
            {
                int e = aEil[i] - 1;
                if (0 > e) continue;
                target[e] = y0;
            }
        }
    }

}
