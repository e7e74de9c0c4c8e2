/*
 * Provides helpers that other Prim parts share. The first is a lazily filled cache of native
 * monadic grade methods, indexed by operation slot and data type. The second folds any array of
 * rank 2 or more into a matrix, and the third is a small numeric helper. NativeMethodLookup reads
 * the cache first and calls BindMND only on a miss, storing the result so later calls skip
 * binding. A slot whose binding yields nothing stays null and is tried again on the next call.
 */
namespace BrideTo.Core;
using static BrideTo.Data.Aval;
using BrideTo.Data;
using System;

public partial class Prim
{
    #region NativeMethodLookup
    internal static MNMethod NativeMethodLookup(DT type, char op)
    {
        MNF fnid = MNF.GradeUp;
        // Slot 9 holds grade up and slot 8 grade down; any op other than DSA selects grade up.
        int op_index = 9;
        if (op == DSA)
        {
            op_index = 8;
            fnid = MNF.GradeDown;
        }
        MNMethod method = mnMethods[op_index, (int)type];
        if (method is null)
        {
            // The bound name is built from the function id and the type, for example
            // Monadic_GradeDown_Int for DSA on Int.
            BindMND(ref method, type, $"Monadic_{fnid}_{type}_Int");
            mnMethods[op_index, (int)type] = method;
        }
        return method;
    }

    private static string[,] Init_mnTails()
    {
        // The table comes from a non-public static method found by reflection; if none is found,
        // an empty table of MNF names by nDT types is returned.
        var mi = typeof(Prim).GetMethod("Build_msTails", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        if (mi is not null)
        {
            return (string[,])mi.Invoke(null, null);
        }
        return new string[Enum.GetNames(typeof(MNF)).Length, nDT];
    }

    /// Binds a named native method to the monadic method chain for the given result type.
    internal static void BindMND(ref MNMethod method, DT dtRes, string name)
    {
        // If BindMethod yields no MND, method is left unchanged.
        if (BindMethod<MND>(name, false, true) is MND pMND)
        {
            if (method is null)
            {
                method = new MNMethod(dtRes, pMND);
            }
            else
            {
                // Walks the next links to the tail so a new binding is appended after earlier ones
                // instead of replacing them.
                var end = method;
                while (end.next is not null)
                {
                    end = end.next;
                }
                end.next = new MNMethod(dtRes, pMND);
            }
        }
    }
    #endregion NativeMethodLookup

    #region ReshapeWhenRankOver2

    /// <summary>
    /// Reshapes an array to rows x columns when its rank is 2 or more, preserving row-major order.
    /// </summary>
    private static Aval ReshapeWhenRankOver2(Apl apl, Aval aval, out int nCols)
    {
        nCols = 0;
        // logic from interp4.c F_EACH
        if (aval.Rank < 2) return aval;
        var shapeoeachco = new Aval(DT.Int, 2);
        // Example: shape 2 3 4 gives first 2 and rest 3×4 = 12, so the result is a 2 by 12 matrix
        // and nCols is 12.
        var firstBranchShape = aval.Shape[0];
        var restShape = 1;
        {
            for (int i = 1; i < aval.Shape.Length; i++)
            {
                restShape *= aval.Shape[i];
            }
        }
        shapeoeachco.UnPick(0, new Aval(firstBranchShape));
        shapeoeachco.UnPick(1, new Aval(restShape));
        nCols = restShape;

        return Reshape(apl, shapeoeachco, aval);
    }
    #endregion ReshapeWhenRankOver2

    internal static double Hypot(double num)
    {
        // Returns the square root of num squared plus one; 3 gives the square root of 10.
        return Math.Sqrt(num * num + 1);
    }
}
