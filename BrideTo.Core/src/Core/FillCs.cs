/*
 * Writes runs of fill values (space, empty string, false, zero, or a prototype or given Aval) into
 * the typed arrays of a CopyCs, starting at its cursor x and moving x forward by the run length.
 * Init, InitS and InitA choose a filler from an Aval's type. For DT.Aval they look at its first
 * child instead. Most results are shared static instances built once. A child that is not a simple
 * scalar gets a new instance that carries its own fill value. Callers then call Fill with the
 * CopyCs and a count. Each filler picks a strategy by count: a per-element loop, Span.Fill, or a
 * copy from a 16-slot prefilled table followed by repeated doubling copies within the target.
 */
using System.Runtime.CompilerServices;

namespace BrideTo.Core
{
    using Data;
    using System;


    // This table holds data to fill Fill member in CopyCs
    // that is applied to copy final result into target sub-array.
    internal class FillCs
    {
        /// <summary>
        /// A filler writes n values into the CopyCs array for its type, starting at to.x, and must
        /// leave to.x advanced by n so the next write lands after the run.
        /// </summary>
        private delegate void FillFn(CopyCs to, int n);

        /// <summary>
        /// The filler bound at construction; Fill forwards every call to it unchanged.
        /// </summary>
        readonly FillFn _fn;
        /// <summary>
        /// Set only by the Aval constructor and read only by FillFnAval; the static instances leave
        /// it null.
        /// </summary>
        readonly Aval _fill;  //only defined for Fill class, not static

        /// <summary>
        /// Counts at or below this go through FillFnZc's element loop; larger counts use Span.Fill.
        /// </summary>
        const int BpZcS = 4;

        /// <summary>
        /// Same loop-versus-Span.Fill cutoff, applied in FillFnChar.
        /// </summary>
        const int BpCharS = 4;

        /// <summary>
        /// Cutoff for FillFnUcs; a run of 2 or fewer is written element by element.
        /// </summary>
        const int BpUcsS = 2;

        /// <summary>
        /// FillFnString writes up to this many slots one by one; above it, it switches to the
        /// table-and-doubling copy.
        /// </summary>
        const int BpStringA = 3;

        const int BpBoolS = 3;

        /// <summary>
        /// Cutoff for FillFnInt's element loop.
        /// </summary>
        const int BpIntS = 3;

        /// <summary>
        /// Cutoff for FillFnDouble's element loop.
        /// </summary>
        const int BpDoubleS = 3;

        /// <summary>
        /// In the prototype-Aval fillers only a count of 1 (or less) uses the slot loop; counts
        /// from 2 to nData copy from the prefilled table.
        /// </summary>
        const int BpAvalA = 1;

        /// <summary>
        /// Length of every prefilled table. The table-based fillers copy at most this many elements
        /// from a table, then extend the run by copying inside the target.
        /// </summary>
        const int nData = 16;     // Size of filler arrays, zc through Aval

        /// <summary>
        /// Shared instances returned by Init, InitS and InitA, each wrapping only a static filler,
        /// so they keep no per-call state and can be handed to any caller.
        /// </summary>
        static readonly FillCs FillCsZc = new FillCs(FillFnZc);
        static readonly FillCs FillCsZcS = new FillCs(FillFnZcS);
        static readonly FillCs FillCsZcA = new FillCs(FillFnZcA);

        static readonly FillCs FillCsChar = new FillCs(FillFnChar);
        static readonly FillCs FillCsCharS = new FillCs(FillFnCharS);
        static readonly FillCs FillCsCharA = new FillCs(FillFnCharA);

        static readonly FillCs FillCsUcs = new FillCs(FillFnUcs);
        static readonly FillCs FillCsUcsS = new FillCs(FillFnUcsS);
        static readonly FillCs FillCsUcsA = new FillCs(FillFnUcsA);

        static readonly FillCs FillCsString = new FillCs(FillFnString);
        static readonly FillCs FillCsStringS = new FillCs(FillFnStringS);
        static readonly FillCs FillCsStringA = new FillCs(FillFnStringA);

        static readonly FillCs FillCsBool = new FillCs(FillFnBool);
        static readonly FillCs FillCsBoolS = new FillCs(FillFnBoolS);
        static readonly FillCs FillCsBoolA = new FillCs(FillFnBoolA);

        static readonly FillCs FillCsInt = new FillCs(FillFnInt);
        static readonly FillCs FillCsIntS = new FillCs(FillFnIntS);
        static readonly FillCs FillCsIntA = new FillCs(FillFnIntA);

        static readonly FillCs FillCsDouble = new FillCs(FillFnDouble);
        static readonly FillCs FillCsDoubleS = new FillCs(FillFnDoubleS);
        static readonly FillCs FillCsDoubleA = new FillCs(FillFnDoubleA);

        static readonly FillCs FillCsAvalZc = new FillCs(FillFnAvalZc);
        static readonly FillCs FillCsAvalZcS = new FillCs(FillFnAvalZcS);
        static readonly FillCs FillCsAvalZcA = new FillCs(FillFnAvalZcA);

        static readonly FillCs FillCsAvalChar = new FillCs(FillFnAvalChar);

        static readonly FillCs FillCsAvalUcs = new FillCs(FillFnAvalUcs);

        static readonly FillCs FillCsAvalString = new FillCs(FillFnAvalString);

        static readonly FillCs FillCsAvalBool = new FillCs(FillFnAvalBool);

        static readonly FillCs FillCsAvalInt = new FillCs(FillFnAvalInt);

        static readonly FillCs FillCsAvalDouble = new FillCs(FillFnAvalDouble);

        /// <summary>
        /// Sixteen space bytes; the first block copied by FillFnZcA.
        /// </summary>
        static readonly byte[] FillDataZc = FillData<byte>((byte)' ');

        /// <summary>
        /// Sixteen space chars feeding FillFnCharA.
        /// </summary>
        static readonly char[] FillDataChar = FillData<char>(' ');

        /// <summary>
        /// Sixteen space code points as uint, feeding FillFnUcsA.
        /// </summary>
        static readonly uint[] FillDataUcs = FillData<uint>((uint)' ');

        /// <summary>
        /// Sixteen empty strings, used by both FillFnString's larger path and FillFnStringA.
        /// </summary>
        static readonly string[] FillDataString = FillData<string>("");

        static readonly bool[] FillDataBool = FillData<bool>(false);

        /// <summary>
        /// Sixteen zeros for FillFnIntA; the double table below serves FillFnDoubleA the same way.
        /// </summary>
        static readonly int[] FillDataInt = FillData<int>(0);

        static readonly double[] FillDataDouble = FillData<double>(0.0);

        /// <summary>
        /// Each slot of these Aval tables references the matching prototype object, so copying from
        /// them stores that same prototype reference in the target slots.
        /// </summary>
        static readonly Aval[] FillDataAvalZc = 
        FillData<Aval>(Aval.ProtoZc);

        static readonly Aval[] FillDataAvalChar =
        FillData<Aval>(Aval.ProtoChar);

        static readonly Aval[] FillDataAvalUcs = 
        FillData<Aval>(Aval.ProtoUcs);

        static readonly Aval[] FillDataAvalString = 
        FillData<Aval>(Aval.ProtoString);

        static readonly Aval[] FillDataAvalBool = 
        FillData<Aval>(Aval.ProtoBool);

        static readonly Aval[] FillDataAvalInt = 
        FillData<Aval>(Aval.ProtoInt);

        static readonly Aval[] FillDataAvalDouble = 
        FillData<Aval>(Aval.ProtoDouble);
        
        /// <summary>
        /// The target arrays must have room for count elements from to.x; the chosen filler does no
        /// resizing.
        /// </summary>
        internal void Fill(CopyCs zcs, int count)
        {
            _fn(zcs, count);
        }

        /// <summary>
        /// Selects the plain filler for a simple type. For DT.Aval the choice depends on the first
        /// child of AvalValues, so an Aval array is filled according to its first element's type.
        /// </summary>
        internal static FillCs Init(Aval av)
        {
            switch (av.Type)
            {
            case DT.Zc:
                return FillCsZc;

            case DT.Char:
                return FillCsChar;

            case DT.Ucs:
                return FillCsUcs;

            case DT.String:
                return FillCsString;

            case DT.Bool:
                return FillCsBool;

            case DT.Int:
                return FillCsInt;

            case DT.Double:
                return FillCsDouble;

            case DT.Aval:
                // A null first child is treated as new Aval(0) so the type checks below have
                // something to inspect.
                av = av.AvalValues[0] ?? new Aval(0);
                // A simple scalar child maps to the filler that stores the prototype Aval of its
                // type; a scalar type outside the seven handled here throws.
                if (av.IsSimpleScalar)
                    switch (av.Type)
                    {
                    case DT.Zc:
                        return FillCsAvalZc;

                    case DT.Char:
                        return FillCsAvalChar;

                    case DT.Ucs:
                        return FillCsAvalUcs;

                    case DT.String:
                        return FillCsAvalString;

                    case DT.Bool:
                        return FillCsAvalBool;

                    case DT.Int:
                        return FillCsAvalInt;

                    case DT.Double:
                        return FillCsAvalDouble;

                        default:
                            throw new SystemError(
                            $"FillCs not defined for child type DT.{av.Type}");
                    }

                // Reached only when the child is not a simple scalar: a fresh instance is built
                // per call, holding the value from Aval.PrimType(av) as the fill.
                return new FillCs(Aval.PrimType(av));

            default:
                // Any other top-level type has no filler and raises SystemError.
                throw new SystemError($"FillCs not defined for type DT.{av.Type}");
            }
        }

        /// <summary>
        /// Same selection as Init, but the seven simple types and a Zc child get the S fillers,
        /// which always use Span.Fill. Other Aval child types share one filler across Init, InitS
        /// and InitA.
        /// </summary>
        internal static FillCs InitS(Aval av)
        {
            switch (av.Type)
            {
            case DT.Zc:
                return FillCsZcS;

            case DT.Char:
                return FillCsCharS;

            case DT.Ucs:
                return FillCsUcsS;

            case DT.String:
                return FillCsStringS;

            case DT.Bool:
                return FillCsBoolS;

            case DT.Int:
                return FillCsIntS;

            case DT.Double:
                return FillCsDoubleS;

            case DT.Aval:
                // As in Init, a null first child falls back to new Aval(0).
                av = av.AvalValues[0] ?? new Aval(0);
                if (av.IsSimpleScalar)
                    switch (av.Type)
                    {
                    case DT.Zc:
                        return FillCsAvalZcS;

                    case DT.Char:
                        return FillCsAvalChar;

                    case DT.Ucs:
                        return FillCsAvalUcs;

                    case DT.String:
                        return FillCsAvalString;

                    case DT.Bool:
                        return FillCsAvalBool;

                    case DT.Int:
                        return FillCsAvalInt;

                    case DT.Double:
                        return FillCsAvalDouble;

                        default:
                            throw new SystemError(
                            $"FillCs not defined for child type DT.{av.Type}");
                    }

                // Non-scalar child: a new instance carrying Aval.PrimType(av) as its fill value.
                return new FillCs(Aval.PrimType(av));

            default:
                throw new SystemError($"FillCs not defined for type DT.{av.Type}");
            }
        }

        /// <summary>
        /// Same selection again, but with the A fillers, which copy from the prefilled tables and
        /// double within the target; a Zc child gets FillFnAvalZcA.
        /// </summary>
        internal static FillCs InitA(Aval av)
        {
            switch (av.Type)
            {
            case DT.Zc:
                return FillCsZcA;

            case DT.Char:
                return FillCsCharA;

            case DT.Ucs:
                return FillCsUcsA;

            case DT.String:
                return FillCsStringA;

            case DT.Bool:
                return FillCsBoolA;

            case DT.Int:
                return FillCsIntA;

            case DT.Double:
                return FillCsDoubleA;

            case DT.Aval:
                // A null first child is replaced by new Aval(0) before its type is examined.
                av = av.AvalValues[0] ?? new Aval(0);
                if (av.IsSimpleScalar)
                    switch (av.Type)
                    {
                    case DT.Zc:
                        return FillCsAvalZcA;

                    case DT.Char:
                        return FillCsAvalChar;

                    case DT.Ucs:
                        return FillCsAvalUcs;

                    case DT.String:
                        return FillCsAvalString;

                    case DT.Bool:
                        return FillCsAvalBool;

                    case DT.Int:
                        return FillCsAvalInt;

                    case DT.Double:
                        return FillCsAvalDouble;

                        default:
                            throw new SystemError(
                            $"FillCs not defined for child type DT.{av.Type}");
                    }

                // Non-scalar child: a new instance per call, filled through FillFnAval.
                return new FillCs(Aval.PrimType(av));

            default:
                throw new SystemError($"FillCs not defined for type DT.{av.Type}");
            }
        }

        /// <summary>
        /// Binds the instance method FillFnAval, so the delegate closes over this object and reads
        /// its _fill on each call.
        /// </summary>
        FillCs(Aval fill)
        {
            _fn = FillFnAval;

            _fill = fill;
        }

        /// <summary>
        /// Used only for the static instances; _fill stays null because these fillers never read
        /// it.
        /// </summary>
        FillCs(FillFn fn)
        {
            _fn = fn;
        }

        /// <summary>
        /// Builds a table of nData copies of value; FillData&lt;int&gt;(0), for example, yields
        /// sixteen zeros.
        /// </summary>
        static T[] FillData<T>(T value)
        {
            T[] ts = new T[nData];
            ts.AsSpan().Fill(value);
            return ts;
        }

        static void FillFnZc(CopyCs to, int n)
        {
            // For small runs a plain loop is used; each pass writes at to.x and post-increments
            // it, so n=3 writes x, x+1, x+2 and leaves to.x three further on. A count of zero or
            // less writes nothing.
            if (n <= BpZcS)
            {
                while (--n >= 0)
                    to.z[to.x++] = (byte)' ';
            }
            else
            {
                // Larger runs take one Span.Fill, then the cursor is moved past them.
                to.z.AsSpan(to.x, n).Fill((byte)' ');
                to.x += n;
            }
        }

        static void FillFnZcS(CopyCs to, int n)
        {
            // AsSpan throws ArgumentOutOfRangeException if to.x+n runs past the array or n is
            // negative, before anything is written.
            to.z.AsSpan(to.x, n).Fill((byte)' ');
            to.x += n;
        }

        static void FillFnZcA(CopyCs to, int n)
        {
            // Fills by copying the first block from FillDataZc and then doubling the filled region
            // inside z.
            byte[]
                z = to.z;
            int
                index = to.x;

            // The cursor moves before the copies; index keeps the first write position.
            to.x += n;
            // A run of up to 16 comes straight from the table in one copy.
            if (n <= nData)
            {
                Array.Copy(FillDataZc, 0, z, index, n);
            }
            else
            {
                // start marks where the filled region begins; len is how much of it the next copy
                // duplicates.
                int
                    start = index,
                    len = nData;
                Array.Copy(FillDataZc, 0, z, index, len);
                n -= len;
                index += len;

                // Each pass copies the already-filled [start, index) to index, which sits right
                // after it, so the ranges never overlap. For n=50: 16 from the table (34 left),
                // then 16 (18 left, region 32), then the final 18.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(z, start, z, index, n);
                        break;
                    }

                    Array.Copy(z, start, z, index, len);
                    n -= len;
                    index += len;
                    // The region just grew by len, so len doubles: 16, 32, 64 and so on.
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Char version of the loop-or-Span.Fill filler, with the space char as the value and
        /// BpCharS as the cutoff.
        /// </summary>
        static void FillFnChar(CopyCs to, int n)
        {
            if (n <= BpCharS)
            {
                while (--n >= 0)
                    to.c[to.x++] = ' ';
            }
            else
            {
                to.c.AsSpan(to.x, n).Fill(' ');
                to.x += n;
            }
        }

        static void FillFnCharS(CopyCs to, int n)
        {
            // Span.Fill over the whole run, regardless of size.
            to.c.AsSpan(to.x, n).Fill(' ');
            to.x += n;
        }

        /// <summary>
        /// Table-and-doubling fill on the char array, starting from FillDataChar.
        /// </summary>
        static void FillFnCharA(CopyCs to, int n)
        {
            char[]
                c = to.c;
            int
                index = to.x;

            // to.x moves up front; the local index tracks the write position.
            to.x += n;
            if (n <= nData)
            {
                Array.Copy(FillDataChar, 0, c, index, n);
            }
            else
            {
                int
                    start = index,
                    len = nData;
                Array.Copy(FillDataChar, 0, c, index, len);
                n -= len;
                index += len;

                // Same doubling as the Zc version; for n=20 the steps are 16 from the table, then
                // 4 copied from start.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(c, start, c, index, n);
                        break;
                    }

                    Array.Copy(c, start, c, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Ucs version; only runs of 1 or 2 use the element loop.
        /// </summary>
        static void FillFnUcs(CopyCs to, int n)
        {
            if (n <= BpUcsS)
            {
                while (--n >= 0)
                    to.u[to.x++] = (uint)' ';
            }
            else
            {
                to.u.AsSpan(to.x, n).Fill((uint)' ');
                to.x += n;
            }
        }

        static void FillFnUcsS(CopyCs to, int n)
        {
            // Always Span.Fill with the space code point.
            to.u.AsSpan(to.x, n).Fill((uint)' ');
            to.x += n;
        }

        /// <summary>
        /// Table-and-doubling fill on the uint array from FillDataUcs.
        /// </summary>
        static void FillFnUcsA(CopyCs to, int n)
        {
            uint[]
                u = to.u;
            int
                index = to.x;

            // The run is claimed first by moving to.x; index records where it begins.
            to.x += n;
            if (n <= nData)
            {
                Array.Copy(FillDataUcs, 0, u, index, n);
            }
            else
            {
                int
                    start = index,
                    len = nData;
                Array.Copy(FillDataUcs, 0, u, index, len);
                n -= len;
                index += len;

                // Doubling loop; each pass copies the filled region into the slots right after it
                // until the remainder fits.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Up to BpStringA slots are assigned directly; longer runs use the same table-and-doubling
        /// copy as FillFnStringA.
        /// </summary>
        static void FillFnString(CopyCs to, int n)
        {
            if (n <= BpStringA)
            {
                // The same empty-string reference is stored in every slot of the short run.
                string
                    s = string.Empty;
                while (--n >= 0)
                    to.s[to.x++] = s;
            }
            else
            {
                string[]
                    s = to.s;
                int
                    index = to.x;

                // Long path: to.x is advanced once, and index walks the run.
                to.x += n;
                if (n <= nData)
                {
                    Array.Copy(FillDataString, 0, s, index, n);
                }
                else
                {
                    int
                    start = index,
                    len = nData;
                    Array.Copy(FillDataString, 0, s, index, len);
                    n -= len;
                    index += len;

                    // Doubling as elsewhere: for n=40 the steps are 16 from FillDataString, 16
                    // more (region 32), then the last 8.
                    for (; ; )
                    {
                        if ((n) <= len)
                        {
                            Array.Copy(s, start, s, index, n);
                            break;
                        }

                        Array.Copy(s, start, s, index, len);
                        n -= len;
                        index += len;
                        len = index - start;
                    }
                }
            }
        }

        static void FillFnStringS(CopyCs to, int n)
        {
            // Fills the whole run with string.Empty through Span.Fill.
            to.s.AsSpan(to.x, n).Fill(string.Empty);
            to.x += n;
        }

        /// <summary>
        /// Table-and-doubling string fill without a small-count loop; runs of up to 16 are one
        /// copy.
        /// </summary>
        static void FillFnStringA(CopyCs to, int n)
        {
            string[]
                s = to.s;
            int
                index = to.x;

            // The cursor is moved before writing; index marks the run start.
            to.x += n;
            if (n <= nData)
            {
                Array.Copy(FillDataString, 0, s, index, n);
            }
            else
            {
                int
                    start = index,
                    len = nData;
                Array.Copy(FillDataString, 0, s, index, len);
                n -= len;
                index += len;

                // Each pass duplicates [start, index) forward, so the filled length doubles until
                // the remainder fits.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(s, start, s, index, n);
                        break;
                    }

                    Array.Copy(s, start, s, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Bool values live in the BoolCs held by to.b. Its ResIndex is set to the run start before
        /// to.x moves, then its Fill is called with 0, n and true.
        /// </summary>
        static void FillFnBool(CopyCs to, int n)
        {
            BoolCs
                o = to.b;

            o.ResIndex = to.x;
            to.x += n;
            o.Fill(0, n, true);
        }

        /// <summary>
        /// Same body as FillFnBool; the S variant does nothing different for bools.
        /// </summary>
        static void FillFnBoolS(CopyCs to, int n)
        {
            BoolCs
                o = to.b;

            o.ResIndex = to.x;
            to.x += n;
            o.Fill(0, n, true);
        }

        /// <summary>
        /// Same body again, so Init, InitS and InitA all behave alike for DT.Bool.
        /// </summary>
        static void FillFnBoolA(CopyCs to, int n)
        {
            BoolCs
                o = to.b;

            o.ResIndex = to.x;
            to.x += n;
            o.Fill(0, n, true);
        }

        static void FillFnInt(CopyCs to, int n)
        {
            // Runs of 3 or fewer are zeroed one by one, each write advancing to.x.
            if (n <= BpIntS)
            {
                while (--n >= 0)
                    to.i[to.x++] = 0;
            }
            else
            {
                // Longer runs are zeroed with Span.Fill, and then to.x moves past them.
                to.i.AsSpan(to.x, n).Fill(0);
                to.x += n;
            }
        }

        static void FillFnIntS(CopyCs to, int n)
        {
            // Span.Fill of zeros over the whole run.
            to.i.AsSpan(to.x, n).Fill(0);
            to.x += n;
        }

        /// <summary>
        /// Table-and-doubling zero fill on the int array.
        /// </summary>
        static void FillFnIntA(CopyCs to, int n)
        {
            int[]
                i = to.i;
            int
                index = to.x;

            // The cursor advances first, and index keeps the starting slot.
            to.x += n;
            if (n <= nData)
            {
                Array.Copy(FillDataInt, 0, i, index, n);
            }
            else
            {
                int
                    start = index,
                    len = nData;
                Array.Copy(FillDataInt, 0, i, index, len);
                n -= len;
                index += len;

                // Doubling copy inside i; for n=33 the steps are 16 from the table, then 16
                // (region 32), then 1.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(i, start, i, index, n);
                        break;
                    }

                    Array.Copy(i, start, i, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        static void FillFnDouble(CopyCs to, int n)
        {
            // Runs of 3 or fewer get 0.0 by direct assignment.
            if (n <= BpDoubleS)
            {
                while (--n >= 0)
                    to.d[to.x++] = 0.0;
            }
            else
            {
                // Larger runs use Span.Fill, then to.x moves past them.
                to.d.AsSpan(to.x, n).Fill(0.0);
                to.x += n;
            }
        }

        static void FillFnDoubleS(CopyCs to, int n)
        {
            // Span.Fill of 0.0 for any run length.
            to.d.AsSpan(to.x, n).Fill(0.0);
            to.x += n;
        }

        /// <summary>
        /// Table-and-doubling fill on the double array from FillDataDouble.
        /// </summary>
        static void FillFnDoubleA(CopyCs to, int n)
        {
            double[]
                d = to.d;
            int
                index = to.x;

            // to.x is moved once; index tracks the copy position.
            to.x += n;
            if (n <= nData)
            {
                Array.Copy(FillDataDouble, 0, d, index, n);
            }
            else
            {
                int
                    start = index,
                    len = nData;
                Array.Copy(FillDataDouble, 0, d, index, len);
                n -= len;
                index += len;

                // Each pass copies the filled prefix forward, doubling its length until the
                // remainder fits.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(d, start, d, index, n);
                        break;
                    }

                    Array.Copy(d, start, d, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Instance filler for a non-scalar Aval fill: all n slots receive the same Aval object
        /// returned by _fill.AddRefs(n).
        /// </summary>
        void FillFnAval(CopyCs to, int n)
        {
            // Returns before AddRefs and before moving to.x, so an empty or negative run changes
            // no reference counts.
            if (n <= 0) return;

            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            to.x += n;
            // AddRefs is called once with the full count rather than once per slot.
            Aval
                fill = _fill.AddRefs(n);

            // Runs of 1 to 8 are stored by chained assignment, without any copy.
            switch (n)
            {
                case 1:
                    u[index] = fill;
                    break;

            case 2:
                u[index] = u[index + 1] = fill;
                break;

            case 3:
                u[index] = u[index + 1] = u[index + 2] = fill;
                break;

            case 4:
                u[index] = u[index + 1] = u[index + 2] = u[index + 3] = fill;
                break;

            case 5:
                u[index] = u[index + 1] = u[index + 2] = u[index + 3] =
                u[index + 4] = fill;
                break;

            case 6:
                u[index] = u[index + 1] = u[index + 2] = u[index + 3] =
                u[index + 4] = u[index + 5] = fill;
                break;

            case 7:
                u[index] = u[index + 1] = u[index + 2] = u[index + 3] =
                u[index + 4] = u[index + 5] = u[index + 6] = fill;
                break;

            case 8:
                u[index] = u[index + 1] = u[index + 2] = u[index + 3] =
                u[index + 4] = u[index + 5] = u[index + 6] = u[index + 7] = fill;
                break;

            default:
                // More than 8: the first eight slots are assigned, and the rest is produced by
                // doubling copies from that block. For n=20: 8 assigned (12 left), 8 copied (4
                // left, region 16), then the last 4.
                u[index] = u[index + 1] = u[index + 2] = u[index + 3] =
                u[index + 4] = u[index + 5] = u[index + 6] = u[index + 7] = fill;
                int
                    start = index,
                    len = 8;

                n -= len;
                index += len;

                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    // The filled region doubles: 8, 16, 32 and so on.
                    len = index - start;
                }
                break;
            }
        }

        /// <summary>
        /// Fills Aval slots with the Zc prototype. AddRefs(n) on ProtoZc runs once for the whole
        /// run before any slot is written.
        /// </summary>
        static void FillFnAvalZc(CopyCs to, int n)
        {
            Aval
                fill = Aval.ProtoZc.AddRefs(n);
            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            to.x += n;
            if (n <= BpAvalA)
            {
                // Only a single slot takes this path; it stores the object returned by AddRefs.
                while (--n >= 0)
                    u[index++] = fill;
            }
            else if (n <= nData)
            {
                // Runs of 2 to 16 copy prototype references straight from FillDataAvalZc.
                Array.Copy(FillDataAvalZc, 0, u, index, n);
            }
            else
            {
            int
            start = index,
            len = nData;
                Array.Copy(FillDataAvalZc, 0, u, index, len);
                n -= len;
                index += len;

                // Longer runs: 16 from the table, then doubling inside u; for n=40 that is 16, 16,
                // then 8.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        static void FillFnAvalZcS(CopyCs to, int n)
        {
            // The AddRefs(n) result is placed in every slot of the run through Span.Fill.
            to.a.UnsafeValues.AsSpan(to.x, n).Fill(Aval.ProtoZc.AddRefs(n));
            to.x += n;
        }

        /// <summary>
        /// A variant of FillFnAvalZc without the single-slot case: slot contents always come from
        /// FillDataAvalZc.
        /// </summary>
        static void FillFnAvalZcA(CopyCs to, int n)
        {
            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            // The count is applied to ProtoZc once for all n slots before any copying.
            Aval.ProtoZc.AddRefs(n);
            to.x += n;
            if (n <= nData)
            {
                Array.Copy(FillDataAvalZc, 0, u, index, n);
            }
            else
            {
                int
                    start = index,
                    len = nData;
                Array.Copy(FillDataAvalZc, 0, u, index, len);
                n -= len;
                index += len;

                // Same doubling loop; the source is always the filled region just before index.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Char-prototype version of the Aval slot filler, shared by all three Init methods.
        /// AddRefs(n) runs once for the batch.
        /// </summary>
        static void FillFnAvalChar(CopyCs to, int n)
        {
            Aval
                fill = Aval.ProtoChar.AddRefs(n);
            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            to.x += n;
            if (n <= BpAvalA)
            {
                while (--n >= 0)
                    u[index++] = fill;
            }
            else if (n <= nData)
            {
                // Runs of 2 to 16 copy from FillDataAvalChar.
                Array.Copy(FillDataAvalChar, 0, u, index, n);
            }
            else
            {
                int
                start = index,
                len = nData;
                Array.Copy(FillDataAvalChar, 0, u, index, len);
                n -= len;
                index += len;

                // Doubling past 16, for example 16, 16, 16, then 2 for n=50.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Ucs-prototype version, with the same one-slot, table and doubling paths.
        /// </summary>
        static void FillFnAvalUcs(CopyCs to, int n)
        {
            Aval
                fill = Aval.ProtoUcs.AddRefs(n);
            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            to.x += n;
            if (n <= BpAvalA)
            {
                while (--n >= 0)
                    u[index++] = fill;
            }
            else if (n <= nData)
            {
                // Copies up to 16 prototype references from FillDataAvalUcs.
                Array.Copy(FillDataAvalUcs, 0, u, index, n);
            }
            else
            {
                int
                start = index,
                len = nData;
                Array.Copy(FillDataAvalUcs, 0, u, index, len);
                n -= len;
                index += len;

                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// String-prototype version of the Aval slot filler.
        /// </summary>
        static void FillFnAvalString(CopyCs to, int n)
        {
            Aval
                fill = Aval.ProtoString.AddRefs(n);
            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            to.x += n;
            if (n <= BpAvalA)
            {
                while (--n >= 0)
                    u[index++] = fill;
            }
            else if (n <= nData)
            {
                // Runs of 2 to 16 come from FillDataAvalString.
                Array.Copy(FillDataAvalString, 0, u, index, n);
            }
            else
            {
                int
                start = index,
                len = nData;
                Array.Copy(FillDataAvalString, 0, u, index, len);
                n -= len;
                index += len;

                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Bool-prototype version; AddRefs on ProtoBool covers all n slots at once.
        /// </summary>
        static void FillFnAvalBool(CopyCs to, int n)
        {
            Aval
                fill = Aval.ProtoBool.AddRefs(n);
            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            to.x += n;
            if (n <= BpAvalA)
            {
                while (--n >= 0)
                    u[index++] = fill;
            }
            else if (n <= nData)
            {
                // Copies from FillDataAvalBool for runs of 2 to 16.
                Array.Copy(FillDataAvalBool, 0, u, index, n);
            }
            else
            {
                int
                start = index,
                len = nData;
                Array.Copy(FillDataAvalBool, 0, u, index, len);
                n -= len;
                index += len;

                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Int-prototype version of the Aval slot filler.
        /// </summary>
        static void FillFnAvalInt(CopyCs to, int n)
        {
            Aval
                fill = Aval.ProtoInt.AddRefs(n);
            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            to.x += n;
            if (n <= BpAvalA)
            {
                while (--n >= 0)
                    u[index++] = fill;
            }
            else if (n <= nData)
            {
                // Table copy from FillDataAvalInt for runs of 2 to 16.
                Array.Copy(FillDataAvalInt, 0, u, index, n);
            }
            else
            {
                int
                start = index,
                len = nData;
                Array.Copy(FillDataAvalInt, 0, u, index, len);
                n -= len;
                index += len;

                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

        /// <summary>
        /// Double-prototype version; the structure is identical to the other prototype fillers.
        /// </summary>
        static void FillFnAvalDouble(CopyCs to, int n)
        {
            Aval
                fill = Aval.ProtoDouble.AddRefs(n);
            Aval[]
                u = to.a.UnsafeValues;
            int
                index = to.x;

            to.x += n;
            if (n <= BpAvalA)
            {
                while (--n >= 0)
                    u[index++] = fill;
            }
            else if (n <= nData)
            {
                // Runs of 2 to 16 copy from FillDataAvalDouble.
                Array.Copy(FillDataAvalDouble, 0, u, index, n);
            }
            else
            {
                int
                start = index,
                len = nData;
                Array.Copy(FillDataAvalDouble, 0, u, index, len);
                n -= len;
                index += len;

                // Doubling loop as in the other Aval fillers; the region grows 16, 32, 64 until
                // the remainder fits.
                for (; ; )
                {
                    if ((n) <= len)
                    {
                        Array.Copy(u, start, u, index, n);
                        break;
                    }

                    Array.Copy(u, start, u, index, len);
                    n -= len;
                    index += len;
                    len = index - start;
                }
            }
        }

/// <summary>
/// Fills the target array with a repeated value, using 
/// an unrolled fill algorithm that fills the first 8 
/// elements by assignment, and then repetitively 
/// copies from the first to succeeding fill 
/// intervals, which doubles in size, until the array
/// is full.
/// </summary>
/// <typeparam name="T">The array element type</typeparam>
/// <param name="target">
/// The target array to be filled
/// </param>
/// <param name="index">
/// The offset within the target array for the beginning of 
/// filling.
/// </param>
/// <param name="count">
/// The number of elements to be filled.
/// </param>
/// <param name="value">
/// The value to be assigned to filled elements.
/// </param>

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void Fill<T>(
        T[] target,
        int index,
        int count,
        T value)
        {
            // A zero or negative count writes nothing, so no index is touched.
            if (count <= 0) return;

            int n = count;
            int idx = index;
            T[] arr = target;
            T v = value;

            // Runs of 1 to 8 are written by chained assignment with no copies.
            switch (n)
            {
                case 1:
                    arr[idx] = v;
                    break;
                case 2:
                    arr[idx] = arr[idx + 1] = v;
                    break;
                case 3:
                    arr[idx] = arr[idx + 1] = arr[idx + 2] = v;
                    break;
                case 4:
                    arr[idx] = arr[idx + 1] = arr[idx + 2] = arr[idx + 3] = v;
                    break;
                case 5:
                    arr[idx] = arr[idx + 1] = arr[idx + 2] = arr[idx + 3] = arr[idx + 4] = v;
                    break;
                case 6:
                    arr[idx] = arr[idx + 1] = arr[idx + 2] = arr[idx + 3] = arr[idx + 4] = arr[idx + 5] = v;
                    break;
                case 7:
                    arr[idx] = arr[idx + 1] = arr[idx + 2] = arr[idx + 3] = arr[idx + 4] = arr[idx + 5] = arr[idx + 6] = v;
                    break;
                case 8:
                    arr[idx] = arr[idx + 1] = arr[idx + 2] = arr[idx + 3] = arr[idx + 4] = arr[idx + 5] = arr[idx + 6] = arr[idx + 7] = v;
                    break;
                default:
                    // For count=11, eight slots are assigned here, and one copy of the remaining 3
                    // from start completes the run.
                    arr[idx] = arr[idx + 1] = arr[idx + 2] = arr[idx + 3] = arr[idx + 4] = arr[idx + 5] = arr[idx + 6] = arr[idx + 7] = v;

                    int start = idx, len = 8;
                    n -= len;
                    idx += len;

                    // The copied source [start, idx) ends exactly where the destination begins, so
                    // each copy reads only slots already holding value.
                    while (true)
                    {
                        if (n <= len)
                        {
                            Array.Copy(arr, start, arr, idx, n);
                            break;
                        }
                        Array.Copy(arr, start, arr, idx, len);
                        n -= len;
                        idx += len;
                        // len becomes the whole filled length, so the next copy is twice as large:
                        // 8, 16, 32.
                        len = idx - start;
                    }
                        break;
            }
        }
    }
}
