/*
 * Applies a dyadic scalar primitive with an axis. It builds an array shaped like the higher-rank
 * argument in place of the lower-rank one, then runs the plain XASPD step. The axis list splits
 * the higher-rank shape into cell axes, which the lower-rank argument must match exactly, and
 * frame axes. A lower-rank argument made only of unit dimensions skips the expansion, and any
 * other shape is a LengthError. The three popped operands are released in the finally block on
 * every path.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XASPDA, "CodeBy: Dana", "Done")]
    internal partial class XASPDA : XASPD
    {
        internal XASPDA(Prim.DSF dsfn) : base(dsfn)
        {
        }

        internal override void Exec(Apl apl)
        {
            ShapeLoopState sixX = default;
            // The stack holds the axis on top, then alpha, then omega. All three are popped, and
            // the two arguments are pushed back before base.Exec runs.
            Aval aAxis  = apl.PopKeep();
            Aval aAlpha = apl.PopKeep();
            Aval aOmega = apl.PopKeep();
            
            // The cell and frame layouts start from the interpreter's sixGreater, sixGCell and
            // sixGFrame values and are filled in below.
            SixStruct sixgmain = apl.sixGreater;
            sixX.sixGCell  = apl.sixGCell;
            sixX.sixGFrame = apl.sixGFrame;

            try
            {
                if (aAxis == null)
                {
                    throw new AxisError("");
                }

                Aval aGreater;
                bool leftAlpha;
                int  raSmaller;
                // The higher-rank argument is the greater; when ranks are equal, alpha is taken as
                // greater and omega as lesser. leftAlpha records whether alpha is the lesser, so
                // the arguments can be pushed back in the right order.
                if (aAlpha.Rank < aOmega.Rank)
                {
                    leftAlpha             = true;
                    sixgmain.Rank         = aOmega.Rank;
                    raSmaller             = aAlpha.Rank;
                    aGreater              = aOmega;
                    sixX.aLesser = aAlpha;
                }
                else
                {
                    leftAlpha             = false;
                    sixgmain.Rank         = aAlpha.Rank;
                    raSmaller             = aOmega.Rank;
                    aGreater              = aAlpha;
                    sixX.aLesser = aOmega;
                }

                var axnelm = aAxis.Nelm;
                // Listing more axes than the greater's rank is an axis error.
                if (sixgmain.Rank < axnelm)
                { 
                    throw new AxisError("");
                }

                // Each listed axis becomes a cell axis, and the rest form the frame. With rank 3
                // and one axis, the cell has rank 1 and the frame rank 2.
                sixX.sixGCell.Rank  = axnelm;
                sixX.sixGFrame.Rank = sixgmain.Rank - axnelm;

                sixgmain.Dimension = aGreater.Shape;
                sixgmain.CompWeights();

                // Entries of axmap at or above CELLP mark cell axes. This loop renumbers them
                // CELLP, CELLP+1 and so on, in the order they occur in the greater's shape, and
                // leaves the frame entries unchanged.
                var axmap = Prim.MakeAxisMap(aAxis, sixX.sixGFrame.Rank, sixX.sixGCell.Rank, apl.QuadIO);
                int axval = Prim.CELLP;
                for (int i = 0; i < sixgmain.Rank; i++)
                {
                    if (!(Prim.CELLP > axmap[i]))
                    {
                        axmap[i] =  axval;
                        axval++;
                    }
                }

                // Each axis of the greater's shape, with its weight and dimension weight, is
                // copied either into the cell at index axmap[s] − CELLP or into the frame at index
                // axmap[s].
                for (int s = 0; s < sixgmain.Rank; s++)
                {
                    int axax = axmap[s];
                    if (!(Prim.CELLP > axax))
                    {
                        axax                          -= Prim.CELLP;
                        sixX.sixGCell.Dimension[axax] =  sixgmain.Dimension[s];
                        sixX.sixGCell.Weight[axax]    =  sixgmain.Weight[s];
                        sixX.sixGCell.DimWeight[axax] =  sixgmain.DimWeight[s];
                    }
                    else
                    {
                        sixX.sixGFrame.Dimension[axax] = sixgmain.Dimension[s];
                        sixX.sixGFrame.Weight[axax]    = sixgmain.Weight[s];
                        sixX.sixGFrame.DimWeight[axax] = sixgmain.DimWeight[s];
                    }
                }

                int checkResult;
                // checkResult 1 means the lesser's shape equals the cell dimensions exactly, for
                // example a 3-element vector against a cell axis of length 3.
                if (sixX.sixGCell.Rank == raSmaller)
                {
                    int[] shape = sixX.aLesser.Shape;
                    checkResult = 1;
                    for (int i = 0; i < sixX.sixGCell.Rank; i++)
                    {
                        if (shape[i] != sixX.sixGCell.Dimension[i])
                        {
                            checkResult = 0;
                            break;
                        }
                    }
                }
                else
                {
                    checkResult = 0;
                }

                // Do we need to perform extension?
                if (checkResult == 0)
                {
                    // checkResult 2 means every dimension of the lesser is 1. A scalar also gets
                    // 2, because the loop does not run.
                    int[] shape = sixX.aLesser.Shape;
                    checkResult = 2;
                    for (int i = 0; i < raSmaller; i++)
                    {
                        if (1 != shape[i])
                        {
                            checkResult = 0;
                            break;
                        }
                    }
                }

                // Points of possible error.
                if (checkResult == 0)
                {
                    throw new LengthError("");
                }

                // A lesser made only of unit dimensions needs no expansion. The arguments are
                // pushed back in popped order and XASPD applies the primitive directly.
                if (checkResult == 2)
                {
                    apl.Push(aOmega);
                    apl.Push(aAlpha);
                    base.Exec(apl);
                    return;
                }
                // Both layouts are collapsed only on the expansion path, once the shapes are known
                // to match.
                sixX.sixGCell.Collapse();
                sixX.sixGFrame.Collapse();

                if (aOmega.Type > DT.Aval || aAlpha.Type > DT.Aval)
                {
                    throw new NonceError("");
                }

                var preType = sixX.aLesser.Type;

                DT scalarType;
                // An empty greater with a nested lesser takes its element type from the lesser's
                // first item. The expanded array is then given the lesser's prototype, so the
                // empty result keeps it.
                if (sixgmain.Nelm == 0 && DT.Aval == preType)
                {
                    scalarType = sixX.aLesser.Pick(0).Type;
                }
                else
                {
                    scalarType = preType;
                }

                sixX.aExpanded = aGreater.MakeLike(scalarType);

                if (sixgmain.Nelm == 0 && DT.Aval == scalarType)
                {
                    sixX.aExpanded.SetProto(sixX.aLesser.GetProto());
                }

                // ShapeCheckingLoop receives the state by reference: the cell and frame layouts,
                // the lesser argument and the expanded target.
                ShapeCheckingLoop(ref sixX);

                // The expanded array is pushed in the lesser's place, with alpha's slot on top as
                // in the unexpanded path, so XASPD sees the arguments in their original order.
                if (leftAlpha)
                {
                    apl.Push(aOmega);
                    apl.Push(sixX.aExpanded);
                }
                else
                {
                    apl.Push(sixX.aExpanded);
                    apl.Push(aAlpha);
                }
                base.Exec(apl);
            }
            finally
            {
                aOmega?.ReleaseRef();
                aAlpha?.ReleaseRef();
                aAxis?.ReleaseRef();
            }
        }
        
        public override string ToString()
        {
            return $"XASPDA({dsfn}) : : Apply dyadic scalar primitive with axis";
        }
        
        internal override X X => X.XASPDA;

        /// <summary>
        /// Always returns 0, so constants before an axis form are never folded, overriding XASPD's
        /// rule for +, − and ×.
        /// </summary>
        internal override int CanMergeConst(Parser.Wae wae)
        {
            return 0;
        }

        /// <summary>
        /// Bundles the values ShapeCheckingLoop needs so they can be passed as one ref argument.
        /// </summary>
        private struct ShapeLoopState
        {
            internal SixStruct sixGCell;
            internal SixStruct sixGFrame;
            internal Aval      aLesser;
            internal Aval      aExpanded;
        }
    }
}
