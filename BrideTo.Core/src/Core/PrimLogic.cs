/*
 * Implements the element-wise dyadic AND, NAND and OR kernels of Prim, with one private static
 * method for each combination of left, right and result storage. The storage for each operand
 * shows in which accessor reads it: _Bool or BoolReader, _Int, _Double or _Aval. The result is
 * written either through BoolWriter or _Aval. Every kernel fills vRes in place and returns
 * nothing, so the caller must supply result storage already sized for the outcome. Each kernel
 * splits on conf the same way: with Conf.Extend clear both operands are walked in step, and with
 * Extend set one side's first element is reused as a scalar against every element of the other,
 * Conf.SameLeft choosing which side keeps its full length. The per-element work goes to scalar
 * helpers such as ANDaiaA, NANDbbb or ORdib, and only helpers that produce _Aval elements receive
 * apl.
 */
using BrideTo.Data;

// ReSharper disable ConvertIfStatementToSwitchStatement
namespace BrideTo.Core;

public partial class Prim
{
    // ── Dyadic AND ────────────────────────────────────────────────────────────

    private static void Dyadic_AND_Aval_Int_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        // The array from _Aval(vRes) is written slot by slot in place. resLen bounds the paired
        // loop, so both operands must hold at least resLen elements or the indexing fails.
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        // With Extend clear, operands pair up by position: left [a0,a1] with right [r0,r1] gives
        // slot 0 = ANDaiaA(a0,r0) and slot 1 = ANDaiaA(a1,r1).
        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Aval(vLeft);
            var aRight = _Int(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = ANDaiaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            // SameLeft keeps the left at full length and uses only the right's first element. The
            // loop runs to aLeft.Length, so the result must be at least as long as the left.
            var aLeft = _Aval(vLeft);
            var vRight0 = _Int(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = ANDaiaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            // Extend is set and SameLeft is clear, so the left's first element is the scalar and
            // the right sets the count. Left [x] with right [4,5,6] gives ANDaiaA(x,4),
            // ANDaiaA(x,5) and ANDaiaA(x,6) in slots 0 to 2.
            var vLeft0 = _Aval(vLeft)[0];
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = ANDaiaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// Same three-way conf split as the Int variant above, with the right read through _Double and
    /// each pair combined by ANDadaA.
    /// </summary>
    private static void Dyadic_AND_Aval_Double_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Aval(vLeft);
            var aRight = _Double(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = ANDadaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Aval(vLeft);
            // The right value is read once before the loop, so every left element is combined with
            // that same value and any later right elements are ignored.
            var vRight0 = _Double(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = ANDadaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            var vLeft0 = _Aval(vLeft)[0];
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = ANDadaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// Both operands and the result use _Aval storage here, and ANDaaaA receives apl for each pair.
    /// </summary>
    private static void Dyadic_AND_Aval_Aval_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Aval(vLeft);
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = ANDaaaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Aval(vLeft);
            var vRight0 = _Aval(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = ANDaaaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            // Only element 0 of the left is read, so an empty left array makes this index fail,
            // and extra left elements have no effect.
            var vLeft0 = _Aval(vLeft)[0];
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = ANDaaaA(vLeft0, aRight[idx], apl);
        }
    }

    // ── Dyadic NAND ───────────────────────────────────────────────────────────

    private static void Dyadic_NAND_Bool_Bool_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        // Set is called only for positions whose NANDbbb result is true. A false result writes
        // nothing, so that bit keeps whatever vRes already held, and the storage must start with
        // those bits clear.
        var bwRes = new BoolWriter(vRes);
        var resLen = bwRes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            // GetNextBool takes no index, so each reader walks its bits in order. Each reader must
            // be advanced exactly once per iteration to keep its bit aligned with idx; a skipped
            // or extra call shifts every later pair.
            var brLeft = new BoolReader(vLeft);
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < resLen; idx++)
                if (NANDbbb(brLeft.GetNextBool(), brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var brLeft = new BoolReader(vLeft);
            // In this path the right scalar comes from _Bool(vRight)[0] instead of a reader. The
            // count comes from the left reader's Length: left bits 1,1,0 against right 1 produce
            // the calls NANDbbb(1,1), NANDbbb(1,1) and NANDbbb(0,1).
            var nvRight = _Bool(vRight)[0];
            for (var idx = 0; idx < brLeft.Length; idx++)
                if (NANDbbb(brLeft.GetNextBool(), nvRight))
                    bwRes.Set(idx);
        }
        else
        {
            // The single left bit is paired with each bit the right reader yields, for
            // brRight.Length positions.
            var nvLeft = _Bool(vLeft)[0];
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < brRight.Length; idx++)
                if (NANDbbb(nvLeft, brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// There is no resLen here. The paired loop runs to aRight.Length and pulls one left bit per
    /// step, so the left must supply at least that many bits.
    /// </summary>
    private static void Dyadic_NAND_Bool_Int_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var brLeft = new BoolReader(vLeft);
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDbib(brLeft.GetNextBool(), aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var brLeft = new BoolReader(vLeft);
            var vRight0 = _Int(vRight)[0];
            // Every left bit is paired with the one int read before the loop, and bit idx is set
            // only where NANDbib returns true.
            for (var idx = 0; idx < brLeft.Length; idx++)
                if (NANDbib(brLeft.GetNextBool(), vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            // The left scalar is read straight from _Bool storage, so no BoolReader is built on
            // the left in this path.
            var vLeft0 = _Bool(vLeft)[0];
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDbib(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// Same structure as the Bool_Int NAND, with a _Double right operand and NANDbdb deciding each
    /// bit.
    /// </summary>
    private static void Dyadic_NAND_Bool_Double_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var brLeft = new BoolReader(vLeft);
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDbdb(brLeft.GetNextBool(), aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var brLeft = new BoolReader(vLeft);
            var vRight0 = _Double(vRight)[0];
            for (var idx = 0; idx < brLeft.Length; idx++)
                if (NANDbdb(brLeft.GetNextBool(), vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Bool(vLeft)[0];
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDbdb(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// The result here is _Aval storage, so every slot is assigned whatever NANDbaaA returns. This
    /// differs from the BoolWriter kernels, which touch only true positions.
    /// </summary>
    private static void Dyadic_NAND_Bool_Aval_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var brLeft = new BoolReader(vLeft);
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDbaaA(brLeft.GetNextBool(), aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var brLeft = new BoolReader(vLeft);
            var vRight0 = _Aval(vRight)[0];
            // This SameLeft loop is bounded by resLen, not by brLeft.Length as in the bit-result
            // kernels, so the result length decides how many left bits are pulled.
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDbaaA(brLeft.GetNextBool(), vRight0, apl);
        }
        else
        {
            // One bit from _Bool(vLeft)[0] is combined with every _Aval element on the right.
            var vLeft0 = _Bool(vLeft)[0];
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = NANDbaaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// The paired loop runs over aLeft.Length while right bits come from brRight, so the right must
    /// supply at least as many bits as the left has ints.
    /// </summary>
    private static void Dyadic_NAND_Int_Bool_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Int(vLeft);
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (NANDibb(aLeft[idx], brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Int(vLeft);
            // The first bit of the right's _Bool storage is reused for every left int.
            var vRight0 = _Bool(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (NANDibb(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            // The count comes from brRight.Length, so the result must have room for that many
            // bits.
            var vLeft0 = _Int(vLeft)[0];
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < brRight.Length; idx++)
                if (NANDibb(vLeft0, brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// Both operands are indexed by idx directly. The paired loop stops at aRight.Length, so aLeft
    /// must be at least that long.
    /// </summary>
    private static void Dyadic_NAND_Int_Int_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Int(vLeft);
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDiib(aLeft[idx], aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Int(vLeft);
            var vRight0 = _Int(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (NANDiib(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Int(vLeft)[0];
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDiib(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// Same layout as Int_Int, with NANDidb taking an int and a double per position and its true
    /// results setting the bit.
    /// </summary>
    private static void Dyadic_NAND_Int_Double_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Int(vLeft);
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDidb(aLeft[idx], aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Int(vLeft);
            var vRight0 = _Double(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (NANDidb(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Int(vLeft)[0];
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDidb(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// The result is written as _Aval slots. The paired loop uses resLen, so both the int array and
    /// the _Aval array must be at least as long as the result.
    /// </summary>
    private static void Dyadic_NAND_Int_Aval_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Int(vLeft);
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDiaaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Int(vLeft);
            var vRight0 = _Aval(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = NANDiaaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            // The left scalar is the first int, and the count follows the right's _Aval length.
            var vLeft0 = _Int(vLeft)[0];
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = NANDiaaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// The paired loop is driven by the double array's length, and the right reader advances once
    /// per double.
    /// </summary>
    private static void Dyadic_NAND_Double_Bool_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Double(vLeft);
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (NANDdbb(aLeft[idx], brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Double(vLeft);
            var vRight0 = _Bool(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (NANDdbb(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Double(vLeft)[0];
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < brRight.Length; idx++)
                if (NANDdbb(vLeft0, brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// In the paired case the loop is bounded by aRight.Length, so aLeft must have at least as many
    /// doubles as the right has ints.
    /// </summary>
    private static void Dyadic_NAND_Double_Int_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Double(vLeft);
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDdib(aLeft[idx], aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Double(vLeft);
            var vRight0 = _Int(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (NANDdib(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            // With left scalar d and right [1,2], NANDdib is called as (d,1) then (d,2). Bit idx
            // is set only where the call returns true.
            var vLeft0 = _Double(vLeft)[0];
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDdib(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// The same three paths over two double arrays, with NANDddb deciding each bit.
    /// </summary>
    private static void Dyadic_NAND_Double_Double_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Double(vLeft);
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDddb(aLeft[idx], aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Double(vLeft);
            var vRight0 = _Double(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (NANDddb(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Double(vLeft)[0];
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (NANDddb(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// Each result slot is assigned from NANDdaaA, which also receives apl. The paired loop reads
    /// aLeft and aRight up to resLen.
    /// </summary>
    private static void Dyadic_NAND_Double_Aval_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Double(vLeft);
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDdaaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Double(vLeft);
            var vRight0 = _Aval(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = NANDdaaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            var vLeft0 = _Double(vLeft)[0];
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = NANDdaaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// Both the paired loop and the left-scalar loop are bounded by resLen, so the right reader is
    /// advanced exactly resLen times in each.
    /// </summary>
    private static void Dyadic_NAND_Aval_Bool_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Aval(vLeft);
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDabaA(aLeft[idx], brRight.GetNextBool(), apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Aval(vLeft);
            var vRight0 = _Bool(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = NANDabaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            // Unlike most left-scalar paths, this one loops to resLen instead of the right
            // operand's own length.
            var vLeft0 = _Aval(vLeft)[0];
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDabaA(vLeft0, brRight.GetNextBool(), apl);
        }
    }

    /// <summary>
    /// Same shape as the AND Aval_Int kernel, with NANDaiaA producing each _Aval slot.
    /// </summary>
    private static void Dyadic_NAND_Aval_Int_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Aval(vLeft);
            var aRight = _Int(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDaiaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Aval(vLeft);
            var vRight0 = _Int(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = NANDaiaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            var vLeft0 = _Aval(vLeft)[0];
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = NANDaiaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// The _Aval left is combined with a _Double right through NANDadaA, using the usual three conf
    /// paths.
    /// </summary>
    private static void Dyadic_NAND_Aval_Double_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Aval(vLeft);
            var aRight = _Double(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDadaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Aval(vLeft);
            var vRight0 = _Double(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = NANDadaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            var vLeft0 = _Aval(vLeft)[0];
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = NANDadaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// Both operands and the result are _Aval. NANDaaaA gets apl for every pair, and resLen bounds
    /// the paired loop.
    /// </summary>
    private static void Dyadic_NAND_Aval_Aval_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Aval(vLeft);
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = NANDaaaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Aval(vLeft);
            // Only the right's first _Aval element is used, so every left element is combined with
            // that one value.
            var vRight0 = _Aval(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = NANDaaaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            var vLeft0 = _Aval(vLeft)[0];
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = NANDaaaA(vLeft0, aRight[idx], apl);
        }
    }

    // ── Dyadic OR ─────────────────────────────────────────────────────────────

    private static void Dyadic_OR_Bool_Bool_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        // Set runs only for true ORbbb results, so any bit not set keeps the value vRes already
        // held.
        var bwRes = new BoolWriter(vRes);
        var resLen = bwRes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var brLeft = new BoolReader(vLeft);
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < resLen; idx++)
                if (ORbbb(brLeft.GetNextBool(), brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var brLeft = new BoolReader(vLeft);
            // With left bits 1,0,1 and right scalar 0 there are three calls, ORbbb(1,0),
            // ORbbb(0,0) and ORbbb(1,0). Bit idx is set only where a call returns true.
            var nvRight = _Bool(vRight)[0];
            for (var idx = 0; idx < brLeft.Length; idx++)
                if (ORbbb(brLeft.GetNextBool(), nvRight))
                    bwRes.Set(idx);
        }
        else
        {
            var nvLeft = _Bool(vLeft)[0];
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < brRight.Length; idx++)
                if (ORbbb(nvLeft, brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// The paired loop stops at aRight.Length and takes one left bit per step, so the left must
    /// supply at least that many bits.
    /// </summary>
    private static void Dyadic_OR_Bool_Int_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var brLeft = new BoolReader(vLeft);
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORbib(brLeft.GetNextBool(), aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var brLeft = new BoolReader(vLeft);
            var vRight0 = _Int(vRight)[0];
            for (var idx = 0; idx < brLeft.Length; idx++)
                if (ORbib(brLeft.GetNextBool(), vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Bool(vLeft)[0];
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORbib(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// Same structure as Bool_Int OR, with a _Double right and ORbdb deciding each bit.
    /// </summary>
    private static void Dyadic_OR_Bool_Double_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var brLeft = new BoolReader(vLeft);
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORbdb(brLeft.GetNextBool(), aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var brLeft = new BoolReader(vLeft);
            var vRight0 = _Double(vRight)[0];
            for (var idx = 0; idx < brLeft.Length; idx++)
                if (ORbdb(brLeft.GetNextBool(), vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            // The left scalar is read from _Bool storage, not from a reader, and the count follows
            // the double array.
            var vLeft0 = _Bool(vLeft)[0];
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORbdb(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// The result is _Aval, so every slot is assigned from ORbaaA rather than set only when true.
    /// </summary>
    private static void Dyadic_OR_Bool_Aval_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var brLeft = new BoolReader(vLeft);
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = ORbaaA(brLeft.GetNextBool(), aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var brLeft = new BoolReader(vLeft);
            var vRight0 = _Aval(vRight)[0];
            // Like the NAND counterpart, this SameLeft loop uses resLen, so the result length
            // decides how many left bits are consumed.
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = ORbaaA(brLeft.GetNextBool(), vRight0, apl);
        }
        else
        {
            var vLeft0 = _Bool(vLeft)[0];
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = ORbaaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// The paired loop runs over aLeft.Length, and each iteration pulls one right bit.
    /// </summary>
    private static void Dyadic_OR_Int_Bool_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Int(vLeft);
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (ORibb(aLeft[idx], brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Int(vLeft);
            var vRight0 = _Bool(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (ORibb(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Int(vLeft)[0];
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < brRight.Length; idx++)
                if (ORibb(vLeft0, brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// Both int arrays are indexed by idx, and the paired loop is bounded by aRight.Length.
    /// </summary>
    private static void Dyadic_OR_Int_Int_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Int(vLeft);
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORiib(aLeft[idx], aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Int(vLeft);
            var vRight0 = _Int(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (ORiib(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Int(vLeft)[0];
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORiib(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// Each int is combined with a double through ORidb, and its true results set the bit at the
    /// same index.
    /// </summary>
    private static void Dyadic_OR_Int_Double_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Int(vLeft);
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORidb(aLeft[idx], aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Int(vLeft);
            var vRight0 = _Double(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (ORidb(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Int(vLeft)[0];
            var aRight = _Double(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORidb(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// The paired loop runs to resLen, so the int array and the _Aval array must each be at least
    /// as long as the result.
    /// </summary>
    private static void Dyadic_OR_Int_Aval_Aval(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var nARes = _Aval(vRes);
        var resLen = nARes.Length;

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Int(vLeft);
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < resLen; idx++)
                nARes[idx] = ORiaaA(aLeft[idx], aRight[idx], apl);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Int(vLeft);
            var vRight0 = _Aval(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                nARes[idx] = ORiaaA(aLeft[idx], vRight0, apl);
        }
        else
        {
            var vLeft0 = _Int(vLeft)[0];
            var aRight = _Aval(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                nARes[idx] = ORiaaA(vLeft0, aRight[idx], apl);
        }
    }

    /// <summary>
    /// The double array's length drives the paired loop, and the right reader supplies one bit per
    /// double.
    /// </summary>
    private static void Dyadic_OR_Double_Bool_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Double(vLeft);
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (ORdbb(aLeft[idx], brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Double(vLeft);
            var vRight0 = _Bool(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (ORdbb(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            var vLeft0 = _Double(vLeft)[0];
            var brRight = new BoolReader(vRight);
            for (var idx = 0; idx < brRight.Length; idx++)
                if (ORdbb(vLeft0, brRight.GetNextBool()))
                    bwRes.Set(idx);
        }
    }

    /// <summary>
    /// The same three paths with a double left and an int right. ORdib decides each bit, and the
    /// paired loop stops at aRight.Length.
    /// </summary>
    private static void Dyadic_OR_Double_Int_Bool(
        object vLeft, object vRight, object vRes, Conf conf, Apl apl)
    {
        var bwRes = new BoolWriter(vRes);

        if ((conf & Conf.Extend) == 0)
        {
            var aLeft = _Double(vLeft);
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORdib(aLeft[idx], aRight[idx]))
                    bwRes.Set(idx);
        }
        else if ((conf & Conf.SameLeft) != 0)
        {
            var aLeft = _Double(vLeft);
            var vRight0 = _Int(vRight)[0];
            for (var idx = 0; idx < aLeft.Length; idx++)
                if (ORdib(aLeft[idx], vRight0))
                    bwRes.Set(idx);
        }
        else
        {
            // With left scalar d and right [7,8,9], ORdib is called as (d,7), (d,8) and (d,9),
            // setting bits 0 to 2 only where it returns true.
            var vLeft0 = _Double(vLeft)[0];
            var aRight = _Int(vRight);
            for (var idx = 0; idx < aRight.Length; idx++)
                if (ORdib(vLeft0, aRight[idx]))
                    bwRes.Set(idx);
        }
    }
}
