/*
 * Pairwise and fold kernels that read strided elements from the arrays of state.lfcs and write one
 * result per call into state.zfcs. Each operation comes in two forms: one that combines exactly
 * two elements, and a Reduce form that folds a run of elements whose length is set by
 * state.pcount0. The operations are min and max on doubles, max on ints, boolean or, exclusive-or
 * and ordering tests, exact integer comparisons, tolerant double comparisons through Num.qctcomp
 * with apl.QuadCT, and a double operation delegated to Prim.SHRIEKdddA. Every method copies the px
 * cursors of both ScexFcs into locals and writes them back only after the result is stored, so
 * repeated calls walk forward through the source and output. The element read later is always the
 * left operand and the earlier element or running value the right operand; the caller must set px,
 * inc1, pcount0 and the typed arrays beforehand.
 */
using AlbeTix.CpcTools;

using BrideTo.Core;
using BrideTo.Core.Scex;
using BrideTo.Data;

namespace BrideTo.Scex
#pragma warning restore IDE0130 // Namespace does not match folder structure
{
    public partial class ScexFns
    {
        /// <summary>
        /// Reads the double at l.px and the double one stride later, writes the smaller to z.d at
        /// z.px, then leaves the read cursor two strides further on and the write cursor one slot
        /// further on.
        /// </summary>
        internal static void ScexFn2239(ScexState state) //        Min
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            // The stride is inc1 plus one: inc1 = 0 reads neighbouring slots, while inc1 = 2 reads
            // px and then px+3.
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            double[] zimd = z.d;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            lt = limd[px];
            px += inc;
            // The second element read is the left operand, so 4 then 2 gives 2. A comparison with
            // NaN is false, so the first-read value is kept: NaN read first gives NaN, and NaN
            // read second gives the first value.
            double lt2 = lt < lt1 ? lt : lt1;
            zimd[py] = lt2;
            py = py + 1;
            // Writing both cursors back lets the next call start at the following element and
            // output slot. Because this happens after the result is stored, an exception thrown
            // earlier leaves both cursors unchanged.
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds a run of strided doubles into their smallest value. For example, with pcount0 = 2
        /// and the elements 5, 3, 4: 3 &lt; 5 gives 3, then 4 &lt; 3 is false, so 3 is kept and
        /// written.
        /// </summary>
        internal static void ScexFn2240(ScexState state) //      Min..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            double[] zimd = z.d;
            // pc counts the elements after the first. The loop reads one element per pass and
            // breaks once the decremented count reaches zero, so a pc of 0 or less still reads a
            // second element, and at least two elements are always consumed.
            int pc = state.pcount0;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            double lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                // As in the pair form, a NaN read first becomes the running value and stays,
                // because every later comparison against it is false; a NaN read later is dropped.
                lt2 = lt < lt1 ? lt : lt1;
                if (--pc <= 0) break;
                // The running value becomes the right operand for the next element. On the last
                // pass this is skipped, because lt2 already holds the result.
                lt1 = lt2;
            }
            // A single output slot is written per call, however many elements were folded.
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Reads two booleans one stride apart and writes their or to z.b, advancing the cursors as
        /// in ScexFn2239.
        /// </summary>
        internal static void ScexFn2241(ScexState state) //        Or
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt | lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds a run of booleans with or, so the result is true if any element is true. The loop
        /// does not stop at the first true, so the read cursor always ends past the whole run.
        /// </summary>
        internal static void ScexFn2242(ScexState state) //      Or..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                // The non-short-circuit | evaluates both sides, but each side is already a plain
                // local, so the order has no effect here.
                lt2 = lt | lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Writes the larger of two strided ints from l.i into z.i. When the two are equal,
        /// returning lt1 gives the same value.
        /// </summary>
        internal static void ScexFn2243(ScexState state) //        int maximum
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            int[] zimd = z.i;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            lt = limd[px];
            px += inc;
            int lt2 = lt > lt1 ? lt : lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds a run of ints into their largest value. For example, with pcount0 = 3 and the
        /// elements 2, 7, 7, 1, the running values are 7, 7, 7, and 7 is written.
        /// </summary>
        internal static void ScexFn2244(ScexState state) //      int maximum .. Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            int[] zimd = z.i;
            int pc = state.pcount0;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            int lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt > lt1 ? lt : lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Writes the larger of two strided doubles. As in ScexFn2239, a NaN is kept only when it
        /// was read first, because any comparison with NaN is false.
        /// </summary>
        internal static void ScexFn2245(ScexState state) //        Max
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            double[] zimd = z.d;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            lt = limd[px];
            px += inc;
            double lt2 = lt > lt1 ? lt : lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds a run of doubles into their largest value, with the same NaN rule as ScexFn2240: a
        /// leading NaN survives, and a later one is ignored.
        /// </summary>
        internal static void ScexFn2246(ScexState state) //      Max..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            double[] zimd = z.d;
            int pc = state.pcount0;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            double lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt > lt1 ? lt : lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Computes !lt | lt1 on two booleans, which is false only when the second-read element is
        /// true and the first-read one false. This is the same expression as ScexFn2277.
        /// </summary>
        internal static void ScexFn2247(ScexState state)
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = !lt | lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds booleans with !lt | lt1, the running value being the right operand. For example,
        /// true, true, false gives !true | true = true, then !false | true = true.
        /// </summary>
        internal static void ScexFn2248(ScexState state)
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = !lt | lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Combines two strided doubles by calling Prim.SHRIEKdddA with the second-read element
        /// first, the first-read element second, and the state's Apl instance.
        /// </summary>
        internal static void ScexFn2257(ScexState state) //        Binomial
        {
            Apl apl = state.Apl;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            double[] zimd = z.d;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            lt = limd[px];
            px += inc;
            // The argument order matters if the operation is not symmetric: the earlier element is
            // passed second.
            double lt2 = Prim.SHRIEKdddA(lt, lt1, apl);
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds doubles through Prim.SHRIEKdddA, each step passing the new element and the running
        /// value. With pcount0 = 2 and the elements a, b, c, the result is SHRIEKdddA(c,
        /// SHRIEKdddA(b, a, apl), apl).
        /// </summary>
        internal static void ScexFn2258(ScexState state) //      Binomial..Reduce
        {
            Apl apl = state.Apl;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            double[] zimd = z.d;
            int pc = state.pcount0;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            double lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = Prim.SHRIEKdddA(lt, lt1, apl);
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Writes true when the two strided booleans are equal.
        /// </summary>
        internal static void ScexFn2259(ScexState state) //        Equal
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt == lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds booleans with equality, and the running value stays a bool, so no conversion is
        /// needed. The result is true exactly when the number of false elements is even: true,
        /// false, false gives false, then true.
        /// </summary>
        internal static void ScexFn2260(ScexState state) //      Equal..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt == lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Compares two strided ints from l.i for equality and stores the bool in z.b, so the
        /// source and output arrays differ in type.
        /// </summary>
        internal static void ScexFn2261(ScexState state) //        int Equal
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt == lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds ints with equality. After the first step the running value is a bool converted
        /// back by Prim.ToInt, so each later element is compared with the converted previous
        /// result, not with the previous element.
        /// </summary>
        internal static void ScexFn2262(ScexState state) //      int Equal..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt == lt1;
                if (--pc <= 0) break;
                // The running value changes kind here, from an element to a converted comparison
                // result, which is the right operand on the next pass.
                lt1 = Prim.ToInt(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Tolerant equality of two strided doubles. Num.qctcomp gets the later element, the
        /// earlier element and the tolerance, and a zero result is written as true.
        /// </summary>
        internal static void ScexFn2263(ScexState state) //        available Equal
        {
            Apl apl = state.Apl;
            // The tolerance is read once per call, so every step of a fold uses the same value
            // even if apl.QuadCT changes elsewhere.
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = Num.qctcomp(lt, lt1, ct) == 0;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        internal static void ScexFn2264(ScexState state) //      available Equal..Reduce
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = Num.qctcomp(lt, lt1, ct) == 0;
                if (--pc <= 0) break;
                lt1 = Prim.ToDouble(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Exclusive-or of two strided booleans: true when they differ.
        /// </summary>
        internal static void ScexFn2265(ScexState state) //          Unequal
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt ^ lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds booleans with exclusive-or, so the result is true when an odd number of the
        /// elements are true. For example, true, true, true gives false, then true.
        /// </summary>
        internal static void ScexFn2266(ScexState state) //        Unequal..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt ^ lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Writes true when two strided ints differ, storing the result in the boolean output.
        /// </summary>
        internal static void ScexFn2267(ScexState state) //    int Unequal
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt != lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds ints with inequality, converting each bool result through Prim.ToInt before it is
        /// compared with the next element.
        /// </summary>
        internal static void ScexFn2268(ScexState state) //    int Unequal..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt != lt1;
                if (--pc <= 0) break;
                lt1 = Prim.ToInt(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Tolerant inequality: any nonzero result from Num.qctcomp, with the tolerance from
        /// apl.QuadCT, is written as true.
        /// </summary>
        internal static void ScexFn2269(ScexState state) //    available Unequal
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = Num.qctcomp(lt, lt1, ct) != 0;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        internal static void ScexFn2270(ScexState state) //  available Unequal..Reduce
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = Num.qctcomp(lt, lt1, ct) != 0;
                if (--pc <= 0) break;
                lt1 = Prim.ToDouble(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// !lt &amp; lt1 is true only when the second-read element is false and the first-read one
        /// true. With false ordered below true, this is lt &lt; lt1, the same test as the int form
        /// ScexFn2273.
        /// </summary>
        internal static void ScexFn2271(ScexState state) //          NotGreater
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = !lt & lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds booleans with !lt &amp; lt1. Once the running value is false it stays false, so
        /// the result is true only when the first element is true and every later one is false.
        /// </summary>
        internal static void ScexFn2272(ScexState state) //        NotGreater..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = !lt & lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Writes true when the second-read int is strictly below the first-read one. For example,
        /// 3 then 5 gives 5 &lt; 3, which is false.
        /// </summary>
        internal static void ScexFn2273(ScexState state) //    int NotGreater
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt < lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds ints with &lt;, the running value being a bool converted through Prim.ToInt, so
        /// only the first step compares two source elements directly.
        /// </summary>
        internal static void ScexFn2274(ScexState state) //    int NotGreater..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt < lt1;
                if (--pc <= 0) break;
                lt1 = Prim.ToInt(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Tolerant form of the test in ScexFn2273: writes true when Num.qctcomp, given the later
        /// and then the earlier element, returns a negative value.
        /// </summary>
        internal static void ScexFn2275(ScexState state) //     available NotGreater
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = Num.qctcomp(lt, lt1, ct) < 0;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        internal static void ScexFn2276(ScexState state) // available NotGreater..Reduce
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = Num.qctcomp(lt, lt1, ct) < 0;
                if (--pc <= 0) break;
                lt1 = Prim.ToDouble(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// !lt | lt1 is lt &lt;= lt1 with false below true, matching the int form ScexFn2279. It is
        /// the same expression as ScexFn2247.
        /// </summary>
        internal static void ScexFn2277(ScexState state) //          NotLess
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = !lt | lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds booleans with !lt | lt1. Once the running value is true it stays true, since !lt |
        /// true is always true.
        /// </summary>
        internal static void ScexFn2278(ScexState state) //        NotLess..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = !lt | lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Writes true when the second-read int is at most the first-read one. For example, 4 then
        /// 4 gives true.
        /// </summary>
        internal static void ScexFn2279(ScexState state) //    int NotLess
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt <= lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds ints with &lt;=, converting each bool result through Prim.ToInt before it is
        /// compared with the next element.
        /// </summary>
        internal static void ScexFn2280(ScexState state) //    int NotLess..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt <= lt1;
                if (--pc <= 0) break;
                lt1 = Prim.ToInt(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Tolerant form of ScexFn2279: a zero or negative result from Num.qctcomp is written as
        /// true.
        /// </summary>
        internal static void ScexFn2281(ScexState state) //     available NotLess
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = Num.qctcomp(lt, lt1, ct) <= 0;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        internal static void ScexFn2282(ScexState state) //  available NotLess..Reduce
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = Num.qctcomp(lt, lt1, ct) <= 0;
                if (--pc <= 0) break;
                lt1 = Prim.ToDouble(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// lt &amp; !lt1 is lt &gt; lt1 with false below true: true only when the second-read
        /// element is true and the first-read one false, matching the int form ScexFn2285.
        /// </summary>
        internal static void ScexFn2283(ScexState state) //          Greater
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt & !lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds booleans with lt &amp; !lt1. For example, false, true, true gives true &amp;
        /// !false = true, then true &amp; !true = false.
        /// </summary>
        internal static void ScexFn2284(ScexState state) //        Greater..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt & !lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Writes true when the second-read int is strictly above the first-read one.
        /// </summary>
        internal static void ScexFn2285(ScexState state) //    int Greater
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt > lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds ints with &gt;, converting each bool result through Prim.ToInt, so later elements
        /// are compared with a converted comparison result.
        /// </summary>
        internal static void ScexFn2286(ScexState state) //    int Greater..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt > lt1;
                if (--pc <= 0) break;
                lt1 = Prim.ToInt(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Tolerant form of ScexFn2285: a positive result from Num.qctcomp is written as true.
        /// </summary>
        internal static void ScexFn2287(ScexState state) //     available Greater
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = Num.qctcomp(lt, lt1, ct) > 0;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        internal static void ScexFn2288(ScexState state) //  available Greater..Reduce
        {
            Apl apl = state.Apl;
            double ct = apl.QuadCT;
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            double[] limd = l.d;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            double lt;
            lt = limd[px];
            px += inc;
            double lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = Num.qctcomp(lt, lt1, ct) > 0;
                if (--pc <= 0) break;
                lt1 = Prim.ToDouble(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// lt | !lt1 is lt &gt;= lt1 with false below true, so it is false only when the
        /// second-read element is false and the first-read one true. It matches the int form
        /// ScexFn2291.
        /// </summary>
        internal static void ScexFn2289(ScexState state)
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt | !lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds booleans with lt | !lt1. For example, true, false, true gives false | !true =
        /// false, then true | !false = true.
        /// </summary>
        internal static void ScexFn2290(ScexState state)
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            BoolArray limd = l.b;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            bool lt;
            lt = limd[px];
            px += inc;
            bool lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt | !lt1;
                if (--pc <= 0) break;
                lt1 = lt2;
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Writes true when the second-read int is not below the first-read one. For example, 2
        /// then 5 gives 5 &gt;= 2, which is true.
        /// </summary>
        internal static void ScexFn2291(ScexState state) //    int Less
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            lt = limd[px];
            px += inc;
            bool lt2 = lt >= lt1;
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
        /// <summary>
        /// Folds ints with &gt;=, converting each bool through Prim.ToInt. Like every Reduce form
        /// here, it reads at least two elements and writes one bool to z.b.
        /// </summary>
        internal static void ScexFn2292(ScexState state) //    int Less..Reduce
        {
            ScexFcs l = state.lfcs;
            ScexFcs z = state.zfcs;
            int px = l.px;
            int py = z.px;
            int inc = l.inc1 + 1;
            int[] limd = l.i;
            BoolArray zimd = z.b;
            int pc = state.pcount0;
            int lt;
            lt = limd[px];
            px += inc;
            int lt1 = lt;
            bool lt2;
            while (true)
            {
                lt = limd[px];
                px += inc;
                lt2 = lt >= lt1;
                if (--pc <= 0) break;
                lt1 = Prim.ToInt(lt2);
            }
            zimd[py] = lt2;
            py = py + 1;
            l.px = px;
            z.px = py;
        }
    }
}
