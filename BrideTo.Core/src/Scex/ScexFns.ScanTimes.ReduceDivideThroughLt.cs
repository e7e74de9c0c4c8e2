/*
 * Each method is a kernel that folds one strided run of elements from the source cursor state.lfcs
 * into the destination cursor state.zfcs, and state.pcount0 gives the element count. Scan kernels
 * store the running value after every element and step the output by zfcs.inc1 + 1. Reduction
 * kernels store only the final value and step the output by one slot. In every kernel the newly
 * read element is the left operand and the running value is the right one. Each kernel writes both
 * positions back into px, so the next call on the same state starts where this one stopped.
 */
using BrideTo.Core;
using BrideTo.Data;
using System;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Times scan over doubles. res receives the running product after each element, so inputs
        /// 2, 3, 4 give 2, 6, 24 at output positions iz, iz + s2 and iz + 2·s2.
        /// </summary>
        internal static void ScexFn2335(Core.Scex.ScexState state)
        {
            // lfcs is the source cursor and zfcs the destination cursor. The arrays behind them
            // are read and written in place, not copied.
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            // px on each cursor is the absolute index into its backing array where this call
            // starts reading or writing.
            int ix = lfcs.px;
            int iz = zfcs.px;
            // The stride is inc1 + 1, so inc1 = 0 walks adjacent slots and inc1 = 2 reads every
            // third slot.
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            // The first element is read and stored before count is tested, so a count of 0 still
            // consumes one element and writes one slot.
            int count = state.pcount0;

            /* times scan */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            // Storing the seed before the loop is what lets a scan of n elements fill exactly n
            // output slots.
            res[iz] = acc;
            iz += s2;
            // Because of the pre-decrement, the body runs count - 1 times, once for each element
            // left after the seed.
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // Each product passes through Num.Check before it becomes the running value, so
                // the next step multiplies the checked value.
                acc = BrideTo.Data.Num.Check(item * acc);
                res[iz] = acc;
                iz += s2;
            }

            // Both cursors are left one stride past the last slot touched, so the next kernel call
            // on the same state continues from there.
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2335 */

        /// <summary>
        /// Same body as ScexFn2335: a times scan with double input, double output and identical
        /// cursor handling.
        /// </summary>
        internal static void ScexFn2336(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* times scan */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = BrideTo.Data.Num.Check(item * acc);
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2336 */

        internal static void ScexFn2337(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            // Reductions compute no output stride. Only one slot is written, and iz then advances
            // by exactly one.
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* divide reduction */
            double item = Prim.ToDouble(arg1[ix]);
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = Prim.ToDouble(arg1[ix]);
                ix += s1;
                // The new item is passed first and the running value second. For elements a, b, c
                // the calls are DIVIDEddd(b, a) and then DIVIDEddd(c, that result).
                acc = Prim.DIVIDEddd(item, acc);
            }

            // With count 1 the loop is skipped, and the converted first element is stored
            // unchanged.
            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2337 */

        /// <summary>
        /// Divide reduction like ScexFn2337, but it reads the int array lfcs.i and converts each
        /// element to double before dividing.
        /// </summary>
        internal static void ScexFn2338(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* divide reduction */
            double item = Prim.ToDouble(arg1[ix]);
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = Prim.ToDouble(arg1[ix]);
                ix += s1;
                acc = Prim.DIVIDEddd(item, acc);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2338 */

        /// <summary>
        /// Divide reduction on double input. Elements go to DIVIDEddd without conversion, in the
        /// same operand order as the other divide kernels.
        /// </summary>
        internal static void ScexFn2339(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* divide reduction */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = Prim.DIVIDEddd(item, acc);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2339 */

        /// <summary>
        /// Boolean reduction that computes item or not accumulator at each step and stores a
        /// Boolean result.
        /// </summary>
        internal static void ScexFn2340(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* x or not y reduction */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // Trace for 0, 1, 0: acc starts at 0. Item 1 gives 1 | !0 = 1. Item 0 gives 0 | !1
                // = 0, and that value is stored.
                acc = item | !acc;
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2340 */

        /// <summary>
        /// Power reduction that stays in int. Each step is Prim.IntPow(item, acc), and no
        /// conversion to double takes place.
        /// </summary>
        internal static void ScexFn2341(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* power reduction */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = Prim.IntPow(item, acc);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2341 */

        /// <summary>
        /// Power reduction over int input with a double result. Each new item is raised to the
        /// running value.
        /// </summary>
        internal static void ScexFn2342(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* power reduction */
            double item = Prim.ToDouble(arg1[ix]);
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = Prim.ToDouble(arg1[ix]);
                ix += s1;
                // Math.Pow takes item as the base and acc as the exponent. For 2, 3, 2 the steps
                // are 3^2 = 9 and then 2^9 = 512, and each result passes through Num.Check.
                acc = BrideTo.Data.Num.Check(Math.Pow(item, acc));
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2342 */

        /// <summary>
        /// Same power fold as ScexFn2342, but it reads doubles directly with no conversion.
        /// </summary>
        internal static void ScexFn2343(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* power reduction */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = BrideTo.Data.Num.Check(Math.Pow(item, acc));
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2343 */

        /// <summary>
        /// Circle reduction over Boolean input. The Apl object is fetched once and passed to every
        /// CIRCLEiddA call.
        /// </summary>
        internal static void ScexFn2344(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* circle reduction */
            double item = Prim.ToDouble(arg1[ix]);
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = Prim.ToDouble(arg1[ix]);
                ix += s1;
                // The item is the left operand and goes through Num.CheckInt first. The running
                // double is the right operand.
                acc = Prim.CIRCLEiddA(BrideTo.Data.Num.CheckInt(item), acc, apl);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2344 */

        /// <summary>
        /// Circle reduction over int input. Each element is converted to double and then uses the
        /// same per-step call as ScexFn2344.
        /// </summary>
        internal static void ScexFn2345(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* circle reduction */
            double item = Prim.ToDouble(arg1[ix]);
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = Prim.ToDouble(arg1[ix]);
                ix += s1;
                acc = Prim.CIRCLEiddA(BrideTo.Data.Num.CheckInt(item), acc, apl);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2345 */

        /// <summary>
        /// Circle reduction over double input. As in the other circle kernels, each item goes
        /// through Num.CheckInt before it becomes the first argument.
        /// </summary>
        internal static void ScexFn2346(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* circle reduction */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = Prim.CIRCLEiddA(BrideTo.Data.Num.CheckInt(item), acc, apl);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2346 */

        /// <summary>
        /// Log reduction over Boolean input converted to double. The new item is the first argument
        /// of LOGddd and the running value the second.
        /// </summary>
        internal static void ScexFn2347(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* log reduction */
            double item = Prim.ToDouble(arg1[ix]);
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = Prim.ToDouble(arg1[ix]);
                ix += s1;
                acc = Prim.LOGddd(item, acc);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2347 */

        /// <summary>
        /// Log reduction over int input, with the same fold and operand order as ScexFn2347.
        /// </summary>
        internal static void ScexFn2348(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* log reduction */
            double item = Prim.ToDouble(arg1[ix]);
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = Prim.ToDouble(arg1[ix]);
                ix += s1;
                acc = Prim.LOGddd(item, acc);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2348 */

        /// <summary>
        /// Log reduction over double input, feeding elements to LOGddd without conversion.
        /// </summary>
        internal static void ScexFn2349(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* log reduction */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = Prim.LOGddd(item, acc);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2349 */

        /// <summary>
        /// Boolean reduction that computes not item and accumulator at each step.
        /// </summary>
        internal static void ScexFn2350(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* not x and y reduction */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // Once acc is false it stays false. Trace for 1, 0, 0: acc starts at 1, and each 0
                // gives !0 & 1 = 1, so 1 is stored. Any later 1 would make the result 0.
                acc = !item & acc;
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2350 */

        /// <summary>
        /// Residue reduction kept in int, folding with Prim.RESIDUEiii(item, acc).
        /// </summary>
        internal static void ScexFn2351(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* residue reduction */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = Prim.RESIDUEiii(item, acc);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2351 */

        /// <summary>
        /// Residue reduction on doubles. QuadCT is read from Apl once before the loop, and that
        /// value is passed to every RESIDUEdddT call.
        /// </summary>
        internal static void ScexFn2352(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* residue reduction with comparison tolerance */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // The operand order matches the int residue kernel, with the tolerance added as a
                // third argument.
                acc = Prim.RESIDUEdddT(item, acc, ct);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2352 */

        /// <summary>
        /// And reduction over Booleans. The result is true only when every element read is true, so
        /// 1, 1, 0, 1 gives 0.
        /// </summary>
        internal static void ScexFn2353(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* and reduction */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item & acc;
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2353 */

        /// <summary>
        /// Min scan over ints. Each output slot holds the smallest element seen so far, so 5, 3, 4,
        /// 1 gives 5, 3, 3, 1.
        /// </summary>
        internal static void ScexFn2354(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* min scan */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            // The first output slot receives the first element itself, so a min scan of one
            // element just copies it.
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // The test is strict, so on a tie the existing acc is kept.
                acc = item < acc ? item : acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2354 */

        /// <summary>
        /// Same body as ScexFn2354: an int min scan.
        /// </summary>
        internal static void ScexFn2355(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* min scan */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item < acc ? item : acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2355 */

        /// <summary>
        /// Min scan over doubles, with the same cursor walk as the int version.
        /// </summary>
        internal static void ScexFn2356(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* min scan */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // Any comparison with NaN is false. A NaN item therefore never replaces acc, and a
                // NaN first element stays the running value for the whole scan.
                acc = item < acc ? item : acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2356 */

        /// <summary>
        /// Same body as ScexFn2356: a double min scan.
        /// </summary>
        internal static void ScexFn2357(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* min scan */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item < acc ? item : acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2357 */

        /// <summary>
        /// Or reduction over Booleans. The result becomes true at the first true element and stays
        /// true, so 0, 0, 1, 0 gives 1.
        /// </summary>
        internal static void ScexFn2358(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* or reduction */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item | acc;
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2358 */

        /// <summary>
        /// Max scan over ints. Each output slot holds the largest element seen so far, so 1, 4, 2,
        /// 6 gives 1, 4, 4, 6.
        /// </summary>
        internal static void ScexFn2359(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* max scan */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // The test is strict, so a tie keeps acc.
                acc = item > acc ? item : acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2359 */

        /// <summary>
        /// Same body as ScexFn2359: an int max scan.
        /// </summary>
        internal static void ScexFn2360(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* max scan */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item > acc ? item : acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2360 */

        /// <summary>
        /// Max scan over doubles. As with the min scan, a NaN item never replaces acc, and a NaN
        /// first value persists.
        /// </summary>
        internal static void ScexFn2361(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* max scan */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item > acc ? item : acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2361 */

        /// <summary>
        /// Same body as ScexFn2361: a double max scan.
        /// </summary>
        internal static void ScexFn2362(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* max scan */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item > acc ? item : acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2362 */

        /// <summary>
        /// Boolean reduction that computes not item or accumulator. A true acc stays true, and a
        /// false acc becomes true at the next false item.
        /// </summary>
        internal static void ScexFn2363(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* not x or y reduction */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // Trace for 0, 1: acc starts at 0, and item 1 gives !1 | 0 = 0, which is stored.
                acc = !item | acc;
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2363 */

        /// <summary>
        /// Binomial reduction over doubles. Each step calls SHRIEKdddA with the new item, the
        /// running value and the Apl object, in that order.
        /// </summary>
        internal static void ScexFn2372(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* binomial reduction */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = Prim.SHRIEKdddA(item, acc, apl);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2372 */

        /// <summary>
        /// Equal scan over Booleans. Each output records whether the new item matches the previous
        /// output, so 1, 0, 0 gives 1, 0, 1.
        /// </summary>
        internal static void ScexFn2373(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* equal scan */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // The comparison is with the running value, not the previous input element, so
                // each output depends on the whole prefix.
                acc = item == acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2373 */

        /// <summary>
        /// Same body as ScexFn2373: a Boolean equal scan.
        /// </summary>
        internal static void ScexFn2374(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* equal scan */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item == acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2374 */

        /// <summary>
        /// Equal reduction over ints with an int result.
        /// </summary>
        internal static void ScexFn2375(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* equal reduction */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                bool equal = item == acc;
                // After the first step, acc holds the ToInt form of a comparison result. Every
                // later item is compared with that value rather than with an original element.
                // With count 1 the first element is stored as is.
                acc = Prim.ToInt(equal);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2375 */

        /// <summary>
        /// Tolerant equal reduction over doubles. It uses Num.qctcomp with the QuadCT value read
        /// once before the loop.
        /// </summary>
        internal static void ScexFn2376(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* tolerant equal reduction */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                bool equal = BrideTo.Data.Num.qctcomp(item, acc, ct) == 0;
                acc = Prim.ToDouble(equal);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2376 */

        /// <summary>
        /// Not equal scan over Booleans, which keeps an exclusive-or running value. 1, 1, 0, 1
        /// gives 1, 0, 0, 1.
        /// </summary>
        internal static void ScexFn2377(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* not equal scan */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // Trace: acc 1 and item 1 give 0. Item 0 keeps 0, and item 1 gives 1. Each value
                // is written before the output cursor moves by s2.
                acc = item ^ acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2377 */

        /// <summary>
        /// Same body as ScexFn2377: a Boolean not equal scan.
        /// </summary>
        internal static void ScexFn2378(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int s2 = zfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* not equal scan */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            res[iz] = acc;
            iz += s2;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = item ^ acc;
                res[iz] = acc;
                iz += s2;
            }

            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2378 */

        /// <summary>
        /// Not equal reduction over ints. As in the equal reduction, after the first step acc is
        /// the ToInt form of each comparison.
        /// </summary>
        internal static void ScexFn2379(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* not equal reduction */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // With 4, 4 the flag is false, and with 4, 7 it is true. Either way, acc then
                // leaves the range of the input values.
                bool notEqual = !(item == acc);
                acc = Prim.ToInt(notEqual);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2379 */

        /// <summary>
        /// Tolerant not equal reduction over doubles. Any nonzero qctcomp result counts as not
        /// equal.
        /// </summary>
        internal static void ScexFn2380(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* tolerant not equal reduction */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                bool notEqual = BrideTo.Data.Num.qctcomp(item, acc, ct) != 0;
                acc = Prim.ToDouble(notEqual);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2380 */

        /// <summary>
        /// Same body as ScexFn2350: a Boolean reduction that computes not item and accumulator.
        /// </summary>
        internal static void ScexFn2381(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            BoolArray arg1 = lfcs.b;
            BoolArray res = zfcs.b;
            int count = state.pcount0;

            /* not x and y reduction */
            bool item = arg1[ix];
            ix += s1;
            bool acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                acc = !item & acc;
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2381 */

        /// <summary>
        /// Less than reduction over ints. Each step tests whether the new item is below the running
        /// value.
        /// </summary>
        internal static void ScexFn2382(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            int[] arg1 = lfcs.i;
            int[] res = zfcs.i;
            int count = state.pcount0;

            /* less than reduction */
            int item = arg1[ix];
            ix += s1;
            int acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // For 3, 5 the step tests 5 < 3, which is false. From then on acc is the ToInt
                // form of a comparison result, not an element.
                bool less = item < acc;
                acc = Prim.ToInt(less);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2382 */

        /// <summary>
        /// Tolerant less than reduction over doubles. QuadCT is read once from Apl.
        /// </summary>
        internal static void ScexFn2383(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var ct = apl.QuadCT;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            int ix = lfcs.px;
            int iz = zfcs.px;
            int s1 = lfcs.inc1 + 1;
            double[] arg1 = lfcs.d;
            double[] res = zfcs.d;
            int count = state.pcount0;

            /* tolerant less than reduction */
            double item = arg1[ix];
            ix += s1;
            double acc = item;
            while (--count > 0)
            {
                item = arg1[ix];
                ix += s1;
                // A negative qctcomp result for (item, acc) counts as less. Zero or positive
                // counts as not less.
                bool less = BrideTo.Data.Num.qctcomp(item, acc, ct) < 0;
                acc = Prim.ToDouble(less);
            }

            res[iz] = acc;
            iz++;
            lfcs.px = ix; zfcs.px = iz;
        } /* scexfn2383 */
    }
}
