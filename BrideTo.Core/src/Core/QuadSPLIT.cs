/*
 * Implements split. An array of rank 2 or more is cut along one axis into a nested array whose
 * shape drops that axis, and each item is the vector of elements running along that axis.
 * Arguments of lower rank are simply enclosed. The public overload passes no axis, while the
 * internal one takes the bracketed axis karg, and empty arguments go to MtSplit.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
	[DevStatus(Q.SPLIT, "CodeBy: Kim", "Done")]
        [DevStatus(Prim.MNF.Split, "CodeBy: Kim", "Done")]
        [DevStatus(Prim.MAF.SplitAxis, "CodeBy: Kim", "Done")]
        public static Aval SPLIT(Apl apl, Aval left, Aval right)
        {
            return SPLIT(apl, left, right, null);
        }

        internal static Aval SPLIT(Apl apl, Aval left, Aval right, Aval karg)
        {
            var axis = Prim.FetchAxis(right, karg, false, apl.QuadIO);
            var rank = right.Rank;
            var dt = right.Type;
            var hi = right.Nelm;

            if (rank < 2)
            {
                return Prim.Enclose(apl, right);
            }

            var svx = Num.mulshape(right.Shape, 0, rank, axis);
            var lo = 1;
            var loc = 1;
            var shape = new int[rank - 1];
            var rs = right.Shape;
            var k = 0;
            var xx = 0;
            // lo is the product of the dimensions before the axis, sav is the axis length, and loc
            // is the product of the dimensions after it. For example, shape 2 3 4 split on axis
            // index 1 gives lo 2, sav 3, loc 4 and result shape 2 4.
            for (k = 0; k < axis; k++)
            {
                lo *= rs[k];
                shape[xx++] = rs[k];
            }
            var sav = rs[k++];
            for (; k < rank; k++)
            {
                loc *= rs[k];
                shape[xx++] = rs[k];
            }
            var zse = new Aval(DTX.IsNested, shape);
            if (hi == 0)
            {
                return MtSplit(right, zse, axis, apl);
            }

            var rdx = 0;
            var d = 0;
            var sd = 0;
            var hic = 0;
            // Each leading block spans loc×sav elements. After visiting its loc starting
            // positions, rdx skips the remaining jfac elements, so with loc 4 and sav 3 it runs 0
            // to 3 and then jumps by 8 to 12.
            var jfac = loc * sav - loc;
            var zseva = zse.AvalValues;
            var zi = 0;
            var toCs = apl.MoveCsSplit; ;
            for (var i = 0; i < lo; i++)
            {
                for (var j = 0; j < loc; j++)
                {
                    var w = new Aval(dt, sav);

                    d = 0;
                    hic = rdx;
                    toCs.Init(right, w);
                    var x = sav;
                    // Copies sav elements that lie loc apart in ravel order. A start of 1 with loc
                    // 4 and sav 3 takes indices 1, 5 and 9.
                    while (--x >= 0)
                    {
                        toCs.Move(hic, d++);
                        hic += loc;
                    }
                    if (dt == DT.Aval)
                        w.IpDemote();
                    zseva[zi++] = w;
                    rdx++;
                }
                rdx += jfac;
            }
            zse.IpDemote();
            return zse;
        }

        /// <summary>
        /// Builds a prototype vector, as long as the split axis, from the enclosed type of the
        /// first item. It stores that vector in every result cell, or in slot 0 when the result
        /// itself has no elements.
        /// </summary>
        internal static Aval MtSplit(Aval right, Aval zse, int axis, Apl apl)
        {
            var types = Prim.Type(apl, IndexFns.FirstDisclose(right));
            types = Prim.Enclose(apl, types);
            var n = new Aval(right.Shape[axis]);
            var cp = Prim.Reshape(apl, n, types);
            var zseva = zse.AvalValues;
            var l = zse.Nelm;
            if (l == 0)
            {
                zseva[0] = cp;
            }
            else
            {
                while (--l >= 0)
                    zseva[l] = cp;
            }
            return zse;
        }
    }
}
