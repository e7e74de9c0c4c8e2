/*
 * Computes boolean comparison results by walking three strided cursors taken from the shared
 * ScexState: left, right and result. Each method runs a row loop of pcount2 and a column loop of
 * pcount1, and stores one bit per column step. Left items are always ints. Right items are ints,
 * bits widened with Prim.ToInt, or doubles; for doubles the left is widened too and both go to
 * qctcomp with the QuadCT value. Some methods store one test per bit, while the others OR a first
 * test with a further pcount0-driven run before storing. Every method works on local copies of the
 * px positions and writes them back only after all rows finish, so an early return on DATTN leaves
 * the cursors at their entry positions.
 */
using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;
namespace BrideTo.Scex;
public partial class ScexFns
{
    /// <summary>
    /// Stores each result bit as the OR of several left &lt; right tests, with the right side read
    /// from a bit array and widened by Prim.ToInt. Right and result advance forward by their inc1 +
    /// 1 steps, while the left position changes only between rows.
    /// </summary>
    internal static void ScexFn618(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        // The per-item step is inc1 + 1, so inc1 = 0 walks adjacent slots and inc1 = 2 lands on
        // every third slot. The right takes this step once per test; the result takes it once per
        // stored bit.
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        // The right cursor's inc2 is added after each stored bit, while the result cursor's inc2
        // serves as its per-row increment. Left and right use inc3 for rows.
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        BoolArray rightBits = right.b;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        int leftItem, rightItem;
        // A ref local, so every assignment below lands directly in state.ipfnR, and its last value
        // is what the caller sees after return.
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        // A row count of zero or less skips both loops, and the entry positions are then written
        // back unchanged.
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                // The column count is reloaded for every row; zero or less skips straight to the
                // row increments.
                if (icntz > 0)
                {
                    do
                    {
                        // lpx is never moved inside the column loop here, so all tests of a row
                        // read this same left item until leftRowInc is added.
                        leftItem = leftItems[lpx];//Current Left Item
                        rightItem = Prim.ToInt(rightBits[rpx]);//Current Right Item
                        rpx += rightStep;
                        fnCmpFlag = true;
                        //Do any primitive with result less than right item
                        bool orResult = leftItem < rightItem;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // The body runs before the count is tested, so a pcount0 of 0 or 1 still
                        // folds one extra test. With pcount0 = 3 the stored bit is the OR of four
                        // tests, and rpx has moved four right steps.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftItem = leftItems[lpx];//Current Left Item
                            rightItem = Prim.ToInt(rightBits[rpx]);//Current Right Item
                            rpx += rightStep;
                            fnCmpFlag = true;
                            bool nextTest = leftItem < rightItem;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            // Cleared after each folded test, so this method leaves the flag false
                            // after any completed item, including one followed by an attention
                            // return.
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // Reached only when DATTN returned false. On true the method returns
                        // before the writeback at the end, so the cursors keep their entry
                        // positions while bits already stored stay in the result.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                // Row increments come on top of the per-item movement, after all pcount1 items of
                // the row.
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        // Writing the local positions back lets a following call resume from here; this runs only
        // once all rows finish.
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one left &lt; right test per result bit for int left and int right items, with all
    /// three positions stepping back by one per item. For example, a left 3 against a right 5
    /// stores true, while 5 against 5 stores false.
    /// </summary>
    internal static void ScexFn619(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        int[] rightItems = right.i;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        // Unlike the OR-fold methods, the left position moves with every item
                        // here.
                        lpx--;
                        rightItem = rightItems[rpx];//Current Right Item
                        rpx--;
                        // Set before each test and never cleared in this method, so it stays true
                        // after return once any item has been processed.
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = leftItem < rightItem;
                        resultBits[zpx] = orResult;
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // Added after the -1 step, so right.inc2 = 0 gives a plain reverse walk
                        // and right.inc2 = 2 gives a net move of +1 per item.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                // Row increments: the result uses its inc2 here, while left and right use inc3.
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several left &lt; right tests over int items on both sides. Right and
    /// result walk backward by one, and the left position is held for the whole row.
    /// </summary>
    internal static void ScexFn620(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        int[] rightItems = right.i;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        // This read and the reads in the inner loop use the same lpx, so one left
                        // value is tested against a run of right items going down.
                        leftItem = leftItems[lpx];//Current Left Item
                        rightItem = rightItems[rpx];//Current Right Item
                        rpx--;
                        fnCmpFlag = true;
                        //Do any primitive with result less than right item
                        bool orResult = leftItem < rightItem;
                        //Prepare to now do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // Trace with pcount0 = 1, left 4, and right items 2 then 9 going down: 4 <
                        // 2 is false and 4 < 9 is true, so the stored bit is true and rpx has
                        // dropped by 2.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftItem = leftItems[lpx];//Current Left Item
                            rightItem = rightItems[rpx];//Current Right Item
                            rpx--;
                            fnCmpFlag = true;
                            bool nextTest = leftItem < rightItem;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        // The result moves back once per item, while the right moves back once per
                        // folded test, so the two positions drift apart within a row.
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // right.inc2 is added once per stored bit, after the whole run of tests.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one left &lt; right test per bit for int items. The left position steps back by one,
    /// while right and result step forward by inc1 + 1.
    /// </summary>
    internal static void ScexFn621(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        // With right.inc1 = 1 the right advances 2 per item before right.inc2 is added; from rpx
        // 10 with inc2 = 0 it reads 10, 12, 14.
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        int[] rightItems = right.i;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        int leftItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        // The left moves opposite to the right and result, reading left items in
                        // descending order.
                        lpx--;
                        int rightItem = rightItems[rpx];//Current Right Item
                        rpx += rightStep;
                        // Left true after return whenever an item was processed, since this method
                        // never resets it.
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = leftItem < rightItem;
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several left &lt; right tests over int items. Right and result step forward
    /// by inc1 + 1, and the left is fixed for each row.
    /// </summary>
    internal static void ScexFn622(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        int[] rightItems = right.i;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        rightItem = rightItems[rpx];//Current Right Item
                        rpx += rightStep;
                        fnCmpFlag = true;
                        //Do any primitive with result < right item
                        bool orResult = leftItem < rightItem;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // Trace with pcount0 = 2, left 6, right 1, 5, 8 and rightStep 1: 6 < 1 and
                        // 6 < 5 are false, but 6 < 8 is true. The bit is therefore true, and rpx
                        // has advanced 3.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftItem = leftItems[lpx];//Current Left Item
                            rightItem = rightItems[rpx];//Current Right Item
                            rpx += rightStep;
                            fnCmpFlag = true;
                            bool nextTest = leftItem < rightItem;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        // One bit is stored per fold, however many tests it combined.
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // Added after the fold's own steps, so with pcount0 = 2, rightStep 1 and
                        // inc2 = 0, consecutive folds read disjoint runs of three.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one tolerant left &lt; right test per bit, with the int left widened to double and
    /// compared against a double right. All three positions step back by one.
    /// </summary>
    internal static void ScexFn623(ScexState state)
    {
        Apl apl = state.Apl;
        // Read once at entry, so the whole call compares with one tolerance value.
        double CT = apl.QuadCT;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        double[] rightItems = right.d;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        double leftDouble, rdbl;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        // Widened so both operands reach qctcomp as doubles.
                        leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                        lpx--;
                        rdbl = rightItems[rpx];//Current Right Item
                        rpx--;
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) < 0;
                        // Only a negative qctcomp result stores true; a zero or positive result
                        // stores false.
                        resultBits[zpx] = orResult;
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // Right inc2 adjusts the reverse walk once per item, as in the int
                        // methods.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several tolerant left &lt; right tests, with the int left widened to double
    /// against a double right. Right and result step back by one, and the left stays put for the
    /// row.
    /// </summary>
    internal static void ScexFn624(ScexState state)
    {
        Apl apl = state.Apl;
        double CT = apl.QuadCT;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        double[] rightItems = right.d;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        double leftDouble, rdbl;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        // Read at the same lpx as the inner reads below, so one left value is
                        // tested against a descending run of right doubles.
                        leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                        rdbl = rightItems[rpx];//Current Right Item
                        rpx--;
                        fnCmpFlag = true;
                        //Do any primitive with result less than right item
                        bool orResult = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) < 0;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // Each pass folds one more tolerant test with OR. The body runs at least
                        // once, so at least two tests feed each bit.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                            rdbl = rightItems[rpx];//Current Right Item
                            rpx--;
                            fnCmpFlag = true;
                            bool nextTest = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) < 0;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            // Cleared after each folded test, so a completed item leaves the flag
                            // false.
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        // The result steps back once per bit, independent of how far the right
                        // moved during the fold.
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one tolerant left &lt; right test per bit against a double right. The left steps back
    /// by one, while right and result step forward by inc1 + 1.
    /// </summary>
    internal static void ScexFn625(ScexState state)
    {
        Apl apl = state.Apl;
        double CT = apl.QuadCT;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        // Steps of inc1 + 1: with result.inc1 = 0, bits are stored in adjacent slots; with
        // result.inc1 = 1, every other slot is skipped.
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        double[] rightItems = right.d;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        double leftDouble, rdbl;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                        // Left descends while right and result ascend.
                        lpx--;
                        rdbl = rightItems[rpx];//Current Right Item
                        rpx += rightStep;
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) < 0;
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // right.inc2 is added after the step of inc1 + 1, once per stored bit.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several tolerant left &lt; right tests against a double right. Right and
    /// result step forward by inc1 + 1, and the left is held for each row.
    /// </summary>
    internal static void ScexFn626(ScexState state)
    {
        Apl apl = state.Apl;
        double CT = apl.QuadCT;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        double[] rightItems = right.d;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        double leftDouble, rdbl;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                        rdbl = rightItems[rpx];//Current Right Item
                        rpx += rightStep;
                        fnCmpFlag = true;
                        //Do any primitive with result less than right item
                        bool orResult = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) < 0;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // With pcount0 = 1, two qctcomp calls feed the bit, and it is true if
                        // either returns a negative value; rpx has then moved two right steps.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                            rdbl = rightItems[rpx];//Current Right Item
                            rpx += rightStep;
                            fnCmpFlag = true;
                            bool nextTest = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) < 0;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            // Reset after each folded test, leaving the flag false once an item
                            // completes.
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // Applied once per stored bit, after all the fold's right steps.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one left &gt; right test per bit, with right bits widened by Prim.ToInt and all three
    /// positions stepping back by one.
    /// </summary>
    internal static void ScexFn627(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        BoolArray rightBits = right.b;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        lpx--;
                        // Prim.ToInt turns the bit into an int so it compares directly with the
                        // int left item.
                        rightItem = Prim.ToInt(rightBits[rpx]);//Current Right Item
                        rpx--;
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = leftItem > rightItem;
                        // True only where the left item is strictly greater; equal values store
                        // false.
                        resultBits[zpx] = orResult;
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // right.inc2 is added after the -1 step, once per stored bit.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several left &gt; right tests against right bits. Right and result step
    /// back by one, and the left is held for each row.
    /// </summary>
    internal static void ScexFn628(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        BoolArray rightBits = right.b;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        // The same lpx is read here and in every inner pass, so one left value
                        // meets a descending run of widened bits.
                        leftItem = leftItems[lpx];//Current Left Item
                        rightItem = Prim.ToInt(rightBits[rpx]);//Current Right Item
                        rpx--;
                        fnCmpFlag = true;
                        //Do any primitive with result greater than right item
                        bool orResult = leftItem > rightItem;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // The stored bit is true if the left item exceeds any widened bit in the
                        // run. The body runs at least once, so at least two bits are tested.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftItem = leftItems[lpx];//Current Left Item
                            rightItem = Prim.ToInt(rightBits[rpx]);//Current Right Item
                            rpx--;
                            fnCmpFlag = true;
                            bool nextTest = leftItem > rightItem;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            // Cleared after each folded test, so the flag ends false for a
                            // completed item.
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one left &gt; right test per bit against widened right bits. The left steps back by
    /// one, while right and result step forward by inc1 + 1.
    /// </summary>
    internal static void ScexFn629(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        BoolArray rightBits = right.b;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        int leftItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        // Left descends while the right and result move up.
                        lpx--;
                        int rightItem = Prim.ToInt(rightBits[rpx]);//Current Right Item
                        rpx += rightStep;
                        // Left true after return once any item ran, as this method never clears
                        // it.
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = leftItem > rightItem;
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // right.inc2 comes on top of the inc1 + 1 step for each stored bit.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several left &gt; right tests against widened right bits. Right and result
    /// step forward by inc1 + 1, and the left is held for each row.
    /// </summary>
    internal static void ScexFn630(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        BoolArray rightBits = right.b;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        rightItem = Prim.ToInt(rightBits[rpx]);//Current Right Item
                        rpx += rightStep;
                        fnCmpFlag = true;
                        //Do any primitive with result greater than right item
                        bool orResult = leftItem > rightItem;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // Each pass ORs one more test into the bit. With pcount0 = 2 and rightStep
                        // 1, three consecutive bits are tested against one left item.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftItem = leftItems[lpx];//Current Left Item
                            rightItem = Prim.ToInt(rightBits[rpx]);//Current Right Item
                            rpx += rightStep;
                            fnCmpFlag = true;
                            bool nextTest = leftItem > rightItem;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // Applied after the whole run, so the next fold starts inc2 slots past the
                        // last right item read.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one left &gt; right test per bit for int items, with all three positions stepping
    /// back by one. For example, left 5 against right 3 stores true, and 3 against 5 stores false.
    /// </summary>
    internal static void ScexFn631(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        int[] rightItems = right.i;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        int leftItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        // The left steps with every item here, unlike the OR-fold methods.
                        lpx--;
                        int rightItem = rightItems[rpx];//Current Right Item
                        rpx--;
                        // Left true after return whenever an item was processed.
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = leftItem > rightItem;
                        resultBits[zpx] = orResult;
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // right.inc2 is added after the -1 step, once per stored bit.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several left &gt; right tests over int items. Right and result step back by
    /// one, and the left is held for each row.
    /// </summary>
    internal static void ScexFn632(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        int[] rightItems = right.i;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        // This lpx is reused by every inner read, so a single left value is tested
                        // across the run.
                        leftItem = leftItems[lpx];//Current Left Item
                        rightItem = rightItems[rpx];//Current Right Item
                        rpx--;
                        fnCmpFlag = true;
                        //Do any primitive with result greater than right item
                        bool orResult = leftItem > rightItem;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // Trace with pcount0 = 1, left 4, and right 6 then 1 going down: 4 > 6 is
                        // false and 4 > 1 is true, so the bit is true and rpx has dropped by 2.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftItem = leftItems[lpx];//Current Left Item
                            rightItem = rightItems[rpx];//Current Right Item
                            rpx--;
                            fnCmpFlag = true;
                            bool nextTest = leftItem > rightItem;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        // The result moves back once per bit, while the right moves back once per
                        // folded test.
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one left &gt; right test per bit for int items. The left steps back by one, while
    /// right and result step forward by inc1 + 1.
    /// </summary>
    internal static void ScexFn633(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        // With right.inc1 = 2 the right advances 3 per item; from rpx 0 with inc2 = 0 it reads 0,
        // 3, 6.
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        int[] rightItems = right.i;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        // Left descends while right and result ascend.
                        lpx--;
                        rightItem = rightItems[rpx];//Current Right Item
                        rpx += rightStep;
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = leftItem > rightItem;
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several left &gt; right tests over int items. Right and result step forward
    /// by inc1 + 1, and the left is fixed for each row.
    /// </summary>
    internal static void ScexFn634(ScexState state)
    {
        Apl apl = state.Apl;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightStep = right.inc1 + 1;
        int resultStep = result.inc1 + 1;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        int[] rightItems = right.i;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        int leftItem, rightItem;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftItem = leftItems[lpx];//Current Left Item
                        rightItem = rightItems[rpx];//Current Right Item
                        rpx += rightStep;
                        fnCmpFlag = true;
                        //Do any primitive with result greater than right item
                        bool orResult = leftItem > rightItem;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // Trace with pcount0 = 2, left 3, and right 5, 4, 3: none of 3 > 5, 3 > 4
                        // or 3 > 3 holds, so the stored bit is false and rpx has advanced 3 steps.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftItem = leftItems[lpx];//Current Left Item
                            rightItem = rightItems[rpx];//Current Right Item
                            rpx += rightStep;
                            fnCmpFlag = true;
                            bool nextTest = leftItem > rightItem;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        zpx += resultStep;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // Added after the fold's own steps, once per stored bit.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores one tolerant left &gt; right test per bit, with the int left widened to double
    /// against a double right. All three positions step back by one.
    /// </summary>
    internal static void ScexFn635(ScexState state)
    {
        Apl apl = state.Apl;
        // Read once at entry, so every test in the call uses the same tolerance.
        double CT = apl.QuadCT;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        double[] rightItems = right.d;
        BoolArray resultBits = result.b;
        int icnty, icntz;
        double leftDouble, rdbl;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                        lpx--;
                        rdbl = rightItems[rpx];//Current Right Item
                        rpx--;
                        fnCmpFlag = true;
                        //Do the one primitive operation that evaluates to a boolean
                        bool orResult = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) > 0;
                        // Only a positive qctcomp result stores true; zero or negative stores
                        // false.
                        resultBits[zpx] = orResult;
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        // right.inc2 adjusts the reverse walk once per stored bit.
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
    /// <summary>
    /// Stores the OR of several tolerant left &gt; right tests, with the int left widened to double
    /// against a double right. Right and result step back by one, and the left is held for each
    /// row.
    /// </summary>
    internal static void ScexFn636(ScexState state)
    {
        Apl apl = state.Apl;
        double CT = apl.QuadCT;
        ScexFcs left = state.lfcs;
        ScexFcs right = state.rfcs;
        ScexFcs result = state.zfcs;
        int lpx = left.px;
        int rpx = right.px;
        int zpx = result.px;
        int rightColumnInc = right.inc2;
        int resultRowInc = result.inc2;
        int leftRowInc = left.inc3;
        int rightRowInc = right.inc3;
        int[] leftItems = left.i;
        double[] rightItems = right.d;
        BoolArray resultBits = result.b;
        int icntx, icnty, icntz;
        double leftDouble, rdbl;
        ref bool fnCmpFlag = ref state.ipfnR;
        icnty = state.pcount2;
        if (icnty > 0)
        {
            do
            {
                //For loop column
                icntz = state.pcount1;
                if (icntz > 0)
                {
                    do
                    {
                        // Read at the same lpx as each inner pass, so one left value is tested
                        // against a descending run of right doubles.
                        leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                        rdbl = rightItems[rpx];//Current Right Item
                        rpx--;
                        fnCmpFlag = true;
                        //Do any primitive with result greater than right item
                        bool orResult = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) > 0;
                        //Prepare to do 2nd or more Or operations '|'
                        icntx = state.pcount0;
                        // Each pass ORs in another tolerant test. The body runs at least once, so
                        // the bit is true if any qctcomp call in the run returns a positive value.
                        do
                        {
                            //This repeats the or operation
                            bool lresult = orResult;
                            leftDouble = Prim.ToDouble(leftItems[lpx]);//Current Left Item
                            rdbl = rightItems[rpx];//Current Right Item
                            rpx--;
                            fnCmpFlag = true;
                            bool nextTest = BrideTo.Data.Num.qctcomp(leftDouble, rdbl, CT) > 0;
                            //Evaluate preceding or operation
                            orResult = nextTest | lresult;
                            // Cleared after each folded test, so the flag is false once an item
                            // completes.
                            fnCmpFlag = false;
                        } while (--icntx > 0);
                        resultBits[zpx] = orResult;
                        zpx--;
                        //Process Interrupts
                        if (apl.DATTN()) return;
                        rpx += rightColumnInc;
                    } while (--icntz > 0);
                }
                lpx += leftRowInc;
                rpx += rightRowInc;
                zpx += resultRowInc;
            } while (--icnty > 0);
        }
        // Reached only when every row completed without an attention return; the positions are
        // written back here so a following call continues from them.
        left.px = lpx;
        right.px = rpx;
        result.px = zpx;
    }
}
