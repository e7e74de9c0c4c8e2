using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex;

public partial class ScexFns
{
    /// <summary>
    /// The right operand is the int array, and its cursor stays on one element for the whole run,
    /// so every left value in the run is compared with that same right value. A pair counts when
    /// qctcomp is positive. Results are written downward, one cell per run.
    /// </summary>
    internal static void ScexFn999(ScexState state)
    {
        var outerc = state.Apl;
        // ct is read once from QuadCT and passed to every qctcomp call, so a change to QuadCT
        // while the loops run does not reach this call.
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        // The cursors are copied to locals and written back to the three structs only after every
        // loop finishes. The early return on DATTN skips that write-back, so lfcs.px, rfcs.px and
        // zfcs.px then keep the values they had on entry.
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var ri = rfcs.i;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        // ipfnr is a ref to state.ipfnR, so each assignment below changes the shared state field
        // itself, not a local copy.
        ref bool ipfnr = ref state.ipfnR;
        
        // pr2 and pr1 count down from pcount2 and pcount1. A count of zero or less skips that
        // loop's body entirely, unlike the do-while below.
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                // The first pair of each run is compared before the loop, so the do-while can OR
                // each later pair into its flag. The left cursor moves down by one for every
                // element read.
                num = ld[lpx--];
                right = Prim.ToDouble(ri[rpx]);
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) > 0;
                pr0 = state.pcount0;
                
                // The body runs at least once even when pcount0 is zero or negative, so a run
                // always reads at least two left elements. With pcount0 = 3 it runs three times
                // and reads four: from lpx 10 it reads ld[10] down to ld[7] and leaves lpx at 6.
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(ri[rpx]);
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) > 0;
                    flag2 = flag3;
                    // ipfnr is cleared only after comparisons inside the loop. It stays true from
                    // the pre-loop comparison until the first loop comparison ends, and it is
                    // false whenever a run's flag is stored.
                    ipfnr = false;
                    // The running flag ORed with the newest pair, so once any pair in the run
                    // yields true, the stored result is true.
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx--] = flag3;
                // DATTN is polled once per stored result, not once per comparison. Result cells
                // written before a return stay written.
                if (outerc.DATTN())
                {
                    return;
                }

                // With the right cursor held, this is its only step within a row, moving it to the
                // element the next run uses.
                rpx += rinc02;
            }
        
            // After pcount1 results, each cursor takes its outer step: linc03 and rinc03 for the
            // operands and zinc02 for the result. The left cursor gets no per-result step, only
            // this one on top of its per-element decrements.
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// Like the held-int variant, except that the right cursor steps down by one with each left
    /// element. Left and right are therefore paired element by element, and both walk backward
    /// through the run.
    /// </summary>
    internal static void ScexFn1000(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var ri = rfcs.i;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                // The right cursor moves in step with the left. With pcount0 = 1, a run starting
                // at rpx 7 reads ri[7] and ri[6] and leaves rpx at 5 before rinc02 is added.
                right = Prim.ToDouble(ri[rpx--]);
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) > 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(ri[rpx--]);
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) > 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                // rinc02 is added on top of the per-element decrements, so the net right movement
                // per result is rinc02 minus the number of elements the run consumed.
                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// The int right operand is read at a stride of rfcs.inc1+1 per element, and results are stored
    /// at a stride of zfcs.inc1+1 instead of moving downward by one.
    /// </summary>
    internal static void ScexFn1001(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        // The step is inc1 plus one, so inc1 = 0 steps by one. With inc1 = 4, rinc01 is 5: a run
        // with pcount0 = 2 starting at rpx 0 reads ri[0], ri[5] and ri[10], then leaves rpx at 15
        // before rinc02 is added.
        var rinc01 = rfcs.inc1 + 1;
        var zinc01 = zfcs.inc1 + 1;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var ri = rfcs.i;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                // The left cursor still moves down by one while the right cursor moves by rinc01,
                // so the two operands are traversed at independent strides.
                num = ld[lpx--];
                right = Prim.ToDouble(ri[rpx]);
                rpx += rinc01;
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) > 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(ri[rpx]);
                    rpx += rinc01;
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) > 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                // The result cursor advances by zinc01 rather than -1. zinc02 is added later, at
                // the outer step, on top of the pcount1 per-result strides.
                zb[zpx] = flag3;
                zpx += zinc01;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        // The write-back happens only on normal completion, as in the other methods.
        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    internal static void ScexFn1002(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rd = rfcs.d;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                // rpx does not change inside the run, so the same rd element is reread for every
                // left element of the run.
                right = rd[rpx];
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) > 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = rd[rpx];
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) > 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                // This moves the held right cursor to the element paired with the next run.
                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// The double right array is stepped down by one per element alongside the left, giving
    /// elementwise pairs. Results are written downward, and the test is qctcomp &gt; 0.
    /// </summary>
    internal static void ScexFn1003(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rd = rfcs.d;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                // Both cursors decrement together. A run with pcount0 = 2 consumes three elements
                // from each operand.
                right = rd[rpx--];
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) > 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = rd[rpx--];
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) > 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                // One result per run, whatever the run length.
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// The double right array is read at stride rfcs.inc1+1, and results are stored at stride
    /// zfcs.inc1+1. A pair counts when qctcomp is positive.
    /// </summary>
    internal static void ScexFn1004(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        // Both strides add one to the stored inc1. For example, zfcs.inc1 = 2 makes consecutive
        // results land three cells apart.
        var rinc01 = rfcs.inc1 + 1;
        var zinc01 = zfcs.inc1 + 1;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rd = rfcs.d;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = rd[rpx];
                rpx += rinc01;
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) > 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = rd[rpx];
                    rpx += rinc01;
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) > 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                // The store uses the cursor as is and then advances it, unlike the downward
                // variants, which post-decrement in the index.
                zb[zpx] = flag3;
                zpx += zinc01;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    internal static void ScexFn1005(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rb = rfcs.b;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = Prim.ToDouble(rb[rpx]);
                ipfnr = true;
                // The test is the complement of the > 0 test used above. The OR over the run is
                // unchanged.
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(rb[rpx]);
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// bool right array stepped down by one per element together with the left cursor. The &lt;= 0
    /// test is ORed over each run.
    /// </summary>
    internal static void ScexFn1006(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rb = rfcs.b;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = Prim.ToDouble(rb[rpx--]);
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(rb[rpx--]);
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// bool right array read at stride rfcs.inc1+1, with results stored at stride zfcs.inc1+1,
    /// using the &lt;= 0 test.
    /// </summary>
    internal static void ScexFn1007(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc01 = rfcs.inc1 + 1;
        var zinc01 = zfcs.inc1 + 1;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rb = rfcs.b;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = Prim.ToDouble(rb[rpx]);
                // The right cursor advances after each read, so the final read of a run still
                // moves rpx one stride further before rinc02 is added.
                rpx += rinc01;
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(rb[rpx]);
                    rpx += rinc01;
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx] = flag3;
                zpx += zinc01;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// int right array held for the whole run, using the &lt;= 0 test. Results are written
    /// downward.
    /// </summary>
    internal static void ScexFn1008(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var ri = rfcs.i;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = Prim.ToDouble(ri[rpx]);
                ipfnr = true;
                // The pre-loop comparison seeds the run's flag with the same <= 0 test as the loop
                // body.
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(ri[rpx]);
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// int right array decremented with the left cursor, using the &lt;= 0 test on elementwise
    /// pairs.
    /// </summary>
    internal static void ScexFn1009(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var ri = rfcs.i;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = Prim.ToDouble(ri[rpx--]);
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(ri[rpx--]);
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                // Any pair in the run returning zero or less makes this stored bool true.
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// int right array read at stride rfcs.inc1+1, with results stored at stride zfcs.inc1+1, using
    /// the &lt;= 0 test.
    /// </summary>
    internal static void ScexFn1010(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc01 = rfcs.inc1 + 1;
        var zinc01 = zfcs.inc1 + 1;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var ri = rfcs.i;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = Prim.ToDouble(ri[rpx]);
                rpx += rinc01;
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(ri[rpx]);
                    rpx += rinc01;
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx] = flag3;
                // zinc01 is applied per stored result, and zinc02 only once per outer iteration.
                zpx += zinc01;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// double right array held for the whole run, using the &lt;= 0 test. No conversion is needed
    /// before qctcomp.
    /// </summary>
    internal static void ScexFn1011(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rd = rfcs.d;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = rd[rpx];
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = rd[rpx];
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                // If DATTN then reports true, this cell is the last one written. The cursors are
                // not saved back to the state.
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// double right array decremented with the left cursor, using the &lt;= 0 test on elementwise
    /// pairs.
    /// </summary>
    internal static void ScexFn1012(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rd = rfcs.d;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = rd[rpx--];
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = rd[rpx--];
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            // rinc03 is added after the pcount1 runs, each of which has already moved rpx down by
            // the elements it consumed and up by rinc02.
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// double right array read at stride rfcs.inc1+1, with results stored at stride zfcs.inc1+1,
    /// using the &lt;= 0 test.
    /// </summary>
    internal static void ScexFn1013(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc01 = rfcs.inc1 + 1;
        var zinc01 = zfcs.inc1 + 1;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rd = rfcs.d;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = rd[rpx];
                // With inc1 = 1, the right reads fall on every second element while the left reads
                // stay contiguous and move downward.
                rpx += rinc01;
                ipfnr = true;
                flag3 = Num.qctcomp(num, right, ct) <= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = rd[rpx];
                    rpx += rinc01;
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) <= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                zb[zpx] = flag3;
                zpx += zinc01;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }

    /// <summary>
    /// bool right array held for the whole run. A pair counts when qctcomp returns zero or a
    /// positive value, so a zero result counts as it does in the &lt;= 0 variants, but negative
    /// results do not.
    /// </summary>
    internal static void ScexFn1014(ScexState state)
    {
        var outerc = state.Apl;
        var ct = outerc.QuadCT;
        var lfcs = state.lfcs;
        var rfcs = state.rfcs;
        var zfcs = state.zfcs;
        var lpx = lfcs.px;
        var rpx = rfcs.px;
        var zpx = zfcs.px;
        var rinc02 = rfcs.inc2;
        var zinc02 = zfcs.inc2;
        var linc03 = lfcs.inc3;
        var rinc03 = rfcs.inc3;
        var ld = lfcs.d;
        var rb = rfcs.b;
        var zb = zfcs.b;
        double num;
        bool flag1;
        double right;
        bool flag2;
        bool flag3;
        int pr0;
        int pr1;
        int pr2;
        ref bool ipfnr = ref state.ipfnR;
        
        for (pr2 = state.pcount2; pr2 > 0; --pr2)
        {
            
            for (pr1 = state.pcount1; pr1 > 0; --pr1)
            {
                num = ld[lpx--];
                right = Prim.ToDouble(rb[rpx]);
                ipfnr = true;
                // The >= 0 test seeds the run's flag. Loop comparisons OR further pairs into it.
                flag3 = Num.qctcomp(num, right, ct) >= 0;
                pr0 = state.pcount0;
                
                do
                {
                    flag1 = flag3;
                    num = ld[lpx--];
                    right = Prim.ToDouble(rb[rpx]);
                    ipfnr = true;
                    flag3 = Num.qctcomp(num, right, ct) >= 0;
                    flag2 = flag3;
                    ipfnr = false;
                    flag3 = flag1 | flag2;
                }
                while (--pr0 > 0);
            
                // Results are written downward, one cell per run.
                zb[zpx--] = flag3;
                if (outerc.DATTN())
                {
                    return;
                }

                rpx += rinc02;
            }
        
            lpx += linc03;
            rpx += rinc03;
            zpx += zinc02;
        }

        // Cursor positions are stored so that the state reflects how far each operand and the
        // result were consumed.
        lfcs.px = lpx;
        rfcs.px = rpx;
        zfcs.px = zpx;
    }
}
