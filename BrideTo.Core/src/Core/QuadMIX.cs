using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    /// <summary>
    /// ⎕MIX  Mix (a vector of 1 or more arrays)
    ///       Y     Mix Array
    /// </summary>
    /// <exception cref="RankError"></exception>
    /// <exception cref="AxisError"></exception>
    /// <exception cref="LimitError"></exception>
    /// <exception cref="LengthError"></exception>
    internal static Aval MIX(Apl apl, Aval left, Aval right, Aval avAxis) {
    #region Look at types

        // A heterogeneous nested vector passes through unchanged once every item is a simple
        // scalar or a non-empty nested item; a simple non-scalar item cannot be mixed here.
        switch (right.Type) {
        case DT.Aval:
            if (!right.HasHet) break;
            int nItems = right.Nelm;
            for (int item = 0; item < nItems; ++item) {
                Aval av = right.Pick(item);
                if ((av.IsSimple && !av.IsSimpleScalar)
                    || (av.IsNested && av.IsNoshish))
                    throw new RankError();
            }
            return right;
        default:
            if (right.Type < DT.Aval) // simple types
                return right;
            break;
        }
        #endregion

        // A scalar enclose has nothing to mix, so its single item is disclosed.
        int rank = right.Rank;

        if (rank == 0)
            return IndexFns.FirstDisclose(right);


    #region Axis handling

        int axis = 0;
        if (avAxis != null) {
            bool derivedFromLast;
            Prim.JoinAxis(apl, avAxis, out axis, out derivedFromLast);
            // The axis must come from the last-axis form, be non-negative and not exceed the rank;
            // without an axis the item axes go after every outer axis.
            if (!(derivedFromLast && axis >= 0) || (axis > rank))
                throw new AxisError(); //.ISI+3
        }
        else 
            axis = rank;

    #endregion

        var aval = right.AvalValues;
        DT hiTyp = aval[0].Type; //also, we need at this moment: widest type for the items
        int itmNelm = aval[0].Nelm;
        int itmRank = aval[0].Rank; //and, result.rank := itmrank + r-axis
        // The result rank is the outer rank plus the item rank, e.g. 200+60 exceeds the 255 limit.
        if ((rank + itmRank) > Aval.MaxRank) { // would exceed rank limit //.ISI+4
            throw new LimitError();
        }
        int[] itmShp = aval[0].Shape; //.same shape for all items...

        // Make sure all the items are the same rank and shape
        foreach (Aval av in aval) {
            // The result type widens across all items so that every item can be copied into one
            // buffer.
            hiTyp = WidestType(hiTyp, av.Type);
            if (av.Rank != itmRank) //.ISI 5
                throw new RankError();
            var curShp = av.Shape;
            for (int j = 0; j < itmRank; ++j) { //.ISI 7
                if (itmShp[j] != curShp[j])
                    throw new LengthError();
            }
        } // foreach aval

        // Ensure the result of the mixing is not too large
        int totItms = Num.wmulle(itmNelm, right.Nelm);
        // A negative product means the element count overflowed.
        if (totItms < 0) {
            throw new LimitError();
        }


        // An empty result of boxes takes its type from the prototype, or else from the first item,
        // before the result is allocated.
        if ((totItms == 0) && (hiTyp == DT.Aval)) { // You'd think the Demote() function down below would have handled this problem, but the DT.Aval lets the issue past Demote()
            if (right.Nelm == 0) // Empty result with prototype, e.g. (⍴0 ⍴⊂0)Mix (0 0⍴⊂0 1⍴⊂0 2⍴⊂0)
                hiTyp = right.Pick(0).Type; // Use the prototype in the empty container
            else
                hiTyp = aval[0].Type; // Use the type of the first item
        }
    #region Allocate result

        int[] avShp = right.Shape;
        var shp = new int[itmRank + rank];

        // Outer axes before the axis and inner axes after it bracket the item shape; e.g. right 2
        // 3 with item shape 4 and axis 1 gives shape 2 4 3, outer 2, inner 3.
        int outerElms = 1, innerElms = 1;
        int k = 0, i;
        for (i = 0; i < axis; ++i, ++k) {
            outerElms *= avShp[i];
            shp[i] = avShp[i];
        }
        for (i = 0; i < itmRank; ++i, ++k)
            shp[k] = itmShp[i];
        for (i = axis; i < rank; ++i, ++k) {
            innerElms *= avShp[i];
            shp[k] = avShp[i];
        }

        Aval result = new Aval(hiTyp, shp);
    #endregion
    #region copyLoops

        int i0Rho = 0;
        int res1 = 0;
        // An empty result has no items to copy, so the prototype from the empty container decides
        // its content.
        if (result.Nelm == 0) { // If the result is empty, call SetProto to pull the prototype from the empty container
            if (result.Type == DT.Aval) {
                if (result.SetProto(right.GetProto())) {
                    result = Aval.Demote(result);
                }
            }
            return result; // Return empty container now
        }

        int n1 = 0;
        while ((--outerElms) >= 0) {
            i0Rho = res1;
            var inLp2 = innerElms;
            while ((--inLp2) >= 0) {
                var outp = new CopyCs(result);
                outp.Inc(i0Rho);
                var f = CopyFns.For(aval[n1].Type, result.Type);
                var inp = new CopyCs(aval[n1]) { scalext = false };
                // With no inner axes each item is contiguous in the result; otherwise its elements
                // are strided by innerElms, one at a time.
                if (innerElms == 1) {
                    inp.count = itmNelm;
                    f(inp, outp);
                } else {
                    inp.count = 1;
                    for (int inLp = 0; inLp < itmNelm; ++inLp) {
                        f(inp, outp);
                        outp.Inc(innerElms - 1);
                    }
                }
                ++i0Rho;
                ++n1;
            }
            // Each outer step skips a block of innerElms×itmNelm result elements.
            res1 += innerElms * itmNelm;
        }
        // Demote narrows the type again when the widest type is more than the data needs.
        return Aval.Demote(result); ////.ISI 6
    #endregion
    } // MIX
}
