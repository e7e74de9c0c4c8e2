namespace BrideTo.Core;

using BrideTo.Data;
using System;

/// <summary>
/// A new variable defined by [IO.] Or,[IO.]Laminate... in the current suspension frame
/// </summary>
internal class SymDefVarCat : SymDefVar
{
    /// <summary>
    /// Append buffer for repeated catenation; it may hold more capacity than Nelm until GetAval
    /// trims it and swaps in a plain SymDefVar.
    /// </summary>
    private Aval? _value;

    internal const int MinBufferSize = 1024 * 64; // 64K
    
    internal SymDefVarCat(Sym owner, Aval? value)
        : base(owner)
    {
        if (value != null)
        {
            _value = value.AddRef();
        }
        else
        {
            _value = null;
        }
    }

    /// <summary>
    /// Appends rarg in place when type and rank allow; otherwise it falls back to a full Join and
    /// stores the result on the owner.
    /// </summary>
    internal void CatInto(Apl apl, Aval rarg, bool first)
    {
        var value = _value!;

        // This code path handles the very frequent homogeneous simple vector cases,
        // where we can simply append the element values of rarg to the 
        // element values of the value already in the append vector.
        if (value.Type == DT.Int && value.Rank == 1 &&
            rarg.Type == DT.Int && rarg.Rank < 2)
        {
            var oldSize = value.Nelm;
            var rargSize = rarg.Nelm;
            var newSize = value.Nelm + rargSize;

            // if this will overrun the end of the array, we want to reallocate the
            // array with a bigger buffer. We can do significantly better than Array.Resize,
            // which always allocates exactly what's needed.
            if (newSize > value.Length)
            {
                // Growth rounds up to a power of two of at least 64K elements, so repeated appends
                // cost amortized linear time.
                var n = NextBufferSize(newSize);
                value.Resize(n);
            }
            // DT.Int values are held in IntValues (ZcValues is the byte array of DT.Zc).
            Array.Copy(rarg.IntValues!, 0, value.IntValues!, oldSize, rargSize);
            // Nelm and the vector's single dimension must stay equal; the capacity beyond them is
            // unused slack.
            value.Nelm = value.Shape[0] = newSize;
        }
        else
        {
            // we can optimize it when we don't have leading elements with val already there
            // value values already exist for the accu. i.e. a Catenate Reduce(⍪/)
            var valueDt = value.Type;
            var rargDt = rarg.Type;
            // The in-place path requires the joined type to equal the buffer's type, so the buffer
            // never has to be converted.
            var joinDt = DTX.JoinType(value, rarg).Type;
            // check join type crossing
            if (joinDt == valueDt)
            {
                var valueRank = value.Rank;
                var rargRank = rarg.Rank;
                var maxrank = Math.Max(valueRank, rargRank);
                // check rank mismatch
                if (valueRank == maxrank)
                {
                    // Catenation along the first axis uses dimension 0; otherwise the last axis of
                    // the higher rank is used.
                    var dimindex = first ? 0 : Math.Max(valueRank, rargRank) - 1;
                    //check for joinability
                    var newSize = Prim.JoinChk(value, rarg, dimindex, false);
                    // A zero size from JoinChk is accepted unless the join is nested.
                    if (newSize > 0 || joinDt != DT.Aval)
                    {
                        // ⍪⌿ can only be called once and doesn't grow along the last axis.
                        // ⍪/ can be called multiple times and grows along the last axis.
                        // we can optimize ⍵[⍪/⍺] if we avoid building 1 element vectors just to throw them away.
                        if (first || maxrank == 1)
                        {
                            if (newSize > value.Length)
                            {
                                var n = NextBufferSize(newSize);
                                value.Resize(n);
                            }

                            var oldSize = value.Nelm;
                            var rargSize = rarg.Nelm;
                            var val = value;
                            val.Nelm = newSize;
                            var shape = val.Shape;
                            if (valueRank == rargRank)
                            {
                                // Equal ranks add rarg's length on that axis; a rank-lower rarg
                                // adds one cell, e.g. a scalar appended to a length-5 vector gives
                                // 6.
                                shape[dimindex] += rarg.Shape[dimindex];
                            }
                            else
                            {
                                shape[dimindex]++;
                            }

                            if (joinDt == DT.Aval && oldSize == 0)
                            {
                                // An empty nested buffer may hold a placeholder in slot 0; it is
                                // cleared so the copy overwrites it without releasing it twice.
                                val.AvalValues![0] = null!; //testing this doesn't get released twice. Doh!!
                            }

                            // A scalar rarg is extended to fill all the new slots.
                            var argcs = new CopyCs(rarg) { count = 1, scalext = rargRank == 0 };

                            var vcs = new CopyCs(val) { x = oldSize };
                            var vcopy = CopyFns.For(rargDt, joinDt);
                            val.Nelm = newSize;
                            argcs.count = newSize - oldSize;
                            vcopy(argcs, vcs);
                            return;
                        }
                    }
                }
            }

            // default to what we were doing before, probably doing strange auto converts
            value = GetAval(apl);
            var result = Prim.Join(apl, value, rarg, null, first);
            Owner!.SetAval(result);
        }
    }

    internal static bool CanCatInto(Aval left, Aval right, bool first)
    {
        // ⍪ - always use this path
        if (first)
            return true;

        // ⍪⌿ 1-1, 0-1, or 1-0 rank only 
        return left.Rank < 2 && right.Rank < 2;
    }

    /// <summary>
    /// Rounds n up to the next power of two, at least MinBufferSize and capped at Array.MaxLength,
    /// e.g. 70000 gives 131072 and 1000 gives 65536.
    /// </summary>
    public static int NextBufferSize(int n)
    {
        // Negative or oversized requests raise LimitError.
        if (n < 0 || n > Array.MaxLength) throw new LimitError();

        if (n <= MinBufferSize) return MinBufferSize;  // return small buffer
        // Decrementing first keeps exact powers of two unchanged: 131072 stays 131072.
        n--;
        n |= n >> 1;   // Divide by 2^k for consecutive doublings of k up to 32,
        n |= n >> 2;   // and then or the results.
        n |= n >> 4;
        n |= n >> 8;
        n |= n >> 16;
        // Past the largest power of two that fits, the result is capped at Array.MaxLength.
        if (n < Array.MaxLength)
        {
            return n + 1;
        }

        return Array.MaxLength;
    }

    internal override SymKind Kind => SymKind.Var;

    internal override bool IsVar => true;

    internal override bool IsDamaged => false;

    internal override void AddRef()
    {
        _value?.AddRef();
    }

    internal override void ReleaseRef()
    {
        _value?.ReleaseRef();
    }

    internal override bool CanErase => !IsConst;

    /// <summary>
    /// Reading ends the append phase: the buffer is trimmed, nested items demoted, and the owner
    /// switched to a SymDefVar holding the value.
    /// </summary>
    internal override Aval? GetAval(Apl apl)
    {
        _value!.Resize(_value.Nelm);
        if (_value.Type == DT.Aval)
        {
            _value.IpDemote();
        }
        ConvertToVar(_value);
        // The value is read from the owner's new def, because this def no longer holds it.
        return Owner!.GetAval(null);
    }

    internal Aval? PeekValue()
    {
        return _value;
    }

    /// <summary>
    /// The new SymDefVar takes its own reference before this def releases the buffer, so the count
    /// never reaches zero in between.
    /// </summary>
    private void ConvertToVar(Aval? value)
    {
        Owner!.Def = new SymDefVar(Owner, value);
        Aval.Replace(ref _value, null);
    }

    internal override void SetAval(Apl apl, Aval av)
    {
        ConvertToVar(av);
    }

    internal override void SetAval(Aval av)
    {
        ConvertToVar(av);
    }

    public override string ToString()
    {
        return $"{base.ToString()}({_value})";
    }
}
