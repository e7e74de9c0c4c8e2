/*
 * Drives a generalized outer product as a re-entrant loop instruction. On first entry it turns the
 * slot below the top into an OuterProductState holding both arguments, the result shape and the
 * cell indices. For each left-item/right-item pair it puts the pair on the stack and returns so
 * the operand function runs, then comes back here to store that cell. While Snark is non-zero,
 * FillFn decides whether the function still runs or a fill is made inline. At the end the result
 * replaces the right argument's slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using BrideTo.Data;
using BrideTo.Data.Extensions;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XOPGL - Generalized outer-product loop
    /// </summary>
    [DevStatus(X.XOPGL, "CodeBy: Morgan", "Done")]
    internal class XOPGL : JumpBase
    {
        /// <summary>
        /// Governs fill handling while Snark is non-zero: ITSELF and SNARK still call the function,
        /// MDIV and RIDENT fill inline, and any other value raises a NonceError.
        /// </summary>
        readonly FF FillFn;
        internal XOPGL(FF ff)
        {
            FillFn = ff;
        }

        /// <summary>
        /// <see cref="XOPGL"/> pushes each pair of left and right items and returns to let the
        /// function run; on re-entry it stores the result, or computes fill values inline.
        /// When all items are done, the result replaces the arguments.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // Stack layout: rp holds the state, lp the left argument and lp-1 the right argument,
            // while sp carries the current right item and later the cell's result.
            int sp = apl.StackIndex;
            int rp = sp - 1;
            int lp = rp - 1;
            OuterProductState? z = apl.ValueStack[rp]?.Values as OuterProductState;
            bool resume;
            if (z == null) {
                resume = false;
                apl.Replace(rp,
                            new Aval(DT.Other)
                            {
                                Values = z = new OuterProductState()
                            });
                z.Left = apl.ValueStack[lp];
                z.Right = apl.ValueStack[lp - 1];
                int ln = z.Left.Rank, rn = z.Right.Rank;
                // The result shape is the left shape followed by the right shape; for example,
                // shape 2 3 on the left and 4 on the right give 2 3 4.
                if (ln + rn > Aval.MaxRank)
                    throw new LimitError();
                int[] shp = new int[ln + rn];
                Array.Copy(z.Left.Shape,0,shp,0,ln);
                Array.Copy(z.Right.Shape,0,shp,ln,rn);
                z.Shape = shp;
                z.Count = Num.wmulle(z.Left.Nelm, z.Right.Nelm);
                z.NelmLeft = z.Left.Nelm;
                // A single item is unpacked once and reused for every cell, and an empty argument
                // is swapped for its prototype so that a trial call still has an operand.
                if (z.NelmLeft > 1)
                    z.PickLeft = true;
                else if( z.NelmLeft==1 )
                    apl.Replace(lp,z.Left = z.Left.Pick(0));
                else
                    apl.Replace(lp,z.Left = z.Left.GetProto());
                z.NelmRight = z.Right.Nelm;
                if (z.NelmRight > 1)
                    z.PickRight = true;
                else if (z.NelmRight == 1)
                    apl.Replace(lp - 1, z.Right = z.Right.Pick(0));
                else
                    apl.Replace(lp - 1, z.Right = z.Right.GetProto());
                // An empty result raises Snark so the one pass below runs in fill mode; Snark is
                // lowered again after the loop.
                if (z.Count == 0)
                    ++apl.Snark;
            }
            else {
                resume = true;
            }
            // The do-while always makes at least one pass, so with Count 0 a single pass on the
            // prototypes yields the value MakeEmpty uses for the empty result.
            do {
                if (!resume) {
                        // Left argument loop is outer, right is inner
                    if (z.PickRight)
                        apl.Replace(sp, z.Right.Pick(z.IndexRight));
                    else
                        apl.Replace(sp, z.Right);
                    // The left item is pushed above the right one; the left loop is outer, so
                    // cells fill in row-major order of the combined shape.
                    if (z.PickLeft)
                        apl.Push(z.Left.Pick(z.IndexLeft));
                    else
                        apl.Push(z.Left);
                }
                // A resume always counts as a call, because the function's result is already at
                // sp.
                bool call = apl.Snark == 0 || FillFn == FF.ITSELF || FillFn == FF.SNARK || resume;
                if (call) {
                    if (!resume) {
                        // IndexRes stays one past the current cell while the function runs and is
                        // put back on re-entry.
                        z.IndexRes += 1;
                        return; // let the function run, then come back here
                    }
                    resume = false;
                    z.IndexRes -= 1;
                }
                if (!call) {
                    switch (FillFn) {
                    case FF.MDIV:
                        mdivfill(apl);
                        break;
                    case FF.RIDENT:
                        apl.PopFree();
                        break;
                    default:
                        throw new NonceError();
                    }
                }
                // In fill mode the cell result is reduced to its type, except after MDIV and after
                // RIDENT with an empty right argument.
                if (apl.Snark != 0 && FillFn != FF.MDIV && (FillFn != FF.RIDENT || 0 < z.NelmRight))
                    apl.Replace(sp, Prim.Type(apl, apl.ValueStack[sp]));
                Aval? result = apl.ValueStack[sp];
                if (z.Count > 0) {
                    if (result != null) {
                        // The first cell decides whether the product yields values; a later cell
                        // that disagrees raises a ValueError whose iteration number is counted
                        // from QuadIO.
                        if (z.z == null) {
                            if (z.IndexRes > 0)
                                throw new ValueError(
                                    $"First iteration did not return a value but iteration {apl.QuadIO + z.IndexRes} did");
                            z.z = new Aval(DT.String, z.Shape!).AddRef(); // Allocate the result
                        }
                        z.z.UnPick(z.IndexRes, result);
                    } else {
                        if (z.z != null)
                            throw new ValueError(
                                $"First iteration returned a value but iteration {apl.QuadIO + z.IndexRes} did not");
                    }
                }
                // The right index advances first and wraps to 0 while stepping the left index;
                // with 2 left and 3 right items, cell k uses left k/3 and right k%3.
                if (z.IndexLeft < z.NelmLeft) {
                    if (z.IndexRight < z.NelmRight - 1) {
                        z.IndexRight += 1;
                    } else {
                        z.IndexLeft += 1;
                        z.IndexRight = 0;
                    }
                }
                z.IndexRes += 1;
            } while (z.IndexRes < z.Count);
            // If no call returned a value, z.z stays null and that null takes the right argument's
            // slot.
            if (z.Count > 0) {
                z.z?.IpDemote();  // See if we can reduce it to a boolean or so.
            } else {
                --apl.Snark;
                z.z = Aval.MakeEmpty(z.Shape!,apl.ValueStack[sp]).AddRef();  // Allocate the result
            }
            // The three pops remove the current cell, the state slot and the left argument slot,
            // leaving the result in the lowest slot.
            apl.Replace(lp - 1,z.z);
            apl.PopFree();
            apl.PopFree();
            apl.PopFree();
            Debug.Assert(JumpTarget is XLeader);
            apl.CurrCode = JumpTarget;
            apl.lafvek();
        }

        public override string ToString()
        {
            return $"{X}(FF.{FillFn},{JumpOffset}) : Generalized Outer-Product Loop";
        }

        internal override X X => X.XOPGL;
    }

    [Ser(265)]
    [Serializable]
    internal partial class OuterProductState : IDisposable, ISerializable
    {
        /// <summary>
        /// Only z is reference-counted by this object: a reference is added on allocation and on
        /// deserialization, and it is released by Dispose or the finalizer.
        /// </summary>
        internal Aval? Left, Right, z;
        internal int NelmLeft, NelmRight;
        internal int IndexLeft, IndexRight, IndexRes, Count;
        internal int[]? Shape;

        internal bool PickLeft;
        internal bool PickRight;

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            z?.ReleaseRef();
            z = null;
        }

        ~OuterProductState() {
            Dispose(disposing: false);
        }

        internal OuterProductState()
        {
        }

        /// <summary>
        /// Restores every field that GetObjectData writes and re-adds the reference on z that the
        /// live state owned.
        /// </summary>
        protected OuterProductState(SerializationInfo info, StreamingContext context)
        {
            Left = info.GetAval("Left")!;
            NelmLeft = info.GetInt32("NelmLeft");
            PickLeft = info.GetBoolean("PickLeft");
            Right = info.GetAval("Right")!;
            NelmRight = info.GetInt32("NelmRight");
            PickRight = info.GetBoolean("PickRight");
            z = info.GetAval("z")!;
            IndexLeft = info.GetInt32("IndexLeft");
            IndexRight = info.GetInt32("IndexRight");
            IndexRes = info.GetInt32("IndexRes");
            Count = info.GetInt32("Count");
            Shape = (int[]?)info.GetValue("Shape", typeof(int[]));
            z?.AddRef();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Left", Left);
            info.AddValue("NelmLeft", NelmLeft);
            info.AddValue("PickLeft", PickLeft);
            info.AddValue("Right", Right);
            info.AddValue("NelmRight", NelmRight);
            info.AddValue("PickRight", PickRight);
            info.AddValue("z", z);
            info.AddValue("IndexLeft", IndexLeft);
            info.AddValue("IndexRight", IndexRight);
            info.AddValue("IndexRes", IndexRes);
            info.AddValue("Count", Count);
            info.AddValue("Shape", Shape);
        }
    }
}
