using System.Runtime.InteropServices;
using BrideTo.Data;
using static BrideTo.Core.Code.XASPDA;
namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XASPDA : APPLY SCALAR PRIM MONADIC ALONG AXIS
        //--------------------------------------

        internal partial class XASPDA : XASPD
        {
            [StructLayout(LayoutKind.Auto)]
            internal struct js
            {
                public SixStruct sixGFrame;
                public SixStruct sixGCell;
                public Aval aExpanded, aLesser;
            }
            /// <summary>
            /// Walks every frame position and, within it, every cell position, copying runs of aLesser
            /// into aExpanded. Both walkers are reset first, so the struct can be reused
            /// across calls.
            /// </summary>
            private static void ShapeCheckingLoop(ref ShapeLoopState a)
            {
                a.sixGFrame.Reset();
                while (a.sixGFrame.NotComplete)
                {
                    // The source offset restarts at zero for each frame, so aLesser is copied whole
                    // into every frame of aExpanded.
                    int loopZ = 0;
                    a.sixGCell.Reset();
                    while (a.sixGCell.NotComplete)
                    {
                        int count = 0;
                        int stride = 0;
                        // MaxStretch yields the longest run with a single source stride, so each
                        // copy moves count elements in one call rather than one at a time.
                        Prim.MaxStretch(a.sixGCell, ref count, ref stride);
                        CopyStretch.WCopyStretch
                        (
                            a.aExpanded,
                            a.sixGFrame.Composite + a.sixGCell.Composite,
                            stride,
                            a.aLesser,
                            loopZ, // * 1
                            1,
                            count
                        );
                        loopZ += count; // * 1
                        // The cell walker must advance by the same count that was copied, or the
                        // next stretch would re-read or skip elements.
                        a.sixGCell.AdvanceN(count);
                    }
                    a.sixGFrame.Advance();
                }
            }
        }
    }
}
