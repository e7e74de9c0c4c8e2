/*
 * Defines the base node for executable code in the interpreter and a set of nested opcode nodes.
 * Nodes are chained through NextCode, report their opcode through X, and act on the Apl state in
 * Exec, usually by popping or peeking operands and replacing the top of apl's stack. ExecProfile
 * wraps Exec with timing and uses the shared apl.ProfileTime counter so that time spent in nested
 * profiled code is charged to that code and not to its caller. Static helpers map primitive enums
 * to glyphs, work out result shapes for inner product and reduction, copy strided slices, and load
 * a user command by tying a file, reading a component, pushing an SI frame and defining a
 * function. A per-opcode boolean table is built once when the type initialises.
 */
namespace BrideTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using BrideTo.Data;
    using BrideTo.Files;

    internal partial class Code
    {
        /// <summary>
        /// Link to the following node in the chain. UnLeader relies on it being set for every
        /// leader node.
        /// </summary>
        internal Code? NextCode;
        internal int StmtIndex;

        /// <summary>
        /// Default for nodes without behaviour; the NonceError names the concrete subclass so the
        /// failing opcode can be found from the message.
        /// </summary>
        internal virtual void Exec(Apl apl) =>
            throw new NonceError($"Exec() method not implemented by {GetType().FullName} class");

        /// <summary>
        /// Records exclusive time for this node. Nested profiled Exec calls add their own exclusive
        /// ticks to apl.ProfileTime, and that growth is taken off this node's raw elapsed time.
        /// Example: ProfileTime is 100 on entry, nested code adds 40, and raw elapsed is 70. This
        /// node records 30 and leaves ProfileTime at 170, so its own caller sees all 70 ticks as
        /// nested.
        /// </summary>
        internal void ExecProfile(Apl apl)
        {
            // Looked up before the clock starts and before Exec runs. Overrides such as
            // XAPD.FindProfile peek at operands on apl's stack, and Exec would have consumed them.
            ProfileItem codeProfile = FindProfile(apl);
            long outerCodeTime = apl.ProfileTime;
            long startTicks = Stopwatch.GetTimestamp();
            try
            {
                Exec(apl);
                long endTicks = Stopwatch.GetTimestamp();
                long rawElapsed = endTicks - startTicks;
                // True only when nested profiled code ran during Exec. Without the subtraction,
                // its time would be counted twice, once here and once in the nested item.
                if (apl.ProfileTime > outerCodeTime)
                {
                    rawElapsed -= apl.ProfileTime - outerCodeTime;
                }
                // Publishes this node's exclusive ticks, so any enclosing ExecProfile removes them
                // from its own total.
                apl.ProfileTime += rawElapsed;
                codeProfile.Record(rawElapsed, apl);
            }
            catch
            {
                long errorTicks = Stopwatch.GetTimestamp();
                long rawElapsed = errorTicks - startTicks;
                // The failure path keeps the same ProfileTime accounting, so enclosing nodes stay
                // consistent even when an exception unwinds through them.
                if (apl.ProfileTime > outerCodeTime)
                {
                    rawElapsed -= apl.ProfileTime - outerCodeTime;
                }
                apl.ProfileTime += rawElapsed;
                // Error receives the full elapsed ticks, including nested time, while ProfileTime
                // was advanced only by the exclusive share.
                codeProfile.Error(errorTicks - startTicks, apl);
                // A bare rethrow keeps the original exception object and its stack trace for the
                // caller.
                throw;
            }
        }

        /// <summary>
        /// Caches one ProfileItem per opcode in apl.ProfileCodes, indexed by the numeric X value,
        /// and creates it on first use.
        /// </summary>
        internal virtual ProfileItem FindProfile(Apl apl)
        {
            // Reads the X property, which throws on any subclass that does not override it, so
            // profiling such a node fails here.
            int xIndex = (int)X;
            ProfileItem? result = apl.ProfileCodes[xIndex];
            if (result == null)
            {
                string codeDesc = ToString();
                // The description is whatever follows the first ':' in ToString, trimmed. For
                // example, "XFOO : adds" gives "adds". The base ToString returns the bare opcode
                // name, which has no colon and so gives an empty description.
                int index = codeDesc.IndexOf(':');
                if (index >= 0)
                {
                    codeDesc = codeDesc[(index + 1)..].Trim();
                }
                else
                {
                    codeDesc = string.Empty;
                }
                result = apl.ProfileCodes[xIndex] = new ProfileItem
                {
                    Name = X.ToString(),
                    Description = codeDesc,
                    Type = ProfileType.Code
                };
            }
            return result;
        }

        internal virtual void Emit(CodeBuilder.CodeBuilder b) =>
                throw new NonceError($"Emit() method not implemented by {GetType().FullName} class");

        /// <summary>
        /// Heap accounting uses a fixed size per opcode taken from HeapSize.CodeSizes.
        /// </summary>
        internal virtual long SizeOf(HeapSize? hs)
        {
            // Returns zero when there is no HeapSize collector, or when the collector already
            // holds this node, so a node reached twice is counted once.
            if (hs == null || hs.Contains(this)) return 0L;
            return HeapSize.CodeSizes[(int)X];
        }

        protected Code()
        {
        }

        /// <summary>
        /// We can leave out Code.X* from output if they are at the end of the list
        /// </summary>
        static internal void DevComp_X_Filter(DevItemAttribute item, int value)
        {
            // Builds a display name such as "X.**XINIT** (n)", with n the numeric value. Only
            // XSSQD2 and the _count sentinel are marked to skip.
            X x = (X)value;
            item.DisplayName = $"X.**{x}** ({value})";
            switch (x)
            {
                case X.XSSQD2:
                case X._count:
                    item.Skip = DevSkip.This;
                    break;
                default:
                    // leave output unchanged
                    break;
            }
        }

        /// <summary>
        /// Returns X in a Debugger Display friendly format
        /// </summary>
        /// <returns></returns>
        public override string ToString() => X.ToString();

        /// <summary>
        /// Subclasses that do not override Format display exactly as ToString.
        /// </summary>
        public virtual string Format() => ToString();

        /// <summary>
        /// Check for nonce after every Class update
        /// </summary>
        internal virtual X X => throw new NonceError($"X property not implemented by {GetType().FullName} class");

        /// <summary>
        /// Optional method; when followed by XEND, fix up the jump target
        /// </summary>
        /// <param name="target"></param>
        internal virtual void FixupFalse(Code target)
        {
        }

        /// <summary>
        /// Return the constant that will be produced if it is known
        /// </summary>
        /// <returns></returns>
        internal virtual Code? GetFalse() => null;

        /// <summary>
        /// Code to execute to "jump" to; this is a reference to the next Code
        /// </summary>
        internal virtual Code? JumpTarget
        {
            // By default a node has no jump target. Reading it is harmless; only setting it fails.
            get => null;
            // ReSharper disable once ValueParameterNotUsed
            set
            {
                // The assert stops debug builds at once. The SystemError still fires in release
                // builds, where Debug.Assert is compiled out, so a wrongly targeted node cannot be
                // ignored silently.
                System.Diagnostics.Debug.Assert(false, $"Code.{X} does not support JumpTarget");
                throw new SystemError($"Code.{X} does not support JumpTarget");
            }
        }

        /// <summary>
        /// This version of SetJumpTarget is used by JumpExec and SkipExec
        /// </summary>
        /// <param name="target"></param>
        /// <param name="offset"></param>
        internal virtual void SetJumpTarget(Code target, int offset)
        {
            // Same guard as the JumpTarget setter. Only subclasses that override this two-argument
            // form accept a target and offset.
            System.Diagnostics.Debug.Assert(false, $"Code.{X} does not support SetJumpTarget");
            throw new SystemError($"Code.{X} does not support SetJumpTarget");
        }

        /// <summary>
        /// SetJumpTarget is used with XC (computed goto) it is also an X prefix to a following X that has its own JumpTarget
        /// (e.g. XBL XBLIF)
        /// </summary>
        /// <param name="target">jump target to set</param>
        /// <param name="offset">offset from target to jump to</param>
        /// <param name="index">for XC only the which of the controls is this jump in</param>
        internal virtual void SetJumpTarget(Code target, int offset, int index)
        {
            // Same guard for the three-argument form. Overriding the two-argument form does not
            // make this one work.
            System.Diagnostics.Debug.Assert(false, $"Code.{X} does not support SetJumpTarget");
            throw new SystemError($"Code.{X} does not support SetJumpTarget");
        }

        //
        // IsX 
        //
        // For SI display purposes, prefix and persist codes are never the current statement (SFSAVED flag is set on si
        // entries when these codes would otherwise be picked as the si.CurrStmt
        //
        // Prefix codes: Prefix codes execute and store a value in apl.Stack, which is then picked up by following code
        // (XLAM goes into an Exec function) and removed from apl.Stack
        //
        // Persist codes: Code that do not prevent the code that follows them from executing and also do not remove the
        // value (the thing returned to the user) from apl.Stack. These codes don't get displayed by the 'mon' UI
        // or console... the idea being to display the code after the persist instead. These codes don't remove values
        // from apl.Stack but they don't add values, either, and therefore cannot introduce an evaluation error
        //
        // Both prefix and persist codes:
        // . have no jump target (but also don't have an explicit XEND)
        // . compiled away (never in codeblock)
        // . never produce evaluation errors by themselves (XBLIF and XCOPT can but they have the XLeader prefix)
        //
        // XWEND is a persist code. NON XWHEND will never be CurrStmt, no need to check
        //
        // Comments about IsLeader, IsIndex, CanMergeConst and FetchVarValue
        //  relate to an optimizer that has not been implemented, yet
        internal virtual bool IsPrefix => false;
        /// <summary>
        /// Persist nodes leave apl's stack unchanged. IsPrefixOrPersist combines this flag with
        /// IsPrefix for callers that treat both kinds alike.
        /// </summary>
        internal virtual bool IsPersist => false;
        internal bool IsPrefixOrPersist => IsPrefix || IsPersist;
        /// <summary>
        /// Only one class overrides this property: CheckCode
        /// </summary>
        internal virtual bool IsCheck => false;

        /// <summary>
        /// CheckCode and UcmdCode both return TRUE
        /// </summary>
        internal virtual bool IsLeader => false;
        /// <summary>
        /// A non-leader is wrapped in a new XLeader on every access, so two reads give two distinct
        /// wrapper objects.
        /// </summary>
        internal Code Leader => this.IsLeader ? this : new XLeader(this);
        /// <summary>
        /// For a leader node, the code it leads is taken to be NextCode. The null-forgiving
        /// operator means a leader without a successor returns null in spite of the declared type.
        /// </summary>
        internal Code UnLeader => IsLeader ? NextCode! : this;

        /// <summary>
        /// Return number of ancestors this value merges into a constant (1=constant,2=constant(אsubconstant),...)
        /// Error: report error bc result is still not constant
        /// </summary>
        /// <param name="wae"></param>
        /// <returns></returns>
        internal virtual int CanMergeConst(Parser.Wae wae) => 0;

        /// <summary>
        /// Return a constant (if known)
        /// </summary>
        /// <returns></returns>
        internal virtual Aval? GetConst() => null;

        /// <summary>
        /// Default adds no valence checks. Nodes that carry checks override it to contribute them
        /// to the given XCHECK.
        /// </summary>
        internal virtual void GatherValenceChecks(XCHECK? xcheck)
        {
        }

        /// <summary>
        /// Used to identify assignment fuse/collapse opportunities (very common)
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal virtual int FetchVarIndex(Q type) => -1;

        /// <summary>
        /// Only nodes that perform indexing are expected to override this; any other node throws a
        /// SystemError naming its opcode.
        /// </summary>
        internal virtual int GetIndexRank() =>
            throw new SystemError($"GetIndexRank not implemented for X.{X}");

        /// <summary>
        /// Maps a monadic scalar function to its APL glyph for display. RESIDUE maps to '∣' rather
        /// than the ASCII bar, and POWER to '*'. Any value not listed throws a SystemError.
        /// </summary>
        internal static char ToChar(Prim.MSF msf)
        {
            switch (msf)
            {
                case Prim.MSF.PLUS: return '+';
                case Prim.MSF.MINUS: return '-';
                case Prim.MSF.TIMES: return '×';
                case Prim.MSF.DIVIDE: return '÷';
                case Prim.MSF.POWER: return '*';
                case Prim.MSF.CIRCLE: return '○';
                case Prim.MSF.LOG: return '⍟';
                case Prim.MSF.RESIDUE: return '∣';
                case Prim.MSF.FLOOR: return '⌊';
                case Prim.MSF.CEILING: return '⌈';
                case Prim.MSF.SHRIEK: return '!';
                case Prim.MSF.QUERY: return '?';
                case Prim.MSF.TILDE: return '~';
            }
            throw new SystemError("Unknown MSF code");
        }

        /// <summary>
        /// Dyadic counterpart that also covers comparisons and logical functions. AND is written
        /// with the ASCII caret '^'. Any value not listed throws a SystemError.
        /// </summary>
        internal static char ToChar(Prim.DSF dsf)
        {
            switch (dsf)
            {
                case Prim.DSF.PLUS: return '+';
                case Prim.DSF.MINUS: return '-';
                case Prim.DSF.TIMES: return '×';
                case Prim.DSF.DIVIDE: return '÷';
                case Prim.DSF.POWER: return '*';
                case Prim.DSF.CIRCLE: return '○';
                case Prim.DSF.LOG: return '⍟';
                case Prim.DSF.RESIDUE: return '∣';
                case Prim.DSF.FLOOR: return '⌊';
                case Prim.DSF.CEILING: return '⌈';
                case Prim.DSF.SHRIEK: return '!';
                case Prim.DSF.EQUAL: return '=';
                case Prim.DSF.NEQUAL: return '≠';
                case Prim.DSF.LTHAN: return '<';
                case Prim.DSF.LEQ: return '≤';
                case Prim.DSF.GTHAN: return '>';
                case Prim.DSF.GEQ: return '≥';
                case Prim.DSF.AND: return '^';
                case Prim.DSF.OR: return '∨';
                case Prim.DSF.NAND: return '⍲';
                case Prim.DSF.NOR: return '⍱';
            }
            throw new SystemError("Unknown DSF code");
        }

        /// <summary>
        /// Builds an Int result whose shape comes from the trailing dimension of each matrix
        /// argument. x is taken from the top of the stack with its reference kept, y stays beneath
        /// it, and the result replaces y. Example: x with shape 3 4 and y with shape 5 6 gives
        /// topRows 4 and topCols 6, so z has shape 6 4 and 24 elements. A vector x with a scalar y
        /// gives a scalar.
        /// </summary>
        private void mdivfill(Apl apl)
        {   // For Monadic Divide functions
            Aval z;
            Aval x = apl.PopKeep();
            try
            {
                Aval y = apl.Peek();
                int xRank = x.Rank;
                int yRank = y.Rank;
                // Anything above rank 2 is rejected before any allocation.
                if (xRank > 2 || yRank > 2)      // report any non-scalar/vector/matrix argument
                {
                    throw new RankError("");
                }
                int topRows = 1;
                int topCols = 1;
                int zRank = 0;
                if (xRank > 1)
                {
                    zRank += 1;
                    topRows = x.Shape[1];
                }
                if (yRank > 1)
                {
                    zRank += 1;
                    topCols = y.Shape[1];
                }
                int zn;
                try
                {
                    // A checked multiplication turns an element count too large for an int into a
                    // LimitError instead of a wrapped value.
                    zn = checked(topRows * topCols);
                }
                catch (OverflowException)
                {
                    throw new LimitError("");
                }
                int[] zShape = new int[zRank];
                int zOp = 0;                        // to fill zShape
                // The y dimension is placed before the x dimension, so the result shape is (y
                // columns, x rows) and not the order in which they were read.
                if (yRank > 1)
                {   // when y is a matrix
                    zShape[zOp++] = topCols;
                }
                if (xRank > 1)
                {   // when x is a matrix
                    zShape[zOp++] = topRows;
                }
                z = new Aval(DT.Int, zShape);       // NDIV, NMOD and NLOG will always be INT
                System.Diagnostics.Debug.Assert(zn == z.Nelm, "mdivfill expected zn == z.Nelm");
                apl.Replace(z);
            }
            finally
            {
                // Runs whether or not the rank or limit checks throw, so the reference kept by
                // PopKeep is always released.
                x?.ReleaseRef();
            }
        }

        /// <summary>
        /// Computes inner-product geometry. shape is x's leading dimensions followed by y's
        /// trailing dimensions. nn[0] is the product of x's leading dimensions, nn[2] the product
        /// of y's trailing dimensions, nn[3] and nn[4] are x's last and y's first dimension, and
        /// nn[1] is the shared length after any extension. Example: x with shape 2 3 4 and y with
        /// shape 4 5 gives shape 2 3 5, nn = 6 4 5 4 4, and the result ok.
        /// </summary>
        static private IpFlags ipdim(Aval x, Aval y, out int[] nn, out int[] shape)
        {
            IpFlags result;
            int xRank = x.Rank, yRank = y.Rank;
            // use Rank to estimate zRank
            int zRank = xRank + yRank;
            // Each non-scalar argument loses its joining dimension, so the result rank is
            // xRank+yRank-2, or one less per scalar argument.
            if (xRank > 0) zRank--;
            if (yRank > 0) zRank--;
            nn = new int[5];    // we will always return this
            shape = new int[zRank];

            // first we determine the leading dimensions of x and its last dimension
            int resetCounter = xRank;
            int[] xShape = x.Shape;
            int coordZ = 1;             // product of the leading dimensions of x
            int coordX = 0;             // xShape Cursor
            int coordS = 0;             // shape Cursor (x part first, then y part)
            // True only when x has rank 2 or more. After this block resetCounter is 0 for any
            // non-scalar x and -1 for a scalar, which the next test relies on.
            if (--resetCounter > 0)
            {
                coordZ = xShape[coordX++];
                shape[coordS++] = coordZ;
                while (--resetCounter > 0)
                {
                    int k = xShape[coordX++];
                    shape[coordS++] = k;
                    // Products go through Num.TimesLimit rather than plain multiplication, so
                    // oversized shapes are handled by that routine.
                    coordZ = Num.TimesLimit(coordZ, k);
                }
            }
            int xTopRows = 1;           // last dimension of x (1 for a scalar)
            // A scalar x reaches here with resetCounter at -1 and keeps xTopRows at 1, as though
            // it were a length-1 axis.
            if (resetCounter >= 0)
            {
                xTopRows = xShape[coordX];
            }
            nn[0] = coordZ;

            // next we determine the first dimension of y and its trailing dimensions
            resetCounter = yRank;
            int[] yShape = y.Shape;
            coordZ = 1;                 // product of the trailing dimensions of y
            int coordY = 0;             // yShape Cursor
            int yTopRows = 1;           // first dimension of y (1 for a scalar)
            // The outer test is true for any non-scalar y. The inner test is true only from rank
            // 2, when y has trailing dimensions to copy into shape.
            if (!(--resetCounter < 0))
            {
                yTopRows = yShape[coordY++];
                if (!(--resetCounter < 0))
                {
                    coordZ = yShape[coordY++];
                    shape[coordS++] = coordZ;
                    while (--resetCounter >= 0)
                    {
                        int k = yShape[coordY++];
                        shape[coordS++] = k;
                        coordZ = Num.TimesLimit(coordZ, k);
                    }
                }
            }
            nn[2] = coordZ;
            // Checks that the rank estimate matches the number of dimensions actually written into
            // shape.
            System.Diagnostics.Debug.Assert(zRank == coordS, "ipdim expected rz == xz");
            nn[3] = xTopRows;
            nn[4] = yTopRows;

            coordZ = xTopRows;
            if (xTopRows == yTopRows)
            {
                result = IpFlags.ok;
            }
            else if (xTopRows == 1 && xRank <= 1)
            {
                result = IpFlags.extendLeft;
                coordZ = yTopRows;
            }
            else if (yTopRows == 1 && yRank <= 1)
            {
                result = IpFlags.extendRight;
            }
            else
            {
                result = IpFlags.lengthError;
            }
            nn[1] = coordZ;
            return result;
        }

        /// <summary>
        /// Returns the input itself when it is a scalar. Otherwise it allocates an n-element vector
        /// of the same type into m.Out and fills it through CopySlice.
        /// </summary>
        internal static Aval PickSlice(MoveCs m, int n, int i, int di)
        {
            if (m.In.Rank != 0)
            {
                m.Out = new Aval(m.In.Type, n);
                CopySlice(m, n, i, di);
                return m.Out;
            }
            return m.In;
        }

        /// <summary>
        /// Moves n elements starting at input index i with stride di into output positions 0 to
        /// n-1. Example: i=2, di=3 and n=3 copy inputs 2, 5 and 8.
        /// </summary>
        internal static void CopySlice(MoveCs m, int n, int i, int di)
        {
            // An empty Bool request on an empty input is turned into a single Move(0,0). The same
            // request on a non-empty Bool input raises NonceError.
            if (n == 0 && m.In.Type == DT.Bool)
            {
                if (m.In.Nelm == 0)
                {
                    n = 1;
                    i = 0;
                }
                else
                {
                    NonceError.Throw();
                }
            }
            for (int a = 0; a < n; a++, i += di)
            {
                m.Move(i, a);
            }
        }

        /// <summary>
        /// Sets up a reduction whose result is Bool. It must be followed directly by XREDGL, whose
        /// JumpTarget is an XLeader. The early exits jump straight to that target and skip the
        /// reduction loop.
        /// </summary>
        static private void xredgic(Apl apl, int axis)
        {
            Aval arg1 = apl.Peek();

            if (arg1.Rank == 0)
            {   // scalar argument: skip the reduction loop
                // A scalar reduces to itself: the argument stays on the stack unchanged and
                // control moves past the loop.
                Code nextCode = apl.NextCode!;
                bool check = nextCode is XREDGL;
                System.Diagnostics.Debug.Assert(check, $"xredgic expected: next is XREDGL but found: {nextCode}");
                System.Diagnostics.Debug.Assert(nextCode.JumpTarget is XLeader, "xredgic expected next.JumpTarget to be an XLeader");
                apl.CurrCode = nextCode.JumpTarget;
            }
            else
            {
                RedgCon a = new RedgCon(arg1);
                reddim(arg1, axis, out a.n0, out a.n1, out a.n2);
                // j is the last index along the axis and xs the flat offset of that position
                // inside one block. Example: shape 2 3 4 on axis 1 gives n0=2, n1=3, n2=4, j=2 and
                // xs=8.
                a.j = a.n1 - 1;
                a.xs = a.n2 * a.j;
                // Any empty dimension around or along the axis is rejected here rather than
                // producing an empty result.
                if (a.n1 == 0 || a.n0 == 0 || a.n2 == 0)
                {
                    throw new NonceError("");
                }
                // A length-1 axis needs no combining, so the argument is replaced by its values
                // reshaped without that axis and the loop is skipped.
                if (a.n1 == 1)
                {
                    apl.Replace(redunit(arg1, axis));
                    Code nextCode = apl.NextCode!;
                    bool check = nextCode is XREDGL;
                    System.Diagnostics.Debug.Assert(check, $"xredgic expected: next is XREDGL but found: {nextCode}");
                    System.Diagnostics.Debug.Assert(nextCode.JumpTarget is XLeader, "xredgic expected next.JumpTarget to be an XLeader");
                    apl.CurrCode = nextCode.JumpTarget;
                }
                else
                {
                    // The RedgCon state goes on the other stack before the Bool result of n0*n2
                    // elements is allocated. Because a is a reference, setting a.z afterwards is
                    // still visible to the loop.
                    apl.PushOther(a);
                    a.z = redalloc(arg1, axis, a.n0 * a.n2, DT.Bool);
                    // The null placeholder keeps the stack layout XREDGL expects and is removed by
                    // it.
                    apl.Push(null);     // removed by XREDGL
                }
            }
        }

        /// <summary>
        /// Splits x's shape around axis k into three parts: n0, the product of the dimensions
        /// before k; n1, the length along k; and n2, the product of the dimensions after k.
        /// Example: shape 2 3 4 with k=1 gives 2, 3, 4. k=0 gives n0=1, and the last axis gives
        /// n2=1. It expects rank of at least 1 and 0≤k&lt;rank.
        /// </summary>
        static internal void reddim(Aval x, int k, out int an0, out int an1, out int an2)
        {
            int n, i;
            int[] xShape = x.Shape;
            int xShape_p = 0;        // next element of xShape
            if (k == 0)
            {
                n = 1;
            }
            else
            {
                n = xShape[xShape_p++];      // product of the dimensions before axis k
                i = k;
                // The first dimension was read above, so this loop multiplies in the remaining k-1
                // leading dimensions.
                while (--i > 0)
                {
                    n = Num.TimesLimit(n, xShape[xShape_p++]);
                }
            }
            an0 = n;
            an1 = xShape[xShape_p++];
            i = x.Rank - k - 1;
            if (i == 0)
            {   // total dimensions minus the dimension being reduced minus 1
                n = 1;
            }
            else
            {
                n = xShape[xShape_p++];      // product of the dimensions after axis k
                while (--i > 0)
                {
                    n = Num.TimesLimit(n, xShape[xShape_p++]);
                }
            }
            an2 = n;
        }

        /// <summary>
        /// Removing a length-1 axis does not change ravel order, so a copy of the values with the
        /// shorter shape is the whole result.
        /// </summary>
        static private Aval redunit(Aval a, int k)
        {   // called for reduction along axis of size 1
            System.Diagnostics.Debug.Assert(a.Shape[k] == 1, "redunit expected: x.Shape[k] == 1");
            return new Aval(a.Type, redshape(a, k, a.Nelm), (object)a.CloneValues());
        }

        static private Aval redalloc(Aval a, int k, int n, DT zdesc)
        {
            return new Aval(zdesc, redshape(a, k, n));
        }

        /// <summary>
        /// Returns x's shape with axis k removed. Example: shape 2 3 4 with k=1 gives 2 4. The
        /// first loop copies k dimensions, one is skipped, and the second copies the remaining
        /// rank-k-1.
        /// </summary>
        static private int[] redshape(Aval a, int k, int n)
        {
            int xRank = a.Rank;
            int[] xShape = a.Shape;
            int[] shape = new int[xRank - 1];        // shape of z
            int xShape_p = 0;        // next element of xShape
            int shape_p = 0;         // next element of shape
            int coord;
            coord = k;
            while (!((coord = coord - 1) < 0))
            {
                // concatenate front dimensions of xShape
                shape[shape_p++] = xShape[xShape_p++];
            }
            // skip the axis being reduced
            xShape_p++;
            coord = xRank - k;
            while ((coord = coord - 1) > 0)
            {
                // concatenate rear dimensions of xShape
                shape[shape_p++] = xShape[xShape_p++];
            }
            return shape;
        }

        /// <summary>
        /// Passes the reduction straight to apl.Scex.redpfnc with the primitive, argument and axis.
        /// </summary>
        static private Aval xredpcom(Apl apl, Aval right, Prim.DSF pfn, int axis)
        {
            return apl.Scex.redpfnc(pfn, right, axis);
        }

        /// <summary>
        /// Loads and defines a user command. It ties the command file, reads the function source,
        /// pushes an FNUCMD SI frame holding the command text and tie number, then defines the
        /// function from the source. A failed read throws before any SI frame is pushed.
        /// </summary>
        internal static void Ucmd(Apl apl, Chars cmd, bool quadUcmd)
        {
            TieUcmd(apl);
            Aval? ucmdaval = ReadUcmd(apl, apl.UcmdTieNo);
            if (ucmdaval == null)
            {
                UnableToReadUcmdFile.Throw();
            }
            UcmdFn(apl, quadUcmd, cmd);
            Aval? z = null;
            try
            {
                // Any exception from the definition is swallowed and treated like a wrong result,
                // so both paths give the same UnableToDefineUcmdFunction error.
                z = Quad.DEF(apl, null, ucmdaval);
            }
            catch
            {
            }
            // Success requires the definition to return the character name "⍙UCMD". Otherwise the
            // FNUCMD frame pushed by UcmdFn is popped before the error is thrown, so the SI stack
            // stays balanced.
            if (z == null || !Aval.IsChar(z) || z.GetString() != "⍙UCMD")
            {
                System.Diagnostics.Debug.Assert(apl.Si.Type == SiType.FNUCMD, "Code.Ucmd expected apl.Si.Type == SiType.FNUCMD");
                if (apl.Si.Type == SiType.FNUCMD)
                    apl.PopSi();
                UnableToDefineUcmdFunction.Throw();
            }
        }

        /// <summary>
        /// An empty command-file name fails at once. Otherwise a free tie number is chosen, stored
        /// in apl.UcmdTieNo for ReadUcmd and UcmdFn to use, and the file is tied under it.
        /// </summary>
        internal static void TieUcmd(Apl apl)
        {
            // Test for non-empty external file property
            if (apl.aplSysState.Ucmdfile.Length == 0)
                FileNotFoundError.Throw();
            apl.UcmdTieNo = UnqFtn(apl);
            Quad.FSTIE(apl, new Aval(apl.aplSysState.Ucmdfile).ConvertToZc(), new Aval(apl.UcmdTieNo));
        }

        // Pick a tie number not in use
        internal static int UnqFtn(Apl apl)
        {
            // Starts from a fixed number and steps by 333 until the number is not a key in the
            // legacy tie table. Example: if the start is taken and start+333 is free, start+333 is
            // returned.
            int ftn = 65026502;
            OrderedDictionary? tieTable = ((AplFiles)apl.LegacyFiles).TieTable.Table;
            while (true)
            {
                if (tieTable.Contains(ftn))
                {
                    ftn += 333;
                    continue;
                }
                break;
            }
            return ftn;
        }

        internal static Aval? ReadUcmd(Apl apl, int tieNo)
        {
            // Calls Quad.FREAD with a two-element vector holding the tie number and 3. A null
            // result is treated by Ucmd as an unreadable file.
            return Quad.FREAD(apl, null, new Aval(new int[] { tieNo, 3 }));
        }

        /// <summary>
        /// Defines the command's code block, opens an FNUCMD SI frame for it, then pushes the
        /// command text and the tie number, leaving the tie number on top of the stack.
        /// </summary>
        static internal void UcmdFn(Apl apl, bool quadUcmd, Chars cmd)
        {
            CodeBlock? cb = apl.ConStruct.DefineUcmd(quadUcmd);
            apl.PushSi(SiType.FNUCMD, cb, SiFlags.SFNORM);
            apl.Push(Aval.MakeChars(cmd.ToString(), true));
            apl.Push(new Aval(apl.UcmdTieNo));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static internal bool query_lafvek(Code code)
        {
            // Indexes the table by the numeric opcode, so it covers only opcodes below X._count.
            return lafvekXC[(int)code.X];
        }

        /// <summary>
        /// Built once during type initialisation and then only read.
        /// </summary>
        private static readonly bool[] lafvekXC = Init_lafvek();

        /// <summary>
        /// Every opcode defaults to true. Ten opcodes are then set to false: the control-structure
        /// test, loc and testcase codes, XGOT0, XNOOPT, XLOC, XCTMFC, XQDTEST and XSTTR.
        /// </summary>
        static private bool[] Init_lafvek()
        {
            bool[] b = new bool[(int)X._count];
            for (int i = 0; i < (int)X._count; i++)
            {
                b[i] = true;
            }
            b[(int)X.XCSTEST] = false;
            b[(int)X.XGOT0]   = false;
            b[(int)X.XCSLOC]  = false;
            b[(int)X.XNOOPT]  = false;
            b[(int)X.XLOC]    = false;
            b[(int)X.XCSLOCEND]  = false;
            b[(int)X.XCSTESTCASE]   = false;

            b[(int)X.XCTMFC] = false;
            b[(int)X.XQDTEST]   = false;
            b[(int)X.XSTTR]   = false;

            return b;
        }

        internal class XINIT : Code
        {
            internal XINIT() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XINIT";
            }
            internal override X X =>X.XINIT;
        }
        internal class XGOT0 : Code
        {
            internal XGOT0() { }
            /// <summary>
            /// XGOT0 is not meant to be reached through Exec; arriving here raises a NonceError.
            /// </summary>
            internal override void Exec(Apl apl) =>
                throw new NonceError($"XGOT0.Exec called unexpectedly");

            override public string ToString() {
                return $"XGOT0";
            }
            internal override X X =>X.XGOT0;
        }
        internal class XSTTR : Code
        {
            internal XSTTR() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XSTTR";
            }
            internal override X X =>X.XSTTR;
        }
        internal class XCSSELELSE : Code
        {
            internal XCSSELELSE() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"Code.{X} not defined in this system (should not be emitted)");

            override public string ToString() {
                return $"XCSSELELSE";
            }
            internal override X X =>X.XCSSELELSE;
        }
        internal class XCSFOR2 : Code
        {
            internal XCSFOR2() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XCSFOR2";
            }
            internal override X X =>X.XCSFOR2;
        }
        internal class XCSFORLEAVE : Code
        {
            internal XCSFORLEAVE() { }
            internal override void Exec(Apl apl) => 
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XCSFORLEAVE";
            }

            internal override X X =>X.XCSFORLEAVE;
        }
        
        internal class XCSTEST : Code
        {
            internal XCSTEST() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XCSTEST";
            }
            internal override X X =>X.XCSTEST;
        }
        internal class XTEST : Code
        {
            internal XTEST() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XTEST";
            }
            internal override X X =>X.XTEST;
        }

        internal class XCSTESTCASE : Code
        {
            internal XCSTESTCASE() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XCSTESTCASE";
            }
            internal override X X =>X.XCSTESTCASE;
        }
        internal class XCSTESTEND : Code
        {
            internal XCSTESTEND() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XCSTESTEND";
            }

            /// <summary>
            /// Marked persist, so displays and SI current-statement selection pass over this node
            /// to the one after it.
            /// </summary>
            internal override bool IsPersist => true;

            internal override X X =>X.XCSTESTEND;
        }
        internal class XCSIFTEST : Code
        {
            /// <summary>
            /// Target used when not in test mode. It is set by FixupFalse, and if it is never set,
            /// Exec leaves apl.CurrCode null.
            /// </summary>
            private Code codeFalse = null;
            internal XCSIFTEST() { }
            // As XCSIFDEBUG: the argument is tested in test mode; otherwise the block is skipped.
            internal override void Exec(Apl apl)
            {
                // In test mode execution simply continues with the next node. Otherwise control
                // moves to codeFalse, past the guarded block.
                if (apl.IsTest)
                    return;
                apl.CurrCode = codeFalse;
            }
            /// <summary>
            /// FixupFalse and GetFalse share the same field, so GetFalse returns whatever target
            /// was last fixed up.
            /// </summary>
            internal override void FixupFalse(Code target) => codeFalse = target;
            internal override Code GetFalse() => codeFalse;

            override public string ToString() {
                return $"XCSIFTEST";
            }
            internal override X X =>X.XCSIFTEST;
        }
        internal class XCSLOC : Code
        {
            internal XCSLOC() { }
            internal override void Exec(Apl apl) => 
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XCSLOC";
            }
            internal override X X =>X.XCSLOC;
        }
        internal class XCSLOCEND : Code
        {
            internal XCSLOCEND() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XCSLOCEND";
            }
            internal override X X =>X.XCSLOCEND;
        }
        internal class XQDTEST : Code
        {
            internal XQDTEST() { }

            internal override void Exec(Apl apl)
            {
                // Lines are separated with '\r'. Afterwards the top of the stack is replaced with
                // null, so the node yields no value.
                apl.OnOutput("***\r*** NONCE ERROR: ⎕TEST not implemented in this release\r***");
                apl.Replace(null);
            }

            override public string ToString() {
                return $"XQDTEST";
            }
            internal override X X =>X.XQDTEST;
        }
        internal class XCSFOREACH2 : Code
        {
            internal XCSFOREACH2() { }
            internal override void Exec(Apl apl) =>
                throw new NonceError($"FIXME: Code.{X} not yet implemented");

            override public string ToString() {
                return $"XCSFOREACH2";
            }
            internal override X X =>X.XCSFOREACH2;
        }

        [DevStatus(X.XTEMPLATE, "CodeBy: NOBODY", "Need to do implementation")]
        internal class XTEMPLATE : Code
        {
            internal override void Exec(Apl apl) =>
                throw new NonceError("FIXME: XTEMPLATE not yet implemented");

            internal XTEMPLATE() { }

            override public string ToString()
            { return $"{X} : FIXME provide a description"; }
            internal override X X =>X.XTEMPLATE;
        }

        [DevStatus(X.XANTMFD, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
        internal class XANTMFD : Code
        {
            internal XANTMFD() { }
            internal override void Exec(Apl apl) =>
                throw new SystemError($"Code.{X} not implemented");

            override public string ToString()
            { return $"XANTMFD"; }
            internal override X X =>X.XANTMFD;
        }

        [DevStatus(X.XANTMFM, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
        internal class XANTMFM : Code
        {
            internal XANTMFM() { }
            internal override void Exec(Apl apl) =>
                throw new SystemError($"Code.{X} not implemented");

            override public string ToString()
            { return $"XANTMFM"; }
            internal override X X =>X.XANTMFM;
        }

        [DevStatus(X.XANTMFN, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
        internal class XANTMFN : Code
        {
            internal XANTMFN() { }
            internal override void Exec(Apl apl) =>
                throw new SystemError($"Code.{X} not implemented");

            override public string ToString()
            { return $"XANTMFN"; }
            internal override X X =>X.XANTMFN;
        }

        [DevStatus(X.XAOMFD, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
        internal class XAOMFD : Code
        {
            internal XAOMFD() { }
            internal override void Exec(Apl apl) =>
                throw new SystemError($"Code.{X} not implemented");

            override public string ToString()
            { return $"XAOMFD"; }
            internal override X X =>X.XAOMFD;
        }

        [DevStatus(X.XAOMFM, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
        internal class XAOMFM : Code
        {
            internal XAOMFM() { }
            internal override void Exec(Apl apl) =>
                throw new SystemError($"Code.{X} not implemented");

            override public string ToString()
            { return $"XAOMFM"; }
            internal override X X =>X.XAOMFM;
        }

        [DevStatus(X.XAOMFN, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
        internal class XAOMFN : Code
        {
            internal XAOMFN() { }
            internal override void Exec(Apl apl) =>
                throw new SystemError($"Code.{X} not implemented");

            override public string ToString()
            { return $"XAOMFN"; }
            internal override X X =>X.XAOMFN;
        }

        [DevStatus(X.XAOMGETS, "CodeBy: Dana", "Done", "CheckBy: Robin", "TestBy: Robin")]
        internal class XAOMGETS : Code
        {
            internal XAOMGETS() { }
            internal override void Exec(Apl apl) =>
                throw new SystemError($"Code.{X} not implemented");

            override public string ToString()
            { return $"XAOMGETS"; }
            internal override X X =>X.XAOMGETS;
        }

        [DevStatus(X.XAPD, "CodeBy: Dana", "Done")]
        internal partial class XAPD : Code
        {
            /// <summary>
            /// Glyph of a dyadic scalar primitive, as produced by ToChar. It is the key for both
            /// execution and per-glyph profiling.
            /// </summary>
            internal char pfn;  // Pervasive char primitive function: MSF.Char or DSF.Char

            internal XAPD(char pfn)
            {
                this.pfn = pfn;
            }

            internal override void Exec(Apl apl)
            {
                // The top of the stack is taken with its reference kept, and the argument beneath
                // it is only peeked, so the result overwrites that lower slot in place.
                Aval arg1 = apl.PopKeep();
                Aval arg0 = apl.Peek();
                try
                {
                    // The four-argument Exec overload does the arithmetic from the glyph and the
                    // two arguments.
                    apl.Replace(Exec(apl, pfn, arg1, arg0));
                }
                finally
                {
                    // Releases the kept reference even when the computation throws.
                    arg1?.ReleaseRef();
                }
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                // Nests a dictionary keyed by glyph under the opcode's shared profile item, so
                // each dyadic primitive is timed separately.
                var xapds = base.FindProfile(apl).FindSource(() => new Dictionary<char, ProfileItem>());
                if (!xapds.TryGetValue(pfn, out var xapd))
                {
                    // Created on first use with a name such as "+ (Dyadic)".
                    xapds[pfn] = xapd = new ProfileItem { Name = $"{pfn} (Dyadic)", Type = ProfileType.Op };
                }
                // Narrows the item further by the two operands still on the stack. This only works
                // because ExecProfile calls FindProfile before Exec pops them.
                var result = xapd.Args(apl.Peek(), apl.PeekRight(), null);
                return result;
            }
        }
    }
}
