/*
 * Implements ⎕WATCHPOINTS as a get/set pair over apl.Watchpoints, exchanging an N by 2 nested
 * matrix of name and test values; WPN, WPX, WPV and WPP only raise nonce errors.
 */
using BrideTo.Data;
using System.Collections.Generic;

namespace BrideTo.Core;

/// <summary>
/// WatchPoint System Function
/// ⎕WATCHPOINTS ← 'name/s' 'test/s'
/// </summary>
internal partial class Quad
{
    [DevStatus(Q.WATCHPOINTS, "CodeBy: Casey", "Done")]
    [DevStatus(Q.WP, "CodeBy: Casey", "Done")]
    [DevStatus(Q.WPN, "CodeBy: Casey", "Need to resolve some **FIXME** item(s)")]
    [DevStatus(Q.WPX, "CodeBy: Casey", "Need to resolve some **FIXME** item(s)")]
    [DevStatus(Q.WPV, "CodeBy: Casey", "Need to resolve some **FIXME** item(s)")]
    [DevStatus(Q.WPP, "CodeBy: Casey", "Need to resolve some **FIXME** item(s)")]
    internal static Aval WATCHPOINTS(Apl apl)
    {
        // With no watchpoints, including a null list, a 0 by 2 nested array is returned with its
        // first value slot set to the constant 1.
        if ((apl.Watchpoints?.Count ?? 0) == 0)
        {
            Aval avReturnEmpty = new (DTX.IsNested, [0, 2]);
            avReturnEmpty.AvalValues[0] = Aval.Const(MC.MCONE);
            return avReturnEmpty;
        }

        int rows = apl.Watchpoints.Count;
        Aval avReturn = new(DTX.IsNested, [rows, 2]);

        int k = 0;
        AvalArray values = avReturn.AvalValues;
        foreach (Watchpoint watchpoint in apl.Watchpoints)
        {
            values[k++] = watchpoint.NameAval;
            values[k++] = watchpoint.TestAval;
        }
        return avReturn;
    }

    internal static void WATCHPOINTS(Apl apl, Aval av)
    {
        int rows = 1;
        // A matrix must have exactly two columns, one row per watchpoint; a vector must be exactly
        // one name-test pair; any other rank is a rank error.
        if (av.Rank == 2)
        {
            rows = av.Shape[0];
            if (av.Shape[1] != 2)
                throw new LengthError();
        }
        else if (av.Rank == 1)
        {
            if (av.Nelm != 2)
                throw new LengthError();
        }
        else
            throw new RankError();

        // The new list is built in full before replacing apl.Watchpoints, so an exception from a
        // Watchpoint constructor leaves the old list in place.
        List<Watchpoint> watchpoints = [];

        // Doubling turns rows into the item count, and items are picked in ravel order as pairs,
        // so a 3 by 2 matrix yields pairs (0,1), (2,3), (4,5).
        rows += rows;
        var c = 0;
        while(c < rows)
        {
            Aval avName = av.Pick(c++);
            Aval avTest = av.Pick(c++);
            watchpoints.Add(new Watchpoint(apl, avName, avTest));
        }
        
        // finally sets the new list of watchpoints
        apl.Watchpoints = watchpoints;
        apl.SetWatchpoints();
    }

    internal static Aval WPN(Apl apl)
    {
        throw new NonceError();
    }

    internal static Aval WPX(Apl apl)
    {
        throw new NonceError();
    }

    internal static Aval WPV(Apl apl)
    {
        throw new NonceError();
    }

    internal static Aval WPP(Apl apl)
    {
        throw new NonceError();
    }
} // Quad
