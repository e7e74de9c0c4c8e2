/*
 * Implements ⎕WI by forwarding to the A32 side through QuadCall with QWI, passing right before
 * left. SFWOUT is set on the current Si frame for the duration and cleared in finally, even on an
 * exception. A nonzero resume count after the call triggers xhalt.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
	internal partial class Quad
	{
        [DevStatus(Q.WI,
            "CodeBy: Alex",
            "Done",
            null, null, null, null,
            null, null, null,
            10)]
		internal static Aval WI(Apl apl, Aval left, Aval right)
		{
			Si si = apl.Si;
			try
			{
				si.Flags |= SiFlags.SFWOUT;
				Aval result = apl.StartA32().QuadCall(Q32.QWI, right, left);
				if (apl.axResume.nResume != 0)
				{
					apl.xhalt();
				}
				return result;
			}
			finally
			{
				si.Flags &= ~SiFlags.SFWOUT;
			}
		}


        internal static string Apl32CalloutReason(object siAsObject)
        {
            Si si = (Si)siAsObject;

            // Walks back the Si chain to the first frame that owns a task or has type FNEOS.
            while (si.SiTask == null && si.Type != SiType.FNEOS)
            {
                si = si.PrevSi;
            }

            AplExecTask task = si.SiTask;
            // That task's frame text comes from A32 unless A32 is marked damaged; otherwise "???"
            // is returned.
            if (task != null && !si.Apl.IsA32Damaged)
            {
                return si.Apl.A32.GetApxFrame(task.Sequence);
            }
            return "???";
        }
    }
}
