/*
 * Holds one entry of a singly linked list pairing a result DT with an MND method, chained through
 * next.
 */
namespace BrideTo.Core;
#nullable enable

using static BrideTo.Data.DT;

public partial class Prim
{
    internal class MNMethod
    {
        internal MNMethod(BrideTo.Data.DT dtRes, MND method)
        {
            this.dtRes = dtRes;
            this.method = method;
        }


        internal BrideTo.Data.DT dtRes;
        internal MND method;
        internal MNMethod? next;
    }
}
