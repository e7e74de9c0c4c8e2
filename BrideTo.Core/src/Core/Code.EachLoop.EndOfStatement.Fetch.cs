/*
 * Defines interpreter instructions, each a Code subclass whose Exec works on the Apl value stack
 * and may redirect CurrCode. The each-operator instructions are XEACHI, XMEACHL, XDEACHL (both
 * through EachBase) and XEACHE. Once the arguments are pushed, XEACHI reserves two stack slots.
 * EachBase then returns once per element so the following code can run on that element, and is
 * executed again to collect each result. The end-of-statement instructions pop the statement's
 * value and then display it, store it, discard it, branch on it or test it. The rest fetch
 * constants and variables, perform functional assignment, exit a code block and halt; IpgCon is a
 * disposable, serializable holder of reference-counted values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using BrideTo.Data;
using BrideTo.Data.Extensions;
using static BrideTo.Core.Prim;

namespace BrideTo.Core
{
    internal partial class Code
    {
        [DevStatus(X.XEACHI, "CodeBy: Morgan", "Done")]
        internal class XEACHI : Code
        {
            internal XEACHI() : base() { }

            /// <summary>
            /// Reserves two null slots on top of the already pushed arguments: EachBase reads the
            /// lower one as the EachState slot and the upper one as the per-element slot, so this
            /// must run right before the loop instruction.
            /// </summary>
            internal override void Exec(Apl apl)
            {
                apl.Push(null);     // Alloc space
                apl.Push(null);     // for state
            }                       // array

            public override string ToString() { return "XEACHI : Each Init"; }
            internal override X X { get { return X.XEACHI; } }
        }

        /// <summary>
        /// Monadic each loop: all behaviour lives in EachBase with dyadic false, so one argument
        /// sits directly below the two slots reserved by XEACHI.
        /// </summary>
        [DevStatus(X.XMEACHL, "CodeBy: Morgan", "Done")]
        internal class XMEACHL : EachBase
        {
            internal XMEACHL(FF ff) : base(ff, dyadic: false) { }

            public override string ToString() { return $"XMEACHL(FF.{FillFn},{JumpOffset}) : Monadic Each Loop"; }
            internal override X X { get { return X.XMEACHL; } }
        }

        /// <summary>
        /// Dyadic each loop: EachBase with dyadic true reads the left argument just below the
        /// reserved slots and the right argument one slot further down.
        /// </summary>
        [DevStatus(X.XDEACHL, "CodeBy: Morgan", "Done")]
        internal class XDEACHL : EachBase
        {
            internal XDEACHL(FF ff) : base(ff, dyadic: true) { }

            public override string ToString() { return $"XDEACHL(FF.{FillFn},{JumpOffset}) : Dyadic Each Loop"; }
            internal override X X { get { return X.XDEACHL; } }
        }

        /// <summary>
        /// Note: Changes make here should be considered to EachBase.
        /// At least for Glyph Support we have reworked EachBase to make it more maintainable.
        /// </summary>
        [DevStatus(X.XEACHE, "CodeBy: Morgan", "Done")]
        internal class XEACHE : JumpBase
        {
            internal XEACHE() : base() { }

            /// <summary>
            /// Note: Changes make here should be considered to EachBase.
            /// At least for Glyph Support we have reworked EachBase to make it more maintainable.
            /// </summary>
            internal override void Exec(Apl apl)
            {
                // Only moves control to the target leader and leaves the stack as the body left
                // it, so the code at the target sees the body's result on top.
                System.Diagnostics.Debug.Assert(JumpTarget is XLeader);
                apl.CurrCode = JumpTarget;
            }

            public override string ToString() { return $"XEACHE({JumpOffset}) : Each End"; }
            internal override X X { get { return X.XEACHE; } }
        }

        /// <summary>
        /// The shared each loop. Its state lives in a stack slot, so it survives across the returns
        /// that let the body run once per element, and it is rebuilt only when that slot still
        /// holds XEACHI's null.
        /// </summary>
        internal class EachBase : JumpBase
        {
            /// <summary>
            /// Chooses between the two-argument layout (left at largsi, right at largsi - 1) and
            /// the one-argument layout (right at largsi).
            /// </summary>
            bool Dyadic { get; }
            /// <summary>
            /// Decides what happens for an element while apl.Snark is nonzero: ITSELF and SNARK
            /// still run the body; MDIV, RIDENT and TRANSPOSE compute a substitute in place; any
            /// other value makes the non-jumping path throw NonceError.
            /// </summary>
            protected FF FillFn { get; }

            internal EachBase(FF ff, bool dyadic)
            {
                Dyadic = dyadic;
                FillFn = ff;
            }

            /// <summary>
            /// Note: Changes make here should be considered to XEACHE.
            /// At least for Glyph Support we have reworked EachBase to make it more maintainable.
            /// </summary>
            internal override void Exec(Apl apl)
            {
                // TOS is the per-element slot, and the arguments sit below the state slot. Monadic
                // example: right argument, null, null gives largsi = TOS - 2 and statesi = TOS -
                // 1.
                int TOS = apl.StackIndex;
                int statesi = TOS - 1;         // STACK[statesi] is where EachState instance lives
                int largsi = statesi - 1;
                // A null here means first entry, since XEACHI pushed null. A non-null EachState
                // means this is a re-entry after the body produced a result for the current
                // element.
                EachState ests = apl.ValueStack[statesi]?.Values as EachState;
                bool primed;
                if (ests == null)               // if EachState isn't there then we need to create it
                {
                    primed = false;
                    // The state is wrapped in a DT.Other value so it can occupy a stack slot; the
                    // asserts near the end rely on that type to find it again.
                    apl.Replace(statesi, new Aval(DT.Other) { Values = ests = new EachState() });

                    if (Dyadic)
                    {
                        ests.Left = apl.ValueStack[largsi];
                        ests.Right = apl.ValueStack[largsi - 1];

                        // Gets the common result shape and element count from both arguments, so
                        // the loop runs over the extended shape and not over either argument
                        // alone.
                        Prim.extconf(ests.Left, ests.Right, out ests.Shape, out ests.Count);

                        ests.NelmLeft = ests.Left.Nelm;
                        // An argument with several elements is picked per index. A one-element
                        // argument is unwrapped once into its stack slot, and an empty one is
                        // replaced by its prototype, so priming pushes that same value on every
                        // iteration. Example: left 5, right 1 2 3 gives PickLeft false and Left =
                        // 5 for all three calls.
                        if (ests.NelmLeft > 1)
                        {
                            ests.PickLeft = true;
                        }
                        else if (ests.NelmLeft == 1)
                        {
                            apl.Replace(largsi, ests.Left = ests.Left.Pick(0));
                        }
                        else
                        {
                            apl.Replace(largsi, ests.Left = ests.Left.GetProto());
                        }

                        ests.NelmRight = ests.Right.Nelm;
                        if (ests.NelmRight > 1)
                        {
                            ests.PickRight = true;
                        }
                        else if (ests.NelmRight == 1)
                        {
                            apl.Replace(largsi - 1, ests.Right = ests.Right.Pick(0));
                        }
                        else
                        {
                            apl.Replace(largsi - 1, ests.Right = ests.Right.GetProto());
                        }
                    }
                    else
                    {
                        // Monadic shape and count come straight from the argument; for example, a
                        // 2 by 3 matrix gives Count 6, and results are placed in ravel order into
                        // a 2 by 3 result.
                        ests.Right = apl.ValueStack[largsi];
                        ests.Shape = ests.Right.Shape;
                        ests.Count = ests.Right.Nelm;

                        ests.NelmRight = ests.Right.Nelm;
                        if (ests.NelmRight > 1)
                        {
                            ests.PickRight = true;
                        }
                        else if (ests.NelmRight == 1)
                        {
                            apl.Replace(largsi, ests.Right = ests.Right.Pick(0));
                        }
                        else
                        {
                            apl.Replace(largsi, ests.Right = ests.Right.GetProto());
                        }
                    }

                    // Have to do this after dyadic/monadic to make SNARKS_IN_EMPTIES work
                    if (ests.Count == 0)
                    {
                        apl.Snark++;
                    }
                }
                else
                {
                    primed = true;
                }

                // A do-while, so even with Count 0 one pass runs on the prototype; that pass
                // yields the value used to build the empty result.
                do
                {
                    // OK to prime the pump... it's fun!
                    if (!primed)
                    {
                        if (ests.PickRight)
                        {
                            apl.Replace(TOS, ests.Right.Pick(ests.Index));   // My right arg element at position (index) is pushed
                        }
                        else
                        {
                            apl.Replace(TOS, ests.Right);           // My right arg scalar is pushed
                        }

                        if (Dyadic)
                        {
                            if (ests.PickLeft)
                            {
                                apl.Push(ests.Left.Pick(ests.Index));   // My left arg element at position (index) is pushed
                            }
                            else
                            {
                                apl.Push(ests.Left);       // My left arg scalar is pushed
                            }
                        }
                    }

                    // APGJ1-547
                    // GoTo the operator (jump to the function) when:
                    // -- there are no snarks (apl.Snark == 0) or the fill function is ITSELF, or the fill function is SNARK
                    // while it's sloppy coding you can always do a bitwise op if you know a priori that both operands are a (bool)true or (bool)false
                    bool gotofi = ((!(apl.Snark != 0 && FillFn != FF.ITSELF) || FillFn == FF.SNARK) | primed);
                    if (gotofi)
                    {
                        // On a fresh priming, Exec increments Index and returns, letting the
                        // following code run on the pushed arguments. On re-entry, Index is
                        // decremented, so the pair cancels and Index again names the element whose
                        // result now sits at TOS.
                        if (!primed)
                        {
                            ests.Index++;
                            return;
                        }
                        primed = false;
                        ests.Index--;
                    }

                    // The dyadic non-jump path computes a substitute result in place of calling
                    // the body. MDIV delegates to mdivfill, RIDENT drops the pushed left element
                    // so the right element at TOS becomes the result, and anything else throws.
                    if (Dyadic)
                    {
                        if (gotofi)
                        {
                            // nothing; poorly structured code but need to replicate same logic as original system
                        }
                        else if (FillFn == FF.MDIV)
                        {
                            mdivfill(apl);
                        }
                        else if (FillFn == FF.RIDENT)
                        {
                            apl.PopFree();  // skip result of function left operand
                        }
                        else
                        {
                            throw new NonceError();
                        } ;

                        // While snarks are active, the element result is reduced to its type with
                        // Prim.Type. This is skipped for MDIV, and skipped for RIDENT when the
                        // right argument is empty.
                        if (apl.Snark != 0 && FillFn != FF.MDIV && (FillFn != FF.RIDENT || 0 < ests.NelmRight))
                        {
                            apl.Replace(TOS, Prim.Type(apl, apl.ValueStack[TOS]));
                        }// Valence
                    }
                    else
                    {// Monatomic jump target
                        // Monadic: a result from the body becomes its type under snark. TRANSPOSE
                        // transposes the element already at TOS in place, and RIDENT leaves that
                        // element as its own result.
                        if (gotofi)
                        {
                            if (apl.Snark != 0)
                            {
                                apl.Replace(TOS, Prim.Type(apl, apl.ValueStack[TOS]));
                            }
                        }
                        else
                        // monadic jump target
                        if (FillFn == FF.TRANSPOSE)
                        {
                            apl.Replace(TOS, Prim.Transpose(apl, default, apl.ValueStack[TOS]));
                        }
                        else if (FillFn == FF.RIDENT)   // should be configurable from config file
                        {
                        }
                        else
                        {
                            throw new NonceError();
                        }
                    }// Monatomic

                    // Whatever now sits in the TOS slot is this element's result; null means the
                    // body left no value.
                    Aval z = apl.ValueStack[TOS];
                    if (ests.Count > 0)
                    {
                        if (z != null)
                        {
                            var x = ests.z;
                            // The result array is created on the first non-null result and must
                            // belong to index 0. Example: with QuadIO 1, a first value arriving at
                            // Index 2 reports iteration 3.
                            if (x == null)
                            {                                         // 493 vvv
                                if (ests.Index > 0)
                                {
                                    throw new ValueError($"First iteration did not return a value but iteration {apl.QuadIO + ests.Index} did");
                                }

                                ests.z = x = new Aval(DT.Aval, ests.Shape).AddRef();
                            }
                            // Stores this element's result at its ravel position in the nested
                            // result array.
                            x.UnPick(ests.Index, z);
                        }
                        else
                        {
                            // Once index 0 has produced a value, every later element must produce
                            // one as well.
                            if (ests.z != null)
                            {
                                throw new ValueError($"First iteration returned a value but iteration {apl.QuadIO + ests.Index} did not");
                            }
                        }
                    }
                    else
                    {
                        // nop
                    }

                    // With the jumping path, control leaves at the next priming; with the fill
                    // path, the loop runs to Count without returning. Example: Count 3 with a body
                    // gives four entries of Exec in total.
                    ++ests.Index;        // move to next point on inner index axis
                } while (ests.Index < ests.Count);

                // The nested result is demoted in place. If every element returned null, ests.z
                // stays null and null becomes the result.
                if (ests.Count > 0)
                {
                    ests.z?.IpDemote();
                }
                else
                {
                    System.Diagnostics.Debug.Assert(TOS == apl.StackIndex, "EachBase expected vs == apl.StackIndex before creating empty result");
                    // Undoes the increment made when Count was 0, so callers see the same Snark
                    // level as before the each.
                    --apl.Snark;                    // We created an empty here locally so don't tell others
                    // An empty result takes the argument's shape and a prototype built from the
                    // single prototype pass's value at TOS.
                    ests.z = Aval.MakeEmpty(ests.Shape, apl.ValueStack[TOS]).AddRef();
                }
                // The result goes into the lowest argument slot. The pops that follow remove the
                // per-element slot, the state slot and, for dyadic, the upper argument slot,
                // leaving only the result where the arguments began.
                apl.Replace(Dyadic ? largsi - 1 : largsi, ests.z);
                System.Diagnostics.Debug.Assert(TOS == apl.StackIndex, "EachBase expected vs == apl.StackIndex before returning final result");

                apl.PopFree();      // We're done with the state.
                System.Diagnostics.Debug.Assert(apl.Peek()?.Type == DT.Other, "EachBase expected apl.Peek()?.Type == DT.Other");
                System.Diagnostics.Debug.Assert(apl.Peek()?.Values is EachState, "EachBase expected apl.Peek()?.Values is EachState");
                apl.PopFree();
                if (Dyadic)
                {
                    apl.PopFree();
                }

                System.Diagnostics.Debug.Assert(JumpTarget is XLeader);
                // Control moves to the target leader rather than the next instruction; lafvek then
                // follows, as the trailing comment says.
                apl.CurrCode = JumpTarget;/*jmp @XEACHE*/
                apl.lafvek();   //* avoid tail call and help user see where execution got stuck
            }
        }

        internal class XEOSC : Code
        {
            internal XEOSC() : base() { }

            internal override void Exec(Apl apl)
            {
                throw new NonceError("XEOSC.Exec() has been called unexpectedly");
            }

            public override string ToString() { return "XEOSC"; }
            internal override X X { get { return X.XEOSC; } }
        }

        [DevStatus(X.XEOSCWS, "CodeBy: Morgan", "Done")]
        internal class XEOSCWS : Code
        {
            internal XEOSCWS() : base() { }

            internal override void Exec(Apl apl)
            {
                // PopKeep hands this code the popped reference, and the finally releases it on
                // every path, including the throw below.
                Aval x = apl.PopKeep();
                try
                {
                    try
                    {
                        // Only a single numeric element of rank 0 or 1 that is nonzero triggers
                        // the watchpoint. For example, 1 triggers it, while 0, 1 2 and a character
                        // do not, and a failure while reading the value is treated as no trigger.
                        if (!(x != null && x.IsNum() && x.Rank <= 1 && x.Nelm == 1))
                        {
                            return;
                        }
                        double d = x.GetDouble();
                        if (d == 0.0)
                        {
                            return;
                        }
                    }
                    catch
                    {
                        return;
                    }
                }
                finally
                {
                    x?.ReleaseRef();
                }
                // Reached only when no return was taken, after the popped value has already been
                // released.
                throw new WatchpointError();
            }

            public override string ToString() { return "XEOSCWS"; }
            internal override X X { get { return X.XEOSCWS; } }
        }

        [DevStatus(X.XEOSD, "CodeBy: Morgan", "Done")]
        internal class XEOSD : Code
        {
            internal XEOSD() : base() { }

            internal override void Exec(Apl apl)
            {
                // A null top (no statement value) displays nothing. Otherwise the value is
                // released after display even if display throws.
                Aval x = apl.PopKeep();
                if (x != null)
                {
                    try
                    {
                        apl.xeosdGuts(x);
                    }
                    finally
                    {
                        x.ReleaseRef();
                    }
                }
            }

            public override string ToString() { return "XEOSD : End of statement: pop stack and display value"; }
            internal override X X { get { return X.XEOSD; } }
        }

        [DevStatus(X.XEOSED, "CodeBy: Morgan", "Done")]
        internal class XEOSED : Code
        {
            internal XEOSED() : base() { }

            internal override void Exec(Apl apl)
            {
                // Shares its work with xeosecom and then continues through lafvek, as the trailing
                // comment says.
                apl.xeosecom();
                apl.lafvek();	/*jmp @RUN2ETST*/
            }

            public override string ToString() { return "XEOSED"; }
            internal override X X { get { return X.XEOSED; } }
        }

        [DevStatus(X.XEOSEN, "CodeBy: Morgan", "Done")]
        internal class XEOSEN : Code
        {
            internal XEOSEN() : base() { }

            internal override void Exec(Apl apl) { apl.XEOSEN(); }

            public override string ToString() { return "XEOSEN"; }
            internal override X X { get { return X.XEOSEN; } }
        }

        [DevStatus(X.XEOSID, "CodeBy: Morgan", "Done")]
        internal class XEOSID : Code
        {
            internal XEOSID() : base() { }

            internal override void Exec(Apl apl)
            {
                Aval x = apl.PopKeep();
                if (x != null)
                {
                    try
                    {
                        // Display is suppressed when the current stack frame has SFNODISPLAY set,
                        // but the value can still be stored below.
                        if (!apl.Si.Flags.HasFlag(SiFlags.SFNODISPLAY))
                        {
                            apl.xeosdGuts(x);
                        }

                        if (apl.WantResultButNotError)     // session var ← {...}.    Need to save the result as a way to get it into the var.
                        {
                            // The stored value takes its own reference, so the ReleaseRef in the
                            // finally does not free it.
                            apl.Executor.ActiveTask.Value = x.AddRef();
                        }
                    }
                    finally
                    {
                        x.ReleaseRef();
                    }
                }
            }

            public override string ToString() { return "XEOSID : End of FNIMM statement: pop stack and display value"; }
            internal override X X { get { return X.XEOSID; } }
        }

        [DevStatus(X.XEOSIN, "CodeBy: Morgan", "Done")]
        internal class XEOSIN : Code
        {
            internal XEOSIN() : base() { }

            /// <summary>
            /// In Quad/Partial Eval mode we don't hold onto the aval. We pop and Release
            /// </summary>
            /// <param name="apl"></param>
            internal override void Exec(Apl apl)
            {
                // Same as XEOSID without display: the value is popped, saved to the active task
                // when requested, and released.
                Aval x = apl.PopKeep();
                if (x != null)
                {
                    try
                    {
                        if (apl.WantResultButNotError)     // session var ← {...}.    Need to save the result as a way to get it into the var.
                        {
                            apl.Executor.ActiveTask.Value = x.AddRef();
                        }
                    }
                    finally
                    {
                        x?.ReleaseRef();
                    }
                }
            }

            public override string ToString() { return "XEOSIN : End of FNIMM statement: pop stack no display"; }
            internal override X X { get { return X.XEOSIN; } }
        }

        [DevStatus(X.XEOSN, "CodeBy: Morgan", "Done")]
        internal class XEOSN : Code
        {
            internal XEOSN() : base() { }

            internal override void Exec(Apl apl)
            {
                // When the frame is not traced, the value is simply freed. When it is traced, it
                // is displayed, so the tracer shows each statement's result.
                if (!apl.Si.IsTraced)
                {
                    apl.PopFree();
                }
                else
                {

                    Aval x = apl.PopKeep();
                    if (x != null)  // x==null when there is no goto or exec execution fails; really bad syntax like trailing diamonds
                    {
                        try
                        {
                            apl.xeosdGuts(x);
                        }
                        finally
                        {
                            x.ReleaseRef();
                        }
                    }
                }
            }

            public override string ToString() { return "XEOSN : End of statement: pop stack no display"; }
            internal override X X { get { return X.XEOSN; } }
        }

        [DevStatus(X.XEOSQ, "CodeBy: Morgan", "Done")]
        internal class XEOSQ : Code
        {
            internal XEOSQ() : base() { }

            internal override void Exec(Apl apl) { apl.xeosq(); }

            public override string ToString() { return "XEOSQ: End of QUAD-input expression"; }
            internal override X X { get { return X.XEOSQ; } }
        }

        internal class XEOSV : Code
        {
            internal XEOSV() : base() { }

            internal override void Exec(Apl apl)
            {
                throw new NonceError("XEOSV.Exec called unexpectedly");
            }

            public override string ToString() { return "XEOSV"; }
            internal override X X { get { return X.XEOSV; } }
        }

        [DevStatus(X.XEOSXD, "CodeBy: Morgan", "Done")]
        internal class XEOSXD : XEOSD
        {
            internal XEOSXD() : base() { }

            internal override void Exec(Apl apl)
            {
                // Inside InAskEx the result is discarded without display; otherwise XEOSD displays
                // it. INBUF is cleared on both paths.
                if (apl.InAskEx)
                {
                    apl.PopFree();
                }
                else
                {
                    base.Exec(apl);
                }
                //LEGACY: i_vps_aplcore.cpp:13320:Protected_ShowResultAndPromptOff_Mode0
                apl.ClearInbufBuffer();
            }

            public override string ToString() { return $"{X} : End of ⎕ELX/⎕ALX statement: pop stack display value & clear INBUF"; }
            internal override X X { get { return X.XEOSXD; } }
        }

        [DevStatus(X.XEOSXN, "CodeBy: Morgan", "Done")]
        internal class XEOSXN : XEOSN
        {
            internal XEOSXN() : base() { }

            internal override void Exec(Apl apl)
            {
                // Runs the XEOSN pop or display first, then clears INBUF, so tracing behaviour is
                // unchanged.
                base.Exec(apl);

                //LEGACY: i_vps_aplcore.cpp:13422:Protected_ShowResultAndPromptOff_Mode0
                apl.ClearInbufBuffer();
            }

            public override string ToString() { return $"{X} : End of ⎕ELX/⎕ALX statement: pop stack no display & clear INBUF"; }
            internal override X X { get { return X.XEOSXN; } }
        }

        [DevStatus(X.XEXIT, "CodeBy: Morgan", "Done")]
        internal class XEXIT : Code
        {
            /// <summary>
            /// Holds the leader of the referenced code, not the code itself, so Exec can jump
            /// straight to the start of that block.
            /// </summary>
            Code xref; // this is the leader of the referenced code

            internal XEXIT(Code xref) : base()
            {
                System.Diagnostics.Debug.Assert(xref != null);
                this.xref = xref.Leader;
            }

            internal override void Exec(Apl apl)
            {
                System.Diagnostics.Debug.Assert(this.xref is XLeader);  //JLAFGBB
                // Replaces the next instruction and leaves the stack untouched.
                apl.CurrCode = this.xref;               // next code
            }

            public override string ToString() { return $"XEXIT({xref.X}) : Exit CodeBlock context by executing referenced xcode"; }
            internal override X X { get { return X.XEXIT; } }
        }

        [DevStatus(X.XFC, "CodeBy: Morgan", "Done")]
        internal class XFC : Code
        {
            Aval Value;

            internal XFC(Aval av) : base()
            {
                // The constant is marked shared at construction. Every Exec pushes the same
                // instance, and code that modifies values in place checks IsShared and clones
                // first, as XFNASSIGN does.
                Value = av.SetShared(); // ipjlafviod
            }

            internal override void Exec(Apl apl) { apl.Push(Value); }

            public override string ToString() { return $"XFC({Value}) : Fetch constant value and push onto stack"; }
            internal override X X { get { return X.XFC; } }

            internal override Aval GetConst() { return this.Value; }

            internal override long SizeOf(HeapSize hs)
            {
                // Reports 0 when no HeapSize is given; otherwise it adds the constant's size to
                // the instruction's own size.
                return hs == null ? 0 : base.SizeOf(hs) + hs.SizeOf(Value);
            }
        }

        [DevStatus(X.XFNASSIGN, "CodeBy: Morgan", "Done")]
        internal class XFNASSIGN : Code
        {
            /// <summary>
            /// The target symbol, the primitive character, its dyadic scalar function when one is
            /// found, and the number of bracket axes popped at run time.
            /// </summary>
            Sym sym;
            char pfn;
            DSF dsf;
            int nAxes;

            internal XFNASSIGN(Sym sym, char pfn, int nAxes) : base()
            {
                this.sym = sym;
                this.pfn = pfn;
                // Characters without a dyadic scalar function keep DSF.undefined and are sent to
                // XAPD.Exec in Exec.
                if (!Prim.LookupDS(pfn, out dsf))
                {
                    dsf = DSF.undefined;
                }
                this.nAxes = nAxes;
            }

            internal override void Exec(Apl apl)
            {
                // The variable must already have a value, since the new value is computed from the
                // old one.
                Aval omyval = sym.GetAval(apl);
                if (omyval == null)
                {
                    throw new ValueError("");
                }

                int origin = apl.QuadIO;
                if (nAxes > 0)
                {
                    // The axes sit above the right operand on the stack. The operand itself is
                    // only peeked, because apl.Replace later overwrites it with the result.
                    Aval[] axes = apl.PopKeep(nAxes);
                    try
                    {
                        Aval opop1y = apl.Peek();
                        // Keeps the whole array, because omyval is reassigned to just the indexed
                        // part. Example: for a[2] with plus-assign 5, omyval becomes a[2] and
                        // result becomes a[2]+5.
                        var omyvalclone = omyval;   // IndexInto is invasive; release needs to know the original value
                        omyval = IndexFns.Index(omyvalclone, axes, origin);
                        Aval result;
                        if (dsf != DSF.undefined)
                        {
                            result = Prim.Dyadic(apl, dsf, omyval, opop1y, true);
                        }
                        else
                        {
                            result = XAPD.Exec(apl, pfn, omyval, opop1y);
                        }
                        // A shared array is cloned before being written into. An unshared one is
                        // changed in place, and its cached hash is cleared because its contents
                        // are about to change.
                        if (omyvalclone.IsShared)
                        {
                            omyvalclone = omyvalclone.Clone();
                        }
                        else
                        {
                            omyvalclone.ClearHash();
                        }
                        IndexFns.IndexInto(omyvalclone, axes, result, origin);
                        sym.SetAval(apl, omyvalclone);
                        // The statement's value is the computed result, which replaces the right
                        // operand on the stack.
                        apl.Replace(result);
                    }
                    finally
                    {
                        // Axis slots may be null, as when an axis is elided; only non-null axes
                        // were referenced and need releasing.
                        foreach (Aval axis in axes)
                        {
                            if (axis == null)
                            {
                                continue;
                            }

                            axis.ReleaseRef();
                        }
                    }
                }
                else
                {
                    var opop1y = apl.Peek();
                    Aval result = (dsf != DSF.undefined) ? Prim.Dyadic(apl, dsf, omyval, opop1y, true)
                                                         : XAPD.Exec(apl, pfn, omyval, opop1y);
                    sym.SetAval(apl, result);
                    apl.Replace(result);
                }
                // Watchpoint checks run after the symbol has its new value.
                if (apl.IsWatching) apl.CheckWatchpoint(sym);
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                Dictionary<string, ProfileItem> sources = base.FindProfile(apl).FindSource<Dictionary<string, ProfileItem>>(() => new());
                string nm;
                if (nAxes > 0)
                {
                    // The profile key rebuilds the source form. Example: nAxes 3 with plus gives
                    // "[;;]+←", and nAxes 0 gives "+←". Each key is created once and then reused
                    // from the dictionary.
                    nm = $"[{new string(';', nAxes - 1)}]{pfn}←";
                }
                else
                {
                    nm = $"{pfn}←";
                }
                if (!sources.TryGetValue(nm, out ProfileItem item))
                {
                    sources[nm] = item = new ProfileItem() { Name = nm, Type = ProfileType.Op };
                }

                return item;
            }

            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                xcheck.AddCheck(sym);
            }

            public override string ToString() { return $"XFNASSIGN sym={sym.Name} dsf={dsf} nAxes={nAxes} : Functional-assignment"; }
            internal override X X { get { return X.XFNASSIGN; } }
        }

        [DevStatus(X.XFV, "CodeBy: Morgan", "Done")]
        internal class XFV : Code
        {
            internal Sym sym;

            internal XFV(Sym sym) : base()
            {
                this.sym = sym;
            }

            internal override void Exec(Apl apl)
            {
                // An undefined symbol raises a value error instead of pushing null.
                Aval aval = sym.GetAval(apl);
                if (aval == null)
                {
                    ValueError.Throw();
                }
                apl.Push(aval);
            }

            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                xcheck.AddCheck(this.sym);
            }

            internal override ProfileItem FindProfile(Apl apl)
            {
                Dictionary<string, ProfileItem> sources = base.FindProfile(apl).FindSource<Dictionary<string, ProfileItem>>(() => new());
                if (!sources.TryGetValue(sym.Name, out ProfileItem item))
                {
                    // One profile entry per symbol name, created on first use; a null name is
                    // stored as an empty string.
                    sources[sym.Name] = item = new ProfileItem() { Name = sym.Name ?? "" };
                }

                return item;
            }

            public override string ToString() { return $"XFV({sym.Name}) : Fetch var/niladic value and push onto stack"; }
            internal override X X { get { return X.XFV; } }
        }

        [DevStatus(X.XFVS, "CodeBy: Morgan", "Done")]
        internal class XFVS : Code
        {
            SymDef[] Syms;

            internal XFVS(SymDef[] syms) : base()
            {
                Syms = syms;
            }

            internal override void Exec(Apl apl)
            {
                // Only the last SymDef of the compound name supplies the value; the earlier parts
                // serve naming and display.
                Aval aval = Syms[Syms.Length - 1].GetAval(apl);
                if (aval == null)
                {
                    ValueError.Throw();
                }
                apl.Push(aval);
            }

            internal override void GatherValenceChecks(XCHECK xcheck)
            {
                // The valence check is registered on the symbol that owns the final part of the
                // name.
                xcheck.AddCheck(Syms[Syms.Length - 1].Owner);
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                foreach (SymDef def in Syms)
                {
                    sb.Append($"{def.Owner.Name}.");
                }
                // Removes the trailing dot from the appended owner names, so a.b.c is shown
                // without a final dot.
                sb.Length -= 1;
                return $"XFVS({sb}) : Fetch var/niladic value for compound-name and push onto stack";
            }
            internal override X X { get { return X.XFVS; } }
        }

        [DevStatus(X.XGOTON, "CodeBy: Morgan", "Done")]
        internal class XGOTON : Code
        {
            internal XGOTON() : base() { }

            internal override void Exec(Apl apl)
            {
                // The popped target may be null. It is released after BranchToLine even if
                // branching throws.
                Aval aval = apl.PopKeep();
                try
                {
                    apl.BranchToLine(aval);
                }
                finally
                {
                    aval?.ReleaseRef();
                }
            }

            public override string ToString() { return $"XGOTON"; }
            internal override X X { get { return X.XGOTON; } }
        }

        [DevStatus(X.XHALT, "CodeBy: Morgan", "Done")]
        internal class XHALT : Code
        {
            internal XHALT() : base() { }

            internal override void Exec(Apl apl) { apl.xhalt(); /* #c:i_vps_aplcore.cpp: line 13608*/ }

            public override string ToString() { return $"XHALT"; }
            internal override X X { get { return X.XHALT; } }
        }

        [Serializable]
        [SerAttribute(54)]
        internal partial class IpgCon : IDisposable, ISerializable
        {
            /// <summary>
            /// Dispose releases only z, xi and yj, then nulls them, so a second Dispose or the
            /// finalizer does no further release.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                z?.ReleaseRef();
                z = null;
                xi?.ReleaseRef();
                xi = null;
                yj?.ReleaseRef();
                yj = null;
            }

            /// <summary>
            /// The finalizer runs the same release path with disposing false.
            /// </summary>
            ~IpgCon()
            {
                Dispose(false);
            }

            internal IpFlags flags;
            internal Aval x;
            internal Aval y;
            internal Aval xi;
            internal Aval yj;
            internal Aval z;
            internal int[] nn;
            internal int[] zshape;
            internal int znelm;
            internal int i, j, k;
            internal MoveCs mfnx, mfny;

            /// <summary>
            /// Deserialization restores all fields and then adds a reference to z, xi and yj,
            /// matching the releases Dispose will later make.
            /// </summary>
            protected IpgCon(SerializationInfo info, StreamingContext context)
            {
                flags = (IpFlags)info.GetValue(nameof(flags), typeof(IpFlags));
                x = info.GetAval(nameof(x));
                y = info.GetAval(nameof(y));
                xi = info.GetAval(nameof(xi));
                yj = info.GetAval(nameof(yj));
                z = info.GetAval(nameof(z));
                nn = (int[])info.GetValue(nameof(nn), typeof(int[]));
                zshape = (int[])info.GetValue(nameof(zshape), typeof(int[]));
                znelm = info.GetInt32(nameof(znelm));
                i = info.GetInt32(nameof(i));
                j = info.GetInt32(nameof(j));
                k = info.GetInt32(nameof(k));
                mfnx = (MoveCs)info.GetValue(nameof(mfnx), typeof(MoveCs));
                mfny = (MoveCs)info.GetValue(nameof(mfny), typeof(MoveCs));
                z?.AddRef();
                xi?.AddRef();
                yj?.AddRef();
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue(nameof(flags), flags);
                info.AddValue(nameof(x), x);
                info.AddValue(nameof(y), y);
                info.AddValue(nameof(xi), xi);
                info.AddValue(nameof(yj), yj);
                info.AddValue(nameof(z), z);
                info.AddValue(nameof(nn), nn);
                info.AddValue(nameof(zshape), zshape);
                info.AddValue(nameof(znelm), znelm);
                info.AddValue(nameof(i), i);
                info.AddValue(nameof(j), j);
                info.AddValue(nameof(k), k);
                info.AddValue(nameof(mfnx), mfnx);
                info.AddValue(nameof(mfny), mfny);
            }

            /// <summary>
            /// The Ser-based constructor restores the same fields in the same order as the
            /// SerializationInfo constructor.
            /// </summary>
            internal IpgCon(Ser ser)
            {
                flags = (IpFlags)ser.GetValue(nameof(flags), typeof(IpFlags));
                x = ser.GetAval(nameof(x));
                y = ser.GetAval(nameof(y));
                xi = ser.GetAval(nameof(xi));
                yj = ser.GetAval(nameof(yj));
                z = ser.GetAval(nameof(z));
                nn = (int[])ser.GetValue(nameof(nn), typeof(int[]));
                zshape = (int[])ser.GetValue(nameof(zshape), typeof(int[]));
                znelm = ser.GetInt32(nameof(znelm));
                i = ser.GetInt32(nameof(i));
                j = ser.GetInt32(nameof(j));
                k = ser.GetInt32(nameof(k));
                mfnx = (MoveCs)ser.GetValue(nameof(mfnx), typeof(MoveCs));
                mfny = (MoveCs)ser.GetValue(nameof(mfny), typeof(MoveCs));
            }
        }
    }
}
