/*
 * Converts runs of elements between typed storage arrays. For picks a conversion routine from a
 * table indexed by source and destination DT, and that routine reads from.count elements starting
 * at from.x and writes them starting at to.x. The Fns getter builds the table once, on first use,
 * by calling Def once per source type into the shared _Building array, and only then publishes it.
 * Each routine either repeats one source element when from.scalext is set, or moves both cursors
 * forward in step. Boolean storage is handled through the b object's own index and cursor calls,
 * and pairs with no conversion use Copy00, which accepts only a zero count.
 */
using System;
using static System.Math;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;

namespace BrideTo.Data
{
    class CopyFns
    {
        /// <summary>
        /// Both arguments act as cursors: a routine reads count and x from the source and leaves
        /// to.x just past the last element it wrote.
        /// </summary>
        internal delegate void CopyFn(CopyCs from, CopyCs to);

        /// <summary>
        /// _Fns is the published table that For reads. _Building is the table under construction;
        /// Def fills it because Def takes no table argument.
        /// </summary>
        static CopyFn[,] _Fns, _Building;
        /// <summary>
        /// Guards only the one-time build; lookups after the table is published take no lock.
        /// </summary>
        static readonly object FnsLock = new();

        /// <summary>
        /// Example: For(DT.Bool, DT.Double) reads row Bool, column 6, which Def filled with Copybd.
        /// Both casts assume the DT values fall within the DT._count by DT._count bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static CopyFn For(DT from, DT to)
        {
            return Fns[(byte)from, (byte)to];
        }

        static CopyFn[,] Fns
        {
            get
            {
                // The table is published only once it is filled: a thread that finds it set never
                // sees a half-built table.
                if (_Fns == null)
                lock (FnsLock)
                if (_Fns == null)
                {
                    // _Building must point at the new table before the Def calls below, since Def
                    // writes through it.
                    var fns = _Building = new CopyFn[(int)DT._count, (int)DT._count];

                    // Rows are source types and the arguments are destination types in column
                    // order. Most off-diagonal entries are Copy00, so Int to Bool or Char to Zc
                    // accepts only empty copies, while Double to Bool goes through Copyfb.
                    Def(DT.Zc, Copyzz, Copyzc, Copyzu, Copy00, Copy00, Copy00, Copy00, Copyza);
                    Def(DT.Char, Copy00, Copycc, Copycu, Copy00, Copy00, Copy00, Copy00, Copyca);
                    Def(DT.Ucs, Copy00, Copy00, Copyuu, Copy00, Copy00, Copy00, Copy00, Copyua);
                    Def(DT.String, Copy00, Copy00, Copy00, Copyss, Copy00, Copy00, Copy00, Copysa);
                    Def(DT.Bool, Copy00, Copy00, Copy00, Copy00, Copybb, Copybi, Copybd, Copyba);
                    Def(DT.Int, Copy00, Copy00, Copy00, Copy00, Copy00, Copyii, Copyid, Copyia);
                    Def(DT.Double, Copy00, Copy00, Copy00, Copy00, Copyfb, Copyfi, Copydd, Copyda);
                    Def(DT.Aval, Copy00, Copy00, Copy00, Copy00, Copy00, Copy00, Copy00, Copyaa);
                    _Fns = fns;
                }
                return _Fns;
            }
        }

        /// <summary>
        /// Column k receives the k-th routine, so the parameter order z, c, u, s, b, i, d, a must
        /// match DT values 0 through 7 for For's (byte)to lookup to land on the right routine.
        /// </summary>
        static void Def(DT dt, CopyFn z, CopyFn c, CopyFn u, CopyFn s, CopyFn b, CopyFn i, CopyFn d, CopyFn a)
        {
            _Building[(byte)dt, 0] = z;
            _Building[(byte)dt, 1] = c;
            _Building[(byte)dt, 2] = u;
            _Building[(byte)dt, 3] = s;
            _Building[(byte)dt, 4] = b;
            _Building[(byte)dt, 5] = i;
            _Building[(byte)dt, 6] = d;
            _Building[(byte)dt, 7] = a;
        }

        /// <summary>
        /// Table entry for pairs that have no conversion. An empty copy does nothing; any other
        /// count means an unsupported pair was chosen and raises SystemError.
        /// </summary>
        static void Copy00(CopyCs from, CopyCs to)
        {
            if (from.count == 0)
            {
                return;
            }
            throw new SystemError("CopyFns.For selected Copy00 with non-zero from.count");
        }

        /// <summary>
        /// In scalar mode from.x stays put and only to.x moves, so count copies of the one source
        /// element land in to.z. In array mode Array.Copy moves the run in one block and both
        /// cursors then advance by count. The other routines follow the same two modes.
        /// </summary>
        static void Copyzz(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = (byte)from.z[from.x];
                while (--ncopy >= 0)
                {
                    to.z[to.x++] = fromval;
                }
                return;
            }
            Array.Copy(from.z, from.x, to.z, to.x, ncopy);
            from.x += ncopy;
            to.x += ncopy;
        }

        static void Copyzc(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                // The byte is converted to a char once, outside the loop, and that same char is
                // stored count times.
                var fromval = Chars.ToChar((byte)from.z[from.x]);
                while (--ncopy >= 0)
                {
                    to.c[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.c[to.x++] = Chars.ToChar((byte)from.z[from.x++]);
            }
        }

        static void Copyzu(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                // Chars.ToUcs gets the raw z element, without the byte cast used in Copyzc and
                // Copyza.
                var fromval = Chars.ToUcs(from.z[from.x]);
                while (--ncopy >= 0)
                {
                    to.u[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.u[to.x++] = Chars.ToUcs(from.z[from.x++]);
            }
        }

        /// <summary>
        /// Each Aval is built from the byte value; in scalar mode one Aval is built once and
        /// assigned to every destination slot.
        /// </summary>
        static void Copyza(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = new Aval((byte)from.z[from.x]);
                while (--ncopy >= 0)
                {
                    to.a[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.a[to.x++] = new Aval((byte)from.z[from.x++]);
            }
        }

        /// <summary>
        /// Same-type copy: Array.Copy for a run, repeated assignment for a scalar.
        /// </summary>
        static void Copycc(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.c[from.x];
                while (--ncopy >= 0)
                {
                    to.c[to.x++] = fromval;
                }
                return;
            }
            Array.Copy(from.c, from.x, to.c, to.x, ncopy);
            from.x += ncopy;
            to.x += ncopy;
        }

        static void Copycu(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = Chars.ToUcs(from.c[from.x]);
                while (--ncopy >= 0)
                {
                    to.u[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.u[to.x++] = Chars.ToUcs(from.c[from.x++]);
            }
        }

        /// <summary>
        /// Every char is wrapped in a new Aval; nothing is shared between slots in array mode.
        /// </summary>
        static void Copyca(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = new Aval(from.c[from.x]);
                while (--ncopy >= 0)
                {
                    to.a[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.a[to.x++] = new Aval(from.c[from.x++]);
            }
        }

        static void Copyuu(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.u[from.x];
                while (--ncopy >= 0)
                {
                    to.u[to.x++] = fromval;
                }
                return;
            }
            Array.Copy(from.u, from.x, to.u, to.x, ncopy);
            from.x += ncopy;
            to.x += ncopy;
        }

        static void Copyua(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = new Aval(from.u[from.x]);
                while (--ncopy >= 0)
                {
                    to.a[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.a[to.x++] = new Aval(from.u[from.x++]);
            }
        }

        /// <summary>
        /// Only string references are copied, not the strings themselves, so in scalar mode every
        /// slot holds the same reference.
        /// </summary>
        static void Copyss(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.s[from.x];
                while (--ncopy >= 0)
                {
                    to.s[to.x++] = fromval;
                }
                return;
            }
            Array.Copy(from.s, from.x, to.s, to.x, ncopy);
            from.x += ncopy;
            to.x += ncopy;
        }

        static void Copysa(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = new Aval(from.s[from.x]);
                while (--ncopy >= 0)
                {
                    to.a[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.a[to.x++] = new Aval(from.s[from.x++]);
            }
        }

        /// <summary>
        /// Works through the b object's ResIndex and ArgIndex positions rather than indexing the
        /// boolean storage by x directly.
        /// </summary>
        static void Copybb(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                // ResIndex is set to the start, and to.x is moved past the run, before Fill writes
                // count copies of the value GetFill returns for from.x.
                var tob = to.b;
                tob.ResIndex = to.x;
                to.x += ncopy;
                tob.Fill(from.b.GetFill(from.x), ncopy, true);
                return;
            }
            // ArgIndex and ResIndex place the source and destination before Append copies count
            // elements; the x cursors are advanced afterwards to match.
            var bfrom = from.b;
            bfrom.ArgIndex = from.x;
            var btobuf = to.b;
            btobuf.ResIndex = to.x;
            btobuf.Append(bfrom, ncopy);
            from.x += ncopy;
            to.x += ncopy;
        }

        /// <summary>
        /// Scalar mode reads the value once with GetInt. Array mode sets ArgIndex, advances from.x
        /// by count up front, then calls GetNextInt count times.
        /// </summary>
        static void Copybi(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.b.GetInt(from.x);
                while (--ncopy >= 0)
                {
                    to.i[to.x++] = fromval;
                }
                return;
            }
            var bargb = from.b;
            bargb.ArgIndex = from.x;
            from.x += ncopy;
            while (--ncopy >= 0)
            {
                to.i[to.x++] = bargb.GetNextInt();
            }
        }

        /// <summary>
        /// Same pattern as Copybi, reading doubles with GetDouble and GetNextDouble.
        /// </summary>
        static void Copybd(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.b.GetDouble(from.x);
                while (--ncopy >= 0)
                {
                    to.d[to.x++] = fromval;
                }
                return;
            }
            var bargb = from.b;
            bargb.ArgIndex = from.x;
            from.x += ncopy;
            while (--ncopy >= 0)
            {
                to.d[to.x++] = bargb.GetNextDouble();
            }
        }

        /// <summary>
        /// Same pattern as Copybi, reading Avals with GetAval and GetNextAval.
        /// </summary>
        static void Copyba(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.b.GetAval(from.x);
                while (--ncopy >= 0)
                {
                    to.a[to.x++] = fromval;
                }
                return;
            }
            var bargb = from.b;
            bargb.ArgIndex = from.x;
            from.x += ncopy;
            while (--ncopy >= 0)
            {
                to.a[to.x++] = bargb.GetNextAval();
            }
        }

        static void Copyii(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.i[from.x];
                while (--ncopy >= 0)
                {
                    to.i[to.x++] = fromval;
                }
                return;
            }
            Array.Copy(from.i, from.x, to.i, to.x, ncopy);
            from.x += ncopy;
            to.x += ncopy;
        }

        /// <summary>
        /// Writes go through SetNext starting at ResIndex rather than through to.x, so to.x is
        /// moved past the whole run before the loop.
        /// </summary>
        static void Copyfb(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            var tob = to.b;
            tob.ResIndex = to.x;
            to.x += ncopy;
            if (from.scalext)
            {
                var fromd = from.d[from.x];
                int fromint;
                // A double becomes a bool only if it is near 0 or 1. Any other value, such as 2.0
                // or 0.5, raises DomainError.
                if (!Num.isnearint(fromd, out fromint))
                {
                    throw new DomainError();
                }
                while (--ncopy >= 0)
                {
                    tob.SetNext(Num.CheckBool(fromint));
                }
                return;
            }
            // Each element is checked on its own; a failing element raises DomainError after the
            // earlier elements have already been written.
            while (--ncopy >= 0)
            {
                int fromint;
                if (!Num.isnearint(from.d[from.x++], out fromint))
                {
                    throw new DomainError();
                }
                tob.SetNext(Num.CheckBool(fromint));
            }
        }

        /// <summary>
        /// Num.ftoint is called inside the loop in both modes, once per element written.
        /// </summary>
        static void Copyfi(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.d[from.x];
                while (--ncopy >= 0)
                {
                    to.i[to.x++] = Num.ftoint(fromval);
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.i[to.x++] = Num.ftoint(from.d[from.x++]);
            }
        }

        /// <summary>
        /// Every int converts to a double exactly, so no check is needed; for example 2147483647
        /// becomes 2147483647.0.
        /// </summary>
        static void Copyid(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.i[from.x];
                while (--ncopy >= 0)
                {
                    to.d[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.d[to.x++] = from.i[from.x++];
            }
        }

        static void Copyia(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = new Aval(from.i[from.x]);
                while (--ncopy >= 0)
                {
                    to.a[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.a[to.x++] = new Aval(from.i[from.x++]);
            }
        }

        static void Copydd(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.d[from.x];
                while (--ncopy >= 0)
                {
                    to.d[to.x++] = fromval;
                }
                return;
            }
            Array.Copy(from.d, from.x, to.d, to.x, ncopy);
            from.x += ncopy;
            to.x += ncopy;
        }

        static void Copyda(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = new Aval(from.d[from.x]);
                while (--ncopy >= 0)
                {
                    to.a[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.a[to.x++] = new Aval(from.d[from.x++]);
            }
        }

        /// <summary>
        /// Aval elements are copied one at a time with a loop rather than with Array.Copy.
        /// </summary>
        static void Copyaa(CopyCs from, CopyCs to)
        {
            int ncopy = from.count;
            if (from.scalext)
            {
                var fromval = from.a[from.x];
                while (--ncopy >= 0)
                {
                    to.a[to.x++] = fromval;
                }
                return;
            }
            while (--ncopy >= 0)
            {
                to.a[to.x++] = from.a[from.x++];
            }
        }
    }
}
