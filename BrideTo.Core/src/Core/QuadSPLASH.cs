/*
 * On Windows, shows or hides the splash screen according to the right argument's boolean, on a
 * background task the caller does not wait for. On other systems it does nothing and returns null.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.SPLASH, "CodeBy: Sam", "CodeBy: Lee", "Done")]

        internal static Aval SPLASH(Apl apl, Aval avLeft, Aval avRight)
        {
            if (apl.OsInfo.IsWindows)
            {
                if (avRight.GetBool())
                    System.Threading.Tasks.Task.Run(() => { apl.ShowWinSplash(); });
                else
                    System.Threading.Tasks.Task.Run(() => { apl.HideWinSplash(); });
            }
            return null;
        }
    }
}
