/*
 * Decides whether two runs of array elements match, choosing a kernel by the left and right
 * element types from a table filled once. For looks up the kernel, throwing DomainError for an
 * empty slot and SystemError if the always-false Matchxx is chosen while count is non-zero. Each
 * kernel takes its element count from the left CopyCs, reads both operands from their x cursors
 * and advances them, returning false at the first mismatch. Int and double pairs compare within a
 * tolerance scaled by ct. Mixed pairs in one order reuse the other order by swapping arguments,
 * and Matchaa recurses into nested Avals.
 */
namespace BrideTo.Core;
#nullable enable

using System.Runtime.CompilerServices;
using BrideTo.Data;
using static BrideTo.Data.Chars;
using static BrideTo.Data.DT;
using static System.Runtime.CompilerServices.MethodImplOptions;

public partial class Prim
{
    internal class MatchFns
    {
        /// <summary>
        /// A kernel compares left.count elements starting at each operand's x cursor, moving the
        /// cursors as it reads; ct is the comparison tolerance, used only by kernels involving
        /// doubles.
        /// </summary>
        internal delegate bool MatchFn(CopyCs left, CopyCs right, double ct);

        /// <summary>
        /// _Building is the table Def writes into while Fns fills it; _Fns is set only after every
        /// row is written.
        /// </summary>
        static MatchFn[,] _Fns = null!, _Building;
        static readonly object FnsLock = new();

        /// <summary>
        /// Matchaa passes count 0, so for nested values an unsupported type pair returns Matchxx
        /// and compares as false instead of raising SystemError.
        /// </summary>
        internal static MatchFn For(DT from, DT to, int count)
        {
            var fn = Fns[(int)from, (int)to];
            if (fn == null) throw new DomainError("");
            if (fn == (MatchFn)Matchxx && count != 0) throw new SystemError("MatchFn.For selected Matchxx with non-zero count");
            return fn;
        }

        static MatchFn[,] Fns
        {
            get
            {
                // The table is filled once on first use; rows are the left type and columns the
                // right type, in the order z c u s b i d a.
                // The table is published only once it is filled: a thread that finds it set never
                // sees a half-built table.
                if (_Fns == null)
                lock (FnsLock)
                if (_Fns == null)
                {
                    // Only the eight rows below are filled, although the table has nDT rows and
                    // columns.
                    var fns = _Building = new MatchFn[nDT, nDT];
                    // Zc on the left has kernels for Zc, Char and Ucs on the right, but Char or
                    // Ucs on the left with Zc on the right selects Matchxx, so these mixed pairs
                    // match in one order only.
                    Def(Zc, Matchzz, Matchzc, Matchzu, Matchxx, Matchxx, Matchxx, Matchxx, Matchxx);
                    Def(Char, Matchxx, Matchcc, Matchcu, Matchxx, Matchxx, Matchxx, Matchxx, Matchxx);
                    Def(Ucs, Matchxx, Matchxx, Matchuu, Matchxx, Matchxx, Matchxx, Matchxx, Matchxx);
                    Def(Str, Matchxx, Matchxx, Matchxx, Matchss, Matchxx, Matchxx, Matchxx, Matchxx);
                    // Bool, Int and Dbl form a block in which every pairing has a kernel; Matchib,
                    // Matchdb and Matchdi reuse the reverse kernel.
                    Def(Bool, Matchxx, Matchxx, Matchxx, Matchxx, Matchbb, Matchbi, Matchbd, Matchxx);
                    Def(Int, Matchxx, Matchxx, Matchxx, Matchxx, Matchib, Matchii, Matchid, Matchxx);
                    Def(Dbl, Matchxx, Matchxx, Matchxx, Matchxx, Matchdb, Matchdi, Matchdd, Matchxx);
                    // Aval matches only Aval; crossing it with any simple type selects Matchxx.
                    Def(DT.Aval, Matchxx, Matchxx, Matchxx, Matchxx, Matchxx, Matchxx, Matchxx, Matchaa);
                    _Fns = fns;
                }
                return _Fns;
            }
        }

        /// <summary>
        /// Writes row dt with one kernel per right type, in the z c u s b i d a column order used
        /// by the table.
        /// </summary>
        static void Def(DT dt, MatchFn z, MatchFn c, MatchFn u, MatchFn s, MatchFn b, MatchFn i, MatchFn d, MatchFn a)
        {
            _Building[(int)dt, (int)Zc] = z;
            _Building[(int)dt, (int)Char] = c;
            _Building[(int)dt, (int)Ucs] = u;
            _Building[(int)dt, (int)Str] = s;
            _Building[(int)dt, (int)Bool] = b;
            _Building[(int)dt, (int)Int] = i;
            _Building[(int)dt, (int)Dbl] = d;
            _Building[(int)dt, (int)DT.Aval] = a;
        }
        [MethodImpl(AggressiveInlining)]
        static bool Matchzz(CopyCs left, CopyCs right, double ct)
        {
            // A count of 0 returns true without reading; each step compares and then moves both
            // cursors, so after a false return both sit just past the mismatching element.
            int count = left.count;
            while (--count >= 0)
                if (right.z[right.x++] != left.z[left.x++]) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchzc(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
                if (right.c[right.x++] != ToChar(left.z[left.x++])) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchzu(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
                if (right.u[right.x++] != ToUcs(left.z[left.x++])) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchcc(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
                if (right.c[right.x++] != left.c[left.x++]) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchcu(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
                if (right.u[right.x++] != ToUcs(left.c[left.x++])) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchuu(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
                if (right.u[right.x++] != left.u[left.x++]) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchss(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
                if (right.s[right.x++] != left.s[left.x++]) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchbb(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            // Bool operands are read through a reader on b positioned at x; x is advanced by count
            // before the loop because these reads do not move it.
            var lb = left.b;
            lb.ArgIndex = left.x;
            left.x += count;
            var rb = right.b;
            rb.ArgIndex = right.x;
            right.x += count;
            // Each boolean is compared in its integer form.
            while (--count >= 0)
                if (lb.GetNextInt() != rb.GetNextInt()) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchbi(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            var lb = left.b;
            lb.ArgIndex = left.x;
            left.x += count;
            while (--count >= 0)
                if (right.i[right.x++] != lb.GetNextInt()) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchbd(CopyCs left, CopyCs right, double ct)
        {
            // A zero left element must meet an exact 0.0; any other left element passes when r
            // lies in [1 − ct, 1 + ct], so with ct 1e-10 the value 0.99999999995 matches, and with
            // ct 0 only 1.0 does.
            var old = 1 - ct;
            var new_ = 1 + ct;
            int count = left.count;
            var lb = left.b;
            lb.ArgIndex = left.x;
            left.x += count;
            while (--count >= 0)
            {
                var l = lb.GetNextDouble();
                var r = right.d[right.x++];
                if (l == 0.0)
                { if (r != 0.0) return false; }
                else if (r < old || r > new_) return false;
            }
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchib(CopyCs left, CopyCs right, double ct)
        {
            // Swaps the operands so the Int side is read as right; Matchbi then takes its count
            // from the original right operand.
            return Matchbi(right, left, ct);
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchii(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
                if (right.i[right.x++] != left.i[left.x++]) return false;
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchid(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
            {
                var i = (double)left.i[left.x++];
                var d = right.d[right.x++];
                // With ct 0 the values must be exactly equal.
                if (ct == 0.0) { if (i != d) return false; }
                else
                {
                    // The allowed gap is |i × ct|, scaled by the left value: i 100 and ct 0.001
                    // give w 0.1, so d 100.05 matches and 100.2 does not; i 0 allows only an exact
                    // 0.
                    var w = i * ct;
                    if (w < 0.0) w = -w;
                    if (i + w < d) return false;
                    if (i - w > d) return false;
                }
            }
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchdb(CopyCs left, CopyCs right, double ct)
        {
            // Swaps the operands so the Bool side reaches Matchbd as left.
            return Matchbd(right, left, ct);
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchdi(CopyCs left, CopyCs right, double ct)
        {
            // Swaps the operands so the tolerance is scaled by the integer value rather than by
            // the double.
            return Matchid(right, left, ct);
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchdd(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
            {
                var i = left.d[left.x++];
                var d = right.d[right.x++];
                if (ct == 0.0) { if (i != d) return false; }
                else
                {
                    // As in Matchid, w is |left × ct|, so the window is sized by the left operand
                    // alone.
                    var w = i * ct;
                    if (w < 0.0) w = -w;
                    if (i + w < d) return false;
                    if (i - w > d) return false;
                }
            }
            return true;
        }

        [MethodImpl(AggressiveInlining)]
        static bool Matchaa(CopyCs left, CopyCs right, double ct)
        {
            int count = left.count;
            while (--count >= 0)
            {
                // Elements are read at the current cursors without advancing; a null element on
                // either side is a mismatch.
                var rightAval = right.a[right.x];
                if (rightAval == null) return false;
                var leftAval = left.a[left.x];
                if (leftAval == null) return false;
                // RsComp must accept the pair before their contents are compared.
                if (!RsComp(leftAval, rightAval)) return false;
                DT leftType = leftAval.Type, rightType = rightAval.Type;
                bool reply = false;
                // Ucs paired with Ucs compares through the Ucs kernel; Ucs against Zc, Char or Str
                // is not supported, and any other Ucs pairing leaves reply false.
                if (leftType == Ucs || rightType == Ucs)
                {
                    if (leftType == rightType)
                    {
                        // Each nested value gets its own CopyCs; the loop length comes from the
                        // left one's Nelm.
                        CopyCs cc = new(rightAval) { count = rightAval.Nelm },
                               ccl = new(leftAval) { count = leftAval.Nelm };
                        reply = Matchuu(ccl, cc, ct);
                    }
                    else if (leftType == Zc || leftType == Char || leftType == Str
                          || rightType == Zc || rightType == Char || rightType == Str) throw new NonceError("");
                }
                else if (  (leftType == Zc || leftType == Char || leftType == Str || leftType == Bool || leftType == Int || leftType == Dbl) ||
                           (rightType == Zc || rightType == Char || rightType == Str || rightType == Bool || rightType == Int || rightType == Dbl) )
                {
                    // Count 0 lets an unsupported type pair yield Matchxx and a false result
                    // rather than an error.
                    MatchFn MF = For(leftType, rightType, 0);
                    CopyCs cc = new(rightAval) { count = rightAval.Nelm };
                    CopyCs ccl = new(leftAval) { count = leftAval.Nelm };
                    reply = MF(ccl, cc, ct);
                }
                else if (  leftType == DT.Aval && (leftAval.HasHet || (leftAval.IsSimple && !leftAval.IsSimpleScalar))
                        || rightType == DT.Aval && (rightAval.HasHet || (rightAval.IsSimple && !rightAval.IsSimpleScalar)) )
                {
                    // Heterogeneous or simple non-scalar nested arrays are compared by recursing
                    // into Matchaa; any other combination throws NonceError.
                    CopyCs cc = new(rightAval) { count = rightAval.Nelm },
                           ccl = new(leftAval) { count = leftAval.Nelm };
                    reply = Matchaa(ccl, cc, ct);
                }
                else throw new NonceError("");

                if (!reply) return false;
                // The cursors advance only once the element pair has matched.
                left.x++;right.x++;
            }
            return true;
        }

        /// <summary>
        /// Matchxx ignores both operands and leaves the cursors unmoved; it fills every unsupported
        /// slot.
        /// </summary>
        [MethodImpl(AggressiveInlining)]
        static bool Matchxx(CopyCs left, CopyCs right, double ct) => false;

    }
}
