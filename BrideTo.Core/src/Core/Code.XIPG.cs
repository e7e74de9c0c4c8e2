using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using BrideTo.Data;
using AlbeTix.Common;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Inner-product evaluation state pushed on the value stack during generalized inner product.
    /// </summary>
    internal partial class IpgCon : IDisposable, ISerializable
    {
        /// <summary>
        /// Serializes generalized inner-product state for session suspend/resume.
        /// </summary>
        /// <param name="ser">Serialization sink.</param>
        internal void GetObjectData(Ser ser)
        {
            // Keep these keys stable so that a saved session can still restore this inner-product
            // state when it resumes.
            ser.AddValue("flags", flags);
            ser.AddValue("x", x);
            ser.AddValue("y", y);
            ser.AddValue("xi", xi);
            ser.AddValue("yj", yj);
            ser.AddValue("z", z);
            ser.AddValue("nn", nn);
            ser.AddValue("zshape", zshape);
            ser.AddValue("znelm", znelm);
            ser.AddValue("i", i);
            ser.AddValue("j", j);
            ser.AddValue("k", k);
            ser.AddValue("mfnx", mfnx);
            ser.AddValue("mfny", mfny);
        }

        /// <summary>
        /// ipdim fills nn with the loop extents and zshape with the result shape, and returns the
        /// flags.
        /// </summary>
        internal IpgCon(Aval x, Aval y)
        {
            this.x = x; this.y = y;
            flags = ipdim(x,y,out nn,out zshape);
        }
    }

    /// <summary>
    /// Initializes generalized inner-product: computes dims, allocates result, pushes <see cref="IpgCon"/> state.
    /// </summary>
    [DevStatus(X.XIPGI, "CodeBy: Jordan", "Done")]
    internal class XIPGI : Code
    {
        internal XIPGI() { }

        /// <summary>
        /// Sets up generalized inner product with dyadic functions on both sides.
        /// </summary>
        /// <param name="apl">Running interpreter.</param>
        internal override void Exec(Apl apl)
        {
            // The stack holds x on top and y just below it, and both stay in place while the loop
            // runs.
            int sp = apl.StackIndex;
            Aval x = apl.Peek(sp);
            Aval y = apl.Peek(sp - 1);
            IpgCon cp = new(x,y);
            // The state is pushed before the zero-extent check, so it is already on the stack when
            // NONCE ERROR is raised.
            apl.PushOther(cp);
            // A zero extent in nn[0] or nn[2] is not supported here and raises NONCE ERROR.
            if( cp.nn[0]==0 || cp.nn[2]==0 )
                NonceError.Throw();

            ////
            //// Create result Aval for generalized inner product
            ////
            cp.z = new Aval(DT.String,cp.zshape).AddRef();
            // znelm is the loop bound for k: one function call per result cell.
            cp.znelm = cp.z.Nelm;

            ////
            //// Move x to contiguous right arg for non-zero outer product
            ////
            cp.xi = new Aval(cp.x.Type,cp.nn[3]).AddRef();
            // xi holds nn[3] items of x, and mfnx refills it for each row.
            cp.mfnx = new MoveCs(cp.x,cp.xi);
            ////
            //// Move y to contiguous right arg for non-zero outer product
            ////
            cp.yj = new Aval(cp.y.Type,cp.nn[4]).AddRef();
            // yj holds nn[4] items of y, and mfny refills it for each cell.
            cp.mfny = new MoveCs(cp.y,cp.yj);
        }

        public override string ToString()
        {
            return "XIPGI : Generalized inner-product init";
        }

        internal override X X => X.XIPGI;
    }

    /// <summary>
    /// Loop header for generalized inner-product cells: pushes the yj and xi slices.
    /// </summary>
    [DevStatus(X.XIPGL, "CodeBy: Jordan", "Done")]
    internal class XIPGL : JumpBase
    {
        internal XIPGL() { }

        /// <summary>
        /// Prepares the arguments for the next result cell, or stores the result when all cells are done.
        /// </summary>
        /// <param name="apl">Running interpreter.</param>
        internal override void Exec(Apl apl)
        {
            IpgCon? cp = apl.Peek()?.Values as IpgCon;
            if( cp==null )
                throw new SystemError("XIPGL expected cp != null");
            // k reaches znelm only after every cell has been stored by XIPGE.
            if( !(cp.k < cp.znelm) ) { // Done the inner product?
                Debug.Assert(apl.Peek(apl.StackIndex-2)==cp.y,
                    "XIPGL expected apl.Peek(StackIndex - 2) == cp.y");
                // Don't need the extra argument anymore
                cp.z.IpDemote();
                // The stack is now y, x, state. The result takes y's slot, and the two pops drop
                // the state and x.
                apl.Replace(apl.StackIndex-2,cp.z);
                apl.PopFree();
                apl.PopFree();

                Debug.Assert(JumpTarget is XLeader);
                apl.CurrCode = JumpTarget;
            } else {
                ////
                //// Need one slice of left and one slice of right.
                //// The code for right is easiest:
                ////
                CopySlice(cp.mfny, cp.nn[4], cp.j, cp.nn[2]);
                // yj is pushed before xi, so xi ends up on top, where the function expects it.
                apl.Push(cp.yj);

                ////
                //// The left slice changes only at the start of a row.
                ////
                if( cp.j==0 )
                    CopySlice(cp.mfnx,cp.nn[3],
                              cp.nn[3] * cp.i, 1);
                apl.Push(cp.xi);
            }
        }

        public override string ToString()
        {
            return "XIPGL(" + JumpOffset + ") : Generalized Inner-Product Loop";
        }

        internal override X X => X.XIPGL;
    }

    /// <summary>
    /// Loop tail: stores the cell result and advances the loop indices.
    /// </summary>
    [DevStatus(X.XIPGE, "CodeBy: Jordan", "Done")]
    internal class XIPGE : JumpBase
    {
        internal XIPGE() { }

        /// <summary>
        /// Stores one result cell of generalized inner product and jumps back to the loop header.
        /// </summary>
        /// <param name="apl">Running interpreter.</param>
        internal override void Exec(Apl apl)
        {
            // The cell result is released in finally, even when UnPick or the missing-state check
            // throws.
            Aval? z = apl.PopKeep();
            try {
                IpgCon? cp = apl.Peek()?.Values as IpgCon;
                if( cp==null )
                    throw new SystemError("XIPGE expected cp != null");

                // k walks the result in row-major order. j wraps at nn[2], and each wrap moves i
                // to the next x row.
                cp.z.UnPick(cp.k++,z);
                if( !(++cp.j < cp.nn[2]) ) { // End of j
                    cp.j = 0; // New row for y
                    cp.i++;   // Another column for x
                }
                Debug.Assert(JumpTarget is XLeader);
                apl.CurrCode = JumpTarget;
            } finally {
                z?.ReleaseRef();
            }
        }

        public override string ToString()
        {
            return "XIPGE(" + JumpOffset + ") : Generalized Inner-Product End";
        }

        internal override X X => X.XIPGE;
    }
}
