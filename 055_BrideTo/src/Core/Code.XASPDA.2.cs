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
            /// Walks every frame position and, within it, every cell position, copying runs from
            /// aExpanded into aLesser. Both walkers are reset first, so the struct can be reused
            /// across calls.
            /// </summary>
            internal static void bdd(ref js a)
            {
                a.sixGFrame.Reset();
                while (a.sixGFrame.NotComplete)
                {
                    // Destination offset restarts at zero for each frame, so aLesser receives one
                    // cell's worth of elements per frame and is overwritten frame after frame.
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
