/*
 * Holds four int fields and a two-slot array; construction calls Reset, which zeroes the ints and
 * sets both slots to -1.
 */
namespace BrideTo.Core
{
    internal class PTW
    {
        internal int vvp;
        internal int wtg;
        internal int ipsp;
        internal int nICS;
        internal int[] cardisp = new int[2];

        internal PTW() { Reset(); }

        internal void Reset()
        {
            vvp = 0;
            cardisp[0] = -1;
            cardisp[1] = -1;
            wtg = 0;
            ipsp = 0;
            nICS = 0;
        }
    }
}
