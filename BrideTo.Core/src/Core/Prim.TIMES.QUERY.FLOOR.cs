/*
 * Element-wise kernels for TIMES, QUERY and FLOOR, one method per mix of operand and result
 * storage (bool, int, double, Aval). Each method unpacks its Object arguments with _Int, _Double,
 * _Aval or _Bool, or wraps packed booleans in BoolReader and BoolWriter. It then calls a
 * per-element helper whose suffix letters match those types and stores into a result buffer the
 * caller has already allocated and sized. Dyadic kernels pick a pairing from the Conf flags: index
 * with index when Extend is clear, a full left with the right's first element when SameLeft is
 * set, and otherwise the left's first element with a full right.
 */
using AlbeTix.WreTools;
using System.Reflection.Emit;
using BrideTo.Data;

namespace BrideTo.Core;

public partial class Prim
{
    #region TIMES

    /// <summary>
    /// Fills an int result from an int left and a packed boolean right, one TIMESibi call per
    /// element. The three branches below share the layout used by every dyadic kernel here: the
    /// Extend bit decides whether both sides are full arrays, and the SameLeft bit then decides
    /// which side is reduced to its first element. Nothing is returned; the only output is what is
    /// written into vRes.
    /// </summary>
    private static void Dyadic_TIMES_Int_Bool_Int(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        int[] res = _Int(vRes);

        // Extend clear: both operands are full and index i of each is paired, so left must hold at
        // least res.Length elements and the reader at least res.Length bits.
        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            // BoolReader hands out bits in order, one per GetNextBool call, so the loop must visit
            // indexes in increasing order and call it exactly once per element to stay aligned
            // with left[i].
            BoolReader right = new (vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESibi (left[i], right.GetNextBool());

            return;
        }

        // Extend and SameLeft set: the right side counts as a single value taken from index 0. For
        // left [2, 3, 4] and a one-bit right of true, the loop stores TIMESibi(2, true),
        // TIMESibi(3, true) and TIMESibi(4, true) into res[0], res[1] and res[2].
        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            // The right operand must hold at least one element for this index-0 read.
            bool right = _Bool(vRight)[0];
            // Bounded by left.Length rather than res.Length, so res must be at least as long as
            // left or the store throws.
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESibi (left[i], right);

            return;
        }

        // Extend set without SameLeft: the left side is the single value from index 0 and the
        // right is full; the bound is res.Length because a BoolReader supplies bits on demand
        // rather than by index.
        int Left = _Int(vLeft)[0];
        BoolReader Right = new(vRight);
        for (int i = 0; i < res.Length; i++)
            res[i] = TIMESibi (Left, Right.GetNextBool());
    }

    /// <summary>
    /// Int by int into int through TIMESiii, using the same three pairings. With Extend set and
    /// SameLeft clear, a left of [3] and a right of [1, 2] give res[0] = TIMESiii(3, 1) and res[1]
    /// = TIMESiii(3, 2).
    /// </summary>
    private static void Dyadic_TIMES_Int_Int_Int(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        int[] res = _Int(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            int[] right = _Int(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESiii (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESiii (left[i], right);

            return;
        }

        int Left = _Int(vLeft)[0];
        int[] Right = _Int(vRight);
        // Here the right array's length sets the bound, so res must be at least that long.
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESiii (Left, Right[i]);
    }

    /// <summary>
    /// Int left, double right, double result through TIMESidd, following the same Extend and
    /// SameLeft branching as the int kernel above.
    /// </summary>
    private static void Dyadic_TIMES_Int_Double_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            double[] right = _Double(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESidd (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            // The single right value is read once before the loop and reused for every left
            // element.
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESidd (left[i], right);

            return;
        }

        int Left = _Int(vLeft)[0];
        double[] Right = _Double(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESidd (Left, Right[i]);
    }

    /// <summary>
    /// Int left with Aval right into an AvalArray result; TIMESiaaA also receives the Apl context,
    /// and each result element is assigned through the AvalArray indexer.
    /// </summary>
    private static void Dyadic_TIMES_Int_Aval_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            AvalArray right = _Aval(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESiaaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            // Only the first Aval of the right array is read when SameLeft is set; any further
            // elements are not consulted.
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESiaaA (left[i], right, apl);

            return;
        }

        int Left = _Int(vLeft)[0];
        AvalArray Right = _Aval(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESiaaA (Left, Right[i], apl);
    }

    /// <summary>
    /// Both operands are int but the result buffer is double, so this variant serves callers that
    /// allocated a double result for int inputs; TIMESiid produces the double for each pair.
    /// </summary>
    private static void Dyadic_TIMES_Int_Int_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            int[] right = _Int(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESiid (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESiid (left[i], right);

            return;
        }

        int Left = _Int(vLeft)[0];
        int[] Right = _Int(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESiid (Left, Right[i]);
    }

    /// <summary>
    /// Double left with packed boolean right into a double result through TIMESdbd; the booleans
    /// come from a BoolReader in the paired and scalar-left cases, and from _Bool only when a
    /// single right value is needed.
    /// </summary>
    private static void Dyadic_TIMES_Double_Bool_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            double[] left = _Double(vLeft);
            BoolReader right = new (vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESdbd (left[i], right.GetNextBool());

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            double[] left = _Double(vLeft);
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESdbd (left[i], right);

            return;
        }

        double Left = _Double(vLeft)[0];
        // The left scalar stays fixed while the reader supplies one bit per result position, so
        // res.Length bits are requested from the right.
        BoolReader Right = new BoolReader(vRight);
        for (int i = 0; i < res.Length; i++)
            res[i] = TIMESdbd (Left, Right.GetNextBool());
    }

    /// <summary>
    /// Double left, int right, double result through TIMESdid, with the same three pairings.
    /// </summary>
    private static void Dyadic_TIMES_Double_Int_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            double[] left = _Double(vLeft);
            int[] right = _Int(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESdid (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            double[] left = _Double(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESdid (left[i], right);

            return;
        }

        double Left = _Double(vLeft)[0];
        int[] Right = _Int(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESdid (Left, Right[i]);
    }

    /// <summary>
    /// All-double kernel through TIMESddd. With Extend clear, left [1.5, 2.0] paired with right
    /// [4.0, 0.5] puts TIMESddd(1.5, 4.0) in res[0] and then TIMESddd(2.0, 0.5) in res[1].
    /// </summary>
    private static void Dyadic_TIMES_Double_Double_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            double[] left = _Double(vLeft);
            double[] right = _Double(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESddd (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            double[] left = _Double(vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESddd (left[i], right);

            return;
        }

        double Left = _Double(vLeft)[0];
        double[] Right = _Double(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESddd (Left, Right[i]);
    }

    /// <summary>
    /// Double left with Aval right into an AvalArray through TIMESdaaA, passing the Apl context on
    /// every call.
    /// </summary>
    private static void Dyadic_TIMES_Double_Aval_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            double[] left = _Double(vLeft);
            AvalArray right = _Aval(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESdaaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            double[] left = _Double(vLeft);
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESdaaA (left[i], right, apl);

            return;
        }

        double Left = _Double(vLeft)[0];
        AvalArray Right = _Aval(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESdaaA (Left, Right[i], apl);
    }

    /// <summary>
    /// Aval left with packed boolean right; the left Aval elements are read by index while the
    /// booleans come sequentially from a BoolReader.
    /// </summary>
    private static void Dyadic_TIMES_Aval_Bool_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            AvalArray left = _Aval(vLeft);
            BoolReader right = new (vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESabaA (left[i], right.GetNextBool(), apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            AvalArray left = _Aval(vLeft);
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESabaA (left[i], right, apl);

            return;
        }

        // Scalar-left case: one Aval is reused for every bit of the right, and res.Length decides
        // how many bits are read.
        Aval Left = _Aval(vLeft)[0];
        BoolReader Right = new (vRight);
        for (int i = 0; i < res.Length; i++)
            res[i] = TIMESabaA (Left, Right.GetNextBool(), apl);
    }

    /// <summary>
    /// Aval left, int right, Aval result through TIMESaiaA.
    /// </summary>
    private static void Dyadic_TIMES_Aval_Int_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            AvalArray left = _Aval(vLeft);
            int[] right = _Int(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESaiaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            AvalArray left = _Aval(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESaiaA (left[i], right, apl);

            return;
        }

        Aval Left = _Aval(vLeft)[0];
        int[] Right = _Int(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESaiaA (Left, Right[i], apl);
    }

    /// <summary>
    /// Aval left, double right, Aval result through TIMESadaA.
    /// </summary>
    private static void Dyadic_TIMES_Aval_Double_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            AvalArray left = _Aval(vLeft);
            double[] right = _Double(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESadaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            AvalArray left = _Aval(vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESadaA (left[i], right, apl);

            return;
        }

        Aval Left = _Aval(vLeft)[0];
        double[] Right = _Double(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESadaA (Left, Right[i], apl);
    }

    /// <summary>
    /// Both sides Aval; TIMESaaaA receives each pair together with the Apl context.
    /// </summary>
    private static void Dyadic_TIMES_Aval_Aval_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            AvalArray left = _Aval(vLeft);
            AvalArray right = _Aval(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = TIMESaaaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            AvalArray left = _Aval(vLeft);
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = TIMESaaaA (left[i], right, apl);

            return;
        }

        Aval Left = _Aval(vLeft)[0];
        AvalArray Right = _Aval(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = TIMESaaaA (Left, Right[i], apl);
    }

    /// <summary>
    /// One-operand form over packed booleans: each input bit goes through TIMESbb, and a position
    /// is marked with Set only when the helper returns true. Positions where it returns false are
    /// never written, so they keep whatever bits vRes held on entry.
    /// </summary>
    private static void Monadic_TIMES_Bool_Bool(Apl apl, Object vRight, Object vRes)
    {
        BoolReader right = new (vRight);
        BoolWriter res = new (vRes);
        for (int i = 0; i < res.Length; i++)
            if (TIMESbb (right.GetNextBool()))
                res.Set (i);
    }

    /// <summary>
    /// One-operand int kernel: res[i] = TIMESii(right[i]) for every index of res, so right must be
    /// at least as long as res.
    /// </summary>
    private static void Monadic_TIMES_Int_Int(Apl apl, Object vRight, Object vRes)
    {
        int[] right = _Int(vRight);
        int[] res   = _Int(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = TIMESii (right[i]);
    }

    /// <summary>
    /// Reads doubles and writes ints; the conversion for each element is done by TIMESdiA, which
    /// also receives the Apl context.
    /// </summary>
    private static void Monadic_TIMES_Double_Int(Apl apl, Object vRight, Object vRes)
    {
        double[] right = _Double(vRight);
        int[] res   = _Int(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = TIMESdiA (right[i], apl);
    }

    /// <summary>
    /// Aval to Aval through TIMESaaA, element by element across res.
    /// </summary>
    private static void Monadic_TIMES_Aval_Aval(Apl apl, Object vRight, Object vRes)
    {
        AvalArray right = _Aval(vRight);
        AvalArray res = _Aval(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = TIMESaaA (right[i], apl);
    }
    #endregion TIMES

    #region QUERY

    /// <summary>
    /// QUERY kernels take one operand and call a helper with the Apl context for every element.
    /// This one turns bits from a BoolReader into ints through QUERYbiA, pulling exactly one bit
    /// per result index in increasing order.
    /// </summary>
    private static void Monadic_QUERY_Bool_Int(Apl apl, Object vRight, Object vRes)
    {
        BoolReader right = new (vRight);
        int[] res   = _Int(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = QUERYbiA (right.GetNextBool(), apl);
    }

    /// <summary>
    /// Int input, int output through QUERYiiA; right is indexed directly, so it must cover every
    /// index of res.
    /// </summary>
    private static void Monadic_QUERY_Int_Int(Apl apl, Object vRight, Object vRes)
    {
        int[] right = _Int(vRight);
        int[] res   = _Int(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = QUERYiiA (right[i], apl);
    }

    /// <summary>
    /// Double input and output through QUERYddA.
    /// </summary>
    private static void Monadic_QUERY_Double_Double(Apl apl, Object vRight, Object vRes)
    {
        double[] right = _Double(vRight);
        double[] res = _Double(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = QUERYddA (right[i], apl);
    }

    /// <summary>
    /// Packed booleans to doubles through QUERYbdA; the reader is advanced once per result slot.
    /// </summary>
    private static void Monadic_QUERY_Bool_Double(Apl apl, Object vRight, Object vRes)
    {
        BoolReader right = new (vRight);
        double[] res   = _Double(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = QUERYbdA (right.GetNextBool(), apl);
    }

    /// <summary>
    /// Int input, double output through QUERYidA, so the result buffer's type differs from the
    /// operand's.
    /// </summary>
    private static void Monadic_QUERY_Int_Double(Apl apl, Object vRight, Object vRes)
    {
        int[] right = _Int(vRight);
        double[] res   = _Double(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = QUERYidA (right[i], apl);
    }

    /// <summary>
    /// Aval input and output through QUERYaaA.
    /// </summary>
    private static void Monadic_QUERY_Aval_Aval(Apl apl, Object vRight, Object vRes)
    {
        AvalArray right = _Aval(vRight);
        AvalArray res = _Aval(vRes);
        for (int i = 0; i < res.Length; i++)
            res[i] = QUERYaaA (right[i], apl);
    }

    #endregion QUERY

    #region FLOOR

    /// <summary>
    /// All-boolean FLOOR kernel: both sides come through BoolReaders and results go to a
    /// BoolWriter, which is set only at positions where FLOORbbb returns true; false positions are
    /// left as they were in vRes.
    /// </summary>
    private static void Dyadic_FLOOR_Bool_Bool_Bool(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        BoolWriter res = new (vRes);

        if ((conf & Conf.Extend) == 0)
        {
            BoolReader left = new (vLeft);
            BoolReader right = new (vRight);

            // Both readers advance together, one bit each per iteration, which keeps bit i of the
            // left aligned with bit i of the right.
            for (int i = 0; i < res.Length; i++)
                if (FLOORbbb (left.GetNextBool(), right.GetNextBool()))
                    res.Set (i);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            BoolReader left = new (vLeft);
            bool right = _Bool(vRight)[0];
            // BoolReader exposes a Length, which bounds the loop in this branch; the single right
            // bit stays fixed for every left bit.
            for (int i = 0; i < left.Length; i++)
                if (FLOORbbb (left.GetNextBool(), right))
                    res.Set (i);

            return;
        }

        // Scalar-left case: the left is a plain bool from _Bool rather than a reader, and
        // Right.Length bounds the loop.
        bool Left = _Bool(vLeft)[0];
        BoolReader Right = new (vRight);
        for (int i = 0; i < Right.Length; i++)
            if (FLOORbbb (Left, Right.GetNextBool()))
                res.Set (i);
    }

    /// <summary>
    /// Boolean left with int right into int through FLOORbii; the left bits come from a BoolReader
    /// except in the scalar-left case.
    /// </summary>
    private static void Dyadic_FLOOR_Bool_Int_Int(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        int[] res = _Int(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            BoolReader left = new (vLeft);
            int[] right = _Int(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORbii (left.GetNextBool(), right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            BoolReader left = new (vLeft);
            int right = _Int(vRight)[0];
            // Unlike the int-left kernels, this branch bounds the loop by res.Length, so the left
            // reader is asked for res.Length bits.
            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORbii (left.GetNextBool(), right);

            return;
        }

        bool Left = _Bool(vLeft)[0];
        int[] Right = _Int(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORbii (Left, Right[i]);
    }

    /// <summary>
    /// Boolean left with double right into a double result through FLOORbdd, with the same three
    /// pairings and bounds as the int-right variant above.
    /// </summary>
    private static void Dyadic_FLOOR_Bool_Double_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            BoolReader left = new (vLeft);
            double[] right = _Double(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORbdd (left.GetNextBool(), right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            BoolReader left = new (vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORbdd (left.GetNextBool(), right);

            return;
        }

        bool Left = _Bool(vLeft)[0];
        double[] Right = _Double(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORbdd (Left, Right[i]);
    }

    /// <summary>
    /// Boolean left with Aval right into an AvalArray through FLOORbaaA, forwarding the Apl
    /// context.
    /// </summary>
    private static void Dyadic_FLOOR_Bool_Aval_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            BoolReader left = new (vLeft);
            AvalArray right = _Aval(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORbaaA (left.GetNextBool(), right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            BoolReader left = new (vLeft);
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORbaaA (left.GetNextBool(), right, apl);

            return;
        }

        bool Left = _Bool(vLeft)[0];
        AvalArray Right = _Aval(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORbaaA (Left, Right[i], apl);
    }

    /// <summary>
    /// Int left with boolean right into int through FLOORibi, mirroring the boolean-right TIMES
    /// kernel at the top of the file.
    /// </summary>
    private static void Dyadic_FLOOR_Int_Bool_Int(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        int[] res = _Int(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            BoolReader right = new (vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORibi (left[i], right.GetNextBool());

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORibi (left[i], right);

            return;
        }

        int Left = _Int(vLeft)[0];
        BoolReader Right = new (vRight);
        for (int i = 0; i < res.Length; i++)
            res[i] = FLOORibi (Left, Right.GetNextBool());
    }

    /// <summary>
    /// Int by int into int through FLOORiii. With Extend and SameLeft set, left [7, -2] and right
    /// [0] give res[0] = FLOORiii(7, 0) and res[1] = FLOORiii(-2, 0).
    /// </summary>
    private static void Dyadic_FLOOR_Int_Int_Int(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        int[] res = _Int(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            int[] right = _Int(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORiii (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORiii (left[i], right);

            return;
        }

        int Left = _Int(vLeft)[0];
        int[] Right = _Int(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORiii (Left, Right[i]);
    }

    /// <summary>
    /// Int left with double right into double through FLOORidd.
    /// </summary>
    private static void Dyadic_FLOOR_Int_Double_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            double[] right = _Double(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORidd (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORidd (left[i], right);

            return;
        }

        int Left = _Int(vLeft)[0];
        double[] Right = _Double(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORidd (Left, Right[i]);
    }

    /// <summary>
    /// Int left with Aval right into an AvalArray through FLOORiaaA, with the Apl context.
    /// </summary>
    private static void Dyadic_FLOOR_Int_Aval_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            int[] left = _Int(vLeft);
            AvalArray right = _Aval(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORiaaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            int[] left = _Int(vLeft);
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORiaaA (left[i], right, apl);

            return;
        }

        int Left = _Int(vLeft)[0];
        AvalArray Right = _Aval(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORiaaA (Left, Right[i], apl);
    }

    /// <summary>
    /// Double left with boolean right into double through FLOORdbd; in the scalar-left branch
    /// res.Length sets how many bits are read.
    /// </summary>
    private static void Dyadic_FLOOR_Double_Bool_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            double[] left = _Double(vLeft);
            BoolReader right = new (vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORdbd (left[i], right.GetNextBool());

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            double[] left = _Double(vLeft);
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORdbd (left[i], right);

            return;
        }

        double Left = _Double(vLeft)[0];
        BoolReader Right = new BoolReader(vRight);
        for (int i = 0; i < res.Length; i++)
            res[i] = FLOORdbd (Left, Right.GetNextBool());
    }

    /// <summary>
    /// Double left with int right into double through FLOORdid.
    /// </summary>
    private static void Dyadic_FLOOR_Double_Int_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            double[] left = _Double(vLeft);
            int[] right = _Int(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORdid (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            double[] left = _Double(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORdid (left[i], right);

            return;
        }

        double Left = _Double(vLeft)[0];
        int[] Right = _Int(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORdid (Left, Right[i]);
    }

    /// <summary>
    /// All-double kernel through FLOORddd; in the scalar-left branch the single left value is read
    /// once and Right.Length bounds the loop.
    /// </summary>
    private static void Dyadic_FLOOR_Double_Double_Double(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        double[] res = _Double(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            double[] left = _Double(vLeft);
            double[] right = _Double(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORddd (left[i], right[i]);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            double[] left = _Double(vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORddd (left[i], right);

            return;
        }

        double Left = _Double(vLeft)[0];
        double[] Right = _Double(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORddd (Left, Right[i]);
    }

    /// <summary>
    /// Double left with Aval right into an AvalArray through FLOORdaaA.
    /// </summary>
    private static void Dyadic_FLOOR_Double_Aval_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            double[] left = _Double(vLeft);
            AvalArray right = _Aval(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORdaaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            double[] left = _Double(vLeft);
            Aval right = _Aval(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORdaaA (left[i], right, apl);

            return;
        }

        double Left = _Double(vLeft)[0];
        AvalArray Right = _Aval(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORdaaA (Left, Right[i], apl);
    }

    /// <summary>
    /// Aval left with boolean right into an AvalArray through FLOORabaA; bits are consumed from the
    /// reader in index order.
    /// </summary>
    private static void Dyadic_FLOOR_Aval_Bool_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            AvalArray left = _Aval(vLeft);
            BoolReader right = new(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORabaA (left[i], right.GetNextBool(), apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            AvalArray left = _Aval(vLeft);
            bool right = _Bool(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORabaA (left[i], right, apl);

            return;
        }

        Aval Left = _Aval(vLeft)[0];
        BoolReader Right = new (vRight);
        for (int i = 0; i < res.Length; i++)
            res[i] = FLOORabaA (Left, Right.GetNextBool(), apl);
    }

    /// <summary>
    /// Aval left with int right into an AvalArray through FLOORaiaA.
    /// </summary>
    private static void Dyadic_FLOOR_Aval_Int_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            AvalArray left = _Aval(vLeft);
            int[] right = _Int(vRight);

            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORaiaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            AvalArray left = _Aval(vLeft);
            int right = _Int(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORaiaA (left[i], right, apl);

            return;
        }

        Aval Left = _Aval(vLeft)[0];
        int[] Right = _Int(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORaiaA (Left, Right[i], apl);
    }

    /// <summary>
    /// Aval left with double right into an AvalArray through FLOORadaA, the last of the FLOOR
    /// kernels here; like the others, it relies on the caller having sized res to the conformed
    /// length before the call.
    /// </summary>
    private static void Dyadic_FLOOR_Aval_Double_Aval(
        Object vLeft, Object vRight, Object vRes, Conf conf, Apl apl)
    {
        AvalArray res = _Aval(vRes);
        if ((conf & Conf.Extend) == 0)
        {
            AvalArray left = _Aval(vLeft);
            double[] right = _Double(vRight);
            for (int i = 0; i < res.Length; i++)
                res[i] = FLOORadaA (left[i], right[i], apl);

            return;
        }

        if ((conf & Conf.SameLeft) != 0)
        {
            AvalArray left = _Aval(vLeft);
            double right = _Double(vRight)[0];
            for (int i = 0; i < left.Length; i++)
                res[i] = FLOORadaA (left[i], right, apl);

            return;
        }

        // Scalar-left case: the one Aval is combined with each double of the right, and
        // Right.Length bounds the loop.
        Aval Left = _Aval(vLeft)[0];
        double[] Right = _Double(vRight);
        for (int i = 0; i < Right.Length; i++)
            res[i] = FLOORadaA (Left, Right[i], apl);
    }
    #endregion FLOOR
}
