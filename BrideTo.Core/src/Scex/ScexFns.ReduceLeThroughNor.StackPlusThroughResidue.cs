/*
 * Holds two families of kernels. Each takes a ScexState and works on its two cursors: lfcs is read
 * from and zfcs is written to. Each cursor holds typed arrays b, i and d and a position px. The
 * first family folds state.pcount0 elements of lfcs, stepping forward by inc1 + 1, into one value
 * written at zfcs.px. The second family pops two values off lfcs by moving px down one slot per
 * read and pushes one result onto zfcs. Every method copies both positions into locals and writes
 * them back only as its last step.
 */
using System;
using BrideTo.Core;

namespace BrideTo.Scex
{
    public partial class ScexFns
    {
        /// <summary>
        /// Folds pcount0 booleans from lfcs.b into one boolean in zfcs.b. The running value starts
        /// as the first element, and each later element e replaces it with !e || running. Example:
        /// true, false, true gives true, then !false || true = true, then !true || true = true.
        /// </summary>
        internal static void ScexFn2384(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            // inc1 stores one less than the step, so inc1 = 0 walks contiguous slots and inc1 = 2
            // reads every third slot.
            var linc = lfcs.inc1 + 1;
            var lb = lfcs.b;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            // The first element is read before the loop, so at least one element is read even when
            // pcount0 is 0 or negative. With pcount0 = 1 the result is that element unchanged.
            temp = lb[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            // The pre-decrement makes the body run pcount0 - 1 times. The step expression also
            // runs after the last read, so for pcount0 >= 1, lpx ends pcount0 * linc past where it
            // started.
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = lb[lpx];
                // The newly read element is the left operand and the running value the right one,
                // matching the order used by every fold in this file.
                var loopTemp = (!temp || loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            // One result is written per call, and zpx moves by exactly one whatever the source
            // stride is.
            zb[zpx] = loopEntryTemp;
            zpx += 1;
            // Writing the advanced positions back lets the next kernel continue from where this
            // one stopped.
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Folds pcount0 ints from lfcs.i into one int. Each step compares the new element with the
        /// running value using &lt;= and turns the flag into an int with Prim.ToInt. After the
        /// first step the running value is that converted flag, so later elements are compared
        /// against it, not against earlier numbers.
        /// </summary>
        internal static void ScexFn2385(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.i;
            var z = zfcs.i;
            var temp = 0;
            bool temp2;
            int loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = l[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = l[lpx];
                // Since <= is not symmetric, swapping temp and loopEntryTemp would change the
                // result.
                var loopTemp = temp <= loopEntryTemp;
                temp2 = loopTemp;
                var loopTemp2 = Prim.ToInt(temp2);
                loopEntryTemp = loopTemp2;
            }

            z[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        internal static void ScexFn2386(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            // The tolerance is read once per call from the Apl object and passed unchanged to
            // every comparison in the loop.
            var dqct = apl.QuadCT;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.d;
            var z = zfcs.d;
            var temp = 0.0;
            bool temp2;
            double loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = l[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = l[lpx];
                var loopTemp = Data.Num.qctcomp(temp,loopEntryTemp,dqct) <= 0;
                temp2 = loopTemp;
                var loopTemp2 = Prim.ToDouble(temp2);
                loopEntryTemp = loopTemp2;
            }

            z[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Boolean fold where each element e gives e &amp;&amp; !running. Example: true, true, true
        /// gives true, then true &amp;&amp; !true = false, then true &amp;&amp; !false = true, so
        /// the result alternates with each true element.
        /// </summary>
        internal static void ScexFn2387(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var lb = lfcs.b;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = lb[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = lb[lpx];
                var loopTemp = (temp && !loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Int fold using &gt; between the new element and the running value, with the flag
        /// converted by Prim.ToInt. As with the other comparison folds, only the first step
        /// compares two source values.
        /// </summary>
        internal static void ScexFn2388(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.i;
            var z = zfcs.i;
            var temp = 0;
            bool temp2;
            int loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = l[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = l[lpx];
                var loopTemp = temp > loopEntryTemp;
                temp2 = loopTemp;
                var loopTemp2 = Prim.ToInt(temp2);
                loopEntryTemp = loopTemp2;
            }

            z[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Double fold counting a qctcomp result above 0 as true, so values within the QuadCT
        /// tolerance of each other do not compare as greater.
        /// </summary>
        internal static void ScexFn2389(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var dqct = apl.QuadCT;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.d;
            var z = zfcs.d;
            var temp = 0.0;
            bool temp2;
            double loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = l[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = l[lpx];
                var loopTemp = Data.Num.qctcomp(temp,loopEntryTemp,dqct) > 0;
                temp2 = loopTemp;
                var loopTemp2 = Prim.ToDouble(temp2);
                loopEntryTemp = loopTemp2;
            }

            z[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Boolean fold where each element e gives e || !running. Example: false, false gives
        /// false, then false || !false = true.
        /// </summary>
        internal static void ScexFn2390(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var lb = lfcs.b;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = lb[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = lb[lpx];
                var loopTemp = (temp || !loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Int fold using &gt;=, converting each flag with Prim.ToInt before it becomes the right
        /// operand of the next comparison.
        /// </summary>
        internal static void ScexFn2391(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.i;
            var z = zfcs.i;
            var temp = 0;
            bool temp2;
            int loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = l[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = l[lpx];
                var loopTemp = temp >= loopEntryTemp;
                temp2 = loopTemp;
                var loopTemp2 = Prim.ToInt(temp2);
                loopEntryTemp = loopTemp2;
            }

            z[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Double fold where a qctcomp result of 0 or more counts as true, so tolerantly equal
        /// values satisfy the test.
        /// </summary>
        internal static void ScexFn2392(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var dqct = apl.QuadCT;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.d;
            var z = zfcs.d;
            var temp = 0.0;
            bool temp2;
            double loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = l[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = l[lpx];
                var loopTemp = Data.Num.qctcomp(temp,loopEntryTemp,dqct) >= 0;
                temp2 = loopTemp;
                var loopTemp2 = Prim.ToDouble(temp2);
                loopEntryTemp = loopTemp2;
            }

            z[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Reads ints from lfcs.i but writes a boolean to zfcs.b. Each element goes through
        /// Prim.ToBool and the fold is AND.
        /// </summary>
        internal static void ScexFn2393(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var i = lfcs.i;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = Prim.ToBool(i[lpx]);
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = Prim.ToBool(i[lpx]);
                // Once the running value is false it stays false, but the loop still visits every
                // element, so lpx advances by the full pcount0 * linc.
                var loopTemp = (temp && loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// AND fold over doubles from lfcs.d, each converted with Prim.ToBool. The result goes to
        /// zfcs.b.
        /// </summary>
        internal static void ScexFn2394(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.d;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = Prim.ToBool(l[lpx]);
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = Prim.ToBool(l[lpx]);
                var loopTemp = (temp && loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// OR fold over ints converted with Prim.ToBool. A true running value stays true while the
        /// loop keeps stepping lpx over the remaining elements.
        /// </summary>
        internal static void ScexFn2395(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var i = lfcs.i;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = Prim.ToBool(i[lpx]);
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = Prim.ToBool(i[lpx]);
                var loopTemp = (temp || loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// OR fold over doubles converted with Prim.ToBool, written as a boolean.
        /// </summary>
        internal static void ScexFn2396(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.d;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = Prim.ToBool(l[lpx]);
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = Prim.ToBool(l[lpx]);
                var loopTemp = (temp || loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Boolean fold where each element e gives !(e &amp;&amp; running). Example: true, true,
        /// true gives true, then false, then true.
        /// </summary>
        internal static void ScexFn2397(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var lb = lfcs.b;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = lb[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = lb[lpx];
                var loopTemp = !(temp && loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Same !(e &amp;&amp; running) fold, with ints first converted with Prim.ToBool.
        /// </summary>
        internal static void ScexFn2398(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var i = lfcs.i;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = Prim.ToBool(i[lpx]);
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = Prim.ToBool(i[lpx]);
                var loopTemp = !(temp && loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Same !(e &amp;&amp; running) fold, with doubles first converted with Prim.ToBool.
        /// </summary>
        internal static void ScexFn2399(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.d;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = Prim.ToBool(l[lpx]);
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = Prim.ToBool(l[lpx]);
                var loopTemp = !(temp && loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Boolean fold where each element e gives !(e || running). Example: false, false, false
        /// gives false, then true, then false.
        /// </summary>
        internal static void ScexFn2400(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var lb = lfcs.b;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = lb[lpx];
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = lb[lpx];
                var loopTemp = !(temp || loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Same !(e || running) fold over ints converted with Prim.ToBool.
        /// </summary>
        internal static void ScexFn2401(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var i = lfcs.i;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = Prim.ToBool(i[lpx]);
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = Prim.ToBool(i[lpx]);
                var loopTemp = !(temp || loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Same !(e || running) fold over doubles converted with Prim.ToBool.
        /// </summary>
        internal static void ScexFn2402(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var linc = lfcs.inc1 + 1;
            var l = lfcs.d;
            var zb = zfcs.b;
            var temp = false;
            bool loopEntryTemp;
            var pcount0 = state.pcount0;
            temp = Prim.ToBool(l[lpx]);
            lpx += linc;
            loopEntryTemp = temp;
            for(;(pcount0 -= 1) > 0;lpx += linc)
            {
                temp = Prim.ToBool(l[lpx]);
                var loopTemp = !(temp || loopEntryTemp);
                loopEntryTemp = loopTemp;
            }

            zb[zpx] = loopEntryTemp;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Pops the top boolean as i and the one below it as j, converts both with Prim.ToInt, and
        /// pushes j + i into zfcs.i.
        /// </summary>
        internal static void ScexFn2403(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zi = zfcs.i;
            // lpx points at the top filled entry: each read is followed by a step down, so after
            // two reads lpx sits just below the consumed pair.
            var i = Prim.ToInt(lb[lpx]);
            lpx -= 1;
            var j = Prim.ToInt(lb[lpx]);
            lpx -= 1;
            // checked makes an int overflow throw OverflowException instead of wrapping. Because
            // px is written back only afterwards, a throw leaves both cursors where they were.
            var z = checked(j + i);
            // The destination grows upward by writing at zpx and then advancing, so zpx ends on
            // the slot after the value just written.
            zi[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        internal static void ScexFn2404(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zd = zfcs.d;
            var i = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var z = Data.Num.Check(j + i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Pops two ints and pushes their checked sum. Example: int.MaxValue + 1 throws
        /// OverflowException and stores nothing.
        /// </summary>
        internal static void ScexFn2405(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zi = zfcs.i;
            var i = li[lpx];
            lpx -= 1;
            var j = li[lpx];
            lpx -= 1;
            var z = checked(j + i);
            zi[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Widens both ints to double before adding, so the sum cannot overflow int; it goes
        /// through Data.Num.Check instead.
        /// </summary>
        internal static void ScexFn2406(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zd = zfcs.d;
            var i = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var z = Data.Num.Check(j + i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Pops two doubles and pushes j + i after Data.Num.Check.
        /// </summary>
        internal static void ScexFn2407(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var ld = lfcs.d;
            var zd = zfcs.d;
            var i = ld[lpx];
            lpx -= 1;
            var j = ld[lpx];
            lpx -= 1;
            var z = Data.Num.Check(j + i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Subtraction takes the lower entry j minus the top entry i, so the push order of the
        /// operands decides the sign. Both are booleans converted with Prim.ToInt.
        /// </summary>
        internal static void ScexFn2408(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zi = zfcs.i;
            var i = Prim.ToInt(lb[lpx]);
            lpx -= 1;
            var j = Prim.ToInt(lb[lpx]);
            lpx -= 1;
            var z = checked(j - i);
            zi[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        internal static void ScexFn2409(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zd = zfcs.d;
            var i = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var z = Data.Num.Check(j - i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Checked int subtraction of top from lower. Example: int.MinValue - 1 throws
        /// OverflowException.
        /// </summary>
        internal static void ScexFn2410(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zi = zfcs.i;
            var i = li[lpx];
            lpx -= 1;
            var j = li[lpx];
            lpx -= 1;
            var z = checked(j - i);
            zi[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Both ints are widened to double before computing j - i, then the result goes through
        /// Data.Num.Check.
        /// </summary>
        internal static void ScexFn2411(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zd = zfcs.d;
            var i = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var z = Data.Num.Check(j - i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Double subtraction j - i through Data.Num.Check.
        /// </summary>
        internal static void ScexFn2412(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var ld = lfcs.d;
            var zd = zfcs.d;
            var i = ld[lpx];
            lpx -= 1;
            var j = ld[lpx];
            lpx -= 1;
            var z = Data.Num.Check(j - i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Pops two booleans and pushes j &amp;&amp; i. AND is symmetric, so operand order does not
        /// affect the value here.
        /// </summary>
        internal static void ScexFn2413(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zb = zfcs.b;
            var i = lb[lpx];
            lpx -= 1;
            var j = lb[lpx];
            lpx -= 1;
            var z = (j && i);
            zb[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Checked int product. Example: 65536 * 65536 exceeds int.MaxValue and throws
        /// OverflowException.
        /// </summary>
        internal static void ScexFn2414(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zi = zfcs.i;
            var i = li[lpx];
            lpx -= 1;
            var j = li[lpx];
            lpx -= 1;
            var z = checked(j * i);
            zi[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Multiplies the two ints as doubles, so no int overflow can occur, and passes the product
        /// through Data.Num.Check.
        /// </summary>
        internal static void ScexFn2415(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zd = zfcs.d;
            var i = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var z = Data.Num.Check(j * i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Double product j * i through Data.Num.Check.
        /// </summary>
        internal static void ScexFn2416(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var ld = lfcs.d;
            var zd = zfcs.d;
            var i = ld[lpx];
            lpx -= 1;
            var j = ld[lpx];
            lpx -= 1;
            var z = Data.Num.Check(j * i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        internal static void ScexFn2417(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zd = zfcs.d;
            var i = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var z = Prim.DIVIDEddd(j,i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Ints widened to double and passed to Prim.DIVIDEddd in the order lower entry, then top
        /// entry.
        /// </summary>
        internal static void ScexFn2418(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zd = zfcs.d;
            var i = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var z = Prim.DIVIDEddd(j,i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Doubles passed to Prim.DIVIDEddd as j, i; the result is stored without a further
        /// Data.Num.Check.
        /// </summary>
        internal static void ScexFn2419(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var ld = lfcs.d;
            var zd = zfcs.d;
            var i = ld[lpx];
            lpx -= 1;
            var j = ld[lpx];
            lpx -= 1;
            var z = Prim.DIVIDEddd(j,i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Pushes j || !i, which is false only when the lower entry is false and the top entry is
        /// true.
        /// </summary>
        internal static void ScexFn2420(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zb = zfcs.b;
            var i = lb[lpx];
            lpx -= 1;
            var j = lb[lpx];
            lpx -= 1;
            var z = (j || !i);
            zb[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Both ints go to Prim.IntPow with the lower entry as the first argument. The int result
        /// is stored as returned, with no checked block here.
        /// </summary>
        internal static void ScexFn2421(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zi = zfcs.i;
            var i = li[lpx];
            lpx -= 1;
            var j = li[lpx];
            lpx -= 1;
            var z = Prim.IntPow(j,i);
            zi[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Ints are widened and raised with Math.Pow(j, i). The exponent is integer-valued, so a
        /// negative base still gives a real number, but a zero base with a negative exponent yields
        /// infinity before Data.Num.Check sees it.
        /// </summary>
        internal static void ScexFn2422(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zd = zfcs.d;
            var i = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var z = Data.Num.Check(Math.Pow(j,i));
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Double power with the lower entry as base. Math.Pow returns NaN for a negative base with
        /// a non-integer exponent, and that value is handed to Data.Num.Check.
        /// </summary>
        internal static void ScexFn2423(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var ld = lfcs.d;
            var zd = zfcs.d;
            var i = ld[lpx];
            lpx -= 1;
            var j = ld[lpx];
            lpx -= 1;
            var z = Data.Num.Check(Math.Pow(j,i));
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Booleans become doubles. The lower value j is passed through Data.Num.CheckInt and
        /// becomes the first argument of Prim.CIRCLEiddA, the top value i the second, and the Apl
        /// object the third.
        /// </summary>
        internal static void ScexFn2424(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zd = zfcs.d;
            var i = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var z = Prim.CIRCLEiddA(Data.Num.CheckInt(j),i,apl);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Same call shape as the boolean version, with the int operands widened to double first.
        /// </summary>
        internal static void ScexFn2425(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zd = zfcs.d;
            var i = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var z = Prim.CIRCLEiddA(Data.Num.CheckInt(j),i,apl);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Double operands, with j passed through Data.Num.CheckInt before reaching Prim.CIRCLEiddA
        /// along with i and the Apl object.
        /// </summary>
        internal static void ScexFn2426(Core.Scex.ScexState state)
        {
            var apl = state.Apl;
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var ld = lfcs.d;
            var zd = zfcs.d;
            var i = ld[lpx];
            lpx -= 1;
            var j = ld[lpx];
            lpx -= 1;
            var z = Prim.CIRCLEiddA(Data.Num.CheckInt(j),i,apl);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        internal static void ScexFn2427(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zd = zfcs.d;
            var i = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(lb[lpx]);
            lpx -= 1;
            var z = Prim.LOGddd(j,i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Ints widened to double and passed to Prim.LOGddd as j, i.
        /// </summary>
        internal static void ScexFn2428(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zd = zfcs.d;
            var i = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var j = Prim.ToDouble(li[lpx]);
            lpx -= 1;
            var z = Prim.LOGddd(j,i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Doubles passed to Prim.LOGddd as j, i, with the result stored directly.
        /// </summary>
        internal static void ScexFn2429(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var ld = lfcs.d;
            var zd = zfcs.d;
            var i = ld[lpx];
            lpx -= 1;
            var j = ld[lpx];
            lpx -= 1;
            var z = Prim.LOGddd(j,i);
            zd[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Pushes !j &amp;&amp; i, true only when the lower entry is false and the top entry is
        /// true.
        /// </summary>
        internal static void ScexFn2430(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var lb = lfcs.b;
            var zb = zfcs.b;
            var i = lb[lpx];
            lpx -= 1;
            var j = lb[lpx];
            lpx -= 1;
            var z = (!j && i);
            zb[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }

        /// <summary>
        /// Pops two ints and pushes Prim.RESIDUEiii(j, i), with the lower entry as the first
        /// argument and the top entry as the second.
        /// </summary>
        internal static void ScexFn2431(Core.Scex.ScexState state)
        {
            var lfcs = state.lfcs;
            var zfcs = state.zfcs;
            var lpx = lfcs.px;
            var zpx = zfcs.px;
            var li = lfcs.i;
            var zi = zfcs.i;
            var i = li[lpx];
            lpx -= 1;
            var j = li[lpx];
            lpx -= 1;
            var z = Prim.RESIDUEiii(j,i);
            zi[zpx] = z;
            zpx += 1;
            lfcs.px = lpx;
            zfcs.px = zpx;
        }
    }
}
